/*
 * Holds one optional 32-bit integer and moves it to and from a Thrift protocol as field 1.
 * Assigning Is_owner marks it present in __isset. Write sends the field only when that flag is
 * set. Read assigns it, and so sets the flag, only when ID 1 arrives typed I32. ToString follows
 * the same presence rule as Write.
 */
namespace user {

  [System.Serializable()]
  public class checkBuyProductRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool is_owner;
    }

    private int _is_owner;

    /// <summary>
    /// Flags start false, so an Is_owner left at its default 0 is treated as absent and not
    /// written; an explicitly assigned 0 is written.
    /// </summary>
    public Isset __isset;

    public checkBuyProductRetDataInfo() {
    }

    public int Is_owner {
      get {
        return _is_owner;
      }
      set {
        this.__isset.is_owner = true;
        this._is_owner = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Depth is raised before reading and lowered in the finally block, so the count stays
      // balanced even when a read throws.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          // The Stop marker ends the struct; the loop has no other exit.
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Is_owner = iprot.ReadI32();
              } else { 
                // A wrong wire type under ID 1 is consumed and dropped, not treated as an error,
                // and Is_owner keeps its earlier value and flag.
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("checkBuyProductRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.is_owner) {
          field.Name = "is_owner";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Is_owner);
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("checkBuyProductRetDataInfo(");
      bool __first = true;
      // With Is_owner set to 1 this yields "checkBuyProductRetDataInfo(Is_owner: 1)"; unset, it
      // yields "checkBuyProductRetDataInfo()".
      if (__isset.is_owner) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Is_owner: ");
        __sb.Append(Is_owner);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
