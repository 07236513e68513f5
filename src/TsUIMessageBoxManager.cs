using System;
using UnityEngine;

/// <summary>
/// The system message box of TsUIMainManagerSGT: a message, an OK (or Retry) button and, when asked,
/// a Cancel button. A new message replaces the shown one. The box closes before its callback runs,
/// so the callback may open the next one.
/// </summary>
public class TsUIMessageBoxManager : MonoBehaviour
{
	public enum eByttonType
	{
		Retry,
		Retry_Cancel,
	}

	// Editor에서 할당
	public UILabel		m_labelMessage;
	public GameObject	m_goButtonCancel;

	private Action		m_onOK;
	private Action		m_onCancel;

	public void SetPopup(string _strMessage, bool _bUseCancel, Action _onOK, Action _onCancel)
	{
		m_onOK = _onOK;
		m_onCancel = _onCancel;

		m_labelMessage.text = string.Format("{0}", _strMessage);
		TsUtil.Activate(m_goButtonCancel, _bUseCancel);
		TsUtil.Activate(gameObject, true);
	}

	// NGUI-UI클릭 이벤트 : 확인 버튼
	public void OnUIEventOK()
	{
		Close(m_onOK);
	}

	// NGUI-UI클릭 이벤트 : 취소 버튼
	public void OnUIEventCancel()
	{
		Close(m_onCancel);
	}

	private void Close(Action _onClose)
	{
		m_onOK = null;
		m_onCancel = null;
		TsUtil.Activate(gameObject, false);

		if (null != _onClose)
		{
			_onClose();
		}
	}
}
