/*
 * Builds the avatar store tab. On enable it fills a list of TsAvatarItemData from the avatar-list,
 * user-avatar and user-info tables, sorts it, and feeds it to a recycling list view through two
 * callbacks. Tapping a row stores that entry in m_cTsAvatarItemData and opens a purchase popup
 * whose confirm runs ReqBuyAvatar. The server reply marks the entry owned and redraws the visible
 * rows. The first enable defers setup by 0.1 seconds, later enables rebuild at once, and Escape
 * returns to the store home when no popup is open.
 */
using UnityEngine;

using System.Collections.Generic;

public class TsUIStoreTab_Avatar : TsUIOutGameStoreManager_Base
{
    protected List<TsAvatarItemData> m_listAvatarItemDataList = new List<TsAvatarItemData>();
    [SerializeField]
    private CUIListView m_listViewAvatarList;
    /// <summary>
    /// Passed as the last argument of each row's EnableContent; it is 0.2 until the first list
    /// setup finishes and 0.3 afterwards.
    /// </summary>
    private float m_itemActiveTime = 0.2f;
    private TsAvatarItemData m_cTsAvatarItemData;
    /// <summary>
    /// Set after the first InitListView, so the list-view callbacks are hooked and Init runs only
    /// once.
    /// </summary>
    private bool m_inited;

    void OnEnable()
    {
        if (!m_inited)
        {
            // Cancelling by name before Invoke keeps a quick disable and re-enable within the 0.1
            // seconds from scheduling the build twice.
            CancelInvoke("InitAvatarList");
            Invoke("InitAvatarList", 0.1f);
        }
        else
        {
            InitAvatarList();
        }
    }

    private void InitAvatarList()
    {
        Debug.Assert(null != m_listAvatarItemDataList);
        // Clearing first means a missing table leaves the list empty instead of holding the
        // previous build.
        m_listAvatarItemDataList.Clear();
        SetAvatarList_Local();
        ExcuteCustomSort();
        InitListView();
    }

    private void ExcuteCustomSort()
    {
        ExcuteCustomSort(TsSortAvatarList.SortByIndex_AscendingOrder);
    }

    private void ExcuteCustomSort(System.Comparison<TsAvatarItemData> _onCustomSort)
    {
        // Sorting is skipped when no list view is assigned, so the list keeps table order.
        if (m_listViewAvatarList != null)
        {
            m_listAvatarItemDataList.Sort(_onCustomSort);
        }
    }

    private void InitListView()
    {
        Debug.Assert(null != m_listViewAvatarList);
        if (!m_inited)
        {
            m_listViewAvatarList.OnUpdateItem = OnUpdateItem;
            m_listViewAvatarList.OnGetItemCount = OnGetItemCount;
            m_listViewAvatarList.Init();
        }
        m_listViewAvatarList.Refresh();
        m_listViewAvatarList.SetFocus(0);
        m_inited = true;
        m_itemActiveTime = 0.3f;
    }

    private void OnUpdateItem(int index, GameObject go)
    {
        if (null == m_listAvatarItemDataList)
            return;
        TsUIItemStore_Avatar avatarItem = go.GetComponent<TsUIItemStore_Avatar>();
        if (null != avatarItem)
        {
            avatarItem.Index = index;
            avatarItem.OnMesssage = OnItemMessage;
            avatarItem.SetInfo(m_listAvatarItemDataList[index], false);
            avatarItem.DisableContent(0);
            avatarItem.EnableContent(0, 1.0f, m_itemActiveTime);
        }
    }
    public int OnGetItemCount()
    {
        if (null == m_listAvatarItemDataList)
            return 0;
        return m_listAvatarItemDataList.Count;
    }

    protected void SetAvatarList_Local()
    {
        AvatarListTable AvatarListInfo = SGT.Table.GetTable<AvatarListTable>();
        if (AvatarListInfo == null)
            return;
        UserAvatarTable UserAvatarInfo = SGT.Table.GetTable<UserAvatarTable>();
        if (UserAvatarInfo == null)
            return;
        UserInfoTable UserInfo = SGT.Table.GetTable<UserInfoTable>();
        if (UserInfo == null)
            return;
        // The user's current avatar index is handed to every entry, together with whether the user
        // owns that avatar.
        int iUserUsingAvatarIndex = UserInfo.GetAvatarIndex();

        bool bRetainAvatar = false;
        foreach (KeyValuePair<int, AvatarListData> keyValue in AvatarListInfo.DicAvatarListTable)
        {
            // Ownership means the user-avatar table has the same key as this avatar-list entry.
            bRetainAvatar = UserAvatarInfo.ContainsKey(keyValue.Key);
            m_listAvatarItemDataList.Add(new TsAvatarItemData(keyValue.Value, iUserUsingAvatarIndex, bRetainAvatar));
        }
    }

    private void OnItemMessage(int index, string value1, string value2)
    {
        // Kept in a field because ReqBuyAvatar and the reply handlers run later with no index of
        // their own.
        m_cTsAvatarItemData = m_listAvatarItemDataList[index];
        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.PurchaseAvatar, ref m_cTsAvatarItemData, ReqBuyAvatar, null, null);
    }

    private void ReqBuyAvatar()
    {
        // Without network only the store message popup is shown; no request is sent and the
        // waiting indicator is not started.
        if (TsUtil.GetInternetReachability() == NetworkReachability.NotReachable)
        {
            SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, eSystemStringType.Store_5000019 , null, null, null);
            return;
        }
        if (m_cTsAvatarItemData == null)
            return;
        SGT.UIMain.ActivateWaiting(true);
        SGT.API.ReqBuyAvatar(m_cTsAvatarItemData.iIndex, OnRecv_BuyAvatar, OnError_BuyAvatar, true);
    }

    private void OnRecv_BuyAvatar(user.buyAvatarReturn data)
    {
        SGT.UIMain.ActivateWaiting(false);
        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.GetAvatar, ref m_cTsAvatarItemData, null, null, null);
        if (OnMessageRefresh != null)
            OnMessageRefresh(string.Empty);
        // The parent is told to refresh first, then the selected entry is marked owned so
        // ListUpdate redraws each visible row with that state.
        m_cTsAvatarItemData.bRetainAvatar = true;
        ListUpdate();
    }

    private void OnError_BuyAvatar(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
    {
        SGT.UIMain.ActivateWaiting(false);
        SGT.UIMain.OpenPopup(ref _errorRetCode, null, null);
    }

    private void ListUpdate()
    {
        m_listViewAvatarList.GetAllObject( 
            (go) =>
            {
                TsUIItemStore_Avatar listObject = go.GetComponent<TsUIItemStore_Avatar>();
                if (listObject != null)
                {
                    // Each row finds its entry by the Index set in OnUpdateItem, so the list order
                    // must match what was drawn when this runs.
                    listObject.SetInfo(m_listAvatarItemDataList[listObject.Index],true);
                }
                return;
            });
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
