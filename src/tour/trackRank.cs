/*
 * Holds a map from string keys to trackMyScore entries and moves it to and from a Thrift protocol
 * stream. Assigning My_score raises its __isset flag. Write emits the map as field 1 only when
 * that flag is set and the map is non-null. Read rebuilds the map entry by entry through
 * trackMyScore.Read. Both directions raise the protocol's recursion depth for the call and restore
 * it in a finally block.
 */
namespace tour {

  [System.Serializable()]
  public class trackRank : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool my_score;
    }

    /// <summary>
    /// Stays null until it is assigned or until Read finds field 1 encoded as a map.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, trackMyScore> _my_score;

    public Isset __isset;

    public trackRank() {
    }

    public System.Collections.Generic.Dictionary<string, trackMyScore> My_score {
      get {
        return _my_score;
      }
      set {
        // The flag is raised even when value is null, so Write and ToString also check for null
        // before using the map.
        this.__isset.my_score = true;
        this._my_score = value;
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
              if (field.Type == Thrift.Protocol.TType.Map) {
                {
                  // Read replaces the map with a fresh one rather than merging. A repeated key in
                  // the stream overwrites the earlier entry, so two entries keyed "a" leave one.
                  My_score = new System.Collections.Generic.Dictionary<string, trackMyScore>();
                  Thrift.Protocol.TMap _map2 = iprot.ReadMapBegin();
                  for( int _i1 = 0; _i1 < _map2.Count; ++_i1)
                  {
                    string _key3;
                    trackMyScore _val4;
                    _key3 = iprot.ReadString();
                    _val4 = new trackMyScore();
                    _val4.Read(iprot);
                    My_score[_key3] = _val4;
                  }
                  iprot.ReadMapEnd();
                }
              } else { 
                // A field 1 of any other wire type is skipped, leaving My_score and its flag as
                // they were.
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("trackRank");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (My_score != null && __isset.my_score) {
          field.Name = "my_score";
          field.Type = Thrift.Protocol.TType.Map;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          {
            // The header count is taken from My_score.Count, and the loop writes exactly one key
            // and one value struct per entry, keeping the body consistent with that count.
            oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.String, Thrift.Protocol.TType.Struct, My_score.Count));
            foreach (string _iter5 in My_score.Keys)
            {
              oprot.WriteString(_iter5);
              My_score[_iter5].Write(oprot);
            }
            oprot.WriteMapEnd();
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("trackRank(");
      bool __first = true;
      if (My_score != null && __isset.my_score) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("My_score: ");
        // Appends the dictionary object itself, so the text is Dictionary's own ToString result
        // rather than its entries.
        __sb.Append(My_score);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
