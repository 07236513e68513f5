/*
 * Holds a record of eighteen values, exchanged as a Thrift struct with field IDs 1 to 18: two
 * 16-bit integers, twelve 32-bit integers and four strings. Every property setter raises its flag
 * in __isset, and the other three methods are driven by those flags. Read raises them for the
 * fields it accepts, Write sends only flagged fields (strings must also be non-null), and ToString
 * prints the same subset. Field IDs and wire types form the contract with the other side, so the
 * numbering in Read and Write has to stay in step.
 */
namespace user {

  [System.Serializable()]
  public class userData : Thrift.Protocol.TBase
  {
    /// <summary>
    /// There are eighteen flags, one per field, in the same order as the backing fields. A default
    /// Isset leaves all of them false, so a newly constructed userData writes as an empty struct.
    /// </summary>
    [System.Serializable()]
    public struct Isset {
      public bool achievement;
      public bool bronze;
      public bool gold;
      public bool silver;
      public bool u_avatar;
      public bool u_country;
      public bool u_cp;
      public bool u_credit;
      public bool u_exp;
      public bool u_gold;
      public bool u_id;
      public bool u_join_type;
      public bool u_level;
      public bool u_mp;
      public bool u_name;
      public bool u_nick;
      public bool u_seq;
      public bool u_title;
    }

    /// <summary>
    /// Declared short, so it travels as I16 and holds only -32768 to 32767; the wire type in Read
    /// and Write must stay I16 to match.
    /// </summary>
    private short _achievement;
    private int _bronze;
    private int _gold;
    private int _silver;
    private int _u_avatar;
    /// <summary>
    /// The four string fields (country, id, name, nick) can hold null even when flagged; Write and
    /// ToString skip them in that case.
    /// </summary>
    private string _u_country;
    private int _u_cp;
    private int _u_credit;
    private int _u_exp;
    private int _u_gold;
    /// <summary>
    /// U_id is a string, while U_seq is an int; Read enforces these as String at ID 11 and I32 at
    /// ID 17.
    /// </summary>
    private string _u_id;
    private int _u_join_type;
    /// <summary>
    /// Also a short, sent as I16, unlike the neighbouring numeric fields, which are 32-bit.
    /// </summary>
    private short _u_level;
    private int _u_mp;
    private string _u_name;
    private string _u_nick;
    private int _u_seq;
    private int _u_title;

    /// <summary>
    /// Public and mutable, so callers can clear a flag directly to keep a field out of Write
    /// without changing its value.
    /// </summary>
    public Isset __isset;

    public userData() {
    }

    /// <summary>
    /// Assigning marks the field as present even when the value equals the default, so Achievement
    /// = 0 is written as field 1 with value 0.
    /// </summary>
    public short Achievement {
      get {
        return _achievement;
      }
      set {
        this.__isset.achievement = true;
        this._achievement = value;
      }
    }

    /// <summary>
    /// Bronze, Gold and Silver are separate from U_gold: they occupy IDs 2, 3 and 4, while U_gold
    /// is ID 10.
    /// </summary>
    public int Bronze {
      get {
        return _bronze;
      }
      set {
        this.__isset.bronze = true;
        this._bronze = value;
      }
    }

    public int Gold {
      get {
        return _gold;
      }
      set {
        this.__isset.gold = true;
        this._gold = value;
      }
    }

    public int Silver {
      get {
        return _silver;
      }
      set {
        this.__isset.silver = true;
        this._silver = value;
      }
    }

    public int U_avatar {
      get {
        return _u_avatar;
      }
      set {
        this.__isset.u_avatar = true;
        this._u_avatar = value;
      }
    }

    public string U_country {
      get {
        return _u_country;
      }
      set {
        this.__isset.u_country = true;
        this._u_country = value;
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

    public int U_credit {
      get {
        return _u_credit;
      }
      set {
        this.__isset.u_credit = true;
        this._u_credit = value;
      }
    }

    public int U_exp {
      get {
        return _u_exp;
      }
      set {
        this.__isset.u_exp = true;
        this._u_exp = value;
      }
    }

    public int U_gold {
      get {
        return _u_gold;
      }
      set {
        this.__isset.u_gold = true;
        this._u_gold = value;
      }
    }

    public string U_id {
      get {
        return _u_id;
      }
      set {
        this.__isset.u_id = true;
        this._u_id = value;
      }
    }

    public int U_join_type {
      get {
        return _u_join_type;
      }
      set {
        this.__isset.u_join_type = true;
        this._u_join_type = value;
      }
    }

    /// <summary>
    /// Setter for the short at ID 13. A caller holding an int must cast, and in an unchecked
    /// context an out-of-range cast wraps, so (short)40000 stores -25536.
    /// </summary>
    public short U_level {
      get {
        return _u_level;
      }
      set {
        this.__isset.u_level = true;
        this._u_level = value;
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

    public string U_name {
      get {
        return _u_name;
      }
      set {
        this.__isset.u_name = true;
        this._u_name = value;
      }
    }

    public string U_nick {
      get {
        return _u_nick;
      }
      set {
        this.__isset.u_nick = true;
        this._u_nick = value;
      }
    }

    public int U_seq {
      get {
        return _u_seq;
      }
      set {
        this.__isset.u_seq = true;
        this._u_seq = value;
      }
    }

    public int U_title {
      get {
        return _u_title;
      }
      set {
        this.__isset.u_title = true;
        this._u_title = value;
      }
    }

    /// <summary>
    /// Reads field headers until Stop, switching on the ID and checking the wire type before
    /// reading. IDs 1 and 13 must be I16, IDs 6, 11, 15 and 16 must be String, and the other IDs
    /// from 1 to 18 must be I32. A mismatch or an unknown ID is passed over by TProtocolUtil.Skip,
    /// leaving that property and its flag as they were.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Paired with DecrementRecursionDepth in the finally block, so the protocol's depth counter
      // returns to its entry value on both normal exit and exception.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          // Fields may arrive in any order or be missing; only the Stop type ends the loop.
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // Example: a peer that sends ID 1 with type I32 fails this test, so the value is
              // skipped and Achievement stays unset rather than being narrowed.
              if (field.Type == Thrift.Protocol.TType.I16) {
                Achievement = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Bronze = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Gold = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Silver = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I32) {
                U_avatar = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              // ReadString decodes the value, which Thrift defines as UTF-8 text.
              if (field.Type == Thrift.Protocol.TType.String) {
                U_country = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.I32) {
                U_cp = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 8:
              if (field.Type == Thrift.Protocol.TType.I32) {
                U_credit = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 9:
              if (field.Type == Thrift.Protocol.TType.I32) {
                U_exp = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 10:
              if (field.Type == Thrift.Protocol.TType.I32) {
                U_gold = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 11:
              if (field.Type == Thrift.Protocol.TType.String) {
                U_id = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 12:
              if (field.Type == Thrift.Protocol.TType.I32) {
                U_join_type = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 13:
              if (field.Type == Thrift.Protocol.TType.I16) {
                // ReadI16 returns a short directly, so no conversion happens between the wire and
                // the property.
                U_level = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 14:
              if (field.Type == Thrift.Protocol.TType.I32) {
                U_mp = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 15:
              if (field.Type == Thrift.Protocol.TType.String) {
                U_name = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 16:
              if (field.Type == Thrift.Protocol.TType.String) {
                U_nick = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 17:
              if (field.Type == Thrift.Protocol.TType.I32) {
                U_seq = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 18:
              if (field.Type == Thrift.Protocol.TType.I32) {
                U_title = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              // Unknown IDs, such as 19 from a peer with a larger field set, are skipped, so this
              // reader keeps working with the fields it knows.
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Called after every field, whether accepted or skipped, to balance ReadFieldBegin.
          iprot.ReadFieldEnd();
        }
        // Reached only through the Stop break; closes the struct opened by ReadStructBegin.
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Emits flagged fields in ascending ID order from 1 to 18, then the Stop marker. One TField
    /// object is reused for all of them, and each block overwrites its Name, Type and ID before
    /// WriteFieldBegin, so every block must set all three.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("userData");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Numeric fields need only their flag, since an unset short or int still holds 0 and
        // cannot be null.
        if (__isset.achievement) {
          field.Name = "achievement";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          // Example: Achievement = 5 writes a header of type I16 with ID 1, the value 5, then the
          // field end.
          oprot.WriteI16(Achievement);
          oprot.WriteFieldEnd();
        }
        if (__isset.bronze) {
          field.Name = "bronze";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Bronze);
          oprot.WriteFieldEnd();
        }
        if (__isset.gold) {
          field.Name = "gold";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Gold);
          oprot.WriteFieldEnd();
        }
        if (__isset.silver) {
          field.Name = "silver";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Silver);
          oprot.WriteFieldEnd();
        }
        if (__isset.u_avatar) {
          field.Name = "u_avatar";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(U_avatar);
          oprot.WriteFieldEnd();
        }
        // String fields need both the flag and a non-null value; U_country = null with its flag
        // raised is left out entirely.
        if (U_country != null && __isset.u_country) {
          field.Name = "u_country";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(U_country);
          oprot.WriteFieldEnd();
        }
        if (__isset.u_cp) {
          field.Name = "u_cp";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(U_cp);
          oprot.WriteFieldEnd();
        }
        if (__isset.u_credit) {
          field.Name = "u_credit";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(U_credit);
          oprot.WriteFieldEnd();
        }
        if (__isset.u_exp) {
          field.Name = "u_exp";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(U_exp);
          oprot.WriteFieldEnd();
        }
        if (__isset.u_gold) {
          field.Name = "u_gold";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(U_gold);
          oprot.WriteFieldEnd();
        }
        if (U_id != null && __isset.u_id) {
          field.Name = "u_id";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 11;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(U_id);
          oprot.WriteFieldEnd();
        }
        if (__isset.u_join_type) {
          field.Name = "u_join_type";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 12;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(U_join_type);
          oprot.WriteFieldEnd();
        }
        // U_level is written with WriteI16 and type I16, matching the check in case 13 of Read;
        // changing one without the other would make Read skip the field.
        if (__isset.u_level) {
          field.Name = "u_level";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 13;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(U_level);
          oprot.WriteFieldEnd();
        }
        if (__isset.u_mp) {
          field.Name = "u_mp";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 14;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(U_mp);
          oprot.WriteFieldEnd();
        }
        if (U_name != null && __isset.u_name) {
          field.Name = "u_name";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 15;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(U_name);
          oprot.WriteFieldEnd();
        }
        if (U_nick != null && __isset.u_nick) {
          field.Name = "u_nick";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 16;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(U_nick);
          oprot.WriteFieldEnd();
        }
        // Fields 17 and 18 close the sequence; the Read switch, this method, ToString and Isset
        // each list the same eighteen fields and must change together.
        if (__isset.u_seq) {
          field.Name = "u_seq";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 17;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(U_seq);
          oprot.WriteFieldEnd();
        }
        if (__isset.u_title) {
          field.Name = "u_title";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 18;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(U_title);
          oprot.WriteFieldEnd();
        }
        // The Stop marker is what ends the Read loop on the receiving side, so it is written even
        // when no field was.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        // Restores the depth counter raised on entry, whether the writes finished or threw.
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Builds a one-line summary of the flagged fields in ID order, labelled with the property
    /// names. Example: U_level = 12, U_nick = "ace" and U_seq = 40 give userData(U_level: 12,
    /// U_nick: ace, U_seq: 40).
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("userData(");
      // __first stays true until the first field is emitted, so no separator comes before it, and
      // an instance with no flags prints userData().
      bool __first = true;
      if (__isset.achievement) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Achievement: ");
        __sb.Append(Achievement);
      }
      if (__isset.bronze) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Bronze: ");
        __sb.Append(Bronze);
      }
      if (__isset.gold) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Gold: ");
        __sb.Append(Gold);
      }
      if (__isset.silver) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Silver: ");
        __sb.Append(Silver);
      }
      if (__isset.u_avatar) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_avatar: ");
        __sb.Append(U_avatar);
      }
      // Uses the same null rule as Write, so a flagged null string is not shown.
      if (U_country != null && __isset.u_country) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_country: ");
        __sb.Append(U_country);
      }
      if (__isset.u_cp) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_cp: ");
        __sb.Append(U_cp);
      }
      if (__isset.u_credit) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_credit: ");
        __sb.Append(U_credit);
      }
      if (__isset.u_exp) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_exp: ");
        __sb.Append(U_exp);
      }
      if (__isset.u_gold) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_gold: ");
        __sb.Append(U_gold);
      }
      if (U_id != null && __isset.u_id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_id: ");
        __sb.Append(U_id);
      }
      if (__isset.u_join_type) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_join_type: ");
        __sb.Append(U_join_type);
      }
      if (__isset.u_level) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_level: ");
        __sb.Append(U_level);
      }
      if (__isset.u_mp) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_mp: ");
        __sb.Append(U_mp);
      }
      if (U_name != null && __isset.u_name) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_name: ");
        __sb.Append(U_name);
      }
      if (U_nick != null && __isset.u_nick) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_nick: ");
        __sb.Append(U_nick);
      }
      if (__isset.u_seq) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_seq: ");
        __sb.Append(U_seq);
      }
      if (__isset.u_title) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_title: ");
        __sb.Append(U_title);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
