/*
 * Holds the details of a music purchase: a type code, idx, u_seq, three string identifiers and a
 * purchase_type code, carried as Thrift fields 1 to 7. Setters raise the matching __isset flag,
 * and Read assigns through those setters. Write and ToString check the flags. Numeric fields
 * depend on the flag alone, while string fields also need a non-null value. So a numeric field set
 * to 0 is still sent, but one never assigned is left out.
 */
namespace user {
  #region Structs

  [System.Serializable()]
  public class buyMusicDataInfo : Thrift.Protocol.TBase
  {
    /// <summary>
    /// The numeric fields default to 0, and without these flags an explicit 0 could not be told
    /// apart from a field that was never assigned.
    /// </summary>
    [System.Serializable()]
    public struct Isset {
      /// <summary>
      /// 1.골드 2.CP 3.MP
      /// </summary>
      public bool type;
      public bool idx;
      public bool u_seq;
      public bool u_id;
      public bool uuid;
      public bool device_uuid;
      public bool purchase_type;
    }

    private short _type;
    private int _idx;
    private int _u_seq;
    private string _u_id;
    private string _uuid;
    private string _device_uuid;
    private short _purchase_type;

    public Isset __isset;

    public buyMusicDataInfo() {
    }

    /// <summary>
    /// 1.골드 2.CP 3.MP
    /// </summary>
    public short Type {
      get {
        return _type;
      }
      // Assigning any value, 0 included, raises the flag, so Write will send it.
      set {
        this.__isset.type = true;
        this._type = value;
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

    public int U_seq {
      get {
        return _u_seq;
      }
      set {
        this.__isset.u_seq = true;
        this._u_seq = value;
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

    public string Uuid {
      get {
        return _uuid;
      }
      set {
        this.__isset.uuid = true;
        this._uuid = value;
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

    public short Purchase_type {
      get {
        return _purchase_type;
      }
      set {
        this.__isset.purchase_type = true;
        this._purchase_type = value;
      }
    }

    /// <summary>
    /// Assigns only the fields that are present with matching wire types. Anything else is skipped
    /// and leaves the earlier value and flag in place.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Counts this nesting level on the protocol. The finally block below undoes the count even
      // when the read fails.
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
              // Field 1 must arrive as I16. If it is sent as I32, it is skipped rather than
              // narrowed, and Type keeps its prior value.
              if (field.Type == Thrift.Protocol.TType.I16) {
                Type = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              // Idx and U_seq are accepted only as I32 under IDs 2 and 3.
              if (field.Type == Thrift.Protocol.TType.I32) {
                Idx = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                U_seq = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.String) {
                U_id = iprot.ReadString();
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
            case 6:
              if (field.Type == Thrift.Protocol.TType.String) {
                Device_uuid = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Purchase_type = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Any other ID, such as 8, is skipped by its wire type so the loop can go on to the
            // next header.
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Runs after every field, including skipped ones, so the protocol stays aligned.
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
    /// Writes flagged fields in ID order, then Stop. For example, with only Type = 1 and U_id = "a"
    /// set, the output holds field 1 as I16, field 4 as a string and nothing else.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("buyMusicDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // There is no null check because a short cannot be null, so the flag alone decides.
        if (__isset.type) {
          field.Name = "type";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Type);
          oprot.WriteFieldEnd();
        }
        if (__isset.idx) {
          field.Name = "idx";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Idx);
          oprot.WriteFieldEnd();
        }
        if (__isset.u_seq) {
          field.Name = "u_seq";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(U_seq);
          oprot.WriteFieldEnd();
        }
        // String fields need both the flag and a non-null value, so a U_id assigned null is
        // flagged but not written.
        if (U_id != null && __isset.u_id) {
          field.Name = "u_id";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(U_id);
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
        if (Device_uuid != null && __isset.device_uuid) {
          field.Name = "device_uuid";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Device_uuid);
          oprot.WriteFieldEnd();
        }
        // Written as I16 to match the type Read expects for ID 7. A mismatch on either side would
        // make the reader skip the field.
        if (__isset.purchase_type) {
          field.Name = "purchase_type";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Purchase_type);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        // Runs even when a write throws, so the protocol's depth count returns to its value before
        // this call.
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Lists the same fields Write would emit, in ID order. With Type = 2 and Idx = 5 set, the text
    /// is "buyMusicDataInfo(Type: 2, Idx: 5)".
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("buyMusicDataInfo(");
      // Ensures ", " is added only before the second and later entries.
      bool __first = true;
      if (__isset.type) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Type: ");
        __sb.Append(Type);
      }
      if (__isset.idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Idx: ");
        __sb.Append(Idx);
      }
      if (__isset.u_seq) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_seq: ");
        __sb.Append(U_seq);
      }
      if (U_id != null && __isset.u_id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_id: ");
        __sb.Append(U_id);
      }
      if (Uuid != null && __isset.uuid) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Uuid: ");
        __sb.Append(Uuid);
      }
      if (Device_uuid != null && __isset.device_uuid) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Device_uuid: ");
        __sb.Append(Device_uuid);
      }
      if (__isset.purchase_type) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Purchase_type: ");
        __sb.Append(Purchase_type);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }

  #endregion
}
