/*
 * Groups the results of one reply: a list of getCountryRankRetDataInfo entries plus three nested
 * result structs, each guarded by a presence flag. Read decodes field 1 as a list by reading its
 * header count, then that many element structs. It decodes fields 2 to 4 by creating each nested
 * object and delegating to its own Read. Write mirrors this in ID order, writing a list header of
 * element type Struct and the list's Count before the elements. getRankMainReturn carries this
 * struct as its field 4.
 */
namespace rank {

  [System.Serializable()]
  public class getRankMainRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool country_rank;
      public bool masters_rank;
      public bool my_country_rank;
      public bool total_country_my_rank;
    }

    /// <summary>
    /// Field 1; null until it is assigned or read.
    /// </summary>
    private System.Collections.Generic.List<getCountryRankRetDataInfo> _country_rank;
    private getMastersRankRet _masters_rank;
    private getCountryMyRankRet _my_country_rank;
    private getTotalCountryRankRet _total_country_my_rank;

    /// <summary>
    /// Public flags. Each is set by assignment through its property, not by changes made inside an
    /// already assigned object or list.
    /// </summary>
    public Isset __isset;

    public getRankMainRetDataInfo() {
    }

    /// <summary>
    /// Adding to or removing from the returned list does not touch __isset; only assigning the
    /// property sets the flag.
    /// </summary>
    public System.Collections.Generic.List<getCountryRankRetDataInfo> Country_rank {
      get {
        return _country_rank;
      }
      set {
        this.__isset.country_rank = true;
        this._country_rank = value;
      }
    }

    public getMastersRankRet Masters_rank {
      get {
        return _masters_rank;
      }
      set {
        this.__isset.masters_rank = true;
        this._masters_rank = value;
      }
    }

    public getCountryMyRankRet My_country_rank {
      get {
        return _my_country_rank;
      }
      set {
        this.__isset.my_country_rank = true;
        this._my_country_rank = value;
      }
    }

    public getTotalCountryRankRet Total_country_my_rank {
      get {
        return _total_country_my_rank;
      }
      set {
        this.__isset.total_country_my_rank = true;
        this._total_country_my_rank = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Depth goes up once here and again inside each element and nested struct read, and finally
      // restores it on any exit.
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
                  // A new list is built on each read, so elements from an earlier read are not
                  // merged in. A count of 0 still leaves a non-empty flag and an empty list.
                  Country_rank = new System.Collections.Generic.List<getCountryRankRetDataInfo>();
                  // The header's Count drives the loop. For example, a count of 3 reads exactly
                  // three element structs before ReadListEnd.
                  Thrift.Protocol.TList _list2 = iprot.ReadListBegin();
                  for( int _i1 = 0; _i1 < _list2.Count; ++_i1)
                  {
                    getCountryRankRetDataInfo _elem3;
                    // Each element gets its own instance and reads itself from the same protocol,
                    // one after another.
                    _elem3 = new getCountryRankRetDataInfo();
                    _elem3.Read(iprot);
                    Country_rank.Add(_elem3);
                  }
                  // Must follow the last element so the protocol leaves list state before
                  // ReadFieldEnd.
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // A new object per read, so a repeated field 2 replaces the earlier value instead
                // of merging into it.
                Masters_rank = new getMastersRankRet();
                Masters_rank.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                My_country_rank = new getCountryMyRankRet();
                My_country_rank.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                Total_country_my_rank = new getTotalCountryRankRet();
                Total_country_my_rank.Read(iprot);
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getRankMainRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // An empty but non-null list is still written, with count 0 and no elements.
        if (Country_rank != null && __isset.country_rank) {
          field.Name = "country_rank";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          {
            // The count in this header must match the number of elements written next, so the list
            // must not change while Write runs.
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Country_rank.Count));
            foreach (getCountryRankRetDataInfo _iter4 in Country_rank)
            {
              _iter4.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // Fields 2 to 4 follow the same rule: written only when the flag is set and the value is
        // non-null, each by its own Write.
        if (Masters_rank != null && __isset.masters_rank) {
          field.Name = "masters_rank";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          Masters_rank.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (My_country_rank != null && __isset.my_country_rank) {
          field.Name = "my_country_rank";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          My_country_rank.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (Total_country_my_rank != null && __isset.total_country_my_rank) {
          field.Name = "total_country_my_rank";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          Total_country_my_rank.Write(oprot);
          oprot.WriteFieldEnd();
        }
        // Stop closes the struct for the reader's loop.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      // Nested structs print through their own ToString, so the text follows the tree of set
      // fields.
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getRankMainRetDataInfo(");
      bool __first = true;
      if (Country_rank != null && __isset.country_rank) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Country_rank: ");
        __sb.Append(Country_rank);
      }
      if (Masters_rank != null && __isset.masters_rank) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Masters_rank: ");
        __sb.Append(Masters_rank== null ? "<null>" : Masters_rank.ToString());
      }
      if (My_country_rank != null && __isset.my_country_rank) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("My_country_rank: ");
        __sb.Append(My_country_rank== null ? "<null>" : My_country_rank.ToString());
      }
      if (Total_country_my_rank != null && __isset.total_country_my_rank) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Total_country_my_rank: ");
        __sb.Append(Total_country_my_rank== null ? "<null>" : Total_country_my_rank.ToString());
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
