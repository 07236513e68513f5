/*
 * Holds an optional tourRankMine struct and an optional list of getTourRankData entries and moves
 * both through a Thrift protocol. Nested values are not encoded here; each one is handed to its
 * own Read or Write, which shares the protocol's recursion depth counter. Presence follows the
 * __isset flags that the setters raise.
 */
namespace tour {

  [System.Serializable()]
  public class getTourRankRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool my_rank;
      public bool rank;
    }

    /// <summary>
    /// Both are references, so Write sends one only when it is both flagged and non-null.
    /// </summary>
    private tourRankMine _my_rank;
    private System.Collections.Generic.List<getTourRankData> _rank;

    public Isset __isset;

    public getTourRankRetDataInfo() {
    }

    public tourRankMine My_rank {
      get {
        return _my_rank;
      }
      set {
        this.__isset.my_rank = true;
        this._my_rank = value;
      }
    }

    public System.Collections.Generic.List<getTourRankData> Rank {
      get {
        return _rank;
      }
      set {
        this.__isset.rank = true;
        this._rank = value;
      }
    }

    /// <summary>
    /// Fields absent from the stream keep their earlier values, and a thrown error partway through
    /// leaves them partly filled.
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
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // A new tourRankMine is created before reading, so any object previously held in
                // My_rank is replaced, not updated.
                My_rank = new tourRankMine();
                My_rank.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // The list is replaced, not appended to, so a repeated field 2 in the stream
                  // keeps only its last occurrence.
                  Rank = new System.Collections.Generic.List<getTourRankData>();
                  Thrift.Protocol.TList _list2 = iprot.ReadListBegin();
                  // The element count comes from the list header. A count of 0 yields an empty,
                  // flagged list that Write will send as an empty list.
                  for( int _i1 = 0; _i1 < _list2.Count; ++_i1)
                  {
                    getTourRankData _elem3;
                    _elem3 = new getTourRankData();
                    _elem3.Read(iprot);
                    Rank.Add(_elem3);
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getTourRankRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Example: Rank set to an empty list and My_rank never set writes only field 2 with a
        // zero-length list.
        if (My_rank != null && __isset.my_rank) {
          field.Name = "my_rank";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          My_rank.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (Rank != null && __isset.rank) {
          field.Name = "rank";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          {
            // The list header carries the element type and Rank.Count, and Read uses that count to
            // know how many entries follow.
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Rank.Count));
            foreach (getTourRankData _iter4 in Rank)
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

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getTourRankRetDataInfo(");
      bool __first = true;
      if (My_rank != null && __isset.my_rank) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("My_rank: ");
        __sb.Append(My_rank== null ? "<null>" : My_rank.ToString());
      }
      if (Rank != null && __isset.rank) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Rank: ");
        // The list is appended through its own ToString, so entries are not printed one by one.
        __sb.Append(Rank);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
