/*
 * Carries four optional 32-bit integers on Thrift fields 1 to 4 and converts them to and from a
 * protocol. Each setter marks its flag in __isset. That flag alone decides whether Write and
 * ToString include the member, since an int can't be null. Read sets a member only when its ID
 * arrives with type I32. An absent field stays at 0 with its flag false, and Write then leaves it
 * out instead of sending 0.
 */
namespace user {

  [System.Serializable()]
  public class buyItemRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool u_cp;
      public bool u_credit;
      public bool u_gold;
      public bool u_mp;
    }

    /// <summary>
    /// Backing fields default to 0, so a real 0 and an unset value differ only in __isset.
    /// </summary>
    private int _u_cp;
    private int _u_credit;
    private int _u_gold;
    private int _u_mp;

    public Isset __isset;

    public buyItemRetDataInfo() {
    }

    public int U_cp {
      get {
        return _u_cp;
      }
      set {
        this.__isset.u_cp = true;
        this._u_cp = value;
      }
    }

    public int U_credit {
      get {
        return _u_credit;
      }
      set {
        this.__isset.u_credit = true;
        this._u_credit = value;
      }
    }

    public int U_gold {
      get {
        return _u_gold;
      }
      set {
        this.__isset.u_gold = true;
        this._u_gold = value;
      }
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
      // The protocol's depth counter goes up here and back down in finally, keeping it balanced on
      // failure.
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
          // Fields may arrive in any order; the switch on ID places each one regardless of its
          // position in the stream.
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                U_cp = iprot.ReadI32();
              } else { 
                // A known ID with a non-I32 type is skipped, and the member keeps its previous
                // value and flag.
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                U_credit = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                U_gold = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                U_mp = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Unknown IDs are skipped so newer senders with extra fields can still be read.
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("buyItemRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Example: a fresh object with only U_gold = 0 writes field 3 holding 0 and no other
        // fields.
        if (__isset.u_cp) {
          field.Name = "u_cp";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(U_cp);
          oprot.WriteFieldEnd();
        }
        if (__isset.u_credit) {
          field.Name = "u_credit";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(U_credit);
          oprot.WriteFieldEnd();
        }
        if (__isset.u_gold) {
          field.Name = "u_gold";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(U_gold);
          oprot.WriteFieldEnd();
        }
        if (__isset.u_mp) {
          field.Name = "u_mp";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(U_mp);
          oprot.WriteFieldEnd();
        }
        // Stop closes the field list so Read's loop knows where the struct ends.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("buyItemRetDataInfo(");
      // For the same object, the result is "buyItemRetDataInfo(U_gold: 0)"; with nothing set, it
      // is "buyItemRetDataInfo()".
      bool __first = true;
      if (__isset.u_cp) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_cp: ");
        __sb.Append(U_cp);
      }
      if (__isset.u_credit) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_credit: ");
        __sb.Append(U_credit);
      }
      if (__isset.u_gold) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_gold: ");
        __sb.Append(U_gold);
      }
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
