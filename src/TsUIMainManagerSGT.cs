using System;
using UnityEngine;

/// <summary>
/// The UI root shared by every scene (kept across loads): the waiting panel shown while a request
/// runs, and the system message box behind OpenPopup. OnErrorCommon is the default error handler of
/// the API requests.
/// </summary>
public class TsUIMainManagerSGT : TsMonoSingleton<TsUIMainManagerSGT>
{
	// Editor에서 할당
	public GameObject				m_panelWaiting;
	public TsUIMessageBoxManager	m_cMessageBox;

	public override void OnInitialize()
	{
		SetDontDestroy();

		ActivateWaiting(false);
		TsUtil.Activate(m_cMessageBox.gameObject, false);
	}

	public override void OnFinalize()
	{
	}

	public void ActivateWaiting(bool _bActive)
	{
		TsUtil.Activate(m_panelWaiting, _bActive);
	}

	/// <summary>
	/// One OK button, or OK and Cancel when _onCancel is given.
	/// </summary>
	public void OpenPopup(string _strMessage, Action _onOK = null, Action _onCancel = null)
	{
		m_cMessageBox.SetPopup(_strMessage, null != _onCancel, _onOK, _onCancel);
	}

	public void OpenPopup(eSystemStringType _eSystemStringType, Action _onOK)
	{
		OpenPopup(TsUtil.GetSystemString(_eSystemStringType), _onOK);
	}

	public void OpenPopup(TsUIMessageBoxManager.eByttonType _eByttonType, eSystemStringType _eSystemStringType, Action _onRetry, Action _onCancel = null)
	{
		m_cMessageBox.SetPopup(TsUtil.GetSystemString(_eSystemStringType), TsUIMessageBoxManager.eByttonType.Retry_Cancel == _eByttonType, _onRetry, _onCancel);
	}

	/// <summary>
	/// Shows the server's message, or the common network message when it sent none.
	/// </summary>
	public void OpenPopup(ref common.errorRetCode _errorRetCode, Action _onOK = null, Action _onCancel = null)
	{
		string strMessage = string.IsNullOrEmpty(_errorRetCode.Errmsg) ? TsUtil.GetSystemString(eSystemStringType.Network_Check_Network_Common) : _errorRetCode.Errmsg;
		OpenPopup(strMessage, _onOK, _onCancel);
	}

	public void OpenPopup(ref common.maintenanceData _maintenanceData, Action _onOK)
	{
		OpenPopup(string.Format("Server maintenance ({0})", _maintenanceData.Code), _onOK);
	}

	/// <summary>
	/// Hides the waiting panel and, when asked, shows the error's message.
	/// </summary>
	public void OnErrorCommon(common.errorRetCode _errorRetCode, bool _bOpenPopup = true)
	{
		ActivateWaiting(false);

		if (_bOpenPopup)
		{
			OpenPopup(ref _errorRetCode);
		}
	}
}
