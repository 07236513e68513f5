/*
 * Holds one record of sixteen optional fields and moves it through a Thrift protocol. Every
 * property setter also raises a matching flag in __isset, and those flags decide what gets sent.
 * Read walks the incoming fields by numeric ID and assigns each one through its property, so every
 * field it reads becomes flagged. Write emits only flagged fields in ID order, and skips string or
 * list fields that are null. Each Item_list element is an itemList that reads and writes itself on
 * the same protocol, nested inside this struct's recursion-depth bracket.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;

using Thrift.Protocol;
using Thrift.Transport;

namespace post
{
  /// <summary>
  /// No field is required and nothing is validated, so an instance with no fields set reads and
  /// writes as a struct holding only the stop marker.
  /// </summary>
  [Serializable]
	public class getPostList : TBase
	{
		/// <summary>
		/// Value-type backing fields stay at 0 until assigned, so 0 alone cannot tell "unset" from
		/// "set to zero"; the matching __isset flag carries that difference.
		/// </summary>
		private long _idx;
		private short _reward_idx;
		private short _notice_type;
		private short _item_type;
		/// <summary>
		/// String and list backing fields start as null, which Write and ToString treat as absent
		/// even when the flag is set.
		/// </summary>
		private string _title_cn;
		private string _memo_cn;
		private string _title_en;
		private string _memo_en;
		private string _title_jp;
		private string _memo_jp;
		private long _item_value;
		private short _status;
		private short _flg;
		private string _create_time;
		private long _del_time;
		private List<itemList> _item_list;

		/// <summary>
		/// One presence flag per field, named after it. Property setters raise the flags, and the
		/// shown code never lowers them. Because Isset is a struct, copying it gives an independent
		/// set of flags.
		/// </summary>
		[Serializable]
		public struct Isset {
			public bool idx;
			public bool reward_idx;
			public bool notice_type;
			public bool item_type;
			public bool title_cn;
			public bool memo_cn;
			public bool title_en;
			public bool memo_en;
			public bool title_jp;
			public bool memo_jp;
			public bool item_value;
			public bool status;
			public bool flg;
			public bool create_time;
			public bool del_time;
			public bool item_list;
		}

		/// <summary>
		/// All flags start false, so a fresh object writes no data fields until properties are
		/// assigned.
		/// </summary>
		public getPostList() {
		}

		public long Idx
		{
			get
			{
				return _idx;
			}
			// The flag is raised for any value, including the default: Idx = 0 still makes Write
			// emit field 1 holding 0.
			set
			{
				__isset.idx = true;
				this._idx = value;
			}
		}

		public short Reward_idx
		{
			get
			{
				return _reward_idx;
			}
			set
			{
				__isset.reward_idx = true;
				this._reward_idx = value;
			}
		}

		public short Notice_type
		{
			get
			{
				return _notice_type;
			}
			set
			{
				__isset.notice_type = true;
				this._notice_type = value;
			}
		}

		public short Item_type
		{
			get
			{
				return _item_type;
			}
			set
			{
				__isset.item_type = true;
				this._item_type = value;
			}
		}

		public string Title_cn
		{
			get
			{
				return _title_cn;
			}
			// Assigning null here still raises the flag, but Write and ToString also require a
			// non-null value, so the field is left out of both.
			set
			{
				__isset.title_cn = true;
				this._title_cn = value;
			}
		}

		public string Memo_cn
		{
			get
			{
				return _memo_cn;
			}
			set
			{
				__isset.memo_cn = true;
				this._memo_cn = value;
			}
		}

		public string Title_en
		{
			get
			{
				return _title_en;
			}
			set
			{
				__isset.title_en = true;
				this._title_en = value;
			}
		}

		public string Memo_en
		{
			get
			{
				return _memo_en;
			}
			set
			{
				__isset.memo_en = true;
				this._memo_en = value;
			}
		}

		public string Title_jp
		{
			get
			{
				return _title_jp;
			}
			set
			{
				__isset.title_jp = true;
				this._title_jp = value;
			}
		}

		public string Memo_jp
		{
			get
			{
				return _memo_jp;
			}
			set
			{
				__isset.memo_jp = true;
				this._memo_jp = value;
			}
		}

		public long Item_value
		{
			get
			{
				return _item_value;
			}
			set
			{
				__isset.item_value = true;
				this._item_value = value;
			}
		}

		public short Status
		{
			get
			{
				return _status;
			}
			set
			{
				__isset.status = true;
				this._status = value;
			}
		}

		public short Flg
		{
			get
			{
				return _flg;
			}
			set
			{
				__isset.flg = true;
				this._flg = value;
			}
		}

		public string Create_time
		{
			get
			{
				return _create_time;
			}
			set
			{
				__isset.create_time = true;
				this._create_time = value;
			}
		}

		public long Del_time
		{
			get
			{
				return _del_time;
			}
			set
			{
				__isset.del_time = true;
				this._del_time = value;
			}
		}

		/// <summary>
		/// The getter hands out the stored list itself. Items added to it later are written without
		/// touching the flag, as long as the list was assigned through this setter or by Read.
		/// </summary>
		public List<itemList> Item_list
		{
			get
			{
				return _item_list;
			}
			set
			{
				__isset.item_list = true;
				this._item_list = value;
			}
		}

		/// <summary>
		/// The flags are a public field, so a caller can clear one to drop a field from Write and
		/// ToString without changing its stored value.
		/// </summary>
		public Isset __isset;

		public void Read (TProtocol iprot)
		{
			// Raises the protocol's nesting count before reading, so nested itemList reads count
			// on top of this one. The finally block lowers it again even if a read throws partway.
			iprot.IncrementRecursionDepth();
			try
			{
				TField field;
				iprot.ReadStructBegin();
				// Fields may arrive in any order, and the loop ends only at the Stop marker. If an
				// ID repeats, the later value overwrites the earlier one.
				while (true)
				{
					field = iprot.ReadFieldBegin();
					if (field.Type == TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							// A field whose wire type does not match the expected type is skipped.
							// The property is not assigned, so its value and flag stay as they
							// were.
							if (field.Type == TType.I64) {
								Idx = iprot.ReadI64();
							} else { 
								TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.I16) {
								Reward_idx = iprot.ReadI16();
							} else { 
								TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 3:
							if (field.Type == TType.I16) {
								Notice_type = iprot.ReadI16();
							} else { 
								TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 4:
							if (field.Type == TType.I16) {
								Item_type = iprot.ReadI16();
							} else { 
								TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 5:
							if (field.Type == TType.String) {
								Title_cn = iprot.ReadString();
							} else { 
								TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 6:
							if (field.Type == TType.String) {
								Memo_cn = iprot.ReadString();
							} else { 
								TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 7:
							if (field.Type == TType.String) {
								Title_en = iprot.ReadString();
							} else { 
								TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 8:
							if (field.Type == TType.String) {
								Memo_en = iprot.ReadString();
							} else { 
								TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 9:
							if (field.Type == TType.String) {
								Title_jp = iprot.ReadString();
							} else { 
								TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 10:
							if (field.Type == TType.String) {
								Memo_jp = iprot.ReadString();
							} else { 
								TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 11:
							if (field.Type == TType.I64) {
								Item_value = iprot.ReadI64();
							} else { 
								TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 12:
							if (field.Type == TType.I16) {
								Status = iprot.ReadI16();
							} else { 
								TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 13:
							if (field.Type == TType.I16) {
								Flg = iprot.ReadI16();
							} else { 
								TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 14:
							if (field.Type == TType.String) {
								Create_time = iprot.ReadString();
							} else { 
								TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 15:
							if (field.Type == TType.I64) {
								Del_time = iprot.ReadI64();
							} else { 
								TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 16:
							if (field.Type == TType.List) {
								{
									// A new list replaces any earlier one, so a repeated field 16
									// keeps only the last list. A wire count of 0 leaves an empty,
									// flagged list.
									Item_list = new List<itemList>();
									TList _list0 = iprot.ReadListBegin();
									for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
									{
										// Each element is read completely, including its own
										// nested fields, before it is appended, so the list keeps
										// the wire order.
										itemList _elem2 = new itemList();
										_elem2.Read(iprot);
										Item_list.Add(_elem2);
									}
									iprot.ReadListEnd();
								}
							} else { 
								TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						// IDs outside 1 to 16 are consumed and discarded, so the stream stays
						// aligned on the next field header.
						default: 
							TProtocolUtil.Skip(iprot, field.Type);
							break;
					}
					// Closes every field, whether it was read or skipped, before the next header
					// is read.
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
		/// Like Read, it brackets the work with a depth increment that the finally block undoes, so
		/// each itemList.Write nests one level deeper.
		/// </summary>
		public void Write(TProtocol oprot) {
			oprot.IncrementRecursionDepth();
			try
			{
				// A single TField is reused for every field; each block overwrites its Name, Type
				// and ID before calling WriteFieldBegin.
				TStruct struc = new TStruct("getPostList");
				oprot.WriteStructBegin(struc);
				TField field = new TField();
				// Value-type fields depend only on their flag, because they can never be null.
				if (__isset.idx) {
					field.Name = "idx";
					field.Type = TType.I64;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					oprot.WriteI64(Idx);
					oprot.WriteFieldEnd();
				}
				if (__isset.reward_idx) {
					field.Name = "reward_idx";
					field.Type = TType.I16;
					field.ID = 2;
					oprot.WriteFieldBegin(field);
					oprot.WriteI16(Reward_idx);
					oprot.WriteFieldEnd();
				}
				if (__isset.notice_type) {
					field.Name = "notice_type";
					field.Type = TType.I16;
					field.ID = 3;
					oprot.WriteFieldBegin(field);
					oprot.WriteI16(Notice_type);
					oprot.WriteFieldEnd();
				}
				if (__isset.item_type) {
					field.Name = "item_type";
					field.Type = TType.I16;
					field.ID = 4;
					oprot.WriteFieldBegin(field);
					oprot.WriteI16(Item_type);
					oprot.WriteFieldEnd();
				}
				// String fields need both a non-null value and a raised flag. If either is
				// missing, field 5 is left out entirely rather than written empty.
				if (Title_cn != null && __isset.title_cn) {
					field.Name = "title_cn";
					field.Type = TType.String;
					field.ID = 5;
					oprot.WriteFieldBegin(field);
					oprot.WriteString(Title_cn);
					oprot.WriteFieldEnd();
				}
				if (Memo_cn != null && __isset.memo_cn) {
					field.Name = "memo_cn";
					field.Type = TType.String;
					field.ID = 6;
					oprot.WriteFieldBegin(field);
					oprot.WriteString(Memo_cn);
					oprot.WriteFieldEnd();
				}
				if (Title_en != null && __isset.title_en) {
					field.Name = "title_en";
					field.Type = TType.String;
					field.ID = 7;
					oprot.WriteFieldBegin(field);
					oprot.WriteString(Title_en);
					oprot.WriteFieldEnd();
				}
				if (Memo_en != null && __isset.memo_en) {
					field.Name = "memo_en";
					field.Type = TType.String;
					field.ID = 8;
					oprot.WriteFieldBegin(field);
					oprot.WriteString(Memo_en);
					oprot.WriteFieldEnd();
				}
				if (Title_jp != null && __isset.title_jp) {
					field.Name = "title_jp";
					field.Type = TType.String;
					field.ID = 9;
					oprot.WriteFieldBegin(field);
					oprot.WriteString(Title_jp);
					oprot.WriteFieldEnd();
				}
				if (Memo_jp != null && __isset.memo_jp) {
					field.Name = "memo_jp";
					field.Type = TType.String;
					field.ID = 10;
					oprot.WriteFieldBegin(field);
					oprot.WriteString(Memo_jp);
					oprot.WriteFieldEnd();
				}
				if (__isset.item_value) {
					field.Name = "item_value";
					field.Type = TType.I64;
					field.ID = 11;
					oprot.WriteFieldBegin(field);
					oprot.WriteI64(Item_value);
					oprot.WriteFieldEnd();
				}
				if (__isset.status) {
					field.Name = "status";
					field.Type = TType.I16;
					field.ID = 12;
					oprot.WriteFieldBegin(field);
					oprot.WriteI16(Status);
					oprot.WriteFieldEnd();
				}
				if (__isset.flg) {
					field.Name = "flg";
					field.Type = TType.I16;
					field.ID = 13;
					oprot.WriteFieldBegin(field);
					oprot.WriteI16(Flg);
					oprot.WriteFieldEnd();
				}
				if (Create_time != null && __isset.create_time) {
					field.Name = "create_time";
					field.Type = TType.String;
					field.ID = 14;
					oprot.WriteFieldBegin(field);
					oprot.WriteString(Create_time);
					oprot.WriteFieldEnd();
				}
				if (__isset.del_time) {
					field.Name = "del_time";
					field.Type = TType.I64;
					field.ID = 15;
					oprot.WriteFieldBegin(field);
					oprot.WriteI64(Del_time);
					oprot.WriteFieldEnd();
				}
				if (Item_list != null && __isset.item_list) {
					field.Name = "item_list";
					field.Type = TType.List;
					field.ID = 16;
					oprot.WriteFieldBegin(field);
					{
						// The list header declares Struct elements and takes its count from
						// Item_list.Count at this moment. Elements follow in list order, so a list
						// of 3 produces a header with count 3 followed by three nested structs.
						oprot.WriteListBegin(new TList(TType.Struct, Item_list.Count));
						foreach (itemList _iter3 in Item_list)
						{
							_iter3.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				// The stop marker is what ends Read's loop on the receiving side. Without it, a
				// reader would go on into whatever bytes come next.
				oprot.WriteFieldStop();
				oprot.WriteStructEnd();
			}
			finally
			{
				oprot.DecrementRecursionDepth();
			}
		}

		/// <summary>
		/// Includes exactly the fields Write would send, with the same flag and non-null tests, in
		/// ID order. The __first flag puts ", " only between entries: with Idx = 5 and Flg = 2 set,
		/// the result is "getPostList(Idx: 5, Flg: 2)".
		/// </summary>
		public override string ToString() {
			StringBuilder __sb = new StringBuilder("getPostList(");
			bool __first = true;
			if (__isset.idx) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Idx: ");
				__sb.Append(Idx);
			}
			if (__isset.reward_idx) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Reward_idx: ");
				__sb.Append(Reward_idx);
			}
			if (__isset.notice_type) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Notice_type: ");
				__sb.Append(Notice_type);
			}
			if (__isset.item_type) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Item_type: ");
				__sb.Append(Item_type);
			}
			if (Title_cn != null && __isset.title_cn) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Title_cn: ");
				__sb.Append(Title_cn);
			}
			if (Memo_cn != null && __isset.memo_cn) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Memo_cn: ");
				__sb.Append(Memo_cn);
			}
			if (Title_en != null && __isset.title_en) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Title_en: ");
				__sb.Append(Title_en);
			}
			if (Memo_en != null && __isset.memo_en) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Memo_en: ");
				__sb.Append(Memo_en);
			}
			if (Title_jp != null && __isset.title_jp) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Title_jp: ");
				__sb.Append(Title_jp);
			}
			if (Memo_jp != null && __isset.memo_jp) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Memo_jp: ");
				__sb.Append(Memo_jp);
			}
			if (__isset.item_value) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Item_value: ");
				__sb.Append(Item_value);
			}
			if (__isset.status) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Status: ");
				__sb.Append(Status);
			}
			if (__isset.flg) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Flg: ");
				__sb.Append(Flg);
			}
			if (Create_time != null && __isset.create_time) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Create_time: ");
				__sb.Append(Create_time);
			}
			if (__isset.del_time) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Del_time: ");
				__sb.Append(Del_time);
			}
			if (Item_list != null && __isset.item_list) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Item_list: ");
				__sb.Append(Item_list);
			}
			// With nothing set, no entry is appended and the result is just "getPostList()".
			__sb.Append(")");
			return __sb.ToString();
		}

	}

}
