/*
 * Serializable records that encode and decode themselves with an Apache Thrift protocol: a score
 * record, a bookmark request wrapper, its payload, a bookmark entry, and a second entry type with
 * the same fields. Each property setter also raises a matching flag in the public __isset struct.
 * Write and ToString handle only flagged fields, so an unassigned field is left off the wire. Read
 * loops over incoming fields by ID until the Stop marker and assigns through those same setters.
 * setBookmark nests setBookmarkDataInfo, which holds a list of setBookmarkDataList, and each
 * level's Read and Write call the next level's on the same protocol object.
 */
using System;
using System.Collections.Generic;

namespace user
{

  /// <summary>
  /// Holds thirteen values under Thrift field IDs 1 to 13. Music_idx, Score, Play_cnt and Gp travel
  /// as I32; seven fields travel as I16; Multiple is a double; and Play_datetime is a string.
  /// </summary>
  [Serializable]
  public class scoreDataList : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Backing fields start at their type defaults (0, 0.0 or null). Unless the matching __isset
    /// flag is raised, those defaults are never written or printed.
    /// </summary>
    private int _music_idx;
    private int _score;
    private short _grade;
    private int _play_cnt;
    private short _difficulty;
    private double _multiple;
    private int _gp;
    private short _achievement;
    private short _play_type;
    private string _play_datetime;
    private short _mission_clear;
    private short _combo_grade;
    private short _is_credit;

    /// <summary>
    /// Leaves every __isset flag false, so a fresh instance writes as an empty struct containing
    /// only the field Stop marker.
    /// </summary>
    public scoreDataList()
    {
    }

    /// <summary>
    /// Every setter in this class marks its field present before storing the value, even when the
    /// value equals the default. Assigning 0 here still makes Write send field 1.
    /// </summary>
    public int Music_idx
    {
      get 
      {
        return _music_idx;
      }
      set 
      {
        __isset.music_idx = true;
        this._music_idx = value;
      }
    }

    public int Score
    {
      get 
      {
        return _score;
      }
      set 
      {
        __isset.score = true;
        this._score = value;
      }
    }

    public short Grade
    {
      get 
      {
        return _grade;
      }
      set 
      {
        __isset.grade = true;
        this._grade = value;
      }
    }

    public int Play_cnt
    {
      get 
      {
        return _play_cnt;
      }
      set 
      {
        __isset.play_cnt = true;
        this._play_cnt = value;
      }
    }

    public short Difficulty
    {
      get 
      {
        return _difficulty;
      }
      set 
      {
        __isset.difficulty = true;
        this._difficulty = value;
      }
    }

    public double Multiple
    {
      get 
      {
        return _multiple;
      }
      set 
      {
        __isset.multiple = true;
        this._multiple = value;
      }
    }

    public int Gp
    {
      get 
      {
        return _gp;
      }
      set 
      {
        __isset.gp = true;
        this._gp = value;
      }
    }

    public short Achievement
    {
      get 
      {
        return _achievement;
      }
      set 
      {
        __isset.achievement = true;
        this._achievement = value;
      }
    }

    public short Play_type
    {
      get 
      {
        return _play_type;
      }
      set 
      {
        __isset.play_type = true;
        this._play_type = value;
      }
    }

    /// <summary>
    /// Assigning null still raises the flag, but Write and ToString test for null first, so a null
    /// string is left out exactly as if it had never been set.
    /// </summary>
    public string Play_datetime
    {
      get 
      {
        return _play_datetime;
      }
      set 
      {
        __isset.play_datetime = true;
        this._play_datetime = value;
      }
    }

    public short Mission_clear
    {
      get 
      {
        return _mission_clear;
      }
      set 
      {
        __isset.mission_clear = true;
        this._mission_clear = value;
      }
    }

    public short Combo_grade
    {
      get 
      {
        return _combo_grade;
      }
      set 
      {
        __isset.combo_grade = true;
        this._combo_grade = value;
      }
    }

    public short Is_credit
    {
      get 
      {
        return _is_credit;
      }
      set 
      {
        __isset.is_credit = true;
        this._is_credit = value;
      }
    }


    /// <summary>
    /// Public and mutable, so a caller can clear a flag directly to drop a field from Write and
    /// ToString without changing the stored value.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool music_idx;
      public bool score;
      public bool grade;
      public bool play_cnt;
      public bool difficulty;
      public bool multiple;
      public bool gp;
      public bool achievement;
      public bool play_type;
      public bool play_datetime;
      public bool mission_clear;
      public bool combo_grade;
      public bool is_credit;
    }

    /// <summary>
    /// Fills this instance by reading field headers until Stop. A field is assigned only when both
    /// its ID and its wire type match. Otherwise the value is skipped, and the property keeps
    /// whatever it held, flag included. Read never clears earlier values, so reading into a used
    /// instance merges the two, and a repeated ID overwrites with the later value.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Paired with the decrement in finally, so the protocol's depth count returns to its prior
      // level even when a read throws partway through.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          // Stop carries no ID or value, so the loop must leave before the switch looks at
          // field.ID.
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          // Example: a stream that carries field 3 as I32 instead of I16 reaches case 3, fails the
          // type test and is skipped. Grade and __isset.grade stay as they were.
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Music_idx = iprot.ReadI32();
              } else { 
                // Skip consumes one value of the stated type, so the stream stays aligned for the
                // next field header even though nothing is stored.
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Score = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              // Only I16 is accepted for this ID. A value of any other width is skipped, not
              // converted.
              if (field.Type == Thrift.Protocol.TType.I16) {
                Grade = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Play_cnt = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Difficulty = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              // Multiple is the only double in this record. A value sent under ID 6 with an
              // integer type is skipped.
              if (field.Type == Thrift.Protocol.TType.Double) {
                Multiple = iprot.ReadDouble();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Gp = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 8:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Achievement = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 9:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Play_type = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 10:
              // Stored exactly as received text, with no parsing or validation.
              if (field.Type == Thrift.Protocol.TType.String) {
                Play_datetime = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 11:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Mission_clear = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 12:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Combo_grade = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 13:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Is_credit = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Unknown IDs are skipped so that the fields this class does know still decode from
            // the same stream.
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Closes every field, skipped ones included, before the next header is read.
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
    /// Writes the struct header, then each flagged field in ascending ID order, then the Stop
    /// marker and struct end. Unflagged fields are omitted entirely, so the receiving Read leaves
    /// them at defaults with their flags false. Example: with only Music_idx = 5 and Score = 0 set,
    /// the output is field 1 (I32 5), field 2 (I32 0), then Stop.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      // Balanced by the decrement in finally, so a throwing write does not leave the depth count
      // raised.
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("scoreDataList");
        oprot.WriteStructBegin(struc);
        // One TField is reused for all fields. Each WriteFieldBegin call uses its current name,
        // type and ID, so all three assignments must come before that call.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.music_idx) {
          field.Name = "music_idx";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Music_idx);
          oprot.WriteFieldEnd();
        }
        if (__isset.score) {
          field.Name = "score";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Score);
          oprot.WriteFieldEnd();
        }
        if (__isset.grade) {
          field.Name = "grade";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Grade);
          oprot.WriteFieldEnd();
        }
        if (__isset.play_cnt) {
          field.Name = "play_cnt";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Play_cnt);
          oprot.WriteFieldEnd();
        }
        if (__isset.difficulty) {
          field.Name = "difficulty";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Difficulty);
          oprot.WriteFieldEnd();
        }
        if (__isset.multiple) {
          field.Name = "multiple";
          field.Type = Thrift.Protocol.TType.Double;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteDouble(Multiple);
          oprot.WriteFieldEnd();
        }
        if (__isset.gp) {
          field.Name = "gp";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Gp);
          oprot.WriteFieldEnd();
        }
        if (__isset.achievement) {
          field.Name = "achievement";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Achievement);
          oprot.WriteFieldEnd();
        }
        if (__isset.play_type) {
          field.Name = "play_type";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Play_type);
          oprot.WriteFieldEnd();
        }
        // Needs both a non-null string and the raised flag; a flag without a value writes nothing.
        if (Play_datetime != null && __isset.play_datetime) {
          field.Name = "play_datetime";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Play_datetime);
          oprot.WriteFieldEnd();
        }
        if (__isset.mission_clear) {
          field.Name = "mission_clear";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 11;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Mission_clear);
          oprot.WriteFieldEnd();
        }
        if (__isset.combo_grade) {
          field.Name = "combo_grade";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 12;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Combo_grade);
          oprot.WriteFieldEnd();
        }
        if (__isset.is_credit) {
          field.Name = "is_credit";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 13;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Is_credit);
          oprot.WriteFieldEnd();
        }
        // The Stop marker is what ends Read's loop on the receiving side. Without it, the reader
        // would treat whatever bytes follow as more fields of this struct.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Builds a debug string of flagged fields only, in ID order, as "Name: value" pairs. __first
    /// suppresses the comma before whichever field prints first. Example: with only Grade = 2 and
    /// Gp = 40 set, the result is scoreDataList(Grade: 2, Gp: 40); with nothing set, it is
    /// scoreDataList().
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("scoreDataList(");
      bool __first = true;
      if (__isset.music_idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Music_idx: ");
        __sb.Append(Music_idx);
      }
      if (__isset.score) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Score: ");
        __sb.Append(Score);
      }
      if (__isset.grade) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Grade: ");
        __sb.Append(Grade);
      }
      if (__isset.play_cnt) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Play_cnt: ");
        __sb.Append(Play_cnt);
      }
      if (__isset.difficulty) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Difficulty: ");
        __sb.Append(Difficulty);
      }
      if (__isset.multiple) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Multiple: ");
        // StringBuilder.Append(double) formats with the current culture, so the decimal separator
        // in this text can differ between machines. The wire value from Write is unaffected.
        __sb.Append(Multiple);
      }
      if (__isset.gp) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Gp: ");
        __sb.Append(Gp);
      }
      if (__isset.achievement) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Achievement: ");
        __sb.Append(Achievement);
      }
      if (__isset.play_type) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Play_type: ");
        __sb.Append(Play_type);
      }
      // Same null-and-flag test as Write, so the printed fields always match the fields that would
      // be written.
      if (Play_datetime != null && __isset.play_datetime) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Play_datetime: ");
        __sb.Append(Play_datetime);
      }
      if (__isset.mission_clear) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Mission_clear: ");
        __sb.Append(Mission_clear);
      }
      if (__isset.combo_grade) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Combo_grade: ");
        __sb.Append(Combo_grade);
      }
      if (__isset.is_credit) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Is_credit: ");
        __sb.Append(Is_credit);
      }
      // The closing parenthesis is appended even when no field printed.
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  /// <summary>
  /// Request wrapper: a string Call under ID 1, and a nested setBookmarkDataInfo payload under ID 2
  /// that is read and written by delegating to the payload's own Read and Write.
  /// </summary>
  [Serializable]
  public class setBookmark : Thrift.Protocol.TBase
  {
    private string _call;
    private setBookmarkDataInfo _data;

    public setBookmark()
    {
    }

    public string Call
    {
      get 
      {
        return _call;
      }
      set 
      {
        __isset.call = true;
        this._call = value;
      }
    }

    public setBookmarkDataInfo Data
    {
      get 
      {
        return _data;
      }
      set 
      {
        __isset.data = true;
        this._data = value;
      }
    }


    /// <summary>
    /// Same flag rules as scoreDataList. Both members are reference types, so each also needs a
    /// non-null value to be written.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool call;
      public bool data;
    }

    /// <summary>
    /// Same loop as the other Read methods; only IDs 1 (String) and 2 (Struct) are recognised.
    /// </summary>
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
              if (field.Type == Thrift.Protocol.TType.String) {
                Call = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              // A fresh payload is created for each matching field, so a repeated ID 2 replaces
              // the previous payload rather than merging into it. The nested Read consumes the
              // payload's own fields and its Stop marker before control returns here for
              // ReadFieldEnd.
              if (field.Type == Thrift.Protocol.TType.Struct) {
                Data = new setBookmarkDataInfo();
                Data.Read(iprot);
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

    /// <summary>
    /// Writes Call, then the nested payload, then Stop. Either field is left out when it is null or
    /// unflagged.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("setBookmark");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (Call != null && __isset.call) {
          field.Name = "call";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Call);
          oprot.WriteFieldEnd();
        }
        // The nested Write emits the payload's own struct header, fields and Stop inside this
        // field's boundaries, so it must run between WriteFieldBegin and WriteFieldEnd.
        if (Data != null && __isset.data) {
          field.Name = "data";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          Data.Write(oprot);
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("setBookmark(");
      bool __first = true;
      if (Call != null && __isset.call) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Call: ");
        __sb.Append(Call);
      }
      // The payload's ToString output, with its own parentheses, is embedded here, so a nested
      // record prints as one line.
      if (Data != null && __isset.data) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Data: ");
        __sb.Append(Data== null ? "<null>" : Data.ToString());
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  /// <summary>
  /// Payload of the bookmark request: an int U_seq (ID 1), three strings (IDs 2 to 4) and a list of
  /// setBookmarkDataList entries (ID 5).
  /// </summary>
  [Serializable]
  public class setBookmarkDataInfo : Thrift.Protocol.TBase
  {
    private int _u_seq;
    private string _u_id;
    private string _uuid;
    private string _device_uuid;
    private List<setBookmarkDataList> _bookmark_list;

    public setBookmarkDataInfo()
    {
    }

    public int U_seq
    {
      get 
      {
        return _u_seq;
      }
      set 
      {
        __isset.u_seq = true;
        this._u_seq = value;
      }
    }

    public string U_id
    {
      get 
      {
        return _u_id;
      }
      set 
      {
        __isset.u_id = true;
        this._u_id = value;
      }
    }

    public string Uuid
    {
      get 
      {
        return _uuid;
      }
      set 
      {
        __isset.uuid = true;
        this._uuid = value;
      }
    }

    public string Device_uuid
    {
      get 
      {
        return _device_uuid;
      }
      set 
      {
        __isset.device_uuid = true;
        this._device_uuid = value;
      }
    }

    /// <summary>
    /// The list is stored by reference, not copied. Later changes the caller makes to that list
    /// appear in the next Write.
    /// </summary>
    public List<setBookmarkDataList> Bookmark_list
    {
      get 
      {
        return _bookmark_list;
      }
      set 
      {
        __isset.bookmark_list = true;
        this._bookmark_list = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool u_seq;
      public bool u_id;
      public bool uuid;
      public bool device_uuid;
      public bool bookmark_list;
    }

    /// <summary>
    /// Reads IDs 1 to 5; ID 5 expects a List header followed by that many nested entry structs.
    /// </summary>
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
              if (field.Type == Thrift.Protocol.TType.I32) {
                U_seq = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String) {
                U_id = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.String) {
                Uuid = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.String) {
                Device_uuid = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              // The list header supplies the element count, and exactly that many entries are
              // decoded, each as a full nested struct through setBookmarkDataList.Read.
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // A new list replaces any earlier one, so entries never accumulate across
                  // repeated reads or a duplicate ID 5. A count of zero yields an empty list that
                  // is still flagged as set.
                  Bookmark_list = new List<setBookmarkDataList>();
                  Thrift.Protocol.TList _list0 = iprot.ReadListBegin();
                  for(int _i1 = 0; _i1 < _list0.Count; ++_i1)
                  {
                    setBookmarkDataList _elem2;
                    _elem2 = new setBookmarkDataList();
                    _elem2.Read(iprot);
                    Bookmark_list.Add(_elem2);
                  }
                  // Closes the list before ReadFieldEnd; the two must pair in this order.
                  iprot.ReadListEnd();
                }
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

    /// <summary>
    /// Writes the scalar and string fields in ID order, then the list. Each string is left out when
    /// it is null or unflagged.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("setBookmarkDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.u_seq) {
          field.Name = "u_seq";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(U_seq);
          oprot.WriteFieldEnd();
        }
        if (U_id != null && __isset.u_id) {
          field.Name = "u_id";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(U_id);
          oprot.WriteFieldEnd();
        }
        if (Uuid != null && __isset.uuid) {
          field.Name = "uuid";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Uuid);
          oprot.WriteFieldEnd();
        }
        if (Device_uuid != null && __isset.device_uuid) {
          field.Name = "device_uuid";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Device_uuid);
          oprot.WriteFieldEnd();
        }
        // An empty but non-null list is still written as a list header with count 0. The receiver
        // then gets an empty, flagged list rather than a missing field.
        if (Bookmark_list != null && __isset.bookmark_list) {
          field.Name = "bookmark_list";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          {
            // The header fixes the element type as Struct and the count as the current Count. The
            // loop must write exactly that many elements, so the list must not change during
            // Write. Every element must be non-null, because its Write is called directly.
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Bookmark_list.Count));
            foreach (setBookmarkDataList _iter3 in Bookmark_list)
            {
              _iter3.Write(oprot);
            }
            oprot.WriteListEnd();
          }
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
    /// Prints flagged fields in ID order, using the same null checks as Write.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("setBookmarkDataInfo(");
      bool __first = true;
      if (__isset.u_seq) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_seq: ");
        __sb.Append(U_seq);
      }
      if (U_id != null && __isset.u_id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("U_id: ");
        __sb.Append(U_id);
      }
      if (Uuid != null && __isset.uuid) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Uuid: ");
        __sb.Append(Uuid);
      }
      if (Device_uuid != null && __isset.device_uuid) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Device_uuid: ");
        __sb.Append(Device_uuid);
      }
      if (Bookmark_list != null && __isset.bookmark_list) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Bookmark_list: ");
        __sb.Append(Bookmark_list);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  /// <summary>
  /// One bookmark entry: Music_idx as I32 under ID 1 and Flag as I16 under ID 2, each written only
  /// when its flag is raised.
  /// </summary>
  [Serializable]
  public class setBookmarkDataList : Thrift.Protocol.TBase
  {
    private int _music_idx;
    private short _flag;

    public setBookmarkDataList()
    {
    }

    public int Music_idx
    {
      get 
      {
        return _music_idx;
      }
      set 
      {
        __isset.music_idx = true;
        this._music_idx = value;
      }
    }

    public short Flag
    {
      get 
      {
        return _flag;
      }
      set 
      {
        __isset.flag = true;
        this._flag = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool music_idx;
      public bool flag;
    }

    /// <summary>
    /// Reads the two entry fields. Any other ID, or a matching ID with the wrong wire type, is
    /// skipped.
    /// </summary>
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
              if (field.Type == Thrift.Protocol.TType.I32) {
                Music_idx = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Flag = iprot.ReadI16();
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

    /// <summary>
    /// Both fields are value types, so the flag alone decides whether each one is written.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("setBookmarkDataList");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.music_idx) {
          field.Name = "music_idx";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Music_idx);
          oprot.WriteFieldEnd();
        }
        if (__isset.flag) {
          field.Name = "flag";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Flag);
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
    /// Example: Music_idx = 7 and Flag = 1 print as setBookmarkDataList(Music_idx: 7, Flag: 1).
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("setBookmarkDataList(");
      bool __first = true;
      if (__isset.music_idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Music_idx: ");
        __sb.Append(Music_idx);
      }
      if (__isset.flag) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Flag: ");
        __sb.Append(Flag);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  /// <summary>
  /// Same two fields, IDs and wire types as setBookmarkDataList. Since Read never checks the struct
  /// name, bytes written by either type decode with the other's Read.
  /// </summary>
  [Serializable]
  public class setBookmarkRetDataInfo : Thrift.Protocol.TBase
  {
    private int _music_idx;
    private short _flag;

    public setBookmarkRetDataInfo()
    {
    }

    public int Music_idx
    {
      get 
      {
        return _music_idx;
      }
      set 
      {
        __isset.music_idx = true;
        this._music_idx = value;
      }
    }

    public short Flag
    {
      get 
      {
        return _flag;
      }
      set 
      {
        __isset.flag = true;
        this._flag = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool music_idx;
      public bool flag;
    }

    /// <summary>
    /// Reads ID 1 as I32 and ID 2 as I16; any mismatch is skipped, leaving the prior value and
    /// flag.
    /// </summary>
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
              if (field.Type == Thrift.Protocol.TType.I32) {
                Music_idx = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Flag = iprot.ReadI16();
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
        // The struct name passed to TStruct is the only difference from setBookmarkDataList.Write.
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("setBookmarkRetDataInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.music_idx) {
          field.Name = "music_idx";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Music_idx);
          oprot.WriteFieldEnd();
        }
        if (__isset.flag) {
          field.Name = "flag";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Flag);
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
    /// Prints the same shape as setBookmarkDataList's text, under its own type name.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("setBookmarkRetDataInfo(");
      bool __first = true;
      if (__isset.music_idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Music_idx: ");
        __sb.Append(Music_idx);
      }
      if (__isset.flag) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Flag: ");
        __sb.Append(Flag);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
