/*
 * Represents a payload with no properties. Read consumes and skips every field until the stop
 * marker, and Write emits only an empty struct. A stream that carries fields for this struct still
 * reads through to its end, but their contents are discarded. ToString always returns
 * hibernationLogRetDataInfo().
 */
namespace user {

  [System.Serializable()]
  public class hibernationLogRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
    }


    public Isset __isset;

    public hibernationLogRetDataInfo() {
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
            default: 
              // Every field lands here, and each is skipped by its declared type so the stream
              // stays aligned for whatever follows this struct.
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("hibernationLogRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("hibernationLogRetDataInfo(");
      bool __first = true;
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
