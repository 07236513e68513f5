/*
 * Runs the account-choice screen. On each enable it fills two account summaries, one from the
 * login response and one from the chosen-user response, and hands them to two info cards. Toggles
 * record which account is chosen, and OK opens a select popup. Confirming the first account goes
 * straight to the title scene. Choosing the second account first asks the server to change user,
 * and confirming it then restarts from the splash scene. Every popup callback reads the choice
 * stored in m_eSelectAccount.
 */
using UnityEngine;
using common;

/// <summary>
/// TsUISelectAccountManagerSGT.
/// </summary>
public class TsUISelectAccountManagerSGT : TsMonoSingleton<TsUISelectAccountManagerSGT>
{
	/// <summary> 선택 계정. </summary>
	public enum		eSelectAccount
	{
		/// <summary>
		/// This is the enum's default value, so m_eSelectAccount stays Select_01 until the second
		/// toggle reports active.
		/// </summary>
		Select_01, 
		Select_02, 
	}

	/// <summary> 선택 된 계정. </summary>
	private eSelectAccount				m_eSelectAccount;

	/// <summary> 선택 계정 1 정보. </summary>
	public TsUISelectAccountInfoController		m_cTsUISelectAccountInfoController_01;

	/// <summary> 선택 계정 2 정보. </summary>
	public TsUISelectAccountInfoController		m_cTsUISelectAccountInfoController_02;
	
	/// <summary> 팝업 매니저. </summary>
	public TsUISelectAccountPopupManager		m_cTsUISelectAccountPopupManager;

	/// <summary> 기존 선택 계정. </summary>
	private TsSelectAccountData			m_cSelectedAccountData;

	/// <summary> 스마트폰 공용 계정. </summary>
	private TsSelectAccountData			m_cSelectAccountData_01 = new TsSelectAccountData();

	/// <summary> 개별 계정. </summary>
	private TsSelectAccountData			m_cSelectAccountData_02 = new TsSelectAccountData();

	#region Mono Single Method.

	/// <summary>
	/// 초기화.
	/// </summary>
    public override void OnInitialize()
    {

    }

	/// <summary>
	/// 종료.
	/// </summary>
    public override void OnFinalize()
    {

    }

	#endregion Mono Single Method.


	#region Start / Update.

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start() 
	{
	
	}

	#endregion Start / Update.


	#region Unity Node Life Cycle.

    private void OnEnable()
    {
        // Runs on every enable, so both cards are rebuilt from the current API responses each time
        // the screen is shown.
        Initialize();

        PlaySound();

		SGT.Analytics.LogScreen("SelectAccount", string.Empty, string.Empty);
    }

    private void OnDisable()
    {

    }

	#endregion Unity Node Life Cycle.


	#region Initialize Method.

	private void		Initialize()
	{
        Debug.Assert(null != m_cTsUISelectAccountPopupManager);
        TsUtil.Activate(m_cTsUISelectAccountPopupManager.gameObject, true);


		// 로그인 정보로 계정 초기화.
		InitAccount_1();
		// Both data objects are filled before either card reads them below. An account whose
		// response is missing keeps its previous or default values.
		InitAccount_2 ();

		// 초기화 화면에 출력.
		m_cTsUISelectAccountInfoController_01.SetSelectAccount(ref m_cSelectAccountData_01);
		m_cTsUISelectAccountInfoController_02.SetSelectAccount(ref m_cSelectAccountData_02);
	}

	#endregion Initialize Method.


	#region Sound Method.

	public void PlaySound()
	{
	}

	#endregion Sound Method.


	#region Account Info Method.

	/// <summary>
	/// 스마트폰 공용 계정.
	/// </summary>
	private void		InitAccount_1()
	{
		// Without a login response the data is left as it is, so on first show the card has zero
		// counts and the enum's default country.
		if( SGT.API.UserLoginReturn == null ) return;
		
		if( m_cSelectAccountData_01 == null )
		{
			m_cSelectAccountData_01	= new TsSelectAccountData();
		}
		
		// The country code is upper-cased before enum parsing, so "kr" becomes "KR" and maps to
		// eCountry.KR.
		m_cSelectAccountData_01.m_eCountryFlag = 			TsUtil.StringToEnum<eCountry>(SGT.API.UserLoginReturn.Data.User.U_country.ToUpper());
		m_cSelectAccountData_01.m_iUserMusicCount = 		SGT.API.UserLoginReturn.Data.Score.Count;
		m_cSelectAccountData_01.m_iUserMedalCount_Gold = 	SGT.API.UserLoginReturn.Data.User.Gold;
		m_cSelectAccountData_01.m_iUserMedalCount_Silver = 	SGT.API.UserLoginReturn.Data.User.Silver;
		m_cSelectAccountData_01.m_iUserMedalCount_Bronze = 	SGT.API.UserLoginReturn.Data.User.Bronze;
	}

	/// <summary>
	/// 개별 계정 정보.
	/// </summary>
	private void		InitAccount_2()
	{	
		// Same fill as InitAccount_1, but from the chosen-user response; a null response leaves
		// the second card's data unchanged.
		if( SGT.API.GetChoiceUserReturn == null ) return;
		
		if( m_cSelectAccountData_02 == null )
		{
			m_cSelectAccountData_02	= new TsSelectAccountData();
		}
		
		m_cSelectAccountData_02.m_eCountryFlag =		 	TsUtil.StringToEnum<eCountry>(SGT.API.GetChoiceUserReturn.Data.User.U_country.ToUpper());
		m_cSelectAccountData_02.m_iUserMusicCount = 		SGT.API.GetChoiceUserReturn.Data.Score.Count;
		m_cSelectAccountData_02.m_iUserMedalCount_Gold = 	SGT.API.GetChoiceUserReturn.Data.User.Gold;
		m_cSelectAccountData_02.m_iUserMedalCount_Silver = 	SGT.API.GetChoiceUserReturn.Data.User.Silver;
		m_cSelectAccountData_02.m_iUserMedalCount_Bronze = 	SGT.API.GetChoiceUserReturn.Data.User.Bronze;
	}

	#endregion Account Info Method.


	#region Popup Method.

	/// <summary>
	/// 팝업 - 보유 중인 계정 선택.
	/// </summary>
	public void OpenPopup_SelectAccount(ref TsSelectAccountData _cSelectAccountData)
	{
		m_cSelectedAccountData = _cSelectAccountData;
		// The popup's OK and cancel buttons call back into OnOK_SelectAccount and
		// OnCancel_SelectAccount.
		m_cTsUISelectAccountPopupManager.OpenPopup(TsUISelectAccountPopupManager.ePopup.SelectAccount, ref m_cSelectedAccountData, OnOK_SelectAccount, OnCancel_SelectAccount);
	}

	/// <summary>
	/// 팝업 이벤트.
	/// </summary>
	private void OnOK_SelectAccount()
	{
		Debug.Log( "OnOK_SelectAccount()" );

		// Only the second account needs a server-side user change before confirmation; the first
		// goes straight to the confirm popup.
		if( m_eSelectAccount == eSelectAccount.Select_02 )
		{
			ReqChangeUser(SGT.API.PmangPlusIDConflicted);
		}
		else
		{
			OpenPopup_Confirm();
		}
	}

	/// <summary>
	/// 팝업 이벤트.
	/// </summary>
	private void OnCancel_SelectAccount()
	{
		Debug.Log( "OnCancel_SelectAccount()" );
	}


	/// <summary>
	/// 팝업 - 계정 선택에 대한 확인.
	/// </summary>
	public void OpenPopup_Confirm()
	{
		// Both the OK and the cancel slot get OnOK_SelectAccount_Confirm, so either button
		// proceeds with the chosen account.
		m_cTsUISelectAccountPopupManager.OpenPopup(TsUISelectAccountPopupManager.ePopup.SelectAccount_Confirm, ref m_cSelectedAccountData, OnOK_SelectAccount_Confirm, OnOK_SelectAccount_Confirm);
	}

	/// <summary>
	/// 팝업 이벤트 - 계정 선택에 대한 확인.
	/// </summary>
	private void OnOK_SelectAccount_Confirm()
	{
		Debug.Log( "OnOK_SelectAccount_Confirm()" );

		// Cleared only here, after any change request has succeeded, because a retry of
		// ReqChangeUser reads this value again.
		SGT.API.PmangPlusIDConflicted = string.Empty;

		switch(m_eSelectAccount)
		{
			case eSelectAccount.Select_01:
				SGT.Scene.RunSelectAccountToTitle();
				break;

			case eSelectAccount.Select_02:
				// For the second account the API state is reset for a new login before the splash
				// scene restarts the flow.
				SGT.API.Init_ForReLogin();
				SGT.Scene.ForceRunSplash();
				break;
		}
	}

	#endregion Popup Method.


	#region ReqChangeUser

	private void ReqChangeUser(string _strChoiceUUID)
	{
		// On success OnRecv_GetChoiceUser opens the confirm popup; on failure
		// OnError_GetChoiceUser shows a retry box.
		SGT.API.ReqChangeUser(_strChoiceUUID, OnRecv_GetChoiceUser, OnError_GetChoiceUser, false);
	}

	private void OnRecv_GetChoiceUser(user.changeUserReturn data)
	{
		OpenPopup_Confirm();
	}

	private void OnError_GetChoiceUser(errorRetCode err, bool _bIsOpeoPopup)
	{
		// Any failure shows the same retry box, whose button calls RetriveReqChangeUser to resend
		// the request.
		SGT.UIMain.OpenPopup(TsUIMessageBoxManager.eByttonType.Retry, eSystemStringType.Common_RetryChangeAccount, RetriveReqChangeUser);
	}

	private void RetriveReqChangeUser()
	{
		// The ID is read again at retry time, so the retry sends the same value unless something
		// else has changed it in between.
		ReqChangeUser(SGT.API.PmangPlusIDConflicted);
	}

	#endregion


	#region Event Method.

	/// <summary>
	/// 게임 종료.
	/// </summary>
	private void OnCancel()
	{
		TsUtil.Quit();
	}

	/// <summary>
	/// 계정 선택.
	/// </summary>
	/// <param name="_eSelectAccount">선택 계정.</param>
	private void OnEventSelectAccount(eSelectAccount _eSelectAccount)
	{
		switch(_eSelectAccount)
		{
			// The shared field is pointed at one of the two card data objects, so the popup shows
			// the same instance as that card.
			case eSelectAccount.Select_01: m_cSelectedAccountData = m_cSelectAccountData_01; break;
			case eSelectAccount.Select_02: m_cSelectedAccountData = m_cSelectAccountData_02; break;
		}
		
		OpenPopup_SelectAccount(ref m_cSelectedAccountData);
	}

	public void OnUIEventSelectAccount_01(bool _bActive)
	{
		// Only an activation changes the choice. The false event sent when a toggle is switched
		// off is ignored, so it cannot overwrite the account that was just chosen.
		if(_bActive)
		{
			m_eSelectAccount = eSelectAccount.Select_01;
		}
	}

	public void OnUIEventSelectAccount_02(bool _bActive)
	{
		if(_bActive)
		{
			m_eSelectAccount = eSelectAccount.Select_02;
		}
	}

	public void OnUIEventOk()
	{
		// Opens the popup for whichever account was last toggled on, or Select_01 if none was.
		OnEventSelectAccount(m_eSelectAccount);
	}

	#endregion Event Method.
}
