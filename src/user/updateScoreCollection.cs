/*
 * Holds two 64-bit integers, cnt and music_idx, as fields 1 and 2 of a Thrift struct, and reads,
 * writes and prints them. Because they are value types they can never be null, so the __isset
 * flags alone decide what Write and ToString include. Read sets the flags by assigning through the
 * properties.
 */
namespace user {

  [System.Serializable()]
  public class updateScoreCollection : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool cnt;
      public bool music_idx;
    }

    /// <summary>
    /// Both fields default to 0, so a read that never sees field 1 or 2 leaves that field at 0 with
    /// its flag false.
    /// </summary>
    private long _cnt;
    private long _music_idx;

    public Isset __isset;

    public updateScoreCollection() {
    }

    public long Cnt {
      get {
        return _cnt;
      }
      set {
        this.__isset.cnt = true;
        this._cnt = value;
      }
    }

    public long Music_idx {
      get {
        return _music_idx;
      }
      set {
        this.__isset.music_idx = true;
        this._music_idx = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // Only an I64 field is taken. An I32 or any other type under ID 1 is skipped,
              // leaving Cnt unchanged.
              if (field.Type == Thrift.Protocol.TType.I64) {
                Cnt = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I64) {
                Music_idx = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("updateScoreCollection");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Gated on the flag only: a Cnt set to 0 is still written, while an untouched Cnt is left
        // out.
        if (__isset.cnt) {
          field.Name = "cnt";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Cnt);
          oprot.WriteFieldEnd();
        }
        if (__isset.music_idx) {
          field.Name = "music_idx";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Music_idx);
          oprot.WriteFieldEnd();
        }
        // Ends the field list so the reader's loop meets Stop. With neither flag set, the struct
        // holds nothing else.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("updateScoreCollection(");
      // Example: Cnt 5 and Music_idx 12 give "updateScoreCollection(Cnt: 5, Music_idx: 12)". With
      // only Music_idx set, the result is "updateScoreCollection(Music_idx: 12)".
      bool __first = true;
      if (__isset.cnt) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Cnt: ");
        __sb.Append(Cnt);
      }
      if (__isset.music_idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Music_idx: ");
        __sb.Append(Music_idx);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
