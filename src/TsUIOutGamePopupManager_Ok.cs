/*
 * Shows a message popup with a single confirm button. SetPopup stores the callbacks in the base
 * fields between two ActivateMine calls, clears the title, and puts the given message in the
 * description. OnEnable and Initialize do no work, so all content comes from SetPopup.
 */
using UnityEngine;


public class TsUIOutGamePopupManager_Ok : TsUIOutGamePopupManager_Base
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


		// The title is blanked on every call, so text from an earlier use of this popup never
		// carries over.
		SetTitle(string.Empty);
		SetDescription(_strMessage);


		ActivateMine(true);
	}


	//---------------------------------------------------
	//---------------------------------------------------
	//---------------------------------------------------
	private void SetTitle(string _strTitle)
	{   
		// The title label is optional and skipped when unassigned; the description label is
		// asserted as required.
		if (null == m_labelTitle)
			return;

		// Formatting through "{0}" turns a null argument into an empty string, so a null title or
		// message leaves the label blank.
		m_labelTitle.text = string.Format("{0}", _strTitle);
	}
	//---------------------------------------------------
	private void SetDescription(string _strDescription)
	{
		Debug.Assert(null != m_labelDescription);

		m_labelDescription.text = string.Format("{0}", _strDescription);
	}
}
