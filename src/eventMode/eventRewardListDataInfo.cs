/*
 * Wraps one integer event index as field 1 of a Thrift struct, nested as Data inside
 * eventRewardList. Read assigns through the Event_idx property, which sets its __isset flag. Write
 * and ToString then include the index only when that flag is set.
 */
namespace eventMode {

  [System.Serializable()]
  public class eventRewardListDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool event_idx;
    }

    private int _event_idx;

    public Isset __isset;

    public eventRewardListDataInfo() {
    }

    public int Event_idx {
      get {
        return _event_idx;
      }
      set {
        // Only this setter marks the index as present, so an index left at its default 0 without
        // being assigned is not sent.
        this.__isset.event_idx = true;
        this._event_idx = value;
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
              // An ID 1 field carrying any type other than I32 is skipped, which leaves the index
              // unset.
              if (field.Type == Thrift.Protocol.TType.I32) {
                Event_idx = iprot.ReadI32();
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
        // Reached only after the stop marker breaks the loop above.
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("eventRewardListDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // After Event_idx = 0 the flag is true and the field is written as I32 0. On a fresh
        // object, nothing is written but the stop marker.
        if (__isset.event_idx) {
          field.Name = "event_idx";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Event_idx);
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("eventRewardListDataInfo(");
      bool __first = true;
      // An assigned index of 7 renders as "eventRewardListDataInfo(Event_idx: 7)".
      if (__isset.event_idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Event_idx: ");
        __sb.Append(Event_idx);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
