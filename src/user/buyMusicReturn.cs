/*
 * Wraps the response to a music purchase: an error struct, mode and call strings, a
 * buyMusicRetDataInfo payload and a maintenance struct, exchanged as Thrift fields 1 to 5. Read
 * assigns through the property setters, which raise the __isset flags. Write and ToString then
 * include a field only if its flag is raised and its value is non-null. Nested structs call their
 * own Read and Write on the same protocol.
 */
namespace user {
  #region Structs

  [System.Serializable()]
  public class buyMusicReturn : Thrift.Protocol.TBase
  {
    /// <summary>
    /// The property setters raise these flags and nothing here resets them, so a reference field's
    /// flag stays true even if null was assigned.
    /// </summary>
    [System.Serializable()]
    public struct Isset {
      /// <summary>
      /// 에러구분
      /// </summary>
      public bool error;
      public bool mode;
      public bool call;
      /// <summary>
      /// Data Set
      /// </summary>
      public bool data;
      /// <summary>
      /// 서버점검
      /// </summary>
      public bool maintenance;
    }

    private common.errorRetCode _error;
    private string _mode;
    private string _call;
    private buyMusicRetDataInfo _data;
    private common.maintenanceData _maintenance;

    /// <summary>
    /// This field is public, so a caller can lower a flag to keep a field out of Write without
    /// clearing its value.
    /// </summary>
    public Isset __isset;

    public buyMusicReturn() {
    }

    /// <summary>
    /// 에러구분
    /// </summary>
    public common.errorRetCode Error {
      get {
        return _error;
      }
      set {
        // Raising the flag here is what lets Write and ToString see the field. Writing _error
        // directly would leave the field unsent.
        this.__isset.error = true;
        this._error = value;
      }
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

    public string Call {
      get {
        return _call;
      }
      set {
        this.__isset.call = true;
        this._call = value;
      }
    }

    /// <summary>
    /// Data Set
    /// </summary>
    public buyMusicRetDataInfo Data {
      get {
        return _data;
      }
      set {
        this.__isset.data = true;
        this._data = value;
      }
    }

    /// <summary>
    /// 서버점검
    /// </summary>
    public common.maintenanceData Maintenance {
      get {
        return _maintenance;
      }
      set {
        this.__isset.maintenance = true;
        this._maintenance = value;
      }
    }

    /// <summary>
    /// Consumes one struct. Fields not in the input keep their existing values and flags.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Paired with the decrement in finally, so the depth count is restored whether the read
      // completes or throws.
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
          // A field is taken only when both its ID and wire type match. For instance, ID 4
          // arriving as a string is skipped and Data is left as it was.
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                Error = new common.errorRetCode();
                Error.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String) {
                Mode = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.String) {
                Call = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // The payload is built fresh and filled by its own Read, which handles its fields
                // 1 to 4.
                Data = new buyMusicRetDataInfo();
                Data.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                Maintenance = new common.maintenanceData();
                Maintenance.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // IDs outside 1 to 5 are skipped, so the read continues past fields this class does
            // not define.
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Closes every field, skipped or not, before the next header is read.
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
    /// Emits fields in ID order followed by Stop. A response with only Error set writes field 1 and
    /// the marker.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("buyMusicReturn");
        oprot.WriteStructBegin(struc);
        // One TField is reused for every field, and each block sets Name, Type and ID afresh.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (Error != null && __isset.error) {
          field.Name = "error";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          Error.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (Mode != null && __isset.mode) {
          field.Name = "mode";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Mode);
          oprot.WriteFieldEnd();
        }
        if (Call != null && __isset.call) {
          field.Name = "call";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Call);
          oprot.WriteFieldEnd();
        }
        if (Data != null && __isset.data) {
          field.Name = "data";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          Data.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (Maintenance != null && __isset.maintenance) {
          field.Name = "maintenance";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          Maintenance.Write(oprot);
          oprot.WriteFieldEnd();
        }
        // Marks the end of the struct so the reader's loop can stop.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Shows only the fields Write would send. With Mode "m" and Data set, the text is
    /// "buyMusicReturn(Mode: m, Data: " followed by Data's own text and ")".
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("buyMusicReturn(");
      // Lets the first listed field skip the leading ", ".
      bool __first = true;
      if (Error != null && __isset.error) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Error: ");
        __sb.Append(Error== null ? "<null>" : Error.ToString());
      }
      if (Mode != null && __isset.mode) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Mode: ");
        __sb.Append(Mode);
      }
      if (Call != null && __isset.call) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Call: ");
        __sb.Append(Call);
      }
      if (Data != null && __isset.data) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Data: ");
        __sb.Append(Data);
      }
      if (Maintenance != null && __isset.maintenance) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Maintenance: ");
        __sb.Append(Maintenance== null ? "<null>" : Maintenance.ToString());
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }

  #endregion
}
