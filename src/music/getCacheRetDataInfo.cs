/*
 * Carries a single optional 32-bit integer, Uptime, as field 1, and getCacheReturn nests it as its
 * data field. Assigning Uptime raises __isset.uptime. Read assigns it only when field 1 arrives
 * with the I32 type, and Write and ToString emit it only while the flag is raised.
 */
namespace music {

  [System.Serializable()]
  public class getCacheRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool uptime;
    }

    private int _uptime;

    public Isset __isset;

    public getCacheRetDataInfo() {
    }

    /// <summary>
    /// Returns 0 when unset, the same as an explicit zero; check __isset.uptime to tell the two
    /// apart.
    /// </summary>
    public int Uptime {
      get {
        return _uptime;
      }
      set {
        this.__isset.uptime = true;
        this._uptime = value;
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
              // Any other wire type for field 1 is skipped. Fields with other IDs are skipped by
              // the default branch, so they never reach Uptime.
              if (field.Type == Thrift.Protocol.TType.I32) {
                Uptime = iprot.ReadI32();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getCacheRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Written whenever the flag is raised, whatever the value, including 0 or negative
        // numbers.
        if (__isset.uptime) {
          field.Name = "uptime";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Uptime);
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getCacheRetDataInfo(");
      bool __first = true;
      // For example, Uptime = 42 gives "getCacheRetDataInfo(Uptime: 42)"; unset gives
      // "getCacheRetDataInfo()".
      if (__isset.uptime) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Uptime: ");
        __sb.Append(Uptime);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
