/*
 * Carries the result of a join: a string U_id with field ID 1 and an int U_seq with field ID 2. It
 * encodes and decodes them on a Thrift protocol. Setters raise __isset flags that Write and
 * ToString consult, and Read stores values only through those setters.
 */
namespace user {

  [System.Serializable()]
  public class userJoinRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      /// <summary>
      /// Flags start false. Each becomes true only through the matching setter, including when Read
      /// assigns a decoded value.
      /// </summary>
      public bool u_id;
      public bool u_seq;
    }

    private string _u_id;
    private int _u_seq;

    public Isset __isset;

    public userJoinRetDataInfo() {
    }

    public string U_id {
      get {
        return _u_id;
      }
      set {
        this.__isset.u_id = true;
        this._u_id = value;
      }
    }

    public int U_seq {
      get {
        return _u_seq;
      }
      // Setting U_seq to 0 still marks it set, so 0 is then written and printed rather than
      // omitted.
      set {
        this.__isset.u_seq = true;
        this._u_seq = value;
      }
    }

    /// <summary>
    /// Decodes into this instance without clearing it first. If the input lacks field 2, an earlier
    /// U_seq and its flag survive.
    /// </summary>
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
          // ID 1 is accepted only as String and ID 2 only as I32. Any other type, or any other ID,
          // is skipped.
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.String) {
                U_id = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                U_seq = iprot.ReadI32();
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

    /// <summary>
    /// For U_id = "a" and U_seq = 3, writes field 1, then field 2, then Stop. With only U_seq
    /// assigned, writes field 2 and Stop.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("userJoinRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (U_id != null && __isset.u_id) {
          field.Name = "u_id";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(U_id);
          oprot.WriteFieldEnd();
        }
        // An int has no null state, so the flag alone decides whether field 2 is written.
        if (__isset.u_seq) {
          field.Name = "u_seq";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(U_seq);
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
    /// With U_id = "a" and U_seq = 3, returns userJoinRetDataInfo(U_id: a, U_seq: 3).
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("userJoinRetDataInfo(");
      bool __first = true;
      if (U_id != null && __isset.u_id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_id: ");
        __sb.Append(U_id);
      }
      if (__isset.u_seq) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_seq: ");
        __sb.Append(U_seq);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
