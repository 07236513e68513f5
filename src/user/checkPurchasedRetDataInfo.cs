/*
 * Wraps one optional 32-bit integer and moves it through a Thrift protocol as field 1;
 * checkPurchasedReturn carries it as its Data field. Assigning Is_purchased marks it present.
 * Write sends it only when marked. Read sets it only for an I32 under ID 1 and skips everything
 * else until Stop.
 */
namespace user {

  [System.Serializable()]
  public class checkPurchasedRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool is_purchased;
    }

    private int _is_purchased;

    /// <summary>
    /// A fresh instance has the flag false, so its default 0 is neither written nor printed.
    /// </summary>
    public Isset __isset;

    public checkPurchasedRetDataInfo() {
    }

    public int Is_purchased {
      get {
        return _is_purchased;
      }
      set {
        this.__isset.is_purchased = true;
        this._is_purchased = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // The finally block keeps the protocol's depth count balanced if the integer read fails.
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
              if (field.Type == Thrift.Protocol.TType.I32) {
                Is_purchased = iprot.ReadI32();
              } else { 
                // A mismatched type under ID 1 is skipped, and Is_purchased keeps whatever it held
                // before.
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("checkPurchasedRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // An explicit 0 is written as field 1, while an untouched instance writes only the Stop
        // marker.
        if (__isset.is_purchased) {
          field.Name = "is_purchased";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Is_purchased);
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("checkPurchasedRetDataInfo(");
      bool __first = true;
      // With Is_purchased set to 0 this prints "checkPurchasedRetDataInfo(Is_purchased: 0)",
      // because only the flag is tested, not the value.
      if (__isset.is_purchased) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Is_purchased: ");
        __sb.Append(Is_purchased);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
