/*
 * Carries the result of a score update: two int values, a long and a list of updateScoreList
 * entries, each optional and tagged with field IDs 1 to 4. Read fills the fields from a Thrift
 * protocol and hands each list element to updateScoreList.Read, which reads its own nested
 * collection from the same stream. Write mirrors Read and emits only fields whose __isset flag is
 * true; the list must also be non-null. An unset number is therefore omitted rather than sent as
 * 0. ToString prints the same set fields.
 */
namespace user {

  [System.Serializable()]
  public class updateScoreRetDataInfo : Thrift.Protocol.TBase
  {
    /// <summary>
    /// The numeric fields cannot be null, so these flags are the only way to tell an unset 0 from
    /// an assigned 0.
    /// </summary>
    [System.Serializable()]
    public struct Isset {
      public bool event_flg;
      public bool u_ep;
      public bool u_gold;
      public bool update_list;
    }

    private int _event_flg;
    private long _u_ep;
    private int _u_gold;
    private System.Collections.Generic.List<updateScoreList> _update_list;

    public Isset __isset;

    public updateScoreRetDataInfo() {
    }

    /// <summary>
    /// Returns 0 when never assigned; check __isset.event_flg to know whether the value came from
    /// the wire or a setter.
    /// </summary>
    public int Event_flg {
      get {
        return _event_flg;
      }
      set {
        this.__isset.event_flg = true;
        this._event_flg = value;
      }
    }

    public long U_ep {
      get {
        return _u_ep;
      }
      set {
        this.__isset.u_ep = true;
        this._u_ep = value;
      }
    }

    public int U_gold {
      get {
        return _u_gold;
      }
      set {
        this.__isset.u_gold = true;
        this._u_gold = value;
      }
    }

    public System.Collections.Generic.List<updateScoreList> Update_list {
      get {
        return _update_list;
      }
      set {
        this.__isset.update_list = true;
        this._update_list = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        // Loops field by field until the Stop marker; each field is dispatched by its ID, so the
        // order of fields on the wire does not matter.
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // The wire type is checked before reading, so a field 1 of another type is skipped
              // instead of being read as an I32 and misaligning the stream.
              if (field.Type == Thrift.Protocol.TType.I32) {
                Event_flg = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              // Field 2 must be a 64-bit value; an I32 sent under this ID is skipped, not widened.
              if (field.Type == Thrift.Protocol.TType.I64) {
                U_ep = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                U_gold = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // A fresh list is made for each occurrence of field 4. Each element is
                  // constructed and then reads itself, so the nested updateScoreList data is taken
                  // from the current protocol position.
                  Update_list = new System.Collections.Generic.List<updateScoreList>();
                  Thrift.Protocol.TList _list2 = iprot.ReadListBegin();
                  for( int _i1 = 0; _i1 < _list2.Count; ++_i1)
                  {
                    updateScoreList _elem3;
                    _elem3 = new updateScoreList();
                    _elem3.Read(iprot);
                    Update_list.Add(_elem3);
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("updateScoreRetDataInfo");
        oprot.WriteStructBegin(struc);
        // One TField instance is reused; its name, type and ID are overwritten before each
        // WriteFieldBegin, so those three assignments must stay together for each field.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Value fields are guarded only by their flag. For example, after setting only U_gold = 5,
        // just field 3 is written, followed by the stop marker.
        if (__isset.event_flg) {
          field.Name = "event_flg";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Event_flg);
          oprot.WriteFieldEnd();
        }
        if (__isset.u_ep) {
          field.Name = "u_ep";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(U_ep);
          oprot.WriteFieldEnd();
        }
        if (__isset.u_gold) {
          field.Name = "u_gold";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(U_gold);
          oprot.WriteFieldEnd();
        }
        if (Update_list != null && __isset.update_list) {
          field.Name = "update_list";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          {
            // The list header carries the element type Struct and the count; 3 entries give
            // TList(Struct, 3), then each entry writes itself.
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Update_list.Count));
            foreach (updateScoreList _iter4 in Update_list)
            {
              _iter4.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // The stop marker is what ends the reader's field loop on the other side.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("updateScoreRetDataInfo(");
      // __first suppresses the separator before the first printed field; with U_ep = 10 and U_gold
      // = 5 set, the result is updateScoreRetDataInfo(U_ep: 10, U_gold: 5).
      bool __first = true;
      if (__isset.event_flg) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Event_flg: ");
        __sb.Append(Event_flg);
      }
      if (__isset.u_ep) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_ep: ");
        __sb.Append(U_ep);
      }
      if (__isset.u_gold) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_gold: ");
        __sb.Append(U_gold);
      }
      if (Update_list != null && __isset.update_list) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Update_list: ");
        __sb.Append(Update_list);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
