namespace user {

  [System.Serializable()]
  public class userPurchaseDataInfo : Thrift.Protocol.TBase
  {
    /// <summary>
    /// One flag per member, all false in a new instance. The numeric members depend on them most,
    /// because otherwise their unset default of 0 cannot be told apart from a real 0.
    /// </summary>
    [System.Serializable()]
    public struct Isset {
      public bool developer_payload;
      public bool device_uuid;
      public bool os;
      public bool pay_id;
      public bool purchase_id;
      public bool purchase_token;
      public bool restore;
      public bool u_id;
      public bool u_seq;
      public bool uuid;
    }

    private string _developer_payload;
    private string _device_uuid;
    /// <summary>
    /// Stored as short to match the I16 wire type used for field 3 in Read and Write.
    /// </summary>
    private short _os;
    private string _pay_id;
    private string _purchase_id;
    private string _purchase_token;
    private short _restore;
    private string _u_id;
    /// <summary>
    /// 32-bit, carried as I32 under field ID 9.
    /// </summary>
    private int _u_seq;
    private string _uuid;

    /// <summary>
    /// Public, so callers can lower a flag to drop a member from Write. For numeric members, that
    /// is the only way to omit them once set.
    /// </summary>
    public Isset __isset;

    public userPurchaseDataInfo() {
    }

    public string Developer_payload {
      get {
        return _developer_payload;
      }
      set {
        this.__isset.developer_payload = true;
        this._developer_payload = value;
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
    /// Setting 0 still raises the flag, so 0 is then written. A never-set Os reads as 0 but is not
    /// written.
    /// </summary>
    public short Os {
      get {
        return _os;
      }
      set {
        this.__isset.os = true;
        this._os = value;
      }
    }

    public string Pay_id {
      get {
        return _pay_id;
      }
      set {
        this.__isset.pay_id = true;
        this._pay_id = value;
      }
    }

    public string Purchase_id {
      get {
        return _purchase_id;
      }
      set {
        this.__isset.purchase_id = true;
        this._purchase_id = value;
      }
    }

    public string Purchase_token {
      get {
        return _purchase_token;
      }
      set {
        this.__isset.purchase_token = true;
        this._purchase_token = value;
      }
    }

    /// <summary>
    /// Restore also raises its flag on any assignment, so its default 0 goes out only after an
    /// explicit set.
    /// </summary>
    public short Restore {
      get {
        return _restore;
      }
      set {
        this.__isset.restore = true;
        this._restore = value;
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

    /// <summary>
    /// As with Os, setting U_seq to 0 raises the flag and the 0 is sent, while an untouched U_seq
    /// is not.
    /// </summary>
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
    /// Members whose IDs do not appear keep their previous value and flag, so reusing an instance
    /// can carry values over from an earlier read.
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
          // Field IDs 1 to 10 here must stay paired with the same members and wire types in Write.
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.String) {
                // Strings are taken as read. A zero-length string becomes an empty, non-null
                // value, and its flag rises.
                Developer_payload = iprot.ReadString();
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
              // Only an I16 is accepted for Os. If a peer sends field 3 as I32, it is skipped and
              // Os stays as it was.
              if (field.Type == Thrift.Protocol.TType.I16) {
                Os = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.String) {
                Pay_id = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.String) {
                Purchase_id = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.String) {
                Purchase_token = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              // Restore likewise needs an I16 on the wire, and any other type is skipped.
              if (field.Type == Thrift.Protocol.TType.I16) {
                Restore = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 8:
              if (field.Type == Thrift.Protocol.TType.String) {
                U_id = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 9:
              // U_seq needs I32, so an I64 or I16 here is skipped.
              if (field.Type == Thrift.Protocol.TType.I32) {
                U_seq = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 10:
              if (field.Type == Thrift.Protocol.TType.String) {
                Uuid = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Skips unknown IDs, so extra fields from a peer do not break parsing.
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Called after every handled or skipped field, before the next field header is read.
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        // Runs on every exit path, restoring the depth counter even if a read throws.
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes flagged members in ascending ID from 1 to 10, then the Stop marker.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("userPurchaseDataInfo");
        oprot.WriteStructBegin(struc);
        // One TField is reused, and its name, type and ID are set fresh for each member.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // An empty string passes the null check, so a flagged empty Developer_payload is still
        // written.
        if (Developer_payload != null && __isset.developer_payload) {
          field.Name = "developer_payload";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Developer_payload);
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
        // Value types get no null check: once flagged, Os is written even when it is 0.
        if (__isset.os) {
          field.Name = "os";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Os);
          oprot.WriteFieldEnd();
        }
        if (Pay_id != null && __isset.pay_id) {
          field.Name = "pay_id";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Pay_id);
          oprot.WriteFieldEnd();
        }
        if (Purchase_id != null && __isset.purchase_id) {
          field.Name = "purchase_id";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Purchase_id);
          oprot.WriteFieldEnd();
        }
        if (Purchase_token != null && __isset.purchase_token) {
          field.Name = "purchase_token";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Purchase_token);
          oprot.WriteFieldEnd();
        }
        // Restore follows the same rule as Os, with the flag alone controlling output.
        if (__isset.restore) {
          field.Name = "restore";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Restore);
          oprot.WriteFieldEnd();
        }
        if (U_id != null && __isset.u_id) {
          field.Name = "u_id";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(U_id);
          oprot.WriteFieldEnd();
        }
        // U_seq is written as I32 whenever flagged, including when it is 0 or negative.
        if (__isset.u_seq) {
          field.Name = "u_seq";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(U_seq);
          oprot.WriteFieldEnd();
        }
        if (Uuid != null && __isset.uuid) {
          field.Name = "uuid";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Uuid);
          oprot.WriteFieldEnd();
        }
        // Ends the field list, and Read's loop exits on this marker.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Prints flagged members in field order, separated by commas. With Os set to 2 and U_seq set
    /// to 7, the result is userPurchaseDataInfo(Os: 2, U_seq: 7).
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("userPurchaseDataInfo(");
      bool __first = true;
      if (Developer_payload != null && __isset.developer_payload) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Developer_payload: ");
        __sb.Append(Developer_payload);
      }
      if (Device_uuid != null && __isset.device_uuid) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Device_uuid: ");
        __sb.Append(Device_uuid);
      }
      // Numeric members print whenever flagged, with no null test.
      if (__isset.os) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Os: ");
        __sb.Append(Os);
      }
      if (Pay_id != null && __isset.pay_id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Pay_id: ");
        __sb.Append(Pay_id);
      }
      if (Purchase_id != null && __isset.purchase_id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Purchase_id: ");
        __sb.Append(Purchase_id);
      }
      if (Purchase_token != null && __isset.purchase_token) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Purchase_token: ");
        __sb.Append(Purchase_token);
      }
      if (__isset.restore) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Restore: ");
        __sb.Append(Restore);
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
      // Uuid, field 10, prints last, matching its place in Write.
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
