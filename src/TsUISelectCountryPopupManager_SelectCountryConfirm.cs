/*
 * Confirmation popup for the chosen country. SetPopup stores the item and the callbacks in the
 * base fields used by the base button handlers, fills the flag and the name, then switches itself
 * on. Enabling logs the "Confirm" step of the SelectCountry screen.
 */
using UnityEngine;

/// <summary>
/// TsUISelectCountryPopupManager_SelectCountryConfirm.
/// </summary>
public class TsUISelectCountryPopupManager_SelectCountryConfirm : TsUISelectCountryPopupManager_Base
{
	/// <summary> 국가 국기. </summary>
	public UISprite		m_spriteCountryFlag;
	
	/// <summary> 국가 명. </summary>
	public UILabel		m_labelCountryName;

	/// <summary> 선택 된 국가. </summary>
	private TsSelectCountryItemData		m_cTsSelectCountryItemData;

	#region Unity Node Life Cycle.
	
	private void OnEnable()
	{
		Initialize();

		SGT.Analytics.LogScreen("SelectCountry", "Confirm", string.Empty);
	}
	
	private void OnDisable()
	{
	}
	
	#endregion Unity Node Life Cycle.


	#region Initialize Method.
	
	private void		Initialize()
	{
	}
	
	#endregion Initialize Method.


	#region Facade Method.
	
	public override void SetPopup(ref TsSelectCountryItemData _cTsSelectCountryItemData, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
	{
		// The country manager passes the same item it gave the first popup, so both popups show
		// one country.
		m_cTsSelectCountryItemData	= _cTsSelectCountryItemData;

		m_onOK = _onOK;
		m_onCancel = _onCancel;
		m_onExtend_1 = _onExtend_1;
		
		SetCountryFlag(m_cTsSelectCountryItemData.m_strCountryFlag);
		SetCountryDescription(m_cTsSelectCountryItemData.m_strCountryName, m_cTsSelectCountryItemData.m_eCountry);

		ActivateMine(true);
	}
	
	#endregion Facade Method.
	

	#region Private Method.
	
	private void		SetCountryFlag(string _strCountryFlag)
	{
		Debug.Assert( null != m_spriteCountryFlag );
		
		m_spriteCountryFlag.spriteName = _strCountryFlag;
	}

	private void		SetCountryDescription(string _strCountryName, eCountry _eCountry)
	{
		Debug.Assert( null != m_labelCountryName );

		// Formatting with "{0}" turns a null name into empty text instead of passing null to the
		// label.
		m_labelCountryName.text = string.Format("{0}", _strCountryName);
	}
	
	#endregion Prviate Method.
}
