/*
 * Groups two int limits, one nested getMastersRankRet and a list of getTotalMastersRankRet items
 * for transfer over a Thrift protocol. Setters raise flags in __isset. Read fills the fields and
 * hands the nested struct and each list item to their own Read methods; Write mirrors this,
 * calling each nested Write at the same position. For the two reference fields, Write and ToString
 * also require a non-null value, so a raised flag alone is not enough. Fields go out in ID order:
 * End_limit, My_rank, Rank_list, Start_limit.
 */
namespace rank {

  [System.Serializable()]
  public class getMastersRankRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool end_limit;
      public bool my_rank;
      public bool rank_list;
      public bool start_limit;
    }

    private int _end_limit;
    /// <summary>
    /// Both reference fields may be null. Assigning null through the property still raises its
    /// flag, but Write then leaves the field out.
    /// </summary>
    private getMastersRankRet _my_rank;
    private System.Collections.Generic.List<getTotalMastersRankRet> _rank_list;
    private int _start_limit;

    public Isset __isset;

    public getMastersRankRetDataInfo() {
    }

    public int End_limit {
      get {
        return _end_limit;
      }
      set {
        this.__isset.end_limit = true;
        this._end_limit = value;
      }
    }

    public getMastersRankRet My_rank {
      get {
        return _my_rank;
      }
      set {
        this.__isset.my_rank = true;
        this._my_rank = value;
      }
    }

    /// <summary>
    /// The getter returns the list itself, so items added to it after assignment change what Write
    /// sends without touching the flag.
    /// </summary>
    public System.Collections.Generic.List<getTotalMastersRankRet> Rank_list {
      get {
        return _rank_list;
      }
      set {
        this.__isset.rank_list = true;
        this._rank_list = value;
      }
    }

    public int Start_limit {
      get {
        return _start_limit;
      }
      set {
        this.__isset.start_limit = true;
        this._start_limit = value;
      }
    }

    /// <summary>
    /// Reads fields until the stop marker, skipping unknown IDs and any known ID that arrives with
    /// an unexpected type. The depth count is restored in the finally block whether or not reading
    /// throws.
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
                End_limit = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // A fresh getMastersRankRet is assigned before reading into it, so a repeated
                // field 2 replaces the earlier object instead of merging into it.
                My_rank = new getMastersRankRet();
                My_rank.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // Each occurrence of field 3 builds a new list, so a second occurrence discards
                  // the first. The loop then reads exactly the element count given in the list
                  // header; for example, a header count of 3 yields three Read calls. ReadListEnd
                  // then closes the list.
                  Rank_list = new System.Collections.Generic.List<getTotalMastersRankRet>();
                  Thrift.Protocol.TList _list2 = iprot.ReadListBegin();
                  for( int _i1 = 0; _i1 < _list2.Count; ++_i1)
                  {
                    getTotalMastersRankRet _elem3;
                    _elem3 = new getTotalMastersRankRet();
                    _elem3.Read(iprot);
                    Rank_list.Add(_elem3);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Start_limit = iprot.ReadI32();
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
    /// Writes the header, then each present field in ID order, then the stop marker. The two
    /// integer fields need only their flag.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getMastersRankRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.end_limit) {
          field.Name = "end_limit";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(End_limit);
          oprot.WriteFieldEnd();
        }
        if (My_rank != null && __isset.my_rank) {
          field.Name = "my_rank";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          My_rank.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (Rank_list != null && __isset.rank_list) {
          field.Name = "rank_list";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          {
            // The list header records the element type as Struct along with the current count,
            // which the reading side uses as its loop bound. The list must therefore stay
            // unchanged until the loop below finishes.
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Rank_list.Count));
            foreach (getTotalMastersRankRet _iter4 in Rank_list)
            {
              _iter4.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (__isset.start_limit) {
          field.Name = "start_limit";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Start_limit);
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
    /// Lists the same fields that Write would send, separated by ", " after the first. The nested
    /// struct is shown through its own ToString.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getMastersRankRetDataInfo(");
      bool __first = true;
      if (__isset.end_limit) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("End_limit: ");
        __sb.Append(End_limit);
      }
      if (My_rank != null && __isset.my_rank) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("My_rank: ");
        __sb.Append(My_rank== null ? "<null>" : My_rank.ToString());
      }
      if (Rank_list != null && __isset.rank_list) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Rank_list: ");
        __sb.Append(Rank_list);
      }
      if (__isset.start_limit) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Start_limit: ");
        __sb.Append(Start_limit);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
