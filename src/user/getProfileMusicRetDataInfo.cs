/*
 * Holds six numeric values, five 64-bit and one 32-bit, and moves them to and from a Thrift
 * protocol under field IDs 1 to 6. None of these values can be null, so the __isset flag alone
 * decides whether Write and ToString include a field. Each property setter raises that flag. Read
 * raises it too, because it assigns through the setters. Read never clears a flag, so reading into
 * a reused object leaves earlier fields flagged if the new input omits them.
 */
namespace user {

  [System.Serializable()]
  public class getProfileMusicRetDataInfo : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Each flag starts false and becomes true on assignment, even an assignment of 0. Clearing a
    /// flag here is the only way to drop a field from Write once it has been set.
    /// </summary>
    [System.Serializable()]
    public struct Isset {
      public bool master_cnt;
      public bool multi_cnt;
      public bool multi_score;
      public bool music_idx;
      public bool single_cnt;
      public bool single_score;
    }

    private long _master_cnt;
    private long _multi_cnt;
    private long _multi_score;
    /// <summary>
    /// Music_idx is the only 32-bit field. Read accepts it only as wire type I32, so an I64 under
    /// ID 4 is skipped.
    /// </summary>
    private int _music_idx;
    private long _single_cnt;
    private long _single_score;

    public Isset __isset;

    public getProfileMusicRetDataInfo() {
    }

    public long Master_cnt {
      get {
        return _master_cnt;
      }
      set {
        this.__isset.master_cnt = true;
        this._master_cnt = value;
      }
    }

    public long Multi_cnt {
      get {
        return _multi_cnt;
      }
      set {
        this.__isset.multi_cnt = true;
        this._multi_cnt = value;
      }
    }

    public long Multi_score {
      get {
        return _multi_score;
      }
      set {
        this.__isset.multi_score = true;
        this._multi_score = value;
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

    public long Single_cnt {
      get {
        return _single_cnt;
      }
      set {
        this.__isset.single_cnt = true;
        this._single_cnt = value;
      }
    }

    public long Single_score {
      get {
        return _single_score;
      }
      set {
        this.__isset.single_score = true;
        this._single_score = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Paired with the decrement in finally, so the depth is restored whether or not the read
      // throws.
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
          // Example: input with ID 3 as I64 120, ID 6 as I64 40 and then Stop sets Multi_score to
          // 120 and Single_score to 40 with their flags. The other four fields stay at 0 and
          // unflagged, so a later Write emits only IDs 3 and 6.
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I64) {
                Master_cnt = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I64) {
                Multi_cnt = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I64) {
                Multi_score = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Music_idx = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I64) {
                Single_cnt = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.I64) {
                Single_score = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // IDs outside 1 to 6 are skipped with their whole value, which keeps the stream
            // aligned for the next field header.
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getProfileMusicRetDataInfo");
        oprot.WriteStructBegin(struc);
        // One TField is reused, and every branch sets Name, Type and ID before WriteFieldBegin
        // reads them.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Every branch tests only its flag. A count set to 0 is written as 0, while one never
        // assigned is not written at all.
        if (__isset.master_cnt) {
          field.Name = "master_cnt";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Master_cnt);
          oprot.WriteFieldEnd();
        }
        if (__isset.multi_cnt) {
          field.Name = "multi_cnt";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Multi_cnt);
          oprot.WriteFieldEnd();
        }
        if (__isset.multi_score) {
          field.Name = "multi_score";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Multi_score);
          oprot.WriteFieldEnd();
        }
        if (__isset.music_idx) {
          field.Name = "music_idx";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Music_idx);
          oprot.WriteFieldEnd();
        }
        if (__isset.single_cnt) {
          field.Name = "single_cnt";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Single_cnt);
          oprot.WriteFieldEnd();
        }
        if (__isset.single_score) {
          field.Name = "single_score";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Single_score);
          oprot.WriteFieldEnd();
        }
        // Writes the Stop marker that ends a reader's field loop, even when none of the six flags
        // was set.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getProfileMusicRetDataInfo(");
      // Example: with only Master_cnt = 3 and Music_idx = 1 set, this builds
      // "getProfileMusicRetDataInfo(Master_cnt: 3, Music_idx: 1)". With nothing set, it builds
      // "getProfileMusicRetDataInfo()".
      bool __first = true;
      if (__isset.master_cnt) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Master_cnt: ");
        __sb.Append(Master_cnt);
      }
      if (__isset.multi_cnt) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Multi_cnt: ");
        __sb.Append(Multi_cnt);
      }
      if (__isset.multi_score) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Multi_score: ");
        __sb.Append(Multi_score);
      }
      if (__isset.music_idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Music_idx: ");
        __sb.Append(Music_idx);
      }
      if (__isset.single_cnt) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Single_cnt: ");
        __sb.Append(Single_cnt);
      }
      if (__isset.single_score) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Single_score: ");
        __sb.Append(Single_score);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
