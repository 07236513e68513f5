/*
 * Carries fourteen optional values (seven strings, five 64-bit integers and two 32-bit integers)
 * and moves them between a Thrift protocol stream and properties under field IDs 1 to 14. Setting
 * any property raises its flag in __isset, and Read fills the object through those setters. Write
 * and ToString walk the same fourteen fields in ID order and include only the flagged ones;
 * strings must also be non-null. getEventMainReturn creates an instance of this class and has it
 * read itself when it meets its Data field.
 */
namespace eventMode {

  [System.Serializable()]
  public class getEventMainRetDataInfo : Thrift.Protocol.TBase
  {
    /// <summary>
    /// All flags default to false. A new instance therefore writes an empty struct and prints
    /// getEventMainRetDataInfo().
    /// </summary>
    [System.Serializable()]
    public struct Isset {
      public bool desc_cn;
      public bool desc_en;
      public bool desc_jp;
      public bool end_time;
      public bool idx;
      public bool img1;
      public bool img2;
      public bool movie;
      public bool my_rank;
      public bool my_score;
      public bool server_time;
      public bool start_time;
      public bool title;
      public bool utc;
    }

    /// <summary>
    /// These are the backing values for the properties. Numbers start at 0 and strings at null
    /// until assigned or read.
    /// </summary>
    private string _desc_cn;
    private string _desc_en;
    private string _desc_jp;
    /// <summary>
    /// End_time, My_rank, My_score, Server_time and Start_time are 64-bit, while Idx and Utc are
    /// 32-bit. Read and Write use the matching wire types I64 and I32, so changing a C# type here
    /// means changing both methods as well.
    /// </summary>
    private long _end_time;
    private int _idx;
    private string _img1;
    private string _img2;
    private string _movie;
    private long _my_rank;
    private long _my_score;
    private long _server_time;
    private long _start_time;
    private string _title;
    private int _utc;

    /// <summary>
    /// __isset is public and mutable. Clearing a flag hides its value from Write and ToString,
    /// while the backing field keeps the value.
    /// </summary>
    public Isset __isset;

    public getEventMainRetDataInfo() {
    }

    public string Desc_cn {
      get {
        return _desc_cn;
      }
      set {
        this.__isset.desc_cn = true;
        this._desc_cn = value;
      }
    }

    public string Desc_en {
      get {
        return _desc_en;
      }
      set {
        this.__isset.desc_en = true;
        this._desc_en = value;
      }
    }

    public string Desc_jp {
      get {
        return _desc_jp;
      }
      set {
        this.__isset.desc_jp = true;
        this._desc_jp = value;
      }
    }

    public long End_time {
      get {
        return _end_time;
      }
      set {
        this.__isset.end_time = true;
        this._end_time = value;
      }
    }

    /// <summary>
    /// Idx is a 32-bit value tagged ID 5, and Utc is the other 32-bit value, tagged ID 14.
    /// </summary>
    public int Idx {
      get {
        return _idx;
      }
      set {
        this.__isset.idx = true;
        this._idx = value;
      }
    }

    public string Img1 {
      get {
        return _img1;
      }
      set {
        this.__isset.img1 = true;
        this._img1 = value;
      }
    }

    public string Img2 {
      get {
        return _img2;
      }
      set {
        this.__isset.img2 = true;
        this._img2 = value;
      }
    }

    public string Movie {
      get {
        return _movie;
      }
      set {
        this.__isset.movie = true;
        this._movie = value;
      }
    }

    public long My_rank {
      get {
        return _my_rank;
      }
      set {
        this.__isset.my_rank = true;
        this._my_rank = value;
      }
    }

    public long My_score {
      get {
        return _my_score;
      }
      set {
        this.__isset.my_score = true;
        this._my_score = value;
      }
    }

    public long Server_time {
      get {
        return _server_time;
      }
      set {
        this.__isset.server_time = true;
        this._server_time = value;
      }
    }

    public long Start_time {
      get {
        return _start_time;
      }
      set {
        this.__isset.start_time = true;
        this._start_time = value;
      }
    }

    public string Title {
      get {
        return _title;
      }
      set {
        this.__isset.title = true;
        this._title = value;
      }
    }

    public int Utc {
      get {
        return _utc;
      }
      set {
        this.__isset.utc = true;
        this._utc = value;
      }
    }

    /// <summary>
    /// Loops over field headers until a Stop marker and dispatches on field ID. Each known ID is
    /// kept only when its wire type matches the type its property needs. Unknown IDs and mismatched
    /// types are skipped. Values missing from the stream are not cleared, so reading into a reused
    /// instance can leave older values flagged.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Raising the depth before parsing and lowering it in finally keeps the counter balanced
      // when a read fails partway.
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
            // IDs 1 to 3, 6 to 8 and 13 accept only String. The field.Type check guards each case,
            // so a value of any other wire type is skipped rather than misread.
            case 1:
              if (field.Type == Thrift.Protocol.TType.String) {
                Desc_cn = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String) {
                Desc_en = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.String) {
                Desc_jp = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // A value sent under ID 4 as I32 instead of I64 fails this check and is skipped, which
            // leaves End_time and its flag as they were.
            case 4:
              if (field.Type == Thrift.Protocol.TType.I64) {
                End_time = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Among IDs 4 to 12, only Idx must arrive as I32; the others under that range need
            // I64.
            case 5:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Idx = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.String) {
                Img1 = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.String) {
                Img2 = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 8:
              if (field.Type == Thrift.Protocol.TType.String) {
                Movie = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 9:
              if (field.Type == Thrift.Protocol.TType.I64) {
                My_rank = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 10:
              if (field.Type == Thrift.Protocol.TType.I64) {
                My_score = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 11:
              if (field.Type == Thrift.Protocol.TType.I64) {
                Server_time = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 12:
              if (field.Type == Thrift.Protocol.TType.I64) {
                Start_time = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 13:
              if (field.Type == Thrift.Protocol.TType.String) {
                Title = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // ID 14 is the highest known ID; any larger ID falls to the default branch.
            case 14:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Utc = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Skipping by wire type consumes the whole value, including any nested struct or
            // container, so parsing resumes at the next field header.
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // ReadFieldEnd closes each field, whether it was stored or skipped.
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
    /// Emits flagged fields in ID order 1 to 14 inside one struct, ending with a Stop marker. On
    /// the reading side, Read accepts fields in any order, but this method always writes them in
    /// ascending order.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getEventMainRetDataInfo");
        oprot.WriteStructBegin(struc);
        // A single TField is reused, with its Name, Type and ID all overwritten before each
        // WriteFieldBegin.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // A string counts only when both its flag is set and its value is non-null, so a property
        // assigned null is left out even though its flag is true.
        if (Desc_cn != null && __isset.desc_cn) {
          field.Name = "desc_cn";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Desc_cn);
          oprot.WriteFieldEnd();
        }
        if (Desc_en != null && __isset.desc_en) {
          field.Name = "desc_en";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Desc_en);
          oprot.WriteFieldEnd();
        }
        if (Desc_jp != null && __isset.desc_jp) {
          field.Name = "desc_jp";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Desc_jp);
          oprot.WriteFieldEnd();
        }
        // Numeric fields have no null state, so only the flag decides; a set value of 0 is
        // written.
        if (__isset.end_time) {
          field.Name = "end_time";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(End_time);
          oprot.WriteFieldEnd();
        }
        if (__isset.idx) {
          field.Name = "idx";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Idx);
          oprot.WriteFieldEnd();
        }
        if (Img1 != null && __isset.img1) {
          field.Name = "img1";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Img1);
          oprot.WriteFieldEnd();
        }
        if (Img2 != null && __isset.img2) {
          field.Name = "img2";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Img2);
          oprot.WriteFieldEnd();
        }
        if (Movie != null && __isset.movie) {
          field.Name = "movie";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Movie);
          oprot.WriteFieldEnd();
        }
        if (__isset.my_rank) {
          field.Name = "my_rank";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(My_rank);
          oprot.WriteFieldEnd();
        }
        if (__isset.my_score) {
          field.Name = "my_score";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(My_score);
          oprot.WriteFieldEnd();
        }
        if (__isset.server_time) {
          field.Name = "server_time";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 11;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Server_time);
          oprot.WriteFieldEnd();
        }
        if (__isset.start_time) {
          field.Name = "start_time";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 12;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Start_time);
          oprot.WriteFieldEnd();
        }
        if (Title != null && __isset.title) {
          field.Name = "title";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 13;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Title);
          oprot.WriteFieldEnd();
        }
        if (__isset.utc) {
          field.Name = "utc";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 14;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Utc);
          oprot.WriteFieldEnd();
        }
        // The Stop marker ends the struct; Read relies on it to leave its loop.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Builds a one-line listing of the same fields Write would emit, in ID order. With Idx = 3 and
    /// Title = "x" set, the result is getEventMainRetDataInfo(Idx: 3, Title: x). Idx comes first
    /// because its ID is 5 and Title's is 13.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getEventMainRetDataInfo(");
      // __first suppresses the ", " separator before the first listed value.
      bool __first = true;
      if (Desc_cn != null && __isset.desc_cn) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Desc_cn: ");
        __sb.Append(Desc_cn);
      }
      if (Desc_en != null && __isset.desc_en) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Desc_en: ");
        __sb.Append(Desc_en);
      }
      if (Desc_jp != null && __isset.desc_jp) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Desc_jp: ");
        __sb.Append(Desc_jp);
      }
      // The 64-bit values are appended as plain numbers, with no conversion to dates or times.
      if (__isset.end_time) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("End_time: ");
        __sb.Append(End_time);
      }
      if (__isset.idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Idx: ");
        __sb.Append(Idx);
      }
      if (Img1 != null && __isset.img1) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Img1: ");
        __sb.Append(Img1);
      }
      if (Img2 != null && __isset.img2) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Img2: ");
        __sb.Append(Img2);
      }
      if (Movie != null && __isset.movie) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Movie: ");
        __sb.Append(Movie);
      }
      if (__isset.my_rank) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("My_rank: ");
        __sb.Append(My_rank);
      }
      if (__isset.my_score) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("My_score: ");
        __sb.Append(My_score);
      }
      if (__isset.server_time) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Server_time: ");
        __sb.Append(Server_time);
      }
      if (__isset.start_time) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Start_time: ");
        __sb.Append(Start_time);
      }
      if (Title != null && __isset.title) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Title: ");
        __sb.Append(Title);
      }
      if (__isset.utc) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Utc: ");
        __sb.Append(Utc);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
