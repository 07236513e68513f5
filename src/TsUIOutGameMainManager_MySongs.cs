/*
 * Runs the MySongs out-game screen, which shows the player's songs or their favourites in
 * scrolling list views; a third tab, MUCA, only switches button highlights and hides both lists.
 * When the object is enabled it subscribes to item and sort events and, 0.3 s later, runs
 * Initialize. Initialize reads the tab kept in SGT.Global.eCurrentMySongsMenu and builds that tab.
 * A build fills the inherited m_listMusicItemDataList from the music and user tables, appends a
 * GoToStore row, sorts by SGT.Global.MusicSortType, binds the list view and restores focus on the
 * song held in SGT.Global.MusicItemData. Both views share that one list and the same row
 * callbacks, so only the open tab's data is held at any time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The open tab is not kept in a field. Each method reads SGT.Global.eCurrentMySongsMenu, so
/// whatever other code stores there is what Initialize and the refresh paths act on.
/// </summary>
public class TsUIOutGameMainManager_MySongs : TsUIOutGameMainManager_Base
{
    /// <summary>
    /// Tabs of the screen. None (0) and Max (4) have no case in any switch here, so storing either
    /// one leaves the list views, the tab highlights and the analytics untouched.
    /// </summary>
    public enum eMenu
    {
        None = 0,
        MySongs,
        Favorite,
        MUCA,

        Max
    }

    /// <summary>
    /// Static, so each subscriber receives scroll values from any instance. Only
    /// OnValueChangeScrollBar raises it.
    /// </summary>
    public delegate void OnValueChangeScrollBarDelegate(float _fValue);
    public static event OnValueChangeScrollBarDelegate OnValueChangeScrollBarEvent = null;

    public delegate void OnClickNewMusicDelegate();
    public static event OnClickNewMusicDelegate OnClickNewMusicEvent = null;



    eMenu m_eCurrentMenu = eMenu.MySongs;
    /// <summary>
    /// List position of the selected song after the last selection pass. -1 means no entry matched,
    /// and SetFocusSavedPosition then requests no focus.
    /// </summary>
    int m_iSavedIndex = -1;



    /// <summary>
    /// One list view per tab. Both are fed from the same inherited m_listMusicItemDataList through
    /// OnUpdateItem and OnGetItemCount.
    /// </summary>
    public CUIListView m_listViewMusicList_MySongs = null;
    public CUIListView m_listViewMusicList_Favorite = null;

    //<! 화면 On/Off
    public GameObject m_goMusicList_MySongs = null;
    /// <summary>
    /// ActivateMenu shows at most one of these two roots, and the MUCA tab hides both.
    /// </summary>
    public GameObject m_goMusicList_Favorite = null;

    //<! 버튼 On/Off
    public GameObject m_goButton_MySongs_Active = null;
    /// <summary>
    /// InitButton switches on exactly one of these highlights, matching the stored tab.
    /// </summary>
    public GameObject m_goButton_Favorite_Active = null;
    public GameObject m_goButton_MUCA_Active = null;

    /// <summary>
    /// InitToggle only ever sets the stored tab's toggle to true and never sets any toggle to
    /// false.
    /// </summary>
    public UIToggle m_toggleMySongs = null;
    public UIToggle m_toggleFavorite = null;
    public UIToggle m_toggleMUCA = null;

    /// <summary>
    /// Stopped in OnDisable and rewound to time 0 by PlayAnimationMySongs.
    /// </summary>
    public Animation m_animationMySongs = null;

    /// <summary>
    /// In offline mode InitMoreGames disables this collider and sets the button to its Disabled
    /// state.
    /// </summary>
    public BoxCollider m_colMoreGames = null;
    public UIButton m_buttonMoreGames = null;
    /// <summary>
    /// Records whether the MySongs view already has its callbacks and has run Init. Initialize
    /// clears it, so the first MySongs build after each enable runs Init again.
    /// InitListView_Favorite runs Init on every call regardless of its own flag.
    /// </summary>
    bool  m_bInitilized_MySongs = false;
    bool  m_bInitilized_Favorite = false;
    /// <summary>
    /// Set by OnFinished when a focus request completes. SetFocusSavedPosition clears it before
    /// each request, and MoveStoreToSelectMusicCoroutine waits until it turns true.
    /// </summary>
    bool  m_bOnFinished = false;


	// Use this for initialization
	void Start () 
    {
	    
	}

    void OnEnable()
    {
        // Handlers are attached at once, but the list build waits 0.3 s through Invoke, so events
        // arriving in that gap act on whatever the inherited list still holds. CancelInvoke before
        // Invoke keeps at most one Initialize pending.
        AddEvent();

        CancelInvoke("Initialize");
        Invoke("Initialize", 0.3f);
    }

    /// <summary>
    /// Undoes OnEnable. It stops the animation, detaches the handlers from the static events so a
    /// hidden screen gets no callbacks, cancels a pending Initialize and stops any running
    /// MoveStoreToSelectMusicCoroutine.
    /// </summary>
    void OnDisable()
    {
        if(null != m_animationMySongs)
        {
            m_animationMySongs.Stop();
        }

        RemoveEvent();

        CancelInvoke();
        StopAllCoroutines();
    }
	
	// Update is called once per frame
	void Update () 
    {
        if(null == this.gameObject || false == this.gameObject.activeInHierarchy)
        {
            return;
        }
	
        // Unity also reports the Android back button as Escape. Open popups and back-key panels
        // take the key first; only when neither is open does the screen return through
        // OnActiveMain.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (SGT.UIOutGame.IsActiveAnyPopup())
            {
                return;
            }

            if (SGT.UIOutGame.IsActiveAnyPanelWithHWBackKey())
            {
                return;
            }

            OnActiveMain();

            return;
        }
	}

    /// <summary>
    /// Each += here has a matching -= in RemoveEvent. The events are static, so a missing removal
    /// would keep calling this component after it is disabled. The delegate type of
    /// TsUIMusicItemController.OnClickNewMusicEvent decides which OnClickNewMusic overload gets
    /// attached.
    /// </summary>
    void AddEvent()
    {
        TsUIMusicItemController.OnClickPlayMusicEvent += OnClickPlayMusic;
        TsUIMusicSortController.OnChangeMusicSortEvent += OnChangeMusicSortEvent;

        TsUIMusicItemController.OnClickFavoriteEvent += OnClickFavorite;
        TsUIMusicItemController.OnClickNewMusicEvent += OnClickNewMusic;
    }

    void RemoveEvent()
    {
        TsUIMusicItemController.OnClickPlayMusicEvent -= OnClickPlayMusic;
        TsUIMusicSortController.OnChangeMusicSortEvent -= OnChangeMusicSortEvent;

        TsUIMusicItemController.OnClickFavoriteEvent -= OnClickFavorite;
        TsUIMusicItemController.OnClickNewMusicEvent -= OnClickNewMusic;
    }

    /// <summary>
    /// Runs 0.3 s after OnEnable. It clears the saved index, the focus flag and both view-init
    /// flags, so the MySongs view is rebound and reinitialised. It then highlights the stored tab,
    /// builds that tab and sets up the More Games button.
    /// </summary>
    void Initialize()
    {
        m_iSavedIndex = -1;
        m_bOnFinished = false;
        m_bInitilized_MySongs = false;
        m_bInitilized_Favorite = false;

        InitButton();
        InitMenu();
        InitMoreGames();
    }

    /// <summary>
    /// Offline, the More Games collider is disabled so it takes no clicks, and the button is drawn
    /// Disabled. Online, the collider is enabled and the button is set back to Normal. The second
    /// SetState argument, true, applies the state immediately rather than fading to it.
    /// </summary>
    void InitMoreGames()
    {
        Debug.Assert(null != m_colMoreGames);

        m_colMoreGames.enabled = (false == SGT.Global.UseOfflineMode);
        if(false == SGT.Global.UseOfflineMode)
        {
            m_buttonMoreGames.SetState(UIButtonColor.State.Normal, true);
        }
        else
        {
            m_buttonMoreGames.SetState(UIButtonColor.State.Disabled, true);
        }
    }

    /// <summary>
    /// Sets the highlights to match the stored tab, with exactly one on. None and Max leave them as
    /// they were.
    /// </summary>
    void InitButton()
    {
        Debug.Assert(null != m_goButton_MySongs_Active);
        Debug.Assert(null != m_goButton_Favorite_Active);
        Debug.Assert(null != m_goButton_MUCA_Active);

        switch(SGT.Global.eCurrentMySongsMenu)
        {
            case eMenu.MySongs:
                TsUtil.Activate(m_goButton_MySongs_Active, true);
                TsUtil.Activate(m_goButton_Favorite_Active, false);
                TsUtil.Activate(m_goButton_MUCA_Active, false);
                break;

            case eMenu.Favorite:
                TsUtil.Activate(m_goButton_MySongs_Active, false);
                TsUtil.Activate(m_goButton_Favorite_Active, true);
                TsUtil.Activate(m_goButton_MUCA_Active, false);
                break;

            case eMenu.MUCA:
                TsUtil.Activate(m_goButton_MySongs_Active, false);
                TsUtil.Activate(m_goButton_Favorite_Active, false);
                TsUtil.Activate(m_goButton_MUCA_Active, true);
                break;
        }
    }

    /// <summary>
    /// Only the stored tab's toggle is set to true. Toggles for other tabs are not changed here.
    /// </summary>
    void InitToggle()
    {
        Debug.Assert(null != m_toggleMySongs);
        Debug.Assert(null != m_toggleFavorite);
        Debug.Assert(null != m_toggleMUCA);

        switch(SGT.Global.eCurrentMySongsMenu)
        {
            case eMenu.MySongs:
                m_toggleMySongs.value = true;
                break;

            case eMenu.Favorite:
                m_toggleFavorite.value = true;
                break;

            case eMenu.MUCA:
                m_toggleMUCA.value = true;
                break;
        }
    }

    /// <summary>
    /// Shows the stored tab's list root, reports the screen to analytics, and rebuilds the data for
    /// MySongs or Favorite. MUCA rebuilds nothing, so while both lists are hidden the inherited
    /// list keeps the previous tab's entries.
    /// </summary>
    void InitMenu()
    {
        ActivateMenu(SGT.Global.eCurrentMySongsMenu);
        LogScreen(SGT.Global.eCurrentMySongsMenu);

        switch (SGT.Global.eCurrentMySongsMenu)
        {
			case eMenu.MySongs:
				InitMusicList_MySongs();
				break;

			case eMenu.Favorite:
				InitMusicList_Favorite();
				break;

            case eMenu.MUCA:
                break;
        }
    }

    /// <summary>
    /// If the requested tab is already open, the method returns at once, so repeated clicks or
    /// toggle events do not rebuild the list or reset focus. Otherwise the tab is stored first,
    /// because InitButton and InitMenu read the new value from SGT.Global, not from the argument.
    /// </summary>
    void ChangeMenu(eMenu _eMenu)
    {
        if(SGT.Global.eCurrentMySongsMenu == _eMenu)
        {
            return;
        }

        SaveCurrentMenu(_eMenu);
        InitButton();
        InitMenu();
    }

    void ActivateMenu(eMenu _eMenu)
    {
        switch(_eMenu)
        {
			case eMenu.MySongs:
				TsUtil.Activate(m_goMusicList_MySongs, true);
				TsUtil.Activate(m_goMusicList_Favorite, false);
				break;

			case eMenu.Favorite:
				TsUtil.Activate(m_goMusicList_MySongs, false);
				TsUtil.Activate(m_goMusicList_Favorite, true);
				break;

			case eMenu.MUCA:
				TsUtil.Activate(m_goMusicList_MySongs, false);
				TsUtil.Activate(m_goMusicList_Favorite, false);
				break;
        }
    }

    /// <summary>
    /// Keeping the tab in SGT.Global lets it outlive this object being disabled; the next
    /// Initialize restores it.
    /// </summary>
    void SaveCurrentMenu(eMenu _eMenu)
    {
        SGT.Global.eCurrentMySongsMenu = _eMenu;
    }

    /// <summary>
    /// The order of steps matters. The list is cleared and refilled, then sorted before the view
    /// reads it, then the view is bound. CheckSelected runs last because it searches the sorted
    /// positions.
    /// </summary>
    void InitMusicList_MySongs()
    {
        Debug.Assert(false == (null == m_listMusicItemDataList));
        m_listMusicItemDataList.Clear();
        SetMusicList_MySongs();
        ExcuteCustomSort();
        InitListView_Mysongs();
        CheckSelected();
    }

    /// <summary>
    /// Same sequence as the MySongs build. InitListView_Favorite always calls Init, which rebinds
    /// the view to the refilled list.
    /// </summary>
    void InitMusicList_Favorite()
    {
        Debug.Assert(false == (null == m_listMusicItemDataList));
        m_listMusicItemDataList.Clear();
        SetMusicList_Favorite();
        ExcuteCustomSort();
        InitListView_Favorite();
        CheckSelected();
    }

    /// <summary>
    /// Rereads the tables into the list, but the view only gets Refresh, not Init. In the MUCA tab
    /// the list is cleared and nothing is added, not even the GoToStore row.
    /// </summary>
    public override void ForceRefresh()
    {
        Debug.Assert(false == (null == m_listMusicItemDataList));
        m_listMusicItemDataList.Clear();

        switch (SGT.Global.eCurrentMySongsMenu)
        {
            case eMenu.MySongs:
                SetMusicList_MySongs();
                break;

            case eMenu.Favorite:
                SetMusicList_Favorite();
                break;

            case eMenu.MUCA:
                break;
        }

        ExcuteCustomSort();
        RefreshListView();
        CheckSelected();
    }

    /// <summary>
    /// Keeps the current entries and only reorders, redraws and reselects them. It does not reread
    /// the tables, so changes in ownership or favourites need ForceRefresh.
    /// </summary>
    public override void Refresh()
    {
        ExcuteCustomSort();
        RefreshListView();
        CheckSelected();
    }

    /// <summary>
    /// After a sort change the open view is redrawn and scrolled to row 0, not back to the selected
    /// song, and the selection flags are not recomputed. Unlike RefreshListView, this does not
    /// check SGT.Global.eCurrentOutGameMenu.
    /// </summary>
    void Refresh_BySort()
    {
        ExcuteCustomSort();

        switch(SGT.Global.eCurrentMySongsMenu)
        {
            case eMenu.MySongs:
                m_listViewMusicList_MySongs.Refresh();
                m_listViewMusicList_MySongs.SetFocus(0);
                break;

            case eMenu.Favorite:
                m_listViewMusicList_Favorite.Refresh();
                m_listViewMusicList_Favorite.SetFocus(0);
                break;
        }
    }

    void OnChangeMusicSortEvent()
    {
        Refresh_BySort();
    }

    /// <summary>
    /// Updates the favourite flag on the first entry whose music index matches; if none matches,
    /// the list is unchanged. In the MySongs tab only the flag changes and the view is not redrawn.
    /// </summary>
    void OnClickFavorite(int _iMusicIndex, bool _bActive)
    {
        int iRemoveIndex = -1;

        for (int i = 0; i < m_listMusicItemDataList.Count; ++i)
        {
            if (m_listMusicItemDataList[i].m_iMusicIndex == _iMusicIndex)
            {
                m_listMusicItemDataList[i].m_bFavorite = _bActive;
                iRemoveIndex = i;
                break;
            }
        }

        switch (SGT.Global.eCurrentMySongsMenu)
        {
            case eMenu.MySongs:
                break;

            // Unfavouriting in the Favorite tab removes the entry and reinitialises the view at
            // the same position, so focus lands on the entry that moved up. For example, removing
            // row 3 of 5 focuses row 3, which now holds the old row 4. The iRemoveIndex - 1 < 0
            // test is only true for row 0, which stays 0.
            case eMenu.Favorite:
                if (false == _bActive)
                {
                    if (0 <= iRemoveIndex)
                    {
                        m_listMusicItemDataList.RemoveAt(iRemoveIndex);

                        if (null != m_listViewMusicList_Favorite)
                        {
                            if (iRemoveIndex - 1 < 0)
                            {
                                iRemoveIndex = 0;
                            }

                            m_listViewMusicList_Favorite.Init();
                            m_listViewMusicList_Favorite.SetFocus(iRemoveIndex);
                        }
                    }
                }
                break;

            case eMenu.MUCA:
                break;
        }
    }

    /// <summary>
    /// Rebuilds the list from the tables, used when the event carries no index.
    /// </summary>
    void OnClickNewMusic()
    {
        ForceRefresh();
    }

    /// <summary>
    /// Reorders and redraws the existing entries, then reselects SGT.Global.MusicItemData. Rows
    /// receive OnResetBySelectMusic instead of the refresh message.
    /// </summary>
    void OnClickNewMusic(int _iMusicIndex)
    {
        ExcuteCustomSort();
        RefreshListView();
        CheckSelectedByClickNewMusic();
    }

    /// <summary>
    /// Builds the owned-song list from the user table. Each user entry is joined with its
    /// MusicData, its MusicInfoData for SGT.Global.Language, and its review point. An entry missing
    /// MusicData or MusicInfoData is logged and skipped.
    /// </summary>
    protected void SetMusicList_MySongs()
    {
        MusicTable cMusicTable = SGT.Table.GetTable<MusicTable>();
        MusicInfoTable cMusicInfoTable = SGT.Table.GetTable<MusicInfoTable>();

        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        MusicReviewPointTable cMusicReviewPoint = SGT.Table.GetTable<MusicReviewPointTable>();

        // If any of the four tables is missing, the method returns before adding anything,
        // including the GoToStore row, so a list cleared by the caller stays empty.
        if (null == cMusicTable
         || null == cMusicInfoTable
         || null == cUserMusicTable
         || null == cMusicReviewPoint)
        {
            return;
        }

        int iMusicIndex = 0;

        MusicData cMusicData = null;
        MusicInfoData cMusicInfoData = null;
        MusicReviewPoint cMusicReviewPointData = null;

        // Entries come out in the dictionary's enumeration order; ExcuteCustomSort reorders them
        // afterwards.
        foreach (KeyValuePair<int, UserMusicData> iter in cUserMusicTable.DicUserMusicTable)
        {
            iMusicIndex = iter.Value.iUserMusicIndex;

            cMusicData = cMusicTable.GetMusicData(iMusicIndex);
            if (null == cMusicData)
            {
                Debug.LogWarningFormat("[MusicData] is null ({0})", iMusicIndex);
                continue;
            }

            cMusicInfoData = cMusicInfoTable.GetMusicInfoData(SGT.Global.Language, iMusicIndex);
            if (null == cMusicInfoData)
            {
                Debug.LogWarningFormat("[MusicInfoData] is null ({0})", iMusicIndex);
                continue;
            }

            cMusicReviewPointData = cMusicReviewPoint.GetMusicReviewPoint(iMusicIndex);
            // A song whose iPurchaseLinkType is 0 is never listed, whatever its buy type.
            if(0 == cMusicData.iPurchaseLinkType)
            {
                continue;
            }

            // Default songs are always listed. Free, GP, CP, Package and CP_Package need a
            // purchaseType of GP or above, and offline they also need a local music file. A buy
            // type with no case here is left out.
            switch(cMusicData.goodsBuyType)
            {
                case eGoodsBuyType.Default:
                    m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, ref cMusicReviewPointData, iter.Value));
                    break;

                case eGoodsBuyType.Free:
                case eGoodsBuyType.GP:
                case eGoodsBuyType.CP:
                case eGoodsBuyType.Package:
                case eGoodsBuyType.CP_Package:
                    if (ePurchaseType.GP <= iter.Value.purchaseType)
                    {
                        if (false == SGT.Global.UseOfflineMode)
                        {
                            m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, ref cMusicReviewPointData, iter.Value));
                        }
                        else if (true == iter.Value.bHasMusicFile)
                        {
                            m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, ref cMusicReviewPointData, iter.Value));
                        }
                    }
                    break;

                // The AD types only need a purchaseType above None while online. Offline they fall
                // back to the stricter rule of GP or above plus a local file. So a purchaseType
                // above None but below GP is listed online and hidden offline.
                case eGoodsBuyType.AD_GP:
                case eGoodsBuyType.AD_CP:
                case eGoodsBuyType.AD_CP_Package:
                    if (ePurchaseType.None < iter.Value.purchaseType)
                    {
                        if (false == SGT.Global.UseOfflineMode)
                        {
                            m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, ref cMusicReviewPointData, iter.Value));
                        }
                        else
                        {
                            if(ePurchaseType.GP <= iter.Value.purchaseType
                            && true == iter.Value.bHasMusicFile)
                            {
                                m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, ref cMusicReviewPointData, iter.Value));
                            }
                        }
                    }
                    break;
            }
        }

        // The GoToStore row is appended last, but it is sorted along with the songs, so the
        // comparison in use decides its final row.
        AddGoToStoreItem();
    }

    /// <summary>
    /// Same rules as SetMusicList_MySongs, limited to user entries marked favourite. The favourite
    /// test comes first, so other entries skip every table lookup.
    /// </summary>
    protected void SetMusicList_Favorite()
    {
        MusicTable cMusicTable = SGT.Table.GetTable<MusicTable>();
        MusicInfoTable cMusicInfoTable = SGT.Table.GetTable<MusicInfoTable>();

        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        MusicReviewPointTable cMusicReviewPoint = SGT.Table.GetTable<MusicReviewPointTable>();

        if (null == cMusicTable
         || null == cMusicInfoTable
         || null == cUserMusicTable
         || null == cMusicReviewPoint)
        {
            return;
        }

        int iMusicIndex = 0;

        MusicData cMusicData = null;
        MusicInfoData cMusicInfoData = null;
        MusicReviewPoint cMusicReviewPointData = null;

        foreach (KeyValuePair<int, UserMusicData> iter in cUserMusicTable.DicUserMusicTable)
        {
            if(false == iter.Value.bFavorite)
            {
                continue;
            }

            iMusicIndex = iter.Value.iUserMusicIndex;

            cMusicData = cMusicTable.GetMusicData(iMusicIndex);
            if (null == cMusicData)
            {
                Debug.LogWarningFormat("[MusicData] is null ({0})", iMusicIndex);
                continue;
            }

            // Here the link-type test runs before the MusicInfoData lookup, so such songs are
            // skipped without a missing-info warning.
            if(0 == cMusicData.iPurchaseLinkType)
            {
                continue;
            }

            cMusicInfoData = cMusicInfoTable.GetMusicInfoData(SGT.Global.Language, iMusicIndex);
            if (null == cMusicInfoData)
            {
                Debug.LogWarningFormat("[MusicInfoData] is null ({0})", iMusicIndex);
                continue;
            }

            cMusicReviewPointData = cMusicReviewPoint.GetMusicReviewPoint(iMusicIndex);

            switch (cMusicData.goodsBuyType)
            {
                case eGoodsBuyType.Default:
                    m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, ref cMusicReviewPointData, iter.Value));
                    break;

                case eGoodsBuyType.Free:
                case eGoodsBuyType.GP:
                case eGoodsBuyType.CP:
                case eGoodsBuyType.Package:
                case eGoodsBuyType.CP_Package:
                    if (ePurchaseType.GP <= iter.Value.purchaseType)
                    {
                        if (false == SGT.Global.UseOfflineMode)
                        {
                            m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, ref cMusicReviewPointData, iter.Value));
                        }
                        else if (true == iter.Value.bHasMusicFile)
                        {
                            m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, ref cMusicReviewPointData, iter.Value));
                        }
                    }
                    break;

                case eGoodsBuyType.AD_GP:
                case eGoodsBuyType.AD_CP:
                case eGoodsBuyType.AD_CP_Package:
                    if (ePurchaseType.None < iter.Value.purchaseType)
                    {
                        if (false == SGT.Global.UseOfflineMode)
                        {
                            m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, ref cMusicReviewPointData, iter.Value));
                        }
                        else
                        {
                            if (ePurchaseType.GP <= iter.Value.purchaseType
                             && true == iter.Value.bHasMusicFile)
                            {
                                m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, ref cMusicReviewPointData, iter.Value));
                            }
                        }
                    }
                    break;
            }
        }

        AddGoToStoreItem();
    }

    /// <summary>
    /// Builds from the whole music catalogue rather than the user table, so songs without a user
    /// entry are listed too, using the TsMusicItemData constructor that takes no user data.
    /// </summary>
    protected void SetMusicList_MySongs_withUnpurchase()
    {
        MusicTable cMusicTable = SGT.Table.GetTable<MusicTable>();
        MusicInfoTable cMusicInfoTable = SGT.Table.GetTable<MusicInfoTable>();

        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        MusicReviewPointTable cMusicReviewPoint = SGT.Table.GetTable<MusicReviewPointTable>();

        if (null == cMusicTable
         || null == cMusicInfoTable
         || null == cUserMusicTable
         || null == cMusicReviewPoint)
        {
            return;
        }

        int iMusicIndex = 0;

        MusicData cMusicData = null;
        MusicInfoData cMusicInfoData = null;
        UserMusicData cUserMusicData = null;
        MusicReviewPoint cMusicReviewPointData = null;

        foreach (KeyValuePair<int, MusicData> iter in cMusicTable.DicMusicTable)
        {
            cMusicData = iter.Value;
            if (null == cMusicData)
            {
                Debug.LogWarningFormat("[MusicData] is null ({0})", iMusicIndex);
                continue;
            }

            iMusicIndex = cMusicData.iMusicIndex;

            cMusicInfoData = cMusicInfoTable.GetMusicInfoData(SGT.Global.Language, iMusicIndex);
            if (null == cMusicInfoData)
            {
                Debug.LogWarningFormat("[MusicInfoData] is null ({0})", iMusicIndex);
                continue;
            }

            cMusicReviewPointData = cMusicReviewPoint.GetMusicReviewPoint(iMusicIndex);
            if(0 == cMusicData.iPurchaseLinkType)
            {
                continue;
            }

            // Songs that have a user entry skip the purchaseType tests of SetMusicList_MySongs.
            // Online, each listed buy type is shown; offline, a local music file is also required.
            cUserMusicData = cUserMusicTable.GetUserMusicData(iMusicIndex);
            if(null != cUserMusicData)
            {
                switch(cMusicData.goodsBuyType)
                {
                    case eGoodsBuyType.Default:
                        m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, ref cMusicReviewPointData, cUserMusicData));
                        break;

                    case eGoodsBuyType.Free:
                    case eGoodsBuyType.GP:
                    case eGoodsBuyType.CP:
                    case eGoodsBuyType.Package:
                    case eGoodsBuyType.CP_Package:
                        {
                            if (false == SGT.Global.UseOfflineMode)
                            {
                                m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, ref cMusicReviewPointData, cUserMusicData));
                            }
                            else
                            {
                                if (true == cUserMusicData.bHasMusicFile)
                                {
                                    m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, ref cMusicReviewPointData, cUserMusicData));
                                }
                            }
                        }
                        break;

                    case eGoodsBuyType.AD_GP:
                    case eGoodsBuyType.AD_CP:
                    case eGoodsBuyType.AD_CP_Package:
                        {
                            if (false == SGT.Global.UseOfflineMode)
                            {
                                m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, ref cMusicReviewPointData, cUserMusicData));
                            }
                            else
                            {
                                if (true == cUserMusicData.bHasMusicFile)
                                {
                                    m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, ref cMusicReviewPointData, cUserMusicData));
                                }
                            }
                        }
                        break;
                }
            }
            else
            {
                // Songs with no user entry are only listed for Default, Free, GP, CP, AD_GP and
                // AD_CP. Package, CP_Package and AD_CP_Package match no case here and are left
                // out.
                switch(cMusicData.goodsBuyType)
                {
                    case eGoodsBuyType.Default:
                        m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, ref cMusicReviewPointData));
                        break;

                    case eGoodsBuyType.Free:
                    case eGoodsBuyType.GP:
                    case eGoodsBuyType.CP:
                        if (false == SGT.Global.UseOfflineMode)
                        {
                            m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, ref cMusicReviewPointData));
                        }
                        else
                        {
                            if (null != cUserMusicData && true == cUserMusicData.bHasMusicFile)
                            {
                                m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, ref cMusicReviewPointData));
                            }
                        }
                        break;

                    case eGoodsBuyType.AD_GP:
                    case eGoodsBuyType.AD_CP:
                        if (false == SGT.Global.UseOfflineMode)
                        {
                            m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, ref cMusicReviewPointData));
                        }
                        else
                        {
                            if (null != cUserMusicData && true == cUserMusicData.bHasMusicFile)
                            {
                                m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, ref cMusicReviewPointData));
                            }
                        }
                        break;
                }
            }
        }

        AddGoToStoreItem();
    }

    /// <summary>
    /// Catalogue-wide like SetMusicList_MySongs_withUnpurchase. A song with a user entry is listed
    /// only when marked favourite, and then follows the same online and offline file rules.
    /// </summary>
    protected void SetMusicList_Favorite_withUnpurchase()
    {
        MusicTable cMusicTable = SGT.Table.GetTable<MusicTable>();
        MusicInfoTable cMusicInfoTable = SGT.Table.GetTable<MusicInfoTable>();

        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        MusicReviewPointTable cMusicReviewPoint = SGT.Table.GetTable<MusicReviewPointTable>();

        if (null == cMusicTable
         || null == cMusicInfoTable
         || null == cUserMusicTable
         || null == cMusicReviewPoint)
        {
            return;
        }

        int iMusicIndex = 0;

        MusicData cMusicData = null;
        MusicInfoData cMusicInfoData = null;
        UserMusicData cUserMusicData = null;
        MusicReviewPoint cMusicReviewPointData = null;

        foreach (KeyValuePair<int, MusicData> iter in cMusicTable.DicMusicTable)
        {
            cMusicData = iter.Value;
            if (null == cMusicData)
            {
                Debug.LogWarningFormat("[MusicData] is null ({0})", iMusicIndex);
                continue;
            }

            iMusicIndex = cMusicData.iMusicIndex;

            cMusicInfoData = cMusicInfoTable.GetMusicInfoData(SGT.Global.Language, iMusicIndex);
            if (null == cMusicInfoData)
            {
                Debug.LogWarningFormat("[MusicInfoData] is null ({0})", iMusicIndex);
                continue;
            }

            cMusicReviewPointData = cMusicReviewPoint.GetMusicReviewPoint(iMusicIndex);
            if(0 == cMusicData.iPurchaseLinkType)
            {
                continue;
            }

            cUserMusicData = cUserMusicTable.GetUserMusicData(iMusicIndex);
            if(null != cUserMusicData)
            {
                if(false == cUserMusicData.bFavorite)
                {
                    continue;
                }

                switch (cMusicData.goodsBuyType)
                {
                    case eGoodsBuyType.Default:
                        m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, ref cMusicReviewPointData, cUserMusicData));
                        break;

                    case eGoodsBuyType.Free:
                    case eGoodsBuyType.GP:
                    case eGoodsBuyType.CP:
                    case eGoodsBuyType.Package:
                    case eGoodsBuyType.CP_Package:
                        {
                            if (false == SGT.Global.UseOfflineMode)
                            {
                                m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, ref cMusicReviewPointData, cUserMusicData));
                            }
                            else
                            {
                                if (true == cUserMusicData.bHasMusicFile)
                                {
                                    m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, ref cMusicReviewPointData, cUserMusicData));
                                }
                            }
                        }
                        break;

                    case eGoodsBuyType.AD_GP:
                    case eGoodsBuyType.AD_CP:
                    case eGoodsBuyType.AD_CP_Package:
                        {
                            if (false == SGT.Global.UseOfflineMode)
                            {
                                m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, ref cMusicReviewPointData, cUserMusicData));
                            }
                            else
                            {
                                if (true == cUserMusicData.bHasMusicFile)
                                {
                                    m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, ref cMusicReviewPointData, cUserMusicData));
                                }
                            }
                        }
                        break;
                }
            }
            else
            {
                // Songs with no user entry go through the same buy-type cases as in
                // SetMusicList_MySongs_withUnpurchase.
                switch(cMusicData.goodsBuyType)
                {
                    case eGoodsBuyType.Default:
                        m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, ref cMusicReviewPointData));
                        break;

                    case eGoodsBuyType.Free:
                    case eGoodsBuyType.GP:
                    case eGoodsBuyType.CP:
                        {
                            if (false == SGT.Global.UseOfflineMode)
                            {
                                m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, ref cMusicReviewPointData));
                            }
                            else
                            {
                                if (null != cUserMusicData && true == cUserMusicData.bHasMusicFile)
                                {
                                    m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, ref cMusicReviewPointData));
                                }
                            }
                        }
                        break;

                    case eGoodsBuyType.AD_GP:
                    case eGoodsBuyType.AD_CP:
                        {
                            if (false == SGT.Global.UseOfflineMode)
                            {
                                m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, ref cMusicReviewPointData));
                            }
                            else
                            {
                                if (null != cUserMusicData && true == cUserMusicData.bHasMusicFile)
                                {
                                    m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, ref cMusicReviewPointData));
                                }
                            }
                        }
                        break;
                }
            }
        }

        AddGoToStoreItem();
    }

    /// <summary>
    /// Adds one row of type GoToStore that carries no song data. Each Set* builder that runs to its
    /// end calls this exactly once.
    /// </summary>
    void AddGoToStoreItem()
    {
        m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.GoToStore));
    }

    /// <summary>
    /// Picks a comparison from TsSortMusicList according to SGT.Global.MusicSortType. A sort type
    /// with no case here leaves the list in its current order.
    /// </summary>
    void ExcuteCustomSort()
    {
        switch (SGT.Global.MusicSortType)
        {
            case eMusicSortType.Download_AscendingOrder:
                ExcuteCustomSort(TsSortMusicList.SortByBuyTimeIndex_CheckHasMusicFile_AscendingOrder);
                break;

            case eMusicSortType.Download_DescendingOrder:
                ExcuteCustomSort(TsSortMusicList.SortByBuyTimeIndex_CheckHasMusicFile_DescendingOrder);
                break;

            case eMusicSortType.Title_AscendingOrder:
                ExcuteCustomSort(TsSortMusicList.SortByTitle_CheckHasMusicFile_AscendingOrder);
                break;

            case eMusicSortType.Title_DescendingOrder:
                ExcuteCustomSort(TsSortMusicList.SortByTitle_CheckHasMusicFile_DescendingOrder);
                break;

            case eMusicSortType.Difficulty_AscendingOrder:
                ExcuteCustomSort(TsSortMusicList.SortByDifficulty_CheckHasMusicFile_AscendingOrder);
                break;

            case eMusicSortType.Difficulty_DescendingOrder:
                ExcuteCustomSort(TsSortMusicList.SortByDifficulty_CheckHasMusicFile_DescendingOrder);
                break;

            case eMusicSortType.Grade_AscendingOrder:
                ExcuteCustomSort(TsSortMusicList.SortByGrade_CheckHasMusicFile_AscendingOrder);
                break;

            case eMusicSortType.Grade_DescendingOrder:
                ExcuteCustomSort(TsSortMusicList.SortByGrade_CheckHasMusicFile_DescendingOrder);
                break;
        }
    }

    /// <summary>
    /// List.Sort is not stable, so entries that the comparison rates equal may change places
    /// between refreshes.
    /// </summary>
    void ExcuteCustomSort(System.Comparison<TsMusicItemData> _onCustomSort)
    {
        if (null != m_listMusicItemDataList)
        {
            m_listMusicItemDataList.Sort(_onCustomSort);
        }
    }

    /// <summary>
    /// Scrolls the open tab's view back to row 0, but only while the out-game screen is MySongs.
    /// The MUCA tab has no view to move.
    /// </summary>
    void ResetListView()
    {
        TsUtil.Assert(false == (null == m_listMusicItemDataList), "m_listMusicItemDataList is null");

        if (TsUIOutGameBaseManager.eMenu.MySongs == SGT.Global.eCurrentOutGameMenu)
        {
            switch (SGT.Global.eCurrentMySongsMenu)
            {
                case eMenu.MySongs:
                    m_listViewMusicList_MySongs.SetFocus(0);
                    break;

                case eMenu.Favorite:
                    m_listViewMusicList_Favorite.SetFocus(0);
                    break;
            }
        }
    }

    /// <summary>
    /// Redraws the open tab's view from the list without rebinding it. It is skipped unless the
    /// out-game screen is MySongs, so data changed meanwhile is shown at the next refresh or build.
    /// </summary>
    void RefreshListView()
    {
        TsUtil.Assert(false == (null == m_listMusicItemDataList), "m_listMusicItemDataList is null");

        if (TsUIOutGameBaseManager.eMenu.MySongs == SGT.Global.eCurrentOutGameMenu)
        {
            switch (SGT.Global.eCurrentMySongsMenu)
            {
                case eMenu.MySongs:
                    m_listViewMusicList_MySongs.Refresh();
                    break;

                case eMenu.Favorite:
                    m_listViewMusicList_Favorite.Refresh();
                    break;
            }
        }
    }

    /// <summary>
    /// Marks the entry whose music index matches SGT.Global.MusicItemData as selected and clears
    /// the flag on all others. With no global selection it scrolls to the top instead. The loop
    /// does not stop at a match, so with duplicate indices the last one becomes m_iSavedIndex; with
    /// no match it stays -1.
    /// </summary>
    void CheckSelected()
    {
        if (null == SGT.Global.MusicItemData)
        {
            ResetListView();
            return;
        }

        m_iSavedIndex = -1;

        TsMusicItemData cCurrentMusicItemData = SGT.Global.MusicItemData;

        for (int i = 0; i < m_listMusicItemDataList.Count; ++i)
        {
            if (m_listMusicItemDataList[i].m_iMusicIndex != cCurrentMusicItemData.m_iMusicIndex)
            {
                m_listMusicItemDataList[i].m_bSelected = false;
            }
            else
            {
                m_iSavedIndex = i;
                m_listMusicItemDataList[i].m_bSelected = true;
            }
        }

        // Rows receive the list position m_iSavedIndex, which may be -1. The overload taking a
        // music index sends that index instead, so the two overloads give receivers different
        // kinds of value.
        switch (SGT.Global.eCurrentMySongsMenu)
        {
            case eMenu.MySongs:
                if (null != m_listViewMusicList_MySongs
                 && null != m_listViewMusicList_MySongs.m_scItemList)
                {
                    m_listViewMusicList_MySongs.m_scItemList.gameObject.BroadcastMessage("OnRefreshBySelectMusic", m_iSavedIndex, SendMessageOptions.DontRequireReceiver);
                }
                break;

            case eMenu.Favorite:
                if (null != m_listViewMusicList_Favorite
                 && null != m_listViewMusicList_Favorite.m_scItemList)
                {
                    m_listViewMusicList_Favorite.m_scItemList.gameObject.BroadcastMessage("OnRefreshBySelectMusic", m_iSavedIndex, SendMessageOptions.DontRequireReceiver);
                }
                break;

            case eMenu.MUCA:
                break;
        }

        Debug.LogFormat("[CheckSelected::m_iSavedIndex] {0}", m_iSavedIndex);

        // Scrolls to the saved row, or does nothing when it is -1.
        SetFocusSavedPosition();
    }

    /// <summary>
    /// Selects by the given music index and works even with no global selection. With no match
    /// every flag is cleared, but the view is not scrolled back to the top.
    /// </summary>
    void CheckSelected(int _iSelectedMusicIndex)
    {
        m_iSavedIndex = -1;

        for (int i = 0; i < m_listMusicItemDataList.Count; ++i)
        {
            if (m_listMusicItemDataList[i].m_iMusicIndex != _iSelectedMusicIndex)
            {
                m_listMusicItemDataList[i].m_bSelected = false;
            }
            else
            {
                m_iSavedIndex = i;
                m_listMusicItemDataList[i].m_bSelected = true;
            }
        }

        switch (SGT.Global.eCurrentMySongsMenu)
        {
            case eMenu.MySongs:
                if (null != m_listViewMusicList_MySongs
                 && null != m_listViewMusicList_MySongs.m_scItemList)
                {
                    m_listViewMusicList_MySongs.m_scItemList.gameObject.BroadcastMessage("OnRefreshBySelectMusic", _iSelectedMusicIndex, SendMessageOptions.DontRequireReceiver);
                }
                break;

            case eMenu.Favorite:
                if (null != m_listViewMusicList_Favorite
                 && null != m_listViewMusicList_Favorite.m_scItemList)
                {
                    m_listViewMusicList_Favorite.m_scItemList.gameObject.BroadcastMessage("OnRefreshBySelectMusic", _iSelectedMusicIndex, SendMessageOptions.DontRequireReceiver);
                }
                break;

            case eMenu.MUCA:
                break;
        }

        SetFocusSavedPosition();
    }

    /// <summary>
    /// Like CheckSelected, but it does nothing without a global selection and broadcasts
    /// OnResetBySelectMusic with the selected entry's music index. It indexes the list with
    /// m_iSavedIndex, so it relies on the selected song being in the list.
    /// </summary>
    void CheckSelectedByClickNewMusic()
    {
        if (null == SGT.Global.MusicItemData)
        {
            return;
        }

        m_iSavedIndex = -1;

        TsMusicItemData cCurrentMusicItemData = SGT.Global.MusicItemData;

        for (int i = 0; i < m_listMusicItemDataList.Count; ++i)
        {
            if (m_listMusicItemDataList[i].m_iMusicIndex != cCurrentMusicItemData.m_iMusicIndex)
            {
                m_listMusicItemDataList[i].m_bSelected = false;
            }
            else
            {
                m_iSavedIndex = i;
                m_listMusicItemDataList[i].m_bSelected = true;
            }
        }

        switch (SGT.Global.eCurrentMySongsMenu)
        {
            case eMenu.MySongs:
                if (null != m_listViewMusicList_MySongs
                 && null != m_listViewMusicList_MySongs.m_scItemList)
                {
                    m_listViewMusicList_MySongs.m_scItemList.gameObject.BroadcastMessage("OnResetBySelectMusic", m_listMusicItemDataList[m_iSavedIndex].m_iMusicIndex, SendMessageOptions.DontRequireReceiver);
                }
                break;

            case eMenu.Favorite:
                if (null != m_listViewMusicList_Favorite
                 && null != m_listViewMusicList_Favorite.m_scItemList)
                {
                    m_listViewMusicList_Favorite.m_scItemList.gameObject.BroadcastMessage("OnResetBySelectMusic", m_listMusicItemDataList[m_iSavedIndex].m_iMusicIndex, SendMessageOptions.DontRequireReceiver);
                }
                break;

            case eMenu.MUCA:
                break;
        }

        SetFocusSavedPosition();
    }

    /// <summary>
    /// Same as CheckSelectedByClickNewMusic, except rows receive OnRefreshBySelectMusic.
    /// OnClickPlayMusic calls it.
    /// </summary>
    void CheckSelectedByClickPlayMusic()
    {
        if (null == SGT.Global.MusicItemData)
        {
            return;
        }

        m_iSavedIndex = -1;

        TsMusicItemData cCurrentMusicItemData = SGT.Global.MusicItemData;

        for (int i = 0; i < m_listMusicItemDataList.Count; ++i)
        {
            if (m_listMusicItemDataList[i].m_iMusicIndex != cCurrentMusicItemData.m_iMusicIndex)
            {
                m_listMusicItemDataList[i].m_bSelected = false;
            }
            else
            {
                m_iSavedIndex = i;
                m_listMusicItemDataList[i].m_bSelected = true;
            }
        }

        switch (SGT.Global.eCurrentMySongsMenu)
        {
            case eMenu.MySongs:
                if (null != m_listViewMusicList_MySongs
                 && null != m_listViewMusicList_MySongs.m_scItemList)
                {
                    m_listViewMusicList_MySongs.m_scItemList.gameObject.BroadcastMessage("OnRefreshBySelectMusic", m_listMusicItemDataList[m_iSavedIndex].m_iMusicIndex, SendMessageOptions.DontRequireReceiver);
                }
                break;

            case eMenu.Favorite:
                if (null != m_listViewMusicList_Favorite
                 && null != m_listViewMusicList_Favorite.m_scItemList)
                {
                    m_listViewMusicList_Favorite.m_scItemList.gameObject.BroadcastMessage("OnRefreshBySelectMusic", m_listMusicItemDataList[m_iSavedIndex].m_iMusicIndex, SendMessageOptions.DontRequireReceiver);
                }
                break;

            case eMenu.MUCA:
                break;
        }

        SetFocusSavedPosition();
    }

    /// <summary>
    /// Clears m_bOnFinished before asking for focus, so a waiter only sees this request complete.
    /// No request is made, and the flag stays false, when m_iSavedIndex is -1, when another
    /// out-game screen is open, or in the MUCA tab.
    /// </summary>
    void SetFocusSavedPosition()
    {
        m_bOnFinished = false;

        if (0 <= m_iSavedIndex
        && TsUIOutGameBaseManager.eMenu.MySongs == SGT.Global.eCurrentOutGameMenu)
        {
            switch (SGT.Global.eCurrentMySongsMenu)
            {
                case eMenu.MySongs:
                    m_listViewMusicList_MySongs.SetFocus(m_iSavedIndex, OnFinished);
                    break;

                case eMenu.Favorite:
                    m_listViewMusicList_Favorite.SetFocus(m_iSavedIndex, OnFinished);
                    break;
            }
        }
    }

    /// <summary>
    /// Callback passed to SetFocus. It sets the flag that MoveStoreToSelectMusicCoroutine waits on.
    /// </summary>
    void OnFinished()
    {
        Debug.Log("OnFinished.");
        m_bOnFinished = true;
    }

    /// <summary>
    /// The first call after each Initialize binds the callbacks, runs Init and scrolls to row 0.
    /// Later calls only Refresh, so the scroll position stays until CheckSelected moves it.
    /// </summary>
    public void InitListView_Mysongs()
    {
        Debug.Assert(false == (null == m_listViewMusicList_MySongs));
        if (false == m_bInitilized_MySongs)
        {
            m_listViewMusicList_MySongs.OnUpdateItem = OnUpdateItem;
            m_listViewMusicList_MySongs.OnGetItemCount = OnGetItemCount;
            m_listViewMusicList_MySongs.OnUpdateScrollViewDragging = OnUpdateScrollViewDragging;

            m_listViewMusicList_MySongs.Init();
            m_listViewMusicList_MySongs.SetFocus(0);
            m_bInitilized_MySongs = true;
        }
        else
        {
            m_listViewMusicList_MySongs.Refresh();
        }
    }

    /// <summary>
    /// Unlike the MySongs view, this one is rebound, reinitialised and scrolled to row 0 on every
    /// Favorite build.
    /// </summary>
    public void InitListView_Favorite()
    {
        Debug.Assert(false == (null == m_listViewMusicList_Favorite));
        m_listViewMusicList_Favorite.OnUpdateItem = OnUpdateItem;
        m_listViewMusicList_Favorite.OnGetItemCount = OnGetItemCount;
        m_listViewMusicList_Favorite.OnUpdateScrollViewDragging = OnUpdateScrollViewDragging;

        m_listViewMusicList_Favorite.Init();
        m_listViewMusicList_Favorite.SetFocus(0);
    }

    /// <summary>
    /// Row callback shared by both views. It sends SetInfo with the entry at the given list
    /// position to the row object, so index must be below the count OnGetItemCount reports.
    /// </summary>
    public void OnUpdateItem(int index, GameObject go)
    {
        if (null == m_listMusicItemDataList)
        {
            return;
        }

        go.SendMessage("SetInfo", m_listMusicItemDataList[index], SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Row count shared by both views. It includes the GoToStore row, so a list filled by a Set*
    /// builder has at least one row.
    /// </summary>
    public int OnGetItemCount()
    {
        if (null == m_listMusicItemDataList)
        {
            return 0;
        }

        return m_listMusicItemDataList.Count;
    }

    public void OnUpdateScrollViewDragging(int _iIndex)
    {
    }

    /// <summary>
    /// Returns the first row whose m_eCharacter matches. It also returns 0 when nothing matches,
    /// which callers cannot tell apart from a match in row 0.
    /// </summary>
    int GetFirstIndexByCharacter(eCharacter _eCharacter)
    {
        int iFirstIndex = 0;

        for (int i = 0; i < m_listMusicItemDataList.Count; ++i)
        {
            if (_eCharacter == m_listMusicItemDataList[i].m_eCharacter)
            {
                iFirstIndex = i;
                break;
            }
        }

        return iFirstIndex;
    }

    /// <summary>
    /// Stopping a coroutine by string only works for one started by string, which is why both calls
    /// use the name. A second call cancels a first run that is still waiting.
    /// </summary>
    public void MoveStoreToSelectMusic()
    {
        StopCoroutine("MoveStoreToSelectMusicCoroutine");
        StartCoroutine("MoveStoreToSelectMusicCoroutine");
    }

    /// <summary>
    /// Waits 0.3 s, finds the globally selected song, marks it and scrolls to it. It then waits for
    /// the scroll to finish plus one frame, fetches that row's object, and asks its
    /// TsUIMusicItemController to open the song's selection from the store.
    /// </summary>
    IEnumerator MoveStoreToSelectMusicCoroutine()
    {
        if(null == SGT.Global.MusicItemData)
        {
            yield break;
        }

        yield return new WaitForSeconds(0.3f);

        m_iSavedIndex = -1;
        TsMusicItemData cCurrentMusicItemData = SGT.Global.MusicItemData;

        // Only the matching entry is flagged; the other entries keep their m_bSelected values.
        // RefreshListView runs only when a match is found.
        for (int i = 0; i < m_listMusicItemDataList.Count; ++i)
        {
            if (m_listMusicItemDataList[i].m_iMusicIndex == cCurrentMusicItemData.m_iMusicIndex)
            {
                m_iSavedIndex = i;
                m_listMusicItemDataList[i].m_bSelected = true;

                RefreshListView();
                break;
            }
        }

        SetFocusSavedPosition();

        // If no row matched or no focus was requested, m_bOnFinished stays false and this wait
        // lasts until the coroutine is stopped, for example by StopAllCoroutines in OnDisable.
        yield return new WaitWhile(() => false == m_bOnFinished);

        yield return null;

        GameObject goItem = null;
        switch(SGT.Global.eCurrentMySongsMenu)
        {
            case eMenu.MySongs:
                goItem = m_listViewMusicList_MySongs.GetItem(m_iSavedIndex);
                break;

            case eMenu.Favorite:
                goItem = m_listViewMusicList_Favorite.GetItem(m_iSavedIndex);
                break;
            
            case eMenu.MUCA:
                break;
        }

        // In the MUCA tab, or when the view returns no row object or the row has no controller,
        // the coroutine ends without opening anything.
        if(null == goItem)
        {
            yield break;
        }

        TsUIMusicItemController cMusicItemController = goItem.GetComponent<TsUIMusicItemController>();
        if(null == cMusicItemController)
        {
            yield break;
        }

        cMusicItemController.OpenSelectMusicFromStore(SGT.Global.MusicItemData);
    }

    /// <summary>
    /// Sets the default clip's time to 0 before Play, so each call starts the animation from the
    /// beginning.
    /// </summary>
    void PlayAnimationMySongs()
    {
        if(null != m_animationMySongs)
        {
            m_animationMySongs.Stop();
            m_animationMySongs[m_animationMySongs.clip.name].time = 0.0f;
            m_animationMySongs.Play();
        }
    }

    /// <summary>
    /// Reports the open tab to SGT.Analytics under OutGame and MySongs. InitMenu calls it, so each
    /// build logs once, including each tab switch through ChangeMenu.
    /// </summary>
    void LogScreen(eMenu _eMenu)
    {
        switch(_eMenu)
        {
            case eMenu.MySongs:
                SGT.Analytics.LogScreen("OutGame", "MySongs", "MySongs");
                break;

            case eMenu.Favorite:
                SGT.Analytics.LogScreen("OutGame", "MySongs", "Favorite");
                break;

            case eMenu.MUCA:
                SGT.Analytics.LogScreen("OutGame", "MySongs", "MUCA");
                break;
        }
    }

    /// <summary>
    /// Passes the scroll bar value on to the static event. The null test skips the call when there
    /// are no subscribers.
    /// </summary>
    public void OnValueChangeScrollBar(float _fValue)
    {
        if(null != OnValueChangeScrollBarEvent)
        {
            OnValueChangeScrollBarEvent(_fValue);
        }
    }
    
    void OnClickPlayMusic()
    {
        CheckSelectedByClickPlayMusic();
    }

    //--------------------------------------------------------------------
    //! GUI Event
    //--------------------------------------------------------------------
    public void OnUIEventClick_MySongs()
    {
        // Tab button clicks go through ChangeMenu, which ignores a click on the tab already open.
        ChangeMenu(eMenu.MySongs);
    }

    public void OnUIEventClick_Favorite()
    {
        ChangeMenu(eMenu.Favorite);
    }

    public void OnUIEventClick_MUCA()
    {
        ChangeMenu(eMenu.MUCA);
    }

    /// <summary>
    /// A toggle also reports false when it is switched off. That call is ignored, so only the
    /// toggle switched on changes the tab.
    /// </summary>
    public void OnUIEventValueChange_MySongs(bool _bActive)
    {
        if(false == _bActive)
        {
            return;
        }

        ChangeMenu(eMenu.MySongs);
    }

    public void OnUIEventValueChange_Favorite(bool _bActive)
    {
        if (false == _bActive)
        {
            return;
        }

        ChangeMenu(eMenu.Favorite);
    }

    public void OnUIEventValueChange_MUCA(bool _bActive)
    {
        if (false == _bActive)
        {
            return;
        }

        ChangeMenu(eMenu.MUCA);
    }

    /// <summary>
    /// Opens the More Games panel. Offline, InitMoreGames disables the button's collider, so clicks
    /// on it do not reach this handler.
    /// </summary>
    public void OnUIEventClickMoreGames()
    {
        SGT.UIOutGame.OpenMoreGames();
    }
}
