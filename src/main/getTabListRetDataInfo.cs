/*
 * Carries one optional list of tabList structs and moves it across a Thrift protocol as field 1 of
 * list type. Read replaces the list with a new one built from the stream, and Write sends the
 * current contents behind a count header. Both rely on tabList's own Read and Write for each
 * element, so every element is framed as a full struct inside the list.
 */
namespace main {

  [System.Serializable()]
  public class getTabListRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool tab_list;
    }

    /// <summary>
    /// The getter hands out this same list, so items added to it after assignment are written
    /// without touching the flag.
    /// </summary>
    private System.Collections.Generic.List<tabList> _tab_list;

    public Isset __isset;

    public getTabListRetDataInfo() {
    }

    public System.Collections.Generic.List<tabList> Tab_list {
      get {
        return _tab_list;
      }
      set {
        this.__isset.tab_list = true;
        this._tab_list = value;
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
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // A new list is created on every field-1 read, so earlier contents are dropped
                  // rather than appended to. A count of 0 yields an empty list with the flag set.
                  Tab_list = new System.Collections.Generic.List<tabList>();
                  Thrift.Protocol.TList _list2 = iprot.ReadListBegin();
                  // The element count from the list header bounds the loop, and each element is
                  // read in order as a complete tabList struct.
                  for( int _i1 = 0; _i1 < _list2.Count; ++_i1)
                  {
                    tabList _elem3;
                    _elem3 = new tabList();
                    _elem3.Read(iprot);
                    Tab_list.Add(_elem3);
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getTabListRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (Tab_list != null && __isset.tab_list) {
          field.Name = "tab_list";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          {
            // The header records the struct element type and the current Count. An empty but
            // non-null list is still written, as a header with count 0.
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Tab_list.Count));
            foreach (tabList _iter4 in Tab_list)
            {
              _iter4.Write(oprot);
            }
            oprot.WriteListEnd();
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getTabListRetDataInfo(");
      bool __first = true;
      if (Tab_list != null && __isset.tab_list) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Tab_list: ");
        // Append receives the List object itself, so the output shows the list's type name rather
        // than its elements.
        __sb.Append(Tab_list);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
