/*
 * Holds one optional 32-bit integer, Gp, and moves it to and from a Thrift protocol as field 1.
 * The Gp setter marks the field present in __isset and Read fills it from the stream. Write and
 * ToString emit it only when that flag is set, so an unset value and an explicitly assigned zero
 * stay distinguishable.
 */
namespace user {

  [System.Serializable()]
  public class subtractUserGPRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool gp;
    }

    private int _gp;

    /// <summary>
    /// The presence flags are public, so a caller can clear gp to keep Write from sending a value
    /// that was already assigned.
    /// </summary>
    public Isset __isset;

    public subtractUserGPRetDataInfo() {
    }

    public int Gp {
      get {
        return _gp;
      }
      set {
        this.__isset.gp = true;
        this._gp = value;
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
            // Only an I32 value under ID 1 is accepted. The same ID with another type is skipped
            // and gp stays unset. Unknown IDs fall to the default skip, so extra fields from a
            // sender don't break reading.
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Gp = iprot.ReadI32();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("subtractUserGPRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Only the flag is tested, because an int can't be null. Gp = 0 assigned through the
        // setter is still written.
        if (__isset.gp) {
          field.Name = "gp";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Gp);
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("subtractUserGPRetDataInfo(");
      bool __first = true;
      if (__isset.gp) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Gp: ");
        __sb.Append(Gp);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
