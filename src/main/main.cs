/*
 * Defines three Thrift structs used as messages: a title-list response holding an error code, two
 * strings, a list of titleListRetDataInfo entries and maintenance data; a bookmark holding one int
 * index; and a user record of seven numeric and string fields. Each class keeps private backing
 * fields behind properties whose setters raise a matching flag in a public Isset struct, and those
 * flags decide what Write sends and what ToString prints. Read walks a protocol's field stream and
 * dispatches on field ID and wire type, assigning through the setters so the flags record what
 * arrived. Read and Write both wrap their work in a protocol recursion-depth increment that a
 * finally block undoes, so nested structs count against the protocol's depth limit even when an
 * exception escapes.
 */
namespace main{
#pragma warning disable 168
#pragma warning disable 219
#pragma warning disable 162

/// <summary>
/// Response message with five optional fields, IDs 1 to 5: error (struct), mode and call (strings),
/// data (list of structs) and maintenance (struct).
/// </summary>
[System.Serializable]
public class titleListReturn : Thrift.Protocol.TBase
{

        /// <summary>
        /// Stays null until a setter or Read assigns it; a null value is never written or printed,
        /// whatever its flag says.
        /// </summary>
        private common.errorRetCode _error;
        private string _mode;
        private string _call;
        /// <summary>
        /// Null and empty are different on the wire: null is left out, while an empty list that has
        /// been set goes out as a list header with count 0.
        /// </summary>
        private System.Collections.Generic.List<titleListRetDataInfo> _data;
        private common.maintenanceData _maintenance;

        /// <summary>
        /// One flag per field, all false in a new instance. Only the property setters and Read
        /// (through those setters) raise them, and nothing in these classes lowers them again.
        /// </summary>
        [System.Serializable]
        public struct Isset {
          public bool error;
          public bool mode;
          public bool call;
          public bool data;
          public bool maintenance;
        }

        public titleListReturn() {
        }

        public common.errorRetCode Error {
          get {
            return _error;
          }
          // The flag is raised even when value is null. Write and ToString also check for null, so
          // setting null keeps the field out of the output.
          set {
            __isset.error = true;
            this._error = value;
          }
        }

        public string Mode {
          get {
            return _mode;
          }
          set {
            __isset.mode = true;
            this._mode = value;
          }
        }

        public string Call {
          get {
            return _call;
          }
          set {
            __isset.call = true;
            this._call = value;
          }
        }

        public System.Collections.Generic.List<titleListRetDataInfo> Data {
          get {
            return _data;
          }
          set {
            __isset.data = true;
            this._data = value;
          }
        }

        public common.maintenanceData Maintenance {
          get {
            return _maintenance;
          }
          set {
            __isset.maintenance = true;
            this._maintenance = value;
          }
        }

        /// <summary>
        /// Public and mutable, so callers can read the flags or lower one to drop a field from
        /// Write without clearing its value.
        /// </summary>
        public Isset __isset;

        /// <summary>
        /// Reads fields in whatever order they arrive until a Stop marker. Fields that are missing
        /// from the input keep their previous values and flags because nothing is reset first, so
        /// reusing an instance can mix old and new data. A repeated field ID overwrites the earlier
        /// value.
        /// </summary>
        public void Read (Thrift.Protocol.TProtocol iprot)
        {
          // Raised before the try so the finally only undoes an increment that really happened.
          iprot.IncrementRecursionDepth();
          try
          {
            Thrift.Protocol.TField field;
            iprot.ReadStructBegin();
            while (true)
            {
              field = iprot.ReadFieldBegin();
              // A Stop-typed field header marks the end of the struct. No field data follows it,
              // so the loop exits before the switch.
              if (field.Type == Thrift.Protocol.TType.Stop) { 
                break;
              }
              // Each case checks the wire type as well as the ID. A field with a known ID but an
              // unexpected type is skipped, so the property keeps its old value and its flag is
              // not raised.
              switch (field.ID)
              {
                case 1:
                  if (field.Type == Thrift.Protocol.TType.Struct) {
                    // The new instance is assigned, which raises the flag, before its own Read
                    // runs. If that nested Read throws, Error holds a partly filled object that is
                    // marked as set.
                    Error = new common.errorRetCode();
                    Error.Read(iprot);
                  } else { 
                    Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                  }
                  break;
                case 2:
                  if (field.Type == Thrift.Protocol.TType.String) {
                    Mode = iprot.ReadString();
                  } else { 
                    Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                  }
                  break;
                case 3:
                  if (field.Type == Thrift.Protocol.TType.String) {
                    Call = iprot.ReadString();
                  } else { 
                    Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                  }
                  break;
                case 4:
                  if (field.Type == Thrift.Protocol.TType.List) {
                    {
                      // Any earlier list is replaced, not appended to. For example, a header with
                      // count 3 makes three new elements that are read and added in stream order;
                      // a count of 0 leaves an empty but non-null list that is marked as set.
                      Data = new System.Collections.Generic.List<titleListRetDataInfo>();
                      Thrift.Protocol.TList _list1 = iprot.ReadListBegin();
                      for( int _i2 = 0; _i2 < _list1.Count; ++_i2)
                      {
                        titleListRetDataInfo _elem3;
                        _elem3 = new titleListRetDataInfo();
                        _elem3.Read(iprot);
                        Data.Add(_elem3);
                      }
                      // Closes the list so the protocol stays aligned before ReadFieldEnd.
                      iprot.ReadListEnd();
                    }
                  } else { 
                    Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                  }
                  break;
                case 5:
                  if (field.Type == Thrift.Protocol.TType.Struct) {
                    Maintenance = new common.maintenanceData();
                    Maintenance.Read(iprot);
                  } else { 
                    Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                  }
                  break;
                // Unknown field IDs are consumed and dropped, so a sender that adds fields does
                // not break this reader.
                default: 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                  break;
              }
              // Runs after every field, including skipped ones, to keep field framing balanced.
              iprot.ReadFieldEnd();
            }
            // Reached only after the Stop marker breaks the loop.
            iprot.ReadStructEnd();
          }
          finally
          {
            iprot.DecrementRecursionDepth();
          }
        }

        /// <summary>
        /// Emits the set, non-null fields in ID order 1 to 5, then a Stop marker. With nothing set,
        /// the output is an empty struct holding only the Stop.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol oprot) {
          oprot.IncrementRecursionDepth();
          try
          {
            Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("titleListReturn");
            oprot.WriteStructBegin(struc);
            // One TField is reused. Each block overwrites Name, Type and ID before
            // WriteFieldBegin, so no values carry over from the previous field.
            Thrift.Protocol.TField field = new Thrift.Protocol.TField();
            if (Error != null && __isset.error) {
              field.Name = "error";
              field.Type = Thrift.Protocol.TType.Struct;
              field.ID = 1;
              oprot.WriteFieldBegin(field);
              Error.Write(oprot);
              oprot.WriteFieldEnd();
            }
            if (Mode != null && __isset.mode) {
              field.Name = "mode";
              field.Type = Thrift.Protocol.TType.String;
              field.ID = 2;
              oprot.WriteFieldBegin(field);
              oprot.WriteString(Mode);
              oprot.WriteFieldEnd();
            }
            if (Call != null && __isset.call) {
              field.Name = "call";
              field.Type = Thrift.Protocol.TType.String;
              field.ID = 3;
              oprot.WriteFieldBegin(field);
              oprot.WriteString(Call);
              oprot.WriteFieldEnd();
            }
            if (Data != null && __isset.data) {
              field.Name = "data";
              field.Type = Thrift.Protocol.TType.List;
              field.ID = 4;
              oprot.WriteFieldBegin(field);
              {
                // The list header gives Struct as the element type and the count taken before
                // iteration. Each element then serializes itself through its own Write, in list
                // order, and Read later relies on that count to know how many elements to read.
                oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Data.Count));
                foreach (titleListRetDataInfo _iter4 in Data)
                {
                  _iter4.Write(oprot);
                }
                oprot.WriteListEnd();
              }
              oprot.WriteFieldEnd();
            }
            if (Maintenance != null && __isset.maintenance) {
              field.Name = "maintenance";
              field.Type = Thrift.Protocol.TType.Struct;
              field.ID = 5;
              oprot.WriteFieldBegin(field);
              Maintenance.Write(oprot);
              oprot.WriteFieldEnd();
            }
            // Ends the field sequence. Read stops only when it sees this marker, so leaving it out
            // would make a reader run into whatever bytes follow.
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
          }
          finally
          {
            oprot.DecrementRecursionDepth();
          }
        }

        /// <summary>
        /// Lists only fields that are set and non-null, separated by ", ". For example, with only
        /// Mode "a" and Call "b" set, the result is "titleListReturn(Mode: a, Call: b)"; with
        /// nothing set it is "titleListReturn()".
        /// </summary>
        public override string ToString() {
          System.Text.StringBuilder __sb = new System.Text.StringBuilder("titleListReturn(");
          bool __first = true;
          if (Error != null && __isset.error) {
            // __first suppresses the separator before the first field that is printed, whichever
            // field that is.
            if(!__first) { __sb.Append(", "); }
            __first = false;
            __sb.Append("Error: ");
            __sb.Append(Error == null ? "<null>" : Error.ToString());
          }
          if (Mode != null && __isset.mode) {
            if(!__first) { __sb.Append(", "); }
            __first = false;
            __sb.Append("Mode: ");
            __sb.Append(Mode);
          }
          if (Call != null && __isset.call) {
            if(!__first) { __sb.Append(", "); }
            __first = false;
            __sb.Append("Call: ");
            __sb.Append(Call);
          }
          if (Data != null && __isset.data) {
            if(!__first) { __sb.Append(", "); }
            __first = false;
            __sb.Append("Data: ");
            // Appends the list object itself, so the output shows List's own ToString (its type
            // name) rather than the elements.
            __sb.Append(Data);
          }
          if (Maintenance != null && __isset.maintenance) {
            if(!__first) { __sb.Append(", "); }
            __first = false;
            __sb.Append("Maintenance: ");
            __sb.Append(Maintenance== null ? "<null>" : Maintenance.ToString());
          }
          __sb.Append(")");
          return __sb.ToString();
        }

}

/// <summary>
/// Bookmark message with a single optional int field, ID 1.
/// </summary>
[System.Serializable]
public class userBookMark : Thrift.Protocol.TBase
{

        /// <summary>
        /// A value type, so an unset index reads as 0. Only __isset.music_idx tells an unset index
        /// apart from an explicit 0.
        /// </summary>
        private int _music_idx;

        [System.Serializable]
        public struct Isset {
          public bool music_idx;
        }

        public userBookMark() {
        }

        public int Music_idx {
          get {
            return _music_idx;
          }
          set {
            __isset.music_idx = true;
            this._music_idx = value;
          }
        }

        /// <summary>
        /// Public flags. Lowering music_idx makes Write omit the field even if a value was
        /// assigned.
        /// </summary>
        public Isset __isset;

        /// <summary>
        /// Accepts field 1 only when it has the I32 type; any other ID or type is skipped. If field
        /// 1 does not appear, the value and flag are left as they were.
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
              // Stop ends the struct; it carries no ID worth dispatching on.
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
                default: 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                  break;
              }
              // Balances ReadFieldBegin for every field, whether it was read or skipped.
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
        /// Int fields need no null check, so the flag alone decides whether field 1 is written. An
        /// unset bookmark is written as a struct holding only the Stop marker.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol oprot) {
          oprot.IncrementRecursionDepth();
          try
          {
            Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("userBookMark");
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
            // Terminates the struct so Read's loop can end.
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
          }
          finally
          {
            oprot.DecrementRecursionDepth();
          }
        }

        /// <summary>
        /// For example, Music_idx set to 42 gives "userBookMark(Music_idx: 42)"; unset gives
        /// "userBookMark()".
        /// </summary>
        public override string ToString() {
          System.Text.StringBuilder __sb = new System.Text.StringBuilder("userBookMark(");
          bool __first = true;
          if (__isset.music_idx) {
            if(!__first) { __sb.Append(", "); }
            __first = false;
            __sb.Append("Music_idx: ");
            __sb.Append(Music_idx);
          }
          __sb.Append(")");
          return __sb.ToString();
        }

}

/// <summary>
/// User record with seven optional fields, IDs 1 to 7. u_cp and u_level are 16-bit integers, u_id
/// and u_name are strings, and the rest are 32-bit integers.
/// </summary>
[System.Serializable]
public class userData : Thrift.Protocol.TBase
{

        /// <summary>
        /// The int and short fields default to 0. Their isset flags are the only record of whether
        /// a real value was assigned.
        /// </summary>
        private int _u_seq;
        private string _u_id;
        private string _u_name;
        private int _u_gold;
        /// <summary>
        /// Travels as I16, so values are limited to the short range; the setter takes only a short,
        /// so any narrowing happens at the caller.
        /// </summary>
        private short _u_cp;
        private int _u_exp;
        private short _u_level;

        [System.Serializable]
        public struct Isset {
          public bool u_seq;
          public bool u_id;
          public bool u_name;
          public bool u_gold;
          public bool u_cp;
          public bool u_exp;
          public bool u_level;
        }

        public userData() {
        }

        public int U_seq {
          get {
            return _u_seq;
          }
          set {
            __isset.u_seq = true;
            this._u_seq = value;
          }
        }

        public string U_id {
          get {
            return _u_id;
          }
          set {
            __isset.u_id = true;
            this._u_id = value;
          }
        }

        public string U_name {
          get {
            return _u_name;
          }
          set {
            __isset.u_name = true;
            this._u_name = value;
          }
        }

        public int U_gold {
          get {
            return _u_gold;
          }
          set {
            __isset.u_gold = true;
            this._u_gold = value;
          }
        }

        public short U_cp {
          get {
            return _u_cp;
          }
          set {
            __isset.u_cp = true;
            this._u_cp = value;
          }
        }

        public int U_exp {
          get {
            return _u_exp;
          }
          set {
            __isset.u_exp = true;
            this._u_exp = value;
          }
        }

        public short U_level {
          get {
            return _u_level;
          }
          set {
            __isset.u_level = true;
            this._u_level = value;
          }
        }

        /// <summary>
        /// Public flags shared by Write and ToString. Raising one by hand for a string field that
        /// is still null has no effect, because both methods also check for null.
        /// </summary>
        public Isset __isset;

        /// <summary>
        /// Same loop as the other structs. Each known ID must arrive with its exact wire type, and
        /// anything else is skipped.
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
                    U_name = iprot.ReadString();
                  } else { 
                    Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                  }
                  break;
                case 4:
                  if (field.Type == Thrift.Protocol.TType.I32) {
                    U_gold = iprot.ReadI32();
                  } else { 
                    Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                  }
                  break;
                case 5:
                  // An I32-typed field 5 is skipped rather than narrowed, so U_cp keeps its old
                  // value and its flag stays as it was.
                  if (field.Type == Thrift.Protocol.TType.I16) {
                    U_cp = iprot.ReadI16();
                  } else { 
                    Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                  }
                  break;
                case 6:
                  if (field.Type == Thrift.Protocol.TType.I32) {
                    U_exp = iprot.ReadI32();
                  } else { 
                    Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                  }
                  break;
                case 7:
                  // The same strict I16 check applies to the level field.
                  if (field.Type == Thrift.Protocol.TType.I16) {
                    U_level = iprot.ReadI16();
                  } else { 
                    Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                  }
                  break;
                default: 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                  break;
              }
              // Closes each field, including unknown IDs skipped by the default case.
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
        /// Writes fields 1 to 7 in order. The numeric fields are guarded by their flag alone; the
        /// two string fields also need a non-null value.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol oprot) {
          oprot.IncrementRecursionDepth();
          try
          {
            Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("userData");
            oprot.WriteStructBegin(struc);
            Thrift.Protocol.TField field = new Thrift.Protocol.TField();
            // A u_seq that was set to 0 is still written, because only the flag is tested.
            if (__isset.u_seq) {
              field.Name = "u_seq";
              field.Type = Thrift.Protocol.TType.I32;
              field.ID = 1;
              oprot.WriteFieldBegin(field);
              oprot.WriteI32(U_seq);
              oprot.WriteFieldEnd();
            }
            // A u_id that was set to null is left out even though its flag is raised.
            if (U_id != null && __isset.u_id) {
              field.Name = "u_id";
              field.Type = Thrift.Protocol.TType.String;
              field.ID = 2;
              oprot.WriteFieldBegin(field);
              oprot.WriteString(U_id);
              oprot.WriteFieldEnd();
            }
            if (U_name != null && __isset.u_name) {
              field.Name = "u_name";
              field.Type = Thrift.Protocol.TType.String;
              field.ID = 3;
              oprot.WriteFieldBegin(field);
              oprot.WriteString(U_name);
              oprot.WriteFieldEnd();
            }
            if (__isset.u_gold) {
              field.Name = "u_gold";
              field.Type = Thrift.Protocol.TType.I32;
              field.ID = 4;
              oprot.WriteFieldBegin(field);
              oprot.WriteI32(U_gold);
              oprot.WriteFieldEnd();
            }
            if (__isset.u_cp) {
              field.Name = "u_cp";
              field.Type = Thrift.Protocol.TType.I16;
              field.ID = 5;
              oprot.WriteFieldBegin(field);
              // Written as I16 to match the type that Read expects for ID 5.
              oprot.WriteI16(U_cp);
              oprot.WriteFieldEnd();
            }
            if (__isset.u_exp) {
              field.Name = "u_exp";
              field.Type = Thrift.Protocol.TType.I32;
              field.ID = 6;
              oprot.WriteFieldBegin(field);
              oprot.WriteI32(U_exp);
              oprot.WriteFieldEnd();
            }
            if (__isset.u_level) {
              field.Name = "u_level";
              field.Type = Thrift.Protocol.TType.I16;
              field.ID = 7;
              oprot.WriteFieldBegin(field);
              oprot.WriteI16(U_level);
              oprot.WriteFieldEnd();
            }
            // Stop marker, then struct end, matching the order Read consumes them in.
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
          }
          finally
          {
            oprot.DecrementRecursionDepth();
          }
        }

        /// <summary>
        /// Mirrors Write's inclusion rules. For example, with U_seq 7 and U_name "x" set, the
        /// result is "userData(U_seq: 7, U_name: x)".
        /// </summary>
        public override string ToString() {
          System.Text.StringBuilder __sb = new System.Text.StringBuilder("userData(");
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
          if (U_name != null && __isset.u_name) {
            if(!__first) { __sb.Append(", "); }
            __first = false;
            __sb.Append("U_name: ");
            __sb.Append(U_name);
          }
          if (__isset.u_gold) {
            if(!__first) { __sb.Append(", "); }
            __first = false;
            __sb.Append("U_gold: ");
            __sb.Append(U_gold);
          }
          if (__isset.u_cp) {
            if(!__first) { __sb.Append(", "); }
            __first = false;
            __sb.Append("U_cp: ");
            __sb.Append(U_cp);
          }
          if (__isset.u_exp) {
            if(!__first) { __sb.Append(", "); }
            __first = false;
            __sb.Append("U_exp: ");
            __sb.Append(U_exp);
          }
          if (__isset.u_level) {
            if(!__first) { __sb.Append(", "); }
            __first = false;
            __sb.Append("U_level: ");
            __sb.Append(U_level);
          }
          // The closing parenthesis is appended even when no field was printed, giving
          // "userData()".
          __sb.Append(")");
          return __sb.ToString();
        }

}

}
