/*
 * Holds five optional fields: three 32-bit integers under IDs 1 to 3 and two strings under IDs 4
 * and 5. Each setter raises its own __isset flag, and those flags drive Write and ToString. The
 * integers are emitted whenever they are flagged, since they cannot be null, while the strings
 * also need a non-null value. Read assigns through the setters, so only fields that arrive with
 * the expected wire type become set. The rest keep their prior value and flag.
 */
namespace main {

  [System.Serializable()]
  public class titleListRetDataInfo : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Every flag starts false in a new instance, so the integer defaults of 0 are not written
    /// until a setter runs.
    /// </summary>
    [System.Serializable()]
    public struct Isset {
      public bool down_status;
      public bool event_point;
      public bool idx;
      public bool resource_name;
      public bool title;
    }

    private int _down_status;
    private int _event_point;
    private int _idx;
    private string _resource_name;
    private string _title;

    public Isset __isset;

    public titleListRetDataInfo() {
    }

    public int Down_status {
      get {
        return _down_status;
      }
      set {
        this.__isset.down_status = true;
        this._down_status = value;
      }
    }

    public int Event_point {
      get {
        return _event_point;
      }
      set {
        this.__isset.event_point = true;
        this._event_point = value;
      }
    }

    public int Idx {
      get {
        return _idx;
      }
      set {
        this.__isset.idx = true;
        this._idx = value;
      }
    }

    public string Resource_name {
      get {
        return _resource_name;
      }
      set {
        this.__isset.resource_name = true;
        this._resource_name = value;
      }
    }

    public string Title {
      get {
        return _title;
      }
      set {
        this.__isset.title = true;
        this._title = value;
      }
    }

    /// <summary>
    /// Example: a stream holding field 3 as I32 7 and field 5 as a string sets Idx and Title, and
    /// leaves Down_status, Event_point and Resource_name unflagged. A field 1 that arrives as a
    /// string is skipped rather than read.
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
              // Checking the type before ReadI32 keeps the reader from consuming the wrong number
              // of bytes when a peer sends a different type under this ID.
              if (field.Type == Thrift.Protocol.TType.I32) {
                Down_status = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Event_point = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Idx = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.String) {
                Resource_name = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.String) {
                Title = iprot.ReadString();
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
    /// Writes the flagged fields in ID order 1 to 5, then the stop marker and the struct end,
    /// inside the same depth guard that Read uses.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("titleListRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Integer fields test only the flag: after Down_status = 0 the field goes out as 0, but an
        // integer that was never set is omitted.
        if (__isset.down_status) {
          field.Name = "down_status";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Down_status);
          oprot.WriteFieldEnd();
        }
        if (__isset.event_point) {
          field.Name = "event_point";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Event_point);
          oprot.WriteFieldEnd();
        }
        if (__isset.idx) {
          field.Name = "idx";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Idx);
          oprot.WriteFieldEnd();
        }
        // String fields need both the flag and a non-null value, so Resource_name = null raises
        // the flag but writes nothing.
        if (Resource_name != null && __isset.resource_name) {
          field.Name = "resource_name";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Resource_name);
          oprot.WriteFieldEnd();
        }
        if (Title != null && __isset.title) {
          field.Name = "title";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Title);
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
    /// Example: Idx = 3 and Title = "t" give titleListRetDataInfo(Idx: 3, Title: t), with the
    /// fields in the same order Write uses.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("titleListRetDataInfo(");
      bool __first = true;
      if (__isset.down_status) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Down_status: ");
        __sb.Append(Down_status);
      }
      if (__isset.event_point) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Event_point: ");
        __sb.Append(Event_point);
      }
      if (__isset.idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Idx: ");
        __sb.Append(Idx);
      }
      if (Resource_name != null && __isset.resource_name) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Resource_name: ");
        __sb.Append(Resource_name);
      }
      if (Title != null && __isset.title) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Title: ");
        __sb.Append(Title);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
