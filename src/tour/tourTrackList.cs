/*
 * Carries ten fields and moves them to and from a Thrift protocol: four 32-bit difficulty fields,
 * the 64-bit End_time, My_rank and Start_time, the 32-bit Idx and Open_flg, and the string
 * Music_idx. Field IDs 1 to 10 follow the alphabetical order of the field names, and Read, Write
 * and ToString all process the fields in that ID order. Each setter raises its __isset flag. Write
 * and ToString include a field only when it is flagged, and Music_idx, the only reference-typed
 * field, only when it is also not null.
 */
namespace tour {

  [System.Serializable()]
  public class tourTrackList : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      /// <summary>
      /// The flags are declared in the same order as the field IDs, from difficulty1 at ID 1 to
      /// start_time at ID 10.
      /// </summary>
      public bool difficulty1;
      public bool difficulty2;
      public bool difficulty3;
      public bool difficulty4;
      public bool end_time;
      public bool idx;
      public bool music_idx;
      public bool my_rank;
      public bool open_flg;
      public bool start_time;
    }

    private int _difficulty1;
    private int _difficulty2;
    private int _difficulty3;
    private int _difficulty4;
    private long _end_time;
    private int _idx;
    /// <summary>
    /// Music_idx is a string, so it can be null even when its flag is set.
    /// </summary>
    private string _music_idx;
    /// <summary>
    /// My_rank here is a plain 64-bit number, not the tourMyRank struct that tourRankData stores
    /// under the same name.
    /// </summary>
    private long _my_rank;
    private int _open_flg;
    private long _start_time;

    public Isset __isset;

    public tourTrackList() {
    }

    public int Difficulty1 {
      get {
        return _difficulty1;
      }
      set {
        this.__isset.difficulty1 = true;
        this._difficulty1 = value;
      }
    }

    public int Difficulty2 {
      get {
        return _difficulty2;
      }
      set {
        this.__isset.difficulty2 = true;
        this._difficulty2 = value;
      }
    }

    public int Difficulty3 {
      get {
        return _difficulty3;
      }
      set {
        this.__isset.difficulty3 = true;
        this._difficulty3 = value;
      }
    }

    public int Difficulty4 {
      get {
        return _difficulty4;
      }
      set {
        this.__isset.difficulty4 = true;
        this._difficulty4 = value;
      }
    }

    public long End_time {
      get {
        return _end_time;
      }
      set {
        this.__isset.end_time = true;
        this._end_time = value;
      }
    }

    public int Idx {
      get {
        return _idx;
      }
      set {
        this.__isset.idx = true;
        this._idx = value;
      }
    }

    public string Music_idx {
      get {
        return _music_idx;
      }
      // Assigning null marks the field as set, but Write and ToString still leave it out.
      set {
        this.__isset.music_idx = true;
        this._music_idx = value;
      }
    }

    public long My_rank {
      get {
        return _my_rank;
      }
      set {
        this.__isset.my_rank = true;
        this._my_rank = value;
      }
    }

    /// <summary>
    /// Open_flg is an int, so any 32-bit value is kept exactly as given.
    /// </summary>
    public int Open_flg {
      get {
        return _open_flg;
      }
      set {
        this.__isset.open_flg = true;
        this._open_flg = value;
      }
    }

    public long Start_time {
      get {
        return _start_time;
      }
      set {
        this.__isset.start_time = true;
        this._start_time = value;
      }
    }

    /// <summary>
    /// Fields may arrive in any order. Each ID from 1 to 10 is accepted only with its declared wire
    /// type, and anything else is skipped.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Depth is raised before anything is read and lowered in finally, so a malformed field that
      // throws does not leave the protocol's count raised.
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
          // The switch looks only at the numeric ID and never at the field name. Renaming a
          // property does not change how data is read, but changing an ID sends the old data to
          // the default branch.
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Difficulty1 = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Difficulty2 = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Difficulty3 = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Difficulty4 = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              // End_time must arrive as I64. An I32 value under ID 5 is skipped, not widened.
              if (field.Type == Thrift.Protocol.TType.I64) {
                End_time = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Idx = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              // ID 7 requires the String type, and even an empty string sets the flag.
              if (field.Type == Thrift.Protocol.TType.String) {
                Music_idx = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 8:
              if (field.Type == Thrift.Protocol.TType.I64) {
                My_rank = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 9:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Open_flg = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 10:
              if (field.Type == Thrift.Protocol.TType.I64) {
                Start_time = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // IDs of 0, 11 or above, and negative IDs all land here and are discarded together
            // with their values.
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // ReadFieldEnd runs after every field, including skipped ones, so the field framing
          // stays balanced.
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Fields are always written in ID order, whatever order the properties were assigned in.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("tourTrackList");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Value-type fields rely on the flag alone, so a default 0 is written only if it was
        // assigned or read.
        if (__isset.difficulty1) {
          field.Name = "difficulty1";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Difficulty1);
          oprot.WriteFieldEnd();
        }
        if (__isset.difficulty2) {
          field.Name = "difficulty2";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Difficulty2);
          oprot.WriteFieldEnd();
        }
        if (__isset.difficulty3) {
          field.Name = "difficulty3";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Difficulty3);
          oprot.WriteFieldEnd();
        }
        if (__isset.difficulty4) {
          field.Name = "difficulty4";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Difficulty4);
          oprot.WriteFieldEnd();
        }
        if (__isset.end_time) {
          field.Name = "end_time";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(End_time);
          oprot.WriteFieldEnd();
        }
        if (__isset.idx) {
          field.Name = "idx";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Idx);
          oprot.WriteFieldEnd();
        }
        // Only this field needs a null test, because without it WriteString would receive null for
        // a Music_idx that is flagged but null.
        if (Music_idx != null && __isset.music_idx) {
          field.Name = "music_idx";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Music_idx);
          oprot.WriteFieldEnd();
        }
        if (__isset.my_rank) {
          field.Name = "my_rank";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(My_rank);
          oprot.WriteFieldEnd();
        }
        if (__isset.open_flg) {
          field.Name = "open_flg";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Open_flg);
          oprot.WriteFieldEnd();
        }
        if (__isset.start_time) {
          field.Name = "start_time";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Start_time);
          oprot.WriteFieldEnd();
        }
        // Even with no flags set, the struct is still written as a begin, a Stop and an end, and
        // it reads back with every flag false.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// For example, with only Idx = 7 and Open_flg = 1 set, the result is tourTrackList(Idx: 7,
    /// Open_flg: 1).
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("tourTrackList(");
      bool __first = true;
      if (__isset.difficulty1) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Difficulty1: ");
        __sb.Append(Difficulty1);
      }
      if (__isset.difficulty2) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Difficulty2: ");
        __sb.Append(Difficulty2);
      }
      if (__isset.difficulty3) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Difficulty3: ");
        __sb.Append(Difficulty3);
      }
      if (__isset.difficulty4) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Difficulty4: ");
        __sb.Append(Difficulty4);
      }
      if (__isset.end_time) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("End_time: ");
        __sb.Append(End_time);
      }
      if (__isset.idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Idx: ");
        __sb.Append(Idx);
      }
      // A Music_idx that is flagged but null is left out entirely, not shown as an empty value.
      if (Music_idx != null && __isset.music_idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Music_idx: ");
        __sb.Append(Music_idx);
      }
      if (__isset.my_rank) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("My_rank: ");
        __sb.Append(My_rank);
      }
      if (__isset.open_flg) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Open_flg: ");
        __sb.Append(Open_flg);
      }
      if (__isset.start_time) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Start_time: ");
        __sb.Append(Start_time);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
