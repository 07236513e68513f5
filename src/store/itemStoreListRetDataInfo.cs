/*
 * Describes one entry of a store listing as an eleven-field Thrift struct (five strings, four
 * 32-bit integers, a 64-bit integer and a double), carried inside itemStoreListReturn's list.
 * Assigning a property sets its Isset flag; Write and ToString then emit the fields in ID order,
 * strings only when also non-null and numbers whenever flagged. Read consumes fields until the
 * stop marker, assigning each through its property so the flag is raised too, and skips anything
 * it does not recognise.
 */
namespace store {

  [System.Serializable()]
  public class itemStoreListRetDataInfo : Thrift.Protocol.TBase
  {
    /// <summary>
    /// One flag per field, set by the property setters and therefore by Read; Write and ToString
    /// skip any field whose flag is false.
    /// </summary>
    [System.Serializable()]
    public struct Isset {
      public bool aos_pp_product_id;
      public bool bonus;
      public bool buy_type;
      public bool idx;
      public bool img_url;
      public bool ios_pp_product_id;
      public bool item_type;
      public bool item_value;
      public bool price;
      public bool title_cn;
      public bool title_en;
    }

    private string _aos_pp_product_id;
    private int _bonus;
    private int _buy_type;
    /// <summary>
    /// Idx is the only 64-bit field, read and written as I64 under ID 4.
    /// </summary>
    private long _idx;
    private string _img_url;
    private string _ios_pp_product_id;
    private int _item_type;
    private int _item_value;
    /// <summary>
    /// Price travels as a Thrift double, so binary floating-point rounding applies on both ends.
    /// </summary>
    private double _price;
    private string _title_cn;
    private string _title_en;

    /// <summary>
    /// Public, so callers can inspect or clear presence directly; clearing a flag hides the field
    /// from Write and ToString without touching its value.
    /// </summary>
    public Isset __isset;

    public itemStoreListRetDataInfo() {
    }

    public string Aos_pp_product_id {
      get {
        return _aos_pp_product_id;
      }
      set {
        this.__isset.aos_pp_product_id = true;
        this._aos_pp_product_id = value;
      }
    }

    public int Bonus {
      get {
        return _bonus;
      }
      set {
        this.__isset.bonus = true;
        this._bonus = value;
      }
    }

    public int Buy_type {
      get {
        return _buy_type;
      }
      set {
        this.__isset.buy_type = true;
        this._buy_type = value;
      }
    }

    public long Idx {
      get {
        return _idx;
      }
      set {
        this.__isset.idx = true;
        this._idx = value;
      }
    }

    public string Img_url {
      get {
        return _img_url;
      }
      set {
        this.__isset.img_url = true;
        this._img_url = value;
      }
    }

    public string Ios_pp_product_id {
      get {
        return _ios_pp_product_id;
      }
      set {
        this.__isset.ios_pp_product_id = true;
        this._ios_pp_product_id = value;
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

    public double Price {
      get {
        return _price;
      }
      set {
        this.__isset.price = true;
        this._price = value;
      }
    }

    public string Title_cn {
      get {
        return _title_cn;
      }
      set {
        this.__isset.title_cn = true;
        this._title_cn = value;
      }
    }

    public string Title_en {
      get {
        return _title_en;
      }
      set {
        this.__isset.title_en = true;
        this._title_en = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Raises the protocol's nesting depth for the duration of this struct and lowers it in
      // finally, which keeps the count balanced when parsing fails.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          // Each pass reads one field header; the loop has no fixed count and ends only at the
          // stop marker or when the protocol throws.
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          // IDs 1 to 11 map to the properties, and each case checks the wire type first; for
          // example, an ID 9 sent as I32 is skipped and Price keeps its earlier value.
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.String) {
                Aos_pp_product_id = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Bonus = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Buy_type = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I64) {
                // Read goes through the property setter, so a received 0 still marks idx as
                // present and will be written back out.
                Idx = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.String) {
                // Img_url is stored exactly as received; no format check is made.
                Img_url = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.String) {
                Ios_pp_product_id = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Item_type = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 8:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Item_value = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 9:
              if (field.Type == Thrift.Protocol.TType.Double) {
                Price = iprot.ReadDouble();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 10:
              if (field.Type == Thrift.Protocol.TType.String) {
                Title_cn = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 11:
              if (field.Type == Thrift.Protocol.TType.String) {
                Title_en = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Unknown IDs are skipped by type, consuming the whole value including any nested
            // structs or lists, so the next field header lines up.
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Also runs after skipped fields, closing every header read above.
          iprot.ReadFieldEnd();
        }
        // Reached only after the stop marker; any property absent from the input is left as it
        // was, since Read clears nothing.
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("itemStoreListRetDataInfo");
        oprot.WriteStructBegin(struc);
        // A single TField is reused; every block below overwrites Name, Type and ID before
        // WriteFieldBegin.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Strings need both a non-null value and a raised flag, so an assigned null stays off the
        // wire.
        if (Aos_pp_product_id != null && __isset.aos_pp_product_id) {
          field.Name = "aos_pp_product_id";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Aos_pp_product_id);
          oprot.WriteFieldEnd();
        }
        // Numeric fields are gated by the flag alone: Bonus = 0 is written as 0, while an
        // untouched Bonus is omitted.
        if (__isset.bonus) {
          field.Name = "bonus";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Bonus);
          oprot.WriteFieldEnd();
        }
        if (__isset.buy_type) {
          field.Name = "buy_type";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Buy_type);
          oprot.WriteFieldEnd();
        }
        // Written with WriteI64 to match the I64 type Read expects for ID 4; changing one side
        // alone makes the other side skip the field.
        if (__isset.idx) {
          field.Name = "idx";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Idx);
          oprot.WriteFieldEnd();
        }
        if (Img_url != null && __isset.img_url) {
          field.Name = "img_url";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Img_url);
          oprot.WriteFieldEnd();
        }
        if (Ios_pp_product_id != null && __isset.ios_pp_product_id) {
          field.Name = "ios_pp_product_id";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Ios_pp_product_id);
          oprot.WriteFieldEnd();
        }
        if (__isset.item_type) {
          field.Name = "item_type";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Item_type);
          oprot.WriteFieldEnd();
        }
        if (__isset.item_value) {
          field.Name = "item_value";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Item_value);
          oprot.WriteFieldEnd();
        }
        // Read accepts this ID only under the Double wire type, so the two sides must keep the
        // same type.
        if (__isset.price) {
          field.Name = "price";
          field.Type = Thrift.Protocol.TType.Double;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          oprot.WriteDouble(Price);
          oprot.WriteFieldEnd();
        }
        if (Title_cn != null && __isset.title_cn) {
          field.Name = "title_cn";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Title_cn);
          oprot.WriteFieldEnd();
        }
        if (Title_en != null && __isset.title_en) {
          field.Name = "title_en";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 11;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Title_en);
          oprot.WriteFieldEnd();
        }
        // Ends the field sequence; a reader's loop stops here.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        // Runs even if a write throws, so a failed Write does not leave the depth counter raised.
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Builds a one-line summary of the present fields in ID order; for example, with only Bonus =
    /// 5 and Idx = 7 set it returns itemStoreListRetDataInfo(Bonus: 5, Idx: 7).
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("itemStoreListRetDataInfo(");
      // __first keeps the ", " separator off the first printed field, wherever that field falls.
      bool __first = true;
      if (Aos_pp_product_id != null && __isset.aos_pp_product_id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Aos_pp_product_id: ");
        __sb.Append(Aos_pp_product_id);
      }
      if (__isset.bonus) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Bonus: ");
        __sb.Append(Bonus);
      }
      if (__isset.buy_type) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Buy_type: ");
        __sb.Append(Buy_type);
      }
      if (__isset.idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Idx: ");
        __sb.Append(Idx);
      }
      if (Img_url != null && __isset.img_url) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Img_url: ");
        __sb.Append(Img_url);
      }
      if (Ios_pp_product_id != null && __isset.ios_pp_product_id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Ios_pp_product_id: ");
        __sb.Append(Ios_pp_product_id);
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
      if (__isset.price) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Price: ");
        // Appending a double uses the current culture's number format, so this text can differ
        // between machines.
        __sb.Append(Price);
      }
      if (Title_cn != null && __isset.title_cn) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Title_cn: ");
        __sb.Append(Title_cn);
      }
      if (Title_en != null && __isset.title_en) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Title_en: ");
        __sb.Append(Title_en);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
