/*
 * Carries a rank record made of one grade string and three 32-bit integers, and serializes it over
 * a Thrift protocol. Setters mark each field present in __isset, and Read assigns values through
 * those setters. Write and ToString consult the flags, so presence survives a round trip and
 * unassigned integers stay off the wire.
 */
namespace rank {

  [System.Serializable()]
  public class getTotalMusicMyRank : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      /// <summary>
      /// Flags start false. Any flag can be cleared directly to omit its field without changing the
      /// stored value.
      /// </summary>
      public bool grade;
      public bool lowrank;
      public bool rank;
      public bool score;
    }

    private string _grade;
    private int _lowrank;
    private int _rank;
    private int _score;

    public Isset __isset;

    public getTotalMusicMyRank() {
    }

    public string Grade {
      get {
        return _grade;
      }
      // A null Grade still sets the flag. Write and ToString also require a non-null value, so a
      // null Grade is left out of both.
      set {
        this.__isset.grade = true;
        this._grade = value;
      }
    }

    public int Lowrank {
      get {
        return _lowrank;
      }
      set {
        this.__isset.lowrank = true;
        this._lowrank = value;
      }
    }

    public int Rank {
      get {
        return _rank;
      }
      set {
        this.__isset.rank = true;
        this._rank = value;
      }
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
    /// Loops over field headers until Stop and dispatches on IDs 1 to 4. Mismatched types and
    /// unknown IDs are consumed and ignored. Fields already set on this instance stay set if the
    /// stream does not carry them.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Balanced by the decrement in finally, so a failed read does not leave the protocol's depth
      // raised.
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
                Grade = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Lowrank = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Rank = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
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
    /// Fields go out in ID order and only when flagged. Example: with only Rank = 0 assigned, the
    /// output is one I32 field with ID 3 and value 0, then stop. With nothing assigned, only the
    /// stop marker is written.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getTotalMusicMyRank");
        oprot.WriteStructBegin(struc);
        // One TField is reused across blocks, so every block sets Name, Type and ID before
        // writing.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (Grade != null && __isset.grade) {
          field.Name = "grade";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Grade);
          oprot.WriteFieldEnd();
        }
        if (__isset.lowrank) {
          field.Name = "lowrank";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Lowrank);
          oprot.WriteFieldEnd();
        }
        if (__isset.rank) {
          field.Name = "rank";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Rank);
          oprot.WriteFieldEnd();
        }
        if (__isset.score) {
          field.Name = "score";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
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
    /// Prints only the flagged fields, in Write's order. Example: Grade = "A" and Score = 900
    /// assigned give getTotalMusicMyRank(Grade: A, Score: 900).
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getTotalMusicMyRank(");
      bool __first = true;
      if (Grade != null && __isset.grade) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Grade: ");
        __sb.Append(Grade);
      }
      if (__isset.lowrank) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Lowrank: ");
        __sb.Append(Lowrank);
      }
      if (__isset.rank) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Rank: ");
        __sb.Append(Rank);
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
