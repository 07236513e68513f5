/*
 * Holds one nickname string and serializes it as field 1 of a Thrift struct. Setting Nickname
 * raises __isset.nickname, and Read assigns the value through that setter. Write and ToString
 * include it only when it is flagged and non-null, so an empty instance writes just the stop
 * marker and prints as "updateNickNameRetDataInfo()".
 */
namespace user {

  [System.Serializable()]
  public class updateNickNameRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool nickname;
    }

    private string _nickname;

    public Isset __isset;

    public updateNickNameRetDataInfo() {
    }

    public string Nickname {
      get {
        return _nickname;
      }
      set {
        this.__isset.nickname = true;
        this._nickname = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        // Loops until the Stop field. Any ID other than 1, or a field 1 that is not a string, is
        // skipped, and if field 1 appears twice the later value wins.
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
                Nickname = iprot.ReadString();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("updateNickNameRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (Nickname != null && __isset.nickname) {
          field.Name = "nickname";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Nickname);
          oprot.WriteFieldEnd();
        }
        // The stop marker is written even when no field was, because the reading side's loop only
        // ends when it meets this marker.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("updateNickNameRetDataInfo(");
      bool __first = true;
      if (Nickname != null && __isset.nickname) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Nickname: ");
        __sb.Append(Nickname);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
