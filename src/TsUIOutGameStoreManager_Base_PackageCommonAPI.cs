/*
 * Runs a two-step package purchase: it first asks the server whether the product is already owned,
 * then, after the user confirms, sends the buy request and logs the purchase to analytics. The
 * entry overload of ReqCheckBuyProduct stores the chosen store entry in m_newStoreListRetDataInfo,
 * and every later response handler reads that field. Subclasses react through BuyPackageSuccess,
 * CallRefresh and GoStore, which do nothing here. The waiting indicator is switched on before each
 * request and switched off again in its response and error handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class TsUIOutGameStoreManager_Base_PackageCommonAPI : TsUIOutGameStoreManager_Base
{
	/// <summary>
	/// Entry from the last entry-overload call, used for the buy request, logging and local
	/// registration. Nothing here clears it, so it remains set after a purchase.
	/// </summary>
	protected main.newStoreListRetDataInfo m_newStoreListRetDataInfo;

	protected virtual void BuyPackageSuccess()
	{
	}

	protected virtual void CallRefresh()
	{
	}

	protected virtual void GoStore()
	{
	}

	
	// 통합 요청
	protected void ReqCheckBuyProduct( main.newStoreListRetDataInfo newStoreListRetDataInfo)
	{
		if (SGT.Global.bPreventDoubleClick)
			return;

		// Stored before the request so the asynchronous callbacks know which entry the answer
		// belongs to.
		m_newStoreListRetDataInfo = newStoreListRetDataInfo;

		ReqCheckBuyProduct(newStoreListRetDataInfo.Product_data.Product_id.ToString());
	}

	protected void ReqCheckBuyProduct(string _strProductID)
	{
		if (SGT.Global.bPreventDoubleClick)
			return;

		// Both overloads return early while this guard is set, so a second tap cannot send a
		// duplicate check.
		SGT.Global.PreventDoubleClick();
		SGT.UIMain.ActivateWaiting(true);
		SGT.API.ReqCheckBuyProduct(_strProductID, OnRecv_CheckBuyProduct, OnError_CheckBuyProduct);
	}

	protected void OnRecv_CheckBuyProduct(user.checkBuyProductReturn data)
	{
		if (m_newStoreListRetDataInfo != null)
		{
			if (data.Data.Is_owner == 0)
			{
				if(m_newStoreListRetDataInfo != null
				&& m_newStoreListRetDataInfo.Product_data != null)
				{
					SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.OkCancel_Store, TsUtil.GetSystemString(eSystemStringType.Store_5000025), () =>
					{
						SGT.UIMain.ActivateWaiting(true);

						SGT.API.ReqBuyPackage(m_newStoreListRetDataInfo.Store_idx, m_newStoreListRetDataInfo.Product_data.Product_id, OnRecvBuyPackage, OnRecvBuyPackageError, false);
					}, () => { });
				}
			}
			else
			{
                // 구매 완료된 음악합니다.
				string strMessage = TsUtil.GetSystemString(eSystemStringType.Store_Already_Purchased_Items);
                // OK and close both call OnPurhased_Local, so the entry is registered locally
                // however the popup is dismissed.
                SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok_Store, strMessage, OnPurhased_Local, OnPurhased_Local);
            }
		}

		// Runs on every path, including when no entry is stored.
		SGT.UIMain.ActivateWaiting(false);
	}

	protected void OnError_CheckBuyProduct(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
	{
		SGT.UIMain.ActivateWaiting(false);
		SGT.UIMain.OnErrorCommon(_errorRetCode, _bUseOpenPopup);
	}

	protected void OnRecvBuyPackage(user.buyPackageReturn response)
	{
		// The subclass success hook runs before the analytics log and before waiting is hidden.
		BuyPackageSuccess();

		LogBuyPackage();

		SGT.UIMain.ActivateWaiting(false);
	}

	protected void OnRecvBuyPackageError(common.errorRetCode errCode, bool isPopup)
	{
		SGT.UIMain.ActivateWaiting(false);

		// Code 11 opens a cancel-purchase popup whose confirm calls GoStore. Every other code
		// shows only the server message with OK.
		if (errCode.Code == 11)
		{
			SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.CancelPurchase_Store, errCode.Errmsg, GoStore, () => { });
		}
		else
		{
			SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok_Store, errCode.Errmsg, (System.Action)null, null);
		}
	}

	protected void LogBuyPackage()
	{
		if (m_newStoreListRetDataInfo == null)
			return;

		// Sends a fixed event name together with the entry's title and price.
		SGT.Analytics.LogEvent("PurchaseMusic", m_newStoreListRetDataInfo.Title, "CP", m_newStoreListRetDataInfo.Price);
	}

    protected void OnPurhased_Local()
    {
        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        // If the user music table is not available, nothing is registered and the list is not
        // refreshed.
        if (cUserMusicTable != null)
        {
            cUserMusicTable.RegMusicForIAP(m_newStoreListRetDataInfo);
            CallRefresh();
        }
    }
}
