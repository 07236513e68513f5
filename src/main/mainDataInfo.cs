/*
 * Holds five optional values, four strings and one 32-bit integer, and moves them to and from a
 * Thrift protocol stream as a struct with field IDs 1 to 5. Each property setter records presence
 * in __isset. Write and ToString check those flags so that only assigned fields are emitted, and
 * string fields must also be non-null. Read fills the object through the same setters, so fields
 * found on the wire end up flagged, while absent ones keep whatever the instance held before. The
 * class main nests an instance of this class as its field 2.
 */
namespace main {

  [System.Serializable()]
  public class mainDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool country_code;
      public bool device_uuid;
      public bool u_id;
      public bool u_seq;
      public bool uuid;
    }

    private string _country_code;
    private string _device_uuid;
    private string _u_id;
    /// <summary>
    /// Reads as 0 until set, so only __isset.u_seq tells an unset value from a real zero.
    /// </summary>
    private int _u_seq;
    private string _uuid;

    public Isset __isset;

    public mainDataInfo() {
    }

    public string Country_code {
      get {
        return _country_code;
      }
      set {
        // Assigning even null marks the field present; Write and ToString still leave it out
        // because they also check for null.
        this.__isset.country_code = true;
        this._country_code = value;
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

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Depth is raised before any bytes are read and lowered in the finally block, so the
      // protocol's nesting count stays balanced even when a read throws.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        // Fields may arrive in any order and may repeat; a repeated ID overwrites the earlier
        // value through the setter. The loop ends only at a Stop marker.
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // A known ID with an unexpected wire type is skipped rather than failing, which
              // leaves this field unset; for example, field 1 sent as I32 is discarded.
              if (field.Type == Thrift.Protocol.TType.String) {
                Country_code = iprot.ReadString();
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
              if (field.Type == Thrift.Protocol.TType.String) {
                U_id = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                U_seq = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.String) {
                Uuid = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Unknown IDs are skipped, so input from a peer that sends extra fields still parses.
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("mainDataInfo");
        oprot.WriteStructBegin(struc);
        // One TField is reused. Each block below overwrites Name, Type and ID before
        // WriteFieldBegin, so the blocks don't depend on each other.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (Country_code != null && __isset.country_code) {
          field.Name = "country_code";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Country_code);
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
        if (U_id != null && __isset.u_id) {
          field.Name = "u_id";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(U_id);
          oprot.WriteFieldEnd();
        }
        // The integer is written whenever it is flagged, with no null check, so an explicitly set
        // 0 is sent while a never-set value is not.
        if (__isset.u_seq) {
          field.Name = "u_seq";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(U_seq);
          oprot.WriteFieldEnd();
        }
        if (Uuid != null && __isset.uuid) {
          field.Name = "uuid";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Uuid);
          oprot.WriteFieldEnd();
        }
        // The Stop marker is what ends the field loop in Read on the receiving side.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("mainDataInfo(");
      // __first keeps the separator out before the first entry. With Country_code "a" and U_seq 3
      // set, the result is mainDataInfo(Country_code: a, U_seq: 3); with nothing set, it is
      // mainDataInfo().
      bool __first = true;
      if (Country_code != null && __isset.country_code) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Country_code: ");
        __sb.Append(Country_code);
      }
      if (Device_uuid != null && __isset.device_uuid) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Device_uuid: ");
        __sb.Append(Device_uuid);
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
