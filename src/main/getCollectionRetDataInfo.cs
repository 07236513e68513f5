/*
 * Holds three integers and a list of getCollectionItem entries, and reads or writes them over a
 * Thrift protocol. The setters raise __isset flags. Write includes an integer field whenever its
 * flag is set, and includes the list only when it is also non-null. Read fills the fields in
 * stream order and builds each list element with getCollectionItem.Read, so the element's own
 * field and type rules apply inside the list.
 */
namespace main {

  [System.Serializable()]
  public class getCollectionRetDataInfo : Thrift.Protocol.TBase
  {
    /// <summary>
    /// For the three int fields these flags are the only sign of presence. For Item_list, Write
    /// also needs the list to be non-null.
    /// </summary>
    [System.Serializable()]
    public struct Isset {
      public bool idx;
      public bool music_idx;
      public bool piece_cnt;
      public bool item_list;
    }

    private int _idx;
    private int _music_idx;
    private int _piece_cnt;
    private System.Collections.Generic.List<getCollectionItem> _item_list;

    public Isset __isset;

    public getCollectionRetDataInfo() {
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

    public int Music_idx {
      get {
        return _music_idx;
      }
      set {
        this.__isset.music_idx = true;
        this._music_idx = value;
      }
    }

    public int Piece_cnt {
      get {
        return _piece_cnt;
      }
      set {
        this.__isset.piece_cnt = true;
        this._piece_cnt = value;
      }
    }

    public System.Collections.Generic.List<getCollectionItem> Item_list {
      get {
        return _item_list;
      }
      // Stores the caller's list itself; adding to it afterwards changes what Write sends.
      set {
        this.__isset.item_list = true;
        this._item_list = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Each getCollectionItem read below raises the depth once more inside this level, and the
      // finally block restores it on the way out.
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
          // Field order on the wire does not matter. A repeated ID overwrites the earlier value,
          // and unknown IDs or wrong wire types are skipped.
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Idx = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Music_idx = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Piece_cnt = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // A new list replaces any existing one, so a repeated field 4 keeps only the
                  // last list read. A header count of 0 still yields an empty list with its flag
                  // set, and a count of 2 reads two elements in order.
                  Item_list = new System.Collections.Generic.List<getCollectionItem>();
                  Thrift.Protocol.TList _list0 = iprot.ReadListBegin();
                  for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                  {
                    getCollectionItem _elem2;
                    _elem2 = new getCollectionItem();
                    _elem2.Read(iprot);
                    Item_list.Add(_elem2);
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getCollectionRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // The integer fields are written on their flags alone, so Idx = 0 that was set explicitly
        // still goes out.
        if (__isset.idx) {
          field.Name = "idx";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Idx);
          oprot.WriteFieldEnd();
        }
        if (__isset.music_idx) {
          field.Name = "music_idx";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Music_idx);
          oprot.WriteFieldEnd();
        }
        if (__isset.piece_cnt) {
          field.Name = "piece_cnt";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Piece_cnt);
          oprot.WriteFieldEnd();
        }
        // Item_list is the one reference-type field here, so a list that was assigned null is left
        // out despite its flag.
        if (Item_list != null && __isset.item_list) {
          field.Name = "item_list";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          {
            // The header records the element type as struct and the current Count. Each element
            // then writes its own fields and Stop marker.
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Item_list.Count));
            foreach (getCollectionItem _iter3 in Item_list)
            {
              _iter3.Write(oprot);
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getCollectionRetDataInfo(");
      bool __first = true;
      // Fields are printed in ID order with a comma between them. With Idx = 1 and Piece_cnt = 4
      // set, the output is getCollectionRetDataInfo(Idx: 1, Piece_cnt: 4).
      if (__isset.idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Idx: ");
        __sb.Append(Idx);
      }
      if (__isset.music_idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Music_idx: ");
        __sb.Append(Music_idx);
      }
      if (__isset.piece_cnt) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Piece_cnt: ");
        __sb.Append(Piece_cnt);
      }
      if (Item_list != null && __isset.item_list) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Item_list: ");
        // Prints the list through its own ToString, which for a .NET List is its type name, not
        // its contents.
        __sb.Append(Item_list);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
