/*
 * Holds three optional strings, Img_url, Location_url and Notice_name, and moves them to and from
 * a Thrift protocol stream as string fields 1 to 3. Each property setter raises the matching flag
 * in __isset, and Read fills the object through those setters, so a field counts as present once
 * it has been read or assigned. Write and ToString check the same flags plus a null test, so a
 * field is emitted only when it was set and still holds a non-null string. Read expects the layout
 * Write produces: field headers, each value, then a stop marker.
 */
namespace main {

  [System.Serializable()]
  public class getNoticeListRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      /// <summary>
      /// Presence flags, one per field. They start false in a new object, only the property setters
      /// turn them on, and nothing here turns them back off.
      /// </summary>
      public bool img_url;
      public bool location_url;
      public bool notice_name;
    }

    private string _img_url;
    private string _location_url;
    private string _notice_name;

    public Isset __isset;

    public getNoticeListRetDataInfo() {
    }

    public string Img_url {
      get {
        return _img_url;
      }
      set {
        // Assigning null still sets the flag, but Write and ToString also require a non-null
        // value, so a null Img_url is left out of the output.
        this.__isset.img_url = true;
        this._img_url = value;
      }
    }

    public string Location_url {
      get {
        return _location_url;
      }
      set {
        this.__isset.location_url = true;
        this._location_url = value;
      }
    }

    public string Notice_name {
      get {
        return _notice_name;
      }
      set {
        this.__isset.notice_name = true;
        this._notice_name = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Raises the protocol's nesting counter for this struct; the finally block lowers it again
      // even when a read throws, so the count stays balanced for enclosing structs.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        // Reads field by field until the stop marker. Fields absent from the stream leave their
        // properties and flags untouched, so reading into a reused object keeps its older values.
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          // Fields are matched by numeric ID, not by name. A known ID with the wrong wire type is
          // skipped rather than failing: for example, ID 2 sent as I32 leaves Location_url
          // unchanged. A repeated ID overwrites the earlier value.
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.String) {
                Img_url = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String) {
                Location_url = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.String) {
                Notice_name = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Unknown IDs are skipped whole, so a stream carrying extra fields still reads.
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getNoticeListRetDataInfo");
        oprot.WriteStructBegin(struc);
        // One TField instance is reused, and each block overwrites Name, Type and ID before
        // writing its header.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (Img_url != null && __isset.img_url) {
          field.Name = "img_url";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Img_url);
          oprot.WriteFieldEnd();
        }
        if (Location_url != null && __isset.location_url) {
          field.Name = "location_url";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Location_url);
          oprot.WriteFieldEnd();
        }
        if (Notice_name != null && __isset.notice_name) {
          field.Name = "notice_name";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Notice_name);
          oprot.WriteFieldEnd();
        }
        // The stop marker is what ends Read's loop on the receiving side.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getNoticeListRetDataInfo(");
      // __first suppresses the separator before the first printed field. With only Location_url
      // "a" and Notice_name "b" set, the result is getNoticeListRetDataInfo(Location_url: a,
      // Notice_name: b).
      bool __first = true;
      if (Img_url != null && __isset.img_url) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Img_url: ");
        __sb.Append(Img_url);
      }
      if (Location_url != null && __isset.location_url) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Location_url: ");
        __sb.Append(Location_url);
      }
      if (Notice_name != null && __isset.notice_name) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Notice_name: ");
        __sb.Append(Notice_name);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
