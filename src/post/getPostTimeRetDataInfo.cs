/*
 * Carries a single 64-bit time value and serializes it with Thrift as field 1. The setter flags
 * the value as present, Write emits it only when flagged, and Read assigns it through the setter,
 * so the flag follows the data.
 */
namespace post {

  [System.Serializable()]
  public class getPostTimeRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool time;
    }

    private long _time;

    public Isset __isset;

    public getPostTimeRetDataInfo() {
    }

    /// <summary>
    /// Assigning any value, 0 included, marks it present. The property cannot clear the flag; only
    /// __isset.time can.
    /// </summary>
    public long Time {
      get {
        return _time;
      }
      set {
        this.__isset.time = true;
        this._time = value;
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
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // Only an I64 on the wire is accepted. An I32 under ID 1 is skipped, and Time keeps
              // its previous value.
              if (field.Type == Thrift.Protocol.TType.I64) {
                Time = iprot.ReadI64();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getPostTimeRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.time) {
          field.Name = "time";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Time);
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
    /// Yields getPostTimeRetDataInfo(Time: 5) when Time was set to 5, and getPostTimeRetDataInfo()
    /// when it is unset.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getPostTimeRetDataInfo(");
      bool __first = true;
      if (__isset.time) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Time: ");
        __sb.Append(Time);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
