/*
 * Holds a record of thirty-three values and moves it to and from a Thrift protocol stream. Each
 * value has a property whose setter also raises the matching flag in __isset. Those values are
 * Music_idx, four-slot groups of scores, grades, play counts and combo grades, their Multi_
 * counterparts, three short values and the nested Rank_list struct. Read raises flags through
 * those setters for each field it decodes. Write and ToString include only fields whose flag is
 * raised, so a value never assigned is left out of both. Read and Write tie each field to a fixed
 * numeric ID and wire type, which any peer must share for data to round-trip.
 */
using System;
using Thrift;
using Thrift.Protocol;
using System.Text;


namespace user
{
  /// <summary>
  /// プレイ記録
  /// </summary>
  [Serializable]
  public class userScore : TBase
  {
    /// <summary>
    /// Backing fields start at zero, or null for _rank_list, and are reached through the
    /// properties. A zero here does not tell whether the field was ever set; only the matching
    /// __isset flag records that.
    /// </summary>
    private int _music_idx;
    /// <summary>
    /// _score1 to _score4 travel as IDs 2 to 5 as 64-bit integers. The other four-slot groups
    /// follow in blocks of four consecutive IDs, for example _grade1 to _grade4 as IDs 6 to 9 in 16
    /// bits.
    /// </summary>
    private long _score1;
    private long _score2;
    private long _score3;
    private long _score4;
    private short _grade1;
    private short _grade2;
    private short _grade3;
    private short _grade4;
    private long _play_cnt1;
    private long _play_cnt2;
    private long _play_cnt3;
    private long _play_cnt4;
    private short _combo_grade1;
    private short _combo_grade2;
    private short _combo_grade3;
    private short _combo_grade4;
    /// <summary>
    /// The multi_ groups repeat the score, play count and combo grade layouts at IDs 18 to 29, with
    /// the same widths as their counterparts without the prefix.
    /// </summary>
    private long _multi_score1;
    private long _multi_score2;
    private long _multi_score3;
    private long _multi_score4;
    private long _multi_play_cnt1;
    private long _multi_play_cnt2;
    private long _multi_play_cnt3;
    private long _multi_play_cnt4;
    private short _multi_combo_grade1;
    private short _multi_combo_grade2;
    private short _multi_combo_grade3;
    private short _multi_combo_grade4;
    /// <summary>
    /// These three are IDs 30 to 32, all 16-bit. _is_extra is a short, not a bool, so any value
    /// from -32768 to 32767 passes through Read and Write unchanged.
    /// </summary>
    private short _purchase_type;
    private short _is_extra;
    private short _review_point;
    /// <summary>
    /// This is the only reference-typed field and the only nested struct, ID 33. It stays null
    /// until assigned or decoded.
    /// </summary>
    private rank.getTotalMusicRankRetDataInfo _rank_list;

    /// <summary>
    /// Leaves every value at its default and every __isset flag false. Writing a fresh instance
    /// therefore emits an empty struct: the struct begin, a stop marker and the struct end.
    /// </summary>
    public userScore() {
    }

    /// <summary>
    /// Every property in this class follows one pattern: the getter returns the backing field
    /// whatever its flag, and the setter raises the flag before storing the value. Assigning a
    /// default such as 0 still raises the flag, so Write then sends that 0, unlike a field that was
    /// never assigned.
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

    /// <summary>
    /// Score1 to Score4 are 64-bit, so Read accepts them only when the wire type is I64. An I32
    /// value arriving under these IDs is skipped rather than widened, and the property keeps its
    /// earlier value.
    /// </summary>
    public long Score1
    {
      get
      {
        return _score1;
      }
      set
      {
        __isset.score1 = true;
        this._score1 = value;
      }
    }

    public long Score2
    {
      get
      {
        return _score2;
      }
      set
      {
        __isset.score2 = true;
        this._score2 = value;
      }
    }

    public long Score3
    {
      get
      {
        return _score3;
      }
      set
      {
        __isset.score3 = true;
        this._score3 = value;
      }
    }

    public long Score4
    {
      get
      {
        return _score4;
      }
      set
      {
        __isset.score4 = true;
        this._score4 = value;
      }
    }

    /// <summary>
    /// Grade1 to Grade4 are 16-bit shorts. Read stores IDs 6 to 9 only when the header's wire type
    /// is I16.
    /// </summary>
    public short Grade1
    {
      get
      {
        return _grade1;
      }
      set
      {
        __isset.grade1 = true;
        this._grade1 = value;
      }
    }

    public short Grade2
    {
      get
      {
        return _grade2;
      }
      set
      {
        __isset.grade2 = true;
        this._grade2 = value;
      }
    }

    public short Grade3
    {
      get
      {
        return _grade3;
      }
      set
      {
        __isset.grade3 = true;
        this._grade3 = value;
      }
    }

    public short Grade4
    {
      get
      {
        return _grade4;
      }
      set
      {
        __isset.grade4 = true;
        this._grade4 = value;
      }
    }

    /// <summary>
    /// Play_cnt1 to Play_cnt4 carry IDs 10 to 13 as I64 values.
    /// </summary>
    public long Play_cnt1
    {
      get
      {
        return _play_cnt1;
      }
      set
      {
        __isset.play_cnt1 = true;
        this._play_cnt1 = value;
      }
    }

    public long Play_cnt2
    {
      get
      {
        return _play_cnt2;
      }
      set
      {
        __isset.play_cnt2 = true;
        this._play_cnt2 = value;
      }
    }

    public long Play_cnt3
    {
      get
      {
        return _play_cnt3;
      }
      set
      {
        __isset.play_cnt3 = true;
        this._play_cnt3 = value;
      }
    }

    public long Play_cnt4
    {
      get
      {
        return _play_cnt4;
      }
      set
      {
        __isset.play_cnt4 = true;
        this._play_cnt4 = value;
      }
    }

    /// <summary>
    /// Combo_grade1 to Combo_grade4 carry IDs 14 to 17 as I16 values.
    /// </summary>
    public short Combo_grade1
    {
      get
      {
        return _combo_grade1;
      }
      set
      {
        __isset.combo_grade1 = true;
        this._combo_grade1 = value;
      }
    }

    public short Combo_grade2
    {
      get
      {
        return _combo_grade2;
      }
      set
      {
        __isset.combo_grade2 = true;
        this._combo_grade2 = value;
      }
    }

    public short Combo_grade3
    {
      get
      {
        return _combo_grade3;
      }
      set
      {
        __isset.combo_grade3 = true;
        this._combo_grade3 = value;
      }
    }

    public short Combo_grade4
    {
      get
      {
        return _combo_grade4;
      }
      set
      {
        __isset.combo_grade4 = true;
        this._combo_grade4 = value;
      }
    }

    /// <summary>
    /// Multi_score1 to Multi_score4 carry IDs 18 to 21 as I64 values.
    /// </summary>
    public long Multi_score1
    {
      get
      {
        return _multi_score1;
      }
      set
      {
        __isset.multi_score1 = true;
        this._multi_score1 = value;
      }
    }

    public long Multi_score2
    {
      get
      {
        return _multi_score2;
      }
      set
      {
        __isset.multi_score2 = true;
        this._multi_score2 = value;
      }
    }

    public long Multi_score3
    {
      get
      {
        return _multi_score3;
      }
      set
      {
        __isset.multi_score3 = true;
        this._multi_score3 = value;
      }
    }

    public long Multi_score4
    {
      get
      {
        return _multi_score4;
      }
      set
      {
        __isset.multi_score4 = true;
        this._multi_score4 = value;
      }
    }

    /// <summary>
    /// Multi_play_cnt1 to Multi_play_cnt4 carry IDs 22 to 25 as I64 values.
    /// </summary>
    public long Multi_play_cnt1
    {
      get
      {
        return _multi_play_cnt1;
      }
      set
      {
        __isset.multi_play_cnt1 = true;
        this._multi_play_cnt1 = value;
      }
    }

    public long Multi_play_cnt2
    {
      get
      {
        return _multi_play_cnt2;
      }
      set
      {
        __isset.multi_play_cnt2 = true;
        this._multi_play_cnt2 = value;
      }
    }

    public long Multi_play_cnt3
    {
      get
      {
        return _multi_play_cnt3;
      }
      set
      {
        __isset.multi_play_cnt3 = true;
        this._multi_play_cnt3 = value;
      }
    }

    public long Multi_play_cnt4
    {
      get
      {
        return _multi_play_cnt4;
      }
      set
      {
        __isset.multi_play_cnt4 = true;
        this._multi_play_cnt4 = value;
      }
    }

    /// <summary>
    /// Multi_combo_grade1 to Multi_combo_grade4 carry IDs 26 to 29 as I16 values.
    /// </summary>
    public short Multi_combo_grade1
    {
      get
      {
        return _multi_combo_grade1;
      }
      set
      {
        __isset.multi_combo_grade1 = true;
        this._multi_combo_grade1 = value;
      }
    }

    public short Multi_combo_grade2
    {
      get
      {
        return _multi_combo_grade2;
      }
      set
      {
        __isset.multi_combo_grade2 = true;
        this._multi_combo_grade2 = value;
      }
    }

    public short Multi_combo_grade3
    {
      get
      {
        return _multi_combo_grade3;
      }
      set
      {
        __isset.multi_combo_grade3 = true;
        this._multi_combo_grade3 = value;
      }
    }

    public short Multi_combo_grade4
    {
      get
      {
        return _multi_combo_grade4;
      }
      set
      {
        __isset.multi_combo_grade4 = true;
        this._multi_combo_grade4 = value;
      }
    }

    /// <summary>
    /// Purchase_type is ID 30 as I16.
    /// </summary>
    public short Purchase_type
    {
      get
      {
        return _purchase_type;
      }
      set
      {
        __isset.purchase_type = true;
        this._purchase_type = value;
      }
    }

    /// <summary>
    /// Is_extra is ID 31 as I16, holding any short value, not just 0 or 1.
    /// </summary>
    public short Is_extra
    {
      get
      {
        return _is_extra;
      }
      set
      {
        __isset.is_extra = true;
        this._is_extra = value;
      }
    }

    /// <summary>
    /// Review_point is ID 32 as I16.
    /// </summary>
    public short Review_point
    {
      get
      {
        return _review_point;
      }
      set
      {
        __isset.review_point = true;
        this._review_point = value;
      }
    }

    /// <summary>
    /// Setting Rank_list to null still raises __isset.rank_list. Write and ToString also test for
    /// null, so a null value is left out of both instead of being dereferenced.
    /// </summary>
    public rank.getTotalMusicRankRetDataInfo Rank_list
    {
      get
      {
        return _rank_list;
      }
      set
      {
        __isset.rank_list = true;
        this._rank_list = value;
      }
    }


    /// <summary>
    /// This field is public and mutable, so callers can lower a flag directly. For example, after
    /// __isset.score1 = false, Write omits Score1 even though _score1 keeps its value. Read never
    /// lowers flags, so reading into a reused instance keeps earlier values and flags for fields
    /// absent from the new input.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool music_idx;
      public bool score1;
      public bool score2;
      public bool score3;
      public bool score4;
      public bool grade1;
      public bool grade2;
      public bool grade3;
      public bool grade4;
      public bool play_cnt1;
      public bool play_cnt2;
      public bool play_cnt3;
      public bool play_cnt4;
      public bool combo_grade1;
      public bool combo_grade2;
      public bool combo_grade3;
      public bool combo_grade4;
      public bool multi_score1;
      public bool multi_score2;
      public bool multi_score3;
      public bool multi_score4;
      public bool multi_play_cnt1;
      public bool multi_play_cnt2;
      public bool multi_play_cnt3;
      public bool multi_play_cnt4;
      public bool multi_combo_grade1;
      public bool multi_combo_grade2;
      public bool multi_combo_grade3;
      public bool multi_combo_grade4;
      public bool purchase_type;
      public bool is_extra;
      public bool review_point;
      public bool rank_list;
    }

    /// <summary>
    /// Decodes fields in whatever order the stream presents them, up to the stop marker, assigning
    /// each through its property so its flag is raised. Fields absent from the input keep their
    /// current values and flags, and if an ID appears twice the later value wins. Unknown IDs, and
    /// known IDs with an unexpected wire type, are skipped.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      // Counts nesting on the protocol so the protocol can refuse overly deep input. The finally
      // block undoes the count even when a read throws partway.
      iprot.IncrementRecursionDepth();
      try
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          // Each pass reads one field header giving a wire type and a numeric ID. Matching below
          // uses only the ID, never the field name.
          field = iprot.ReadFieldBegin();
          // The stop marker written at the end of a struct ends the loop; without this check the
          // loop would run past the struct.
          if (field.Type == TType.Stop) { 
            break;
          }
          // Dispatch is by ID, and each case checks the wire type before reading, because reading
          // a value with the wrong width would misalign every later header.
          switch (field.ID)
          {
            // Example: a header with ID 1 and type I32 stores the next 32-bit integer into
            // Music_idx. The same ID with type I64 is skipped whole, leaving Music_idx and its
            // flag as they were.
            case 1:
              if (field.Type == TType.I32) {
                Music_idx = iprot.ReadI32();
              } else { 
                // Skip consumes the complete value of the given type, including any nested
                // content, so the stream stays aligned for the next header.
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64) {
                Score1 = iprot.ReadI64();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I64) {
                Score2 = iprot.ReadI64();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I64) {
                Score3 = iprot.ReadI64();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I64) {
                Score4 = iprot.ReadI64();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I16) {
                Grade1 = iprot.ReadI16();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.I16) {
                Grade2 = iprot.ReadI16();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.I16) {
                Grade3 = iprot.ReadI16();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 9:
              if (field.Type == TType.I16) {
                Grade4 = iprot.ReadI16();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 10:
              if (field.Type == TType.I64) {
                Play_cnt1 = iprot.ReadI64();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 11:
              if (field.Type == TType.I64) {
                Play_cnt2 = iprot.ReadI64();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 12:
              if (field.Type == TType.I64) {
                Play_cnt3 = iprot.ReadI64();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 13:
              if (field.Type == TType.I64) {
                Play_cnt4 = iprot.ReadI64();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 14:
              if (field.Type == TType.I16) {
                Combo_grade1 = iprot.ReadI16();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 15:
              if (field.Type == TType.I16) {
                Combo_grade2 = iprot.ReadI16();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 16:
              if (field.Type == TType.I16) {
                Combo_grade3 = iprot.ReadI16();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 17:
              if (field.Type == TType.I16) {
                Combo_grade4 = iprot.ReadI16();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 18:
              if (field.Type == TType.I64) {
                Multi_score1 = iprot.ReadI64();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 19:
              if (field.Type == TType.I64) {
                Multi_score2 = iprot.ReadI64();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 20:
              if (field.Type == TType.I64) {
                Multi_score3 = iprot.ReadI64();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 21:
              if (field.Type == TType.I64) {
                Multi_score4 = iprot.ReadI64();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 22:
              if (field.Type == TType.I64) {
                Multi_play_cnt1 = iprot.ReadI64();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 23:
              if (field.Type == TType.I64) {
                Multi_play_cnt2 = iprot.ReadI64();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 24:
              if (field.Type == TType.I64) {
                Multi_play_cnt3 = iprot.ReadI64();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 25:
              if (field.Type == TType.I64) {
                Multi_play_cnt4 = iprot.ReadI64();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 26:
              if (field.Type == TType.I16) {
                Multi_combo_grade1 = iprot.ReadI16();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 27:
              if (field.Type == TType.I16) {
                Multi_combo_grade2 = iprot.ReadI16();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 28:
              if (field.Type == TType.I16) {
                Multi_combo_grade3 = iprot.ReadI16();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 29:
              if (field.Type == TType.I16) {
                Multi_combo_grade4 = iprot.ReadI16();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 30:
              if (field.Type == TType.I16) {
                Purchase_type = iprot.ReadI16();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 31:
              if (field.Type == TType.I16) {
                Is_extra = iprot.ReadI16();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 32:
              if (field.Type == TType.I16) {
                Review_point = iprot.ReadI16();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // A fresh instance replaces any earlier Rank_list and reads its own fields from the
            // same protocol. Its own Read is called while this struct's nesting is still counted.
            case 33:
              if (field.Type == TType.Struct) {
                Rank_list = new rank.getTotalMusicRankRetDataInfo();
                Rank_list.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // IDs outside 1 to 33 are consumed and dropped without being stored, so writing this
            // object back does not reproduce them.
            default: 
              TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Closes the field after whichever branch ran, skips included, keeping the protocol's
          // framing balanced.
          iprot.ReadFieldEnd();
        }
        // Reached only after the stop marker; if a read throws earlier, control goes straight to
        // the finally block.
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Emits fields in ascending ID order, each only when its __isset flag is raised, then the stop
    /// marker that a reader's loop waits for. Values come from the getters, so the current backing
    /// values are what go out.
    /// </summary>
    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        // The name is handed to the protocol with the struct begin; it plays no part in how Read
        // matches fields, which uses IDs.
        TStruct struc = new TStruct("userScore");
        oprot.WriteStructBegin(struc);
        // One TField is reused for every field. Each block sets Name, Type and ID before
        // WriteFieldBegin, so a new block must set all three, or values left from the previous
        // field would be emitted.
        TField field = new TField();
        // Example: with only Music_idx = 7 and Score2 = 0 assigned, the output holds field 1 (I32,
        // 7), field 3 (I64, 0) and the stop marker. Score1 was never assigned, so it is absent
        // even though its value is also 0.
        if (__isset.music_idx) {
          field.Name = "music_idx";
          field.Type = TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Music_idx);
          oprot.WriteFieldEnd();
        }
        if (__isset.score1) {
          field.Name = "score1";
          field.Type = TType.I64;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Score1);
          oprot.WriteFieldEnd();
        }
        if (__isset.score2) {
          field.Name = "score2";
          field.Type = TType.I64;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Score2);
          oprot.WriteFieldEnd();
        }
        if (__isset.score3) {
          field.Name = "score3";
          field.Type = TType.I64;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Score3);
          oprot.WriteFieldEnd();
        }
        if (__isset.score4) {
          field.Name = "score4";
          field.Type = TType.I64;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Score4);
          oprot.WriteFieldEnd();
        }
        if (__isset.grade1) {
          field.Name = "grade1";
          field.Type = TType.I16;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Grade1);
          oprot.WriteFieldEnd();
        }
        if (__isset.grade2) {
          field.Name = "grade2";
          field.Type = TType.I16;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Grade2);
          oprot.WriteFieldEnd();
        }
        if (__isset.grade3) {
          field.Name = "grade3";
          field.Type = TType.I16;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Grade3);
          oprot.WriteFieldEnd();
        }
        if (__isset.grade4) {
          field.Name = "grade4";
          field.Type = TType.I16;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Grade4);
          oprot.WriteFieldEnd();
        }
        if (__isset.play_cnt1) {
          field.Name = "play_cnt1";
          field.Type = TType.I64;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Play_cnt1);
          oprot.WriteFieldEnd();
        }
        if (__isset.play_cnt2) {
          field.Name = "play_cnt2";
          field.Type = TType.I64;
          field.ID = 11;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Play_cnt2);
          oprot.WriteFieldEnd();
        }
        if (__isset.play_cnt3) {
          field.Name = "play_cnt3";
          field.Type = TType.I64;
          field.ID = 12;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Play_cnt3);
          oprot.WriteFieldEnd();
        }
        if (__isset.play_cnt4) {
          field.Name = "play_cnt4";
          field.Type = TType.I64;
          field.ID = 13;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Play_cnt4);
          oprot.WriteFieldEnd();
        }
        if (__isset.combo_grade1) {
          field.Name = "combo_grade1";
          field.Type = TType.I16;
          field.ID = 14;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Combo_grade1);
          oprot.WriteFieldEnd();
        }
        if (__isset.combo_grade2) {
          field.Name = "combo_grade2";
          field.Type = TType.I16;
          field.ID = 15;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Combo_grade2);
          oprot.WriteFieldEnd();
        }
        if (__isset.combo_grade3) {
          field.Name = "combo_grade3";
          field.Type = TType.I16;
          field.ID = 16;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Combo_grade3);
          oprot.WriteFieldEnd();
        }
        if (__isset.combo_grade4) {
          field.Name = "combo_grade4";
          field.Type = TType.I16;
          field.ID = 17;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Combo_grade4);
          oprot.WriteFieldEnd();
        }
        if (__isset.multi_score1) {
          field.Name = "multi_score1";
          field.Type = TType.I64;
          field.ID = 18;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Multi_score1);
          oprot.WriteFieldEnd();
        }
        if (__isset.multi_score2) {
          field.Name = "multi_score2";
          field.Type = TType.I64;
          field.ID = 19;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Multi_score2);
          oprot.WriteFieldEnd();
        }
        if (__isset.multi_score3) {
          field.Name = "multi_score3";
          field.Type = TType.I64;
          field.ID = 20;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Multi_score3);
          oprot.WriteFieldEnd();
        }
        if (__isset.multi_score4) {
          field.Name = "multi_score4";
          field.Type = TType.I64;
          field.ID = 21;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Multi_score4);
          oprot.WriteFieldEnd();
        }
        if (__isset.multi_play_cnt1) {
          field.Name = "multi_play_cnt1";
          field.Type = TType.I64;
          field.ID = 22;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Multi_play_cnt1);
          oprot.WriteFieldEnd();
        }
        if (__isset.multi_play_cnt2) {
          field.Name = "multi_play_cnt2";
          field.Type = TType.I64;
          field.ID = 23;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Multi_play_cnt2);
          oprot.WriteFieldEnd();
        }
        if (__isset.multi_play_cnt3) {
          field.Name = "multi_play_cnt3";
          field.Type = TType.I64;
          field.ID = 24;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Multi_play_cnt3);
          oprot.WriteFieldEnd();
        }
        if (__isset.multi_play_cnt4) {
          field.Name = "multi_play_cnt4";
          field.Type = TType.I64;
          field.ID = 25;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Multi_play_cnt4);
          oprot.WriteFieldEnd();
        }
        if (__isset.multi_combo_grade1) {
          field.Name = "multi_combo_grade1";
          field.Type = TType.I16;
          field.ID = 26;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Multi_combo_grade1);
          oprot.WriteFieldEnd();
        }
        if (__isset.multi_combo_grade2) {
          field.Name = "multi_combo_grade2";
          field.Type = TType.I16;
          field.ID = 27;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Multi_combo_grade2);
          oprot.WriteFieldEnd();
        }
        if (__isset.multi_combo_grade3) {
          field.Name = "multi_combo_grade3";
          field.Type = TType.I16;
          field.ID = 28;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Multi_combo_grade3);
          oprot.WriteFieldEnd();
        }
        if (__isset.multi_combo_grade4) {
          field.Name = "multi_combo_grade4";
          field.Type = TType.I16;
          field.ID = 29;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Multi_combo_grade4);
          oprot.WriteFieldEnd();
        }
        if (__isset.purchase_type) {
          field.Name = "purchase_type";
          field.Type = TType.I16;
          field.ID = 30;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Purchase_type);
          oprot.WriteFieldEnd();
        }
        // Is_extra is written as its raw short, with nothing here limiting its range.
        if (__isset.is_extra) {
          field.Name = "is_extra";
          field.Type = TType.I16;
          field.ID = 31;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Is_extra);
          oprot.WriteFieldEnd();
        }
        if (__isset.review_point) {
          field.Name = "review_point";
          field.Type = TType.I16;
          field.ID = 32;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Review_point);
          oprot.WriteFieldEnd();
        }
        // The struct field needs both a raised flag and a non-null value. A null Rank_list is
        // omitted rather than calling Write on null, so a reader then sees no ID 33 at all.
        if (Rank_list != null && __isset.rank_list) {
          field.Name = "rank_list";
          field.Type = TType.Struct;
          field.ID = 33;
          oprot.WriteFieldBegin(field);
          // The nested struct writes its own begin, fields, stop marker and end inside this
          // field's framing.
          Rank_list.Write(oprot);
          oprot.WriteFieldEnd();
        }
        // Terminates the field list; without it a reader would take whatever follows as another
        // field header.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        // Keeps the protocol's depth counter balanced when this or a nested Write throws, matching
        // the increment at the top.
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Builds a readable listing of flagged fields only, using property names, in ID order. __first
    /// suppresses the separator before the first entry. For example, Music_idx = 5 and Grade1 = 3
    /// give "userScore(Music_idx: 5, Grade1: 3)", and with no flags raised the result is
    /// "userScore()".
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("userScore(");
      bool __first = true;
      // An unset field is passed over without touching __first, so the comma appears only between
      // fields that are printed.
      if (__isset.music_idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Music_idx: ");
        __sb.Append(Music_idx);
      }
      if (__isset.score1) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Score1: ");
        __sb.Append(Score1);
      }
      if (__isset.score2) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Score2: ");
        __sb.Append(Score2);
      }
      if (__isset.score3) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Score3: ");
        __sb.Append(Score3);
      }
      if (__isset.score4) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Score4: ");
        __sb.Append(Score4);
      }
      if (__isset.grade1) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Grade1: ");
        __sb.Append(Grade1);
      }
      if (__isset.grade2) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Grade2: ");
        __sb.Append(Grade2);
      }
      if (__isset.grade3) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Grade3: ");
        __sb.Append(Grade3);
      }
      if (__isset.grade4) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Grade4: ");
        __sb.Append(Grade4);
      }
      if (__isset.play_cnt1) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Play_cnt1: ");
        __sb.Append(Play_cnt1);
      }
      if (__isset.play_cnt2) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Play_cnt2: ");
        __sb.Append(Play_cnt2);
      }
      if (__isset.play_cnt3) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Play_cnt3: ");
        __sb.Append(Play_cnt3);
      }
      if (__isset.play_cnt4) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Play_cnt4: ");
        __sb.Append(Play_cnt4);
      }
      if (__isset.combo_grade1) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Combo_grade1: ");
        __sb.Append(Combo_grade1);
      }
      if (__isset.combo_grade2) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Combo_grade2: ");
        __sb.Append(Combo_grade2);
      }
      if (__isset.combo_grade3) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Combo_grade3: ");
        __sb.Append(Combo_grade3);
      }
      if (__isset.combo_grade4) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Combo_grade4: ");
        __sb.Append(Combo_grade4);
      }
      if (__isset.multi_score1) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Multi_score1: ");
        __sb.Append(Multi_score1);
      }
      if (__isset.multi_score2) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Multi_score2: ");
        __sb.Append(Multi_score2);
      }
      if (__isset.multi_score3) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Multi_score3: ");
        __sb.Append(Multi_score3);
      }
      if (__isset.multi_score4) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Multi_score4: ");
        __sb.Append(Multi_score4);
      }
      if (__isset.multi_play_cnt1) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Multi_play_cnt1: ");
        __sb.Append(Multi_play_cnt1);
      }
      if (__isset.multi_play_cnt2) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Multi_play_cnt2: ");
        __sb.Append(Multi_play_cnt2);
      }
      if (__isset.multi_play_cnt3) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Multi_play_cnt3: ");
        __sb.Append(Multi_play_cnt3);
      }
      if (__isset.multi_play_cnt4) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Multi_play_cnt4: ");
        __sb.Append(Multi_play_cnt4);
      }
      if (__isset.multi_combo_grade1) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Multi_combo_grade1: ");
        __sb.Append(Multi_combo_grade1);
      }
      if (__isset.multi_combo_grade2) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Multi_combo_grade2: ");
        __sb.Append(Multi_combo_grade2);
      }
      if (__isset.multi_combo_grade3) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Multi_combo_grade3: ");
        __sb.Append(Multi_combo_grade3);
      }
      if (__isset.multi_combo_grade4) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Multi_combo_grade4: ");
        __sb.Append(Multi_combo_grade4);
      }
      if (__isset.purchase_type) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Purchase_type: ");
        __sb.Append(Purchase_type);
      }
      if (__isset.is_extra) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Is_extra: ");
        __sb.Append(Is_extra);
      }
      if (__isset.review_point) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Review_point: ");
        __sb.Append(Review_point);
      }
      // As in Write, Rank_list is listed only when it is non-null and flagged, and its text comes
      // from the nested struct's own ToString.
      if (Rank_list != null && __isset.rank_list) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Rank_list: ");
        __sb.Append(Rank_list== null ? "<null>" : Rank_list.ToString());
      }
      // The closing parenthesis is appended even when no field was listed, so the output always
      // begins "userScore(" and ends ")".
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
