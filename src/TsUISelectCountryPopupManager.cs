using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 국가 선택 팝업 매니저.
/// </summary>
public class TsUISelectCountryPopupManager : MonoBehaviour
{
	#region Variables.

	/// <summary> 팝업 종류. </summary>
	public enum		ePopup
	{
		None, 
		
		// 국가 선택.
		SelectCountry, 
		SelectCountry_Confirm, 
		
		Max, 
	}
	
	/// <summary> 현재 팝업 종류. </summary>
	private ePopup		m_eCurrentMenu;
	
	/// <summary> 팝업 종류 별 스크립트. </summary>
	private Dictionary<ePopup, TsUISelectCountryPopupManager_Base>		m_dicSelectCountryPopupList = new Dictionary<ePopup, TsUISelectCountryPopupManager_Base>();
	
	/// <summary> 팝업 - 국가 선택. </summary>
	public TsUISelectCountryPopupManager_SelectCountry				m_cTsUISelectCountryPopupManager_SelectCountry;
	
	/// <summary> 팝업 - 국가 선택 확인. </summary>
	public TsUISelectCountryPopupManager_SelectCountryConfirm		m_cTsUISelectCountryPopupManager_SelectCountryConfirm;
	
	/// <summary> 팝업 종류 콜백 함수. </summary>
	private System.Action	m_onOK = null;
	private System.Action	m_onCancel = null;
	private System.Action	m_onExtend_1 = null;
	
	#endregion Variables.
	
	
	#region Unity Node Lice Cycle.
	
	private void Awake()
	{
		Initialize();
	}
	
	private void OnEnable()  
	{	 
	}
	
	private void OnDisable() 
	{
	}
	
	#endregion Unity Node Lice Cycle.
	
	
	#region Initialize.
	
	/// <summary>
	/// 초기화.
	/// </summary>
	private void Initialize()
	{
		// 팝업 등록.
		m_dicSelectCountryPopupList.Clear();
		// Add throws if a key is already present. The list is cleared first so running this again
		// cannot add the same key twice.
		m_dicSelectCountryPopupList.Add(ePopup.SelectCountry, m_cTsUISelectCountryPopupManager_SelectCountry);
		m_dicSelectCountryPopupList.Add(ePopup.SelectCountry_Confirm, m_cTsUISelectCountryPopupManager_SelectCountryConfirm);

		// 모든 팝업을 닫음.
		ActivatePopup(ePopup.None);
	}
	
	#endregion Initialize.
	
	
	#region Control Popup.
	
	/// <summary>
	/// 모든 팝업을 On / Off.
	/// </summary>
	private void ActivateAll(bool _bActive)
	{
		Dictionary<ePopup, TsUISelectCountryPopupManager_Base>.Enumerator iter = m_dicSelectCountryPopupList.GetEnumerator();
		while(iter.MoveNext())
		{
			TsUtil.Activate(iter.Current.Value.gameObject, _bActive);
		}
	}
	
	/// <summary>
	/// 선택한 팝업 On.
	/// </summary>
	private void ActivatePopup(ePopup _ePopup)
	{
		Dictionary<ePopup, TsUISelectCountryPopupManager_Base>.Enumerator iter = m_dicSelectCountryPopupList.GetEnumerator();
		while(iter.MoveNext())
		{
			if(iter.Current.Key == _ePopup)
			{
				TsUtil.Activate(iter.Current.Value.gameObject, true);
			}
			else
			{
				TsUtil.Activate(iter.Current.Value.gameObject, false);
			}
		}
	}
	
	/// <summary>
	/// 선택한 팝업 On.
	/// </summary>
	public void OpenPopup(ePopup _ePopup, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
	{
		bool bIsOpeoPopupOn	= true;
		
		// 팝업 컨테이너를 체크합니다.
		Debug.Assert( false == (null == m_dicSelectCountryPopupList) );
		
		// 팝업 오픈 여부.
		Debug.Assert( bIsOpeoPopupOn == m_dicSelectCountryPopupList.ContainsKey(_ePopup) );
		
		m_onOK = _onOK;
		m_onCancel = _onCancel;
		m_onExtend_1 = _onExtend_1;
		
		// Only the most recent callbacks are kept. Opening a second popup replaces the first
		// popup's handlers before it has fired.
		m_dicSelectCountryPopupList[_ePopup].SetPopup(OnEventOK, OnEventCancel, OnEventExtend_1);
	}

	/// <summary>
	/// 선택한 팝업 On.
	/// </summary>
	public void OpenPopup(ePopup _ePopup, ref TsSelectCountryItemData _cTsSelectCountryItemData, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
	{
		bool bIsOpeoPopupOn	= true;
		
		// 팝업 컨테이너를 체크합니다.
		Debug.Assert( false == (null == m_dicSelectCountryPopupList) );
		
		// 팝업 오픈 여부.
		Debug.Assert( bIsOpeoPopupOn == m_dicSelectCountryPopupList.ContainsKey(_ePopup) );
		
		m_onOK = _onOK;
		m_onCancel = _onCancel;
		m_onExtend_1 = _onExtend_1;
		
		// The popup gets this manager's relay methods, not the caller's handlers, so any handler
		// may be null and the relays skip it.
		m_dicSelectCountryPopupList[_ePopup].SetPopup(ref _cTsSelectCountryItemData, OnEventOK, OnEventCancel, OnEventExtend_1);
	}
	
	#endregion Control Popup.
	
	
	#region Event.
	
	private void OnEventOK()
	{
		if(null != m_onOK) m_onOK();
	}
	
	private void OnEventCancel()
	{
		if(null != m_onCancel) m_onCancel();
	}
	
	private void OnEventExtend_1()
	{
		if(null != m_onExtend_1) m_onExtend_1();
	}
	
	#endregion Event.
}
