/*
 * Defines four Thrift-serializable message types for a ranking exchange. getTotalMusicRankReturn
 * wraps a list of getTotalMusicRankRetDataInfo entries, and each entry carries several ranking
 * lists and an int index; storeList carries a call string and one storeListDataInfo record. Every
 * class tracks which fields were assigned in a public Isset struct that the property setters flip
 * to true. Read fills fields by field ID through those setters, so the flags mirror what arrived
 * on the wire. Write emits only flagged fields, skipping null references, and hands nested structs
 * and list elements to their own Read or Write. Every Read and Write raises the protocol's
 * recursion depth on entry and lowers it in a finally block.
 */
using Thrift.Protocol;

namespace rank
{
	/// <summary>
	/// One ranking entry: four lists of getTotalMusicRankList (field IDs 1 to 4), a list of
	/// getTotalMusicMyRank (ID 5) and an int Music_idx (ID 6).
	/// </summary>
	[System.Serializable]
	public class getTotalMusicRankRetDataInfo : Thrift.Protocol.TBase
	{

		/// <summary>
		/// Holds one flag per field. All flags are false on a new instance, and only the setters or
		/// a direct write to __isset change them, so a flag stays true until code sets it back to
		/// false by hand.
		/// </summary>
		[System.Serializable]
		public struct Isset
		{
			public bool total_rank_list;
			public bool rank_list1;
			public bool rank_list2;
			public bool rank_list3;
			public bool my_rank_list;
			public bool music_idx;
		}

		/// <summary>
		/// Assigning null through the property still sets the flag, but Write, like ToString,
		/// checks for null as well and leaves such a list out.
		/// </summary>
		private System.Collections.Generic.List<getTotalMusicRankList> _total_rank_list;
		public System.Collections.Generic.List<getTotalMusicRankList> Total_rank_list
		{
			get
			{
				return _total_rank_list;
			}
			set
			{
				__isset.total_rank_list = true;
				this._total_rank_list = value;
			}
		}

		private System.Collections.Generic.List<getTotalMusicRankList> _rank_list1;
		public System.Collections.Generic.List<getTotalMusicRankList> Rank_list1
		{
			get
			{
				return _rank_list1;
			}
			set
			{
				__isset.rank_list1 = true;
				this._rank_list1 = value;
			}
		}

		private System.Collections.Generic.List<getTotalMusicRankList> _rank_list2;
		public System.Collections.Generic.List<getTotalMusicRankList> Rank_list2
		{
			get
			{
				return _rank_list2;
			}
			set
			{
				__isset.rank_list2 = true;
				this._rank_list2 = value;
			}
		}

		private System.Collections.Generic.List<getTotalMusicRankList> _rank_list3;
		public System.Collections.Generic.List<getTotalMusicRankList> Rank_list3
		{
			get
			{
				return _rank_list3;
			}
			set
			{
				__isset.rank_list3 = true;
				this._rank_list3 = value;
			}
		}

		private System.Collections.Generic.List<getTotalMusicMyRank> _my_rank_list;
		public System.Collections.Generic.List<getTotalMusicMyRank> My_rank_list
		{
			get
			{
				return _my_rank_list;
			}
			set
			{
				__isset.my_rank_list = true;
				this._my_rank_list = value;
			}
		}

		/// <summary>
		/// Because this is a value type, the flag is the only way to tell an assigned 0 from no
		/// value: Write sends 0 only if the setter ran.
		/// </summary>
		private int _music_idx;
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
		/// A public struct field, not a property, so a statement such as __isset.music_idx = false
		/// changes this instance's flag in place.
		/// </summary>
		public Isset __isset;

		/// <summary>
		/// Reads fields in whatever order they arrive until a Stop marker. A field that repeats
		/// replaces the earlier value. An unknown ID, or a known ID with an unexpected wire type,
		/// is skipped, and the property and its flag keep their prior state.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			// Counts this struct as one nesting level so the protocol can limit depth. The finally
			// block lowers the count again even when a read throws.
			iprot.IncrementRecursionDepth();
			try
			{
				TField field;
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
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									// The setter marks the flag before any element is read. A list
									// header with count 0 therefore still leaves an empty,
									// non-null, flagged list, which Write sends back as an empty
									// list. If an element's Read throws, the property keeps the
									// elements added so far.
									Total_rank_list = new System.Collections.Generic.List<getTotalMusicRankList>();
									TList _list39 = iprot.ReadListBegin();
									// The loop bound comes from the list header. Each element
									// reads itself from the same stream in turn, so wire order
									// becomes list order.
									for( int _i40 = 0; _i40 < _list39.Count; ++_i40)
									{
										getTotalMusicRankList _elem41;
										_elem41 = new getTotalMusicRankList();
										_elem41.Read(iprot);
										Total_rank_list.Add(_elem41);
									}
									// Must pair with ReadListBegin before the field is closed by
									// ReadFieldEnd below.
									iprot.ReadListEnd();
								}
							} else { 
								// A field 1 that is not a list is consumed and dropped, so the
								// stream stays aligned for the next field.
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									Rank_list1 = new System.Collections.Generic.List<getTotalMusicRankList>();
									TList _list42 = iprot.ReadListBegin();
									for( int _i43 = 0; _i43 < _list42.Count; ++_i43)
									{
										getTotalMusicRankList _elem44;
										_elem44 = new getTotalMusicRankList();
										_elem44.Read(iprot);
										Rank_list1.Add(_elem44);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									Rank_list2 = new System.Collections.Generic.List<getTotalMusicRankList>();
									TList _list45 = iprot.ReadListBegin();
									for( int _i46 = 0; _i46 < _list45.Count; ++_i46)
									{
										getTotalMusicRankList _elem47;
										_elem47 = new getTotalMusicRankList();
										_elem47.Read(iprot);
										Rank_list2.Add(_elem47);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									Rank_list3 = new System.Collections.Generic.List<getTotalMusicRankList>();
									TList _list48 = iprot.ReadListBegin();
									for( int _i49 = 0; _i49 < _list48.Count; ++_i49)
									{
										getTotalMusicRankList _elem50;
										_elem50 = new getTotalMusicRankList();
										_elem50.Read(iprot);
										Rank_list3.Add(_elem50);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									My_rank_list = new System.Collections.Generic.List<getTotalMusicMyRank>();
									TList _list51 = iprot.ReadListBegin();
									for( int _i52 = 0; _i52 < _list51.Count; ++_i52)
									{
										getTotalMusicMyRank _elem53;
										_elem53 = new getTotalMusicMyRank();
										_elem53.Read(iprot);
										My_rank_list.Add(_elem53);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 6:
							// Only an I32 value is accepted for ID 6. Any other type is skipped
							// and Music_idx keeps its previous value and flag.
							if (field.Type == Thrift.Protocol.TType.I32) {
								Music_idx = iprot.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						// IDs this class does not know are read past and ignored, so a sender can
						// add fields without breaking this reader.
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							break;
					}
					// Runs for every field except Stop, including skipped ones, keeping field
					// begin and end calls balanced.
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
		/// Emits the flagged fields in ID order 1 to 6. Each list is written as a header of element
		/// type Struct plus count, followed by each element's own Write, and the struct closes with
		/// a Stop marker.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol oprot) {
			oprot.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("getTotalMusicRankRetDataInfo");
				oprot.WriteStructBegin(struc);
				// A single TField is reused. Each block overwrites Name, Type and ID before
				// WriteFieldBegin, so the previous field's values never carry over.
				TField field = new TField();
				if (Total_rank_list != null && __isset.total_rank_list) {
					field.Name = "total_rank_list";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					{
						// The header count is taken from Count before the loop, and a reader loops
						// exactly that many times, so the number of elements written must match
						// it.
						oprot.WriteListBegin(new TList(Thrift.Protocol.TType.Struct, Total_rank_list.Count));
						foreach (getTotalMusicRankList _iter54 in Total_rank_list)
						{
							_iter54.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				if (Rank_list1 != null && __isset.rank_list1) {
					field.Name = "rank_list1";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 2;
					oprot.WriteFieldBegin(field);
					{
						oprot.WriteListBegin(new TList(Thrift.Protocol.TType.Struct, Rank_list1.Count));
						foreach (getTotalMusicRankList _iter55 in Rank_list1)
						{
							_iter55.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				if (Rank_list2 != null && __isset.rank_list2) {
					field.Name = "rank_list2";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 3;
					oprot.WriteFieldBegin(field);
					{
						oprot.WriteListBegin(new TList(Thrift.Protocol.TType.Struct, Rank_list2.Count));
						foreach (getTotalMusicRankList _iter56 in Rank_list2)
						{
							_iter56.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				if (Rank_list3 != null && __isset.rank_list3) {
					field.Name = "rank_list3";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 4;
					oprot.WriteFieldBegin(field);
					{
						oprot.WriteListBegin(new TList(Thrift.Protocol.TType.Struct, Rank_list3.Count));
						foreach (getTotalMusicRankList _iter57 in Rank_list3)
						{
							_iter57.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				if (My_rank_list != null && __isset.my_rank_list) {
					field.Name = "my_rank_list";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 5;
					oprot.WriteFieldBegin(field);
					{
						oprot.WriteListBegin(new TList(Thrift.Protocol.TType.Struct, My_rank_list.Count));
						foreach (getTotalMusicMyRank _iter58 in My_rank_list)
						{
							_iter58.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				// No null test here, since an int cannot be null; the flag alone decides whether
				// ID 6 is sent.
				if (__isset.music_idx) {
					field.Name = "music_idx";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 6;
					oprot.WriteFieldBegin(field);
					oprot.WriteI32(Music_idx);
					oprot.WriteFieldEnd();
				}
				// Read loops stop on this marker, so it must follow the last field before
				// WriteStructEnd.
				oprot.WriteFieldStop();
				oprot.WriteStructEnd();
			}
			finally
			{
				oprot.DecrementRecursionDepth();
			}
		}

		/// <summary>
		/// Lists only fields that are flagged and non-null. With only Music_idx = 7 set, the result
		/// is "getTotalMusicRankRetDataInfo(Music_idx: 7)". Lists go through
		/// StringBuilder.Append(object), which prints the list's type name rather than its
		/// elements.
		/// </summary>
		public override string ToString() {
			System.Text.StringBuilder __sb = new System.Text.StringBuilder("getTotalMusicRankRetDataInfo(");
			bool __first = true;
			if (Total_rank_list != null && __isset.total_rank_list) {
				// __first keeps the separator off the first printed field: every later field is
				// preceded by ", ".
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Total_rank_list: ");
				__sb.Append(Total_rank_list);
			}
			if (Rank_list1 != null && __isset.rank_list1) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Rank_list1: ");
				__sb.Append(Rank_list1);
			}
			if (Rank_list2 != null && __isset.rank_list2) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Rank_list2: ");
				__sb.Append(Rank_list2);
			}
			if (Rank_list3 != null && __isset.rank_list3) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Rank_list3: ");
				__sb.Append(Rank_list3);
			}
			if (My_rank_list != null && __isset.my_rank_list) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("My_rank_list: ");
				__sb.Append(My_rank_list);
			}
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

}
namespace rank
{
	/// <summary>
	/// Reply envelope: an error struct (ID 1), mode and call strings (IDs 2 and 3), a list of
	/// ranking entries (ID 4) and a maintenance struct (ID 5).
	/// </summary>
	[System.Serializable]
	public class getTotalMusicRankReturn : Thrift.Protocol.TBase
	{

		[System.Serializable]
		public struct Isset
		{
			public bool error;
			public bool mode;
			public bool call;
			public bool data;
			public bool maintenance;
		}

		/// <summary>
		/// The error code and maintenance types come from the common namespace and serialize
		/// themselves through their own Read and Write.
		/// </summary>
		private common.errorRetCode _error;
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

		private string _mode;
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

		private string _call;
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

		private System.Collections.Generic.List<getTotalMusicRankRetDataInfo> _data;
		public System.Collections.Generic.List<getTotalMusicRankRetDataInfo> Data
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

		private common.maintenanceData _maintenance;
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

		public Isset __isset;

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
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							// A fresh instance is assigned, which sets the flag, before its own
							// Read fills it. A failure inside that Read leaves a flagged, partly
							// filled Error.
							if (field.Type == Thrift.Protocol.TType.Struct) {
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
									// Each entry's Read reads its own nested lists, so the
									// recursion depth rises by one level for every struct nested
									// inside the envelope.
									Data = new System.Collections.Generic.List<getTotalMusicRankRetDataInfo>();
									TList _list27 = iprot.ReadListBegin();
									for( int _i28 = 0; _i28 < _list27.Count; ++_i28)
									{
										getTotalMusicRankRetDataInfo _elem29;
										_elem29 = new getTotalMusicRankRetDataInfo();
										_elem29.Read(iprot);
										Data.Add(_elem29);
									}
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
				TStruct struc = new TStruct("getTotalMusicRankReturn");
				oprot.WriteStructBegin(struc);
				TField field = new TField();
				// Struct fields are written by placing the object's own Write between
				// WriteFieldBegin and WriteFieldEnd.
				if (Error != null && __isset.error) {
					field.Name = "error";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					Error.Write(oprot);
					oprot.WriteFieldEnd();
				}
				// A string that is flagged but null is left out rather than written as an empty
				// string.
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
						oprot.WriteListBegin(new TList(Thrift.Protocol.TType.Struct, Data.Count));
						foreach (getTotalMusicRankRetDataInfo _iter30 in Data)
						{
							_iter30.Write(oprot);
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
				oprot.WriteFieldStop();
				oprot.WriteStructEnd();
			}
			finally
			{
				oprot.DecrementRecursionDepth();
			}
		}

		public override string ToString() {
			// Nested structs print through their own ToString. For example, only Mode "a" and Call
			// "b" set gives "getTotalMusicRankReturn(Mode: a, Call: b)".
			System.Text.StringBuilder __sb = new System.Text.StringBuilder("getTotalMusicRankReturn(");
			bool __first = true;
			if (Error != null && __isset.error) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Error: ");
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

}
namespace rank
{
	/// <summary>
	/// Message with a call string (ID 1) and a single storeListDataInfo struct (ID 2), not a list.
	/// </summary>
	[System.Serializable]
	public class storeList : Thrift.Protocol.TBase
	{

		[System.Serializable]
		public struct Isset
		{
			public bool call;
			public bool data;
		}

		private string _call;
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

		private storeListDataInfo _data;
		public storeListDataInfo Data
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

		public Isset __isset;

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
							if (field.Type == Thrift.Protocol.TType.Struct) {
								// Creates the nested record through the setter, so the data flag
								// is set before its fields are read.
								Data = new storeListDataInfo();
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

		public void Write(Thrift.Protocol.TProtocol oprot) {
			oprot.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("storeList");
				oprot.WriteStructBegin(struc);
				TField field = new TField();
				if (Call != null && __isset.call) {
					field.Name = "call";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					oprot.WriteString(Call);
					oprot.WriteFieldEnd();
				}
				if (Data != null && __isset.data) {
					field.Name = "data";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 2;
					oprot.WriteFieldBegin(field);
					// The nested record writes its own begin, fields, Stop and end inside this
					// field.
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
			System.Text.StringBuilder __sb = new System.Text.StringBuilder("storeList(");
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
				// Append(object) calls storeListDataInfo.ToString, so nesting shows inline, e.g.
				// "storeList(Call: c, Data: storeListDataInfo(U_seq: 3))".
				__sb.Append(Data);
			}
			__sb.Append(")");
			return __sb.ToString();
		}

	}

}
namespace rank
{
	/// <summary>
	/// User record: an int U_seq (ID 1) and two strings, U_id (ID 2) and Uuid (ID 3).
	/// </summary>
	[System.Serializable]
	public class storeListDataInfo : Thrift.Protocol.TBase
	{

		[System.Serializable]
		public struct Isset
		{
			public bool u_seq;
			public bool u_id;
			public bool uuid;
		}

		/// <summary>
		/// As with Music_idx, the flag is what separates an assigned 0 from an absent value when
		/// writing.
		/// </summary>
		private int _u_seq;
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

		private string _u_id;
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

		private string _uuid;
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

		public Isset __isset;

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
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							// Only an I32 is accepted for ID 1. Other wire types are skipped and
							// U_seq is left as it was.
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
				TStruct struc = new TStruct("storeListDataInfo");
				oprot.WriteStructBegin(struc);
				TField field = new TField();
				// Sent whenever the flag is set, whatever the value, including 0 and negative
				// numbers.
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
				oprot.WriteFieldStop();
				oprot.WriteStructEnd();
			}
			finally
			{
				oprot.DecrementRecursionDepth();
			}
		}

		public override string ToString() {
			System.Text.StringBuilder __sb = new System.Text.StringBuilder("storeListDataInfo(");
			bool __first = true;
			// With U_seq = 5 and U_id "x" set and Uuid unset, the output is
			// "storeListDataInfo(U_seq: 5, U_id: x)".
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
			__sb.Append(")");
			return __sb.ToString();
		}

	}

}
