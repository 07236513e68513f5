using System;
using System.Text;
using Thrift;

using Thrift.Protocol;
using Thrift.Transport;

namespace main
{
	[Serializable]
	public class getLocalPushRetDataInfo : TBase
	{
		private int _i_LocalPushID;
		private short _s_LocalPushRegisterType;
		private long _i_TimeForSeconds;
		private string _s_JsonMessage_cn;
		private string _s_JsonMessage_en;
		private string _s_JsonMessage_jp;
#if !SILVERLIGHT
		[Serializable]
#endif
		public struct Isset {
			public bool i_LocalPushID;
			public bool s_LocalPushRegisterType;
			public bool i_TimeForSeconds;
			public bool s_JsonMessage_cn;
			public bool s_JsonMessage_en;
			public bool s_JsonMessage_jp;
		}
		public Isset __isset;

		public getLocalPushRetDataInfo() {
		}

		public int I_LocalPushID {
			get {
				return _i_LocalPushID;
			}
			set {
				__isset.i_LocalPushID = true;
				this._i_LocalPushID = value;
			}
		}

		public short S_LocalPushRegisterType {
			get {
				return _s_LocalPushRegisterType;
			}
			set {
				__isset.s_LocalPushRegisterType = true;
				this._s_LocalPushRegisterType = value;
			}
		}

		public long I_TimeForSeconds {
			get {
				return _i_TimeForSeconds;
			}
			set {
				__isset.i_TimeForSeconds = true;
				this._i_TimeForSeconds = value;
			}
		}

		public string S_JsonMessage_cn {
			get {
				return _s_JsonMessage_cn;
			}
			set {
				__isset.s_JsonMessage_cn = true;
				this._s_JsonMessage_cn = value;
			}
		}

		public string S_JsonMessage_en {
			get {
				return _s_JsonMessage_en;
			}
			set {
				__isset.s_JsonMessage_en = true;
				this._s_JsonMessage_en = value;
			}
		}

		public string S_JsonMessage_jp {
			get {
				return _s_JsonMessage_jp;
			}
			set {
				__isset.s_JsonMessage_jp = true;
				this._s_JsonMessage_jp = value;
			}
		}

		public void Read (TProtocol iprot)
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
								I_LocalPushID = iprot.ReadI32();
							} else { 
								TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.I16) {
								S_LocalPushRegisterType = iprot.ReadI16();
							} else { 
								TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 3:
							if (field.Type == TType.I64) {
								I_TimeForSeconds = iprot.ReadI64();
							} else { 
								TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 4:
							if (field.Type == TType.String) {
								S_JsonMessage_cn = iprot.ReadString();
							} else { 
								TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 5:
							if (field.Type == TType.String) {
								S_JsonMessage_en = iprot.ReadString();
							} else { 
								TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 6:
							if (field.Type == TType.String) {
								S_JsonMessage_jp = iprot.ReadString();
							} else { 
								TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						default: 
							TProtocolUtil.Skip(iprot, field.Type);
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

		public void Write(TProtocol oprot) {
			oprot.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("getLocalPushRetDataInfo");
				oprot.WriteStructBegin(struc);
				TField field = new TField();
				if (__isset.i_LocalPushID) {
					field.Name = "i_LocalPushID";
					field.Type = TType.I32;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					oprot.WriteI32(I_LocalPushID);
					oprot.WriteFieldEnd();
				}
				if (__isset.s_LocalPushRegisterType) {
					field.Name = "s_LocalPushRegisterType";
					field.Type = TType.I16;
					field.ID = 2;
					oprot.WriteFieldBegin(field);
					oprot.WriteI16(S_LocalPushRegisterType);
					oprot.WriteFieldEnd();
				}
				if (__isset.i_TimeForSeconds) {
					field.Name = "i_TimeForSeconds";
					field.Type = TType.I64;
					field.ID = 3;
					oprot.WriteFieldBegin(field);
					oprot.WriteI64(I_TimeForSeconds);
					oprot.WriteFieldEnd();
				}
				if (S_JsonMessage_cn != null && __isset.s_JsonMessage_cn) {
					field.Name = "s_JsonMessage_cn";
					field.Type = TType.String;
					field.ID = 4;
					oprot.WriteFieldBegin(field);
					oprot.WriteString(S_JsonMessage_cn);
					oprot.WriteFieldEnd();
				}
				if (S_JsonMessage_en != null && __isset.s_JsonMessage_en) {
					field.Name = "s_JsonMessage_en";
					field.Type = TType.String;
					field.ID = 5;
					oprot.WriteFieldBegin(field);
					oprot.WriteString(S_JsonMessage_en);
					oprot.WriteFieldEnd();
				}
				if (S_JsonMessage_jp != null && __isset.s_JsonMessage_jp) {
					field.Name = "s_JsonMessage_jp";
					field.Type = TType.String;
					field.ID = 6;
					oprot.WriteFieldBegin(field);
					oprot.WriteString(S_JsonMessage_jp);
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
			StringBuilder __sb = new StringBuilder("getLocalPushRetDataInfo(");
			bool __first = true;
			if (__isset.i_LocalPushID) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("I_LocalPushID: ");
				__sb.Append(I_LocalPushID);
			}
			if (__isset.s_LocalPushRegisterType) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("S_LocalPushRegisterType: ");
				__sb.Append(S_LocalPushRegisterType);
			}
			if (__isset.i_TimeForSeconds) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("I_TimeForSeconds: ");
				__sb.Append(I_TimeForSeconds);
			}
			if (S_JsonMessage_cn != null && __isset.s_JsonMessage_cn) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("S_JsonMessage_cn: ");
				__sb.Append(S_JsonMessage_cn);
			}
			if (S_JsonMessage_en != null && __isset.s_JsonMessage_en) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("S_JsonMessage_en: ");
				__sb.Append(S_JsonMessage_en);
			}
			if (S_JsonMessage_jp != null && __isset.s_JsonMessage_jp) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("S_JsonMessage_jp: ");
				__sb.Append(S_JsonMessage_jp);
			}
			__sb.Append(")");
			return __sb.ToString();
		}

	}

}
