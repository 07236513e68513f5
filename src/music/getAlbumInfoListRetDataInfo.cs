/*
 * Wraps one map from string keys to albumLanguage records for transfer over a Thrift protocol.
 * Read rebuilds the dictionary entry by entry and lets each albumLanguage read its own fields.
 * Write emits the map header with its count, then the key and value pairs in the dictionary's
 * enumeration order. Setting Language, directly or through Read, marks it present in __isset.
 */
namespace music {

  [System.Serializable()]
  public class getAlbumInfoListRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool language;
    }

    private System.Collections.Generic.Dictionary<string, albumLanguage> _language;

    public Isset __isset;

    public getAlbumInfoListRetDataInfo() {
    }

    public System.Collections.Generic.Dictionary<string, albumLanguage> Language {
      get {
        return _language;
      }
      set {
        this.__isset.language = true;
        this._language = value;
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
                  // A new dictionary replaces any earlier one, so a repeated field 1 in the stream
                  // discards the entries read before it.
                  Language = new System.Collections.Generic.Dictionary<string, albumLanguage>();
                  Thrift.Protocol.TMap _map2 = iprot.ReadMapBegin();
                  // The header's count drives the loop; a count of zero leaves an empty dictionary
                  // that is still marked set.
                  for( int _i1 = 0; _i1 < _map2.Count; ++_i1)
                  {
                    string _key3;
                    albumLanguage _val4;
                    _key3 = iprot.ReadString();
                    _val4 = new albumLanguage();
                    _val4.Read(iprot);
                    // The indexer overwrites a repeated key instead of throwing, so if key "a"
                    // arrives twice only its last value stays and the dictionary holds fewer
                    // entries than the header count.
                    Language[_key3] = _val4;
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getAlbumInfoListRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (Language != null && __isset.language) {
          field.Name = "language";
          field.Type = Thrift.Protocol.TType.Map;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          {
            // The header count is Language.Count, which matches the one key and value pair the
            // loop writes for each key.
            oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.String, Thrift.Protocol.TType.Struct, Language.Count));
            foreach (string _iter5 in Language.Keys)
            {
              oprot.WriteString(_iter5);
              Language[_iter5].Write(oprot);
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getAlbumInfoListRetDataInfo(");
      bool __first = true;
      if (Language != null && __isset.language) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Language: ");
        // Append on a Dictionary uses its inherited ToString, so the text shows the type name
        // rather than the entries.
        __sb.Append(Language);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
