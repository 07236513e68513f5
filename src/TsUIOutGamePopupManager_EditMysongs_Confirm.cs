using UnityEngine;

/// <summary>
/// Confirm popup of the My Songs editor (deleting music videos): a title and a description line,
/// OK runs the delete callback and Cancel only closes.
/// </summary>
public class TsUIOutGamePopupManager_EditMysongs_Confirm : TsUIOutGamePopupManager_Base
{
	public UILabel		m_labelTitle;
	public UILabel		m_labelDescription;

	//---------------------------------------------------
	public override void SetPopup(string _strTitle, string _strDescription, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
	{
		ActivateMine(false);

		m_onOK = _onOK;
		m_onCancel = _onCancel;
		m_onExtend_1 = _onExtend_1;

		if (null != m_labelTitle)
		{
			m_labelTitle.text = string.Format("{0}", _strTitle);
		}
		m_labelDescription.text = string.Format("{0}", _strDescription);

		ActivateMine(true);
	}
}
