/*
 * Shows the user's owned avatars in a scrolling list popup and passes select and purchase
 * notifications from the item controllers on to its own static events. Each time the object is
 * enabled, it subscribes to the item controller's static events and schedules a build 0.1 seconds
 * later. The build fills the data list from the avatar table, keeping only avatars present in the
 * user's avatar table, sorts it by index and binds the list view callbacks. When an item reports a
 * select or a purchase, the existing entries are refreshed in place and resorted, the rows are
 * told to redraw, and the event is then raised again to outside listeners.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class TsUIOutGamePopupManager_AvatarList : TsUIOutGamePopupManager_Base
{
    public delegate void OnCompleteBuyAvatarDelegate(int _iAvatarIndex);
    public delegate void OnSelectAvatarDelegate(int _iAvatarIndex);

    /// <summary>
    /// These are static, so a listener subscribed here hears events from every instance of this
    /// popup, and they fire only after that instance has reloaded its list.
    /// </summary>
    static public event OnSelectAvatarDelegate OnSelectAvatarEvent;
    static public event OnCompleteBuyAvatarDelegate OnCompleteBuyAvatarEvent;

    /// <summary>
    /// Assigned in the inspector: InitListView asserts that it is set, and ExcuteCustomSort does
    /// not sort at all while it is null.
    /// </summary>
    public CUIListView m_listViewAvatarList;

    /// <summary>
    /// Backing data for the list view; OnUpdateItem indexes it directly with the row index, so it
    /// must not shrink between OnGetItemCount and the row updates.
    /// </summary>
    protected List<TsAvatarItemData> m_listAvatarItemDataList = new List<TsAvatarItemData>();

    #region [ Base Function ]
    
    /// <summary>
    /// Stores the callbacks that the base class button handlers run once each, then shows the
    /// popup.
    /// </summary>
    public override void SetPopup(System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        this.m_onOK = _onOK;
        this.m_onCancel = _onCancel;
        this.m_onExtend_1 = _onExtend_1;

        ActivateMine(true);
    }

    /// <summary>
    /// Runs on every opening, so subscription, the delayed rebuild and the screen log happen each
    /// time the popup is shown.
    /// </summary>
    void OnEnable()
    {
        AddEvent();

        Initialize();

        SGT.Analytics.LogScreen("OutGame", "UserInfomation", "ChangeAvatar");
    }

    void OnDisable()
    {
        RemoveEvent();
    }

    void AddEvent()
    {
        // Subscription to these static events is paired with RemoveEvent in OnDisable; without
        // that pairing, each reopening would add another handler and OnSelectAvatar would run
        // several times per click.
        TsUIAvatarItemController.OnSelectAvatarEvent += OnSelectAvatar;
        TsUIAvatarItemController.OnCompleteBuyAvatarEvent += OnCompleteBuyAvatar;
    }

    void RemoveEvent()
    {
        TsUIAvatarItemController.OnSelectAvatarEvent -= OnSelectAvatar;
        TsUIAvatarItemController.OnCompleteBuyAvatarEvent -= OnCompleteBuyAvatar;        
    }

    void OnSelectAvatar(int _iAvatarIndex)
    {
        // The list is reloaded first, so the redraw broadcast has already happened by the time
        // outside listeners are notified.
        ReloadAvatarList();

        if (null != (OnSelectAvatarEvent))
        {
            OnSelectAvatarEvent(_iAvatarIndex);
        }
    }

    void OnCompleteBuyAvatar(int _iAvatarIndex)
    {
        ReloadAvatarList();

        if (null != (OnCompleteBuyAvatarEvent))
        {
            OnCompleteBuyAvatarEvent(_iAvatarIndex);
        }        
    }

    void Initialize()
    {
        // Cancelling first leaves at most one pending build when the popup is enabled again within
        // 0.1 seconds.
        CancelInvoke("InitAvatarList");
        // Invoke looks the method up by its name string, so renaming InitAvatarList would silently
        // stop the build.
        Invoke("InitAvatarList", 0.1f);
    }

    void InitAvatarList()
    {
        Debug.Assert(false == (null == (m_listAvatarItemDataList)));

        // The list is cleared first so a rebuild on a later opening does not duplicate entries
        // from the previous one.
        m_listAvatarItemDataList.Clear();
        // If any of the three tables is missing, this returns without adding anything, and the
        // view then reports zero rows.
        SetAvatarList_Local();

        ExcuteCustomSort();

        InitListView();
    }

    void ReloadAvatarList()
    {
        Debug.Assert(false == (null == (m_listAvatarItemDataList)));

        // Only entries already in the list are updated; no rows are added or removed here, so the
        // row count stays what the last InitAvatarList produced.
        ReloadAvatarList_Local();

        ExcuteCustomSort();        
        
        if( null != (m_listViewAvatarList) && null != (m_listViewAvatarList.m_scItemList ) )
        {
            // BroadcastMessage calls OnRefreshAvatarInfo on every component of the scroll object
            // and its children; DontRequireReceiver keeps objects without that method from logging
            // errors.
            m_listViewAvatarList.m_scItemList.gameObject.BroadcastMessage("OnRefreshAvatarInfo", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Replaces the list with 17 default-constructed entries without reading any table.
    /// </summary>
    protected void SetTempAvatarList()
    {
        m_listAvatarItemDataList.Clear();

        m_listAvatarItemDataList.Add(new TsAvatarItemData());
        m_listAvatarItemDataList.Add(new TsAvatarItemData());
        m_listAvatarItemDataList.Add(new TsAvatarItemData());
        m_listAvatarItemDataList.Add(new TsAvatarItemData());
        m_listAvatarItemDataList.Add(new TsAvatarItemData());
        m_listAvatarItemDataList.Add(new TsAvatarItemData());
        m_listAvatarItemDataList.Add(new TsAvatarItemData());
        m_listAvatarItemDataList.Add(new TsAvatarItemData());
        m_listAvatarItemDataList.Add(new TsAvatarItemData());
        m_listAvatarItemDataList.Add(new TsAvatarItemData());
        m_listAvatarItemDataList.Add(new TsAvatarItemData());
        m_listAvatarItemDataList.Add(new TsAvatarItemData());
        m_listAvatarItemDataList.Add(new TsAvatarItemData());
        m_listAvatarItemDataList.Add(new TsAvatarItemData());
        m_listAvatarItemDataList.Add(new TsAvatarItemData());
        m_listAvatarItemDataList.Add(new TsAvatarItemData());
        m_listAvatarItemDataList.Add(new TsAvatarItemData());
    }

    protected void SetAvatarList_Local()
    {
        AvatarListTable avatarListTable = SGT.Table.GetTable<AvatarListTable>();
        if (null == (avatarListTable))
        {
            return;
        }

        UserAvatarTable userAvatarTable = SGT.Table.GetTable<UserAvatarTable>();
        if (null == (userAvatarTable))
        {
            return;
        }

		UserInfoTable userInfoTable = SGT.Table.GetTable<UserInfoTable>();
        if (null == (userInfoTable))
        {
            return;
        }

		// Read once and passed unchanged into every entry built below.
		int iCurAvatarIndex = userInfoTable.GetAvatarIndex();

        bool bExsitAvatar = false;
        // Only avatars whose key is also in the user's avatar table are added, so every added
        // entry is built with bExsitAvatar true; dictionary order does not matter because the
        // caller sorts afterwards.
        foreach (KeyValuePair<int, AvatarListData> pair in avatarListTable.DicAvatarListTable)
        {
            bExsitAvatar = userAvatarTable.ContainsKey(pair.Key);

            if (true == (bExsitAvatar))
            {
                m_listAvatarItemDataList.Add(new TsAvatarItemData(pair.Value, iCurAvatarIndex, bExsitAvatar));
            }
        }
    }

    protected void ReloadAvatarList_Local()
    {
        AvatarListTable avatarListTable = SGT.Table.GetTable<AvatarListTable>();
        if (null == (avatarListTable))
        {
            return;
        }

        UserAvatarTable userAvatarTable = SGT.Table.GetTable<UserAvatarTable>();
        if (null == (userAvatarTable))
        {
            return;
        }

		UserInfoTable userInfoTable = SGT.Table.GetTable<UserInfoTable>();
        if (null == (userInfoTable))
        {
            return;
        }

		int iCurAvatarIndex = userInfoTable.GetAvatarIndex();
        bool bExsitAvatar = false;

        int iAvatarIndex = 0;
        // Entries whose index is no longer in the avatar table keep their old data.
        for(int i = 0; i < m_listAvatarItemDataList.Count; i ++)
        {
            iAvatarIndex = m_listAvatarItemDataList[i].iIndex;
            if (true == (avatarListTable.DicAvatarListTable.ContainsKey(iAvatarIndex)))
            {
                bExsitAvatar = userAvatarTable.ContainsKey(iAvatarIndex);

                m_listAvatarItemDataList[i].ReloadData(avatarListTable.DicAvatarListTable[iAvatarIndex], iCurAvatarIndex, bExsitAvatar);
            }            
        }       
    }

    protected void SetAvatarList_Server()
    {
    }

    #endregion

    #region [ ListView ]

    void ExcuteCustomSort()
    {
        // The default ordering is ascending by avatar index, through
        // TsSortAvatarList.SortByIndex_AscendingOrder.
        ExcuteCustomSort( new System.Comparison<TsAvatarItemData>(TsSortAvatarList.SortByIndex_AscendingOrder) );
    }

    void ExcuteCustomSort( System.Comparison<TsAvatarItemData> _onCustomSort )
    {
        // With no list view assigned, the data list keeps its build order.
        if(null != (m_listViewAvatarList))
        {
            m_listAvatarItemDataList.Sort(_onCustomSort);
        }   
    }

    public void InitListView()
    {
        Debug.Assert(false == (null == m_listViewAvatarList));

        // The callbacks are assigned with plain assignment rather than +=, so each rebuild
        // replaces the previous handlers instead of stacking them.
        m_listViewAvatarList.OnUpdateItem = OnUpdateItem;
        m_listViewAvatarList.OnGetItemCount = OnGetItemCount;
        m_listViewAvatarList.OnUpdateScrollViewDragging = OnUpdateScrollViewDragging;

        m_listViewAvatarList.Init();
        // Puts scroll focus back on the first row after each full build.
        m_listViewAvatarList.SetFocus(0, null);
    }

    public void OnUpdateItem(int index, GameObject go)
    {
        if (null == (m_listAvatarItemDataList))
        {
            return;
        }

        TsUIAvatarItemController item = go.GetComponent<TsUIAvatarItemController>();

        if (null != item)
        {
            // The index is not range-checked here; it relies on the view only asking for rows
            // below the OnGetItemCount result.
            item.SetInfo(m_listAvatarItemDataList[index]);
        }
    }

    public int OnGetItemCount()
    {
        if (null == (m_listAvatarItemDataList))
        {
            return 0;
        }

        return m_listAvatarItemDataList.Count;
    }

    public void OnUpdateScrollViewDragging(int _iIndex)
    {
    }

    #endregion


    #region [ On Event UI ]

    /// <summary>
    /// Hides the object directly, skipping the Close message that ClosePopup sends.
    /// </summary>
    void OnEventClose()
    {
        TsUtil.Activate(this.gameObject, false);
    }

    // NGUI-UI클릭 이벤트 : 닫기 버튼
    public void OnUIEventClose()
    {
        // Closes through the base ClosePopup without running the OK or cancel callbacks.
        ClosePopup();
    }

    #endregion

}
