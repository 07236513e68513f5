/*
 * Shows a two-choice confirmation popup. SetPopup replaces the OK, cancel and extra callbacks
 * between two ActivateMine calls, empties the title and writes the message into the description.
 * The enable hooks do nothing, so nothing from earlier use is restored or reset.
 */
using UnityEngine;


public class TsUIOutGamePopupManager_OkCancel : TsUIOutGamePopupManager_Base
{
	public UILabel		m_labelTitle;
	public UILabel		m_labelDescription;


	//---------------------------------------------------
	//---------------------------------------------------
	//---------------------------------------------------
	private void OnEnable()
	{
		Initialize();
	}
	private void OnDisable()
	{
		
	}
	//---------------------------------------------------
	//---------------------------------------------------
	//---------------------------------------------------
	private void Initialize()
	{

	}
	//---------------------------------------------------
	//---------------------------------------------------
	//---------------------------------------------------
	public override void SetPopup(string _strMessage, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
	{
		ActivateMine(false);

		m_onOK = _onOK;
		m_onCancel = _onCancel;
		m_onExtend_1 = _onExtend_1;

		
		// The title is always cleared because this SetPopup overload takes only a message.
		SetTitle(string.Empty);
		SetDescription(_strMessage);


		ActivateMine(true);
	}


	//---------------------------------------------------
	//---------------------------------------------------
	//---------------------------------------------------
	private void SetTitle(string _strTitle)
	{   
		// A missing title label is tolerated silently, while a missing description label trips the
		// assert below.
		if (null == m_labelTitle)
			return;

		// string.Format with "{0}" renders null as an empty string, so null input gives an empty
		// label.
		m_labelTitle.text = string.Format("{0}", _strTitle);
	}
	//---------------------------------------------------
	private void SetDescription(string _strDescription)
	{
		Debug.Assert(null != m_labelDescription);

		m_labelDescription.text = string.Format("{0}", _strDescription);
	}
}
