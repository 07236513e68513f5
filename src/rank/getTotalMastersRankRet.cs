namespace rank {

  [System.Serializable()]
  public class getTotalMastersRankRet : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool u_country;
    }

    private string _u_country;

    public Isset __isset;

    public getTotalMastersRankRet() {
    }

    public string U_country {
      get {
        return _u_country;
      }
      set {
        this.__isset.u_country = true;
        this._u_country = value;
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
              if (field.Type == Thrift.Protocol.TType.String) {
                U_country = iprot.ReadString();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getTotalMastersRankRet");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (U_country != null && __isset.u_country) {
          field.Name = "u_country";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(U_country);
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getTotalMastersRankRet(");
      bool __first = true;
      if (U_country != null && __isset.u_country) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_country: ");
        __sb.Append(U_country);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
