/*
 * Holds a buy-item response made of an error struct, mode and call strings, a buyItemRetDataInfo
 * payload and a maintenance struct, and moves it to and from a Thrift protocol as fields 1 to 5.
 * Each property setter raises the matching flag in __isset. Read fills fields through those
 * setters, so the flags record which fields were assigned or received. Write and ToString include
 * a field only when its flag is raised and its value is non-null, and they go in ascending ID
 * order. Nested structs are read and written by calling their own Read and Write on the same
 * protocol object.
 */
namespace user {
  #region Structs

  [System.Serializable()]
  public class buyItemReturn : Thrift.Protocol.TBase
  {
    /// <summary>
    /// There is one flag per field. A flag becomes true when its property is assigned, even with
    /// null, and no member shown here sets it back to false.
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
    private buyItemRetDataInfo _data;
    private common.maintenanceData _maintenance;

    /// <summary>
    /// This field is public and mutable, so a caller can lower a flag to keep a field out of Write
    /// and ToString without clearing its value.
    /// </summary>
    public Isset __isset;

    public buyItemReturn() {
    }

    /// <summary>
    /// 에러구분
    /// </summary>
    public common.errorRetCode Error {
      get {
        return _error;
      }
      // Assigning null still raises the flag, but Write then omits the field because it also
      // checks for null.
      set {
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
    public buyItemRetDataInfo Data {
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
    /// Reads one struct and assigns only the fields that arrive. Fields absent from the input keep
    /// their current values and flags, so a reused instance can mix old and new data.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Counts this nesting level on the protocol. The finally block undoes the count even when
      // reading throws.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        // Each pass handles one field header, and the loop ends only at the Stop marker, so fields
        // may arrive in any order.
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          // The ID picks the target field, and the wire type must also match. For example, ID 2
          // sent as an I32 is skipped and Mode keeps its old value.
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // A fresh instance is created before reading, so any earlier Error object is
                // replaced rather than merged.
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
                Data = new buyItemRetDataInfo();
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
            // Unknown IDs are skipped by type, which lets this reader accept input that carries
            // fields it does not define.
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // This must follow every field, including skipped ones, so the protocol stays in step
          // before the next header.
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("buyItemReturn");
        oprot.WriteStructBegin(struc);
        // One TField is reused for every field, and each block overwrites Name, Type and ID before
        // writing its header.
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
        // Without this marker, the field loop in Read would not know where the struct ends.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Lists only the fields Write would emit. With just Mode "a" and Call "b" set, the result is
    /// "buyItemReturn(Mode: a, Call: b)".
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("buyItemReturn(");
      // Stays true until the first field is listed, so ", " appears only between entries.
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
