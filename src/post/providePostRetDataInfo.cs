/*
 * Holds a two-field Thrift record, a 16-bit Item_type and a 64-bit Item_value, and moves it to and
 * from a Thrift protocol. Each property setter also raises the matching flag in __isset, and Write
 * and ToString emit only flagged fields, so a value counts as present once assigned, even when it
 * is zero. Read fills the properties through those same setters, so a field that arrives on the
 * wire becomes flagged for later writes.
 */
namespace post {

  [System.Serializable()]
  public class providePostRetDataInfo : Thrift.Protocol.TBase
  {
    /// <summary>
    /// One flag per field; a fresh instance has all flags false because the struct starts zeroed,
    /// and nothing in this class clears a flag once it is set.
    /// </summary>
    [System.Serializable()]
    public struct Isset {
      public bool item_type;
      public bool item_value;
    }

    private short _item_type;
    private long _item_value;

    public Isset __isset;

    public providePostRetDataInfo() {
    }

    public short Item_type {
      get {
        return _item_type;
      }
      set {
        this.__isset.item_type = true;
        this._item_type = value;
      }
    }

    public long Item_value {
      get {
        return _item_value;
      }
      set {
        this.__isset.item_value = true;
        this._item_value = value;
      }
    }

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
          // Stop ends this struct's fields; fields may arrive in any order and each one is
          // dispatched by its ID.
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // A field with ID 1 but a type other than I16 is skipped, not read, so Item_type and
              // its flag stay as they were.
              if (field.Type == Thrift.Protocol.TType.I16) {
                Item_type = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I64) {
                Item_value = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("providePostRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Value-type fields have no null to test, so the flag alone decides; Item_type set to 0 is
        // still written as field 1.
        if (__isset.item_type) {
          field.Name = "item_type";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Item_type);
          oprot.WriteFieldEnd();
        }
        if (__isset.item_value) {
          field.Name = "item_value";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Item_value);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("providePostRetDataInfo(");
      // __first keeps the separator off the front: with only Item_value set to 7 the result is
      // providePostRetDataInfo(Item_value: 7).
      bool __first = true;
      if (__isset.item_type) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Item_type: ");
        __sb.Append(Item_type);
      }
      if (__isset.item_value) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Item_value: ");
        __sb.Append(Item_value);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
