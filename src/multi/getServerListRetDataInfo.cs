/*
 * Holds the result payload of a server-list reply: a list of channelList entries (field 1) and a
 * nested serverUserData (field 2), with Thrift read, write and text forms. The list travels as a
 * Thrift list header giving element type and count, followed by each element written by its own
 * Write. Reading reverses this and hands every element to channelList.Read. Presence follows the
 * __isset flags raised by the property setters.
 */
namespace multi {

  [System.Serializable()]
  public class getServerListRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool channel_list;
      public bool user_data;
    }

    private System.Collections.Generic.List<channelList> _channel_list;
    private serverUserData _user_data;

    public Isset __isset;

    public getServerListRetDataInfo() {
    }

    public System.Collections.Generic.List<channelList> Channel_list {
      get {
        return _channel_list;
      }
      set {
        this.__isset.channel_list = true;
        this._channel_list = value;
      }
    }

    public serverUserData User_data {
      get {
        return _user_data;
      }
      set {
        this.__isset.user_data = true;
        this._user_data = value;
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
                  // A fresh list is assigned before any elements are read, so an earlier list on
                  // this instance is replaced, not appended to. A header count of 0 still leaves
                  // Channel_list set, holding an empty list.
                  Channel_list = new System.Collections.Generic.List<channelList>();
                  Thrift.Protocol.TList _list2 = iprot.ReadListBegin();
                  // The loop relies on the count from the list header. Each pass builds a new
                  // channelList and lets it consume its own bytes, so the stream stays aligned
                  // only if every element reads completely.
                  for( int _i1 = 0; _i1 < _list2.Count; ++_i1)
                  {
                    channelList _elem3;
                    _elem3 = new channelList();
                    _elem3.Read(iprot);
                    Channel_list.Add(_elem3);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              // User_data is built fresh and filled by serverUserData.Read. If the wire type is
              // not Struct, the value is skipped and the previous User_data is kept.
              if (field.Type == Thrift.Protocol.TType.Struct) {
                User_data = new serverUserData();
                User_data.Read(iprot);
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getServerListRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (Channel_list != null && __isset.channel_list) {
          field.Name = "channel_list";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          {
            // The header announces element type Struct and the element count, which tells the
            // reader how many elements follow. An empty list writes a header with count 0 and no
            // elements.
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Channel_list.Count));
            foreach (channelList _iter4 in Channel_list)
            {
              _iter4.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (User_data != null && __isset.user_data) {
          field.Name = "user_data";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          User_data.Write(oprot);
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getServerListRetDataInfo(");
      bool __first = true;
      if (Channel_list != null && __isset.channel_list) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Channel_list: ");
        // Append(object) calls the list's own ToString, which yields the type name rather than the
        // entries.
        __sb.Append(Channel_list);
      }
      if (User_data != null && __isset.user_data) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("User_data: ");
        __sb.Append(User_data== null ? "<null>" : User_data.ToString());
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
