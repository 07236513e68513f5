/*
 * Holds one result row with three optional 32-bit integers: difficulty, music_idx and point, as
 * Thrift fields 1 to 3. Because int cannot be null, presence rests only on the __isset flags that
 * the setters raise. Write emits a field exactly when its flag is true, and Read fills the
 * properties and flags from I32 fields, skipping anything of another type or ID.
 */
namespace music {

  [System.Serializable()]
  public class getReviewPointRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      /// <summary>
      /// With value-type fields, these flags are the only way to tell "never set" from a value of
      /// 0.
      /// </summary>
      public bool difficulty;
      public bool music_idx;
      public bool point;
    }

    /// <summary>
    /// Defaults to 0 until assigned; that default is neither written nor printed unless the flag is
    /// set.
    /// </summary>
    private int _difficulty;
    private int _music_idx;
    private int _point;

    public Isset __isset;

    public getReviewPointRetDataInfo() {
    }

    public int Difficulty {
      get {
        return _difficulty;
      }
      set {
        this.__isset.difficulty = true;
        this._difficulty = value;
      }
    }

    public int Music_idx {
      get {
        return _music_idx;
      }
      set {
        this.__isset.music_idx = true;
        this._music_idx = value;
      }
    }

    public int Point {
      get {
        return _point;
      }
      set {
        this.__isset.point = true;
        this._point = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Increments the protocol's depth count and restores it in finally, even though this struct
      // contains no nested structs.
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
            // Each ID is accepted only with type I32, so a 64-bit or string value under ID 1 is
            // skipped and Difficulty stays unflagged.
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Difficulty = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Music_idx = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Point = iprot.ReadI32();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getReviewPointRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // No null check here, unlike the reference-typed fields elsewhere; for example, setting
        // Point = 0 writes point as 0, while a never-assigned Difficulty is omitted.
        if (__isset.difficulty) {
          field.Name = "difficulty";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Difficulty);
          oprot.WriteFieldEnd();
        }
        if (__isset.music_idx) {
          field.Name = "music_idx";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Music_idx);
          oprot.WriteFieldEnd();
        }
        if (__isset.point) {
          field.Name = "point";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Point);
          oprot.WriteFieldEnd();
        }
        // Written even when none of the three flags is set, producing an empty struct on the wire.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getReviewPointRetDataInfo(");
      bool __first = true;
      // With Difficulty = 2 and Point = 85 assigned and Music_idx untouched, the result is
      // getReviewPointRetDataInfo(Difficulty: 2, Point: 85).
      if (__isset.difficulty) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Difficulty: ");
        __sb.Append(Difficulty);
      }
      if (__isset.music_idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Music_idx: ");
        __sb.Append(Music_idx);
      }
      if (__isset.point) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Point: ");
        __sb.Append(Point);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
