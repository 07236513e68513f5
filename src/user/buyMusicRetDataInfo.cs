/*
 * Carries the result of a music purchase: three int fields and a map from int keys to musicData
 * entries, sent as Thrift fields 1 to 4. Setters raise flags in __isset. Read fills the ints
 * directly and rebuilds the map entry by entry, with each value read by its own musicData Read.
 * Write sends each int when it is flagged. It sends the map when it is flagged and non-null,
 * writing the key type, value type and count before the entries.
 */
namespace user {
  #region Structs

  [System.Serializable()]
  public class buyMusicRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      /// <summary>
      /// 골드
      /// </summary>
      public bool u_gold;
      /// <summary>
      /// CP
      /// </summary>
      public bool u_cp;
      /// <summary>
      /// MP
      /// </summary>
      public bool u_mp;
      /// <summary>
      /// 음악 배열
      /// </summary>
      public bool music;
    }

    private int _u_gold;
    private int _u_cp;
    private int _u_mp;
    /// <summary>
    /// The setter stores the reference it is given without copying, so later changes the caller
    /// makes to the dictionary show up in Write.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, musicData> _music;

    public Isset __isset;

    public buyMusicRetDataInfo() {
    }

    /// <summary>
    /// 골드
    /// </summary>
    public int U_gold {
      get {
        return _u_gold;
      }
      set {
        this.__isset.u_gold = true;
        this._u_gold = value;
      }
    }

    /// <summary>
    /// CP
    /// </summary>
    public int U_cp {
      get {
        return _u_cp;
      }
      set {
        this.__isset.u_cp = true;
        this._u_cp = value;
      }
    }

    /// <summary>
    /// MP
    /// </summary>
    public int U_mp {
      get {
        return _u_mp;
      }
      set {
        this.__isset.u_mp = true;
        this._u_mp = value;
      }
    }

    /// <summary>
    /// 음악 배열
    /// </summary>
    public System.Collections.Generic.Dictionary<int, musicData> Music {
      get {
        return _music;
      }
      set {
        this.__isset.music = true;
        this._music = value;
      }
    }

    /// <summary>
    /// Fields absent from the input keep their earlier values. When the map is present, it replaces
    /// any earlier dictionary rather than merging into it.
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
                U_gold = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                U_cp = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                U_mp = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.Map) {
                {
                  // The dictionary is created before the entries are read, so a map with count 0
                  // still yields an empty dictionary and sets the music flag.
                  Music = new System.Collections.Generic.Dictionary<int, musicData>();
                  Thrift.Protocol.TMap _map1 = iprot.ReadMapBegin();
                  // The loop runs for the count given in the map header. Each entry is an I32 key
                  // followed by a musicData struct.
                  for( int _i2 = 0; _i2 < _map1.Count; ++_i2)
                  {
                    int _key3;
                    musicData _val4;
                    _key3 = iprot.ReadI32();
                    _val4 = new musicData();
                    _val4.Read(iprot);
                    // The indexer overwrites a repeated key instead of throwing. So if key 7
                    // arrives twice, the second entry is kept and the dictionary holds one item.
                    Music[_key3] = _val4;
                  }
                  iprot.ReadMapEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Closes each field, whether it was read or skipped, so the next header starts in the
          // right place.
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
    /// Each flagged int is sent even when it is 0. The map needs both the flag and a non-null
    /// dictionary.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("buyMusicRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.u_gold) {
          field.Name = "u_gold";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(U_gold);
          oprot.WriteFieldEnd();
        }
        if (__isset.u_cp) {
          field.Name = "u_cp";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(U_cp);
          oprot.WriteFieldEnd();
        }
        if (__isset.u_mp) {
          field.Name = "u_mp";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(U_mp);
          oprot.WriteFieldEnd();
        }
        if (Music != null && __isset.music) {
          field.Name = "music";
          field.Type = Thrift.Protocol.TType.Map;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          {
            // The header declares I32 keys, struct values and the entry count, which Read uses as
            // its loop bound. For example, two entries give a count of 2.
            oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Music.Count));
            foreach (int _iter5 in Music.Keys)
            {
              oprot.WriteI32(_iter5);
              // Each dictionary value must be non-null, because Write is called on it directly.
              Music[_iter5].Write(oprot);
            }
            oprot.WriteMapEnd();
          }
          oprot.WriteFieldEnd();
        }
        // The Stop marker ends the field loop on the reading side.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// The map text comes from Dictionary's own ToString, which gives the type name rather than the
    /// entries.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("buyMusicRetDataInfo(");
      bool __first = true;
      if (__isset.u_gold) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_gold: ");
        __sb.Append(U_gold);
      }
      if (__isset.u_cp) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_cp: ");
        __sb.Append(U_cp);
      }
      if (__isset.u_mp) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_mp: ");
        __sb.Append(U_mp);
      }
      if (Music != null && __isset.music) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Music: ");
        __sb.Append(Music);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }

  #endregion
}
