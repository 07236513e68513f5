/*
 * Carries a list of getPostList entries and a 64-bit server time as Thrift fields 1 and 2. Setters
 * flag presence in __isset. Read rebuilds the list element by element, with each entry decoding
 * itself from the shared protocol. Write emits the list header with its count, then every entry.
 * Server_time is written whenever its flag is set, even at 0, while the list also needs a non-null
 * reference.
 */
namespace post {

  [System.Serializable()]
  public class getPostRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool post_list;
      public bool server_time;
    }

    /// <summary>
    /// Holds the decoded entries. Read replaces this list rather than appending to an existing one.
    /// </summary>
    private System.Collections.Generic.List<getPostList> _post_list;
    private long _server_time;

    public Isset __isset;

    public getPostRetDataInfo() {
    }

    public System.Collections.Generic.List<getPostList> Post_list {
      get {
        return _post_list;
      }
      set {
        this.__isset.post_list = true;
        this._post_list = value;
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
              // A list arriving with any other wire type is skipped, leaving Post_list as it was.
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  Post_list = new System.Collections.Generic.List<getPostList>();
                  // The element count comes from the list header, so exactly that many entries are
                  // read. A count of 0 yields an empty but non-null list that Write will still
                  // emit.
                  Thrift.Protocol.TList _list2 = iprot.ReadListBegin();
                  for( int _i1 = 0; _i1 < _list2.Count; ++_i1)
                  {
                    getPostList _elem3;
                    _elem3 = new getPostList();
                    _elem3.Read(iprot);
                    Post_list.Add(_elem3);
                  }
                  // ReadListEnd follows the last element so the protocol leaves the list before
                  // ReadFieldEnd.
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I64) {
                Server_time = iprot.ReadI64();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getPostRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (Post_list != null && __isset.post_list) {
          field.Name = "post_list";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          {
            // The header declares Struct elements and the current Count. With three entries it
            // announces 3, and the loop then writes three structs in list order.
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Post_list.Count));
            foreach (getPostList _iter4 in Post_list)
            {
              _iter4.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // Server_time is tested by its flag only, as a long cannot be null.
        if (__isset.server_time) {
          field.Name = "server_time";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Server_time);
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getPostRetDataInfo(");
      bool __first = true;
      if (Post_list != null && __isset.post_list) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Post_list: ");
        __sb.Append(Post_list);
      }
      if (__isset.server_time) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Server_time: ");
        __sb.Append(Server_time);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
