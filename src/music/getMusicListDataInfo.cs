/*
 * Wraps a single optional country_code string as Thrift field 1. Read and Write stream it with
 * struct begin and end markers and a trailing stop marker. Presence is tracked in __isset, set by
 * the property setter, and both Write and ToString require the flag and a non-null value before
 * they include the field.
 */
namespace music {

  [System.Serializable()]
  public class getMusicListDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      /// <summary>
      /// Becomes true as soon as Country_code is assigned, even to null, and stays true.
      /// </summary>
      public bool country_code;
    }

    private string _country_code;

    public Isset __isset;

    public getMusicListDataInfo() {
    }

    public string Country_code {
      get {
        return _country_code;
      }
      set {
        this.__isset.country_code = true;
        this._country_code = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Kept balanced by the finally block below, so a failed read does not leave the protocol's
      // depth count raised.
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
            // Field 1 is accepted only as a string; any other ID or type is skipped, and the loop
            // continues until the stop marker.
            case 1:
              if (field.Type == Thrift.Protocol.TType.String) {
                Country_code = iprot.ReadString();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getMusicListDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // An empty string is non-null and so is still written; only null or an unset flag leaves
        // the field out.
        if (Country_code != null && __isset.country_code) {
          field.Name = "country_code";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Country_code);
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getMusicListDataInfo(");
      bool __first = true;
      // Yields getMusicListDataInfo(Country_code: value) when present, and getMusicListDataInfo()
      // otherwise.
      if (Country_code != null && __isset.country_code) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Country_code: ");
        __sb.Append(Country_code);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
