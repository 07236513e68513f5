/*
 * Carries a list of musicData records plus three identifier strings and serializes them with
 * Thrift. Read rebuilds the list by taking the element count from the list header and calling
 * musicData.Read once per element on the shared protocol. Write does the reverse, writing a
 * Struct-typed list header with the current count and then each element. Each setter flags its
 * field in __isset, and only flagged, non-null fields are written or printed.
 */
namespace user {

  [System.Serializable()]
  public class userPurchaseRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool music_data;
      public bool pay_id;
      public bool product_id;
      public bool purchase_id;
    }

    /// <summary>
    /// Held by reference: the setter stores the given list without copying, so later changes made
    /// by the caller show up in Write.
    /// </summary>
    private System.Collections.Generic.List<musicData> _music_data;
    private string _pay_id;
    private string _product_id;
    private string _purchase_id;

    public Isset __isset;

    public userPurchaseRetDataInfo() {
    }

    public System.Collections.Generic.List<musicData> Music_data {
      get {
        return _music_data;
      }
      set {
        this.__isset.music_data = true;
        this._music_data = value;
      }
    }

    public string Pay_id {
      get {
        return _pay_id;
      }
      set {
        this.__isset.pay_id = true;
        this._pay_id = value;
      }
    }

    public string Product_id {
      get {
        return _product_id;
      }
      set {
        this.__isset.product_id = true;
        this._product_id = value;
      }
    }

    public string Purchase_id {
      get {
        return _purchase_id;
      }
      set {
        this.__isset.purchase_id = true;
        this._purchase_id = value;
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
                  // A fresh list replaces any earlier one, so a repeated field 1 keeps only the
                  // last list rather than appending.
                  Music_data = new System.Collections.Generic.List<musicData>();
                  // The header gives the element count. A count of 3 runs the loop three times,
                  // and a count of 0 leaves an empty but flagged list.
                  Thrift.Protocol.TList _list2 = iprot.ReadListBegin();
                  for( int _i1 = 0; _i1 < _list2.Count; ++_i1)
                  {
                    musicData _elem3;
                    // Each element is a new musicData that consumes its own struct from the stream
                    // before the next one starts.
                    _elem3 = new musicData();
                    _elem3.Read(iprot);
                    Music_data.Add(_elem3);
                  }
                  // Must follow the last element so the protocol closes the list before the outer
                  // ReadFieldEnd.
                  iprot.ReadListEnd();
                }
              } else { 
                // A non-list value under ID 1 is skipped, and Music_data stays as it was.
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String) {
                Pay_id = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.String) {
                Product_id = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.String) {
                Purchase_id = iprot.ReadString();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("userPurchaseRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // An assigned empty list is still written, as a list of zero elements. Only a null or
        // unflagged list is omitted.
        if (Music_data != null && __isset.music_data) {
          field.Name = "music_data";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          {
            // The declared element type Struct and the count must match what follows, because a
            // reader relies on them to know how many structs to read.
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Music_data.Count));
            foreach (musicData _iter4 in Music_data)
            {
              _iter4.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // The strings follow in ID order 2 to 4, each only if flagged and non-null.
        if (Pay_id != null && __isset.pay_id) {
          field.Name = "pay_id";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Pay_id);
          oprot.WriteFieldEnd();
        }
        if (Product_id != null && __isset.product_id) {
          field.Name = "product_id";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Product_id);
          oprot.WriteFieldEnd();
        }
        if (Purchase_id != null && __isset.purchase_id) {
          field.Name = "purchase_id";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Purchase_id);
          oprot.WriteFieldEnd();
        }
        // The Stop marker ends the field sequence for the reader's loop.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("userPurchaseRetDataInfo(");
      // Separator flag. For example, with only Pay_id = "p" and Purchase_id = "q" set, the result
      // is userPurchaseRetDataInfo(Pay_id: p, Purchase_id: q).
      bool __first = true;
      if (Music_data != null && __isset.music_data) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Music_data: ");
        __sb.Append(Music_data);
      }
      if (Pay_id != null && __isset.pay_id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Pay_id: ");
        __sb.Append(Pay_id);
      }
      if (Product_id != null && __isset.product_id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Product_id: ");
        __sb.Append(Product_id);
      }
      if (Purchase_id != null && __isset.purchase_id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Purchase_id: ");
        __sb.Append(Purchase_id);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
