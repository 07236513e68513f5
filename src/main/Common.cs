#pragma warning disable 1591

namespace main
{
  #region Thrift Structure
  /// <summary>
  /// newStoreListDataInfo 
  /// </summary>
  [System.Serializable]
  public class newStoreListDataInfo : Thrift.Protocol.TBase
  {
    /// <summary>
    /// A new instance has every field at its type default and every __isset flag false, so calling
    /// Write straight away emits only the end-of-struct marker.
    /// </summary>
    public newStoreListDataInfo() {
    }

    private short _os;
    /// <summary>
    /// Every setter here follows one pattern: assigning any value, including 0, marks the field as
    /// set. The property offers no way to unset it again; to drop a field from Write and ToString,
    /// clear the matching flag on __isset directly.
    /// </summary>
    public short Os
    {
      get
      {
        return _os;
      }
      set
      {
        __isset.os = true;
        this._os = value;
      }
    }

    private string _type;
    /// <summary>
    /// Inside Read and Write, the bare name Type means this string property, while field.Type means
    /// the wire type of the current TField. The two are not related.
    /// </summary>
    public string Type
    {
      get
      {
        return _type;
      }
      set
      {
        __isset.type = true;
        this._type = value;
      }
    }

    private string _country_code;
    public string Country_code
    {
      get
      {
        return _country_code;
      }
      set
      {
        __isset.country_code = true;
        this._country_code = value;
      }
    }

    private int _u_seq;
    /// <summary>
    /// Sent as a 32-bit integer (TType.I32) with field ID 4. It is the only int field in this
    /// struct; os is a 16-bit short.
    /// </summary>
    public int U_seq
    {
      get
      {
        return _u_seq;
      }
      set
      {
        __isset.u_seq = true;
        this._u_seq = value;
      }
    }

    private string _u_id;
    public string U_id
    {
      get
      {
        return _u_id;
      }
      set
      {
        __isset.u_id = true;
        this._u_id = value;
      }
    }

    private string _uuid;
    public string Uuid
    {
      get
      {
        return _uuid;
      }
      set
      {
        __isset.uuid = true;
        this._uuid = value;
      }
    }

    private string _device_uuid;
    public string Device_uuid
    {
      get
      {
        return _device_uuid;
      }
      set
      {
        __isset.device_uuid = true;
        this._device_uuid = value;
      }
    }


    /// <summary>
    /// This is a public field holding a mutable struct, so flags can be changed in place, as in
    /// obj.__isset.os = false. Copying __isset into a local variable copies the struct, so changes
    /// to that copy do not reach the object.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool os;
      public bool type;
      public bool country_code;
      public bool u_seq;
      public bool u_id;
      public bool uuid;
      public bool device_uuid;
    }

    /// <summary>
    /// Populates this instance from the protocol one field at a time until the Stop marker. Each
    /// known ID is accepted only when its wire type matches the expected type: I16 for 1, String
    /// for 2, 3, 5, 6 and 7, and I32 for 4. A type mismatch or an unknown ID is skipped, so the
    /// property and its flag stay untouched. Nothing is reset first, so values set before Read
    /// survive when the stream lacks them. If an ID repeats, the later value overwrites the earlier
    /// one.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Raises the protocol's nesting counter so the library can enforce its depth limit on nested
      // structs. The finally block below lowers it again even when reading throws, which keeps the
      // counter balanced for the caller.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          // A Stop field carries no ID or value; it is the marker that Write emits last, and
          // reaching it ends the loop.
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Os = iprot.ReadI16();
              } else { 
                // Skip uses the wire type to consume the whole value, including nested containers,
                // so the stream stays aligned for the next field header.
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String) {
                Type = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.String) {
                Country_code = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                U_seq = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.String) {
                U_id = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.String) {
                Uuid = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.String) {
                Device_uuid = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Each field that is read, assigned or skipped is closed before the next header is read,
          // in the order the protocol requires.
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
    /// Emits the set fields in ascending ID order, then a Stop marker. Value-type fields (os,
    /// u_seq) are written whenever their flag is set. String fields also need a non-null value. For
    /// example, after Os = 0 and Type = null, field 1 is written with value 0 while field 2 is
    /// silently left out.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        var struc = new Thrift.Protocol.TStruct("newStoreListDataInfo");
        oprot.WriteStructBegin(struc);
        // One TField instance is reused for every field. Each block overwrites Name, Type and ID
        // before WriteFieldBegin, so all three must be set in every block.
        var field = new Thrift.Protocol.TField();
        if (__isset.os) {
          field.Name = "os";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Os);
          oprot.WriteFieldEnd();
        }
        if (Type != null && __isset.type) {
          field.Name = "type";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Type);
          oprot.WriteFieldEnd();
        }
        if (Country_code != null && __isset.country_code) {
          field.Name = "country_code";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Country_code);
          oprot.WriteFieldEnd();
        }
        if (__isset.u_seq) {
          field.Name = "u_seq";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(U_seq);
          oprot.WriteFieldEnd();
        }
        if (U_id != null && __isset.u_id) {
          field.Name = "u_id";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(U_id);
          oprot.WriteFieldEnd();
        }
        if (Uuid != null && __isset.uuid) {
          field.Name = "uuid";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Uuid);
          oprot.WriteFieldEnd();
        }
        if (Device_uuid != null && __isset.device_uuid) {
          field.Name = "device_uuid";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Device_uuid);
          oprot.WriteFieldEnd();
        }
        // Without this marker, a Read on the other side would keep reading past the end of this
        // struct.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        // Lowers the counter raised at the top of Write, so nested Write calls from parent structs
        // stay balanced after an exception.
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Uses the same inclusion rules as Write, so the text shows exactly the fields that would be
    /// serialized. __first suppresses the separator before the first entry. With only Os = 3 and
    /// U_seq = 7 set, the result is "newStoreListDataInfo(Os: 3, U_seq: 7)".
    /// </summary>
    public override string ToString() {
      var __sb = new System.Text.StringBuilder("newStoreListDataInfo(");
      bool __first = true;
      if (__isset.os) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Os: ");
        __sb.Append(Os);
      }
      if (Type != null && __isset.type) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Type: ");
        __sb.Append(Type);
      }
      if (Country_code != null && __isset.country_code) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Country_code: ");
        __sb.Append(Country_code);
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
      __sb.Append(")");
      return __sb.ToString();
    }

  }

  /// <summary>
  /// newStoreListRetDataInfo 
  /// </summary>
  [System.Serializable]
  public class newStoreListRetDataInfo : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Starts with no fields set and with Store_list and Product_data null, so neither is written
    /// until assigned.
    /// </summary>
    public newStoreListRetDataInfo() {
    }

    private short _store_idx;
    public short Store_idx
    {
      get
      {
        return _store_idx;
      }
      set
      {
        __isset.store_idx = true;
        this._store_idx = value;
      }
    }

    private short _store_type;
    public short Store_type
    {
      get
      {
        return _store_type;
      }
      set
      {
        __isset.store_type = true;
        this._store_type = value;
      }
    }

    private short _buy_type;
    public short Buy_type
    {
      get
      {
        return _buy_type;
      }
      set
      {
        __isset.buy_type = true;
        this._buy_type = value;
      }
    }

    /// <summary>
    /// Prev_price and Price are 64-bit longs sent as TType.I64 with IDs 4 and 5. Their flags are
    /// independent, so either can be written without the other.
    /// </summary>
    private long _prev_price;
    public long Prev_price
    {
      get
      {
        return _prev_price;
      }
      set
      {
        __isset.prev_price = true;
        this._prev_price = value;
      }
    }

    private long _price;
    public long Price
    {
      get
      {
        return _price;
      }
      set
      {
        __isset.price = true;
        this._price = value;
      }
    }

    private string _title;
    public string Title
    {
      get
      {
        return _title;
      }
      set
      {
        __isset.title = true;
        this._title = value;
      }
    }

    private string _sub_title;
    public string Sub_title
    {
      get
      {
        return _sub_title;
      }
      set
      {
        __isset.sub_title = true;
        this._sub_title = value;
      }
    }

    private string _img_url;
    public string Img_url
    {
      get
      {
        return _img_url;
      }
      set
      {
        __isset.img_url = true;
        this._img_url = value;
      }
    }

    /// <summary>
    /// The setter stores the caller's dictionary reference, not a copy, so later changes made
    /// through that reference show up in Write and ToString.
    /// </summary>
    private System.Collections.Generic.Dictionary<short, newStoreListData> _store_list;
    public System.Collections.Generic.Dictionary<short, newStoreListData> Store_list
    {
      get
      {
        return _store_list;
      }
      set
      {
        __isset.store_list = true;
        this._store_list = value;
      }
    }

    /// <summary>
    /// Holds a nested struct. Write sends it only when it is non-null and flagged, and Read always
    /// builds a fresh instance before filling it.
    /// </summary>
    private newStoreProduct _product_data;
    public newStoreProduct Product_data
    {
      get
      {
        return _product_data;
      }
      set
      {
        __isset.product_data = true;
        this._product_data = value;
      }
    }

    private short _is_sale;
    public short Is_sale
    {
      get
      {
        return _is_sale;
      }
      set
      {
        __isset.is_sale = true;
        this._is_sale = value;
      }
    }


    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool store_idx;
      public bool store_type;
      public bool buy_type;
      public bool prev_price;
      public bool price;
      public bool title;
      public bool sub_title;
      public bool img_url;
      public bool store_list;
      public bool product_data;
      public bool is_sale;
    }

    /// <summary>
    /// Follows the same ID and type matching as the previous struct, with two extra shapes. ID 9 is
    /// a map of short keys to newStoreListData values, and ID 10 is a single nested
    /// newStoreProduct. Each nested value is filled by its own Read on the same protocol, one level
    /// deeper in the protocol's nesting count.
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
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Store_idx = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Store_type = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Buy_type = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I64) {
                Prev_price = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I64) {
                Price = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.String) {
                Title = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.String) {
                Sub_title = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 8:
              if (field.Type == Thrift.Protocol.TType.String) {
                Img_url = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 9:
              if (field.Type == Thrift.Protocol.TType.Map) {
                {
                  // Assigning through the property replaces any earlier dictionary and marks
                  // store_list as set, even when the incoming map has zero entries. An empty map
                  // therefore still round-trips as an empty field.
                  Store_list = new System.Collections.Generic.Dictionary<short, newStoreListData>();
                  Thrift.Protocol.TMap _map18 = iprot.ReadMapBegin();
                  // The entry count comes from the map header. Each iteration must consume exactly
                  // one I16 key and then one whole struct value, in that order, to stay in step
                  // with Write.
                  for( int _i19 = 0; _i19 < _map18.Count; ++_i19)
                  {
                    short _key20;
                    newStoreListData _val21;
                    _key20 = iprot.ReadI16();
                    _val21 = new newStoreListData();
                    _val21.Read(iprot);
                    // The indexer is used rather than Add, so a repeated key in the stream
                    // overwrites the earlier value instead of throwing. For example, keys 1, 2, 1
                    // leave two entries, with the second value for key 1.
                    Store_list[_key20] = _val21;
                  }
                  iprot.ReadMapEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 10:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // Product_data is given a new instance before Read fills it. An object held from
                // an earlier read is therefore replaced, not updated.
                Product_data = new newStoreProduct();
                Product_data.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 11:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Is_sale = iprot.ReadI16();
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

    /// <summary>
    /// Writes IDs 1 through 11 in order. Shorts and longs depend only on their flags. Strings, the
    /// map and the nested struct also need a non-null value. The map is written as a header, then
    /// one key and value pair per entry, then a map end.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        var struc = new Thrift.Protocol.TStruct("newStoreListRetDataInfo");
        oprot.WriteStructBegin(struc);
        var field = new Thrift.Protocol.TField();
        if (__isset.store_idx) {
          field.Name = "store_idx";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Store_idx);
          oprot.WriteFieldEnd();
        }
        if (__isset.store_type) {
          field.Name = "store_type";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Store_type);
          oprot.WriteFieldEnd();
        }
        if (__isset.buy_type) {
          field.Name = "buy_type";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Buy_type);
          oprot.WriteFieldEnd();
        }
        if (__isset.prev_price) {
          field.Name = "prev_price";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Prev_price);
          oprot.WriteFieldEnd();
        }
        if (__isset.price) {
          field.Name = "price";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Price);
          oprot.WriteFieldEnd();
        }
        if (Title != null && __isset.title) {
          field.Name = "title";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Title);
          oprot.WriteFieldEnd();
        }
        if (Sub_title != null && __isset.sub_title) {
          field.Name = "sub_title";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Sub_title);
          oprot.WriteFieldEnd();
        }
        if (Img_url != null && __isset.img_url) {
          field.Name = "img_url";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Img_url);
          oprot.WriteFieldEnd();
        }
        if (Store_list != null && __isset.store_list) {
          field.Name = "store_list";
          field.Type = Thrift.Protocol.TType.Map;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          {
            // The header declares I16 keys, Struct values and the current entry count. The loop
            // below must write exactly that many pairs.
            oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I16, Thrift.Protocol.TType.Struct, Store_list.Count));
            // Pairs go out in the dictionary's own enumeration order, which is not sorted by key.
            // Every value must be non-null, because Write is called on each one. The dictionary
            // must not change during the loop, since modifying it while enumerating throws.
            foreach (short _iter22 in Store_list.Keys)
            {
              oprot.WriteI16(_iter22);
              Store_list[_iter22].Write(oprot);
            }
            oprot.WriteMapEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (Product_data != null && __isset.product_data) {
          field.Name = "product_data";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          // The nested struct writes its own field list and Stop marker inside this field, then
          // control returns here to close the field.
          Product_data.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (__isset.is_sale) {
          field.Name = "is_sale";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 11;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Is_sale);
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

    /// <summary>
    /// Mirrors Write's conditions. Store_list is appended as an object, and Dictionary does not
    /// override ToString, so the text shows the collection's type name rather than its entries.
    /// Product_data is rendered through its own ToString.
    /// </summary>
    public override string ToString() {
      var __sb = new System.Text.StringBuilder("newStoreListRetDataInfo(");
      bool __first = true;
      if (__isset.store_idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Store_idx: ");
        __sb.Append(Store_idx);
      }
      if (__isset.store_type) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Store_type: ");
        __sb.Append(Store_type);
      }
      if (__isset.buy_type) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Buy_type: ");
        __sb.Append(Buy_type);
      }
      if (__isset.prev_price) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Prev_price: ");
        __sb.Append(Prev_price);
      }
      if (__isset.price) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Price: ");
        __sb.Append(Price);
      }
      if (Title != null && __isset.title) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Title: ");
        __sb.Append(Title);
      }
      if (Sub_title != null && __isset.sub_title) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Sub_title: ");
        __sb.Append(Sub_title);
      }
      if (Img_url != null && __isset.img_url) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Img_url: ");
        __sb.Append(Img_url);
      }
      if (Store_list != null && __isset.store_list) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Store_list: ");
        __sb.Append(Store_list);
      }
      if (Product_data != null && __isset.product_data) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Product_data: ");
        __sb.Append(Product_data);
      }
      if (__isset.is_sale) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Is_sale: ");
        __sb.Append(Is_sale);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }

  /// <summary>
  /// newStoreListReturn 
  /// </summary>
  [System.Serializable]
  public class newStoreListReturn : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Starts empty: Error, Mode, Call, Data and Maintenance are all null and unflagged.
    /// </summary>
    public newStoreListReturn() {
    }

    /// <summary>
    /// Field ID 1, read and written as a nested struct from the common namespace. Its contents are
    /// handled entirely by that type's own Read and Write.
    /// </summary>
    private common.errorRetCode _error;
    public common.errorRetCode Error
    {
      get
      {
        return _error;
      }
      set
      {
        __isset.error = true;
        this._error = value;
      }
    }

    private string _mode;
    public string Mode
    {
      get
      {
        return _mode;
      }
      set
      {
        __isset.mode = true;
        this._mode = value;
      }
    }

    private string _call;
    public string Call
    {
      get
      {
        return _call;
      }
      set
      {
        __isset.call = true;
        this._call = value;
      }
    }

    /// <summary>
    /// Field ID 4, a map from short keys to newStoreListRetDataInfo. Each value carries its own
    /// nested map and product struct, so this dictionary is the root of the deepest part of the
    /// tree.
    /// </summary>
    private System.Collections.Generic.Dictionary<short, newStoreListRetDataInfo> _data;
    public System.Collections.Generic.Dictionary<short, newStoreListRetDataInfo> Data
    {
      get
      {
        return _data;
      }
      set
      {
        __isset.data = true;
        this._data = value;
      }
    }

    /// <summary>
    /// Field ID 5, another nested struct from the common namespace. It is handled like Error: sent
    /// only when non-null and flagged.
    /// </summary>
    private common.maintenanceData _maintenance;
    public common.maintenanceData Maintenance
    {
      get
      {
        return _maintenance;
      }
      set
      {
        __isset.maintenance = true;
        this._maintenance = value;
      }
    }


    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool error;
      public bool mode;
      public bool call;
      public bool data;
      public bool maintenance;
    }

    /// <summary>
    /// Reads the top-level structure. IDs 1 and 5 are nested structs, IDs 2 and 3 are strings, and
    /// ID 4 is a map whose values each run newStoreListRetDataInfo.Read. That Read in turn runs the
    /// reads for its own map values and product struct. Mismatched types and unknown IDs are
    /// skipped, as in the other structs.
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
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // A fresh error object is created before reading, so an earlier Error reference
                // held by a caller is not modified.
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
              if (field.Type == Thrift.Protocol.TType.Map) {
                {
                  // Replaces any previous Data dictionary and marks it set even if the map turns
                  // out to be empty.
                  Data = new System.Collections.Generic.Dictionary<short, newStoreListRetDataInfo>();
                  Thrift.Protocol.TMap _map23 = iprot.ReadMapBegin();
                  for( int _i24 = 0; _i24 < _map23.Count; ++_i24)
                  {
                    short _key25;
                    newStoreListRetDataInfo _val26;
                    // The key is read before its value and must be, because the stream stores each
                    // pair in that order. A repeated key overwrites the earlier entry through the
                    // indexer below.
                    _key25 = iprot.ReadI16();
                    _val26 = new newStoreListRetDataInfo();
                    // This nested Read raises the protocol depth again, so the depth limit covers
                    // this struct, its entries and whatever those entries contain.
                    _val26.Read(iprot);
                    Data[_key25] = _val26;
                  }
                  iprot.ReadMapEnd();
                }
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
    /// Writes error, mode, call, data and maintenance in ID order 1 to 5. Every field here is a
    /// reference type, so each needs both a non-null value and its flag. After Mode = null, for
    /// example, the mode field is left out even though its flag is true.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        var struc = new Thrift.Protocol.TStruct("newStoreListReturn");
        oprot.WriteStructBegin(struc);
        var field = new Thrift.Protocol.TField();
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
          field.Type = Thrift.Protocol.TType.Map;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          {
            // Declares I16 keys and Struct values with Data.Count entries. Every value in Data
            // must be non-null, because each one's Write is called in the loop.
            oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I16, Thrift.Protocol.TType.Struct, Data.Count));
            // Entries are emitted in dictionary enumeration order, and each value writes its whole
            // subtree, including its own Store_list map and Product_data, before the next key.
            foreach (short _iter27 in Data.Keys)
            {
              oprot.WriteI16(_iter27);
              Data[_iter27].Write(oprot);
            }
            oprot.WriteMapEnd();
          }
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
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Includes only the fields Write would send. Error and Maintenance are shown through their own
    /// ToString. Data appears as the dictionary's type name rather than its entries, because
    /// Dictionary does not override ToString.
    /// </summary>
    public override string ToString() {
      var __sb = new System.Text.StringBuilder("newStoreListReturn(");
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
