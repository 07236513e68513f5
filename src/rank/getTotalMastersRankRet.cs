/*
 * Holds one ranking result of nine fields (three strings and six 32-bit integers) and moves it to
 * and from a Thrift protocol stream. Each property setter stores its value and raises the matching
 * flag in __isset. Those flags decide what Write emits and what ToString prints, so a field counts
 * as present only after it has been assigned. Read fills the object through those same setters as
 * field headers arrive, so after a read the flags mirror what was on the wire. Read and Write
 * bracket their work with the protocol's recursion-depth counter and release it in finally blocks.
 */
namespace rank {

  [System.Serializable()]
  public class getTotalMastersRankRet : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Holds one flag per field, all false on a new instance. Clearing one, for example
    /// __isset.gold = false, drops that field from Write and ToString without touching the stored
    /// value.
    /// </summary>
    [System.Serializable()]
    public struct Isset {
      public bool u_country;
      public bool all_combo;
      public bool all_perfect_plus;
      public bool bronze;
      public bool gold;
      public bool silver;
      public bool u_avatar;
      public bool u_id;
      public bool u_nick;
    }

    /// <summary>
    /// Strings start as null and integers as 0. Only the __isset flags tell an unassigned 0 apart
    /// from an assigned 0.
    /// </summary>
    private string _u_country;
    private int _all_combo;
    private int _all_perfect_plus;
    private int _bronze;
    private int _gold;
    private int _silver;
    private int _u_avatar;
    private string _u_id;
    private string _u_nick;

    /// <summary>
    /// This is a public field rather than a property, so flags can be changed in place. A property
    /// returning the struct would hand back a copy, and changes to that copy would be lost.
    /// </summary>
    public Isset __isset;

    public getTotalMastersRankRet() {
    }

    public string U_country {
      get {
        return _u_country;
      }
      // Assigning null still raises the flag. Write and ToString also test for null, so a null
      // string is treated as absent.
      set {
        this.__isset.u_country = true;
        this._u_country = value;
      }
    }

    public int All_combo {
      get {
        return _all_combo;
      }
      set {
        this.__isset.all_combo = true;
        this._all_combo = value;
      }
    }

    public int All_perfect_plus {
      get {
        return _all_perfect_plus;
      }
      set {
        this.__isset.all_perfect_plus = true;
        this._all_perfect_plus = value;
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

    /// <summary>
    /// Reads field headers until a Stop header and matches each by its numeric ID, not its name.
    /// Flags are not cleared first, so reading into a reused instance keeps any field the stream
    /// does not carry. A repeated ID overwrites the earlier value through its setter.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // The depth counter is raised before any read and lowered in finally. An exception from a
      // malformed stream therefore still leaves the protocol's count balanced.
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
              // A known ID with an unexpected wire type is skipped rather than treated as an
              // error. If field 1 arrives as I32, its bytes are consumed and U_country and its
              // flag stay as they were.
              if (field.Type == Thrift.Protocol.TType.String) {
                U_country = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                All_combo = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                All_perfect_plus = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Bronze = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Gold = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Silver = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.I32) {
                U_avatar = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 8:
              if (field.Type == Thrift.Protocol.TType.String) {
                U_id = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 9:
              if (field.Type == Thrift.Protocol.TType.String) {
                U_nick = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Unknown IDs, such as a field 10, are consumed by their wire type so that the loop
            // lands on the next header.
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Closes the field after every non-Stop header, whichever branch ran.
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
    /// Emits fields in ascending ID order from 1 to 9, each only if its flag is set, and strings
    /// only if they are also non-null. Example: with only Gold = 3 and U_nick = "x" assigned, the
    /// stream holds field 5 as I32 3, then field 9 as string "x", then the stop marker.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getTotalMastersRankRet");
        oprot.WriteStructBegin(struc);
        // One TField is reused for every field. Each block overwrites Name, Type and ID before
        // WriteFieldBegin, so a new block must set all three.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (U_country != null && __isset.u_country) {
          field.Name = "u_country";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(U_country);
          oprot.WriteFieldEnd();
        }
        // Integers have no null state, so the flag alone decides. An assigned 0 is written and an
        // unassigned 0 is not.
        if (__isset.all_combo) {
          field.Name = "all_combo";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(All_combo);
          oprot.WriteFieldEnd();
        }
        if (__isset.all_perfect_plus) {
          field.Name = "all_perfect_plus";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(All_perfect_plus);
          oprot.WriteFieldEnd();
        }
        if (__isset.bronze) {
          field.Name = "bronze";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Bronze);
          oprot.WriteFieldEnd();
        }
        if (__isset.gold) {
          field.Name = "gold";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Gold);
          oprot.WriteFieldEnd();
        }
        if (__isset.silver) {
          field.Name = "silver";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Silver);
          oprot.WriteFieldEnd();
        }
        if (__isset.u_avatar) {
          field.Name = "u_avatar";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(U_avatar);
          oprot.WriteFieldEnd();
        }
        if (U_id != null && __isset.u_id) {
          field.Name = "u_id";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(U_id);
          oprot.WriteFieldEnd();
        }
        if (U_nick != null && __isset.u_nick) {
          field.Name = "u_nick";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(U_nick);
          oprot.WriteFieldEnd();
        }
        // The reader's loop ends only on this Stop header, so it must follow the last field.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Lists the same fields Write would emit, in the same order, labelled with property names.
    /// Example: Gold = 3 and U_nick = "x" give getTotalMastersRankRet(Gold: 3, U_nick: x), and an
    /// instance with nothing assigned gives getTotalMastersRankRet().
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getTotalMastersRankRet(");
      // __first suppresses the separator before the first printed field, so the output never has a
      // leading comma.
      bool __first = true;
      if (U_country != null && __isset.u_country) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_country: ");
        __sb.Append(U_country);
      }
      if (__isset.all_combo) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("All_combo: ");
        __sb.Append(All_combo);
      }
      if (__isset.all_perfect_plus) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("All_perfect_plus: ");
        __sb.Append(All_perfect_plus);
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
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
