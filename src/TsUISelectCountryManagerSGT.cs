using UnityEngine;

/// <summary>
/// TsUISelectCountryManagerSGT.
/// </summary>
public class TsUISelectCountryManagerSGT : TsMonoSingleton<TsUISelectCountryManagerSGT>
{
	/// <summary> 국가 선택 매니저. </summary>
	public TsUISelectCountryManager				m_cTsUISelectCountryManager;

	/// <summary> 팝업 매니저. </summary>
	public TsUISelectCountryPopupManager		m_cTsUISelectCountryPopupManager;

	/// <summary> 서버에 보낼 선택 된 국가 정보. </summary>
	private TsSelectCountryItemData				m_cTsSelectCountryItemData;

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
        Initialize();

        PlaySound();

		SGT.Analytics.LogScreen("SelectCountry", string.Empty, string.Empty);
    }

    private void OnDisable()
    {

    }

	#endregion Unity Node Life Cycle.


	#region Initialize Method.

	private void		Initialize()
	{
        Debug.Assert(null != m_cTsUISelectCountryPopupManager);
        TsUtil.Activate(m_cTsUISelectCountryPopupManager.gameObject, true);
	}
	
	#endregion Initialize Method.


	#region Sound Method.

	public void PlaySound()
	{
	}
	
	#endregion Sound Method.


	#region Popup Method.

	/// <summary>
	/// 팝업 - 국가 선택.
	/// </summary>
	public void OpenPopup_SelectCountry(ref TsSelectCountryItemData _cTsSelectCountryItemData)
	{
		m_cTsSelectCountryItemData = _cTsSelectCountryItemData;
		// The copy kept here is the one saved on OK, and the same object is shown in the confirm
		// popup.
		m_cTsUISelectCountryPopupManager.OpenPopup(TsUISelectCountryPopupManager.ePopup.SelectCountry, ref m_cTsSelectCountryItemData, OnOK_SelectCountry, OnCancel_SelectCountry);
	}

	/// <summary>
	/// 팝업 이벤트.
	/// </summary>
	private void OnOK_SelectCountry()
	{
		// 유저 데이터
		SGT.Data.Save_SelectedCountry( m_cTsSelectCountryItemData.m_eCountry );
		// 마스터 데이터
		SGT.Global.LoadSelectedCounty();

		// 비밀번호 설정 국가 저장
		UserInfoTable table = SGT.Table.GetTable<UserInfoTable>();
		// Skipped when the user info table is not loaded. The country is then saved only to the
		// player's data.
		if( table != null )
		{
			table.SetUserCountry( m_cTsSelectCountryItemData.m_eCountry );
		}

		OpenPopup_Confirm();
	}

	/// <summary>
	/// 팝업 이벤트.
	/// </summary>
	private void OnCancel_SelectCountry()
	{
	}

	/// <summary>
	/// 팝업 - 국가 선택에 대한 확인.
	/// </summary>
	public void OpenPopup_Confirm()
	{
		// OK and Cancel both go to the same handler, so closing the confirm popup either way moves
		// on to patching.
		m_cTsUISelectCountryPopupManager.OpenPopup(TsUISelectCountryPopupManager.ePopup.SelectCountry_Confirm, ref m_cTsSelectCountryItemData, OnOK_SelectCountry_Confirm, OnOK_SelectCountry_Confirm);
	}

	/// <summary>
	/// 팝업 이벤트 - 국가 선택에 대한 확인.
	/// </summary>
	private void OnOK_SelectCountry_Confirm()
	{
		SGT.Scene.RunSelectCountryToPatch();
	}

	#endregion Popup Method.


	#region Event Method.

	/// <summary>
	/// 해당 국가 언어 선택.
	/// </summary>
	/// <param name="_cTsSelectCountryItemData">선택 된 국가.</param>
	public void OnEventSelectCountry(ref TsSelectCountryItemData _cTsSelectCountryItemData)
	{
		OpenPopup_SelectCountry(ref _cTsSelectCountryItemData);
	}

	#endregion Event Method.
}
