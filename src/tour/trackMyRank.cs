/*
 * Carries a single 32-bit score under field ID 1 and moves it to and from a Thrift protocol. The
 * setter raises __isset.score, and Write and ToString use that flag to decide whether the field
 * appears at all.
 */
namespace tour {

  [System.Serializable()]
  public class trackMyRank : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool score;
    }

    private int _score;

    public Isset __isset;

    public trackMyRank() {
    }

    public int Score {
      get {
        return _score;
      }
      set {
        this.__isset.score = true;
        this._score = value;
      }
    }

    /// <summary>
    /// A score sent with any type other than I32, such as I64, is skipped and leaves Score as it
    /// was.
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
              if (field.Type == Thrift.Protocol.TType.I32) {
                Score = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Each field is closed before the next ReadFieldBegin, so the framing stays correct.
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("trackMyRank");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // When the flag is false, only the Stop marker is written, so a reader sees an empty
        // struct instead of a zero score.
        if (__isset.score) {
          field.Name = "score";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Score);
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
    /// The result is trackMyRank(Score: 10) when the score is set to 10, and trackMyRank() when it
    /// is not set.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("trackMyRank(");
      bool __first = true;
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
