/*
 * Carries two optional strings, an order id (field 1) and a product id (field 2), and moves them
 * to and from a Thrift protocol stream. Each property setter raises a flag in __isset. Write and
 * ToString include a field only when its flag is set and its value is non-null, so an unset or
 * null field never reaches the wire. Read walks the incoming fields by numeric id, fills ids 1 and
 * 2 through the setters and skips all others, so what Read produces can be passed straight back to
 * Write.
 */
namespace user {

  [System.Serializable()]
  public class getUnpaidUserCpListRetDataInfo : Thrift.Protocol.TBase
  {
    [System.Serializable()]
    public struct Isset {
      /// <summary>
      /// There is one flag per field, and it turns true once the setter runs, even when null was
      /// assigned.
      /// </summary>
      public bool orderId;
      public bool productId;
    }

    private string _orderId;
    private string _productId;

    public Isset __isset;

    public getUnpaidUserCpListRetDataInfo() {
    }

    public string OrderId {
      get {
        return _orderId;
      }
      set {
        // The flag is raised before the value is stored, so assigning null still marks the field
        // set; Write then leaves it out because of its null check.
        this.__isset.orderId = true;
        this._orderId = value;
      }
    }

    public string ProductId {
      get {
        return _productId;
      }
      set {
        this.__isset.productId = true;
        this._productId = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // This is paired with the decrement in finally, so the protocol's depth count is restored
      // even when a read throws partway through the struct.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          // The Stop marker ends the struct, and fields may arrive in any order before it.
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // A field with the right id but a different wire type is skipped rather than treated
              // as an error, and OrderId and its flag keep whatever they held before.
              if (field.Type == Thrift.Protocol.TType.String) {
                OrderId = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String) {
                ProductId = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Ids this class does not handle are consumed with Skip, so extra fields in the stream
            // do not break parsing.
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Fields missing from the stream are never cleared, so reading into a reused instance
          // keeps the earlier values for them.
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getUnpaidUserCpListRetDataInfo");
        oprot.WriteStructBegin(struc);
        // One TField instance is reused for every field written.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (OrderId != null && __isset.orderId) {
          field.Name = "orderId";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(OrderId);
          oprot.WriteFieldEnd();
        }
        if (ProductId != null && __isset.productId) {
          field.Name = "productId";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(ProductId);
          oprot.WriteFieldEnd();
        }
        // The Stop marker is what Read's loop waits for; without it a reader would keep consuming
        // past this struct.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getUnpaidUserCpListRetDataInfo(");
      // __first keeps the separator off the first printed field: with both fields set the text is
      // getUnpaidUserCpListRetDataInfo(OrderId: A, ProductId: B), and with only ProductId set it
      // is getUnpaidUserCpListRetDataInfo(ProductId: B).
      bool __first = true;
      if (OrderId != null && __isset.orderId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("OrderId: ");
        __sb.Append(OrderId);
      }
      if (ProductId != null && __isset.productId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ProductId: ");
        __sb.Append(ProductId);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
