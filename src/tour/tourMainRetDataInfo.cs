/*
 * Holds ten optional fields under Thrift IDs 1 to 10: two strings, three 64-bit and two 32-bit
 * integers, a nested tourRankData, a list of tourTrackList and a map from int to trackRank.
 * Setters flag presence in __isset. Read fills fields through those setters and builds the list
 * and map element by element, using the counts in their headers. Write emits each flagged field,
 * skipping null references. Nested elements are encoded by their own Read and Write on the same
 * protocol, and ToString lists the fields Write would emit.
 */
namespace tour {

  [System.Serializable()]
  public class tourMainRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool mode;
      public bool end_time;
      public bool idx;
      public bool server_time;
      public bool start_time;
      public bool title;
      public bool tour_rank;
      public bool tour_track;
      public bool track_rank;
      public bool utc;
    }

    private string _mode;
    /// <summary>
    /// End_time, Server_time and Start_time are 64-bit and travel as I64. Their units are not fixed
    /// by this class.
    /// </summary>
    private long _end_time;
    private int _idx;
    private long _server_time;
    private long _start_time;
    private string _title;
    private tourRankData _tour_rank;
    /// <summary>
    /// Both collections start null. Read replaces each with a new instance, and Write skips them
    /// while they are null.
    /// </summary>
    private System.Collections.Generic.List<tourTrackList> _tour_track;
    private System.Collections.Generic.Dictionary<int, trackRank> _track_rank;
    /// <summary>
    /// Utc is 32-bit and travels as I32, unlike the three 64-bit time fields.
    /// </summary>
    private int _utc;

    public Isset __isset;

    public tourMainRetDataInfo() {
    }

    public string Mode {
      get {
        return _mode;
      }
      set {
        this.__isset.mode = true;
        this._mode = value;
      }
    }

    public long End_time {
      get {
        return _end_time;
      }
      set {
        this.__isset.end_time = true;
        this._end_time = value;
      }
    }

    public int Idx {
      get {
        return _idx;
      }
      set {
        this.__isset.idx = true;
        this._idx = value;
      }
    }

    public long Server_time {
      get {
        return _server_time;
      }
      set {
        this.__isset.server_time = true;
        this._server_time = value;
      }
    }

    public long Start_time {
      get {
        return _start_time;
      }
      set {
        this.__isset.start_time = true;
        this._start_time = value;
      }
    }

    public string Title {
      get {
        return _title;
      }
      set {
        this.__isset.title = true;
        this._title = value;
      }
    }

    public tourRankData Tour_rank {
      get {
        return _tour_rank;
      }
      set {
        this.__isset.tour_rank = true;
        this._tour_rank = value;
      }
    }

    public System.Collections.Generic.List<tourTrackList> Tour_track {
      get {
        return _tour_track;
      }
      // The setter stores the caller's list reference, so later changes to that list appear in the
      // next Write.
      set {
        this.__isset.tour_track = true;
        this._tour_track = value;
      }
    }

    public System.Collections.Generic.Dictionary<int, trackRank> Track_rank {
      get {
        return _track_rank;
      }
      set {
        this.__isset.track_rank = true;
        this._track_rank = value;
      }
    }

    public int Utc {
      get {
        return _utc;
      }
      set {
        this.__isset.utc = true;
        this._utc = value;
      }
    }

    /// <summary>
    /// Loops over fields until Stop. Each known ID is accepted only with its expected wire type,
    /// and everything else is skipped. Collections are rebuilt from their headers, and nested
    /// structs are decoded by their own Read on the same protocol. Values from an earlier Read stay
    /// in place for fields the input omits.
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
              if (field.Type == Thrift.Protocol.TType.String) {
                Mode = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              // End_time is accepted only as I64. A field 2 sent as I32 is skipped, not widened.
              if (field.Type == Thrift.Protocol.TType.I64) {
                End_time = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Idx = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I64) {
                Server_time = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I64) {
                Start_time = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.String) {
                Title = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                Tour_rank = new tourRankData();
                Tour_rank.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 8:
              // The list header's count drives the loop. A count of 0 yields an empty list that is
              // still flagged, not null.
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // A new list is created each time field 8 appears, so elements are never
                  // appended to a previous list.
                  Tour_track = new System.Collections.Generic.List<tourTrackList>();
                  Thrift.Protocol.TList _list2 = iprot.ReadListBegin();
                  for( int _i1 = 0; _i1 < _list2.Count; ++_i1)
                  {
                    tourTrackList _elem3;
                    _elem3 = new tourTrackList();
                    _elem3.Read(iprot);
                    // Elements keep their wire order.
                    Tour_track.Add(_elem3);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 9:
              if (field.Type == Thrift.Protocol.TType.Map) {
                {
                  // A new dictionary replaces any earlier one, so entries from a previous field 9
                  // are dropped.
                  Track_rank = new System.Collections.Generic.Dictionary<int, trackRank>();
                  Thrift.Protocol.TMap _map5 = iprot.ReadMapBegin();
                  for( int _i4 = 0; _i4 < _map5.Count; ++_i4)
                  {
                    int _key6;
                    trackRank _val7;
                    // Each entry is an I32 key followed by a trackRank struct. The key must be
                    // read before the value to stay aligned with the stream.
                    _key6 = iprot.ReadI32();
                    _val7 = new trackRank();
                    _val7.Read(iprot);
                    // This uses indexer assignment rather than Add, so a duplicate key does not
                    // throw and the later value wins. For example, entries (5, A) then (5, B)
                    // leave Count 1, with key 5 mapped to B.
                    Track_rank[_key6] = _val7;
                  }
                  iprot.ReadMapEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 10:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Utc = iprot.ReadI32();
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
        // Because this is in finally, the depth counter is restored even when a nested element
        // read throws.
        iprot.DecrementRecursionDepth();
      }
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("tourMainRetDataInfo");
        oprot.WriteStructBegin(struc);
        // One TField is reused; each branch sets Name, Type and ID before writing.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (Mode != null && __isset.mode) {
          field.Name = "mode";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Mode);
          oprot.WriteFieldEnd();
        }
        // The value-type fields 2 to 5 and 10 are written whenever they are flagged, including
        // when they hold zero.
        if (__isset.end_time) {
          field.Name = "end_time";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(End_time);
          oprot.WriteFieldEnd();
        }
        if (__isset.idx) {
          field.Name = "idx";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Idx);
          oprot.WriteFieldEnd();
        }
        if (__isset.server_time) {
          field.Name = "server_time";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Server_time);
          oprot.WriteFieldEnd();
        }
        if (__isset.start_time) {
          field.Name = "start_time";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Start_time);
          oprot.WriteFieldEnd();
        }
        if (Title != null && __isset.title) {
          field.Name = "title";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Title);
          oprot.WriteFieldEnd();
        }
        if (Tour_rank != null && __isset.tour_rank) {
          field.Name = "tour_rank";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          Tour_rank.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (Tour_track != null && __isset.tour_track) {
          field.Name = "tour_track";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          {
            // The header states element type Struct and the element count up front. The list must
            // not change during this loop, because foreach over a modified List throws.
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Tour_track.Count));
            foreach (tourTrackList _iter8 in Tour_track)
            {
              // Each element writes itself through its own Write, so a null element would throw
              // here.
              _iter8.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (Track_rank != null && __isset.track_rank) {
          field.Name = "track_rank";
          field.Type = Thrift.Protocol.TType.Map;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          {
            // Key and value types are fixed as I32 and Struct, which matches what Read expects for
            // field 9.
            oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Track_rank.Count));
            // Entries come out in the Dictionary's enumeration order, which is not guaranteed to
            // follow insertion order. The bytes for equal maps can therefore differ.
            foreach (int _iter9 in Track_rank.Keys)
            {
              oprot.WriteI32(_iter9);
              // The value is looked up by key and written right after its key. A null trackRank
              // value would throw here.
              Track_rank[_iter9].Write(oprot);
            }
            oprot.WriteMapEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (__isset.utc) {
          field.Name = "utc";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Utc);
          oprot.WriteFieldEnd();
        }
        // Read's loop ends on this marker, after field 10 at the latest.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("tourMainRetDataInfo(");
      // The separator goes before every listed field except the first. With only Idx 2 and Utc 9
      // set, the result is tourMainRetDataInfo(Idx: 2, Utc: 9).
      bool __first = true;
      if (Mode != null && __isset.mode) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Mode: ");
        __sb.Append(Mode);
      }
      if (__isset.end_time) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("End_time: ");
        __sb.Append(End_time);
      }
      if (__isset.idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Idx: ");
        __sb.Append(Idx);
      }
      if (__isset.server_time) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Server_time: ");
        __sb.Append(Server_time);
      }
      if (__isset.start_time) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Start_time: ");
        __sb.Append(Start_time);
      }
      if (Title != null && __isset.title) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Title: ");
        __sb.Append(Title);
      }
      if (Tour_rank != null && __isset.tour_rank) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Tour_rank: ");
        __sb.Append(Tour_rank== null ? "<null>" : Tour_rank.ToString());
      }
      if (Tour_track != null && __isset.tour_track) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Tour_track: ");
        // List does not override ToString, so this appends the collection's type name, not its
        // elements.
        __sb.Append(Tour_track);
      }
      if (Track_rank != null && __isset.track_rank) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Track_rank: ");
        // As with Tour_track, Dictionary does not override ToString, so only its type name is
        // appended.
        __sb.Append(Track_rank);
      }
      if (__isset.utc) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Utc: ");
        __sb.Append(Utc);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
