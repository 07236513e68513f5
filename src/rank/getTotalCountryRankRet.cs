/*
 * Holds four optional 32-bit counts (rank, bronze, gold, silver) and moves them to and from a
 * Thrift protocol stream while tracking which of them have been assigned. Each property setter
 * turns on the matching flag in __isset. Read assigns through those same setters, so decoded
 * fields end up flagged as well. Write and ToString include only flagged fields. Read and Write
 * each raise the protocol's recursion depth on entry and lower it in a finally block, which keeps
 * the count balanced when this struct is nested as My_rank inside getTotalCountryRankRetDataInfo.
 */
namespace rank {

  [System.Serializable()]
  public class getTotalCountryRankRet : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      /// <summary>
      /// A new instance starts with every flag false because bool struct fields default to false;
      /// only a property setter turns a flag on, and nothing in this class turns one off again.
      /// </summary>
      public bool rank;
      public bool bronze;
      public bool gold;
      public bool silver;
    }

    /// <summary>
    /// These default to 0, so a getter cannot tell an unset count from a real zero; check the
    /// matching __isset flag instead.
    /// </summary>
    private int _rank;
    private int _bronze;
    private int _gold;
    private int _silver;

    public Isset __isset;

    public getTotalCountryRankRet() {
    }

    public int Rank {
      get {
        return _rank;
      }
      set {
        // Setting the flag is what makes Write and ToString include this field, even when the
        // assigned value is 0.
        this.__isset.rank = true;
        this._rank = value;
      }
    }

    public int Bronze {
      get {
        return _bronze;
      }
      set {
        this.__isset.bronze = true;
        this._bronze = value;
      }
    }

    public int Gold {
      get {
        return _gold;
      }
      set {
        this.__isset.gold = true;
        this._gold = value;
      }
    }

    public int Silver {
      get {
        return _silver;
      }
      set {
        this.__isset.silver = true;
        this._silver = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Fields are taken in whatever order the stream holds them until a Stop marker. A known ID
      // is accepted only with type I32, and a wrong type or unknown ID is skipped, leaving its
      // flag as it was. Flags are never cleared first, so reading into a reused instance keeps the
      // old values of fields that are missing from the input.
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
                Rank = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Bronze = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Gold = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Silver = iprot.ReadI32();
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
        // This runs even when reading throws, so the caller's protocol depth stays correct.
        iprot.DecrementRecursionDepth();
      }
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getTotalCountryRankRet");
        oprot.WriteStructBegin(struc);
        // One TField is reused for every member; each block sets Name, Type and ID before
        // WriteFieldBegin, so any added block must set all three.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.rank) {
          field.Name = "rank";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Rank);
          oprot.WriteFieldEnd();
        }
        if (__isset.bronze) {
          field.Name = "bronze";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Bronze);
          oprot.WriteFieldEnd();
        }
        if (__isset.gold) {
          field.Name = "gold";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Gold);
          oprot.WriteFieldEnd();
        }
        if (__isset.silver) {
          field.Name = "silver";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Silver);
          oprot.WriteFieldEnd();
        }
        // The Stop marker ends the field list; Read loops until it sees this marker.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      // Example: with only Gold = 3 and Silver = 1 set, the result is
      // "getTotalCountryRankRet(Gold: 3, Silver: 1)"; with nothing set it is
      // "getTotalCountryRankRet()".
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getTotalCountryRankRet(");
      bool __first = true;
      if (__isset.rank) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Rank: ");
        __sb.Append(Rank);
      }
      if (__isset.bronze) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Bronze: ");
        __sb.Append(Bronze);
      }
      if (__isset.gold) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Gold: ");
        __sb.Append(Gold);
      }
      if (__isset.silver) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Silver: ");
        __sb.Append(Silver);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
