using UnityEngine;

/// <summary>
/// Asks before the bulk download of every song still missing: OK downloads with the BGA, Cancel
/// downloads without it (the caller's callbacks decide). Shows how many songs are concerned.
/// </summary>
public class TsUIOutGamePopupManager_Confirm_DownloadAll : TsUIOutGamePopupManager_Base
{
	public UILabel		m_labelMusicCount;

	private int			m_iMusicCount = 0;

	//---------------------------------------------------
	private void OnEnable()
	{
		m_labelMusicCount.text = string.Format("{0}", m_iMusicCount);
	}

	//---------------------------------------------------
	public override void SetPopup(int _iMusicCount, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
	{
		// The deactivate and reactivate pair makes OnEnable show the new count.
		ActivateMine(false);

		m_iMusicCount = _iMusicCount;
		m_onOK = _onOK;
		m_onCancel = _onCancel;
		m_onExtend_1 = _onExtend_1;

		ActivateMine(true);
	}
}
