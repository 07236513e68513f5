/*
 * Carries a single integer code in a Thrift struct, reading and writing it as field 1 and tracking
 * through __isset whether it was ever assigned. Read sets the code through its property, so a
 * decoded struct marks the field as present. Write and ToString emit the field only when it is
 * marked.
 */
namespace common {

  [System.Serializable()]
  public class maintenanceData : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool code;
    }

    private int _code;

    public Isset __isset;

    public maintenanceData() {
    }

    public int Code {
      get {
        return _code;
      }
      set {
        // Raising the flag here is what makes Write include the field, so a zero assigned through
        // this setter is still sent.
        this.__isset.code = true;
        this._code = value;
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
          // Only ID 1 with an I32 type is kept. Every other field, including ID 1 with another
          // type, is skipped so parsing continues past it.
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Code = iprot.ReadI32();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("maintenanceData");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.code) {
          field.Name = "code";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Code);
          oprot.WriteFieldEnd();
        }
        // The stop marker closes the field list even when Code is unset, which gives an empty
        // struct on the wire.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("maintenanceData(");
      bool __first = true;
      // An unset code gives "maintenanceData()"; a code of 3 gives "maintenanceData(Code: 3)".
      if (__isset.code) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Code: ");
        __sb.Append(Code);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
