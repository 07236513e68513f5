/*
 * Holds a list of 16-bit medal values, a 32-bit rank and a 64-bit score, and moves them to and
 * from a Thrift protocol under field IDs 1 to 3. Each setter records in __isset that its value was
 * assigned. Write and ToString include only fields whose flag is set, so a default 0 is sent only
 * when it was assigned or read. Read matches incoming fields by ID and assigns them through the
 * setters, which raise the same flags.
 */
namespace tour {

  [System.Serializable()]
  public class tourMyRank : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      /// <summary>
      /// There is one flag per field, and it becomes true once the matching setter runs, whether
      /// the caller or Read calls it. No code here clears a flag, so to clear one, write false to
      /// it directly.
      /// </summary>
      public bool medal;
      public bool rank;
      public bool score;
    }

    private System.Collections.Generic.List<short> _medal;
    private int _rank;
    private long _score;

    public Isset __isset;

    public tourMyRank() {
    }

    public System.Collections.Generic.List<short> Medal {
      get {
        return _medal;
      }
      set {
        // Assigning null still marks the field as set, but Write and ToString then leave it out
        // because they also test for null.
        this.__isset.medal = true;
        this._medal = value;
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

    public long Score {
      get {
        return _score;
      }
      set {
        this.__isset.score = true;
        this._score = value;
      }
    }

    /// <summary>
    /// Fields that were set before the call are not reset, so a field missing from the input keeps
    /// its earlier value and flag.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Depth is lowered again in finally, so the protocol's depth count returns to its starting
      // value even if reading throws.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          // A Stop marker ends the struct, and fields before it may come in any order because each
          // one is matched by ID.
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // A new list replaces any earlier one, so if field 1 appears twice, only the
                  // last list is kept.
                  Medal = new System.Collections.Generic.List<short>();
                  Thrift.Protocol.TList _list2 = iprot.ReadListBegin();
                  for( int _i1 = 0; _i1 < _list2.Count; ++_i1)
                  {
                    short _elem3;
                    _elem3 = iprot.ReadI16();
                    Medal.Add(_elem3);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                // A field with a known ID but the wrong wire type is skipped, not read. For
                // example, field 1 sent as I32 leaves Medal and its flag unchanged.
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Rank = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I64) {
                Score = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              // An unknown ID, such as 4, is read past and discarded so the stream stays aligned
              // for the next field.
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("tourMyRank");
        oprot.WriteStructBegin(struc);
        // A single TField is reused for every field, and WriteFieldBegin has already consumed it
        // before its name, type and ID are overwritten.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (Medal != null && __isset.medal) {
          field.Name = "medal";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          {
            // The list header carries the element type I16 and the count, which tells the reader
            // how many ReadI16 calls follow.
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.I16, Medal.Count));
            foreach (short _iter4 in Medal)
            {
              oprot.WriteI16(_iter4);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (__isset.rank) {
          field.Name = "rank";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Rank);
          oprot.WriteFieldEnd();
        }
        if (__isset.score) {
          field.Name = "score";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Score);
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
    /// Set fields are listed in ID order, separated by commas. With only Rank = 3 and Score = 120
    /// set, the result is tourMyRank(Rank: 3, Score: 120).
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("tourMyRank(");
      bool __first = true;
      if (Medal != null && __isset.medal) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Medal: ");
        __sb.Append(Medal);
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
