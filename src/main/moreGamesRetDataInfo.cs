/*
 * Defines moreGamesRetDataInfo, a struct of twelve optional values with field IDs 1 to 12: two
 * 32-bit integers, App_id (1) and Material_id (7), and ten strings. Each setter flags its field in
 * __isset. Read parses a Thrift struct and assigns matching fields through those setters. Write
 * and ToString walk the fields in ID order and include only flagged ones, and strings must also be
 * non-null. An integer therefore counts as present by its flag alone, while a string needs both
 * its flag and a value.
 */
namespace main {

  [System.Serializable()]
  public class moreGamesRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool app_id;
      public bool icon_url;
      public bool link_text;
      public bool link_url_aos;
      public bool link_url_ios;
      public bool material_category;
      public bool material_id;
      public bool material_link;
      public bool material_name;
      public bool material_type;
      public bool thumbnail_url;
      public bool update_date;
    }

    /// <summary>
    /// App_id returns 0 until it is assigned or read from the stream.
    /// </summary>
    private int _app_id;
    private string _icon_url;
    private string _link_text;
    private string _link_url_aos;
    private string _link_url_ios;
    private string _material_category;
    /// <summary>
    /// Like _app_id, this holds 0 until assigned; check __isset.material_id before trusting it.
    /// </summary>
    private int _material_id;
    private string _material_link;
    private string _material_name;
    private string _material_type;
    private string _thumbnail_url;
    /// <summary>
    /// Kept as a plain string; no date parsing or validation happens in this class.
    /// </summary>
    private string _update_date;

    public Isset __isset;

    public moreGamesRetDataInfo() {
    }

    public int App_id {
      get {
        return _app_id;
      }
      set {
        // Marks presence even when the value is 0, so a deliberately set zero is still written.
        this.__isset.app_id = true;
        this._app_id = value;
      }
    }

    public string Icon_url {
      get {
        return _icon_url;
      }
      set {
        // String setters flag presence for null too; Write and ToString then drop the field
        // because of their null checks.
        this.__isset.icon_url = true;
        this._icon_url = value;
      }
    }

    public string Link_text {
      get {
        return _link_text;
      }
      set {
        this.__isset.link_text = true;
        this._link_text = value;
      }
    }

    public string Link_url_aos {
      get {
        return _link_url_aos;
      }
      set {
        this.__isset.link_url_aos = true;
        this._link_url_aos = value;
      }
    }

    public string Link_url_ios {
      get {
        return _link_url_ios;
      }
      set {
        this.__isset.link_url_ios = true;
        this._link_url_ios = value;
      }
    }

    public string Material_category {
      get {
        return _material_category;
      }
      set {
        this.__isset.material_category = true;
        this._material_category = value;
      }
    }

    public int Material_id {
      get {
        return _material_id;
      }
      set {
        this.__isset.material_id = true;
        this._material_id = value;
      }
    }

    public string Material_link {
      get {
        return _material_link;
      }
      set {
        this.__isset.material_link = true;
        this._material_link = value;
      }
    }

    public string Material_name {
      get {
        return _material_name;
      }
      set {
        this.__isset.material_name = true;
        this._material_name = value;
      }
    }

    public string Material_type {
      get {
        return _material_type;
      }
      set {
        this.__isset.material_type = true;
        this._material_type = value;
      }
    }

    public string Thumbnail_url {
      get {
        return _thumbnail_url;
      }
      set {
        this.__isset.thumbnail_url = true;
        this._thumbnail_url = value;
      }
    }

    public string Update_date {
      get {
        return _update_date;
      }
      set {
        this.__isset.update_date = true;
        this._update_date = value;
      }
    }

    /// <summary>
    /// Fills this instance from the protocol's current position through the end of one struct.
    /// Fields the stream lacks are left as they were, so a fresh object gives only the stream's
    /// values.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // The protocol's depth count goes up for this struct and comes back down in finally, also
      // when a read throws.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        // Each pass handles one field header. Fields can come in any order, and the loop ends only
        // at Stop.
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          // Maps IDs to properties. For example, ID 7 with type I32 sets Material_id, but ID 7
          // arriving as a string goes to the else branch and is skipped, leaving Material_id
          // unset.
          switch (field.ID)
          {
            case 1:
              // Integer fields accept only I32; a value sent under this ID with any other type is
              // discarded.
              if (field.Type == Thrift.Protocol.TType.I32) {
                App_id = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String) {
                Icon_url = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.String) {
                Link_text = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.String) {
                Link_url_aos = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.String) {
                Link_url_ios = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.String) {
                Material_category = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Material_id = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 8:
              if (field.Type == Thrift.Protocol.TType.String) {
                Material_link = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 9:
              if (field.Type == Thrift.Protocol.TType.String) {
                Material_name = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 10:
              if (field.Type == Thrift.Protocol.TType.String) {
                Material_type = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 11:
              if (field.Type == Thrift.Protocol.TType.String) {
                Thumbnail_url = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 12:
              if (field.Type == Thrift.Protocol.TType.String) {
                Update_date = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // IDs outside 1 to 12 are skipped, so a peer that sends extra fields still parses.
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Called for every field, stored or skipped, before the next header is read.
          iprot.ReadFieldEnd();
        }
        // Fields absent from the stream are not reset, so reading into a reused instance can mix
        // old and new values.
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Emits the flagged fields of this instance as one struct, in ascending ID order from 1 to 12.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("moreGamesRetDataInfo");
        oprot.WriteStructBegin(struc);
        // A single TField is refilled per block. Name, Type and ID are all reset each time, so
        // moving blocks changes only the write order, not the framing of each field.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Integers have no null check: App_id is written whenever it is flagged, including when it
        // is 0.
        if (__isset.app_id) {
          field.Name = "app_id";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(App_id);
          oprot.WriteFieldEnd();
        }
        // String fields need both the flag and a non-null value; for example, Icon_url set to null
        // is flagged but omitted.
        if (Icon_url != null && __isset.icon_url) {
          field.Name = "icon_url";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Icon_url);
          oprot.WriteFieldEnd();
        }
        if (Link_text != null && __isset.link_text) {
          field.Name = "link_text";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Link_text);
          oprot.WriteFieldEnd();
        }
        if (Link_url_aos != null && __isset.link_url_aos) {
          field.Name = "link_url_aos";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Link_url_aos);
          oprot.WriteFieldEnd();
        }
        // Fields 4 and 5 are separate strings with their own flags; either, both or neither may be
        // sent.
        if (Link_url_ios != null && __isset.link_url_ios) {
          field.Name = "link_url_ios";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Link_url_ios);
          oprot.WriteFieldEnd();
        }
        if (Material_category != null && __isset.material_category) {
          field.Name = "material_category";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Material_category);
          oprot.WriteFieldEnd();
        }
        // Field 7 is the second integer, and as with field 1, only its flag decides whether it is
        // written.
        if (__isset.material_id) {
          field.Name = "material_id";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Material_id);
          oprot.WriteFieldEnd();
        }
        if (Material_link != null && __isset.material_link) {
          field.Name = "material_link";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Material_link);
          oprot.WriteFieldEnd();
        }
        if (Material_name != null && __isset.material_name) {
          field.Name = "material_name";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Material_name);
          oprot.WriteFieldEnd();
        }
        if (Material_type != null && __isset.material_type) {
          field.Name = "material_type";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Material_type);
          oprot.WriteFieldEnd();
        }
        if (Thumbnail_url != null && __isset.thumbnail_url) {
          field.Name = "thumbnail_url";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 11;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Thumbnail_url);
          oprot.WriteFieldEnd();
        }
        // Update_date is written as whatever string was stored, with no format applied.
        if (Update_date != null && __isset.update_date) {
          field.Name = "update_date";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 12;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Update_date);
          oprot.WriteFieldEnd();
        }
        // Stop closes the field list; the reader's loop relies on it to find the end of this
        // struct.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("moreGamesRetDataInfo(");
      // Each included entry after the first is preceded by ", ". With App_id 5 and Link_text "go"
      // set, the result is moreGamesRetDataInfo(App_id: 5, Link_text: go).
      bool __first = true;
      // Uses the same inclusion rules as Write, so the text lists exactly the fields Write would
      // send.
      if (__isset.app_id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("App_id: ");
        // An integer appears whenever it is flagged, even when it is 0.
        __sb.Append(App_id);
      }
      if (Icon_url != null && __isset.icon_url) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Icon_url: ");
        __sb.Append(Icon_url);
      }
      if (Link_text != null && __isset.link_text) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Link_text: ");
        __sb.Append(Link_text);
      }
      if (Link_url_aos != null && __isset.link_url_aos) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Link_url_aos: ");
        __sb.Append(Link_url_aos);
      }
      if (Link_url_ios != null && __isset.link_url_ios) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Link_url_ios: ");
        __sb.Append(Link_url_ios);
      }
      if (Material_category != null && __isset.material_category) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Material_category: ");
        __sb.Append(Material_category);
      }
      if (__isset.material_id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Material_id: ");
        __sb.Append(Material_id);
      }
      if (Material_link != null && __isset.material_link) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Material_link: ");
        __sb.Append(Material_link);
      }
      if (Material_name != null && __isset.material_name) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Material_name: ");
        __sb.Append(Material_name);
      }
      if (Material_type != null && __isset.material_type) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Material_type: ");
        __sb.Append(Material_type);
      }
      if (Thumbnail_url != null && __isset.thumbnail_url) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Thumbnail_url: ");
        __sb.Append(Thumbnail_url);
      }
      if (Update_date != null && __isset.update_date) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Update_date: ");
        __sb.Append(Update_date);
      }
      // With nothing flagged, the result is moreGamesRetDataInfo().
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
