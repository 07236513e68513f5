/*
 * Holds one optional list of updateScoreCollection records and moves it to and from a Thrift
 * protocol stream as field 1. Read walks the incoming fields until the stop marker, builds a fresh
 * list, and lets each element read itself from the same protocol. Write emits the list only when
 * it is both non-null and flagged as set. It always ends with a stop marker, so a reader on the
 * other side knows where the struct ends. The __isset flag links the property setter to Write and
 * ToString.
 */
namespace user {

  [System.Serializable()]
  public class updateScoreList : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Tracks which fields were assigned; a new instance has the flag false, so nothing but the
    /// stop marker is written until Collection is set.
    /// </summary>
    [System.Serializable()]
    public struct Isset {
      public bool collection;
    }

    private System.Collections.Generic.List<updateScoreCollection> _collection;

    public Isset __isset;

    public updateScoreList() {
    }

    public System.Collections.Generic.List<updateScoreCollection> Collection {
      get {
        return _collection;
      }
      // Any assignment marks the field set, including null; Write and ToString still leave out a
      // null list because they test both conditions.
      set {
        this.__isset.collection = true;
        this._collection = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Raises the protocol's nesting depth before reading; the finally block lowers it again even
      // when a nested element Read throws, so the counter returns to its value on entry.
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
              // A field 1 of any type other than List is skipped rather than read, which keeps the
              // stream aligned for the fields after it.
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // A new list replaces any earlier one, so if field 1 arrives twice only the last
                  // copy survives; a list header with Count 0 leaves Collection set and empty.
                  Collection = new System.Collections.Generic.List<updateScoreCollection>();
                  Thrift.Protocol.TList _list2 = iprot.ReadListBegin();
                  for( int _i1 = 0; _i1 < _list2.Count; ++_i1)
                  {
                    updateScoreCollection _elem3;
                    _elem3 = new updateScoreCollection();
                    _elem3.Read(iprot);
                    Collection.Add(_elem3);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              // Unknown field IDs are skipped whole, so extra fields from a sender do not stop the
              // rest from being read.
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("updateScoreList");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (Collection != null && __isset.collection) {
          field.Name = "collection";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Collection.Count));
            foreach (updateScoreCollection _iter4 in Collection)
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("updateScoreList(");
      bool __first = true;
      if (Collection != null && __isset.collection) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Collection: ");
        __sb.Append(Collection);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
