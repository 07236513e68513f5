/*
 * Carries four Thrift fields: three 32-bit counts (bronze, gold, silver) and a country string,
 * with field IDs 1 to 4. Each property setter records presence in the public `__isset` struct.
 * Read fills fields through those setters, and Write and ToString emit only the fields marked
 * present. A field left unset therefore travels as absent rather than as zero or null. The struct
 * shows up as list elements inside `getCountryRankReturn`, whose Read and Write call these methods
 * once per element.
 */
namespace rank {

  [System.Serializable()]
  public class getCountryRankRetDataInfo : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Presence flags, one per field. They start false and only the setters turn them on. Clearing
    /// a flag directly drops that field from Write and ToString without touching its stored value.
    /// </summary>
    [System.Serializable()]
    public struct Isset {
      public bool bronze;
      public bool country;
      public bool gold;
      public bool silver;
    }

    private int _bronze;
    private string _country;
    private int _gold;
    private int _silver;

    public Isset __isset;

    public getCountryRankRetDataInfo() {
    }

    public int Bronze {
      get {
        return _bronze;
      }
      // Assigning any value, including 0, marks the field present. So `Bronze = 0` is written to
      // the wire, while a never-assigned Bronze is omitted even though it also reads as 0.
      set {
        this.__isset.bronze = true;
        this._bronze = value;
      }
    }

    public string Country {
      get {
        return _country;
      }
      set {
        this.__isset.country = true;
        this._country = value;
      }
    }

    public int Gold {
      get {
        return _gold;
      }
      set {
        this.__isset.gold = true;
        this._gold = value;
      }
    }

    public int Silver {
      get {
        return _silver;
      }
      set {
        this.__isset.silver = true;
        this._silver = value;
      }
    }

    /// <summary>
    /// Reads field headers until the Stop marker and dispatches on field ID. Read does not reset
    /// existing values, so reading into a reused instance keeps old values for fields absent from
    /// the new message. A repeated ID overwrites the earlier value.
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
              // A known ID arriving with an unexpected wire type is skipped, not coerced. The
              // field then keeps its previous value and presence flag.
              if (field.Type == Thrift.Protocol.TType.I32) {
                Bronze = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String) {
                Country = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Gold = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Silver = iprot.ReadI32();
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
    /// Writes present fields in ascending ID order and then the stop marker. The single `TField`
    /// object is reused for every header, with its name, type and ID overwritten before each
    /// WriteFieldBegin.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getCountryRankRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.bronze) {
          field.Name = "bronze";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Bronze);
          oprot.WriteFieldEnd();
        }
        // String fields need both the flag and a non-null value. Setting `Country = null` marks it
        // present, but it is still left out here.
        if (Country != null && __isset.country) {
          field.Name = "country";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Country);
          oprot.WriteFieldEnd();
        }
        if (__isset.gold) {
          field.Name = "gold";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Gold);
          oprot.WriteFieldEnd();
        }
        if (__isset.silver) {
          field.Name = "silver";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Silver);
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
    /// Joins present fields with ", ", using `__first` to suppress the leading separator. With only
    /// Gold = 3 and Silver = 1 set, the result is "getCountryRankRetDataInfo(Gold: 3, Silver: 1)".
    /// With nothing set, it is "getCountryRankRetDataInfo()".
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getCountryRankRetDataInfo(");
      bool __first = true;
      if (__isset.bronze) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Bronze: ");
        __sb.Append(Bronze);
      }
      if (Country != null && __isset.country) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Country: ");
        __sb.Append(Country);
      }
      if (__isset.gold) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Gold: ");
        __sb.Append(Gold);
      }
      if (__isset.silver) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Silver: ");
        __sb.Append(Silver);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
