/*
 * Holds nine strings and four 32-bit integers and converts them to and from the Thrift wire format
 * under field IDs 1 to 13. Every setter records in __isset that its field was assigned. Write and
 * ToString consult those flags, and Read fills the fields through the same setters, so an instance
 * that was read can be written back with the same set of fields. Read and Write each raise the
 * protocol's recursion depth on entry and lower it in a finally block. That keeps the count
 * balanced when a nested call throws.
 */
namespace music {

  [System.Serializable()]
  public class musicProduct : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Flags start false and become true on any assignment through a property, even of null.
    /// Nothing here resets them, so a flag only records that the setter ran at some point.
    /// </summary>
    [System.Serializable()]
    public struct Isset {
      public bool currency;
      public bool iapID;
      public bool image;
      public bool main_desc;
      public bool prev_price;
      public bool prev_price_str;
      public bool price;
      public bool price_str;
      public bool product_id;
      public bool product_name;
      public bool product_type;
      public bool store_name;
      public bool thumbnail;
    }

    private string _currency;
    private string _iapID;
    private string _image;
    private string _main_desc;
    /// <summary>
    /// Prev_price and Prev_price_str are separate fields with separate flags. Setting one never
    /// sets or changes the other, and likewise for Price and Price_str.
    /// </summary>
    private int _prev_price;
    private string _prev_price_str;
    private int _price;
    private string _price_str;
    /// <summary>
    /// The four int fields cannot be null, so presence rests on the flag alone. A receiver whose
    /// Product_id reads 0 with the flag false got no field, while 0 with the flag true means an
    /// explicit 0 was sent.
    /// </summary>
    private int _product_id;
    private string _product_name;
    private int _product_type;
    private string _store_name;
    private string _thumbnail;

    /// <summary>
    /// This is public, so callers can inspect which fields arrived after Read, or clear a flag to
    /// drop a field from Write while keeping its value.
    /// </summary>
    public Isset __isset;

    public musicProduct() {
    }

    public string Currency {
      get {
        return _currency;
      }
      // Assigning null still raises the flag, but Write and ToString then skip the field because
      // they also require a non-null value.
      set {
        this.__isset.currency = true;
        this._currency = value;
      }
    }

    public string IapID {
      get {
        return _iapID;
      }
      set {
        this.__isset.iapID = true;
        this._iapID = value;
      }
    }

    public string Image {
      get {
        return _image;
      }
      set {
        this.__isset.image = true;
        this._image = value;
      }
    }

    public string Main_desc {
      get {
        return _main_desc;
      }
      set {
        this.__isset.main_desc = true;
        this._main_desc = value;
      }
    }

    public int Prev_price {
      get {
        return _prev_price;
      }
      set {
        this.__isset.prev_price = true;
        this._prev_price = value;
      }
    }

    public string Prev_price_str {
      get {
        return _prev_price_str;
      }
      set {
        this.__isset.prev_price_str = true;
        this._prev_price_str = value;
      }
    }

    public int Price {
      get {
        return _price;
      }
      set {
        this.__isset.price = true;
        this._price = value;
      }
    }

    public string Price_str {
      get {
        return _price_str;
      }
      set {
        this.__isset.price_str = true;
        this._price_str = value;
      }
    }

    public int Product_id {
      get {
        return _product_id;
      }
      set {
        this.__isset.product_id = true;
        this._product_id = value;
      }
    }

    public string Product_name {
      get {
        return _product_name;
      }
      set {
        this.__isset.product_name = true;
        this._product_name = value;
      }
    }

    public int Product_type {
      get {
        return _product_type;
      }
      set {
        this.__isset.product_type = true;
        this._product_type = value;
      }
    }

    public string Store_name {
      get {
        return _store_name;
      }
      set {
        this.__isset.store_name = true;
        this._store_name = value;
      }
    }

    public string Thumbnail {
      get {
        return _thumbnail;
      }
      set {
        this.__isset.thumbnail = true;
        this._thumbnail = value;
      }
    }

    /// <summary>
    /// Does not reset existing state. Fields the input lacks keep their previous value and flag, so
    /// call this on a fresh instance unless merging is intended.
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
          // Each iteration consumes one field header, and the matching ReadFieldEnd at the bottom
          // runs for every branch, including the skipped ones.
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          // Dispatch is by ID, so field order on the wire does not matter. If an ID appears twice,
          // the last occurrence wins.
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.String) {
                Currency = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String) {
                IapID = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.String) {
                Image = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.String) {
                Main_desc = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              // The integer fields 5, 7, 9 and 11 accept only the I32 wire type. For example, a
              // price sent as I64 is skipped whole, and Price keeps its old value and flag.
              if (field.Type == Thrift.Protocol.TType.I32) {
                Prev_price = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.String) {
                Prev_price_str = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Price = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 8:
              if (field.Type == Thrift.Protocol.TType.String) {
                Price_str = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 9:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Product_id = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 10:
              if (field.Type == Thrift.Protocol.TType.String) {
                Product_name = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 11:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Product_type = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 12:
              if (field.Type == Thrift.Protocol.TType.String) {
                Store_name = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 13:
              if (field.Type == Thrift.Protocol.TType.String) {
                Thumbnail = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // IDs outside 1 to 13 are read past and discarded, which keeps the stream aligned for
            // the next field header.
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
        // Runs on both normal exit and exceptions, so a failed read does not leave the depth count
        // raised.
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes fields strictly in ascending ID order, then the stop marker. One TField object is
    /// reused for every field, so its Name, Type and ID must all be reassigned before each
    /// WriteFieldBegin.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("musicProduct");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // String fields need both a raised flag and a non-null value. Currency = null therefore
        // sends nothing rather than an empty string.
        if (Currency != null && __isset.currency) {
          field.Name = "currency";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Currency);
          oprot.WriteFieldEnd();
        }
        if (IapID != null && __isset.iapID) {
          field.Name = "iapID";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(IapID);
          oprot.WriteFieldEnd();
        }
        if (Image != null && __isset.image) {
          field.Name = "image";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Image);
          oprot.WriteFieldEnd();
        }
        if (Main_desc != null && __isset.main_desc) {
          field.Name = "main_desc";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Main_desc);
          oprot.WriteFieldEnd();
        }
        // An int field needs only its flag. Setting Prev_price = 0 explicitly still writes an I32
        // field holding 0.
        if (__isset.prev_price) {
          field.Name = "prev_price";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Prev_price);
          oprot.WriteFieldEnd();
        }
        if (Prev_price_str != null && __isset.prev_price_str) {
          field.Name = "prev_price_str";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Prev_price_str);
          oprot.WriteFieldEnd();
        }
        if (__isset.price) {
          field.Name = "price";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Price);
          oprot.WriteFieldEnd();
        }
        if (Price_str != null && __isset.price_str) {
          field.Name = "price_str";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Price_str);
          oprot.WriteFieldEnd();
        }
        if (__isset.product_id) {
          field.Name = "product_id";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Product_id);
          oprot.WriteFieldEnd();
        }
        if (Product_name != null && __isset.product_name) {
          field.Name = "product_name";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Product_name);
          oprot.WriteFieldEnd();
        }
        if (__isset.product_type) {
          field.Name = "product_type";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 11;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Product_type);
          oprot.WriteFieldEnd();
        }
        if (Store_name != null && __isset.store_name) {
          field.Name = "store_name";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 12;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Store_name);
          oprot.WriteFieldEnd();
        }
        if (Thumbnail != null && __isset.thumbnail) {
          field.Name = "thumbnail";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 13;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Thumbnail);
          oprot.WriteFieldEnd();
        }
        // Without this marker the reader's loop would keep consuming whatever follows as more
        // fields.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Mirrors Write's choice of fields and order. With Currency "C" and Price 500 set, the result
    /// is musicProduct(Currency: C, Price: 500).
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("musicProduct(");
      // Stays true until the first field is printed, so no ", " appears before the first listed
      // field, whichever field that is.
      bool __first = true;
      if (Currency != null && __isset.currency) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Currency: ");
        __sb.Append(Currency);
      }
      if (IapID != null && __isset.iapID) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("IapID: ");
        __sb.Append(IapID);
      }
      if (Image != null && __isset.image) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Image: ");
        __sb.Append(Image);
      }
      if (Main_desc != null && __isset.main_desc) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Main_desc: ");
        __sb.Append(Main_desc);
      }
      if (__isset.prev_price) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Prev_price: ");
        __sb.Append(Prev_price);
      }
      if (Prev_price_str != null && __isset.prev_price_str) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Prev_price_str: ");
        __sb.Append(Prev_price_str);
      }
      if (__isset.price) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Price: ");
        __sb.Append(Price);
      }
      if (Price_str != null && __isset.price_str) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Price_str: ");
        __sb.Append(Price_str);
      }
      if (__isset.product_id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Product_id: ");
        __sb.Append(Product_id);
      }
      if (Product_name != null && __isset.product_name) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Product_name: ");
        __sb.Append(Product_name);
      }
      if (__isset.product_type) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Product_type: ");
        __sb.Append(Product_type);
      }
      if (Store_name != null && __isset.store_name) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Store_name: ");
        __sb.Append(Store_name);
      }
      if (Thumbnail != null && __isset.thumbnail) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Thumbnail: ");
        __sb.Append(Thumbnail);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
