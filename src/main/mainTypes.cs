/*
 * Defines serializable records that are read from and written to a Thrift protocol. mainReturn is
 * the top-level reply and wraps mainRetDataInfo, which holds the game catalogue (mainGameInfo) and
 * a feature list, while mainUserData and mainUserInfo describe a user. Every class keeps one
 * private field and one Isset flag per member: the property setters raise the flag, and Write and
 * ToString emit a member only when its flag is raised and its value is non-null. Read walks the
 * incoming fields until a Stop marker, dispatching on numeric field ID and expected wire type, and
 * skips anything unknown or mistyped, so absent members keep their prior value.
 */
namespace main
{
  /**
   * メインゲーム用LIST
   * 
   * album_list メインゲームで使用するアルバムリスト
   * music_list メインゲームで使用する楽曲リスト
   * album_language メインゲームで使用する言語別のアルバム情報リスト
   * music_language メインゲームで使用する言語別の楽曲情報リスト
   * tab メインゲームで使用するタブリスト
   * notice メインゲームで使用するお知らせリスト
   * default_setting メインゲームで使用する標準設定パラメーター
   */
  [System.Serializable]
  public class mainGameInfo : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Wire field IDs are album_list 1, music_list 2, album_language 3, music_language 4, tab 5,
    /// notice 6 and default_setting 7. Read and Write must agree on each number and each wire type,
    /// or a peer will skip or misread the member.
    /// </summary>
    private System.Collections.Generic.List<music.getAlbumListRetDataInfo> _album_list;
    private System.Collections.Generic.List<music.getMusicListRetDataInfo> _music_list;
    /// <summary>
    /// Keyed by a 32-bit integer read with ReadI32. A duplicate key in incoming data overwrites the
    /// earlier entry instead of throwing, because Read assigns through the indexer.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, music.getAlbumInfoListRetDataInfo> _album_language;
    private System.Collections.Generic.Dictionary<int, music.getMusicInfoListRetDataInfo> _music_language;
    /// <summary>
    /// Keyed by a 16-bit short, so the wire key type is I16, unlike the two I32-keyed language maps
    /// above.
    /// </summary>
    private System.Collections.Generic.Dictionary<short, getTabListRetDataInfo> _tab;
    private System.Collections.Generic.List<getNoticeListRetDataInfo> _notice;
    private getDefaultSettingRetDataInfo _default_setting;

    /// <summary>
    /// The getter returns the stored list reference itself, so a caller that adds to or removes
    /// from it changes what a later Write serializes.
    /// </summary>
    public System.Collections.Generic.List<music.getAlbumListRetDataInfo> Album_list
    {
      get
      {
        return _album_list;
      }
      set
      {
        // The flag is raised even when value is null. Write still omits the member because it also
        // checks for null, so assigning null hides the member from output while the flag stays
        // true.
        __isset.album_list = true;
        this._album_list = value;
      }
    }

    public System.Collections.Generic.List<music.getMusicListRetDataInfo> Music_list
    {
      get
      {
        return _music_list;
      }
      set
      {
        __isset.music_list = true;
        this._music_list = value;
      }
    }

    public System.Collections.Generic.Dictionary<int, music.getAlbumInfoListRetDataInfo> Album_language
    {
      get
      {
        return _album_language;
      }
      set
      {
        __isset.album_language = true;
        this._album_language = value;
      }
    }

    public System.Collections.Generic.Dictionary<int, music.getMusicInfoListRetDataInfo> Music_language
    {
      get
      {
        return _music_language;
      }
      set
      {
        __isset.music_language = true;
        this._music_language = value;
      }
    }

    public System.Collections.Generic.Dictionary<short, getTabListRetDataInfo> Tab
    {
      get
      {
        return _tab;
      }
      set
      {
        __isset.tab = true;
        this._tab = value;
      }
    }

    public System.Collections.Generic.List<getNoticeListRetDataInfo> Notice
    {
      get
      {
        return _notice;
      }
      set
      {
        __isset.notice = true;
        this._notice = value;
      }
    }

    public getDefaultSettingRetDataInfo Default_setting
    {
      get
      {
        return _default_setting;
      }
      set
      {
        __isset.default_setting = true;
        this._default_setting = value;
      }
    }


    /// <summary>
    /// Holds one presence flag per member, each starting false. Only the property setters raise a
    /// flag, and Read assigns through those setters, so it raises them too. The struct is public,
    /// so clearing a flag directly hides that member from Write and ToString without touching its
    /// stored value.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool album_list;
      public bool music_list;
      public bool album_language;
      public bool music_language;
      public bool tab;
      public bool notice;
      public bool default_setting;
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // The increment comes before anything is read, so the protocol counts this level while the
      // nested element Reads below add their own. The finally block guarantees the matching
      // decrement even when a read throws partway through.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        // Reads field headers one by one until the Stop marker, and fields may arrive in any
        // order. A member whose ID never appears is left untouched, so reading into a reused
        // instance keeps older values for the missing IDs.
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          // Each case accepts only its expected wire type. For example, if ID 7 arrives typed as a
          // List instead of a Struct, it is skipped and Default_setting keeps whatever it held
          // before.
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // A fresh list replaces any earlier one before elements are added. If ID 1
                  // appears twice in one message, only the last list read survives.
                  Album_list = new System.Collections.Generic.List<music.getAlbumListRetDataInfo>();
                  Thrift.Protocol.TList _list0 = iprot.ReadListBegin();
                  // The count comes from the list header. Each element is a nested struct that
                  // consumes its own bytes through its Read, so the loop must run exactly that
                  // many times to leave the stream at the list end.
                  for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                  {
                    music.getAlbumListRetDataInfo _elem2;
                    _elem2 = new music.getAlbumListRetDataInfo();
                    _elem2.Read(iprot);
                    Album_list.Add(_elem2);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // Like Album_list, this is rebuilt from scratch. An empty list on the wire
                  // yields an empty, non-null list with its flag raised, which differs from an
                  // absent field that leaves the member null.
                  Music_list = new System.Collections.Generic.List<music.getMusicListRetDataInfo>();
                  Thrift.Protocol.TList _list3 = iprot.ReadListBegin();
                  for( int _i4 = 0; _i4 < _list3.Count; ++_i4)
                  {
                    music.getMusicListRetDataInfo _elem5;
                    _elem5 = new music.getMusicListRetDataInfo();
                    _elem5.Read(iprot);
                    Music_list.Add(_elem5);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.Map) {
                {
                  // Entries are added through the indexer, not Add, so repeated keys replace each
                  // other rather than raising an exception.
                  Album_language = new System.Collections.Generic.Dictionary<int, music.getAlbumInfoListRetDataInfo>();
                  Thrift.Protocol.TMap _map6 = iprot.ReadMapBegin();
                  for( int _i7 = 0; _i7 < _map6.Count; ++_i7)
                  {
                    int _key8;
                    music.getAlbumInfoListRetDataInfo _val9;
                    // The key is read before the value, matching the key-then-value order Write
                    // uses. With a header count of 2 and both keys equal to 5, the dictionary ends
                    // with one entry holding the second value.
                    _key8 = iprot.ReadI32();
                    _val9 = new music.getAlbumInfoListRetDataInfo();
                    _val9.Read(iprot);
                    Album_language[_key8] = _val9;
                  }
                  iprot.ReadMapEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.Map) {
                {
                  // Built the same way as Album_language, with I32 keys and nested struct values.
                  Music_language = new System.Collections.Generic.Dictionary<int, music.getMusicInfoListRetDataInfo>();
                  Thrift.Protocol.TMap _map10 = iprot.ReadMapBegin();
                  for( int _i11 = 0; _i11 < _map10.Count; ++_i11)
                  {
                    int _key12;
                    music.getMusicInfoListRetDataInfo _val13;
                    _key12 = iprot.ReadI32();
                    _val13 = new music.getMusicInfoListRetDataInfo();
                    _val13.Read(iprot);
                    Music_language[_key12] = _val13;
                  }
                  iprot.ReadMapEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.Map) {
                {
                  // The Tab map is rebuilt whenever ID 5 arrives with the Map type, even when its
                  // header count is zero.
                  Tab = new System.Collections.Generic.Dictionary<short, getTabListRetDataInfo>();
                  Thrift.Protocol.TMap _map14 = iprot.ReadMapBegin();
                  for( int _i15 = 0; _i15 < _map14.Count; ++_i15)
                  {
                    short _key16;
                    getTabListRetDataInfo _val17;
                    // ReadI16 matches the I16 key type that Write declares for the tab map.
                    // Reading a 32-bit key here would throw the stream out of step.
                    _key16 = iprot.ReadI16();
                    _val17 = new getTabListRetDataInfo();
                    _val17.Read(iprot);
                    Tab[_key16] = _val17;
                  }
                  iprot.ReadMapEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // Same list pattern as IDs 1 and 2, with notice elements read through their own
                  // Read.
                  Notice = new System.Collections.Generic.List<getNoticeListRetDataInfo>();
                  Thrift.Protocol.TList _list18 = iprot.ReadListBegin();
                  for( int _i19 = 0; _i19 < _list18.Count; ++_i19)
                  {
                    getNoticeListRetDataInfo _elem20;
                    _elem20 = new getNoticeListRetDataInfo();
                    _elem20.Read(iprot);
                    Notice.Add(_elem20);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              // default_setting is a single nested struct, not a collection, so no list or map
              // header wraps it.
              if (field.Type == Thrift.Protocol.TType.Struct) {
                Default_setting = new getDefaultSettingRetDataInfo();
                Default_setting.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Unknown IDs are skipped by their declared type, so a message carrying extra fields
            // still parses and those fields are dropped.
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Each field is closed here before the next header is read, whether it was handled or
          // skipped.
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
        // Read matches incoming fields on numeric ID only and never on these names. Renaming a
        // member therefore does not change how a reader assigns it, but changing an ID does.
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("mainGameInfo");
        oprot.WriteStructBegin(struc);
        // One TField instance is reused for every member. Name, Type and ID are all overwritten
        // before each WriteFieldBegin, so nothing carries over from the previous member.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Both conditions are needed. A member set through the property to null has its flag
        // raised but is still left out, and a non-null member whose flag was cleared is also left
        // out.
        if (Album_list != null && __isset.album_list) {
          field.Name = "album_list";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          {
            // The header records the element type Struct and the current Count. Every element is
            // then written by its own Write, so each element must be non-null.
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Album_list.Count));
            foreach (music.getAlbumListRetDataInfo _iter21 in Album_list)
            {
              _iter21.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (Music_list != null && __isset.music_list) {
          field.Name = "music_list";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Music_list.Count));
            foreach (music.getMusicListRetDataInfo _iter22 in Music_list)
            {
              _iter22.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (Album_language != null && __isset.album_language) {
          field.Name = "album_language";
          field.Type = Thrift.Protocol.TType.Map;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          {
            // Declares I32 keys and struct values. Each entry is written as the key followed by
            // the value, which is the order Read expects.
            oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Album_language.Count));
            foreach (int _iter23 in Album_language.Keys)
            {
              oprot.WriteI32(_iter23);
              Album_language[_iter23].Write(oprot);
            }
            oprot.WriteMapEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (Music_language != null && __isset.music_language) {
          field.Name = "music_language";
          field.Type = Thrift.Protocol.TType.Map;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Music_language.Count));
            foreach (int _iter24 in Music_language.Keys)
            {
              oprot.WriteI32(_iter24);
              Music_language[_iter24].Write(oprot);
            }
            oprot.WriteMapEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (Tab != null && __isset.tab) {
          field.Name = "tab";
          field.Type = Thrift.Protocol.TType.Map;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          {
            // Declares I16 keys to match ReadI16 in Read. The keys are written with WriteI16 in
            // the loop for the same reason.
            oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I16, Thrift.Protocol.TType.Struct, Tab.Count));
            foreach (short _iter25 in Tab.Keys)
            {
              oprot.WriteI16(_iter25);
              Tab[_iter25].Write(oprot);
            }
            oprot.WriteMapEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (Notice != null && __isset.notice) {
          field.Name = "notice";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Notice.Count));
            foreach (getNoticeListRetDataInfo _iter26 in Notice)
            {
              _iter26.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // Written as a plain nested struct field with no collection header. The nested Write emits
        // its own Stop marker inside this field.
        if (Default_setting != null && __isset.default_setting) {
          field.Name = "default_setting";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          Default_setting.Write(oprot);
          oprot.WriteFieldEnd();
        }
        // The Stop marker ends the struct, and Read's loop terminates only on it. Without it, a
        // reader would treat the following bytes as more fields.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Builds a one-line summary of the set, non-null members, separated by commas. With only
    /// Album_list and Notice set, the result reads "mainGameInfo(Album_list: …, Notice: …)".
    /// Collections are appended as plain objects, so their default ToString shows the collection
    /// type name rather than the elements.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("mainGameInfo(");
      // __first suppresses the comma before whichever member turns out to be emitted first.
      bool __first = true;
      if (Album_list != null && __isset.album_list) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Album_list: ");
        __sb.Append(Album_list);
      }
      if (Music_list != null && __isset.music_list) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Music_list: ");
        __sb.Append(Music_list);
      }
      if (Album_language != null && __isset.album_language) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Album_language: ");
        __sb.Append(Album_language);
      }
      if (Music_language != null && __isset.music_language) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Music_language: ");
        __sb.Append(Music_language);
      }
      if (Tab != null && __isset.tab) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Tab: ");
        __sb.Append(Tab);
      }
      if (Notice != null && __isset.notice) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Notice: ");
        __sb.Append(Notice);
      }
      if (Default_setting != null && __isset.default_setting) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Default_setting: ");
        __sb.Append(Default_setting);
      }
      // The closing parenthesis is always added, so an instance with no set members prints
      // "mainGameInfo()".
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  /**
   * 戻り値情報格納用
   *
   * GameInfo メインゲーム用
   * Features 機能ID
   */
  [System.Serializable]
  public class mainRetDataInfo : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Wire field ID 1, a nested mainGameInfo struct.
    /// </summary>
    private mainGameInfo _gameInfo;
    /// <summary>
    /// Wire field ID 2, a list of mainFeatures structs.
    /// </summary>
    private System.Collections.Generic.List<mainFeatures> _features;

    public mainGameInfo GameInfo
    {
      get
      {
        return _gameInfo;
      }
      set
      {
        // As in the other classes, the flag is raised even for a null value, and Write's null
        // check is what keeps null out of the output.
        __isset.gameInfo = true;
        this._gameInfo = value;
      }
    }

    public System.Collections.Generic.List<mainFeatures> Features
    {
      get
      {
        return _features;
      }
      set
      {
        __isset.features = true;
        this._features = value;
      }
    }


    /// <summary>
    /// Uses the same presence scheme as mainGameInfo, with one flag for each of the two members.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool gameInfo;
      public bool features;
    }

    /// <summary>
    /// Reading GameInfo recurses into mainGameInfo.Read on the same protocol, which adds a second
    /// level to the depth count. Each level's finally block undoes only its own increment.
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
                // A new instance is created on every read, so a GameInfo object obtained earlier
                // and held elsewhere is not modified.
                GameInfo = new mainGameInfo();
                GameInfo.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // Replaces Features wholesale. An empty list on the wire gives an empty,
                  // non-null list with its flag raised, and Write then emits it as an empty list
                  // rather than omitting it.
                  Features = new System.Collections.Generic.List<mainFeatures>();
                  Thrift.Protocol.TList _list27 = iprot.ReadListBegin();
                  for( int _i28 = 0; _i28 < _list27.Count; ++_i28)
                  {
                    mainFeatures _elem29;
                    _elem29 = new mainFeatures();
                    _elem29.Read(iprot);
                    Features.Add(_elem29);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // IDs other than 1 and 2 are skipped, so extra fields from a peer do not break
            // parsing.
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("mainRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // GameInfo's Write nests a complete struct, including its own Stop marker, inside this
        // field.
        if (GameInfo != null && __isset.gameInfo) {
          field.Name = "gameInfo";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          GameInfo.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (Features != null && __isset.features) {
          field.Name = "features";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          {
            // The element count is taken when the header is written. Each mainFeatures element
            // then writes itself, so each must be non-null.
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Features.Count));
            foreach (mainFeatures _iter30 in Features)
            {
              _iter30.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // Terminates this struct only. Any nested GameInfo has already closed itself with its own
        // Stop marker.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// GameInfo is rendered through its own ToString, so its set members appear nested inside this
    /// output. Features shows only the list's type name.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("mainRetDataInfo(");
      bool __first = true;
      if (GameInfo != null && __isset.gameInfo) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("GameInfo: ");
        __sb.Append(GameInfo);
      }
      if (Features != null && __isset.features) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Features: ");
        __sb.Append(Features);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  /**
   * 戻り値情報格納用
   * 
   * error エラー情報
   * mode 処理モード名（server）
   * call 処理名
   * data アクションごとの戻り値情報格納用
   * maintenance メンテナンス情報
   */
  [System.Serializable]
  public class mainReturn : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Wire field IDs are error 1, mode 2, call 3, data 4 and maintenance 5. The error and
    /// maintenance members are structs from the common namespace.
    /// </summary>
    private common.errorRetCode _error;
    private string _mode;
    private string _call;
    private mainRetDataInfo _data;
    private common.maintenanceData _maintenance;

    public common.errorRetCode Error
    {
      get
      {
        return _error;
      }
      // Setting Error raises its flag whatever the value, and Write omits the member only when the
      // value is null.
      set
      {
        __isset.error = true;
        this._error = value;
      }
    }

    public string Mode
    {
      get
      {
        return _mode;
      }
      set
      {
        __isset.mode = true;
        this._mode = value;
      }
    }

    public string Call
    {
      get
      {
        return _call;
      }
      set
      {
        __isset.call = true;
        this._call = value;
      }
    }

    public mainRetDataInfo Data
    {
      get
      {
        return _data;
      }
      set
      {
        __isset.data = true;
        this._data = value;
      }
    }

    public common.maintenanceData Maintenance
    {
      get
      {
        return _maintenance;
      }
      set
      {
        __isset.maintenance = true;
        this._maintenance = value;
      }
    }


    /// <summary>
    /// Holds five flags, one per member, all raised only through the setters.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool error;
      public bool mode;
      public bool call;
      public bool data;
      public bool maintenance;
    }

    /// <summary>
    /// Reads the reply envelope. Data nests mainRetDataInfo, which nests mainGameInfo, so a full
    /// reply reads several struct levels beneath this one, each tracked by the recursion depth
    /// count.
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
                // Error is read into a newly created object, so an error object obtained earlier
                // from this reply stays unchanged.
                Error = new common.errorRetCode();
                Error.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              // Strings are kept only when the wire type is String. Any other type under ID 2 or 3
              // is skipped, and the member keeps its prior value.
              if (field.Type == Thrift.Protocol.TType.String) {
                Mode = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.String) {
                Call = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // The payload is read in full before the next field header, because
                // mainRetDataInfo.Read consumes everything up to its own Stop marker.
                Data = new mainRetDataInfo();
                Data.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // Maintenance arrives as its own struct under ID 5, separate from the error and
                // data members.
                Maintenance = new common.maintenanceData();
                Maintenance.Read(iprot);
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("mainReturn");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Members are written in ascending ID order, from 1 through 5. Read accepts any order, so
        // the order only matters for the byte layout.
        if (Error != null && __isset.error) {
          field.Name = "error";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          Error.Write(oprot);
          oprot.WriteFieldEnd();
        }
        // An empty string is non-null and is therefore written. Only null, or a cleared flag,
        // leaves the member out.
        if (Mode != null && __isset.mode) {
          field.Name = "mode";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Mode);
          oprot.WriteFieldEnd();
        }
        if (Call != null && __isset.call) {
          field.Name = "call";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Call);
          oprot.WriteFieldEnd();
        }
        if (Data != null && __isset.data) {
          field.Name = "data";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          Data.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (Maintenance != null && __isset.maintenance) {
          field.Name = "maintenance";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          Maintenance.Write(oprot);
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
    /// Strings appear as-is, while nested structs appear through their own ToString. With Mode "x"
    /// and Call "y" set, the result is "mainReturn(Mode: x, Call: y)".
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("mainReturn(");
      bool __first = true;
      if (Error != null && __isset.error) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Error: ");
        __sb.Append(Error== null ? "<null>" : Error.ToString());
      }
      if (Mode != null && __isset.mode) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Mode: ");
        __sb.Append(Mode);
      }
      if (Call != null && __isset.call) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Call: ");
        __sb.Append(Call);
      }
      if (Data != null && __isset.data) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Data: ");
        __sb.Append(Data);
      }
      if (Maintenance != null && __isset.maintenance) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Maintenance: ");
        __sb.Append(Maintenance== null ? "<null>" : Maintenance.ToString());
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  /**
   * ユーザー情報
   * 
   * uuid uuid
   * u_id ユーザーID
   */
  [System.Serializable]
  public class mainUserData : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Both members are strings on the wire, with uuid as ID 1 and u_id as ID 2.
    /// </summary>
    private string _uuid;
    private string _u_id;

    public string Uuid
    {
      get
      {
        return _uuid;
      }
      set
      {
        // The flag is raised on every assignment, including null. An empty string is written,
        // while null is not.
        __isset.uuid = true;
        this._uuid = value;
      }
    }

    public string U_id
    {
      get
      {
        return _u_id;
      }
      set
      {
        __isset.u_id = true;
        this._u_id = value;
      }
    }


    /// <summary>
    /// Holds two presence flags, one for each string member.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool uuid;
      public bool u_id;
    }

    /// <summary>
    /// Keeps only string-typed fields 1 and 2 and skips everything else. A message containing only
    /// a Stop marker leaves both members null and both flags false.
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
                Uuid = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String) {
                U_id = iprot.ReadString();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("mainUserData");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Each string is written only when it is non-null and its flag is set. If neither is, the
        // struct on the wire holds just the Stop marker.
        if (Uuid != null && __isset.uuid) {
          field.Name = "uuid";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Uuid);
          oprot.WriteFieldEnd();
        }
        if (U_id != null && __isset.u_id) {
          field.Name = "u_id";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(U_id);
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
    /// With both members set to "a" and "b", the result is "mainUserData(Uuid: a, U_id: b)". With
    /// neither set, it is "mainUserData()".
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("mainUserData(");
      bool __first = true;
      if (Uuid != null && __isset.uuid) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Uuid: ");
        __sb.Append(Uuid);
      }
      if (U_id != null && __isset.u_id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_id: ");
        __sb.Append(U_id);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  /**
   * ユーザー情報
   * 
   * user ユーザー情報
   * score 機能別のスコア情報
   * bookmark ブックマーク情報
   */
  [System.Serializable]
  public class mainUserInfo : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Wire field IDs are user 1 (a struct), score 2 (a map from I32 to struct) and bookmark 3 (a
    /// list of struct). userData is a type distinct from mainUserData above.
    /// </summary>
    private userData _user;
    /// <summary>
    /// Keyed by a 32-bit integer. Incoming duplicate keys collapse to the last value read.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, user.userScore> _score;
    private System.Collections.Generic.List<userBookMark> _bookmark;

    public userData User
    {
      get
      {
        return _user;
      }
      set
      {
        __isset.user = true;
        this._user = value;
      }
    }

    public System.Collections.Generic.Dictionary<int, user.userScore> Score
    {
      get
      {
        return _score;
      }
      set
      {
        __isset.score = true;
        this._score = value;
      }
    }

    public System.Collections.Generic.List<userBookMark> Bookmark
    {
      get
      {
        return _bookmark;
      }
      set
      {
        __isset.bookmark = true;
        this._bookmark = value;
      }
    }


    /// <summary>
    /// Holds three flags, raised by the setters and tested by Write and ToString.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool user;
      public bool score;
      public bool bookmark;
    }

    /// <summary>
    /// Follows the same field-by-field loop as the other classes, so unknown or mistyped fields are
    /// skipped and members whose IDs never arrive are left as they were.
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
                // User is replaced by a newly read object, never merged into the previous one.
                User = new userData();
                User.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.Map) {
                {
                  // A new dictionary replaces Score before entries are added. A map header with
                  // count 0 therefore gives an empty, non-null Score with its flag raised.
                  Score = new System.Collections.Generic.Dictionary<int, user.userScore>();
                  Thrift.Protocol.TMap _map31 = iprot.ReadMapBegin();
                  for( int _i32 = 0; _i32 < _map31.Count; ++_i32)
                  {
                    int _key33;
                    user.userScore _val34;
                    // The key comes first, then the nested score struct, mirroring the
                    // key-then-value order in Write.
                    _key33 = iprot.ReadI32();
                    _val34 = new user.userScore();
                    _val34.Read(iprot);
                    Score[_key33] = _val34;
                  }
                  iprot.ReadMapEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // Bookmark is rebuilt the same way. The order of elements in the list matches
                  // the order on the wire.
                  Bookmark = new System.Collections.Generic.List<userBookMark>();
                  Thrift.Protocol.TList _list35 = iprot.ReadListBegin();
                  for( int _i36 = 0; _i36 < _list35.Count; ++_i36)
                  {
                    userBookMark _elem37;
                    _elem37 = new userBookMark();
                    _elem37.Read(iprot);
                    Bookmark.Add(_elem37);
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("mainUserInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (User != null && __isset.user) {
          field.Name = "user";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          User.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (Score != null && __isset.score) {
          field.Name = "score";
          field.Type = Thrift.Protocol.TType.Map;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          {
            // The map header carries the key type I32, the value type Struct and the entry count,
            // in that order. Each key is followed immediately by its value's full struct.
            oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Score.Count));
            foreach (int _iter38 in Score.Keys)
            {
              oprot.WriteI32(_iter38);
              Score[_iter38].Write(oprot);
            }
            oprot.WriteMapEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (Bookmark != null && __isset.bookmark) {
          field.Name = "bookmark";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          {
            // The list header's count is taken from Bookmark.Count before the loop. Each element
            // writes itself, so every element must be non-null.
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Bookmark.Count));
            foreach (userBookMark _iter39 in Bookmark)
            {
              _iter39.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // Ends the struct after the three optional members. A reader stops at this marker even
        // when none of the members were written.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Only set, non-null members are listed. Score and Bookmark are collections, so they render as
    /// their type names, while User renders through its own ToString.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("mainUserInfo(");
      bool __first = true;
      if (User != null && __isset.user) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("User: ");
        __sb.Append(User);
      }
      if (Score != null && __isset.score) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Score: ");
        __sb.Append(Score);
      }
      if (Bookmark != null && __isset.bookmark) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Bookmark: ");
        __sb.Append(Bookmark);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
