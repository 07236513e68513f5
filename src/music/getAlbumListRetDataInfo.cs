/*
 * Carries one album entry, an int index and four strings, to and from a Thrift protocol stream.
 * Setters raise flags in __isset, Read assigns the properties whose IDs and types match, and Write
 * and ToString include each flagged field. The int field differs from the strings: it cannot be
 * null, so its flag alone decides whether it is sent. Fields missing from the stream keep whatever
 * values the object already held.
 */
namespace music {

  [System.Serializable()]
  public class getAlbumListRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool album_idx;
      public bool album_img;
      public bool cdn_dir;
      public bool country;
      public bool date_issue;
    }

    /// <summary>
    /// Defaults to 0; since 0 is also a legal value, __isset.album_idx is the only way to tell an
    /// assigned 0 from an unset field.
    /// </summary>
    private int _album_idx;
    private string _album_img;
    private string _cdn_dir;
    private string _country;
    private string _date_issue;

    public Isset __isset;

    public getAlbumListRetDataInfo() {
    }

    public int Album_idx {
      get {
        return _album_idx;
      }
      // Assigning 0 still marks the field present, so it will be written.
      set {
        this.__isset.album_idx = true;
        this._album_idx = value;
      }
    }

    public string Album_img {
      get {
        return _album_img;
      }
      set {
        this.__isset.album_img = true;
        this._album_img = value;
      }
    }

    public string Cdn_dir {
      get {
        return _cdn_dir;
      }
      set {
        this.__isset.cdn_dir = true;
        this._cdn_dir = value;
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

    public string Date_issue {
      get {
        return _date_issue;
      }
      set {
        this.__isset.date_issue = true;
        this._date_issue = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Raised here and lowered in finally so the protocol's nesting count survives an exception
      // during the read.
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
          // IDs 2 through 5 must arrive as strings; unknown IDs and type mismatches are skipped so
          // extra fields do not stop the read.
          switch (field.ID)
          {
            case 1:
              // Field 1 is accepted only as a 32-bit integer; arriving as another type it is
              // skipped and Album_idx keeps its previous value and flag.
              if (field.Type == Thrift.Protocol.TType.I32) {
                Album_idx = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String) {
                Album_img = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.String) {
                Cdn_dir = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.String) {
                Country = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.String) {
                Date_issue = iprot.ReadString();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getAlbumListRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // No null test is possible here: an Album_idx assigned 0 is written as 0, while one never
        // assigned is left out entirely.
        if (__isset.album_idx) {
          field.Name = "album_idx";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Album_idx);
          oprot.WriteFieldEnd();
        }
        // String fields need both a set flag and a non-null value, so assigning null to Album_img
        // marks it set yet writes nothing.
        if (Album_img != null && __isset.album_img) {
          field.Name = "album_img";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Album_img);
          oprot.WriteFieldEnd();
        }
        if (Cdn_dir != null && __isset.cdn_dir) {
          field.Name = "cdn_dir";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Cdn_dir);
          oprot.WriteFieldEnd();
        }
        if (Country != null && __isset.country) {
          field.Name = "country";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Country);
          oprot.WriteFieldEnd();
        }
        if (Date_issue != null && __isset.date_issue) {
          field.Name = "date_issue";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Date_issue);
          oprot.WriteFieldEnd();
        }
        // Only the stop marker follows the last present field, and Read on the receiving end
        // relies on it to leave its loop.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getAlbumListRetDataInfo(");
      bool __first = true;
      // Tests only the flag, as Write does, so an unset index is absent from the text while an
      // assigned 0 shows as Album_idx: 0.
      if (__isset.album_idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Album_idx: ");
        __sb.Append(Album_idx);
      }
      if (Album_img != null && __isset.album_img) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Album_img: ");
        __sb.Append(Album_img);
      }
      if (Cdn_dir != null && __isset.cdn_dir) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Cdn_dir: ");
        __sb.Append(Cdn_dir);
      }
      if (Country != null && __isset.country) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Country: ");
        __sb.Append(Country);
      }
      if (Date_issue != null && __isset.date_issue) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Date_issue: ");
        __sb.Append(Date_issue);
      }
      // Fields join with ", " in ID order; with Album_idx 7 and Country "x" set the result is
      // getAlbumListRetDataInfo(Album_idx: 7, Country: x).
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
