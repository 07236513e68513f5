/*
 * Holds the five fields of an item purchase result (two 32-bit integers and three strings) and
 * moves them to and from a Thrift protocol stream. Each property setter records presence in
 * __isset, and Read fills the properties through those setters, so decoded fields come out
 * flagged. Write and ToString check the flags to decide which fields to emit. Integer fields count
 * as present by flag alone, while string fields also need a non-null value. Field IDs 1 to 5 link
 * the wire format to the properties, so Read and Write must use the same numbers.
 */
namespace user {

  [System.Serializable()]
  public class itemPurchaseRetDataInfo : Thrift.Protocol.TBase
  {
    /// <summary>
    /// One presence flag per field, false by default; a flag turns true only through a property
    /// setter or a direct write to __isset, and nothing in this class clears it.
    /// </summary>
    [System.Serializable()]
    public struct Isset {
      public bool item_type;
      public bool item_value;
      public bool pay_id;
      public bool product_id;
      public bool purchase_id;
    }

    /// <summary>
    /// The ints start at 0 and the strings at null, so a real 0 and an unset int can be told apart
    /// only through the Isset flags.
    /// </summary>
    private int _item_type;
    private int _item_value;
    private string _pay_id;
    private string _product_id;
    private string _purchase_id;

    /// <summary>
    /// A public struct field, not a property, so callers can reset a flag in place, e.g.
    /// obj.__isset.pay_id = false, to keep that field out of Write and ToString.
    /// </summary>
    public Isset __isset;

    public itemPurchaseRetDataInfo() {
    }

    public int Item_type {
      get {
        return _item_type;
      }
      set {
        // Any assigned value, including 0, marks the field present, and Write will then send it.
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

    public string Pay_id {
      get {
        return _pay_id;
      }
      set {
        // Assigning null still raises the flag, but Write and ToString leave the field out because
        // they also test for null.
        this.__isset.pay_id = true;
        this._pay_id = value;
      }
    }

    public string Product_id {
      get {
        return _product_id;
      }
      set {
        this.__isset.product_id = true;
        this._product_id = value;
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

    /// <summary>
    /// Decodes fields until the Stop marker, choosing the target by field ID. Flags are not reset
    /// first, so reading into a used object keeps earlier values for fields the input omits, and a
    /// repeated ID overwrites the earlier value.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Paired with the decrement in finally, so the protocol's depth counter is restored even
      // when a read throws.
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
              // A known ID with the wrong wire type is skipped, leaving the property and its flag
              // unchanged.
              if (field.Type == Thrift.Protocol.TType.I32) {
                Item_type = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Item_value = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.String) {
                Pay_id = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.String) {
                Product_id = iprot.ReadString();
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
            // Unknown IDs are skipped rather than rejected, so input with extra fields still
            // decodes.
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
    /// Emits the flagged fields in ascending ID order, then the Stop marker; a fresh object with no
    /// setter called writes only the struct framing and Stop.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("itemPurchaseRetDataInfo");
        oprot.WriteStructBegin(struc);
        // One TField instance is reused, and Name, Type and ID are all reassigned before each
        // WriteFieldBegin.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.item_type) {
          field.Name = "item_type";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Item_type);
          oprot.WriteFieldEnd();
        }
        if (__isset.item_value) {
          field.Name = "item_value";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Item_value);
          oprot.WriteFieldEnd();
        }
        if (Pay_id != null && __isset.pay_id) {
          field.Name = "pay_id";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Pay_id);
          oprot.WriteFieldEnd();
        }
        if (Product_id != null && __isset.product_id) {
          field.Name = "product_id";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Product_id);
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
        // Read's loop ends only on this marker, so it must follow the last field.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// __first suppresses the separator before the first printed field; e.g. with only Item_value =
    /// 5 and Pay_id = "A" set the result is itemPurchaseRetDataInfo(Item_value: 5, Pay_id: A), and
    /// with nothing set it is itemPurchaseRetDataInfo().
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("itemPurchaseRetDataInfo(");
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
      if (Pay_id != null && __isset.pay_id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Pay_id: ");
        __sb.Append(Pay_id);
      }
      if (Product_id != null && __isset.product_id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Product_id: ");
        __sb.Append(Product_id);
      }
      if (Purchase_id != null && __isset.purchase_id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Purchase_id: ");
        __sb.Append(Purchase_id);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
