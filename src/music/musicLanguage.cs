/*
 * Holds five strings and one 32-bit integer and converts them to and from the Thrift wire format.
 * Each property setter also raises the matching flag in __isset. Read, Write and ToString all use
 * those flags, so only assigned fields travel or print. Read routes incoming fields by numeric ID
 * through the setters until the stop marker, and Write emits IDs 1 to 6 in ascending order.
 */
namespace music {

  [System.Serializable()]
  public class musicLanguage : Thrift.Protocol.TBase
  {
    /// <summary>
    /// One flag per field, and all are false on a new instance. A flag turns true on any assignment
    /// through its property, null included, and nothing in this class clears it.
    /// </summary>
    [System.Serializable()]
    public struct Isset {
      public bool artist;
      public bool description;
      public bool lyricist;
      public bool music_idx;
      public bool music_title;
      public bool songwriter;
    }

    private string _artist;
    private string _description;
    private string _lyricist;
    /// <summary>
    /// An int has no null, so its flag alone decides whether it is sent. An index that was never
    /// assigned stays 0 and is left out, while an explicit 0 is written.
    /// </summary>
    private int _music_idx;
    private string _music_title;
    private string _songwriter;

    /// <summary>
    /// This is a public field of a mutable struct, so a caller can write __isset.artist = false to
    /// keep a field out of Write and ToString without touching its value.
    /// </summary>
    public Isset __isset;

    public musicLanguage() {
    }

    public string Artist {
      get {
        return _artist;
      }
      // The field is marked present even when value is null. Write still drops it then, because it
      // also checks for null.
      set {
        this.__isset.artist = true;
        this._artist = value;
      }
    }

    public string Description {
      get {
        return _description;
      }
      set {
        this.__isset.description = true;
        this._description = value;
      }
    }

    public string Lyricist {
      get {
        return _lyricist;
      }
      set {
        this.__isset.lyricist = true;
        this._lyricist = value;
      }
    }

    public int Music_idx {
      get {
        return _music_idx;
      }
      set {
        this.__isset.music_idx = true;
        this._music_idx = value;
      }
    }

    public string Music_title {
      get {
        return _music_title;
      }
      set {
        this.__isset.music_title = true;
        this._music_title = value;
      }
    }

    public string Songwriter {
      get {
        return _songwriter;
      }
      set {
        this.__isset.songwriter = true;
        this._songwriter = value;
      }
    }

    /// <summary>
    /// Fills this instance without clearing it first. Fields absent from the input keep their
    /// earlier value and flag, so a reused instance can mix old and new data.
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
          // The field ID, not its position, picks the target, so fields may arrive in any order. A
          // repeated ID overwrites the earlier value.
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.String) {
                Artist = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String) {
                Description = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.String) {
                Lyricist = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Music_idx = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.String) {
                Music_title = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.String) {
                Songwriter = iprot.ReadString();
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
        // Runs even when a read throws, so the depth count on iprot stays balanced.
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// The single TField is reused, with Name, Type and ID overwritten before each WriteFieldBegin.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("musicLanguage");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // A string is written only when it is flagged and non-null, so Artist = null produces no
        // field at all rather than an empty one.
        if (Artist != null && __isset.artist) {
          field.Name = "artist";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Artist);
          oprot.WriteFieldEnd();
        }
        if (Description != null && __isset.description) {
          field.Name = "description";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Description);
          oprot.WriteFieldEnd();
        }
        if (Lyricist != null && __isset.lyricist) {
          field.Name = "lyricist";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Lyricist);
          oprot.WriteFieldEnd();
        }
        if (__isset.music_idx) {
          field.Name = "music_idx";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Music_idx);
          oprot.WriteFieldEnd();
        }
        if (Music_title != null && __isset.music_title) {
          field.Name = "music_title";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Music_title);
          oprot.WriteFieldEnd();
        }
        if (Songwriter != null && __isset.songwriter) {
          field.Name = "songwriter";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Songwriter);
          oprot.WriteFieldEnd();
        }
        // The stop marker is what ends the reader's loop, so it must follow the last field.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Prints the same fields Write would emit, separated by ", ". With Artist "A" and Music_idx 3
    /// set, the result is musicLanguage(Artist: A, Music_idx: 3), and with nothing set it is
    /// musicLanguage().
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("musicLanguage(");
      bool __first = true;
      if (Artist != null && __isset.artist) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Artist: ");
        __sb.Append(Artist);
      }
      if (Description != null && __isset.description) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Description: ");
        __sb.Append(Description);
      }
      if (Lyricist != null && __isset.lyricist) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Lyricist: ");
        __sb.Append(Lyricist);
      }
      if (__isset.music_idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Music_idx: ");
        __sb.Append(Music_idx);
      }
      if (Music_title != null && __isset.music_title) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Music_title: ");
        __sb.Append(Music_title);
      }
      if (Songwriter != null && __isset.songwriter) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Songwriter: ");
        __sb.Append(Songwriter);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
