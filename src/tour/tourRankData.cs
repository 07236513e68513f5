/*
 * Wraps one tourMyRank and a list of trackTopRank objects, and moves them to and from a Thrift
 * protocol. Read creates each nested object and passes the protocol to that object's own Read.
 * Write passes the protocol to each object's Write, so every nesting level adds its own step to
 * the protocol's depth count. Setters raise the __isset flags, and only fields that are both
 * flagged and non-null are written or printed.
 */
namespace tour {

  [System.Serializable()]
  public class tourRankData : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool my_rank;
      public bool top_rank;
    }

    private tourMyRank _my_rank;
    private System.Collections.Generic.List<trackTopRank> _top_rank;

    public Isset __isset;

    public tourRankData() {
    }

    public tourMyRank My_rank {
      get {
        return _my_rank;
      }
      set {
        this.__isset.my_rank = true;
        this._my_rank = value;
      }
    }

    public System.Collections.Generic.List<trackTopRank> Top_rank {
      get {
        return _top_rank;
      }
      set {
        this.__isset.top_rank = true;
        this._top_rank = value;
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
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // The new object is stored before its Read runs, so if that Read throws, My_rank
                // is left holding a partly filled instance.
                My_rank = new tourMyRank();
                My_rank.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // The list is attached to Top_rank before it is filled, so a failure partway
                  // through leaves only the elements read so far.
                  Top_rank = new System.Collections.Generic.List<trackTopRank>();
                  Thrift.Protocol.TList _list2 = iprot.ReadListBegin();
                  // The loop runs Count times, taken from the list header. An empty list produces
                  // an empty, non-null Top_rank, which Write still sends.
                  for( int _i1 = 0; _i1 < _list2.Count; ++_i1)
                  {
                    trackTopRank _elem3;
                    _elem3 = new trackTopRank();
                    _elem3.Read(iprot);
                    Top_rank.Add(_elem3);
                  }
                  iprot.ReadListEnd();
                }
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("tourRankData");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Both tests are needed because the flag alone is true after null is assigned, and calling
        // Write on a null My_rank would throw.
        if (My_rank != null && __isset.my_rank) {
          field.Name = "my_rank";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          My_rank.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (Top_rank != null && __isset.top_rank) {
          field.Name = "top_rank";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          {
            // The header count comes from Top_rank.Count before the loop runs, so the list must
            // not change while Write is running.
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Top_rank.Count));
            foreach (trackTopRank _iter4 in Top_rank)
            {
              _iter4.Write(oprot);
            }
            oprot.WriteListEnd();
          }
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
    /// The nested text comes from tourMyRank.ToString, for example tourRankData(My_rank:
    /// tourMyRank(Rank: 3)).
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("tourRankData(");
      bool __first = true;
      if (My_rank != null && __isset.my_rank) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("My_rank: ");
        __sb.Append(My_rank== null ? "<null>" : My_rank.ToString());
      }
      if (Top_rank != null && __isset.top_rank) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Top_rank: ");
        __sb.Append(Top_rank);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
