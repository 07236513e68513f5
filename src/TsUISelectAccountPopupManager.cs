using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 계정 선택 팝업 매니저. Two popups share one account panel: the choice of the account to keep and
/// the confirmation of that choice. Each shows the chosen account and hands OK or Cancel back to
/// the caller after closing itself.
/// </summary>
public class TsUISelectAccountPopupManager : MonoBehaviour
{
	#region Variables.

	/// <summary> 팝업 종류. </summary>
	public enum		ePopup
	{
		None, 

		// 계정 선택.
		SelectAccount, 
		SelectAccount_Confirm, 
	}

	/// <summary> 팝업 - 계정 선택. </summary>
	public GameObject						m_goPopup_SelectAccount;

	/// <summary> 팝업 - 계정 선택 확인. </summary>
	public GameObject						m_goPopup_SelectAccount_Confirm;

	/// <summary> 팝업 별 선택 계정 정보. </summary>
	public TsUISelectAccountInfoController	m_cTsUISelectAccountInfoController_SelectAccount;
	public TsUISelectAccountInfoController	m_cTsUISelectAccountInfoController_SelectAccount_Confirm;

	/// <summary> 팝업 종류 별 오브젝트. </summary>
	private Dictionary<ePopup, GameObject>		m_dicSelectAccountPopupList = new Dictionary<ePopup, GameObject>();

	/// <summary> 팝업 종류 콜백 함수. </summary>
	private System.Action	m_onOK = null;
	private System.Action	m_onCancel = null;

	#endregion Variables.


	#region Unity Node Life Cycle.

	private void Awake()
	{
		Initialize();
	}

	#endregion Unity Node Life Cycle.


	#region Initialize.

	private void Initialize()
	{
		m_dicSelectAccountPopupList.Clear();
		m_dicSelectAccountPopupList.Add(ePopup.SelectAccount, m_goPopup_SelectAccount);
		m_dicSelectAccountPopupList.Add(ePopup.SelectAccount_Confirm, m_goPopup_SelectAccount_Confirm);

		// 모든 팝업을 닫음.
		ActivatePopup(ePopup.None);
	}

	#endregion Initialize.


	#region Control Popup.

	/// <summary>
	/// 선택한 팝업 On, 나머지 Off.
	/// </summary>
	private void ActivatePopup(ePopup _ePopup)
	{
		foreach (KeyValuePair<ePopup, GameObject> pair in m_dicSelectAccountPopupList)
		{
			TsUtil.Activate(pair.Value, pair.Key == _ePopup);
		}
	}

	/// <summary>
	/// 선택한 팝업 On. Only the latest callbacks are kept, so opening the confirm popup replaces
	/// the handlers of the select popup.
	/// </summary>
	public void OpenPopup(ePopup _ePopup, ref TsSelectAccountData _cSelectAccountData, System.Action _onOK = null, System.Action _onCancel = null)
	{
		Debug.Assert( true == m_dicSelectAccountPopupList.ContainsKey(_ePopup) );

		m_onOK = _onOK;
		m_onCancel = _onCancel;

		switch (_ePopup)
		{
			case ePopup.SelectAccount:			m_cTsUISelectAccountInfoController_SelectAccount.SetSelectAccount(ref _cSelectAccountData); break;
			case ePopup.SelectAccount_Confirm:	m_cTsUISelectAccountInfoController_SelectAccount_Confirm.SetSelectAccount(ref _cSelectAccountData); break;
		}

		ActivatePopup(_ePopup);
	}

	#endregion Control Popup.


	#region UI Event.

	/// <summary>
	/// The popup closes before the callback runs, because the OK of the select popup may open the
	/// confirm popup at once.
	/// </summary>
	public void OnUIEventOK()
	{
		System.Action onOK = m_onOK;
		m_onOK = null;
		m_onCancel = null;

		ActivatePopup(ePopup.None);
		if (null != onOK) onOK();
	}

	public void OnUIEventCancel()
	{
		System.Action onCancel = m_onCancel;
		m_onOK = null;
		m_onCancel = null;

		ActivatePopup(ePopup.None);
		if (null != onCancel) onCancel();
	}

	#endregion UI Event.
}
