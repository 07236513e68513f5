using UnityEngine;

/// <summary>
/// 팝업 종류 별 베이스 스크립트.
/// </summary>
public class TsUISelectCountryPopupManager_Base : MonoBehaviour
{
	/// <summary> 팝업 종류 콜백 함수. </summary>
	protected System.Action	m_onOK = null;
	protected System.Action	m_onCancel = null;
	protected System.Action	m_onExtend_1 = null;

	#region Start / Update.
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start() 
	{
		
	}

	#endregion Start / Update.


	#region Legacy Callback Method.

	/// <summary>
	/// Both overloads do nothing in the base class, so a popup that does not override the overload
	/// it is called with never shows.
	/// </summary>
	public virtual void SetPopup(System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
	{

	}

	public virtual void SetPopup(ref TsSelectCountryItemData _cTsSelectCountryItemData, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
	{

	}

	#endregion Legacy Callback Method.

	
	#region Activate Method.

	/// <summary>
	/// 팝업 활성화 / 비활성화.
	/// </summary>
	protected void ActivateMine(bool _bActive)
	{
		TsUtil.Activate(gameObject, _bActive);
	}

	#endregion Activate Method.


	#region Animation Method.

	/// <summary>  
	/// 애니메이션 메서드.
	/// </summary>
	private void TweenOpenPopup()
	{
		TsUtil.Activate(gameObject, true);
	}
	
	/// <summary>  
	/// 닫기 애니메이션 메서드.
	/// </summary>
	private void ClosePopup()
	{
		// Closing is done by sending a "Close" message to this object, so some component on it
		// must handle that message to hide the popup.
		gameObject.SendMessage("Close");
	}

	#endregion Animation Method.


	#region UI Event.
	
	public void OnUIEventOK()
	{
		// The callback runs before the close. In the shown flow it opens the next popup before
		// this one closes.
		if(null != m_onOK) m_onOK();
		ClosePopup();
	}
	
	public void OnUIEventCancel()
	{
		if(null != m_onCancel) m_onCancel();
		ClosePopup();
	}

	public void OnUIEventExtend_1()
	{
		if(null != m_onExtend_1) m_onExtend_1();
		ClosePopup();
	}

	#endregion UI Event.
}
