/*
 * Holds Os as a 16-bit integer, Type as a string and Ver as a 32-bit integer, and serializes them
 * with Thrift as field IDs 1, 2 and 3. The two integer fields cannot be null, so Write and
 * ToString gate them on their __isset flag alone, while Type also needs a non-null value. Read
 * assigns through the setters, which is what turns the flags on for values that came from the
 * stream.
 */
namespace main {

  [System.Serializable()]
  public class initDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      public bool os;
      public bool type;
      public bool ver;
    }

    /// <summary>
    /// The integer backing fields default to 0. Only the flags tell an unset Os or Ver from an
    /// explicit 0.
    /// </summary>
    private short _os;
    private string _type;
    private int _ver;

    public Isset __isset;

    public initDataInfo() {
    }

    public short Os {
      get {
        return _os;
      }
      set {
        this.__isset.os = true;
        this._os = value;
      }
    }

    public string Type {
      get {
        return _type;
      }
      set {
        this.__isset.type = true;
        this._type = value;
      }
    }

    public int Ver {
      get {
        return _ver;
      }
      set {
        this.__isset.ver = true;
        this._ver = value;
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
              // The wire type must match exactly. An Os sent as I32 is skipped, so a fresh object
              // keeps Os at 0 with its flag false.
              if (field.Type == Thrift.Protocol.TType.I16) {
                Os = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String) {
                Type = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Ver = iprot.ReadI32();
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
        // Runs even when a field read throws, keeping the nesting count balanced for the caller.
        iprot.DecrementRecursionDepth();
      }
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("initDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Only the flag decides here: assigning Os = 0 writes a 0, while never assigning Os writes
        // nothing.
        if (__isset.os) {
          field.Name = "os";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Os);
          oprot.WriteFieldEnd();
        }
        // Type is a string, so it also needs a non-null value to be written.
        if (Type != null && __isset.type) {
          field.Name = "type";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Type);
          oprot.WriteFieldEnd();
        }
        if (__isset.ver) {
          field.Name = "ver";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Ver);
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("initDataInfo(");
      bool __first = true;
      // Mirrors Write's conditions. For example, Os 2 and Ver 7 set with Type unset prints
      // initDataInfo(Os: 2, Ver: 7).
      if (__isset.os) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Os: ");
        __sb.Append(Os);
      }
      if (Type != null && __isset.type) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Type: ");
        __sb.Append(Type);
      }
      if (__isset.ver) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Ver: ");
        __sb.Append(Ver);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
