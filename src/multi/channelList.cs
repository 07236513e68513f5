/*
 * Describes one entry under IDs 1 to 7: a 16-bit flag, three maintenance strings, a 32-bit port, a
 * URL string and a 32-bit channel number. Each property setter raises its __isset flag. Read fills
 * the properties through those setters, and Write and ToString walk the same seven fields in ID
 * order. Numeric fields are emitted whenever flagged, while string fields also need a non-null
 * value. Read leaves untouched any field the stream does not carry with the expected type, so a
 * reused instance can hold a mix of old and new values.
 */
namespace multi {

  [System.Serializable()]
  public class channelList : Thrift.Protocol.TBase
  {
    /// <summary>
    /// A new instance has every flag false, so it writes nothing between the struct frame and its
    /// stop marker, and it prints as channelList().
    /// </summary>
    [System.Serializable()]
    public struct Isset {
      public bool flg;
      public bool maintenance_cn;
      public bool maintenance_en;
      public bool maintenance_jp;
      public bool port;
      public bool url;
      public bool channel;
    }

    private short _flg;
    private string _maintenance_cn;
    private string _maintenance_en;
    private string _maintenance_jp;
    private int _port;
    private string _url;
    private int _channel;

    public Isset __isset;

    public channelList() {
    }

    public short Flg {
      get {
        return _flg;
      }
      set {
        this.__isset.flg = true;
        this._flg = value;
      }
    }

    public string Maintenance_cn {
      get {
        return _maintenance_cn;
      }
      set {
        this.__isset.maintenance_cn = true;
        this._maintenance_cn = value;
      }
    }

    public string Maintenance_en {
      get {
        return _maintenance_en;
      }
      set {
        this.__isset.maintenance_en = true;
        this._maintenance_en = value;
      }
    }

    public string Maintenance_jp {
      get {
        return _maintenance_jp;
      }
      set {
        this.__isset.maintenance_jp = true;
        this._maintenance_jp = value;
      }
    }

    public int Port {
      get {
        return _port;
      }
      set {
        this.__isset.port = true;
        this._port = value;
      }
    }

    public string Url {
      get {
        return _url;
      }
      set {
        this.__isset.url = true;
        this._url = value;
      }
    }

    public int Channel {
      get {
        return _channel;
      }
      set {
        this.__isset.channel = true;
        this._channel = value;
      }
    }

    /// <summary>
    /// Reads field headers until the stop marker and dispatches on ID. Each case accepts only its
    /// declared wire type. Anything else, and any ID outside 1 to 7, is passed to
    /// TProtocolUtil.Skip, so the next header is read from the right place. A repeated ID
    /// overwrites the earlier value through the setter.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Paired with the decrement in finally, so the protocol's depth count is restored even if a
      // read throws partway through.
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
              // Flg is stored as a short and accepted only as I16. An I32 or any other type sent
              // under ID 1 is skipped and leaves Flg and its flag unchanged.
              if (field.Type == Thrift.Protocol.TType.I16) {
                Flg = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String) {
                Maintenance_cn = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.String) {
                Maintenance_en = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.String) {
                Maintenance_jp = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              // Port accepts any 32-bit value and no range is checked here, so a value outside 0
              // to 65535 is stored as received.
              if (field.Type == Thrift.Protocol.TType.I32) {
                Port = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.String) {
                Url = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Channel = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // ReadFieldEnd runs after every field, skipped ones included, to keep the protocol's
          // field framing balanced.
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
    /// Writes the flagged fields in ID order, then the stop marker and the struct end. The reading
    /// side relies on that stop marker to end its loop.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("channelList");
        oprot.WriteStructBegin(struc);
        // One TField is reused. Every block overwrites Name, Type and ID before WriteFieldBegin,
        // so no earlier field's header leaks into the next.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Numeric fields check only the flag: Flg = 0 is written as 0, and a Flg that was never
        // set is not written.
        if (__isset.flg) {
          field.Name = "flg";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Flg);
          oprot.WriteFieldEnd();
        }
        // String fields need the flag and a non-null value. Maintenance_cn = null raises the flag
        // but writes nothing.
        if (Maintenance_cn != null && __isset.maintenance_cn) {
          field.Name = "maintenance_cn";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Maintenance_cn);
          oprot.WriteFieldEnd();
        }
        if (Maintenance_en != null && __isset.maintenance_en) {
          field.Name = "maintenance_en";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Maintenance_en);
          oprot.WriteFieldEnd();
        }
        if (Maintenance_jp != null && __isset.maintenance_jp) {
          field.Name = "maintenance_jp";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Maintenance_jp);
          oprot.WriteFieldEnd();
        }
        if (__isset.port) {
          field.Name = "port";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Port);
          oprot.WriteFieldEnd();
        }
        if (Url != null && __isset.url) {
          field.Name = "url";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Url);
          oprot.WriteFieldEnd();
        }
        if (__isset.channel) {
          field.Name = "channel";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Channel);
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
    /// Example: with Port = 8080 and Url = "u" set, the result is channelList(Port: 8080, Url: u).
    /// __first keeps the separator off the first printed field.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("channelList(");
      bool __first = true;
      if (__isset.flg) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Flg: ");
        __sb.Append(Flg);
      }
      if (Maintenance_cn != null && __isset.maintenance_cn) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Maintenance_cn: ");
        __sb.Append(Maintenance_cn);
      }
      if (Maintenance_en != null && __isset.maintenance_en) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Maintenance_en: ");
        __sb.Append(Maintenance_en);
      }
      if (Maintenance_jp != null && __isset.maintenance_jp) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Maintenance_jp: ");
        __sb.Append(Maintenance_jp);
      }
      if (__isset.port) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Port: ");
        __sb.Append(Port);
      }
      if (Url != null && __isset.url) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Url: ");
        __sb.Append(Url);
      }
      if (__isset.channel) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Channel: ");
        __sb.Append(Channel);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
