/*
 * Result payload holding a single transfer_id string under Thrift field ID 1, nested as field 4
 * inside getTransferIdReturn. The setter marks presence and Read fills the value through that
 * setter. Write and ToString include the value only when it is both flagged and non-null, so an
 * empty instance encodes to just a Stop marker.
 */
namespace user {

  [System.Serializable()]
  public class getTransferIdRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool transfer_id;
    }

    private string _transfer_id;

    public Isset __isset;

    public getTransferIdRetDataInfo() {
    }

    public string Transfer_id {
      get {
        return _transfer_id;
      }
      set {
        // Null is accepted and flagged, but a null value is not written.
        this.__isset.transfer_id = true;
        this._transfer_id = value;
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
          // Any other ID, or an ID 1 that is not a string, is skipped. If ID 1 repeats, the last
          // string is kept.
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.String) {
                Transfer_id = iprot.ReadString();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getTransferIdRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (Transfer_id != null && __isset.transfer_id) {
          field.Name = "transfer_id";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Transfer_id);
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getTransferIdRetDataInfo(");
      bool __first = true;
      // With no transfer id the result is "getTransferIdRetDataInfo()".
      if (Transfer_id != null && __isset.transfer_id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Transfer_id: ");
        __sb.Append(Transfer_id);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
