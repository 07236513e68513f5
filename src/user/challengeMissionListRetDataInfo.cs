/*
 * Carries a difficulty, a music_idx, and a map from int keys to getTotalMusicRankList structs,
 * moved through a Thrift stream as fields 1 to 3. Read rebuilds the map from the count in its
 * header, reading one I32 key and one nested struct per entry. Write sends the dictionary's count
 * followed by each key and value. As in the other structs, setters flag presence in __isset; only
 * flagged fields are written or printed, and the map also has to be non-null.
 */
namespace user {

  [System.Serializable()]
  public class challengeMissionListRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool difficulty;
      public bool mission_list;
      public bool music_idx;
    }

    private int _difficulty;
    /// <summary>
    /// The setter stores the dictionary reference it is given, so later changes made through that
    /// reference show up here and in Write.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, getTotalMusicRankList> _mission_list;
    private int _music_idx;

    public Isset __isset;

    public challengeMissionListRetDataInfo() {
    }

    public int Difficulty {
      get {
        return _difficulty;
      }
      set {
        this.__isset.difficulty = true;
        this._difficulty = value;
      }
    }

    public System.Collections.Generic.Dictionary<int, getTotalMusicRankList> Mission_list {
      get {
        return _mission_list;
      }
      set {
        this.__isset.mission_list = true;
        this._mission_list = value;
      }
    }

    public int Music_idx {
      get {
        return _music_idx;
      }
      set {
        this.__isset.music_idx = true;
        this._music_idx = value;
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
              if (field.Type == Thrift.Protocol.TType.I32) {
                Difficulty = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.Map) {
                {
                  // A fresh dictionary is created for each field 2, so entries from an earlier
                  // read are dropped rather than merged.
                  Mission_list = new System.Collections.Generic.Dictionary<int, getTotalMusicRankList>();
                  Thrift.Protocol.TMap _map2 = iprot.ReadMapBegin();
                  // Reads exactly _map2.Count entries; a count of 0 yields an empty, non-null and
                  // flagged map.
                  for( int _i1 = 0; _i1 < _map2.Count; ++_i1)
                  {
                    int _key3;
                    getTotalMusicRankList _val4;
                    _key3 = iprot.ReadI32();
                    _val4 = new getTotalMusicRankList();
                    _val4.Read(iprot);
                    // Uses indexer assignment, so a key repeated in the stream keeps its last
                    // value instead of throwing. For example, key 5 arriving twice, first with A
                    // then with B, leaves one entry 5 → B.
                    Mission_list[_key3] = _val4;
                  }
                  iprot.ReadMapEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Music_idx = iprot.ReadI32();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("challengeMissionListRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.difficulty) {
          field.Name = "difficulty";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Difficulty);
          oprot.WriteFieldEnd();
        }
        // A flagged null map is omitted, while an empty map is written with a count of 0.
        if (Mission_list != null && __isset.mission_list) {
          field.Name = "mission_list";
          field.Type = Thrift.Protocol.TType.Map;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          {
            // The count in the header must equal the number of pairs that follow, since the reader
            // loops exactly that many times; the dictionary must not change while this loop runs.
            oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Mission_list.Count));
            foreach (int _iter5 in Mission_list.Keys)
            {
              oprot.WriteI32(_iter5);
              // Write is called on each value directly, so every entry needs a non-null value.
              Mission_list[_iter5].Write(oprot);
            }
            oprot.WriteMapEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (__isset.music_idx) {
          field.Name = "music_idx";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Music_idx);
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("challengeMissionListRetDataInfo(");
      bool __first = true;
      if (__isset.difficulty) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Difficulty: ");
        __sb.Append(Difficulty);
      }
      if (Mission_list != null && __isset.mission_list) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Mission_list: ");
        // Appends the Dictionary object itself, so the text comes from Dictionary.ToString, which
        // gives the type name rather than the entries.
        __sb.Append(Mission_list);
      }
      if (__isset.music_idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Music_idx: ");
        __sb.Append(Music_idx);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
