/*
 * Country-choice popup. The popup manager calls SetPopup with the chosen item and the callbacks,
 * and this class stores the callbacks in the base fields that the base's OK, cancel and extra
 * buttons invoke. It then fills the flag and the name and switches itself on. Enabling logs the
 * "Welcome" step of the SelectCountry screen.
 */
using UnityEngine;

/// <summary>
/// TsUISelectCountryPopupManager_SelectCountry.
/// </summary>
public class TsUISelectCountryPopupManager_SelectCountry : TsUISelectCountryPopupManager_Base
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

		SGT.Analytics.LogScreen("SelectCountry", "Welcome", string.Empty);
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
		m_cTsSelectCountryItemData	= _cTsSelectCountryItemData;

		m_onOK = _onOK;
		m_onCancel = _onCancel;
		m_onExtend_1 = _onExtend_1;
		
		// m_strCountryFlag already holds the enum name set by the item data constructor, so it is
		// used directly as the sprite name.
		SetCountryFlag(m_cTsSelectCountryItemData.m_strCountryFlag);
		SetCountryName(m_cTsSelectCountryItemData.m_strCountryName);

		// Activation comes last, so the popup appears already showing the new flag and name.
		ActivateMine(true);
	}
	
	#endregion Facade Method.
	

	#region Private Method.

	private void		SetCountryFlag(string _strCountryFlag)
	{
		Debug.Assert( null != m_spriteCountryFlag );
		
		m_spriteCountryFlag.spriteName = _strCountryFlag;
	}

	/// <summary>  
	/// 국가 이름 표시.
	/// </summary>
	private void		SetCountryName(string _strCountryName)
	{
		Debug.Assert( null != m_labelCountryName );

		m_labelCountryName.text = _strCountryName;
	}

	#endregion Prviate Method.
}
