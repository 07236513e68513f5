/*
 * Describes one entry made of eight 32-bit integers and one string, and converts it to and from a
 * Thrift protocol stream using field IDs 1 through 9 in declaration order. Every setter raises its
 * __isset flag, and Read assigns through those setters. Write and ToString emit only flagged
 * fields, in ID order. Integer fields depend on the flag alone, because an unset int still reads
 * as 0, while Resource_name must also be non-null.
 */
namespace main {

  [System.Serializable()]
  public class avatarListRetDataInfo : Thrift.Protocol.TBase
  {
    /// <summary>
    /// One flag per field. An explicitly assigned 0 is written, while a field that was never
    /// assigned is not, even though both read back as 0.
    /// </summary>
    [System.Serializable()]
    public struct Isset {
      public bool buy_type;
      public bool buy_type2;
      public bool down_status;
      public bool event_point;
      public bool idx;
      public bool price;
      public bool price2;
      public bool resource_name;
      public bool value;
    }

    private int _buy_type;
    private int _buy_type2;
    private int _down_status;
    private int _event_point;
    private int _idx;
    private int _price;
    private int _price2;
    private string _resource_name;
    private int _value;

    /// <summary>
    /// Public and mutable, so a caller can clear a flag directly to keep a field off the wire
    /// without changing its stored value.
    /// </summary>
    public Isset __isset;

    public avatarListRetDataInfo() {
    }

    public int Buy_type {
      get {
        return _buy_type;
      }
      set {
        this.__isset.buy_type = true;
        this._buy_type = value;
      }
    }

    public int Buy_type2 {
      get {
        return _buy_type2;
      }
      set {
        this.__isset.buy_type2 = true;
        this._buy_type2 = value;
      }
    }

    public int Down_status {
      get {
        return _down_status;
      }
      set {
        this.__isset.down_status = true;
        this._down_status = value;
      }
    }

    public int Event_point {
      get {
        return _event_point;
      }
      set {
        this.__isset.event_point = true;
        this._event_point = value;
      }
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

    public int Price {
      get {
        return _price;
      }
      set {
        this.__isset.price = true;
        this._price = value;
      }
    }

    public int Price2 {
      get {
        return _price2;
      }
      set {
        this.__isset.price2 = true;
        this._price2 = value;
      }
    }

    public string Resource_name {
      get {
        return _resource_name;
      }
      set {
        this.__isset.resource_name = true;
        this._resource_name = value;
      }
    }

    public int Value {
      get {
        return _value;
      }
      set {
        this.__isset.value = true;
        this._value = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Matched by the decrement in finally, so nested failures leave the protocol's depth counter
      // balanced.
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
              // Each case accepts only the type that matches its field. For example, if ID 1
              // arrives with a non-I32 type it is skipped, and Buy_type stays unflagged unless it
              // was set before.
              if (field.Type == Thrift.Protocol.TType.I32) {
                Buy_type = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Buy_type2 = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Down_status = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Event_point = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Idx = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Price = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Price2 = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 8:
              // Field 8 is the only string field; a string arriving under any other known ID is
              // skipped by that ID's type check.
              if (field.Type == Thrift.Protocol.TType.String) {
                Resource_name = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 9:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Value = iprot.ReadI32();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("avatarListRetDataInfo");
        oprot.WriteStructBegin(struc);
        // A single TField is reused; its name, type and ID are reassigned before each field is
        // begun.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.buy_type) {
          field.Name = "buy_type";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Buy_type);
          oprot.WriteFieldEnd();
        }
        if (__isset.buy_type2) {
          field.Name = "buy_type2";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Buy_type2);
          oprot.WriteFieldEnd();
        }
        if (__isset.down_status) {
          field.Name = "down_status";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Down_status);
          oprot.WriteFieldEnd();
        }
        if (__isset.event_point) {
          field.Name = "event_point";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Event_point);
          oprot.WriteFieldEnd();
        }
        if (__isset.idx) {
          field.Name = "idx";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Idx);
          oprot.WriteFieldEnd();
        }
        if (__isset.price) {
          field.Name = "price";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Price);
          oprot.WriteFieldEnd();
        }
        if (__isset.price2) {
          field.Name = "price2";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Price2);
          oprot.WriteFieldEnd();
        }
        // Only the string field is also checked for null, since assigning null through
        // Resource_name still raises its flag.
        if (Resource_name != null && __isset.resource_name) {
          field.Name = "resource_name";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Resource_name);
          oprot.WriteFieldEnd();
        }
        if (__isset.value) {
          field.Name = "value";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Value);
          oprot.WriteFieldEnd();
        }
        // Terminates the field sequence; the reader's loop stops only when it sees this marker.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("avatarListRetDataInfo(");
      // Example: with only Idx set to 3 and Price set to 0, the result is
      // "avatarListRetDataInfo(Idx: 3, Price: 0)", because the comma is added only from the second
      // printed field on.
      bool __first = true;
      if (__isset.buy_type) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Buy_type: ");
        __sb.Append(Buy_type);
      }
      if (__isset.buy_type2) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Buy_type2: ");
        __sb.Append(Buy_type2);
      }
      if (__isset.down_status) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Down_status: ");
        __sb.Append(Down_status);
      }
      if (__isset.event_point) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Event_point: ");
        __sb.Append(Event_point);
      }
      if (__isset.idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Idx: ");
        __sb.Append(Idx);
      }
      if (__isset.price) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Price: ");
        __sb.Append(Price);
      }
      if (__isset.price2) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Price2: ");
        __sb.Append(Price2);
      }
      if (Resource_name != null && __isset.resource_name) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Resource_name: ");
        __sb.Append(Resource_name);
      }
      if (__isset.value) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Value: ");
        __sb.Append(Value);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
