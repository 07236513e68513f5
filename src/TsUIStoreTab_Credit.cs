/*
 * Runs the credit store tab. It splits the server's CREDIT store list by buy type into two
 * recycling list views, one for type 2 items and one for type 3, and shows the user's credit from
 * the user-info table. Enabling the tab sets the description text and schedules InitCreditList:
 * after 0.1 seconds the first time and with zero delay later. That method fills both lists, hooks
 * the list-view callbacks once and updates the credit label. Tapping a row in either list opens
 * the same purchase confirmation, whose confirm sends ReqBuyItem; the reply and error handlers
 * show popups, tell the parent through OnMessageRefresh and hide the waiting indicator.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class TsUIStoreTab_Credit : TsUIOutGameStoreManager_Base
{
    [SerializeField]
    private CUIListView m_listViewMP;
    [SerializeField]
    private CUIListView m_listView;
    [SerializeField]
    private UILabel m_labelDesc1 = null;
    [SerializeField]
    private UILabel m_labelMyCredit = null;
    /// <summary>
    /// Guards the one-time hooking of list-view callbacks and selects the longer first-time delay
    /// in OnEnable.
    /// </summary>
    private bool m_inited;

    protected List<store.itemStoreListRetDataInfo> m_listItemsMP = new List<store.itemStoreListRetDataInfo>();
    protected List<store.itemStoreListRetDataInfo> m_listItemsCP = new List<store.itemStoreListRetDataInfo>();
    /// <summary>
    /// Delay passed to each row's DisableContent and EnableContent: 0.1 while the first build draws
    /// rows and 0 afterwards.
    /// </summary>
    private float m_itemActiveTime = 0.1f;
    private AssetLoader m_assetLoader = new AssetLoader();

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
    public void OnEnable()
    {
        m_labelDesc1.text = TsUtil.GetSystemString(eSystemStringType.Store_5000024);
        // Cancelling before Invoke leaves at most one pending InitCreditList, however often the
        // tab is enabled.
        CancelInvoke("InitCreditList");
        Invoke("InitCreditList", m_inited ? 0 : 0.1f);
    }

    private void InitCreditInfo()
    {
        UserInfoTable UserInfo = SGT.Table.GetTable<UserInfoTable>();
        // Shows "-" when the user-info table is not loaded.
        m_labelMyCredit.text = (UserInfo == null) ? "-" : UserInfo.GetUserCredit().ToString();
    }

    private void InitCreditList()
    {
        Debug.Assert(null != m_listItemsCP);

        List<store.itemStoreListRetDataInfo> tempList = SGT.API.GetItemStoreList(TsApiServerSGT.eStoreListType.CREDIT);

        m_listItemsCP.Clear();
        // Buy type 2 items go to m_listView and type 3 items to m_listViewMP; items of any other
        // buy type appear in neither list.
        m_listItemsCP.AddRange(tempList.FindAll((store.itemStoreListRetDataInfo x) => { return x.Buy_type == 2; }));
        m_listItemsMP.Clear();
        m_listItemsMP.AddRange(tempList.FindAll((store.itemStoreListRetDataInfo x) => { return x.Buy_type == 3; }));

        InitListView();
        InitCreditInfo();
    }

    private void InitListView()
    {
        Debug.Assert(null != m_listView);

        if (!m_inited)
        {
            // The handlers are combined with +=, so only the m_inited check keeps them from being
            // added again on later enables.
            m_listView.OnUpdateItem += OnUpdateItem;
            m_listView.OnGetItemCount += OnGetItemCount;
            m_listView.Init();

            m_listViewMP.OnUpdateItem += OnUpdateItemMP;
            m_listViewMP.OnGetItemCount += OnGetItemMPCount;
            m_listViewMP.Init();
        } 

        m_listView.Refresh();
        m_listView.SetFocus(0);

        m_listViewMP.Refresh();
        m_listViewMP.SetFocus(0);

        m_inited = true;

        m_itemActiveTime = 0f;
    }

    private void OnUpdateItemMP(int index, GameObject go)
    {
        if (null == m_listItemsMP)
            return;
        TsUIItemStore_Credit item = go.GetComponent<TsUIItemStore_Credit>();
        if (item != null)
        {
            item.Index = index;
            item.OnMesssage = OnItemMessageMP;
            item.SetInfo(m_listItemsMP[index]);
            item.DisableContent(m_itemActiveTime);
            item.EnableContent(m_itemActiveTime, 1.0f, 0.3f);
            // A texture load starts each time a row is updated, and its callback writes to the
            // item component captured for that row.
            m_assetLoader.ResoruceLoadAssetName(AssetLoader.AssetBundleType.Store, m_listItemsMP[index].Img_url, (string str, Texture texture) =>
            {
                item.SetTexture(str, texture);
            }, SGT.Global.ResourceLoadType);
        }
    }

    public int OnGetItemMPCount()
    {
        if (null == m_listItemsMP)
            return 0;
        return m_listItemsMP.Count;
    }

    private void OnUpdateItem(int index, GameObject go)
    {
        if (null == m_listItemsCP)
            return;
        TsUIItemStore_Credit item = go.GetComponent<TsUIItemStore_Credit>();
        if (item != null)
        {
            item.Index = index;
            item.OnMesssage = OnItemMessageCP;
            item.SetInfo(m_listItemsCP[index]);
            item.DisableContent(m_itemActiveTime);
            item.EnableContent(m_itemActiveTime, 1.0f, 0.3f);
            m_assetLoader.ResoruceLoadAssetName(AssetLoader.AssetBundleType.Store, m_listItemsCP[index].Img_url, (string str, Texture texture) =>
            {
                item.SetTexture(str, texture);
            }, SGT.Global.ResourceLoadType);
        }
    }

    public int OnGetItemCount()
    {
        if (null == m_listItemsCP)
            return 0;
        return m_listItemsCP.Count;
    }

    private void OnItemMessageMP(int index, string value1, string value2)
    {
        store.itemStoreListRetDataInfo itemInfo = m_listItemsMP[index];
        if (itemInfo == null)
            return;

        // Only confirm sends the request with the item's Idx and turns on the waiting indicator;
        // cancel does nothing.
        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.PurchaseItem, itemInfo
                                , () =>
                                {
                                    SGT.UIMain.ActivateWaiting(true);
                                    SGT.API.ReqBuyItem(itemInfo.Idx, OnRecvBuyItem, OnRecvBuyItemError, false);
                                }
                                , () =>
                                {
                                }
                                , null);
    }

    private void OnItemMessageCP(int index, string value1, string value2)
    {
        store.itemStoreListRetDataInfo itemInfo = m_listItemsCP[index];
        if (itemInfo == null)
            return;

        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.PurchaseItem, itemInfo
                                , () =>
                                {
                                    SGT.UIMain.ActivateWaiting(true);
                                    SGT.API.ReqBuyItem(itemInfo.Idx, OnRecvBuyItem, OnRecvBuyItemError, false);
                                }
                                , () =>
                                {
                                }
                                , null);
    }

    private void OnRecvBuyItem(user.buyItemReturn onRecv)
    {
        // A successful purchase shows the success message and asks the parent to refresh. The
        // credit label here changes only when Refresh is called.
        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok_Store, TsUtil.GetSystemString(eSystemStringType.Store_5000022),
                                                                        () => { }, 
                                                                        () => { }, 
                                                                        null );
        if (OnMessageRefresh != null)
            OnMessageRefresh(string.Empty);

        SGT.UIMain.ActivateWaiting(false);
    }

    private void OnRecvBuyItemError(common.errorRetCode errCode, bool isPopup)
    {
        // 이미 구매 신청한 상태
        if (errCode.Code == 11)
        {
            // For code 11 the server message is shown in the cancel-purchase popup, and its
            // confirm sends "GOSTORE" to the parent instead of an empty refresh message.
            SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.CancelPurchase_Store, errCode.Errmsg,
                                                                            () => {
                                                                                if (OnMessageRefresh != null)
                                                                                    OnMessageRefresh("GOSTORE");
                                                                            }, 
                                                                            () => { },
                                                                            null );
        }
        else
        {
            // Any other error code shows the server's message in a plain store popup; the waiting
            // indicator is hidden in both branches.
            SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok_Store, errCode.Errmsg,
                                                                            () => { }, 
                                                                            () => { }, 
                                                                            null );
        }
        SGT.UIMain.ActivateWaiting(false);
    }

    /// <summary>
    /// Only the credit label is read again; the two item lists keep what the last InitCreditList
    /// loaded.
    /// </summary>
    public override void Refresh()
    {
        InitCreditInfo();
    }
}
