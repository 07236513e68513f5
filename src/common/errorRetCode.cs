/*
 * Holds an error result made of an integer code and an optional message, and moves it to and from
 * a Thrift protocol stream. Each property setter raises its flag in __isset, and Read assigns
 * through those setters, so after a read the flags record which fields arrived. Write and ToString
 * check the same flags and emit only fields that were set, so fields that were absent stay absent
 * through a round trip.
 */
namespace common {

  [System.Serializable()]
  public class errorRetCode : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool code;
      public bool errmsg;
    }

    private int _code;
    private string _errmsg;

    /// <summary>
    /// Per-field presence flags. They start false and only the property setters turn them on, so a
    /// value stored straight into _code or _errmsg is left out by Write.
    /// </summary>
    public Isset __isset;

    public errorRetCode() {
    }

    public int Code {
      get {
        return _code;
      }
      set {
        this.__isset.code = true;
        this._code = value;
      }
    }

    public string Errmsg {
      get {
        return _errmsg;
      }
      set {
        this.__isset.errmsg = true;
        this._errmsg = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Recursion depth is raised before reading and lowered in the finally block, so a failing
      // read still leaves the protocol's depth count balanced.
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
          // Fields are matched by numeric ID, not by name. An unknown ID, or a known ID with an
          // unexpected wire type, is skipped so that the rest of the struct still parses.
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Code = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String) {
                Errmsg = iprot.ReadString();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("errorRetCode");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // A code of 0 is still written when it was assigned, because the test is the flag, not the
        // value.
        if (__isset.code) {
          field.Name = "code";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Code);
          oprot.WriteFieldEnd();
        }
        // Setting Errmsg to null raises its flag, yet the null check keeps the field off the wire.
        if (Errmsg != null && __isset.errmsg) {
          field.Name = "errmsg";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Errmsg);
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("errorRetCode(");
      bool __first = true;
      // With only Code set to 5 this yields "errorRetCode(Code: 5)"; with a message "x" as well,
      // it yields "errorRetCode(Code: 5, Errmsg: x)".
      if (__isset.code) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Code: ");
        __sb.Append(Code);
      }
      if (Errmsg != null && __isset.errmsg) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Errmsg: ");
        __sb.Append(Errmsg);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
