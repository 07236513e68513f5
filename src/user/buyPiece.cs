/*
 * Pairs a string with a nested buyPieceDataInfo and moves both to and from a Thrift protocol
 * stream as fields 1 and 2, the nested one through its own Read and Write. Setters raise flags in
 * __isset, and Write and ToString emit a field only when it is flagged and non-null.
 */
namespace user {

  [System.Serializable()]
  public class buyPiece : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Both flags start false and turn true on any setter call, null included.
    /// </summary>
    [System.Serializable()]
    public struct Isset {
      public bool call;
      public bool data;
    }

    private string _call;
    private buyPieceDataInfo _data;

    public Isset __isset;

    public buyPiece() {
    }

    public string Call {
      get {
        return _call;
      }
      set {
        this.__isset.call = true;
        this._call = value;
      }
    }

    public buyPieceDataInfo Data {
      get {
        return _data;
      }
      set {
        this.__isset.data = true;
        this._data = value;
      }
    }

    /// <summary>
    /// Field 1 must arrive as a string and field 2 as a struct; any other type, and any other ID,
    /// is skipped so the stream stays aligned.
    /// </summary>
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
              if (field.Type == Thrift.Protocol.TType.String) {
                Call = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // A fresh instance is made before reading, so a repeated field 2 leaves only the
                // last copy in Data.
                Data = new buyPieceDataInfo();
                Data.Read(iprot);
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

    /// <summary>
    /// Emits call, then data, each only if flagged and non-null, then the stop marker that Read
    /// relies on.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("buyPiece");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (Call != null && __isset.call) {
          field.Name = "call";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Call);
          oprot.WriteFieldEnd();
        }
        if (Data != null && __isset.data) {
          field.Name = "data";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          Data.Write(oprot);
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

    /// <summary>
    /// With only Call = "a" set, this gives buyPiece(Call: a).
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("buyPiece(");
      bool __first = true;
      if (Call != null && __isset.call) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Call: ");
        __sb.Append(Call);
      }
      if (Data != null && __isset.data) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Data: ");
        __sb.Append(Data== null ? "<null>" : Data.ToString());
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
