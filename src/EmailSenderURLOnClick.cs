/*
 * Opens the device mail client when the link under a click in a label is a valid email address,
 * filling a mailto subject and a body with the account id, app version, device model, OS and
 * store. OnClick finds the address, SendEmail builds the URL, and GetUSN and GetStore read account
 * details from SGT.API.
 */
using UnityEngine;

public class EmailSenderURLOnClick : MonoBehaviour
{
	private readonly string	m_strGuest		= "Guest" ;
	private readonly string	m_strPlayGame	= "PlayGame" ;
	private readonly string	m_strGameCenter	= "GameCenter" ;
	private readonly string	m_strGoogle		= "Google" ;
	private readonly string	m_strApple		= "Apple" ;


	void OnClick()
    {
		UILabel lbEmail = GetComponent<UILabel>();
		if ( lbEmail == null ) return ;

		// The link is looked up at the last touch or click world position, so only the link under
		// the pointer is used; no link there gives null or empty and the click is ignored.
		string strURL = lbEmail.GetUrlAtPosition(UICamera.lastWorldPosition);
		if ( string.IsNullOrEmpty(strURL) )	return ;

		// Line breaks are removed before validation, so an address wrapped across label lines can
		// still pass.
		strURL = strURL.Replace("\n", string.Empty) ;
		strURL = strURL.Replace("\r", string.Empty) ;

		if ( TsUtil.IsValidEmail(strURL) )
		{
			SendEmail( strURL ) ;
		}
    }

	private void SendEmail(string _strEmail)
	{
		string strTo		= _strEmail ;
		string strSubject	= EscapeURL( "[联系我们 " ) ;
		string strBody		= EscapeURL( "请在这里填写.\n\n\n\n___________\nUSN          : " + GetUSN() + "\n" +
																"App Version  : " + Application.version + "\n" +
																"Device Model : " + SystemInfo.deviceModel + "\n" +
																"Device OS    : " + SystemInfo.operatingSystem + "\n" +
																"Store        : " + GetStore() + "\n___________\n" ) ;

		Application.OpenURL("mailto:" + strTo + "?subject=" + strSubject + "&body=" + strBody);
	}

	private string EscapeURL(string url)
	{
		return WWW.EscapeURL(url).Replace("+", "%20");
	}

	/// <summary>
	/// Gives the id with its login kind in parentheses, such as id(PlayGame) on Android after a
	/// non-guest login; a guest login or another platform keeps Guest, and no id gives an empty
	/// string.
	/// </summary>
	private string GetUSN()
	{
		if( !string.IsNullOrEmpty( SGT.API.PmangPlusID ) )
		{
			string strPlugin = m_strGuest ;

			if( !SGT.API.IsPPGuestLogin )
			{
				switch( Application.platform )
				{
					case RuntimePlatform.Android : strPlugin = m_strPlayGame   ; break ;
					case RuntimePlatform.IPhonePlayer : strPlugin = m_strGameCenter ; break ;
				}
			}

			return string.Format("{0}({1})" , SGT.API.PmangPlusID , strPlugin  ) ;
		}

		return string.Empty;
	}

	private string GetStore()
	{
		// Stays Guest unless there is an id, the login is not a guest one, and the platform is
		// Android or iPhone.
		string strStore = m_strGuest ;

		if( !string.IsNullOrEmpty( SGT.API.PmangPlusID ) && !SGT.API.IsPPGuestLogin )
		{
			switch( Application.platform )
			{
				case RuntimePlatform.Android      : strStore = m_strGoogle ; break ;
				case RuntimePlatform.IPhonePlayer : strStore = m_strApple  ; break ;
			}
		}

		return strStore ;
	}
}
