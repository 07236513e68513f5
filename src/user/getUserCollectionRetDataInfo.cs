/*
 * Holds two optional strings and three optional 32-bit integers under field ids 1 to 5 and
 * converts them to and from a Thrift protocol. Read loops over the incoming fields, assigning
 * through the setters when id and wire type match and skipping all others. Write emits the flagged
 * fields in id order and closes with a Stop marker. The strings are written only when flagged and
 * non-null, while Get_type, Music_idx and Value need only their flag, and ToString applies the
 * same rules, so its text lists exactly the fields Write would send.
 */
namespace user {

  [System.Serializable()]
  public class getUserCollectionRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      /// <summary>
      /// Every flag starts false, and only the setters turn them on.
      /// </summary>
      public bool create_time;
      public bool get_time;
      public bool get_type;
      public bool music_idx;
      public bool value;
    }

    /// <summary>
    /// Create_time and Get_time are kept as raw strings, and no parsing or format check happens
    /// here.
    /// </summary>
    private string _create_time;
    private string _get_time;
    /// <summary>
    /// The three int fields default to 0, so their __isset flags are what tell an unset value from
    /// a real 0.
    /// </summary>
    private int _get_type;
    private int _music_idx;
    private int _value;

    public Isset __isset;

    public getUserCollectionRetDataInfo() {
    }

    public string Create_time {
      get {
        return _create_time;
      }
      set {
        this.__isset.create_time = true;
        this._create_time = value;
      }
    }

    public string Get_time {
      get {
        return _get_time;
      }
      set {
        this.__isset.get_time = true;
        this._get_time = value;
      }
    }

    public int Get_type {
      get {
        return _get_type;
      }
      set {
        this.__isset.get_type = true;
        this._get_type = value;
      }
    }

    public int Music_idx {
      get {
        return _music_idx;
      }
      set {
        this.__isset.music_idx = true;
        this._music_idx = value;
      }
    }

    public int Value {
      get {
        return _value;
      }
      set {
        // Here value is the setter's implicit parameter, while __isset.value is this field's flag;
        // the two do not clash because the flag is reached through __isset.
        this.__isset.value = true;
        this._value = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // This is matched by the decrement in finally, so an exception during the read still
      // restores the protocol's depth count.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        // Fields absent from the stream are left untouched, so reading into a reused instance can
        // mix old and new values.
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
                Create_time = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String) {
                Get_time = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              // The type is checked before reading, so an id 3 with the wrong type is skipped and
              // Get_type keeps its previous value and flag.
              if (field.Type == Thrift.Protocol.TType.I32) {
                Get_type = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Music_idx = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Value = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Unknown ids are skipped whole, so unexpected fields do not derail the loop.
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getUserCollectionRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (Create_time != null && __isset.create_time) {
          field.Name = "create_time";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Create_time);
          oprot.WriteFieldEnd();
        }
        if (Get_time != null && __isset.get_time) {
          field.Name = "get_time";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Get_time);
          oprot.WriteFieldEnd();
        }
        // This is written whenever flagged, including 0; for example, a set Get_type of 0 goes out
        // as field 3 with value 0, while an unset one is not sent.
        if (__isset.get_type) {
          field.Name = "get_type";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Get_type);
          oprot.WriteFieldEnd();
        }
        if (__isset.music_idx) {
          field.Name = "music_idx";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Music_idx);
          oprot.WriteFieldEnd();
        }
        if (__isset.value) {
          field.Name = "value";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Value);
          oprot.WriteFieldEnd();
        }
        // The Stop marker is what ends the reader's field loop.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getUserCollectionRetDataInfo(");
      // For example, with only Music_idx set to 7, the text is
      // getUserCollectionRetDataInfo(Music_idx: 7), because __first suppresses the leading
      // separator.
      bool __first = true;
      if (Create_time != null && __isset.create_time) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Create_time: ");
        __sb.Append(Create_time);
      }
      if (Get_time != null && __isset.get_time) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Get_time: ");
        __sb.Append(Get_time);
      }
      if (__isset.get_type) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Get_type: ");
        __sb.Append(Get_type);
      }
      if (__isset.music_idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Music_idx: ");
        __sb.Append(Music_idx);
      }
      if (__isset.value) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Value: ");
        __sb.Append(Value);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
