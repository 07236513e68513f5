/*
 * Groups three strings, Album_artist, Album_title and Company, as Thrift fields 1 to 3, and moves
 * them to and from a protocol stream. All three follow the same pattern. The setter marks the
 * field in __isset, and Read assigns through the setter when the wire type is String. Write and
 * ToString include a field only when it is both flagged and non-null. No field is required, so any
 * subset, including none, round-trips.
 */
namespace music {

  [System.Serializable()]
  public class albumLanguage : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool album_artist;
      public bool album_title;
      public bool company;
    }

    private string _album_artist;
    private string _album_title;
    private string _company;

    /// <summary>
    /// Setting a property to null still raises its flag. The non-null tests in Write and ToString
    /// keep such a field off the wire and out of the text.
    /// </summary>
    public Isset __isset;

    public albumLanguage() {
    }

    public string Album_artist {
      get {
        return _album_artist;
      }
      set {
        this.__isset.album_artist = true;
        this._album_artist = value;
      }
    }

    public string Album_title {
      get {
        return _album_title;
      }
      set {
        this.__isset.album_title = true;
        this._album_title = value;
      }
    }

    public string Company {
      get {
        return _company;
      }
      set {
        this.__isset.company = true;
        this._company = value;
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
          // Each pass reads one field header. ReadFieldEnd after the switch runs for every field,
          // including skipped ones, so the field begin and end calls stay paired.
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.String) {
                Album_artist = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String) {
                Album_title = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.String) {
                Company = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Any ID other than 1 to 3 is consumed and dropped.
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("albumLanguage");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Fields are written in ID order. Any non-null value is written, whatever its length.
        if (Album_artist != null && __isset.album_artist) {
          field.Name = "album_artist";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Album_artist);
          oprot.WriteFieldEnd();
        }
        if (Album_title != null && __isset.album_title) {
          field.Name = "album_title";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Album_title);
          oprot.WriteFieldEnd();
        }
        if (Company != null && __isset.company) {
          field.Name = "company";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Company);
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
      // With Album_title "t" and Company "c" set, the result is albumLanguage(Album_title: t,
      // Company: c). The separator is added only before the second and later entries.
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("albumLanguage(");
      bool __first = true;
      if (Album_artist != null && __isset.album_artist) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Album_artist: ");
        __sb.Append(Album_artist);
      }
      if (Album_title != null && __isset.album_title) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Album_title: ");
        __sb.Append(Album_title);
      }
      if (Company != null && __isset.company) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Company: ");
        __sb.Append(Company);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
