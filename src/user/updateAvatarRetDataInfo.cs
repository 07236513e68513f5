/*
 * Holds the single optional avatar value returned after an avatar update, as a 32-bit integer, and
 * reads and writes it as Thrift field 1. The setter flags presence in __isset. Write and ToString
 * emit the value only when that flag is set, so an unassigned default of 0 is left out.
 */
namespace user {

  [System.Serializable()]
  public class updateAvatarRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool u_avatar;
    }

    private int _u_avatar;

    public Isset __isset;

    public updateAvatarRetDataInfo() {
    }

    public int U_avatar {
      get {
        return _u_avatar;
      }
      set {
        this.__isset.u_avatar = true;
        this._u_avatar = value;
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
              // Field 1 must arrive as I32 here, unlike the request payload's I16 u_avatar. An I16
              // header is skipped, and U_avatar stays unset.
              if (field.Type == Thrift.Protocol.TType.I32) {
                U_avatar = iprot.ReadI32();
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
        // The depth count is restored even if a read fails partway through.
        iprot.DecrementRecursionDepth();
      }
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("updateAvatarRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.u_avatar) {
          field.Name = "u_avatar";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(U_avatar);
          oprot.WriteFieldEnd();
        }
        // Without the stop marker, the reader could not tell where this one-field struct ends.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("updateAvatarRetDataInfo(");
      bool __first = true;
      // When the flag is set to 5, the result is updateAvatarRetDataInfo(U_avatar: 5). When it is
      // unset, the result is updateAvatarRetDataInfo().
      if (__isset.u_avatar) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_avatar: ");
        __sb.Append(U_avatar);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
