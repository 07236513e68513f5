/*
 * Holds one optional 32-bit integer and moves it to and from a Thrift protocol stream. The Idx
 * setter marks the value present in __isset. Read assigns through that setter, and Write and
 * ToString emit the value only when the mark is set.
 */
namespace post {

  [System.Serializable()]
  public class deletePostRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool idx;
    }

    private int _idx;

    /// <summary>
    /// Tracks whether Idx was ever assigned. A new instance has it false, so Write emits only the
    /// stop marker even though _idx holds 0.
    /// </summary>
    public Isset __isset;

    public deletePostRetDataInfo() {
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
            // Field 1 is accepted only as I32. Any other type, and any unknown id, is skipped so
            // the reader moves on to the next field.
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Idx = iprot.ReadI32();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("deletePostRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Setting Idx to 0 still writes field 1 with value 0, because presence comes from the flag
        // and not from the value.
        if (__isset.idx) {
          field.Name = "idx";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Idx);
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("deletePostRetDataInfo(");
      bool __first = true;
      // With Idx = 7 the result is "deletePostReturnDataInfo(Idx: 7)"; an unset instance gives
      // "deletePostRetDataInfo()".
      if (__isset.idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Idx: ");
        __sb.Append(Idx);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
