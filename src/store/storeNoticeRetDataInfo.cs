/*
 * Carries six optional values, four strings and two 64-bit integers, and reads and writes them as
 * a Thrift struct under field IDs 1 to 6. The property setters record each assignment in __isset;
 * Write and ToString then include a string only when it is flagged and non-null, and a long
 * whenever it is flagged. Read walks the incoming fields until the Stop marker and assigns through
 * the setters, so whatever it decodes is flagged for a later Write. Instances are also decoded and
 * encoded one by one as the list elements of storeNoticeReturn.Data.
 */
namespace store {

  [System.Serializable()]
  public class storeNoticeRetDataInfo : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Flags are plain public bools, one per field, starting false; only the setters below and
    /// direct writes to __isset change them.
    /// </summary>
    [System.Serializable()]
    public struct Isset {
      public bool back_img_url;
      public bool front_img_url;
      public bool main_desc;
      public bool product_id_aos;
      public bool product_id_ios;
      public bool sub_desc;
    }

    private string _back_img_url;
    private string _front_img_url;
    private string _main_desc;
    /// <summary>
    /// The two long fields default to 0 and cannot be null, so their flags are the only record of
    /// whether a 0 was actually assigned.
    /// </summary>
    private long _product_id_aos;
    private long _product_id_ios;
    private string _sub_desc;

    public Isset __isset;

    public storeNoticeRetDataInfo() {
    }

    /// <summary>
    /// Assigning null still sets the flag; Write and ToString then leave the field out because they
    /// test for null as well.
    /// </summary>
    public string Back_img_url {
      get {
        return _back_img_url;
      }
      set {
        this.__isset.back_img_url = true;
        this._back_img_url = value;
      }
    }

    public string Front_img_url {
      get {
        return _front_img_url;
      }
      set {
        this.__isset.front_img_url = true;
        this._front_img_url = value;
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

    public long Product_id_aos {
      get {
        return _product_id_aos;
      }
      set {
        this.__isset.product_id_aos = true;
        this._product_id_aos = value;
      }
    }

    public long Product_id_ios {
      get {
        return _product_id_ios;
      }
      set {
        this.__isset.product_id_ios = true;
        this._product_id_ios = value;
      }
    }

    public string Sub_desc {
      get {
        return _sub_desc;
      }
      set {
        this.__isset.sub_desc = true;
        this._sub_desc = value;
      }
    }

    /// <summary>
    /// Fields may arrive in any order, since each is dispatched by ID inside the loop; when an ID
    /// repeats, the later value replaces the earlier one.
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
              if (field.Type == Thrift.Protocol.TType.String) {
                Back_img_url = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String) {
                Front_img_url = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.String) {
                Main_desc = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              // The wire type must be exactly I64; a peer sending this ID as I32 has the value
              // skipped, not widened, and Product_id_aos keeps its previous value and flag.
              if (field.Type == Thrift.Protocol.TType.I64) {
                Product_id_aos = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I64) {
                Product_id_ios = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.String) {
                Sub_desc = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // IDs outside 1 to 6 are skipped whole, nested content included, so input with extra
            // fields still decodes.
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
    /// Fields go out in ascending ID order regardless of assignment order; with nothing assigned,
    /// only the struct framing and the Stop marker are written.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("storeNoticeRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (Back_img_url != null && __isset.back_img_url) {
          field.Name = "back_img_url";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Back_img_url);
          oprot.WriteFieldEnd();
        }
        if (Front_img_url != null && __isset.front_img_url) {
          field.Name = "front_img_url";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Front_img_url);
          oprot.WriteFieldEnd();
        }
        if (Main_desc != null && __isset.main_desc) {
          field.Name = "main_desc";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Main_desc);
          oprot.WriteFieldEnd();
        }
        // No null test for the longs; a flagged Product_id_aos of 0 is still written as an I64
        // field with ID 4.
        if (__isset.product_id_aos) {
          field.Name = "product_id_aos";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Product_id_aos);
          oprot.WriteFieldEnd();
        }
        if (__isset.product_id_ios) {
          field.Name = "product_id_ios";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Product_id_ios);
          oprot.WriteFieldEnd();
        }
        if (Sub_desc != null && __isset.sub_desc) {
          field.Name = "sub_desc";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Sub_desc);
          oprot.WriteFieldEnd();
        }
        // The Stop marker ends the field loop of the matching Read, including the Read that
        // storeNoticeReturn runs per list element.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Prints flagged values in ID order with ", " between them; e.g. Main_desc = "x" and
    /// Product_id_ios = 7 give storeNoticeRetDataInfo(Main_desc: x, Product_id_ios: 7).
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("storeNoticeRetDataInfo(");
      bool __first = true;
      if (Back_img_url != null && __isset.back_img_url) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Back_img_url: ");
        __sb.Append(Back_img_url);
      }
      if (Front_img_url != null && __isset.front_img_url) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Front_img_url: ");
        __sb.Append(Front_img_url);
      }
      if (Main_desc != null && __isset.main_desc) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Main_desc: ");
        __sb.Append(Main_desc);
      }
      if (__isset.product_id_aos) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Product_id_aos: ");
        __sb.Append(Product_id_aos);
      }
      if (__isset.product_id_ios) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Product_id_ios: ");
        __sb.Append(Product_id_ios);
      }
      if (Sub_desc != null && __isset.sub_desc) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Sub_desc: ");
        __sb.Append(Sub_desc);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
