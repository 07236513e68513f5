/*
 * Holds four 32-bit integers and moves them to and from a Thrift protocol, one field per property
 * with IDs 1 to 4. Because ints cannot be null, the __isset flag alone decides whether Write and
 * ToString include a field. Read accepts a field only when it arrives with the I32 wire type. It
 * assigns through the setters, so a value that was read is also flagged.
 */
namespace main {

  [System.Serializable()]
  public class getCollectionItem : Thrift.Protocol.TBase
  {
    /// <summary>
    /// An int has no null, so an unset Buy_cnt and one set to 0 both return 0. Only these flags
    /// tell them apart.
    /// </summary>
    [System.Serializable()]
    public struct Isset {
      public bool buy_cnt;
      public bool item_type;
      public bool item_value;
      public bool idx;
    }

    private int _buy_cnt;
    private int _item_type;
    private int _item_value;
    private int _idx;

    public Isset __isset;

    public getCollectionItem() {
    }

    public int Buy_cnt {
      get {
        return _buy_cnt;
      }
      // Any assignment, including 0, marks the field as present, so it will be written.
      set {
        this.__isset.buy_cnt = true;
        this._buy_cnt = value;
      }
    }

    public int Item_type {
      get {
        return _item_type;
      }
      set {
        this.__isset.item_type = true;
        this._item_type = value;
      }
    }

    public int Item_value {
      get {
        return _item_value;
      }
      set {
        this.__isset.item_value = true;
        this._item_value = value;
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

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Balanced with the finally block below, so the depth count is restored even when reading
      // throws.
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
              // A field 1 sent with a wire type other than I32 is skipped, and Buy_cnt keeps its
              // previous value and flag.
              if (field.Type == Thrift.Protocol.TType.I32) {
                Buy_cnt = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Item_type = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Item_value = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Idx = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Unknown IDs are skipped, so a sender with more fields than these four can still be
            // read.
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Runs for handled and skipped fields alike, before the next field header is read.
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getCollectionItem");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Gated only by the flag: after Buy_cnt = 0, field 1 is written with value 0, while a
        // never-set Buy_cnt writes nothing.
        if (__isset.buy_cnt) {
          field.Name = "buy_cnt";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Buy_cnt);
          oprot.WriteFieldEnd();
        }
        if (__isset.item_type) {
          field.Name = "item_type";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Item_type);
          oprot.WriteFieldEnd();
        }
        if (__isset.item_value) {
          field.Name = "item_value";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Item_value);
          oprot.WriteFieldEnd();
        }
        if (__isset.idx) {
          field.Name = "idx";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Idx);
          oprot.WriteFieldEnd();
        }
        // Ends the field sequence; a reader's loop stops when it meets this marker.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getCollectionItem(");
      // With only Item_type = 2 and Idx = 5 set, ToString builds getCollectionItem(Item_type: 2,
      // Idx: 5). Item_type gets no leading comma because it is printed first.
      bool __first = true;
      if (__isset.buy_cnt) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Buy_cnt: ");
        __sb.Append(Buy_cnt);
      }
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
      if (__isset.idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Idx: ");
        __sb.Append(Idx);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
