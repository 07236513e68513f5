/*
 * Holds four numeric values (idx, u_cp, u_gold, u_mp) and moves them to and from a Thrift protocol
 * stream as struct fields 1 to 4. Each property setter raises the matching flag in __isset. Write
 * and ToString include only flagged fields, so a value that was never assigned is left out rather
 * than sent as zero. Read assigns through the same setters, so every field that arrives in the
 * stream is flagged and is written again if the object is sent on.
 */
namespace user {

  [System.Serializable()]
  public class buyPieceRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      /// <summary>
      /// One flag per field, all false at construction; only the property setters turn them on and
      /// nothing in the class turns them off.
      /// </summary>
      public bool idx;
      public bool u_cp;
      public bool u_gold;
      public bool u_mp;
    }

    private int _idx;
    private int _u_cp;
    /// <summary>
    /// The only 64-bit field, read and written as I64, so a field 3 that arrives typed I32 is
    /// skipped and U_gold keeps its previous value and flag.
    /// </summary>
    private long _u_gold;
    private int _u_mp;

    public Isset __isset;

    public buyPieceRetDataInfo() {
    }

    public int Idx {
      get {
        return _idx;
      }
      set {
        // Assigning even 0 marks the field present, so Write will send it.
        this.__isset.idx = true;
        this._idx = value;
      }
    }

    public int U_cp {
      get {
        return _u_cp;
      }
      set {
        this.__isset.u_cp = true;
        this._u_cp = value;
      }
    }

    public long U_gold {
      get {
        return _u_gold;
      }
      set {
        this.__isset.u_gold = true;
        this._u_gold = value;
      }
    }

    public int U_mp {
      get {
        return _u_mp;
      }
      set {
        this.__isset.u_mp = true;
        this._u_mp = value;
      }
    }

    /// <summary>
    /// Reads field headers until the Stop marker and dispatches on field ID. An unknown ID, or a
    /// known ID with an unexpected wire type, is skipped, so that property keeps its previous value
    /// and flag. Flags are not cleared first, so reading into a reused object keeps earlier values
    /// for fields the stream omits, and a repeated ID overwrites the earlier value.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Paired with the decrement in finally, so the protocol's depth count is restored even when
      // reading throws.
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
              if (field.Type == Thrift.Protocol.TType.I32) {
                Idx = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                U_cp = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I64) {
                U_gold = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                U_mp = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Called after every field, including skipped ones, to keep the protocol's framing in
          // step.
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
    /// Writes the flagged fields in ascending ID order, then the Stop marker that Read's loop waits
    /// for. One TField instance is reused, with its name, type and ID reset before each header.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("buyPieceRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.idx) {
          field.Name = "idx";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Idx);
          oprot.WriteFieldEnd();
        }
        if (__isset.u_cp) {
          field.Name = "u_cp";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(U_cp);
          oprot.WriteFieldEnd();
        }
        if (__isset.u_gold) {
          field.Name = "u_gold";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(U_gold);
          oprot.WriteFieldEnd();
        }
        if (__isset.u_mp) {
          field.Name = "u_mp";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(U_mp);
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
    /// Lists only flagged fields; __first puts ", " between entries but not before the first. With
    /// Idx = 3 and U_mp = 7 set, the result is "buyPieceRetDataInfo(Idx: 3, U_mp: 7)", and with
    /// nothing set it is "buyPieceRetDataInfo()".
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("buyPieceRetDataInfo(");
      bool __first = true;
      if (__isset.idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Idx: ");
        __sb.Append(Idx);
      }
      if (__isset.u_cp) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_cp: ");
        __sb.Append(U_cp);
      }
      if (__isset.u_gold) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_gold: ");
        __sb.Append(U_gold);
      }
      if (__isset.u_mp) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_mp: ");
        __sb.Append(U_mp);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
