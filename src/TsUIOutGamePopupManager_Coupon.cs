using UnityEngine;

/// <summary>
/// Coupon entry from the settings screen. The code typed into the input is sent with the user's
/// publisher ID; on success the popup closes through OK, on error the server's message is shown
/// and the popup stays open for another try.
/// </summary>
public class TsUIOutGamePopupManager_Coupon : TsUIOutGamePopupManager_Base
{
	public UIInput		m_inputCoupon;

	//---------------------------------------------------
	private void OnEnable()
	{
		m_inputCoupon.value = string.Empty;
	}

	//---------------------------------------------------
	public override void SetPopup(System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
	{
		ActivateMine(false);

		m_onOK = _onOK;
		m_onCancel = _onCancel;
		m_onExtend_1 = _onExtend_1;
		m_bPreventDuplicationCall = false;

		ActivateMine(true);
	}

	//---------------------------------------------------
	private void ReqUseCoupon(string _strCouponCode)
	{
		// One request at a time; cleared when the answer or the error arrives.
		if (true == m_bPreventDuplicationCall)
			return;

		m_bPreventDuplicationCall = true;
		SGT.UIMain.ActivateWaiting(true);
		SGT.API.ReqUseCoupon(SGT.API.PmangPlusID, _strCouponCode, OnRecv_UseCoupon, OnError_UseCoupon, false);
	}

	private void OnRecv_UseCoupon(user.useCouponReturn _data)
	{
		m_bPreventDuplicationCall = false;
		SGT.UIMain.ActivateWaiting(false);
		OnUIEventOK();
	}

	private void OnError_UseCoupon(common.errorRetCode _errorRetCode, bool _bIsOpenPopup)
	{
		m_bPreventDuplicationCall = false;
		SGT.UIMain.ActivateWaiting(false);
		SGT.UIMain.OpenPopup(ref _errorRetCode);
	}

	#region [ On Event UI ]

	// NGUI-UI클릭 이벤트 : 쿠폰 사용 버튼
	public void OnUIEventUseCoupon()
	{
		// An empty or blank code sends nothing.
		string strCouponCode = m_inputCoupon.value.Trim();
		if (string.IsNullOrEmpty(strCouponCode))
			return;

		ReqUseCoupon(strCouponCode);
	}

	#endregion
}
