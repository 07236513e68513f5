/*
 * Offline store popup whose SetPopup only stores the OK, cancel and extra callbacks between
 * ActivateMine(false) and ActivateMine(true). Its enable, initialize, title and description
 * methods have empty bodies, so it shows whatever the UI labels already hold.
 */
using UnityEngine;

public class TsUIOutGamePopupManager_StoreOffline : TsUIOutGamePopupManager_Base
{
	#region Define
	// Label
	public UILabel m_labelTitle;
	public UILabel m_labelDescription;
	#endregion	// Define

	#region Main
	void OnEnable()
	{
		Initialize();
	}

	void OnDisable()
	{
	}
	
	void Initialize()
	{
	}
	#endregion	// Main

	#region Override
	public override void SetPopup(System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
	{
		ActivateMine(false);

		// Event
		m_onOK = _onOK;
		m_onCancel = _onCancel;
		m_onExtend_1 = _onExtend_1;

		ActivateMine(true);
	}
	#endregion	// Override

	void SetTitle()
	{
	}

	void SetDescription()
	{
	}
}
