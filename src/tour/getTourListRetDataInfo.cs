/*
 * Holds an optional Title string and an optional integer Tour_idx, serialized as Thrift fields 1
 * and 2; getTourListReturn reads and writes instances one by one as list elements. Setters flag
 * presence and Read assigns through them. Write emits Title only when it is flagged and non-null,
 * and Tour_idx whenever it is flagged.
 */
namespace tour {

  [System.Serializable()]
  public class getTourListRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool title;
      public bool tour_idx;
    }

    private string _title;
    private int _tour_idx;

    public Isset __isset;

    public getTourListRetDataInfo() {
    }

    public string Title {
      get {
        return _title;
      }
      set {
        this.__isset.title = true;
        this._title = value;
      }
    }

    /// <summary>
    /// Defaults to 0 and stays unsent until assigned; after assignment, 0 is sent.
    /// </summary>
    public int Tour_idx {
      get {
        return _tour_idx;
      }
      set {
        this.__isset.tour_idx = true;
        this._tour_idx = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Matched by the decrement in finally, so the depth count is restored even when reading
      // fails partway.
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
          // ID 1 must be String and ID 2 must be I32; mismatched types and unknown IDs are skipped
          // and leave the property and its flag unchanged. A repeated ID keeps the last value
          // read.
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.String) {
                Title = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Tour_idx = iprot.ReadI32();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getTourListRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (Title != null && __isset.title) {
          field.Name = "title";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Title);
          oprot.WriteFieldEnd();
        }
        // Presence alone decides here, because an int has no null state.
        if (__isset.tour_idx) {
          field.Name = "tour_idx";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Tour_idx);
          oprot.WriteFieldEnd();
        }
        // The Stop marker is what ends Read's loop, including when this struct is read as one
        // element of a list.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getTourListRetDataInfo(");
      // For example, Title "A" and Tour_idx 3 give getTourListRetDataInfo(Title: A, Tour_idx: 3).
      bool __first = true;
      if (Title != null && __isset.title) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Title: ");
        __sb.Append(Title);
      }
      if (__isset.tour_idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Tour_idx: ");
        __sb.Append(Tour_idx);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
