/*
 * Holds a list of integers, an integer-keyed map of userScore structs and one userData struct, and
 * moves them to and from a Thrift protocol. Each property setter raises a matching flag in
 * __isset, and Write and ToString emit a member only when its flag is set and its value is
 * non-null. Read matches incoming fields by ID and fills members through the setters, so their
 * flags rise. It skips unknown IDs and unexpected wire types.
 */
namespace user {

  [System.Serializable()]
  public class userLoginRetDataInfo : Thrift.Protocol.TBase
  {
    /// <summary>
    /// One flag per member, set true by its setter and never cleared by this class. Setting a
    /// property to null keeps its flag true, yet Write still omits the null.
    /// </summary>
    [System.Serializable()]
    public struct Isset {
      public bool bookmark;
      public bool score;
      public bool user;
    }

    private System.Collections.Generic.List<int> _bookmark;
    private System.Collections.Generic.Dictionary<int, userScore> _score;
    private userData _user;

    public Isset __isset;

    public userLoginRetDataInfo() {
    }

    public System.Collections.Generic.List<int> Bookmark {
      get {
        return _bookmark;
      }
      set {
        this.__isset.bookmark = true;
        this._bookmark = value;
      }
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

    /// <summary>
    /// Members whose fields are absent from the stream keep their earlier value and flag.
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
              // A known ID with a different wire type is skipped, leaving the member unchanged.
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // A fresh list replaces any earlier one, and duplicate integers inside it are
                  // all kept.
                  Bookmark = new System.Collections.Generic.List<int>();
                  Thrift.Protocol.TList _list2 = iprot.ReadListBegin();
                  for( int _i1 = 0; _i1 < _list2.Count; ++_i1)
                  {
                    int _elem3;
                    _elem3 = iprot.ReadI32();
                    Bookmark.Add(_elem3);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.Map) {
                {
                  Score = new System.Collections.Generic.Dictionary<int, userScore>();
                  Thrift.Protocol.TMap _map5 = iprot.ReadMapBegin();
                  for( int _i4 = 0; _i4 < _map5.Count; ++_i4)
                  {
                    int _key6;
                    userScore _val7;
                    _key6 = iprot.ReadI32();
                    _val7 = new userScore();
                    _val7.Read(iprot);
                    // The indexer overwrites on a repeated key: two entries keyed 3 leave one
                    // entry holding the second userScore.
                    Score[_key6] = _val7;
                  }
                  iprot.ReadMapEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                User = new userData();
                User.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Unknown IDs are skipped whole, so streams with extra fields still parse.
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
        // Runs even when reading throws, so the depth counter returns to its value on entry.
        iprot.DecrementRecursionDepth();
      }
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("userLoginRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (Bookmark != null && __isset.bookmark) {
          field.Name = "bookmark";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          {
            // The count written first must equal the number of WriteI32 calls, since a reader
            // loops that many times.
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.I32, Bookmark.Count));
            foreach (int _iter8 in Bookmark)
            {
              oprot.WriteI32(_iter8);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (Score != null && __isset.score) {
          field.Name = "score";
          field.Type = Thrift.Protocol.TType.Map;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          {
            // Every map value must be non-null, since Write is called on each.
            oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Score.Count));
            foreach (int _iter9 in Score.Keys)
            {
              oprot.WriteI32(_iter9);
              Score[_iter9].Write(oprot);
            }
            oprot.WriteMapEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (User != null && __isset.user) {
          field.Name = "user";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          User.Write(oprot);
          oprot.WriteFieldEnd();
        }
        // Read's field loop ends only at this Stop marker.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Commas go only between printed members. With only Score set, the result is
    /// userLoginRetDataInfo(Score: ...).
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("userLoginRetDataInfo(");
      bool __first = true;
      if (Bookmark != null && __isset.bookmark) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Bookmark: ");
        // Append on a List uses its ToString, which in .NET gives the type name, not the elements.
        __sb.Append(Bookmark);
      }
      if (Score != null && __isset.score) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Score: ");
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
