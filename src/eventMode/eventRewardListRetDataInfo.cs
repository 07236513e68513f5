/*
 * Holds two lists of reward entries, ranked and plain, and carries them through a Thrift protocol
 * as fields 1 and 2. Read builds each list from the count in the list header, constructing one
 * element per slot and letting that element read itself. Write emits a list header of struct type
 * with the current count, then calls each element's Write. Both list properties set their __isset
 * flags when assigned, and Write and ToString include a list only when it is non-null and flagged.
 * Within eventRewardListReturn, this struct is decoded as Data.
 */
namespace eventMode {

  [System.Serializable()]
  public class eventRewardListRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool rank_reward_list;
      public bool reward_list;
    }

    /// <summary>
    /// The element types declare no fields, so a decoded element keeps none of its wire content;
    /// only the number of elements survives.
    /// </summary>
    private System.Collections.Generic.List<eventRankRewardListData> _rank_reward_list;
    private System.Collections.Generic.List<eventRewardListData> _reward_list;

    public Isset __isset;

    public eventRewardListRetDataInfo() {
    }

    public System.Collections.Generic.List<eventRankRewardListData> Rank_reward_list {
      get {
        return _rank_reward_list;
      }
      set {
        this.__isset.rank_reward_list = true;
        this._rank_reward_list = value;
      }
    }

    public System.Collections.Generic.List<eventRewardListData> Reward_list {
      get {
        return _reward_list;
      }
      set {
        this.__isset.reward_list = true;
        this._reward_list = value;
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
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // A fresh list is created each time field 1 appears, so a repeated field
                  // replaces the earlier list rather than extending it.
                  Rank_reward_list = new System.Collections.Generic.List<eventRankRewardListData>();
                  Thrift.Protocol.TList _list2 = iprot.ReadListBegin();
                  // The loop runs exactly the count from the header. A count of 3 reads three
                  // elements, and a count of 0 leaves an empty list that is still flagged as
                  // present.
                  for( int _i1 = 0; _i1 < _list2.Count; ++_i1)
                  {
                    eventRankRewardListData _elem3;
                    _elem3 = new eventRankRewardListData();
                    _elem3.Read(iprot);
                    Rank_reward_list.Add(_elem3);
                  }
                  // Closing the list before the next field keeps the protocol aligned.
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // Same pattern as field 1: a repeated field replaces the list, and one element
                  // is read per header count.
                  Reward_list = new System.Collections.Generic.List<eventRewardListData>();
                  Thrift.Protocol.TList _list5 = iprot.ReadListBegin();
                  for( int _i4 = 0; _i4 < _list5.Count; ++_i4)
                  {
                    eventRewardListData _elem6;
                    _elem6 = new eventRewardListData();
                    _elem6.Read(iprot);
                    Reward_list.Add(_elem6);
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("eventRewardListRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (Rank_reward_list != null && __isset.rank_reward_list) {
          field.Name = "rank_reward_list";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          {
            // The header declares struct elements and the list's current Count. That count must
            // match the number of Write calls that follow, or a reader falls out of step.
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Rank_reward_list.Count));
            foreach (eventRankRewardListData _iter7 in Rank_reward_list)
            {
              _iter7.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // An empty but non-null Reward_list is still written, as a header with count 0.
        if (Reward_list != null && __isset.reward_list) {
          field.Name = "reward_list";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Reward_list.Count));
            foreach (eventRewardListData _iter8 in Reward_list)
            {
              _iter8.Write(oprot);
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("eventRewardListRetDataInfo(");
      bool __first = true;
      if (Rank_reward_list != null && __isset.rank_reward_list) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Rank_reward_list: ");
        // The list object is appended directly, so StringBuilder uses the list's own ToString,
        // which gives the type name rather than the elements.
        __sb.Append(Rank_reward_list);
      }
      if (Reward_list != null && __isset.reward_list) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Reward_list: ");
        __sb.Append(Reward_list);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
