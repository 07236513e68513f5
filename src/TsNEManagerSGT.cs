/*
 * Wraps the ZenvaLorController SDK singleton for login state, player info, purchases and logout.
 * Initialization starts the SDK and hooks its logout listener to the same reset that a successful
 * Logout uses. Purchases are requested from the game server through SGT.API first, and only on
 * success are they finished in the SDK. ProcessUnfinishedPurchases retries the newest unpaid entry
 * through PurchaseCash. ResetUserData clears local and policy data and returns to the splash
 * screen.
 */
using System.Collections.Generic;
using System;
using ZenvaLorSDK;
using UnityEngine;

public class TsNEManagerSGT : TsMonoSingleton<TsNEManagerSGT>
{
	public bool IsLogin		{ get { return ZenvaLorController.Instance.IsLogin; } }

	#region 초기화
	public override void OnInitialize()
	{
		ZenvaLorController.Instance.Initialize();

		// A logout started from the SDK side clears data in the same way as a successful Logout
		// call.
		ZenvaLorController.Instance.LogoutListener = (ret) => 
		{
			Debug.Log("### Logout LogoutListener");
			ResetUserData();
		};

	}


	public override void OnFinalize()
	{
		ZenvaLorController.Instance.Exit();
	}	
	#endregion

	public void UpdateNickName(string nickName)
	{
		ZenvaLorController.Instance.GameInfo.RoalName = nickName;
	}

	public void UpdateRegData(string userId)
	{
		// The ID, name and GUID are all set to userId, and the level starts at "0".
		ZenvaLorController.Instance.GameInfo.RoalID = userId;
		ZenvaLorController.Instance.GameInfo.RoalName = userId;
		ZenvaLorController.Instance.GameInfo.Level = 0.ToString();
		ZenvaLorController.Instance.GameInfo.GUID = userId;
		ZenvaLorController.Instance.UpdateRegData();
	}

	public void EnterServer(string roalName)
	{
		// An empty name falls back to the GUID.
		ZenvaLorController.Instance.GameInfo.RoalName = string.IsNullOrEmpty(roalName) ? ZenvaLorController.Instance.GameInfo.GUID : roalName;
		ZenvaLorController.Instance.UpdateEnterServer();
	}

	#region Purchase
	public void PurchaseCash(string orderId, float currencyAmount, Action<bool, string> cb)
	{
		// 서버에 결제요청
		SGT.API.ReqPurchaseCash("payId", "purchaseToken", orderId, "purchaseId", (short)SGT.Global.OS, 0, (data) => 
		{
			// On success the purchase is applied locally, the caller's callback gets true, and the
			// SDK is told, with orderId in both ID slots. On error only the callback runs, with
			// false.
			TsUtil.OnPurchased(data);
            if(cb != null)
                cb(true, orderId);

            // 결제 처리 업데이트
            Debug.Log(string.Format("### Purchase Success {0} / {1}", orderId, currencyAmount));
			ZenvaLorController.Instance.FinishPurchase(orderId, orderId, currencyAmount, null);
			return;        
}, (_errorRetCode, _bUseOpenPopup) => 
		{
            if (cb != null)
                cb(false, orderId);
        }, false);

	}

	/// <summary>
	/// 구매가 끝나지 않은 상품 구매 체크
	/// </summary>
	public void ProcessUnfinishedPurchases()
	{
		SGT.API.ReqGetUnpaidUserCpList((unpaidList) => {
			Debug.Log("ProcessUnfinishedPurchases");

			if (unpaidList != null && unpaidList.Data != null && unpaidList.Data.Count > 0)
			{
				var lists = unpaidList.Data;
				// Only the last unpaid entry is handled per call. It is matched to a store item by
				// comparing Idx as a string with ProductId, and its price is truncated to int
				// before the retry.
				var info = lists[lists.Count - 1];

				Debug.Log("### ReqGetUnpaidUserCpList Info>>>>>>" + info.ToString());

				var itemList = SGT.API.GetItemStoreList(TsApiServerSGT.eStoreListType.CP);
				for (int i = 0; i < itemList.Count; i++)
				{
					Debug.Log("### ReqGetUnpaidUserCpList List>>>>>>" + itemList[i].ToString());
				}

				var item = itemList.Find(x => { return x.Idx.ToString() == info.ProductId; });
				if (item != null)
				{
					PurchaseCash(info.OrderId, (int)item.Price, null);
				}
			}
		}, (val2, tt) => {

		}, false);
	}
	#endregion

	public void Logout ()
	{
		SGT.UIMain.ActivateWaiting(true);
		// Shows the waiting indicator. Success hides it through ResetUserData, and failure hides
		// it directly.
		ZenvaLorController.Instance.Logout(new ZenvaLorController.NEEventHandler((msg, cData) =>
		{
			Debug.Log("### Logout Logout Direct Suc");
			ResetUserData();
		},
		(msg, cData) => 
		{
			Debug.Log("### Logout Logout Direct Failed");
			SGT.UIMain.ActivateWaiting(false);
		},
		string.Empty
		));
	}

	public void ResetUserData()
	{
		SGT.UIMain.ActivateWaiting(false);

		// Clears local data, membership and publisher policy, then forces the splash scene.
		TsUtil.ClearAll();
		SGT.PP.ResetMembershipInfo();		
		SGT.PP.ResetPublisherPolicy();

		// 다시 로그인 화면으로
		SGT.Scene.ForceRunSplash();
	}
	
	void Init_PC()
	{
	}
}
