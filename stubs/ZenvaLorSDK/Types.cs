// Stands in for the managed types of the publisher SDK (ZenvaLorSDK) that the game's
// ZenvaLorController uses: the signed-in user, the SDK's JSON object, its iOS bridge, callback
// holder and result codes.
using System.Collections;

namespace ZenvaLorSDK
{
	public enum eResaonCode
	{
		NONE = 0,
		PAY_FAIL_CANCEL = 1,
		PAY_FAIL_AUTHERROR = 2,
	}

	public class NEOnlineUser
	{
		readonly long m_lId;
		readonly string m_strChannelId, m_strChannelUserId, m_strUserName, m_strToken, m_strProductCode;

		public NEOnlineUser(long id, string channelId, string channelUserId, string userName, string token, string productCode)
		{
			m_lId = id;
			m_strChannelId = channelId;
			m_strChannelUserId = channelUserId;
			m_strUserName = userName;
			m_strToken = token;
			m_strProductCode = productCode;
		}

		public string getChannelId() { return m_strChannelId; }
		public string getChannelUserId() { return m_strChannelUserId; }
		public string getUserName() { return m_strUserName; }
		public string getToken() { return m_strToken; }
	}

	/// <summary>
	/// A JSON object: values by key (null when absent), written out by toString.
	/// </summary>
	public class NEJSONObject
	{
		readonly Hashtable m_htValues;

		public NEJSONObject() { m_htValues = new Hashtable(); }
		public NEJSONObject(string json) { m_htValues = Procurios.Public.JSON.JsonDecode(json) as Hashtable ?? new Hashtable(); }

		public void put(string key, object value) { m_htValues[key] = value; }
		public object get(string key) { return m_htValues[key]; }
		public string toString() { return Procurios.Public.JSON.JsonEncode(m_htValues); }
	}

	/// <summary>
	/// The pair of callbacks a bridge call answers through.
	/// </summary>
	public class EventHandler
	{
		public delegate void Listener(string msg);

		public readonly Listener Success;
		public readonly Listener Failed;

		public EventHandler(Listener success, Listener failed)
		{
			Success = success;
			Failed = failed;
		}
	}

	/// <summary>
	/// The iOS bridge: Login answers, on a later frame, with the local guest account as
	/// "id|||username|||token".
	/// </summary>
	public class ZenvaLoriOSBridge
	{
		bool m_bLogined;

		public bool IsLogined() { return m_bLogined; }

		public void SwitchAccount() { m_bLogined = false; }

		public void Login(EventHandler handler)
		{
			NEOnlineUnityHelper.Later(() =>
			{
				m_bLogined = true;
				NEOnlineUnityHelper.GuestAccount guest = NEOnlineUnityHelper.Guest;
				handler.Success?.Invoke(string.Join("|||", guest.m_strId, guest.m_strName, guest.m_strToken));
			});
		}
	}
}
