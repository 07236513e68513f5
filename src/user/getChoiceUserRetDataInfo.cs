/*
 * Holds a map from int keys to userScore values plus one userData, and converts the pair to and
 * from a Thrift struct with field IDs 1 and 2. Each property setter marks its field present in
 * __isset. Write emits only fields that are both marked and non-null. Read restores fields through
 * the same setters, so a round trip keeps track of which fields were present. The nested userScore
 * and userData values read and write themselves on the same protocol.
 */
namespace user {

  [System.Serializable()]
  public class getChoiceUserRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool score;
      public bool user;
    }

    private System.Collections.Generic.Dictionary<int, userScore> _score;
    private userData _user;

    /// <summary>
    /// These are public presence flags. Setting a property turns its flag on, but callers can also
    /// change the flags directly, and Write and ToString follow whatever the flags say.
    /// </summary>
    public Isset __isset;

    public getChoiceUserRetDataInfo() {
    }

    public System.Collections.Generic.Dictionary<int, userScore> Score {
      get {
        return _score;
      }
      set {
        this.__isset.score = true;
        this._score = value;
      }
    }

    public userData User {
      get {
        return _user;
      }
      set {
        this.__isset.user = true;
        this._user = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // The depth count is raised for this struct and lowered again in the finally block, so an
      // exception partway through still leaves the protocol's count balanced for enclosing reads.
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
          // Fields are dispatched by ID. An unknown ID, or a known ID arriving with a different
          // wire type, is skipped. Fields absent from the input keep whatever value and flag the
          // object already had.
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.Map) {
                {
                  // A fresh dictionary replaces any earlier one. Entries go in through the
                  // indexer, so a repeated key keeps its last value: keys 7, 7, 9 yield two
                  // entries. A count of zero leaves an empty dictionary with the flag still set.
                  Score = new System.Collections.Generic.Dictionary<int, userScore>();
                  Thrift.Protocol.TMap _map2 = iprot.ReadMapBegin();
                  for( int _i1 = 0; _i1 < _map2.Count; ++_i1)
                  {
                    int _key3;
                    userScore _val4;
                    _key3 = iprot.ReadI32();
                    _val4 = new userScore();
                    _val4.Read(iprot);
                    Score[_key3] = _val4;
                  }
                  iprot.ReadMapEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                User = new userData();
                User.Read(iprot);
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getChoiceUserRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (Score != null && __isset.score) {
          field.Name = "score";
          field.Type = Thrift.Protocol.TType.Map;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          {
            // The header count comes from Score.Count and must equal the number of pairs written
            // after it. Each value must be non-null, because Write is called on it.
            oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Score.Count));
            foreach (int _iter5 in Score.Keys)
            {
              oprot.WriteI32(_iter5);
              Score[_iter5].Write(oprot);
            }
            oprot.WriteMapEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (User != null && __isset.user) {
          field.Name = "user";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          User.Write(oprot);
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getChoiceUserRetDataInfo(");
      bool __first = true;
      if (Score != null && __isset.score) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Score: ");
        // Append(object) uses the dictionary's own ToString, which gives its type name rather than
        // its entries.
        __sb.Append(Score);
      }
      if (User != null && __isset.user) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("User: ");
        __sb.Append(User== null ? "<null>" : User.ToString());
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
