/*
 * Carries sixteen optional values, eight 32-bit integers and eight strings, and moves them to and
 * from a Thrift protocol stream under fixed field IDs 1 to 16. Every property setter records the
 * assignment in the shared __isset flags, and those flags, not the values alone, decide what Write
 * sends and what ToString prints. Read walks the incoming fields and assigns through the same
 * setters, so after Read the flags mark exactly the fields that arrived with the expected wire
 * type, plus any set earlier. Write and ToString visit the fields in ascending ID order, so the
 * output order is stable for a given set of values.
 */
namespace main {

  [System.Serializable()]
  public class getDefaultSettingRetDataInfo : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Per-field presence flags; as a struct member they all start false, and nothing in this class
    /// ever sets one back to false, so a field once assigned stays marked as present for the life
    /// of the instance.
    /// </summary>
    [System.Serializable()]
    public struct Isset {
      public bool ad_count;
      public bool ad_probability;
      public bool challenge_mission;
      public bool event_bg_movie;
      public bool event_btn_name;
      public bool event_rank_url;
      public bool rank_down_limit;
      public bool rank_up_limit;
      public bool reward_rate;
      public bool seed_value;
      public bool subtract_gp;
      public bool tour_bg_movie;
      public bool tour_btn_name;
      public bool tour_intro_movie;
      public bool update_url_android;
      public bool update_url_ios;
    }

    /// <summary>
    /// Backing storage that the class itself only touches through the properties below, which keeps
    /// each value and its __isset flag in step; writing a backing field directly would store the
    /// value without marking it, and Write and ToString would then leave it out.
    /// </summary>
    private int _ad_count;
    private int _ad_probability;
    private int _challenge_mission;
    private string _event_bg_movie;
    private string _event_btn_name;
    private string _event_rank_url;
    private int _rank_down_limit;
    private int _rank_up_limit;
    private int _reward_rate;
    private int _seed_value;
    private int _subtract_gp;
    private string _tour_bg_movie;
    private string _tour_btn_name;
    private string _tour_intro_movie;
    private string _update_url_android;
    private string _update_url_ios;

    /// <summary>
    /// Being public, the flags can be read or cleared from outside; clearing one suppresses that
    /// field in Write and ToString without changing the stored value.
    /// </summary>
    public Isset __isset;

    /// <summary>
    /// Leaves every integer at 0, every string null and every flag false, so a fresh instance
    /// writes an empty struct containing only the stop marker.
    /// </summary>
    public getDefaultSettingRetDataInfo() {
    }

    /// <summary>
    /// Each setter raises the flag before storing the value; assigning 0 still counts as present,
    /// so Ad_count = 0 makes Write emit field 1 with the value 0.
    /// </summary>
    public int Ad_count {
      get {
        return _ad_count;
      }
      set {
        this.__isset.ad_count = true;
        this._ad_count = value;
      }
    }

    public int Ad_probability {
      get {
        return _ad_probability;
      }
      set {
        this.__isset.ad_probability = true;
        this._ad_probability = value;
      }
    }

    public int Challenge_mission {
      get {
        return _challenge_mission;
      }
      set {
        this.__isset.challenge_mission = true;
        this._challenge_mission = value;
      }
    }

    /// <summary>
    /// For string properties, assigning null still raises the flag, but Write and ToString also
    /// require a non-null value, so such a field is left out without any error.
    /// </summary>
    public string Event_bg_movie {
      get {
        return _event_bg_movie;
      }
      set {
        this.__isset.event_bg_movie = true;
        this._event_bg_movie = value;
      }
    }

    public string Event_btn_name {
      get {
        return _event_btn_name;
      }
      set {
        this.__isset.event_btn_name = true;
        this._event_btn_name = value;
      }
    }

    public string Event_rank_url {
      get {
        return _event_rank_url;
      }
      set {
        this.__isset.event_rank_url = true;
        this._event_rank_url = value;
      }
    }

    public int Rank_down_limit {
      get {
        return _rank_down_limit;
      }
      set {
        this.__isset.rank_down_limit = true;
        this._rank_down_limit = value;
      }
    }

    public int Rank_up_limit {
      get {
        return _rank_up_limit;
      }
      set {
        this.__isset.rank_up_limit = true;
        this._rank_up_limit = value;
      }
    }

    public int Reward_rate {
      get {
        return _reward_rate;
      }
      set {
        this.__isset.reward_rate = true;
        this._reward_rate = value;
      }
    }

    public int Seed_value {
      get {
        return _seed_value;
      }
      set {
        this.__isset.seed_value = true;
        this._seed_value = value;
      }
    }

    public int Subtract_gp {
      get {
        return _subtract_gp;
      }
      set {
        this.__isset.subtract_gp = true;
        this._subtract_gp = value;
      }
    }

    public string Tour_bg_movie {
      get {
        return _tour_bg_movie;
      }
      set {
        this.__isset.tour_bg_movie = true;
        this._tour_bg_movie = value;
      }
    }

    public string Tour_btn_name {
      get {
        return _tour_btn_name;
      }
      set {
        this.__isset.tour_btn_name = true;
        this._tour_btn_name = value;
      }
    }

    public string Tour_intro_movie {
      get {
        return _tour_intro_movie;
      }
      set {
        this.__isset.tour_intro_movie = true;
        this._tour_intro_movie = value;
      }
    }

    public string Update_url_android {
      get {
        return _update_url_android;
      }
      set {
        this.__isset.update_url_android = true;
        this._update_url_android = value;
      }
    }

    public string Update_url_ios {
      get {
        return _update_url_ios;
      }
      set {
        this.__isset.update_url_ios = true;
        this._update_url_ios = value;
      }
    }

    /// <summary>
    /// Fills this instance from the stream by assigning through the setters; nothing is reset
    /// first, so fields missing from the input keep whatever value and flag the instance already
    /// had, and a repeated ID simply overwrites the earlier value.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Depth is raised before reading so the protocol can bound deeply nested input, and the
      // finally block lowers it again even when a read throws.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          // The stop marker ends the struct; every other field header is handled by exactly one
          // switch branch, so the stream stays aligned on the next header.
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          // Dispatch is on ID first and wire type second: an ID with the wrong type, such as field
          // 1 arriving as a string, is skipped rather than converted, leaving Ad_count and its
          // flag untouched.
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Ad_count = iprot.ReadI32();
              } else { 
                // Skip consumes the whole value of the given type, including any nested
                // containers, so the next ReadFieldBegin lands on the following header.
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Ad_probability = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Challenge_mission = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.String) {
                Event_bg_movie = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.String) {
                Event_btn_name = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.String) {
                Event_rank_url = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Rank_down_limit = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 8:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Rank_up_limit = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 9:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Reward_rate = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 10:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Seed_value = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 11:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Subtract_gp = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 12:
              if (field.Type == Thrift.Protocol.TType.String) {
                Tour_bg_movie = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 13:
              if (field.Type == Thrift.Protocol.TType.String) {
                Tour_btn_name = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 14:
              if (field.Type == Thrift.Protocol.TType.String) {
                Tour_intro_movie = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 15:
              if (field.Type == Thrift.Protocol.TType.String) {
                Update_url_android = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 16:
              if (field.Type == Thrift.Protocol.TType.String) {
                Update_url_ios = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // IDs outside 1 to 16 are skipped whole, so extra fields in the input do not stop the
            // known ones from being parsed.
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Each field, whether read or skipped, is closed before the next header is fetched.
          iprot.ReadFieldEnd();
        }
        // Reached only after the stop marker; an exception inside the loop bypasses this call but
        // still runs the finally block.
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Serializes only the fields whose flag is set, in ID order 1 to 16, followed by a stop
    /// marker; an instance with no flags set produces an empty struct.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        // The struct name is handed to the protocol along with the begin marker; the field IDs,
        // not this name, are what Read matches on.
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getDefaultSettingRetDataInfo");
        oprot.WriteStructBegin(struc);
        // One TField object is reused for every field; Name, Type and ID are all overwritten
        // before each WriteFieldBegin, so nothing carries over from the previous field.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Integer fields are gated on the flag alone, since an int cannot be null; an explicitly
        // set value of 0 is written like any other.
        if (__isset.ad_count) {
          field.Name = "ad_count";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Ad_count);
          oprot.WriteFieldEnd();
        }
        if (__isset.ad_probability) {
          field.Name = "ad_probability";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Ad_probability);
          oprot.WriteFieldEnd();
        }
        if (__isset.challenge_mission) {
          field.Name = "challenge_mission";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Challenge_mission);
          oprot.WriteFieldEnd();
        }
        // String fields need both a non-null value and the flag, so a string property set to null
        // is dropped from the output.
        if (Event_bg_movie != null && __isset.event_bg_movie) {
          field.Name = "event_bg_movie";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Event_bg_movie);
          oprot.WriteFieldEnd();
        }
        if (Event_btn_name != null && __isset.event_btn_name) {
          field.Name = "event_btn_name";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Event_btn_name);
          oprot.WriteFieldEnd();
        }
        if (Event_rank_url != null && __isset.event_rank_url) {
          field.Name = "event_rank_url";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Event_rank_url);
          oprot.WriteFieldEnd();
        }
        if (__isset.rank_down_limit) {
          field.Name = "rank_down_limit";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Rank_down_limit);
          oprot.WriteFieldEnd();
        }
        if (__isset.rank_up_limit) {
          field.Name = "rank_up_limit";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Rank_up_limit);
          oprot.WriteFieldEnd();
        }
        if (__isset.reward_rate) {
          field.Name = "reward_rate";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Reward_rate);
          oprot.WriteFieldEnd();
        }
        if (__isset.seed_value) {
          field.Name = "seed_value";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Seed_value);
          oprot.WriteFieldEnd();
        }
        if (__isset.subtract_gp) {
          field.Name = "subtract_gp";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 11;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Subtract_gp);
          oprot.WriteFieldEnd();
        }
        if (Tour_bg_movie != null && __isset.tour_bg_movie) {
          field.Name = "tour_bg_movie";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 12;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Tour_bg_movie);
          oprot.WriteFieldEnd();
        }
        if (Tour_btn_name != null && __isset.tour_btn_name) {
          field.Name = "tour_btn_name";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 13;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Tour_btn_name);
          oprot.WriteFieldEnd();
        }
        if (Tour_intro_movie != null && __isset.tour_intro_movie) {
          field.Name = "tour_intro_movie";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 14;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Tour_intro_movie);
          oprot.WriteFieldEnd();
        }
        if (Update_url_android != null && __isset.update_url_android) {
          field.Name = "update_url_android";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 15;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Update_url_android);
          oprot.WriteFieldEnd();
        }
        if (Update_url_ios != null && __isset.update_url_ios) {
          field.Name = "update_url_ios";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 16;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Update_url_ios);
          oprot.WriteFieldEnd();
        }
        // The stop marker is what the loop in Read waits for; without it a reader would take the
        // following bytes as another field header.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Builds a readable string of only the present fields, in ID order and with the same null
    /// rules as Write; with only Ad_count = 3 and Seed_value = 7 set it returns
    /// "getDefaultSettingRetDataInfo(Ad_count: 3, Seed_value: 7)", and with nothing set
    /// "getDefaultSettingRetDataInfo()".
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getDefaultSettingRetDataInfo(");
      // __first suppresses the separator before the first printed field, so no leading comma
      // appears whichever field happens to come first.
      bool __first = true;
      if (__isset.ad_count) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Ad_count: ");
        __sb.Append(Ad_count);
      }
      if (__isset.ad_probability) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Ad_probability: ");
        __sb.Append(Ad_probability);
      }
      if (__isset.challenge_mission) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Challenge_mission: ");
        __sb.Append(Challenge_mission);
      }
      // Strings are appended raw, without quotes or escaping.
      if (Event_bg_movie != null && __isset.event_bg_movie) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Event_bg_movie: ");
        __sb.Append(Event_bg_movie);
      }
      if (Event_btn_name != null && __isset.event_btn_name) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Event_btn_name: ");
        __sb.Append(Event_btn_name);
      }
      if (Event_rank_url != null && __isset.event_rank_url) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Event_rank_url: ");
        __sb.Append(Event_rank_url);
      }
      if (__isset.rank_down_limit) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Rank_down_limit: ");
        __sb.Append(Rank_down_limit);
      }
      if (__isset.rank_up_limit) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Rank_up_limit: ");
        __sb.Append(Rank_up_limit);
      }
      if (__isset.reward_rate) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Reward_rate: ");
        __sb.Append(Reward_rate);
      }
      if (__isset.seed_value) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Seed_value: ");
        __sb.Append(Seed_value);
      }
      if (__isset.subtract_gp) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Subtract_gp: ");
        __sb.Append(Subtract_gp);
      }
      if (Tour_bg_movie != null && __isset.tour_bg_movie) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Tour_bg_movie: ");
        __sb.Append(Tour_bg_movie);
      }
      if (Tour_btn_name != null && __isset.tour_btn_name) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Tour_btn_name: ");
        __sb.Append(Tour_btn_name);
      }
      if (Tour_intro_movie != null && __isset.tour_intro_movie) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Tour_intro_movie: ");
        __sb.Append(Tour_intro_movie);
      }
      if (Update_url_android != null && __isset.update_url_android) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Update_url_android: ");
        __sb.Append(Update_url_android);
      }
      if (Update_url_ios != null && __isset.update_url_ios) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Update_url_ios: ");
        __sb.Append(Update_url_ios);
      }
      // The closing parenthesis is added even when no field was printed.
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
