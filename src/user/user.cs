/*
 * Defines Thrift structs that carry strings, 32- and 64-bit integers and nested structs over any
 * Thrift TProtocol, each built on the same pattern: private fields, public properties whose
 * setters also raise a flag in the struct's Isset, a Read that fills properties from the wire, a
 * Write that emits only flagged fields, and a ToString for display. Nesting links them:
 * getAllPoint holds a getAllPointDataInfo, getAllPointReturn holds a getAllPointRetDataInfo plus
 * two structs from the common namespace, and getChoiceUser holds a getChoiceUserDataInfo. An outer
 * Read or Write calls the inner one on the same protocol, so both share its recursion-depth
 * counter. Field IDs, not names or order, tie a Read to the Write on the other side.
 */
using Thrift.Protocol;

namespace user
{
	/// <summary>
	/// Holds three optional fields: call (ID 1, string), data (ID 2, getAllPointDataInfo) and
	/// sub_mode (ID 3, string). Because of [System.Serializable], .NET serializers copy the private
	/// fields and __isset together, so the flags travel with the values.
	/// </summary>
	[System.Serializable]
	public class getAllPoint : Thrift.Protocol.TBase
	{
		private string _call;
		private getAllPointDataInfo _data;
		private string _sub_mode;

		/// <summary>
		/// Has one flag per field, which the property setter sets to true and which no code here
		/// ever clears. Write and ToString check it to decide which fields exist, and a fresh
		/// instance starts with all flags false.
		/// </summary>
		[System.Serializable]
		public struct Isset {
			public bool call;
			public bool data;
			public bool sub_mode;
		}

		/// <summary>
		/// This field is public and mutable, so a caller can clear a flag directly to drop a field
		/// from the next Write without touching its value.
		/// </summary>
		public Isset __isset;

		public string Call
		{
			get
			{
				return _call;
			}
			set
			{
				// The flag is raised even when value is null, but Write still omits a null string
				// because it checks both conditions.
				__isset.call = true;
				this._call = value;
			}
		}

		public getAllPointDataInfo Data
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

		public string Sub_mode
		{
			get
			{
				return _sub_mode;
			}
			set
			{
				__isset.sub_mode = true;
				this._sub_mode = value;
			}
		}

		/// <summary>
		/// Fills this instance from the protocol until it reads a Stop field. Each value goes
		/// through its property setter, so every field read also sets its flag. Fields missing from
		/// the input keep their old values and flags, so a reused instance keeps earlier data. If
		/// an ID appears twice, the later value overwrites the earlier one.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			// Paired with the decrement in finally, so the counter stays balanced even when a read
			// throws. Nested structs add to the same count.
			iprot.IncrementRecursionDepth();
			try
			{
				TField field;
				iprot.ReadStructBegin();
				while (true)
				{
					field = iprot.ReadFieldBegin();
					if (field.Type == TType.Stop) { 
						break;
					}
					// Dispatches on the numeric ID. A field whose wire type doesn't match the
					// expected type is skipped rather than rejected; for example, field 1 arriving
					// as I32 leaves Call unchanged.
					switch (field.ID)
					{
						case 1:
							if (field.Type == TType.String) {
								Call = iprot.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.Struct) {
								// Creates a new getAllPointDataInfo on every field 2 read,
								// replacing any earlier object rather than merging into it.
								Data = new getAllPointDataInfo();
								Data.Read(iprot);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 3:
							if (field.Type == TType.String) {
								Sub_mode = iprot.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						// Skips an unknown ID together with its whole value, so a sender with
						// extra fields doesn't break this reader.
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
		/// Emits the struct in this order: begin, flagged fields in ID order, a Stop marker, then
		/// end. A reference field is written only when it is both non-null and flagged, so
		/// assigning null sets the flag but still writes nothing.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol oprot) {
			oprot.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("getAllPoint");
				oprot.WriteStructBegin(struc);
				// One TField instance is reused. Each block overwrites Name, Type and ID before
				// WriteFieldBegin, so all three must change together when a field is edited.
				TField field = new TField();
				if (Call != null && __isset.call) {
					field.Name = "call";
					field.Type = TType.String;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					oprot.WriteString(Call);
					oprot.WriteFieldEnd();
				}
				if (Data != null && __isset.data) {
					field.Name = "data";
					field.Type = TType.Struct;
					field.ID = 2;
					oprot.WriteFieldBegin(field);
					// The nested struct writes its own begin, Stop and end inside this field's
					// begin and end calls.
					Data.Write(oprot);
					oprot.WriteFieldEnd();
				}
				if (Sub_mode != null && __isset.sub_mode) {
					field.Name = "sub_mode";
					field.Type = TType.String;
					field.ID = 3;
					oprot.WriteFieldBegin(field);
					oprot.WriteString(Sub_mode);
					oprot.WriteFieldEnd();
				}
				// The Stop marker is what ends the reader's loop; without it, Read on the other
				// side would keep consuming the following bytes as fields.
				oprot.WriteFieldStop();
				oprot.WriteStructEnd();
			}
			finally
			{
				oprot.DecrementRecursionDepth();
			}
		}

		/// <summary>
		/// Lists only the fields Write would emit, using __first to place commas. For example, Call
		/// = "a" and Sub_mode = "b" with Data unset gives getAllPoint(Call: a, Sub_mode: b), and no
		/// fields set gives getAllPoint().
		/// </summary>
		public override string ToString() {
			System.Text.StringBuilder __sb = new System.Text.StringBuilder("getAllPoint(");
			bool __first = true;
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
				// Shows the nested struct through its own ToString, so the output nests
				// parentheses.
				__sb.Append(Data== null ? "<null>" : Data.ToString());
			}
			if (Sub_mode != null && __isset.sub_mode) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Sub_mode: ");
				__sb.Append(Sub_mode);
			}
			__sb.Append(")");
			return __sb.ToString();
		}

	}

	/// <summary>
	/// Nested inside getAllPoint, with u_seq (ID 1, 32-bit int) and three strings, u_id, uuid and
	/// device_uuid (IDs 2 to 4).
	/// </summary>
	[System.Serializable]
	public class getAllPointDataInfo : Thrift.Protocol.TBase
	{
		/// <summary>
		/// As a value type, _u_seq can't be null and defaults to 0, so only __isset.u_seq tells an
		/// unset field apart from an explicit 0.
		/// </summary>
		private int _u_seq;
		private string _u_id;
		private string _uuid;
		private string _device_uuid;

		[System.Serializable]
		public struct Isset {
			public bool u_seq;
			public bool u_id;
			public bool uuid;
			public bool device_uuid;
		}

		public Isset __isset;

		public int U_seq
		{
			get
			{
				return _u_seq;
			}
			set
			{
				// Assigning any value, 0 included, marks the field as present.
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
		/// Uses the same loop as getAllPoint.Read. Field 1 must arrive as I32 and fields 2 to 4 as
		/// String; any other type is skipped.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			iprot.IncrementRecursionDepth();
			try
			{
				TField field;
				iprot.ReadStructBegin();
				while (true)
				{
					field = iprot.ReadFieldBegin();
					if (field.Type == TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == TType.I32) {
								// ReadI32 yields a signed 32-bit value, so the full int range,
								// negatives included, round-trips unchanged.
								U_seq = iprot.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.String) {
								U_id = iprot.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 3:
							if (field.Type == TType.String) {
								Uuid = iprot.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 4:
							if (field.Type == TType.String) {
								Device_uuid = iprot.ReadString();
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
				TStruct struc = new TStruct("getAllPointDataInfo");
				oprot.WriteStructBegin(struc);
				TField field = new TField();
				// Only the flag is checked because an int can't be null. For example, setting
				// U_seq = 0 writes field 1 with value 0, while never setting it writes nothing,
				// and the reader then keeps its own default of 0 with the flag false.
				if (__isset.u_seq) {
					field.Name = "u_seq";
					field.Type = TType.I32;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					oprot.WriteI32(U_seq);
					oprot.WriteFieldEnd();
				}
				if (U_id != null && __isset.u_id) {
					field.Name = "u_id";
					field.Type = TType.String;
					field.ID = 2;
					oprot.WriteFieldBegin(field);
					oprot.WriteString(U_id);
					oprot.WriteFieldEnd();
				}
				if (Uuid != null && __isset.uuid) {
					field.Name = "uuid";
					field.Type = TType.String;
					field.ID = 3;
					oprot.WriteFieldBegin(field);
					oprot.WriteString(Uuid);
					oprot.WriteFieldEnd();
				}
				if (Device_uuid != null && __isset.device_uuid) {
					field.Name = "device_uuid";
					field.Type = TType.String;
					field.ID = 4;
					oprot.WriteFieldBegin(field);
					oprot.WriteString(Device_uuid);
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
			System.Text.StringBuilder __sb = new System.Text.StringBuilder("getAllPointDataInfo(");
			bool __first = true;
			// Mirrors Write: U_seq appears whenever it is flagged, even when it is 0.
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
			__sb.Append(")");
			return __sb.ToString();
		}

	}

	/// <summary>
	/// Holds six 64-bit integer fields with IDs 1 to 6: u_gold, u_cp, u_mp, u_credit,
	/// next_credit_time and max_credit_time. All are value types, so only __isset records whether
	/// each is present.
	/// </summary>
	[System.Serializable]
	public class getAllPointRetDataInfo : Thrift.Protocol.TBase
	{
		private long _u_gold;
		private long _u_cp;
		private long _u_mp;
		private long _u_credit;
		private long _next_credit_time;
		private long _max_credit_time;

		[System.Serializable]
		public struct Isset {
			public bool u_gold;
			public bool u_cp;
			public bool u_mp;
			public bool u_credit;
			public bool next_credit_time;
			public bool max_credit_time;
		}

		public Isset __isset;

		public long U_gold
		{
			get
			{
				return _u_gold;
			}
			set
			{
				__isset.u_gold = true;
				this._u_gold = value;
			}
		}

		public long U_cp
		{
			get
			{
				return _u_cp;
			}
			set
			{
				__isset.u_cp = true;
				this._u_cp = value;
			}
		}

		public long U_mp
		{
			get
			{
				return _u_mp;
			}
			set
			{
				__isset.u_mp = true;
				this._u_mp = value;
			}
		}

		public long U_credit
		{
			get
			{
				return _u_credit;
			}
			set
			{
				__isset.u_credit = true;
				this._u_credit = value;
			}
		}

		public long Next_credit_time
		{
			get
			{
				return _next_credit_time;
			}
			set
			{
				__isset.next_credit_time = true;
				this._next_credit_time = value;
			}
		}

		public long Max_credit_time
		{
			get
			{
				return _max_credit_time;
			}
			set
			{
				__isset.max_credit_time = true;
				this._max_credit_time = value;
			}
		}

		/// <summary>
		/// Every known ID expects I64. A value that arrives as I32 is skipped, not widened, so the
		/// property keeps its earlier value and flag.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			iprot.IncrementRecursionDepth();
			try
			{
				TField field;
				iprot.ReadStructBegin();
				while (true)
				{
					field = iprot.ReadFieldBegin();
					if (field.Type == TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == TType.I64) {
								U_gold = iprot.ReadI64();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.I64) {
								U_cp = iprot.ReadI64();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 3:
							if (field.Type == TType.I64) {
								U_mp = iprot.ReadI64();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 4:
							if (field.Type == TType.I64) {
								U_credit = iprot.ReadI64();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 5:
							if (field.Type == TType.I64) {
								Next_credit_time = iprot.ReadI64();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 6:
							if (field.Type == TType.I64) {
								Max_credit_time = iprot.ReadI64();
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
				TStruct struc = new TStruct("getAllPointRetDataInfo");
				oprot.WriteStructBegin(struc);
				TField field = new TField();
				// Each of the six fields is written whenever it is flagged, whatever its value, so
				// a flagged 0 or negative number still goes out.
				if (__isset.u_gold) {
					field.Name = "u_gold";
					field.Type = TType.I64;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					oprot.WriteI64(U_gold);
					oprot.WriteFieldEnd();
				}
				if (__isset.u_cp) {
					field.Name = "u_cp";
					field.Type = TType.I64;
					field.ID = 2;
					oprot.WriteFieldBegin(field);
					oprot.WriteI64(U_cp);
					oprot.WriteFieldEnd();
				}
				if (__isset.u_mp) {
					field.Name = "u_mp";
					field.Type = TType.I64;
					field.ID = 3;
					oprot.WriteFieldBegin(field);
					oprot.WriteI64(U_mp);
					oprot.WriteFieldEnd();
				}
				if (__isset.u_credit) {
					field.Name = "u_credit";
					field.Type = TType.I64;
					field.ID = 4;
					oprot.WriteFieldBegin(field);
					oprot.WriteI64(U_credit);
					oprot.WriteFieldEnd();
				}
				if (__isset.next_credit_time) {
					field.Name = "next_credit_time";
					field.Type = TType.I64;
					field.ID = 5;
					oprot.WriteFieldBegin(field);
					oprot.WriteI64(Next_credit_time);
					oprot.WriteFieldEnd();
				}
				if (__isset.max_credit_time) {
					field.Name = "max_credit_time";
					field.Type = TType.I64;
					field.ID = 6;
					oprot.WriteFieldBegin(field);
					oprot.WriteI64(Max_credit_time);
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
		/// For example, if only U_gold = 5 and U_credit = -1 are flagged, the result is
		/// getAllPointRetDataInfo(U_gold: 5, U_credit: -1).
		/// </summary>
		public override string ToString() {
			System.Text.StringBuilder __sb = new System.Text.StringBuilder("getAllPointRetDataInfo(");
			bool __first = true;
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
			if (__isset.u_mp) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("U_mp: ");
				__sb.Append(U_mp);
			}
			if (__isset.u_credit) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("U_credit: ");
				__sb.Append(U_credit);
			}
			if (__isset.next_credit_time) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Next_credit_time: ");
				__sb.Append(Next_credit_time);
			}
			if (__isset.max_credit_time) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Max_credit_time: ");
				__sb.Append(Max_credit_time);
			}
			__sb.Append(")");
			return __sb.ToString();
		}

	}

	/// <summary>
	/// Holds five optional fields: error (ID 1, common.errorRetCode), mode and call (IDs 2 and 3,
	/// strings), data (ID 4, getAllPointRetDataInfo) and maintenance (ID 5,
	/// common.maintenanceData). The IDs differ from getAllPoint, where call is ID 1, so the two
	/// structs can't be read interchangeably.
	/// </summary>
	[System.Serializable]
	public class getAllPointReturn : Thrift.Protocol.TBase
	{
		private common.errorRetCode _error;
		private string _mode;
		private string _call;
		private getAllPointRetDataInfo _data;
		private common.maintenanceData _maintenance;

		[System.Serializable]
		public struct Isset {
			public bool error;
			public bool mode;
			public bool call;
			public bool data;
			public bool maintenance;
		}

		public Isset __isset;

		public common.errorRetCode Error
		{
			get
			{
				return _error;
			}
			set
			{
				__isset.error = true;
				this._error = value;
			}
		}

		public string Mode
		{
			get
			{
				return _mode;
			}
			set
			{
				__isset.mode = true;
				this._mode = value;
			}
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

		public getAllPointRetDataInfo Data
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

		public common.maintenanceData Maintenance
		{
			get
			{
				return _maintenance;
			}
			set
			{
				__isset.maintenance = true;
				this._maintenance = value;
			}
		}

		/// <summary>
		/// Three of the five fields are nested structs. Each is read into a fresh instance whose
		/// own Read consumes up to its Stop marker, which leaves the stream at this struct's next
		/// field header.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			iprot.IncrementRecursionDepth();
			try
			{
				TField field;
				iprot.ReadStructBegin();
				while (true)
				{
					field = iprot.ReadFieldBegin();
					if (field.Type == TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == TType.Struct) {
								// common.errorRetCode is used through a parameterless constructor
								// and its Read, so that type must provide both.
								Error = new common.errorRetCode();
								Error.Read(iprot);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.String) {
								Mode = iprot.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 3:
							if (field.Type == TType.String) {
								Call = iprot.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 4:
							if (field.Type == TType.Struct) {
								Data = new getAllPointRetDataInfo();
								Data.Read(iprot);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 5:
							if (field.Type == TType.Struct) {
								Maintenance = new common.maintenanceData();
								Maintenance.Read(iprot);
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
		/// Writes fields in ID order 1 to 5, each only when it is non-null and flagged. For
		/// example, a reply with only Data set produces field 4 followed by the Stop marker.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol oprot) {
			oprot.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("getAllPointReturn");
				oprot.WriteStructBegin(struc);
				TField field = new TField();
				if (Error != null && __isset.error) {
					field.Name = "error";
					field.Type = TType.Struct;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					Error.Write(oprot);
					oprot.WriteFieldEnd();
				}
				if (Mode != null && __isset.mode) {
					field.Name = "mode";
					field.Type = TType.String;
					field.ID = 2;
					oprot.WriteFieldBegin(field);
					oprot.WriteString(Mode);
					oprot.WriteFieldEnd();
				}
				if (Call != null && __isset.call) {
					field.Name = "call";
					field.Type = TType.String;
					field.ID = 3;
					oprot.WriteFieldBegin(field);
					oprot.WriteString(Call);
					oprot.WriteFieldEnd();
				}
				if (Data != null && __isset.data) {
					field.Name = "data";
					field.Type = TType.Struct;
					field.ID = 4;
					oprot.WriteFieldBegin(field);
					Data.Write(oprot);
					oprot.WriteFieldEnd();
				}
				if (Maintenance != null && __isset.maintenance) {
					field.Name = "maintenance";
					field.Type = TType.Struct;
					field.ID = 5;
					oprot.WriteFieldBegin(field);
					Maintenance.Write(oprot);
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
			System.Text.StringBuilder __sb = new System.Text.StringBuilder("getAllPointReturn(");
			bool __first = true;
			if (Error != null && __isset.error) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Error: ");
				// The null test inside the guard never takes its "<null>" branch, because the
				// surrounding condition has already required Error to be non-null.
				__sb.Append(Error== null ? "<null>" : Error.ToString());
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
				__sb.Append(Data== null ? "<null>" : Data.ToString());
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
	/// Holds two optional fields, call (ID 1, string) and data (ID 2, getChoiceUserDataInfo). Read,
	/// Write and ToString follow the same rules as in getAllPoint.
	/// </summary>
	[System.Serializable]
	public class getChoiceUser : Thrift.Protocol.TBase
	{
		private string _call;
		private getChoiceUserDataInfo _data;

		[System.Serializable]
		public struct Isset {
			public bool call;
			public bool data;
		}

		public Isset __isset;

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

		public getChoiceUserDataInfo Data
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
		/// A Stop right after ReadStructBegin yields an instance with both flags false and both
		/// properties null.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			iprot.IncrementRecursionDepth();
			try
			{
				TField field;
				iprot.ReadStructBegin();
				while (true)
				{
					field = iprot.ReadFieldBegin();
					if (field.Type == TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == TType.String) {
								Call = iprot.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.Struct) {
								// getChoiceUserDataInfo is created and filled like the other
								// nested structs, through a parameterless constructor and its own
								// Read.
								Data = new getChoiceUserDataInfo();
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
		/// A struct with neither field set still writes a valid empty struct: begin, Stop, end.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol oprot) {
			oprot.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("getChoiceUser");
				oprot.WriteStructBegin(struc);
				TField field = new TField();
				if (Call != null && __isset.call) {
					field.Name = "call";
					field.Type = TType.String;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					oprot.WriteString(Call);
					oprot.WriteFieldEnd();
				}
				if (Data != null && __isset.data) {
					field.Name = "data";
					field.Type = TType.Struct;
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

		/// <summary>
		/// For example, Call = "x" with Data unset gives getChoiceUser(Call: x).
		/// </summary>
		public override string ToString() {
			System.Text.StringBuilder __sb = new System.Text.StringBuilder("getChoiceUser(");
			bool __first = true;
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
				__sb.Append(Data== null ? "<null>" : Data.ToString());
			}
			__sb.Append(")");
			return __sb.ToString();
		}

	}
}
