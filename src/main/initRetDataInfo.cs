/*
 * Carries two optional strings, Cdn_url and Game_url, and serializes them with Thrift as string
 * fields 1 and 2. The setters flag presence and Read fills the object through them. Write and
 * ToString include a field only when it is flagged and non-null. It is the payload type that
 * initReturn reads and writes as its field 4.
 */
namespace main {

  [System.Serializable()]
  public class initRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      /// <summary>
      /// Presence flags that the setters turn on. Nothing here clears them, so they persist across
      /// repeated reads into the same object.
      /// </summary>
      public bool cdn_url;
      public bool game_url;
    }

    private string _cdn_url;
    private string _game_url;

    public Isset __isset;

    public initRetDataInfo() {
    }

    public string Cdn_url {
      get {
        return _cdn_url;
      }
      set {
        this.__isset.cdn_url = true;
        this._cdn_url = value;
      }
    }

    public string Game_url {
      get {
        return _game_url;
      }
      set {
        this.__isset.game_url = true;
        this._game_url = value;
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
          // Each iteration reads one field header, and a Stop type ends the struct. An empty
          // struct on the wire therefore leaves both properties null and unflagged in a new
          // object.
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // Only a String wire type is accepted for ID 1; anything else is skipped and Cdn_url
              // stays as it was.
              if (field.Type == Thrift.Protocol.TType.String) {
                Cdn_url = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String) {
                Game_url = iprot.ReadString();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("initRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Fields are written in ID order, 1 then 2. A null Cdn_url whose flag is set is omitted,
        // not written as an empty string.
        if (Cdn_url != null && __isset.cdn_url) {
          field.Name = "cdn_url";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Cdn_url);
          oprot.WriteFieldEnd();
        }
        if (Game_url != null && __isset.game_url) {
          field.Name = "game_url";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Game_url);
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("initRetDataInfo(");
      bool __first = true;
      // For example, with only Game_url "g" set, the output is initRetDataInfo(Game_url: g).
      if (Cdn_url != null && __isset.cdn_url) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Cdn_url: ");
        __sb.Append(Cdn_url);
      }
      if (Game_url != null && __isset.game_url) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Game_url: ");
        __sb.Append(Game_url);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
