/*
 * Shows a multiplayer song list under three tabs (MySongs, Favorite, MUCA) and keeps the chosen
 * tab in SGT.Global.eCurrentMultiPlayMySongsMenu, which every helper reads instead of taking a
 * parameter. OnEnable subscribes to static item and sort events and schedules Initialize, which
 * sets the toggle for the stored tab and redraws; the public toggle handlers switch tabs through
 * ChangeMenu, which rebuilds m_listMusicItemDataList from the game tables, sorts it by
 * SGT.Global.MusicSortType and binds the visible list view. Both list views read rows from that
 * one shared list through the OnGetItemCount and OnUpdateItem callbacks. The row highlight follows
 * SGT.Global.MusicItemData, matched by m_iMusicIndex, and the view scrolls to the matching row
 * kept in m_iSavedIndex.
 */
using UnityEngine;
using System.Collections;

public class TsUIMultiPlayMySongs : TsUIOutGameMainManager_Base 
{
	/// <summary>
	/// Identifies the tabs; None and Max have no case in any switch here, so storing either one
	/// shows no tab and loads no list.
	/// </summary>
	public enum eMenu
	{
		None		= 0,

		MySongs		= 1,
		Favorite	= 2,
		MUCA		= 3,

		Max			= 4,
	}

	public CUIListView		m_listViewMusicList_MySongs;
	public CUIListView		m_listViewMusicList_Favorite;

	public GameObject		m_goMusicList_MySongs;
	public GameObject		m_goMusicList_Favorite;

	public UIToggle			m_toggleMySongs;
	public UIToggle			m_toggleFavorite;
	public UIToggle			m_toggleMUCA;

	public Animation		m_animationMySongs;

	private eMenu 			m_eCurrentMenu	= eMenu.MySongs;
	/// <summary>
	/// Position in m_listMusicItemDataList of the selected song, or -1 when there is none;
	/// SetFocusSavedPosition scrolls only when it is 0 or more.
	/// </summary>
	private int m_iSavedIndex = -1;

	public delegate void OnValueChangeScrollBarDelegate(float _fValue);
	/// <summary>
	/// Static, so listeners can subscribe without a reference to this screen; it is raised only by
	/// OnValueChangeScrollBar.
	/// </summary>
	public static event OnValueChangeScrollBarDelegate		OnValueChangeScrollBarEvent;

	public delegate void OnClickNewMusicDelegate();
	public static event OnClickNewMusicDelegate				OnClickNewMusicEvent;

	#region Variables
	/// <summary>
	/// Receives messages from row controllers through OnMessageItem, which adds the row's music
	/// index and item data to the message and row position.
	/// </summary>
	public System.Action<string, int, TsMusicItemData> 		OnMessageDelegate { get; set; }
	#endregion Variables

	#region Start & Update
	void Start () 
	{	
	}
	#endregion Start & Update

	#region MonoBehaviour Event
	/// <summary>
	/// Events added here are removed in OnDisable, so a disabled screen is not called by the static
	/// events. CancelInvoke before Invoke keeps only one pending Initialize when the screen is
	/// re-enabled within 0.3 s.
	/// </summary>
	private void OnEnable()
	{
		AddEvent();

		CancelInvoke("Initialize");
		Invoke("Initialize", 0.3f);

		if(TsMonoSingleton<TsVideoManagerSGT>.Exists == true)
			TsMonoSingleton<TsVideoManagerSGT>.Instance.PauseMovieAll();
	}

	/// <summary>
	/// CancelInvoke with no argument drops every pending Invoke on this component, including
	/// Initialize, and StopAllCoroutines ends a running MoveStoreToSelectMusicCoroutine.
	/// </summary>
	private void OnDisable()
	{
		if(TsMonoSingleton<TsVideoManagerSGT>.Exists == true)
			TsMonoSingleton<TsVideoManagerSGT>.Instance.ResumeMovieAll();

		if(null != m_animationMySongs)
			m_animationMySongs.Stop();

		RemoveEvent();

		CancelInvoke();
		StopAllCoroutines();
	}
	#endregion MonoBehaviour Event

	#region Event
	/// <summary>
	/// Must stay paired with RemoveEvent: subscribing twice would make each handler run twice per
	/// event.
	/// </summary>
	private void AddEvent()
	{
		TsUIMusicItemController.OnClickPlayMusicEvent 		+= OnClickPlayMusic;
		
		TsUIMusicSortController.OnChangeMusicSortEvent 	+= OnChangeMusicSortEvent;
		TsUIMusicItemController.OnClickFavoriteEvent 		+= OnClickFavorite;
	}

	private void RemoveEvent()
	{
		TsUIMusicItemController.OnClickPlayMusicEvent 		-= OnClickPlayMusic;
		
		TsUIMusicSortController.OnChangeMusicSortEvent 	-= OnChangeMusicSortEvent;
		TsUIMusicItemController.OnClickFavoriteEvent 		-= OnClickFavorite;
	}
	#endregion Event
	#region Initialize
	/// <summary>
	/// Refresh only re-sorts and redraws the list as it stands; it does not reload the list from
	/// the tables.
	/// </summary>
	private void Initialize()
	{
		m_iSavedIndex = -1;

		InitToggle();
		Refresh();
	}

	private void InitToggle()
	{
		Debug.Assert(null != m_toggleMySongs);
		Debug.Assert(null != m_toggleFavorite);
		Debug.Assert(null != m_toggleMUCA);

		switch(SGT.Global.eCurrentMultiPlayMySongsMenu)
		{
		case eMenu.MySongs:	 m_toggleMySongs.value = true;		break;
		case eMenu.Favorite: m_toggleFavorite.value = true; 	break;
		case eMenu.MUCA: 	 m_toggleMUCA.value = true; 		break;
		}
	}

	/// <summary>
	/// Shows the tab's object, logs the screen and then rebuilds its data; for MUCA the shared list
	/// is left unchanged and both lists are hidden.
	/// </summary>
	private void InitMenu()
	{
		ActivateMenu(SGT.Global.eCurrentMultiPlayMySongsMenu);
		LogScreen( SGT.Global.eCurrentMultiPlayMySongsMenu );

		switch(SGT.Global.eCurrentMultiPlayMySongsMenu)
		{
		case eMenu.MySongs:	 InitMusicList_MySongs();		break;
		case eMenu.Favorite: InitMusicList_Favorite(); 		break;
		case eMenu.MUCA: 	
									break;
		}
	}

	/// <summary>
	/// The menu is saved first because InitMenu and every helper below read the global value, not
	/// this parameter.
	/// </summary>
	private void ChangeMenu( eMenu _eMenu )
	{
		SaveCurrentMenu( _eMenu );

		InitMenu();
	}

	/// <summary>
	/// At most one list object is active at a time; MUCA hides both.
	/// </summary>
	private void ActivateMenu( eMenu _eMenu )
	{
		switch( _eMenu )
		{
		case eMenu.MySongs: 
			TsUtil.Activate( m_goMusicList_MySongs, true );		
			TsUtil.Activate( m_goMusicList_Favorite, false );
			break;
		case eMenu.Favorite: 
			TsUtil.Activate( m_goMusicList_MySongs, false );		
			TsUtil.Activate( m_goMusicList_Favorite, true );
			break;
		case eMenu.MUCA: 
			TsUtil.Activate( m_goMusicList_MySongs, false );		
			TsUtil.Activate( m_goMusicList_Favorite, false );
			break;
		}
	}

	private void SaveCurrentMenu( eMenu _eMenu )
	{
		SGT.Global.eCurrentMultiPlayMySongsMenu = _eMenu;
	}

	/// <summary>
	/// Order matters: clear, fill and sort before the view is bound, so the first draw already
	/// shows sorted rows. CheckSelected runs last so the saved index refers to the sorted order; it
	/// may move the focus that InitListView_Mysongs set to 0.
	/// </summary>
	private void InitMusicList_MySongs()
	{
		Debug.Assert(false == (null == m_listMusicItemDataList));
		m_listMusicItemDataList.Clear();
		
		SetMusicList_MySongs();
		ExcuteCustomSort();

		InitListView_Mysongs();

		CheckSelected();
	}

	private void InitMusicList_Favorite()
	{
		Debug.Assert(false == (null == m_listMusicItemDataList));
		m_listMusicItemDataList.Clear();
		
		SetMusicList_Favorite();
		ExcuteCustomSort();

		InitListView_Favorite();

		CheckSelected();
	}
	#endregion Initialize

	#region Refresh
	/// <summary>
	/// Reloads the data for the current tab but keeps the existing view binding, using
	/// RefreshListView rather than Init. On MUCA the list is only cleared and no view is redrawn.
	/// </summary>
	public override void ForceRefresh()
	{
		Debug.Assert(false == (null == m_listMusicItemDataList));
		m_listMusicItemDataList.Clear();
		
		switch(SGT.Global.eCurrentMultiPlayMySongsMenu)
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
	/// Re-sorts and redraws the current data without reloading it, then restores the selection
	/// focus.
	/// </summary>
	public override void Refresh()
	{
		ExcuteCustomSort();

		RefreshListView();

		CheckSelected();
	}
	#endregion Refresh
	#region Callback
	/// <summary>
	/// Unlike Refresh, this scrolls the visible list back to the top after re-sorting instead of
	/// restoring the selected row.
	/// </summary>
	private void Refresh_BySort()
	{
		ExcuteCustomSort();

		switch(SGT.Global.eCurrentMultiPlayMySongsMenu)
		{
		case eMenu.MySongs:
			m_listViewMusicList_MySongs.Refresh();
			m_listViewMusicList_MySongs.SetFocus(0);
			break;
		case eMenu.Favorite:
			m_listViewMusicList_Favorite.Refresh();
			m_listViewMusicList_Favorite.SetFocus(0);
			break;
		case eMenu.MUCA:
			break;
		}
	}

	private void OnChangeMusicSortEvent()
	{
		Refresh_BySort();
	}

	/// <summary>
	/// Updates the first row with the matching music index. On the Favorite tab an unfavorited row
	/// is removed; for example, rows [A,B,C] with B unfavorited give iRemoveIndex 1, so the rows
	/// become [A,C] before the redraw. On MySongs only the flag changes and nothing is redrawn.
	/// </summary>
	private void OnClickFavorite( int _iMusicIndex, bool _bActive )
	{
		int iRemoveIndex = -1;
		for(int i=0; i<m_listMusicItemDataList.Count; i++)
		{
			if(m_listMusicItemDataList[i].m_iMusicIndex == _iMusicIndex)
			{
				m_listMusicItemDataList[i].m_bFavorite = _bActive;
				iRemoveIndex = i;
				break;
			}
		}

		switch(SGT.Global.eCurrentMultiPlayMySongsMenu)
		{
		case eMenu.MySongs: 
			break;
		case eMenu.Favorite: 
			if(false == _bActive && 0 <= iRemoveIndex)
				m_listMusicItemDataList.RemoveAt(iRemoveIndex);
			RefreshListView();
			break;
		case eMenu.MUCA: 
			break;
		}
	}
	#endregion Callback

	/// <summary>
	/// Walks every music in MusicTable and skips entries whose iPurchaseLinkType is 0. Songs that
	/// TsUtil.IsMultiMySong reports are marked as the user's and selectable. Any other song is
	/// selectable only when it needs a nonzero credit the user can pay: require 3 with credit 5
	/// gives true, require 3 with credit 2 gives false, and require 0 gives false. Without a
	/// UserInfoTable the credit stays 0, so those other songs are never selectable.
	/// </summary>
	protected void SetMusicList_MySongs()
	{	
		MusicTable cMusicTable = SGT.Table.GetTable<MusicTable>();
		MusicInfoTable cMusicInfoTable = SGT.Table.GetTable<MusicInfoTable>();
		UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
		MusicReviewPointTable cMusicReviewPointTable = SGT.Table.GetTable<MusicReviewPointTable>();
		if(null == cMusicTable || null == cMusicInfoTable || null == cUserMusicTable || null == cMusicReviewPointTable)
			return;
		
		int iMusicIndex = 0;

		int iUserCredit = 0;
		MusicData cMusicData = null;
		MusicInfoData cMusicInfoData = null;
		UserMusicData cUserMusicData = null;
		TsMusicItemData cTsMusicItemData = null;
		MusicReviewPoint cMusicReviewPoint = null; 

		UserInfoTable cUserInfoTable = SGT.Table.GetTable<UserInfoTable>();
		if(null != cUserInfoTable)
			iUserCredit = cUserInfoTable.GetUserCredit();

		// The keys are cast to int, so the table's keys must be the music indices.
		IDictionaryEnumerator enumerator = (IDictionaryEnumerator)cMusicTable.DicMusicTable.GetEnumerator();
		while(enumerator.MoveNext())
		{
			iMusicIndex	= (int)enumerator.Key;
			cMusicData 	= cMusicTable.GetMusicData(iMusicIndex);
			cMusicInfoData = cMusicInfoTable.GetMusicInfoData(SGT.Global.Language, iMusicIndex);
			cMusicReviewPoint = cMusicReviewPointTable.GetMusicReviewPoint(iMusicIndex);

			if(cMusicData.iPurchaseLinkType == 0)
				continue;

			if( TsUtil.IsMultiMySong(iMusicIndex, out cUserMusicData) )
			{
				cTsMusicItemData = new TsMusicItemData( ref cMusicData, ref cMusicInfoData, ref cMusicReviewPoint, cUserMusicData );
				cTsMusicItemData.m_requireCredit = cMusicTable.GetUseCreditCount( iMusicIndex );
				cTsMusicItemData.m_activeSelect = true;
				cTsMusicItemData.m_bIsMySong = true;
				m_listMusicItemDataList.Add( cTsMusicItemData );
			}
			else
			{
				cTsMusicItemData = new TsMusicItemData( ref cMusicData, ref cMusicInfoData, ref cMusicReviewPoint );
				cTsMusicItemData.m_requireCredit = cMusicTable.GetUseCreditCount( iMusicIndex );
				cTsMusicItemData.m_activeSelect = (0 == cTsMusicItemData.m_requireCredit) ? false : (cTsMusicItemData.m_requireCredit <= iUserCredit);
				m_listMusicItemDataList.Add( cTsMusicItemData );
			}
		}
	}

	/// <summary>
	/// Walks the user's music entries that are marked bFavorite. An entry is skipped when its
	/// MusicData or MusicInfoData is missing (a warning is logged) or when its iPurchaseLinkType is
	/// 0.
	/// </summary>
	protected void SetMusicList_Favorite()
	{	
		MusicTable 		cMusicTable 		= SGT.Table.GetTable<MusicTable>();
		MusicInfoTable 	cMusicInfoTable 	= SGT.Table.GetTable<MusicInfoTable>();
		UserMusicTable  cUserMusicTable 	= SGT.Table.GetTable<UserMusicTable>();
		MusicReviewPointTable cMusicReviewPointTable = SGT.Table.GetTable<MusicReviewPointTable>();
		if(null == cMusicTable || null == cMusicInfoTable || null == cUserMusicTable || null == cMusicReviewPointTable)
			return;

		int iMusicIndex = 0;

		MusicData 			cMusicData 		= null;
		MusicInfoData 		cMusicInfoData 	= null;

		MusicReviewPoint cMusicReviewPoint = null;

		foreach(System.Collections.Generic.KeyValuePair<int, UserMusicData> kvp in cUserMusicTable.DicUserMusicTable)
		{
			if(false == kvp.Value.bFavorite)
				continue;

			iMusicIndex = kvp.Value.iUserMusicIndex;

			cMusicData 		= cMusicTable.GetMusicData(iMusicIndex);
			if(cMusicData == null)
			{
				Debug.LogWarningFormat("[MusicData] is null ({0})", iMusicIndex );
				continue;
			}

			cMusicReviewPoint = cMusicReviewPointTable.GetMusicReviewPoint(iMusicIndex);

			if(cMusicData.iPurchaseLinkType == 0)
				continue;

			cMusicInfoData 	= cMusicInfoTable.GetMusicInfoData(SGT.Global.Language, iMusicIndex);
			if(cMusicInfoData == null)
			{
				Debug.LogWarningFormat("[MusicInfoData] is null ({0})", iMusicIndex );
				continue;
			}

			// Default is always added. Free, GP, CP and the package types need purchaseType of at
			// least 1 and the music files on disk; the AD types need purchaseType of 0 or more and
			// the files. For example, purchaseType 0 with files present adds an AD_GP song but not
			// a GP one. Buy types with no case here are never added.
			switch( cMusicData.goodsBuyType )
			{
			case eGoodsBuyType.Default:
				Debug.LogWarningFormat("[m_listMusicItemDataList] Add MusicIndex {0}", iMusicIndex );
				m_listMusicItemDataList.Add( new TsMusicItemData( ref cMusicData, ref cMusicInfoData, ref cMusicReviewPoint, kvp.Value ) );
				break;
			case eGoodsBuyType.Free:
			case eGoodsBuyType.GP:
			case eGoodsBuyType.CP:
			case eGoodsBuyType.Package:
			case eGoodsBuyType.CP_Package:
				if( 1 <= (int)kvp.Value.purchaseType &&
					SGT.File.ExistsMusicAllType(ref cMusicData) )
				{
					Debug.LogWarningFormat("[m_listMusicItemDataList] Add MusicIndex {0}", iMusicIndex );
					m_listMusicItemDataList.Add( new TsMusicItemData( ref cMusicData, ref cMusicInfoData, ref cMusicReviewPoint, kvp.Value ) );
				}
				break;
			case eGoodsBuyType.AD_GP:
			case eGoodsBuyType.AD_CP:
			case eGoodsBuyType.AD_CP_Package:
				if( -1 < (int)kvp.Value.purchaseType &&
					SGT.File.ExistsMusicAllType(ref cMusicData) )
				{	
					Debug.LogWarningFormat("[m_listMusicItemDataList] Add MusicIndex {0}", iMusicIndex );
					m_listMusicItemDataList.Add( new TsMusicItemData( ref cMusicData, ref cMusicInfoData, ref cMusicReviewPoint, kvp.Value ) );
				}
				break;
			}
		}
	}

	private void AddGoToStoreItem()
	{
		m_listMusicItemDataList.Add( new TsMusicItemData(TsMusicItemData.eType.GoToStore) );
	}

	#region SortFunc
	/// <summary>
	/// Picks the comparison for the global sort type; any other value leaves the list in its
	/// current order. List.Sort is not stable, so rows that compare equal may swap places between
	/// sorts.
	/// </summary>
	private void ExcuteCustomSort()
	{
		switch(SGT.Global.MusicSortType)
		{
		case eMusicSortType.Download_AscendingOrder: 	
			ExcuteCustomSort( TsSortMultiMusicList.SortByBuyTimeIndex_AscendingOrder );
			break;

		case eMusicSortType.Download_DescendingOrder: 
			ExcuteCustomSort( TsSortMultiMusicList.SortByBuyTimeIndex_DescendingOrder );
			break;

		case eMusicSortType.Title_AscendingOrder: 
			ExcuteCustomSort( TsSortMultiMusicList.SortByTitle_AscendingOrder );
			break;

		case eMusicSortType.Title_DescendingOrder: 
			ExcuteCustomSort( TsSortMultiMusicList.SortByTitle_DescendingOrder );
			break;

		case eMusicSortType.Difficulty_AscendingOrder: 
			ExcuteCustomSort( TsSortMultiMusicList.SortByDifficulty_AscendingOrder );
			break;

		case eMusicSortType.Difficulty_DescendingOrder: 
			ExcuteCustomSort( TsSortMultiMusicList.SortByDifficulty_DescendingOrder );
			break;

		case eMusicSortType.Grade_AscendingOrder: 
			ExcuteCustomSort( TsSortMultiMusicList.SortByGrade_AscendingOrder );
			break;

		case eMusicSortType.Grade_DescendingOrder: 
			ExcuteCustomSort( TsSortMultiMusicList.SortByGrade_DescendingOrder );
			break;
		}
	}

	private void ExcuteCustomSort(System.Comparison<TsMusicItemData> _onCustomSort)
	{
		if(null != m_listMusicItemDataList)
		{
			m_listMusicItemDataList.Sort(_onCustomSort);
		}
	}
	#endregion SortFunc

	/// <summary>
	/// Scrolls the visible list back to the top; CheckSelected calls it when no song is selected.
	/// </summary>
	private void ResetListView()
	{
		TsUtil.Assert(false == (null == m_listMusicItemDataList), "m_listMusicItemDataList is null");

		switch(SGT.Global.eCurrentMultiPlayMySongsMenu)
		{
		case eMenu.MySongs:
			m_listViewMusicList_MySongs.SetFocus(0);
			break;
		case eMenu.Favorite:
			m_listViewMusicList_Favorite.SetFocus(0);
			break;
		case eMenu.MUCA:
			break;
		}
	}

	private void RefreshListView()
	{
		TsUtil.Assert(false == (null == m_listMusicItemDataList), "m_listMusicItemDataList is null");

		switch(SGT.Global.eCurrentMultiPlayMySongsMenu)
		{
		case eMenu.MySongs:
			m_listViewMusicList_MySongs.Refresh();
			break;
		case eMenu.Favorite:
			m_listViewMusicList_Favorite.Refresh();
			break;
		case eMenu.MUCA:
			break;
		}
	}

	/// <summary>
	/// Flags the row whose music index matches SGT.Global.MusicItemData and clears the flag on
	/// every other row. When the global is null, the view only scrolls to the top and the old flags
	/// stay. If no row matches, m_iSavedIndex stays -1 and the focus is left alone; if several rows
	/// match, all are flagged and the last one is saved.
	/// </summary>
	private void CheckSelected()
	{
		if(null == SGT.Global.MusicItemData)
		{
			ResetListView();
			return;
		}

		m_iSavedIndex = -1;
		TsMusicItemData cCurrentMusicItemData = SGT.Global.MusicItemData;
		for(int i=0; i<m_listMusicItemDataList.Count; i++)
		{
			if(m_listMusicItemDataList[i].m_iMusicIndex != cCurrentMusicItemData.m_iMusicIndex)
				m_listMusicItemDataList[i].m_bSelected = false;
			else
			{
				m_iSavedIndex = i;
				m_listMusicItemDataList[i].m_bSelected = true;
			}
		}

		Debug.LogFormat("[CheckSelected::m_iSavedIndex] {0}", m_iSavedIndex );
		SetFocusSavedPosition();
	}

	private void CheckSelected(int _iSelectedMusicIndex)
	{
		m_iSavedIndex = -1;
		for(int i=0; i<m_listMusicItemDataList.Count; i++)
		{
			if(m_listMusicItemDataList[i].m_iMusicIndex != _iSelectedMusicIndex)
				m_listMusicItemDataList[i].m_bSelected = false;
			else
			{
				m_iSavedIndex = i;
				m_listMusicItemDataList[i].m_bSelected = true;
			}
		}

		SetFocusSavedPosition();
	}

	/// <summary>
	/// Uses the same matching as CheckSelected, then broadcasts OnRefreshBySelectMusic to the item
	/// objects under the visible list so the rows already drawn update their highlight.
	/// DontRequireReceiver lets objects without that method pass silently. When there is no current
	/// song, nothing changes.
	/// </summary>
	private void CheckSelectedByClickPlayMusic()
	{
		if(null == SGT.Global.MusicItemData)
			return;
		
		m_iSavedIndex = -1;
		TsMusicItemData cCurrentMusicItemData = SGT.Global.MusicItemData;
		for(int i=0; i<m_listMusicItemDataList.Count; i++)
		{
			if(m_listMusicItemDataList[i].m_iMusicIndex != cCurrentMusicItemData.m_iMusicIndex)
				m_listMusicItemDataList[i].m_bSelected = false;
			else
			{
				m_iSavedIndex = i;
				m_listMusicItemDataList[i].m_bSelected = true;
			}
		}

		switch(SGT.Global.eCurrentMultiPlayMySongsMenu)
		{
		case eMenu.MySongs: 
			if(null != m_listViewMusicList_MySongs && null != m_listViewMusicList_MySongs.m_scItemList)
				m_listViewMusicList_MySongs.m_scItemList.gameObject.BroadcastMessage("OnRefreshBySelectMusic", SendMessageOptions.DontRequireReceiver);
			break;
		case eMenu.Favorite: 
			if(null != m_listViewMusicList_Favorite && null != m_listViewMusicList_Favorite.m_scItemList)
				m_listViewMusicList_Favorite.m_scItemList.gameObject.BroadcastMessage("OnRefreshBySelectMusic", SendMessageOptions.DontRequireReceiver);
			break;
		case eMenu.MUCA:
			break;
		}

		SetFocusSavedPosition();
	}

	/// <summary>
	/// Redraws before scrolling so the focused row shows the new flags; a saved index of -1, or the
	/// MUCA tab, does nothing.
	/// </summary>
	private void SetFocusSavedPosition()
	{
		if(0 <= m_iSavedIndex)
		{
			switch(SGT.Global.eCurrentMultiPlayMySongsMenu)
			{
			case eMenu.MySongs:
				RefreshListView();
				m_listViewMusicList_MySongs.SetFocus(m_iSavedIndex, OnFinished);
				break;
			case eMenu.Favorite:
				RefreshListView();
				m_listViewMusicList_Favorite.SetFocus(m_iSavedIndex, OnFinished);
				break;
			case eMenu.MUCA:
				break;
			}
		}
	}
		
	private void OnFinished()
	{
		Debug.Log("m_listViewMusicList.SetFocus OnFinished.");
	}

	#region ListVewController
	/// <summary>
	/// The callbacks are assigned before Init so the view can ask for the count and fill rows. Both
	/// views share these callbacks, and so the single data list, because only one tab shows at a
	/// time.
	/// </summary>
	public void InitListView_Mysongs()
	{
		m_listViewMusicList_MySongs.OnUpdateItem = OnUpdateItem;
		m_listViewMusicList_MySongs.OnGetItemCount = OnGetItemCount;
		m_listViewMusicList_MySongs.OnUpdateScrollViewDragging = OnUpdateScrollViewDragging;

		m_listViewMusicList_MySongs.Init();
		m_listViewMusicList_MySongs.SetFocus(0);
	}

	public void InitListView_Favorite()
	{
		m_listViewMusicList_Favorite.OnUpdateItem = OnUpdateItem;
		m_listViewMusicList_Favorite.OnGetItemCount = OnGetItemCount;
		m_listViewMusicList_Favorite.OnUpdateScrollViewDragging = OnUpdateScrollViewDragging;

		m_listViewMusicList_Favorite.Init();
		m_listViewMusicList_Favorite.SetFocus(0);
	}

	/// <summary>
	/// The index comes from the view and is expected to be below OnGetItemCount. The stored Index
	/// lets OnMessageItem find this row again later.
	/// </summary>
	public void OnUpdateItem(int index, GameObject go)
	{
		if(null == m_listMusicItemDataList)
			return;

		go.SendMessage("SetInfo", m_listMusicItemDataList[index], SendMessageOptions.DontRequireReceiver);

		TsUIMPMusicItemController tsUIMusicItemController = go.GetComponent<TsUIMPMusicItemController>();
		if(tsUIMusicItemController != null)
		{
			tsUIMusicItemController.Index = index;
			tsUIMusicItemController.OnMessageDelegate = OnMessageItem;
		}
	}

	/// <summary>
	/// Reads the row at the given position in the list as it is now, so after a rebuild the same
	/// position may refer to a different song.
	/// </summary>
	private void OnMessageItem(string message, int index)
	{
		if(OnMessageDelegate != null)
			OnMessageDelegate(message, m_listMusicItemDataList[index].m_iMusicIndex, m_listMusicItemDataList[index]);
	}

	/// <summary>
	/// Returning 0 for a null list makes the view show no rows.
	/// </summary>
	public int OnGetItemCount()
	{
		if(null == m_listMusicItemDataList)
			return 0;

		return m_listMusicItemDataList.Count;
	}

	public void OnUpdateScrollViewDragging(int _iIndex)
	{		
	}

	private int GetFirstIndexByCharacter(eCharacter _eCharacter)
	{
		int iReturnValue = 0;
		for(int i=0; i<m_listMusicItemDataList.Count; i++)
		{
			if(_eCharacter == m_listMusicItemDataList[i].m_eCharacter)
			{
				iReturnValue = i;
				break;
			}
		}

		return iReturnValue;
	}
	#endregion ListVewController

	#region Action
	/// <summary>
	/// Stopping by name before starting keeps one run at a time; stopping by string only affects
	/// coroutines started by string, which is how this one starts.
	/// </summary>
	public void MoveStoreToSelectMusic()
	{
		StopCoroutine("MoveStoreToSelectMusicCoroutine");
		StartCoroutine("MoveStoreToSelectMusicCoroutine");
	}

	/// <summary>
	/// After 0.3 s it flags the first row matching the current song (other flags are not cleared),
	/// redraws, and scrolls there. It then asks that row's controller to open the song's selection.
	/// It exits early when there is no current song, or when the item object or its controller is
	/// missing.
	/// </summary>
	private IEnumerator MoveStoreToSelectMusicCoroutine()
	{
		if(null == SGT.Global.MusicItemData)
			yield break;

		yield return new WaitForSeconds(0.3f);

		m_iSavedIndex = -1;
		TsMusicItemData cCurrentMusicItemData = SGT.Global.MusicItemData;
		for(int i=0; i<m_listMusicItemDataList.Count; i++)
		{
			if(m_listMusicItemDataList[i].m_iMusicIndex == cCurrentMusicItemData.m_iMusicIndex)
			{
				m_iSavedIndex = i;
				m_listMusicItemDataList[i].m_bSelected = true;
				
				RefreshListView();
				break;
			}
		}

		SetFocusSavedPosition();

		// Waits one frame so the view can lay out the focused rows before GetItem looks one up.
		yield return null;

		GameObject goItem = null;
		switch(SGT.Global.eCurrentMultiPlayMySongsMenu)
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

		if(null == goItem)
			yield break;

		TsUIMusicItemController cMusicItemController = goItem.GetComponent<TsUIMusicItemController>();
		if(null == cMusicItemController)
			yield break;

		cMusicItemController.OpenSelectMusicFromStore(SGT.Global.MusicItemData);
	}
	#endregion

	private void PlayAnimationMySongs()
	{
		if(null != m_animationMySongs)
		{
			m_animationMySongs.Stop();
			m_animationMySongs[m_animationMySongs.clip.name].time = 0.0f;
			m_animationMySongs.Play();
		}
	}

	#region Log
	/// <summary>
	/// Sends the fixed category and screen names with the tab name to analytics; None and Max send
	/// nothing.
	/// </summary>
	private void LogScreen( eMenu _eMenu )
	{
		switch(_eMenu)
		{
		case eMenu.MySongs: 
			SGT.Analytics.LogScreen( "OutGame", "MySongs", "MySongs" );
			break;
		case eMenu.Favorite: 
			SGT.Analytics.LogScreen( "OutGame", "MySongs", "Favorite" );
			break;
		case eMenu.MUCA: 
			SGT.Analytics.LogScreen( "OutGame", "MySongs", "MUCA" );
			break;
		}
	}
	#endregion Log
	#region MessageEvent
	/// <summary>
	/// Forwards the scroll bar value to the static event; the null check avoids a call when no one
	/// has subscribed.
	/// </summary>
	public void OnValueChangeScrollBar(float _fValue)
	{
		if(OnValueChangeScrollBarEvent != null)
			OnValueChangeScrollBarEvent(_fValue);
	}

	/// <summary>
	/// Raised by the static TsUIMusicItemController event, so a play click on any item updates the
	/// selection here.
	/// </summary>
	private void OnClickPlayMusic()
	{
		CheckSelectedByClickPlayMusic();
	}
	#endregion MessageEvent

	#region UIEvent
	/// <summary>
	/// Toggle callbacks fire when a toggle turns on and when it turns off; acting only on true
	/// keeps the tab being left from reloading the list.
	/// </summary>
	public void OnUIEventValueChange_MySongs( bool _bActive )
	{
		if(_bActive)
			ChangeMenu(eMenu.MySongs);
	}

	public void OnUIEventValueChange_Favorite( bool _bActive )
	{
		if(_bActive)
			ChangeMenu(eMenu.Favorite);
	}

	public void OnUIEventValueChange_MUCA( bool _bActive )
	{
		if(_bActive)
			ChangeMenu(eMenu.MUCA);
	}

	public void OnUIEventClickMoreGames()
	{
		SGT.UIOutGame.OpenMoreGames();
	}	
	#endregion MessageEvent
}
