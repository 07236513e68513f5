/*
 * Holds one optional 32-bit integer and moves it to and from a Thrift protocol as field 1. Setting
 * Music_idx also sets its flag in __isset. Write emits the field only when that flag is true, and
 * Read sets the property, and so the flag, only when field 1 arrives as an I32. An unset value
 * therefore round-trips as absent rather than as zero.
 */
namespace user {

  [System.Serializable()]
  public class buyExtraModeRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      /// <summary>
      /// True once Music_idx has been assigned, even to 0; this flag, not the value, decides
      /// whether the field is serialized.
      /// </summary>
      public bool music_idx;
    }

    private int _music_idx;

    public Isset __isset;

    public buyExtraModeRetDataInfo() {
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

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Raises the protocol's nesting depth for this struct; the finally block lowers it again, so
      // the count stays balanced even if reading throws.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          // The Stop marker that Write emits after its fields is what ends this loop.
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Music_idx = iprot.ReadI32();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("buyExtraModeRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.music_idx) {
          field.Name = "music_idx";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Music_idx);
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("buyExtraModeRetDataInfo(");
      bool __first = true;
      // Example: with Music_idx = 7 the result is "buyExtraModeRetDataInfo(Music_idx: 7)"; if it
      // was never set, the result is "buyExtraModeRetDataInfo()".
      if (__isset.music_idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Music_idx: ");
        __sb.Append(Music_idx);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
