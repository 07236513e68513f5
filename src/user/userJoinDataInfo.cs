/*
 * Holds the values sent when a user joins: seven strings and two 32-bit integers, moved to and
 * from a Thrift protocol stream. Each property setter raises a matching flag in __isset, and Write
 * and ToString check those flags, so only values that were assigned (and, for strings, are
 * non-null) reach the wire or the text form. Read walks the incoming fields until the Stop marker
 * and dispatches on field IDs 1 to 9. It stores a value through its setter only when the wire type
 * matches, and skips it otherwise. Read and Write each bracket their work with the protocol's
 * recursion-depth counter.
 */
namespace user {

  [System.Serializable()]
  public class userJoinDataInfo : Thrift.Protocol.TBase
  {
    /// <summary>
    /// One flag per field, all false in a new instance because bool defaults to false. A flag
    /// records that a setter ran, not that the value is non-null or non-zero.
    /// </summary>
    [System.Serializable()]
    public struct Isset {
      public bool access_token;
      public bool country;
      public bool device_token;
      public bool device_uuid;
      public bool join_type;
      public bool os;
      public bool sns_id;
      public bool state;
      public bool uuid;
    }

    /// <summary>
    /// Backing stores stay null for strings and 0 for ints until assigned. The getters return them
    /// whether or not the matching flag is set.
    /// </summary>
    private string _access_token;
    private string _country;
    private string _device_token;
    private string _device_uuid;
    /// <summary>
    /// _join_type and _os are ints, so their flags are the only way to tell an unset value from an
    /// explicit 0.
    /// </summary>
    private int _join_type;
    private int _os;
    private string _sns_id;
    private string _state;
    private string _uuid;

    /// <summary>
    /// __isset is a public field rather than a property, so a caller can clear a flag in place
    /// (obj.__isset.os = false). That drops the value from Write and ToString without changing the
    /// stored value.
    /// </summary>
    public Isset __isset;

    public userJoinDataInfo() {
    }

    public string Access_token {
      get {
        return _access_token;
      }
      // Assigning null still sets the flag. Write and ToString omit the field anyway, because they
      // also test for null.
      set {
        this.__isset.access_token = true;
        this._access_token = value;
      }
    }

    public string Country {
      get {
        return _country;
      }
      set {
        this.__isset.country = true;
        this._country = value;
      }
    }

    public string Device_token {
      get {
        return _device_token;
      }
      set {
        this.__isset.device_token = true;
        this._device_token = value;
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

    public int Join_type {
      get {
        return _join_type;
      }
      // Assigning 0 marks the field as set, so Write emits join_type = 0. A never-assigned
      // instance emits nothing for this field.
      set {
        this.__isset.join_type = true;
        this._join_type = value;
      }
    }

    public int Os {
      get {
        return _os;
      }
      set {
        this.__isset.os = true;
        this._os = value;
      }
    }

    public string Sns_id {
      get {
        return _sns_id;
      }
      set {
        this.__isset.sns_id = true;
        this._sns_id = value;
      }
    }

    public string State {
      get {
        return _state;
      }
      set {
        this.__isset.state = true;
        this._state = value;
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
    /// Fills this instance from iprot without resetting it first. A field absent from the input
    /// keeps whatever value and flag it had before the call.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // The depth counter is raised before decoding and lowered in finally. Nested reads count
      // against the protocol's limit, and an exception partway through still leaves the counter
      // balanced.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          // Stop marks the end of this struct's fields and is the only exit from the loop.
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          // The IDs match those Write uses. A known ID arriving with an unexpected wire type is
          // skipped rather than read, which leaves that field's flag untouched.
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.String) {
                // Assigning through the property rather than the backing field is what sets
                // __isset.access_token. The same holds for every case below.
                Access_token = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String) {
                Country = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.String) {
                Device_token = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.String) {
                Device_uuid = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Join_type = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Os = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.String) {
                Sns_id = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 8:
              if (field.Type == Thrift.Protocol.TType.String) {
                State = iprot.ReadString();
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
            // Unknown IDs are skipped, so input carrying extra fields still decodes.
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
    /// Emits only set fields, in ascending ID order from 1 to 9, then a Stop marker. An instance
    /// with nothing set writes an empty struct containing only Stop.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("userJoinDataInfo");
        oprot.WriteStructBegin(struc);
        // One TField object is reused for every field. Each block overwrites Name, Type and ID
        // before calling WriteFieldBegin.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (Access_token != null && __isset.access_token) {
          field.Name = "access_token";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Access_token);
          oprot.WriteFieldEnd();
        }
        if (Country != null && __isset.country) {
          field.Name = "country";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Country);
          oprot.WriteFieldEnd();
        }
        if (Device_token != null && __isset.device_token) {
          field.Name = "device_token";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Device_token);
          oprot.WriteFieldEnd();
        }
        if (Device_uuid != null && __isset.device_uuid) {
          field.Name = "device_uuid";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Device_uuid);
          oprot.WriteFieldEnd();
        }
        // Int fields need only the flag, since they cannot be null. An unset Join_type is omitted
        // even though its getter returns 0.
        if (__isset.join_type) {
          field.Name = "join_type";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Join_type);
          oprot.WriteFieldEnd();
        }
        if (__isset.os) {
          field.Name = "os";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Os);
          oprot.WriteFieldEnd();
        }
        if (Sns_id != null && __isset.sns_id) {
          field.Name = "sns_id";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Sns_id);
          oprot.WriteFieldEnd();
        }
        if (State != null && __isset.state) {
          field.Name = "state";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(State);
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
        // This Stop marker is what ends the reading loop on the receiving side.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Lists set, non-null fields as "Name: value" pairs joined by commas. For example, with only
    /// Country = "KR" and Os = 2 assigned, the result is userJoinDataInfo(Country: KR, Os: 2). A
    /// fresh instance gives userJoinDataInfo().
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("userJoinDataInfo(");
      bool __first = true;
      if (Access_token != null && __isset.access_token) {
        // __first suppresses the separator before the first printed field, whichever field that
        // turns out to be.
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Access_token: ");
        __sb.Append(Access_token);
      }
      if (Country != null && __isset.country) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Country: ");
        __sb.Append(Country);
      }
      if (Device_token != null && __isset.device_token) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Device_token: ");
        __sb.Append(Device_token);
      }
      if (Device_uuid != null && __isset.device_uuid) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Device_uuid: ");
        __sb.Append(Device_uuid);
      }
      if (__isset.join_type) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Join_type: ");
        // Ints print as their decimal value, and only when flagged, so an unassigned Join_type
        // never shows as 0.
        __sb.Append(Join_type);
      }
      if (__isset.os) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Os: ");
        __sb.Append(Os);
      }
      if (Sns_id != null && __isset.sns_id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Sns_id: ");
        __sb.Append(Sns_id);
      }
      if (State != null && __isset.state) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("State: ");
        __sb.Append(State);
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
