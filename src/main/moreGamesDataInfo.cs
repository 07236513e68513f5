/*
 * Defines moreGamesDataInfo, three optional strings with field IDs 1 to 3, which moreGames carries
 * as its field 2. Values come in through setters that flag them in __isset, or through Read, which
 * parses a Thrift struct and routes each field by ID. Write emits, in ID order, only fields that
 * are both flagged and non-null. ToString prints the same set of fields, so its text matches what
 * would be written.
 */
namespace main {

  [System.Serializable()]
  public class moreGamesDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool adset_type;
      public bool locale;
      public bool uuid;
    }

    private string _adset_type;
    private string _locale;
    private string _uuid;

    public Isset __isset;

    public moreGamesDataInfo() {
    }

    public string Adset_type {
      get {
        return _adset_type;
      }
      set {
        this.__isset.adset_type = true;
        this._adset_type = value;
      }
    }

    public string Locale {
      get {
        return _locale;
      }
      set {
        this.__isset.locale = true;
        this._locale = value;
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

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        // Loops until the Stop marker. Each field is either stored by ID or skipped, so a field
        // with an unknown ID or a mismatched type never stops the parse.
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
                Adset_type = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String) {
                // Locale is stored as received; no format is checked here.
                Locale = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.String) {
                Uuid = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // ReadFieldEnd runs after both the stored and the skipped cases, which keeps the field
          // framing consistent for the protocol.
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("moreGamesDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // An empty string is not null, so it is still written; only null or unflagged values are
        // left out.
        if (Adset_type != null && __isset.adset_type) {
          field.Name = "adset_type";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Adset_type);
          oprot.WriteFieldEnd();
        }
        if (Locale != null && __isset.locale) {
          field.Name = "locale";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Locale);
          oprot.WriteFieldEnd();
        }
        if (Uuid != null && __isset.uuid) {
          field.Name = "uuid";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Uuid);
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("moreGamesDataInfo(");
      // Entries are joined with ", "; for example, Locale "x" and Uuid "y" set give
      // moreGamesDataInfo(Locale: x, Uuid: y).
      bool __first = true;
      if (Adset_type != null && __isset.adset_type) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Adset_type: ");
        __sb.Append(Adset_type);
      }
      if (Locale != null && __isset.locale) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Locale: ");
        __sb.Append(Locale);
      }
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
