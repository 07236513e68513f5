/*
 * Carries one optional string field, ID 1, that titleList holds as its nested data. Read keeps the
 * value only when it arrives with the string wire type. Write and ToString emit it only when it is
 * both flagged and non-null. Read never clears the field, so a reused instance keeps its old Type
 * if the stream lacks field 1.
 */
namespace main {

  [System.Serializable()]
  public class titleListDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool type;
    }

    private string _type;

    public Isset __isset;

    public titleListDataInfo() {
    }

    public string Type {
      get {
        return _type;
      }
      // Assigning null still raises the flag. The null checks in Write and ToString then leave the
      // field out, so flag and value must both hold for it to appear.
      set {
        this.__isset.type = true;
        this._type = value;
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
          // The stop marker ends this struct, and control returns to the enclosing reader, which
          // goes on with its own next field.
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.String) {
                Type = iprot.ReadString();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("titleListDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (Type != null && __isset.type) {
          field.Name = "type";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Type);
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
    /// Example: Type = "b" gives titleListDataInfo(Type: b), and an unset or null Type gives
    /// titleListDataInfo().
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("titleListDataInfo(");
      bool __first = true;
      if (Type != null && __isset.type) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Type: ");
        __sb.Append(Type);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
