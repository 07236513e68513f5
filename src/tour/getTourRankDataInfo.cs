/*
 * Holds nine optional fields, four strings and five 32-bit integers, and reads and writes them
 * through a Thrift protocol. It uses the same scheme as the other structs here: each setter raises
 * a flag in __isset, and Read, Write and ToString act only on flagged fields. Read dispatches on
 * field ID and skips anything it does not recognise or whose type does not match. Write sends
 * fields in ID order from 1 to 9 and then a stop marker, so the string and integer fields
 * interleave on the wire.
 */
namespace tour {

  [System.Serializable()]
  public class getTourRankDataInfo : Thrift.Protocol.TBase
  {
    /// <summary>
    /// One flag per field. All start false, and no code here resets them, so a reused instance
    /// keeps sending every field it was ever given.
    /// </summary>
    [System.Serializable()]
    public struct Isset {
      public bool mode;
      public bool device_uuid;
      public bool end_limit;
      public bool start_limit;
      public bool tour_idx;
      public bool track_idx;
      public bool u_id;
      public bool u_seq;
      public bool uuid;
    }

    /// <summary>
    /// Integers default to 0 and strings to null. The flags, not these values, decide whether a
    /// field is sent.
    /// </summary>
    private string _mode;
    private string _device_uuid;
    private int _end_limit;
    private int _start_limit;
    private int _tour_idx;
    private int _track_idx;
    private string _u_id;
    private int _u_seq;
    private string _uuid;

    public Isset __isset;

    public getTourRankDataInfo() {
    }

    public string Mode {
      get {
        return _mode;
      }
      set {
        this.__isset.mode = true;
        this._mode = value;
      }
    }

    public string Device_uuid {
      get {
        return _device_uuid;
      }
      set {
        this.__isset.device_uuid = true;
        this._device_uuid = value;
      }
    }

    /// <summary>
    /// No code here relates End_limit to Start_limit. Any pair, including a start above the end or
    /// negative values, is stored and written as given.
    /// </summary>
    public int End_limit {
      get {
        return _end_limit;
      }
      set {
        this.__isset.end_limit = true;
        this._end_limit = value;
      }
    }

    public int Start_limit {
      get {
        return _start_limit;
      }
      set {
        this.__isset.start_limit = true;
        this._start_limit = value;
      }
    }

    /// <summary>
    /// Tour_idx and Track_idx are plain integers with no range check. A 0 is sent if the setter has
    /// been called.
    /// </summary>
    public int Tour_idx {
      get {
        return _tour_idx;
      }
      set {
        this.__isset.tour_idx = true;
        this._tour_idx = value;
      }
    }

    public int Track_idx {
      get {
        return _track_idx;
      }
      set {
        this.__isset.track_idx = true;
        this._track_idx = value;
      }
    }

    public string U_id {
      get {
        return _u_id;
      }
      set {
        this.__isset.u_id = true;
        this._u_id = value;
      }
    }

    public int U_seq {
      get {
        return _u_seq;
      }
      set {
        this.__isset.u_seq = true;
        this._u_seq = value;
      }
    }

    public string Uuid {
      get {
        return _uuid;
      }
      set {
        this.__isset.uuid = true;
        this._uuid = value;
      }
    }

    /// <summary>
    /// Fields present in the stream overwrite the current ones, and absent fields keep their old
    /// values, so reading into a fresh instance gives only what was sent. The depth counter is
    /// lowered in finally even when a read throws.
    /// </summary>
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
          // IDs 1 to 9 match the IDs Write uses. Changing an ID on one side only would make the
          // other side skip that field.
          switch (field.ID)
          {
            case 1:
              // A field whose wire type is not the expected one is skipped instead of failing, and
              // the property keeps its previous value.
              if (field.Type == Thrift.Protocol.TType.String) {
                Mode = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String) {
                Device_uuid = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                End_limit = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Start_limit = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Tour_idx = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Track_idx = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.String) {
                U_id = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 8:
              if (field.Type == Thrift.Protocol.TType.I32) {
                U_seq = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 9:
              if (field.Type == Thrift.Protocol.TType.String) {
                Uuid = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Unknown IDs are skipped so the rest of the struct can still be read.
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

    /// <summary>
    /// Emits only flagged fields, strings also only when non-null, in ascending ID order, and then
    /// the stop marker that Read waits for.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getTourRankDataInfo");
        oprot.WriteStructBegin(struc);
        // One TField instance is refilled for every field, so each block must set Name, Type and
        // ID before WriteFieldBegin.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (Mode != null && __isset.mode) {
          field.Name = "mode";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Mode);
          oprot.WriteFieldEnd();
        }
        if (Device_uuid != null && __isset.device_uuid) {
          field.Name = "device_uuid";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Device_uuid);
          oprot.WriteFieldEnd();
        }
        // Integer fields need only the flag. After End_limit = 0, field 3 is sent with value 0.
        if (__isset.end_limit) {
          field.Name = "end_limit";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(End_limit);
          oprot.WriteFieldEnd();
        }
        if (__isset.start_limit) {
          field.Name = "start_limit";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Start_limit);
          oprot.WriteFieldEnd();
        }
        if (__isset.tour_idx) {
          field.Name = "tour_idx";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Tour_idx);
          oprot.WriteFieldEnd();
        }
        if (__isset.track_idx) {
          field.Name = "track_idx";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Track_idx);
          oprot.WriteFieldEnd();
        }
        // U_id has ID 7 and so is written between Track_idx (6) and U_seq (8). The order follows
        // the IDs, not the kind of field.
        if (U_id != null && __isset.u_id) {
          field.Name = "u_id";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(U_id);
          oprot.WriteFieldEnd();
        }
        if (__isset.u_seq) {
          field.Name = "u_seq";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(U_seq);
          oprot.WriteFieldEnd();
        }
        if (Uuid != null && __isset.uuid) {
          field.Name = "uuid";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Uuid);
          oprot.WriteFieldEnd();
        }
        // The stop marker ends the struct for Read, so a struct with no fields set is just this
        // marker.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Example: Mode = "x", Tour_idx = 2 and U_seq = 5 give "getTourRankDataInfo(Mode: x, Tour_idx:
    /// 2, U_seq: 5)".
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getTourRankDataInfo(");
      bool __first = true;
      // Each block adds ", " only after the first printed field, which __first tracks.
      if (Mode != null && __isset.mode) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Mode: ");
        __sb.Append(Mode);
      }
      if (Device_uuid != null && __isset.device_uuid) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Device_uuid: ");
        __sb.Append(Device_uuid);
      }
      if (__isset.end_limit) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("End_limit: ");
        __sb.Append(End_limit);
      }
      if (__isset.start_limit) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Start_limit: ");
        __sb.Append(Start_limit);
      }
      if (__isset.tour_idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Tour_idx: ");
        __sb.Append(Tour_idx);
      }
      if (__isset.track_idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Track_idx: ");
        __sb.Append(Track_idx);
      }
      if (U_id != null && __isset.u_id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_id: ");
        __sb.Append(U_id);
      }
      if (__isset.u_seq) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_seq: ");
        __sb.Append(U_seq);
      }
      if (Uuid != null && __isset.uuid) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Uuid: ");
        __sb.Append(Uuid);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
