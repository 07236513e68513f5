/*
 * Carries four integer values, each with its own set-flag, between objects and a Thrift protocol.
 * The setters raise the flags, and Write emits only flagged values, in ID order 1 to 4, followed
 * by a Stop marker. Read consumes fields until it reaches Stop, dispatching on ID and skipping any
 * field whose ID or type does not match. playCheckReturn reads this struct as its nested Data
 * field, so that Read runs inside the outer object's depth count.
 */
namespace tour {

  [System.Serializable()]
  public class playCheckRetDataInfo : Thrift.Protocol.TBase
  {
    /// <summary>
    /// A flag becomes true only through a setter. A value the stream never supplied therefore stays
    /// unflagged even though its getter returns 0.
    /// </summary>
    [System.Serializable()]
    public struct Isset {
      public bool basic;
      public bool extra;
      public bool legend;
      public bool pro;
    }

    private int _basic;
    private int _extra;
    private int _legend;
    private int _pro;

    /// <summary>
    /// Callers can clear a flag here to stop a value from being written without changing the value
    /// itself.
    /// </summary>
    public Isset __isset;

    public playCheckRetDataInfo() {
    }

    public int Basic {
      get {
        return _basic;
      }
      set {
        this.__isset.basic = true;
        this._basic = value;
      }
    }

    public int Extra {
      get {
        return _extra;
      }
      set {
        this.__isset.extra = true;
        this._extra = value;
      }
    }

    public int Legend {
      get {
        return _legend;
      }
      set {
        this.__isset.legend = true;
        this._legend = value;
      }
    }

    public int Pro {
      get {
        return _pro;
      }
      set {
        this.__isset.pro = true;
        this._pro = value;
      }
    }

    /// <summary>
    /// Fields absent from the stream keep their current values and flags.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // The finally block undoes this increment even if a read throws partway through.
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
          // IDs map 1 to basic, 2 to extra, 3 to legend and 4 to pro. A field with the right ID
          // but a non-I32 type is skipped and stays unset.
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Basic = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Extra = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Legend = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Pro = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Unrecognized IDs are consumed without being stored, so the stream stays aligned.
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("playCheckRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // All four fields are integers, so the flags alone decide what is written. An assigned 0
        // is written, an unassigned field is not, and the reader can tell the two apart through
        // its own flags.
        if (__isset.basic) {
          field.Name = "basic";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Basic);
          oprot.WriteFieldEnd();
        }
        if (__isset.extra) {
          field.Name = "extra";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Extra);
          oprot.WriteFieldEnd();
        }
        if (__isset.legend) {
          field.Name = "legend";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Legend);
          oprot.WriteFieldEnd();
        }
        if (__isset.pro) {
          field.Name = "pro";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Pro);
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("playCheckRetDataInfo(");
      // For example, with Basic = 5 and Pro = 0 assigned, the output is
      // "playCheckRetDataInfo(Basic: 5, Pro: 0)". With nothing assigned it is
      // "playCheckRetDataInfo()".
      bool __first = true;
      if (__isset.basic) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Basic: ");
        __sb.Append(Basic);
      }
      if (__isset.extra) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Extra: ");
        __sb.Append(Extra);
      }
      if (__isset.legend) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Legend: ");
        __sb.Append(Legend);
      }
      if (__isset.pro) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Pro: ");
        __sb.Append(Pro);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
