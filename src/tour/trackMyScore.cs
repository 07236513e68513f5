/*
 * Carries a 16-bit medal value and a 64-bit score under IDs 1 and 2, and moves them to and from a
 * Thrift protocol. Setters raise the matching __isset flag, and Read assigns through the setters.
 * Write and ToString include only flagged fields, in ID order.
 */
namespace tour {

  [System.Serializable()]
  public class trackMyScore : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool medal;
      public bool score;
    }

    /// <summary>
    /// This is a single short, whereas tourMyRank holds a list of shorts in its medal field.
    /// </summary>
    private short _medal;
    private long _score;

    public Isset __isset;

    public trackMyScore() {
    }

    public short Medal {
      get {
        return _medal;
      }
      set {
        this.__isset.medal = true;
        this._medal = value;
      }
    }

    public long Score {
      get {
        return _score;
      }
      set {
        this.__isset.score = true;
        this._score = value;
      }
    }

    /// <summary>
    /// Existing values are not cleared first, so reading into a reused instance keeps any fields
    /// the input does not carry.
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
          switch (field.ID)
          {
            case 1:
              // Medal must arrive as I16. The same value sent as I32 is skipped, not narrowed.
              if (field.Type == Thrift.Protocol.TType.I16) {
                Medal = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              // Score is accepted only as I64, so a 32-bit score under ID 2 is skipped.
              if (field.Type == Thrift.Protocol.TType.I64) {
                Score = iprot.ReadI64();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("trackMyScore");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // There is no null check because both fields are value types. An assigned 0 is written,
        // and an unassigned field is left out.
        if (__isset.medal) {
          field.Name = "medal";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Medal);
          oprot.WriteFieldEnd();
        }
        if (__isset.score) {
          field.Name = "score";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Score);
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
    /// With Medal = 2 and Score = 9000 set, the result is trackMyScore(Medal: 2, Score: 9000). With
    /// neither set, it is trackMyScore().
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("trackMyScore(");
      bool __first = true;
      if (__isset.medal) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Medal: ");
        __sb.Append(Medal);
      }
      if (__isset.score) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Score: ");
        __sb.Append(Score);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
