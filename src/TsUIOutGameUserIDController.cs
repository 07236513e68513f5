/*
 * On enable, loads localized names for the guest, Android and iPhone login types, then writes
 * "label: ID(type)" into the UILabel. Offline mode or an empty PmangPlusID clears the label
 * instead.
 */
using static SGT;
using UnityEngine;

public class TsUIOutGameUserIDController : MonoBehaviour
{
	public UILabel m_labelUserID;
	/// <summary>
	/// These English defaults are replaced by InitLocalizingString on every enable, before
	/// SetUserID reads them.
	/// </summary>
	private string	m_strGuest = "Guest";
	private string	m_strPlayGame = "PlayGame";
	private string	m_strGameCenter = "GameCenter";

//===============================================================
#region Application
//===============================================================
	private void Start()
	{}

	private void OnEnable()
	{
		// Must run before SetUserID so that the label uses the localized login names.
		InitLocalizingString();
		SetUserID();
	}

	private void InitLocalizingString()
	{
		m_strGuest = string.Format("{0}", TsUtil.GetSystemString(eSystemStringType.ZenvaLor_13000113));
		m_strPlayGame		= string.Format("{0}", TsUtil.GetSystemString(eSystemStringType.ZenvaLor_13000114));
		m_strGameCenter		= string.Format("{0}", TsUtil.GetSystemString(eSystemStringType.ZenvaLor_13000115));
	}

#endregion

//===============================================================
#region Custom
//===============================================================
	private void SetUserID()
	{
		Debug.Assert(null != m_labelUserID);

		if (!SGT.Global.UseOfflineMode && !string.IsNullOrEmpty(SGT.API.PmangPlusID))
		{
			// Guest is the fallback. It stays for guest logins and also for non-guest logins on
			// platforms other than Android and iPhone, such as the editor.
			string strLoginType = m_strGuest;

			if (!SGT.API.IsPPGuestLogin)
			{
				switch (Application.platform)
				{
					case RuntimePlatform.Android:
						strLoginType = m_strPlayGame;
						break;
					case RuntimePlatform.IPhonePlayer:
						strLoginType = m_strGameCenter;
						break;
				}
			}
			// Produces "<localized label>: <ID>(<login type>)". For example, ID 123 on Android
			// shows the localized PlayGame name in the parentheses.
			m_labelUserID.text = string.Format("{0}: {1}({2})", TsUtil.GetSystemString(eSystemStringType.ZenvaLor_13000112), SGT.API.PmangPlusID, strLoginType);
		}
		else
		{
			m_labelUserID.text = string.Empty;
		}
	}
#endregion
}
