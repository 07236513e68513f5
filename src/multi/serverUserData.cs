/*
 * Wraps a single int, U_mp, as Thrift field 1, with read, write and text forms. An empty struct is
 * accepted on the wire, and U_mp counts as present only once its setter has run.
 */
namespace multi {

  [System.Serializable()]
  public class serverUserData : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool u_mp;
    }

    private int _u_mp;

    /// <summary>
    /// U_mp defaults to 0, so this flag alone separates an explicit 0 from no value; Write and
    /// ToString test only the flag.
    /// </summary>
    public Isset __isset;

    public serverUserData() {
    }

    public int U_mp {
      get {
        return _u_mp;
      }
      set {
        this.__isset.u_mp = true;
        this._u_mp = value;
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
              // A field 1 that is not I32 is skipped, leaving U_mp and its flag unchanged. A
              // second I32 field 1 overwrites the first.
              if (field.Type == Thrift.Protocol.TType.I32) {
                U_mp = iprot.ReadI32();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("serverUserData");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Setting U_mp = 0 through the setter writes field 1 with value 0, while a new instance
        // writes only the stop marker.
        if (__isset.u_mp) {
          field.Name = "u_mp";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(U_mp);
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("serverUserData(");
      bool __first = true;
      // The result is serverUserData(U_mp: 5) when U_mp is set to 5, and serverUserData() when it
      // is unset.
      if (__isset.u_mp) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_mp: ");
        __sb.Append(U_mp);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
