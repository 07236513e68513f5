/*
 * Holds a five-field Thrift struct (an error struct, two strings, a musicPointReviewRetDataInfo
 * payload and a maintenance struct) and converts it to and from a Thrift protocol stream. Each
 * property setter records in __isset that its field was assigned. Write and ToString consult those
 * flags, so only assigned, non-null fields are emitted. Read walks incoming fields until the stop
 * marker, dispatches on field ID and wire type, and hands nested structs their own Read. Write
 * emits fields in ID order 1 to 5 and closes with the stop marker that ends Read's loop.
 */
namespace user {

  [System.Serializable()]
  public class musicPointReviewReturn : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Holds one flag per field, and all flags are false on a new instance, so Write on a fresh
    /// object emits only the stop marker. Isset is a struct held in a public field, so a caller can
    /// clear a flag in place through __isset to drop a field from Write without nulling it.
    /// </summary>
    [System.Serializable()]
    public struct Isset {
      public bool error;
      public bool mode;
      public bool call;
      public bool data;
      public bool maintenance;
    }

    private common.errorRetCode _error;
    private string _mode;
    private string _call;
    private musicPointReviewRetDataInfo _data;
    private common.maintenanceData _maintenance;

    public Isset __isset;

    public musicPointReviewReturn() {
    }

    public common.errorRetCode Error {
      get {
        return _error;
      }
      // The flag is raised even when null is assigned; Write and ToString still leave such a field
      // out because they also test for null.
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

    public musicPointReviewRetDataInfo Data {
      get {
        return _data;
      }
      set {
        this.__isset.data = true;
        this._data = value;
      }
    }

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
    /// Nothing is reset before reading, so fields absent from the input keep their earlier value
    /// and flag, and a field ID that appears twice ends with the last value read.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Paired with the decrement in finally, so the protocol's nesting count is restored even
      // when a nested Read throws; the Error, Data and Maintenance reads raise it again for their
      // own level.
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
              // A field is accepted only when its wire type matches; for example, ID 1 arriving as
              // a String is skipped whole and Error keeps its previous value.
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // A new object is created on every read instead of filling the existing one, so
                // any reference obtained earlier from Error still points at the old instance.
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
                Data = new musicPointReviewRetDataInfo();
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
            // Unknown IDs are skipped whole, so input carrying fields this class does not define
            // still parses.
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("musicPointReviewReturn");
        oprot.WriteStructBegin(struc);
        // A single TField is reused: each block overwrites name, type and ID before
        // WriteFieldBegin. The Read above matches only on ID and type, never on the name.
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
        // The stop marker terminates the reader's field loop; without it Read would go on
        // consuming the following bytes as more fields.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("musicPointReviewReturn(");
      // __first suppresses the separator before the first printed field. For example, with only
      // Mode "a" and Call "b" set, the result is musicPointReviewReturn(Mode: a, Call: b).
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
        __sb.Append(Data== null ? "<null>" : Data.ToString());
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
}
