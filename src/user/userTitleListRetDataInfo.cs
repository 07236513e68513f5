/*
 * Wraps one optional list of 32-bit integers as a Thrift struct whose only field has ID 1. It uses
 * the same set-flag scheme as the other structs here: the Title setter marks the field, and Write
 * and ToString skip the field when it is unmarked or null.
 */
namespace user {

  [System.Serializable()]
  public class userTitleListRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool title;
    }

    private System.Collections.Generic.List<int> _title;

    public Isset __isset;

    public userTitleListRetDataInfo() {
    }

    /// <summary>
    /// The getter returns the stored list itself, so adding to that list changes what Write sends
    /// without touching the flag.
    /// </summary>
    public System.Collections.Generic.List<int> Title {
      get {
        return _title;
      }
      set {
        this.__isset.title = true;
        this._title = value;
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
                  // Each read replaces the list with a new one, so entries from an earlier read or
                  // assignment do not carry over; assigning through Title also sets the flag.
                  Title = new System.Collections.Generic.List<int>();
                  Thrift.Protocol.TList _list2 = iprot.ReadListBegin();
                  // The element count comes from the list header; a header count of 0 leaves an
                  // empty list that is still marked as set.
                  for( int _i1 = 0; _i1 < _list2.Count; ++_i1)
                  {
                    int _elem3;
                    _elem3 = iprot.ReadI32();
                    Title.Add(_elem3);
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("userTitleListRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (Title != null && __isset.title) {
          field.Name = "title";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          {
            // The header carries the element type and Title.Count ahead of the elements, so the
            // reader knows how many I32 values follow; an empty list still writes a header with
            // count 0.
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.I32, Title.Count));
            foreach (int _iter4 in Title)
            {
              oprot.WriteI32(_iter4);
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("userTitleListRetDataInfo(");
      bool __first = true;
      if (Title != null && __isset.title) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Title: ");
        __sb.Append(Title);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
