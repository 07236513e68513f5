/*
 * Holds six int values under IDs 1 to 6 and converts them to and from a Thrift struct. Because the
 * fields are value types, presence is tracked only by the __isset flags that each setter turns on.
 * Write and ToString rely on those flags rather than on the values. Read sets a flag for each
 * field it decodes, so a round trip keeps apart a field set to 0 and a field never set.
 */
namespace user {

  [System.Serializable()]
  public class getDiamondBonusRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool bonus1;
      public bool bonus2;
      public bool bonus3;
      public bool bonus4;
      public bool bonus5;
      public bool bonus6;
    }

    /// <summary>
    /// The backing ints start at 0. Without the matching flag, that 0 is never sent or printed.
    /// </summary>
    private int _bonus1;
    private int _bonus2;
    private int _bonus3;
    private int _bonus4;
    private int _bonus5;
    private int _bonus6;

    /// <summary>
    /// Flags can be set or cleared directly. Clearing one hides the field from Write and ToString,
    /// while the property still returns its last value.
    /// </summary>
    public Isset __isset;

    public getDiamondBonusRetDataInfo() {
    }

    public int Bonus1 {
      get {
        return _bonus1;
      }
      set {
        this.__isset.bonus1 = true;
        this._bonus1 = value;
      }
    }

    public int Bonus2 {
      get {
        return _bonus2;
      }
      set {
        this.__isset.bonus2 = true;
        this._bonus2 = value;
      }
    }

    public int Bonus3 {
      get {
        return _bonus3;
      }
      set {
        this.__isset.bonus3 = true;
        this._bonus3 = value;
      }
    }

    public int Bonus4 {
      get {
        return _bonus4;
      }
      set {
        this.__isset.bonus4 = true;
        this._bonus4 = value;
      }
    }

    public int Bonus5 {
      get {
        return _bonus5;
      }
      set {
        this.__isset.bonus5 = true;
        this._bonus5 = value;
      }
    }

    public int Bonus6 {
      get {
        return _bonus6;
      }
      set {
        this.__isset.bonus6 = true;
        this._bonus6 = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // The decrement in the finally block balances this on every exit, so nested depth stays
      // correct even if a read fails.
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
          // IDs 1 to 6 each map to one property and are accepted only as I32. A field 4 sent as a
          // string is skipped, and Bonus4 stays as it was. IDs outside 1 to 6 are skipped too.
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // Assigning through the property sets the flag, so any value read, including 0,
                // counts as present.
                Bonus1 = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Bonus2 = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Bonus3 = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Bonus4 = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Bonus5 = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Bonus6 = iprot.ReadI32();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getDiamondBonusRetDataInfo");
        oprot.WriteStructBegin(struc);
        // One TField instance serves all six fields. Name, Type and ID are each reassigned before
        // every WriteFieldBegin.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Only the flag is checked here. Bonus1 assigned 0 is written as 0, while a Bonus1 never
        // assigned is left out, and a reader then gets 0 with the flag false.
        if (__isset.bonus1) {
          field.Name = "bonus1";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Bonus1);
          oprot.WriteFieldEnd();
        }
        if (__isset.bonus2) {
          field.Name = "bonus2";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Bonus2);
          oprot.WriteFieldEnd();
        }
        if (__isset.bonus3) {
          field.Name = "bonus3";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Bonus3);
          oprot.WriteFieldEnd();
        }
        if (__isset.bonus4) {
          field.Name = "bonus4";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Bonus4);
          oprot.WriteFieldEnd();
        }
        if (__isset.bonus5) {
          field.Name = "bonus5";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Bonus5);
          oprot.WriteFieldEnd();
        }
        if (__isset.bonus6) {
          field.Name = "bonus6";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Bonus6);
          oprot.WriteFieldEnd();
        }
        // The Stop marker ends the reader's field loop. Fields must all be written before it.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getDiamondBonusRetDataInfo(");
      // With Bonus2 = 5 and Bonus6 = 0 set and the rest unset, the output is
      // getDiamondBonusRetDataInfo(Bonus2: 5, Bonus6: 0).
      bool __first = true;
      if (__isset.bonus1) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Bonus1: ");
        __sb.Append(Bonus1);
      }
      if (__isset.bonus2) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Bonus2: ");
        __sb.Append(Bonus2);
      }
      if (__isset.bonus3) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Bonus3: ");
        __sb.Append(Bonus3);
      }
      if (__isset.bonus4) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Bonus4: ");
        __sb.Append(Bonus4);
      }
      if (__isset.bonus5) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Bonus5: ");
        __sb.Append(Bonus5);
      }
      if (__isset.bonus6) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Bonus6: ");
        __sb.Append(Bonus6);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
