/*
 * Holds a record of three strings and two 32-bit integers and moves it to and from a Thrift
 * protocol stream. Setters raise flags in __isset, and Read assigns values through the setters as
 * headers arrive. Write and ToString emit only flagged fields, and strings only when they are also
 * non-null. Read and Write each bracket their work with the protocol's recursion-depth counter
 * inside try/finally.
 */
namespace rank {

  [System.Serializable()]
  public class getTotalMusicRankList : Thrift.Protocol.TBase
  {
    /// <summary>
    /// One flag per field, all false at first. Clearing a flag in place removes its field from
    /// Write and ToString output.
    /// </summary>
    [System.Serializable()]
    public struct Isset {
      public bool country;
      public bool id;
      public bool nick;
      public bool rank;
      public bool score;
    }

    private string _country;
    private string _id;
    private string _nick;
    private int _rank;
    private int _score;

    public Isset __isset;

    public getTotalMusicRankList() {
    }

    public string Country {
      get {
        return _country;
      }
      // A null Country still sets the flag. The null tests in Write and ToString are what keep it
      // out.
      set {
        this.__isset.country = true;
        this._country = value;
      }
    }

    public string Id {
      get {
        return _id;
      }
      set {
        this.__isset.id = true;
        this._id = value;
      }
    }

    public string Nick {
      get {
        return _nick;
      }
      set {
        this.__isset.nick = true;
        this._nick = value;
      }
    }

    public int Rank {
      get {
        return _rank;
      }
      set {
        this.__isset.rank = true;
        this._rank = value;
      }
    }

    public int Score {
      get {
        return _score;
      }
      set {
        this.__isset.score = true;
        this._score = value;
      }
    }

    /// <summary>
    /// Consumes field headers until Stop. IDs 1 to 3 expect strings and IDs 4 and 5 expect I32.
    /// Nothing is reset beforehand, so on a reused instance a field missing from the stream keeps
    /// its old value and flag.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Matched by the decrement in finally, so the depth stays balanced if a read throws.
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
                Country = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String) {
                Id = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.String) {
                Nick = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Rank = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Score = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Skips unknown IDs by wire type, so a stream carrying extra fields still reads into
            // the five known ones.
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
    /// Example: with Id = "p1", Nick = null and Rank = 2 assigned, the output is field 2 as "p1"
    /// and field 4 as 2. Nick is flagged but dropped because it is null, and Score is not flagged.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getTotalMusicRankList");
        oprot.WriteStructBegin(struc);
        // Reused for every field, so each block must set Name, Type and ID before WriteFieldBegin.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (Country != null && __isset.country) {
          field.Name = "country";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Country);
          oprot.WriteFieldEnd();
        }
        if (Id != null && __isset.id) {
          field.Name = "id";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Id);
          oprot.WriteFieldEnd();
        }
        if (Nick != null && __isset.nick) {
          field.Name = "nick";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Nick);
          oprot.WriteFieldEnd();
        }
        if (__isset.rank) {
          field.Name = "rank";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Rank);
          oprot.WriteFieldEnd();
        }
        if (__isset.score) {
          field.Name = "score";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Score);
          oprot.WriteFieldEnd();
        }
        // The reader's loop ends only on this Stop header.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Applies the same selection as Write. The example given there renders as
    /// getTotalMusicRankList(Id: p1, Rank: 2).
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getTotalMusicRankList(");
      // Controls the ", " separator so that it appears only between printed fields.
      bool __first = true;
      if (Country != null && __isset.country) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Country: ");
        __sb.Append(Country);
      }
      if (Id != null && __isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (Nick != null && __isset.nick) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Nick: ");
        __sb.Append(Nick);
      }
      if (__isset.rank) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Rank: ");
        __sb.Append(Rank);
      }
      if (__isset.score) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Score: ");
        __sb.Append(Score);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
