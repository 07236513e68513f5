/*
 * Runs the premium-currency store tab. On enable it loads the CP store list, fills in bonus
 * amounts for item indexes 1 to 6 from the stored diamond bonus reply, and binds the list to a
 * recycling list view that loads each row's image from the Store asset bundle. Tapping a row
 * starts a payment through the SDK controller. On success CorWaitPurchase keeps asking the server
 * to credit the order until it succeeds or the user gives up. Both success and failure end in
 * RefreshItems, which requests the bonus data again and rebuilds the list, and the waiting
 * indicator is switched on and off across these callbacks.
 */
using System.Collections.Generic;

using UnityEngine;
using System.Collections;

/// <summary>
/// Store tab for premium currency bought through the ZenvaLor payment SDK. Bonus amounts for items 1
/// to 6 come from the diamond bonus response.
/// </summary>
public class TsUIStoreTab_CP : TsUIOutGameStoreManager_Base
{
    /// <summary>
    /// Shape of the callback CorWaitPurchase invokes for a credited order; it is only called with
    /// suc true, packageId 0, and empty transaction, token and pay ids.
    /// </summary>
    protected delegate void BuyPackageCallback(int packageId, string transactionId, string developerPayload, string purchaseToken, string payId, int currencyAmount, bool suc);

    protected List<store.itemStoreListRetDataInfo> m_listItems = new List<store.itemStoreListRetDataInfo>();
    [SerializeField]
    private CUIListView m_listView;
    /// <summary>
    /// Rules notice shown only when the GeoIP country is KR.
    /// </summary>
    public GameObject m_goRules_KR;
    private bool m_inited;
    /// <summary>
    /// Used as the delay for each row's DisableContent and EnableContent: 0.1 on the first build
    /// and 0 once the list has been set up.
    /// </summary>
    private float m_itemActiveTime = 0.1f;
    private AssetLoader m_assetLoader = new AssetLoader();

    void OnEnable()
    {
        if (!m_inited)
        {
            // Cancelling the pending call first keeps repeated enables within 0.1 seconds from
            // building the list twice.
            CancelInvoke("InitCPList");
            Invoke("InitCPList", 0.1f);
        }
        else
        {
            InitCPList();
        }
    }

    private void InitCPList()
    {
        SetCP();
        CheckRules_KR();
        InitListView();
    }

    private void InitListView()
    {
        if (!m_inited)
        {
            m_listView.OnUpdateItem = OnUpdateItem;
            m_listView.OnGetItemCount = OnGetItemCount;
            m_listView.Init();
        }
        m_listView.Refresh();
        m_listView.SetFocus(0);
        m_inited = true;
        m_itemActiveTime = 0f;
    }

    private void OnUpdateItem(int index, GameObject go)
    {
        if (null == m_listItems)
            return;
        TsUIItemStore_CP item = go.GetComponent<TsUIItemStore_CP>();
        if (null != item)
        {
            item.Index = index;
            item.OnMesssage = OnMessage;
            item.SetInfo(m_listItems[index]);
            SetTexture(m_listItems[index].Img_url, item);
            item.DisableContent(m_itemActiveTime);
            item.EnableContent(m_itemActiveTime, 1.0f, 0.3f);
        }
    }

    private void SetTexture(string assetName, TsUIItemStore_CP item)
    {
        // An empty name clears the row's texture without touching the loader; a null name is not
        // equal to string.Empty and goes on to the loader.
        if (assetName == string.Empty)
        {
            item.SetTexture(string.Empty, null);
            return;
        }
        // The load completes through the callback, which sets the texture on the item captured
        // here.
        m_assetLoader.ResoruceLoadAssetName(AssetLoader.AssetBundleType.Store, assetName, (string str, Texture texture) =>
        {
            item.SetTexture(str, texture);
        }, SGT.Global.ResourceLoadType);
    }

    public int OnGetItemCount()
    {
        if (null == m_listItems)
            return 0;
        return m_listItems.Count;
    }

    protected void SetCP()
    {
        m_listItems.Clear();
        // The list is rebuilt from the API's CP store list on every call, so the bonuses set below
        // are applied again each time.
        m_listItems.AddRange(SGT.API.GetItemStoreList(TsApiServerSGT.eStoreListType.CP));
        for (int i = 0; i < m_listItems.Count; ++i)
        {
            long idx = m_listItems[i].Idx;
            // Only indexes 1 to 6 get a bonus from the stored diamond bonus reply. For example,
            // Idx 3 gives case 2 and receives Bonus3, while other items keep the bonus the store
            // list gave them.
            if (idx >= 1 && idx <= 6)
            {
                switch (idx - 1)
                {
                    case 0: m_listItems[i].Bonus = SGT.API.GetDiamondBonusReturn.Data.Bonus1; break;
                    case 1: m_listItems[i].Bonus = SGT.API.GetDiamondBonusReturn.Data.Bonus2; break;
                    case 2: m_listItems[i].Bonus = SGT.API.GetDiamondBonusReturn.Data.Bonus3; break;
                    case 3: m_listItems[i].Bonus = SGT.API.GetDiamondBonusReturn.Data.Bonus4; break;
                    case 4: m_listItems[i].Bonus = SGT.API.GetDiamondBonusReturn.Data.Bonus5; break;
                    case 5: m_listItems[i].Bonus = SGT.API.GetDiamondBonusReturn.Data.Bonus6; break;
                }
            }
        }
    }

    private void OnMessage(int index, string value1, string value2)
    {
        // The pay attribute is four fields joined by "||": user seq, user id, ZenvaLor UUID, device
        // UUID.
        string strAttr = string.Format("{0}||{1}||{2}||{3}", SGT.API.UserSeq, SGT.API.UserID, TsUtil.GetUUID(eJoinType.ZenvaLor), TsUtil.GetDeviceUUID());
        string strPaySyncURL = ZenvaLorSDK.Constants.GetPaySyncURL();        

        Debug.Log(">>>>" + m_listItems[index].ToString());

        Debug.Log("URL>>>>" + strPaySyncURL);
        SGT.UIMain.ActivateWaiting(true);
        // The Android or iOS product id is chosen by platform, the price is cast to int so any
        // fraction is dropped, and the quantity is 1.
        TsMonoSingleton<ZenvaLorSDK.ZenvaLorController>.Instance.Pay(m_listItems[index].Idx.ToString(), TsUtil.GetStringByPlatform(m_listItems[index].Aos_pp_product_id, m_listItems[index].Ios_pp_product_id),
            m_listItems[index].Title_en, (int)m_listItems[index].Price , 1, strAttr, ZenvaLorSDK.Constants.GetPaySyncURL(),
            new ZenvaLorSDK.ZenvaLorController.NEEventHandler(
                (msg, cData) =>
                {
                    // The success data is JSON whose "value" object holds the order id and amount;
                    // the parse helpers are given an empty id and 0 as defaults.
                    Hashtable Temp = (Hashtable)Procurios.Public.JSON.JsonDecode(cData);
                    Hashtable Value = (Hashtable)Temp["value"];
                    
                    string orderID = ZenvaLorSDK.Util.SafeParseString(Value, "orderId", string.Empty, false);
                    int Amount = ZenvaLorSDK.Util.SafeParseInt(Value, "amount", 0);
                    Debug.Log("Suc>>>>>>>>>>>> " + msg);
                    Debug.Log("Suc>>>>>>>>>>>> " + cData);
                    Debug.Log("Suc>>>>>>>>>>>> " + orderID + Amount.ToString());

                    // The order id goes in the developerPayload slot and the amount in
                    // currencyAmount, the two values CorWaitPurchase sends to PurchaseCash. The
                    // waiting indicator stays on into the coroutine.
                    StartCoroutine(CorWaitPurchase(m_listItems[index],
                        0,
                        string.Empty,
                        orderID,
                        string.Empty,
                        string.Empty,
                        Amount,
                        BuyCallback));
                },
                (msg, cData) =>
                {
                    Debug.Log("Err>>>>>>>>>>>> " + msg);
                    Debug.Log("Err>>>>>>>>>>>> " + cData);

                    // Auth errors and user cancels end without a message, and any other result
                    // code shows the generic purchase-failed popup. Every failure then hides the
                    // waiting indicator and refreshes the list.
                    switch (ZenvaLorSDK.ZenvaLorController.GetResultCode(msg))
                    {
                        case ZenvaLorSDK.eResaonCode.PAY_FAIL_AUTHERROR:
                        case ZenvaLorSDK.eResaonCode.PAY_FAIL_CANCEL:
                            // No error message.
                            break;
                        default:
                             string strInform = TsUtil.GetSystemString(eSystemStringType.Store_Purchase_Failed);
                             SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok_Store, strInform
                                                                , ()=>{  }, null, null);
                            break;
                    }
                    SGT.UIMain.ActivateWaiting(false);

                    RefreshItems();
                },
                string.Empty));
    }

    private void BuyCallback(int packageId, string transactionId, string developerPayload, string purchaseToken, string payId, int currencyAmount, bool suc)
    {
        // All arguments are ignored; a credited order triggers the same refresh as a failed
        // payment.
        RefreshItems();
    }

    private void RefreshItems()
    {
        // 부모에게 알려서 상단에 크래딧 수량 갱신 하게 한다.
        if (OnMessageRefresh != null)
            OnMessageRefresh(string.Empty);
        // The list is rebuilt only in the success callback, after the bonus data has been
        // requested again. On error only the waiting indicator is hidden and the old rows stay.
        SGT.API.ReqGetDiamondBonus((user.getDiamondBonusReturn reponse) =>
        {
            SetCP();
            m_listView.Refresh();
            SGT.UIMain.ActivateWaiting(false);
        },
        (common.errorRetCode err, bool popup) =>
        {
            SGT.UIMain.ActivateWaiting(false);
        },
        false);

    }

    IEnumerator CorWaitPurchase(store.itemStoreListRetDataInfo item
        , int packageId, string transactionId, string developerPayload, string purchaseToken, string payId, int currencyAmount, BuyPackageCallback callback)
    {

        // nMinWaitMiliseconds caps waitTime, which counts seconds, at 5. nMaxWaitMiliseconds is
        // the number of failed attempts allowed before the retry popup.
        int nMinWaitMiliseconds = 5;
        int nMaxWaitMiliseconds = 5;

        int retryCount = 0;
        int waitTime = 3; //sec
        bool retryCancel = false;

        SGT.UIMain.ActivateWaiting(true);
        Debug.Log("#CorWaitPurchase - Start");
        while (false == retryCancel)
        {
            bool success = false;
            bool wait = true;

            // Each attempt first waits waitTime seconds: 3, then 4, then 5 for every later
            // attempt. Six failed attempts therefore wait 3+4+5+5+5+5 = 27 seconds before the
            // popup.
            yield return new WaitForSeconds(waitTime);

            Debug.Log("#CorWaitPurchase - RequestBuyPackage");
            // The callback only records the result in the locals. On success it also calls
            // callback and sets retryCancel, which ends the loop after this pass.
            TsMonoSingleton<TsNEManagerSGT>.Instance.PurchaseCash(developerPayload, currencyAmount, (suc, order) =>
            {
                if (suc)
                {
                    if (callback != null)
                        callback(0, string.Empty, developerPayload, string.Empty, string.Empty, currencyAmount, true);

                    success = true;
                    retryCancel = true;
                    wait = false;
                }
                else
                {
                    success = false;
                    wait = false;
                }
            });

            // 처리중 일때 다음 처리로 가지 않게 막음.
            yield return new WaitUntil (() => wait == false);
            waitTime = Mathf.Min(nMinWaitMiliseconds, waitTime + 1);
            ++retryCount;
            Debug.Log(string.Format("#CorWaitPurchase - RequestBuyPackage success : {0} / retryCount : {1}", success, retryCount));
            // A successful attempt never reaches the popup, because the count is checked only when
            // the attempt failed.
            if (!success && retryCount > nMaxWaitMiliseconds)
            {
                wait = true;

                SGT.UIMain.ActivateWaiting(false);
                // Retry resets the counter and the 3-second wait and turns the waiting indicator
                // back on. Cancel sets retryCancel so the loop exits. Either button clears wait so
                // the coroutine resumes.
                SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.OkCancel, "NE_PURCHASE_FAIL_RETRY",
                                        () =>
                                        {
                                            retryCount = 0;
                                            waitTime = 3;
                                            retryCancel = false;
                                            wait = false;
                                            SGT.UIMain.ActivateWaiting(true);
                                        },
                                        () =>
                                        {
                                            retryCancel = true;
                                            wait = false;
                                        },
                                        null);
                yield return new WaitUntil(() => wait == false);
            }
        }
        Debug.Log("#CorWaitPurchase - Close");
        SGT.UIMain.ActivateWaiting(false);
    }

    private void CheckRules_KR()
    {
        Debug.Assert(null != m_goRules_KR);
        // Hidden first, so any country other than KR leaves the notice off.
        TsUtil.Activate(m_goRules_KR, false);

        eCountry iCountryIndex = SGT.Global.GeoIPCountry;
        switch (iCountryIndex)
        {
            case eCountry.KR:
                TsUtil.Activate(m_goRules_KR, true);
                break;
            default:
                TsUtil.Activate(m_goRules_KR, false);
                break;
        }
    }

    void Update()
    {
        if (gameObject == null || !gameObject.activeInHierarchy)
            return;

        // Escape leaves for the store home only when neither a popup nor the package detail popup
        // is open.
        if( Input.GetKeyDown(KeyCode.Escape))
        {
            if (SGT.UIOutGame.IsActiveAnyPopup())
                return;
            if( IsActivePackageDetailPopup())
                return;
            OnActiveStoreHome();
        }
    }
}
