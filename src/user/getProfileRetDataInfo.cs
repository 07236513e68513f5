/*
 * Holds up to seventeen optional numeric and text members and serializes them under Thrift field
 * IDs 1 through 17. Property setters flag each member in __isset, and Read fills members through
 * those setters as matching fields arrive. Write and ToString walk the members in ID order and
 * emit only flagged ones. Numeric members are gated by their flag alone, while the three strings
 * also need a non-null value. getProfileReturn carries an instance as its field 4 and calls this
 * Read and Write for it.
 */
namespace user {

  [System.Serializable()]
  public class getProfileRetDataInfo : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Each bool mirrors one member and starts false. Ints, longs and shorts cannot be null, so
    /// these flags are the only way Write can tell an assigned zero from a member that was never
    /// set.
    /// </summary>
    [System.Serializable()]
    public struct Isset {
      public bool allcom;
      public bool allper;
      public bool bronze;
      public bool gold;
      public bool individual_rank;
      public bool local_rank;
      public bool master_cnt;
      public bool multi_cnt;
      public bool multi_score;
      public bool silver;
      public bool single_cnt;
      public bool single_score;
      public bool u_avatar;
      public bool u_country;
      public bool u_id;
      public bool u_nick;
      public bool u_title;
    }

    /// <summary>
    /// Members stay at 0 or null until assigned. Reading a property never changes its flag.
    /// </summary>
    private int _allcom;
    private int _allper;
    private int _bronze;
    private int _gold;
    /// <summary>
    /// These two members are 64-bit: they are read with ReadI64 and written with WriteI64 under IDs
    /// 5 and 6. Changing their type here means changing both methods, or reader and writer will
    /// disagree on the wire format.
    /// </summary>
    private long _individual_rank;
    private long _local_rank;
    private int _master_cnt;
    private int _multi_cnt;
    private int _multi_score;
    private int _silver;
    private int _single_cnt;
    private int _single_score;
    private int _u_avatar;
    private string _u_country;
    private string _u_id;
    private string _u_nick;
    /// <summary>
    /// This is the only 16-bit member, sent as I16 under ID 17.
    /// </summary>
    private short _u_title;

    public Isset __isset;

    /// <summary>
    /// A new instance has every member at its default and every flag false, so Write on it emits
    /// only the stop marker.
    /// </summary>
    public getProfileRetDataInfo() {
    }

    public int Allcom {
      get {
        return _allcom;
      }
      set {
        // Every setter flags first and then stores. Assigning Allcom = 0 therefore still counts as
        // set, and Write emits field 1 with value 0.
        this.__isset.allcom = true;
        this._allcom = value;
      }
    }

    public int Allper {
      get {
        return _allper;
      }
      set {
        this.__isset.allper = true;
        this._allper = value;
      }
    }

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

    public long Individual_rank {
      get {
        return _individual_rank;
      }
      set {
        this.__isset.individual_rank = true;
        this._individual_rank = value;
      }
    }

    public long Local_rank {
      get {
        return _local_rank;
      }
      set {
        this.__isset.local_rank = true;
        this._local_rank = value;
      }
    }

    public int Master_cnt {
      get {
        return _master_cnt;
      }
      set {
        this.__isset.master_cnt = true;
        this._master_cnt = value;
      }
    }

    public int Multi_cnt {
      get {
        return _multi_cnt;
      }
      set {
        this.__isset.multi_cnt = true;
        this._multi_cnt = value;
      }
    }

    public int Multi_score {
      get {
        return _multi_score;
      }
      set {
        this.__isset.multi_score = true;
        this._multi_score = value;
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

    public int Single_cnt {
      get {
        return _single_cnt;
      }
      set {
        this.__isset.single_cnt = true;
        this._single_cnt = value;
      }
    }

    public int Single_score {
      get {
        return _single_score;
      }
      set {
        this.__isset.single_score = true;
        this._single_score = value;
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
        // Assigning null flags u_country, but Write and ToString skip it because of their null
        // test. For the three strings, the flag alone does not guarantee output.
        this.__isset.u_country = true;
        this._u_country = value;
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

    public string U_nick {
      get {
        return _u_nick;
      }
      set {
        this.__isset.u_nick = true;
        this._u_nick = value;
      }
    }

    public short U_title {
      get {
        return _u_title;
      }
      set {
        this.__isset.u_title = true;
        this._u_title = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // This is paired with the decrement in finally. When the struct is read as field 4 of
      // getProfileReturn, the count is already one level up on entry.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          // Each pass reads one field header. A Stop type ends the loop before the ID is examined.
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // The type is checked before reading. A field 1 sent as I64, for example, is skipped
              // whole instead of being read as I32, which keeps the stream aligned and leaves
              // Allcom with its previous value and flag.
              if (field.Type == Thrift.Protocol.TType.I32) {
                Allcom = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Allper = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Bronze = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Gold = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              // IDs 5 and 6 accept only I64. If a sender uses I32 for them, those values are
              // skipped, not widened.
              if (field.Type == Thrift.Protocol.TType.I64) {
                Individual_rank = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.I64) {
                Local_rank = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Master_cnt = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 8:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Multi_cnt = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 9:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Multi_score = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 10:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Silver = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 11:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Single_cnt = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 12:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Single_score = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 13:
              if (field.Type == Thrift.Protocol.TType.I32) {
                U_avatar = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 14:
              // IDs 14 to 16 accept only String. A matching field stores its text through the
              // setter, which flags it.
              if (field.Type == Thrift.Protocol.TType.String) {
                U_country = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 15:
              if (field.Type == Thrift.Protocol.TType.String) {
                U_id = iprot.ReadString();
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
              // ID 17 accepts only I16, and any other integer width is skipped.
              if (field.Type == Thrift.Protocol.TType.I16) {
                U_title = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // An unknown ID such as 18 is consumed and ignored, leaving every member unchanged.
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Every field, whether handled or skipped, is closed here before the next header is
          // read.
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getProfileRetDataInfo");
        oprot.WriteStructBegin(struc);
        // This header object is shared by all blocks below. Name, type and ID are overwritten in
        // each block, so a block that left one out would inherit the previous block's value.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Int members are written whenever flagged, whatever their value. A fresh instance with
        // only Gold = 7 assigned writes a single field (ID 4, type I32, value 7) followed by the
        // stop marker.
        if (__isset.allcom) {
          field.Name = "allcom";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Allcom);
          oprot.WriteFieldEnd();
        }
        if (__isset.allper) {
          field.Name = "allper";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Allper);
          oprot.WriteFieldEnd();
        }
        if (__isset.bronze) {
          field.Name = "bronze";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Bronze);
          oprot.WriteFieldEnd();
        }
        if (__isset.gold) {
          field.Name = "gold";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Gold);
          oprot.WriteFieldEnd();
        }
        // The type here must stay I64 to match the I64 case in Read for ID 5, and the same holds
        // for ID 6 below.
        if (__isset.individual_rank) {
          field.Name = "individual_rank";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Individual_rank);
          oprot.WriteFieldEnd();
        }
        if (__isset.local_rank) {
          field.Name = "local_rank";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Local_rank);
          oprot.WriteFieldEnd();
        }
        if (__isset.master_cnt) {
          field.Name = "master_cnt";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Master_cnt);
          oprot.WriteFieldEnd();
        }
        if (__isset.multi_cnt) {
          field.Name = "multi_cnt";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Multi_cnt);
          oprot.WriteFieldEnd();
        }
        if (__isset.multi_score) {
          field.Name = "multi_score";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Multi_score);
          oprot.WriteFieldEnd();
        }
        if (__isset.silver) {
          field.Name = "silver";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Silver);
          oprot.WriteFieldEnd();
        }
        if (__isset.single_cnt) {
          field.Name = "single_cnt";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 11;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Single_cnt);
          oprot.WriteFieldEnd();
        }
        if (__isset.single_score) {
          field.Name = "single_score";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 12;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Single_score);
          oprot.WriteFieldEnd();
        }
        if (__isset.u_avatar) {
          field.Name = "u_avatar";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 13;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(U_avatar);
          oprot.WriteFieldEnd();
        }
        // Strings need both a non-null value and the flag. An assigned empty string is non-null,
        // so it is written.
        if (U_country != null && __isset.u_country) {
          field.Name = "u_country";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 14;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(U_country);
          oprot.WriteFieldEnd();
        }
        if (U_id != null && __isset.u_id) {
          field.Name = "u_id";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 15;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(U_id);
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
        // This is the last field in ID order. It is written as I16 to match Read.
        if (__isset.u_title) {
          field.Name = "u_title";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 17;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(U_title);
          oprot.WriteFieldEnd();
        }
        // The stop marker follows all optional fields so the reader's loop can end after the last
        // one present.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getProfileRetDataInfo(");
      bool __first = true;
      // Members appear in the same ID order that Write uses. With Gold 7 and U_nick "x" set, the
      // output is getProfileRetDataInfo(Gold: 7, U_nick: x), and an unset zero never appears.
      if (__isset.allcom) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Allcom: ");
        __sb.Append(Allcom);
      }
      if (__isset.allper) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Allper: ");
        __sb.Append(Allper);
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
      if (__isset.individual_rank) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Individual_rank: ");
        __sb.Append(Individual_rank);
      }
      if (__isset.local_rank) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Local_rank: ");
        __sb.Append(Local_rank);
      }
      if (__isset.master_cnt) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Master_cnt: ");
        __sb.Append(Master_cnt);
      }
      if (__isset.multi_cnt) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Multi_cnt: ");
        __sb.Append(Multi_cnt);
      }
      if (__isset.multi_score) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Multi_score: ");
        __sb.Append(Multi_score);
      }
      if (__isset.silver) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Silver: ");
        __sb.Append(Silver);
      }
      if (__isset.single_cnt) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Single_cnt: ");
        __sb.Append(Single_cnt);
      }
      if (__isset.single_score) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Single_score: ");
        __sb.Append(Single_score);
      }
      if (__isset.u_avatar) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_avatar: ");
        __sb.Append(U_avatar);
      }
      // Strings are printed bare, without quotes. An empty but flagged string shows as "U_country:
      // " followed directly by the next separator or the closing parenthesis.
      if (U_country != null && __isset.u_country) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_country: ");
        __sb.Append(U_country);
      }
      if (U_id != null && __isset.u_id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_id: ");
        __sb.Append(U_id);
      }
      if (U_nick != null && __isset.u_nick) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_nick: ");
        __sb.Append(U_nick);
      }
      if (__isset.u_title) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_title: ");
        __sb.Append(U_title);
      }
      // The closing parenthesis is always added, so an instance with nothing set prints
      // getProfileRetDataInfo().
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
