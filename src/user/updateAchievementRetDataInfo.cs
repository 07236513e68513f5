/*
 * Holds the single optional 32-bit achievement value returned from an achievement update, and
 * converts it to and from the Thrift wire format. The Achievement setter raises a flag in __isset,
 * and both Write and ToString check that flag. A value left at its default of 0 is therefore not
 * sent unless it was assigned. Read assigns through the setter, so a value read from the wire
 * counts as set.
 */
namespace user {

  [System.Serializable()]
  public class updateAchievementRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool achievement;
    }

    private int _achievement;

    /// <summary>
    /// This is public, so a caller can clear a flag to drop the field from Write and ToString
    /// without changing the stored value.
    /// </summary>
    public Isset __isset;

    public updateAchievementRetDataInfo() {
    }

    public int Achievement {
      get {
        return _achievement;
      }
      set {
        this.__isset.achievement = true;
        this._achievement = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // This tracks nesting depth on the protocol. The finally block below undoes the count even
      // when a read throws, so a failed message does not leave the depth raised.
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
              // If field 1 arrives with any type other than I32, it is skipped, and Achievement
              // and its flag stay as they were.
              if (field.Type == Thrift.Protocol.TType.I32) {
                Achievement = iprot.ReadI32();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("updateAchievementRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.achievement) {
          field.Name = "achievement";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Achievement);
          oprot.WriteFieldEnd();
        }
        // The stop marker ends the reader's field loop. Without it, Read on the other side would
        // go on consuming bytes past this struct.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("updateAchievementRetDataInfo(");
      bool __first = true;
      if (__isset.achievement) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Achievement: ");
        __sb.Append(Achievement);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
