/*
 * Builds the list of songs whose BGA files can be downloaded or deleted, and carries out those
 * actions. On enable it subscribes to static sort and row events. It then starts a coroutine that
 * runs the file check, rebuilds m_listMusicItemDataList from the music tables, sorts it and binds
 * it to the list view through item callbacks. Row toggles and the select-all toggle write
 * m_bSelected on the shared item objects, and the delete and download passes later read those
 * flags. Deleting removes files and marks them absent in the music table, then rebuilds the list.
 * Downloading gathers missing files into m_listPossibleDownloadList_BGA, sums their sizes, checks
 * disk space and hands the list to a popup whose OK and cancel both rebuild the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The list view, scroll view and select-all toggle are used without null checks, so they must be
/// assigned before the component is enabled.
/// </summary>
public class TsUIOutGameEditBGAManager : MonoBehaviour
{
    // NOTE : 이벤트 추가.	2014-07-17
    public static event OnValueChangeScrollBarDelegate OnValueChangeScrollBarEvent;
    public delegate void OnValueChangeScrollBarDelegate(float _fValue);


    public CUIListView m_listViewMusicList;
    public UIScrollView m_scEditMusicList;
    public UIToggle m_toggleSelectAll;
    
    public GameObject m_goDownloadBGA_Online;
    public GameObject m_goDownloadBGA_Offline;
	
    /// <summary>
    /// Rows in display order; the row index given to OnUpdateItem indexes straight into this list.
    /// TsMusicItemData is a class, so the rows receive these same objects through SetInfo, and a
    /// selection changed on either side is what the delete and download passes see.
    /// </summary>
    protected List<TsMusicItemData> m_listMusicItemDataList = new List<TsMusicItemData>();
    /// <summary>
    /// Candidates for the next download popup, shared by all three download paths; each path clears
    /// it first, so only the latest request's items remain.
    /// </summary>
    protected List<TsMusicItemData> m_listPossibleDownloadList_BGA = new List<TsMusicItemData>();

    void Start()
    {
    }
	
    void OnEnable()
    {
        // Handlers are attached on every enable and detached in OnDisable, so each enable and
        // disable cycle leaves one subscription per event.
        AddEvent();
		
        Initialize();
    }
	
    void OnDisable()
    {
        RemoveEvent();
		
        // Disabling a component does not stop its coroutines in Unity (only deactivating the
        // object does), so a rebuild or download pass is stopped here explicitly.
        CancelInvoke();
        StopAllCoroutines();
    }
    
    /// <summary>
    /// The events are static and hold a reference to this instance; every += here needs its -= in
    /// RemoveEvent, or a second enable would make each event run its handler twice.
    /// </summary>
    private void AddEvent()
    {
        TsUIMusicSortController.OnChangeMusicSortEvent += OnChangeMusicSortEvent;
        TsUIEditBGAItemController.OnToggleEventSelect += OnToggleEventSelect;
        TsUIEditBGAItemController.OnDownloadBGAEvent += OnDownloadBGA;
        TsUIEditBGAItemController.OnDeleteBGAEvent += OnDeleteBGA;
    }
	
    private void RemoveEvent()
    {
        TsUIMusicSortController.OnChangeMusicSortEvent -= OnChangeMusicSortEvent;
        TsUIEditBGAItemController.OnToggleEventSelect -= OnToggleEventSelect;
        TsUIEditBGAItemController.OnDownloadBGAEvent -= OnDownloadBGA;
        TsUIEditBGAItemController.OnDeleteBGAEvent -= OnDeleteBGA;
    }
	
    private void Initialize()
    {
        SGT.UIMain.ActivateWaiting(true);
		
        // Stopping by name only stops coroutines started by name, which is why StartCoroutine also
        // uses the string; this keeps at most one rebuild running.
        StopCoroutine("InitMusicListCoroutine_BGA");
        StartCoroutine("InitMusicListCoroutine_BGA");
    }
	
    /// <summary>
    /// Unity also calls a MonoBehaviour method with this name when the component is reset in the
    /// editor.
    /// </summary>
    private void Reset()
    {
        Initialize();
    }
    
    /// <summary>
    /// Order matters: file check, then clear, then rebuild, then sort, then bind. Sorting after the
    /// rebuild and before InitListView means the view sees the final order from index 0.
    /// </summary>
    private IEnumerator InitMusicListCoroutine_BGA()
    {
        Debug.Log("InitMusicListCoroutine_BGA()");
		
        SGT.UIMain.ActivateWaiting(false);
		
        // WaitForSeconds uses scaled time, so with Time.timeScale at 0 this wait does not finish.
        yield return new WaitForSeconds(0.6f);

        // The music table's BGA file check runs to completion before the list is built from that
        // table.
        yield return CheckAllMusicFileCoroutine();
		
        Debug.Assert(null != m_listMusicItemDataList);
        // The builder only appends, so without this clear a second rebuild would show every song
        // twice.
        m_listMusicItemDataList.Clear();
		
        yield return SetMusicListCoroutine();
		
        ExcuteCustomSort();
        InitListView();
		
        // The select-all toggle is set off to match a newly built list.
        m_toggleSelectAll.value = false;
		
        SGT.UIMain.ActivateWaiting(false);
    }
    
	/// <summary>
	/// Synchronous form of the rebuild; unlike the coroutine it also switches the download buttons
	/// and picks the offline filter when offline mode is on.
	/// </summary>
	private void InitMusicList_BGA()
	{
		SetButton();
		
		CheckAllMusicFile();
		
		Debug.Assert(null != m_listMusicItemDataList);
		m_listMusicItemDataList.Clear();
		
        if (!SGT.Global.UseOfflineMode)
			SetMusicList();
        else
            SetMusicList_Offline();

		ExcuteCustomSort();
			
		InitListView();
		
		m_toggleSelectAll.value = false;
	}

	protected void SetButton()
	{
        // Online mode shows the online download object; offline mode shows the offline one
        // instead. Exactly one of the two is active.
        ActivateButton_DownloadBGA(!SGT.Global.UseOfflineMode);
    }

    private void ActivateButton_DownloadBGA(bool _bActive)
    {
        TsUtil.Activate(m_goDownloadBGA_Online, _bActive);
        TsUtil.Activate(m_goDownloadBGA_Offline, !_bActive);
    }
    
	protected void CheckAllMusicFile()
	{
		SGT.UIMain.ActivateWaiting(true);
	
		// If the music table is missing, this returns before the waiting indicator is turned off.
		MusicTable cMusicTable = (MusicTable)SGT.Table.GetTable<MusicTable>();
		if (null == cMusicTable)
			return;
		
		// 파일 체크 알고리즘
		cMusicTable.CheckAllBGAFile();
		
		SGT.UIMain.ActivateWaiting(false);
	}
    /// <summary>
    /// Unlike CheckAllMusicFile, this turns the waiting indicator off on both the early exit and
    /// the normal path.
    /// </summary>
    protected IEnumerator CheckAllMusicFileCoroutine()
    {
        SGT.UIMain.ActivateWaiting(true);

        MusicTable cMusicTable = (MusicTable)SGT.Table.GetTable<MusicTable>();
        if (null == cMusicTable)
        {
            SGT.UIMain.ActivateWaiting(false);
            yield break;
        }

        // 파일 체크 알고리즘
        yield return cMusicTable.CheckAllBGAFileCoroutine();

        SGT.UIMain.ActivateWaiting(false);
    }

    /// <summary>
    /// A song is listed when it has both table entries for the current language, bExistsMusicFile
    /// and bUseMovie. For example, a song with its music file but bUseMovie false is skipped; one
    /// with both flags true is listed, whether or not its BGA file exists.
    /// </summary>
    protected void SetMusicList()
    {
        SGT.UIMain.ActivateWaiting(true);

        MusicTable cMusicTable = (MusicTable)SGT.Table.GetTable<MusicTable>();
        MusicInfoTable cMusicInfoTable = (MusicInfoTable)SGT.Table.GetTable<MusicInfoTable>();
        UserMusicTable cUserMusicTable = (UserMusicTable)SGT.Table.GetTable<UserMusicTable>();
		
        if (null == cMusicTable || null == cMusicInfoTable || null == cUserMusicTable)
        {
            return;
        }

        int iMusicIndex = 0;
        int iCurrentIndex = 0;
		
        MusicData cMusicData = null;
        MusicInfoData cMusicInfoData = null;

		
        // 검증완료: 곡 타입 무관		2014-07-11
        foreach (KeyValuePair<int, MusicData> kvpMusic in cMusicTable.DicMusicTable)
        {
            iMusicIndex = kvpMusic.Value.iMusicIndex;
            cMusicData = kvpMusic.Value;
            cMusicInfoData = cMusicInfoTable.GetMusicInfoData(SGT.Global.Language, iMusicIndex);
			
            if (null == cMusicData || null == cMusicInfoData)
                continue;
			
            if (cMusicData.bExistsMusicFile && cMusicData.bUseMovie)
            {
                m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, cMusicData.bExistsBGAFile));
				
                iCurrentIndex = m_listMusicItemDataList.Count - 1;
				
                // When the user table holds the song, its buy-time index is copied onto the new
                // row; the sort by download order compares that value.
                if (m_listMusicItemDataList[iCurrentIndex].m_iMusicIndex == cMusicData.iMusicIndex
                    && cUserMusicTable.ContainsKey(cMusicData.iMusicIndex))
                {
                    m_listMusicItemDataList[iCurrentIndex].m_iBuyTimeIndex = cUserMusicTable.GetBuyTimeIndex(cMusicData.iMusicIndex);
                }
            }
            else
            {
                // 제외하려는 음악	2014-07-18
                continue;
            }
        }
		
        SGT.UIMain.ActivateWaiting(false);
    }

    /// <summary>
    /// Same filter as SetMusicList, plus the BGA file must already exist, since nothing can be
    /// downloaded offline.
    /// </summary>
    protected void SetMusicList_Offline()
    {
        SGT.UIMain.ActivateWaiting(true);

        MusicTable cMusicTable = (MusicTable)SGT.Table.GetTable<MusicTable>();
        MusicInfoTable cMusicInfoTable = (MusicInfoTable)SGT.Table.GetTable<MusicInfoTable>();
        UserMusicTable cUserMusicTable = (UserMusicTable)SGT.Table.GetTable<UserMusicTable>();

        if (null == cMusicTable || null == cMusicInfoTable || null == cUserMusicTable)
        {
            return;
        }

        int iMusicIndex = 0;
        int iCurrentIndex = 0;

        MusicData cMusicData = null;
        MusicInfoData cMusicInfoData = null;


        // 검증완료: 곡 타입 무관		2014-07-11
        foreach (KeyValuePair<int, MusicData> kvpMusic in cMusicTable.DicMusicTable)
        {
            iMusicIndex = kvpMusic.Value.iMusicIndex;
            cMusicData = kvpMusic.Value;
            cMusicInfoData = cMusicInfoTable.GetMusicInfoData(SGT.Global.Language, iMusicIndex);

            if (null == cMusicData || null == cMusicInfoData)
                continue;

            // This extra check leaves only songs whose BGA is on disk, so offline the list offers
            // deletion only.
            if (!cMusicData.bExistsBGAFile)
                continue;

            if (cMusicData.bExistsMusicFile && cMusicData.bUseMovie)
            {
                m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, cMusicData.bExistsBGAFile));

                iCurrentIndex = m_listMusicItemDataList.Count - 1;

                if (m_listMusicItemDataList[iCurrentIndex].m_iMusicIndex == cMusicData.iMusicIndex
                    && cUserMusicTable.ContainsKey(cMusicData.iMusicIndex))
                {
                    m_listMusicItemDataList[iCurrentIndex].m_iBuyTimeIndex = cUserMusicTable.GetBuyTimeIndex(cMusicData.iMusicIndex);
                }
            }
            else
            {
                // 제외하려는 음악	2014-07-18
                continue;
            }
        }

        SGT.UIMain.ActivateWaiting(false);
    }
    /// <summary>
    /// Coroutine form of SetMusicList with the same filter. It turns off the waiting indicator when
    /// it exits early, and yields one frame after building.
    /// </summary>
    protected IEnumerator SetMusicListCoroutine()
    {
        SGT.UIMain.ActivateWaiting(true);

        MusicTable cMusicTable = (MusicTable)SGT.Table.GetTable<MusicTable>();
        MusicInfoTable cMusicInfoTable = (MusicInfoTable)SGT.Table.GetTable<MusicInfoTable>();
        UserMusicTable cUserMusicTable = (UserMusicTable)SGT.Table.GetTable<UserMusicTable>();

        if (null == cMusicTable || null == cMusicInfoTable || null == cUserMusicTable)
        {
            SGT.UIMain.ActivateWaiting(false);
            yield break;
        }

        int iMusicIndex = 0;
        int iCurrentIndex = 0;

        MusicData cMusicData = null;
        MusicInfoData cMusicInfoData = null;


        // 검증완료: 곡 타입 무관		2014-07-11
        foreach (KeyValuePair<int, MusicData> kvpMusic in cMusicTable.DicMusicTable)
        {
            iMusicIndex = kvpMusic.Value.iMusicIndex;
            cMusicData = kvpMusic.Value;
            cMusicInfoData = cMusicInfoTable.GetMusicInfoData(SGT.Global.Language, iMusicIndex);

            if (null == cMusicData || null == cMusicInfoData)
                continue;

            if (cMusicData.bExistsMusicFile && cMusicData.bUseMovie)
            {
                m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, cMusicData.bExistsBGAFile));

                iCurrentIndex = m_listMusicItemDataList.Count - 1;

                if (m_listMusicItemDataList[iCurrentIndex].m_iMusicIndex == cMusicData.iMusicIndex
                    && cUserMusicTable.ContainsKey(cMusicData.iMusicIndex))
                {
                    m_listMusicItemDataList[iCurrentIndex].m_iBuyTimeIndex = cUserMusicTable.GetBuyTimeIndex(cMusicData.iMusicIndex);
                }
            }
            else
            {
                // 제외하려는 음악	2014-07-18
                continue;
            }
        }

        yield return null;

        SGT.UIMain.ActivateWaiting(false);
    }
    
    // 버전 관리를 위해 Rename	2014-05-20
	protected void SetMusicList_Old()
	{
		MusicTable cMusicTable = (MusicTable)SGT.Table.GetTable<MusicTable>();
		MusicInfoTable cMusicInfoTable = (MusicInfoTable)SGT.Table.GetTable<MusicInfoTable>();
		UserMusicTable cUserMusicTable = (UserMusicTable)SGT.Table.GetTable<UserMusicTable>();
		
		Debug.Assert(null != cMusicTable);
		Debug.Assert(null != cMusicInfoTable);
		Debug.Assert(null != cUserMusicTable);
		
		int iMusicIndex = 0;
		
		MusicData cMusicData = null;
		MusicInfoData cMusicInfoData = null;
		
        // 검증완료: 곡 타입 무관		2014-07-11
		foreach (KeyValuePair<int, MusicData> kvpMusic in cMusicTable.DicMusicTable)
		{
			iMusicIndex = kvpMusic.Value.iMusicIndex;
			cMusicData = kvpMusic.Value;
			cMusicInfoData = cMusicInfoTable.GetMusicInfoData(SGT.Global.Language, iMusicIndex);
			
			if (null == cMusicData || null == cMusicInfoData)
				continue;

			if (cMusicData.bUseMovie)
			{
				if (SGT.File.ExistsFile(cMusicData.strCDNPath, eAssetBundleType.music, TsMusicAssetType.BGA))
				{
                    m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData));
                }
			}			
			else
			{
				// 제외하려는 음악	2014-07-18
				continue;
			}
		}
	}
	
    private void ExcuteCustomSort()
    {
        // A sort type not listed here leaves the rows in dictionary iteration order.
        switch (SGT.Global.EditMusicSortType)
        {
            // 구매가 기준.	2014-04-03
            case eMusicSortType.Download_AscendingOrder:
                ExcuteCustomSort(TsSortMusicList.SortByBuyTimeIndex_AscendingOrder);
                break;
                
            case eMusicSortType.Download_DescendingOrder:
                ExcuteCustomSort(TsSortMusicList.SortByBuyTimeIndex_DescendingOrder);
                break;
                
            case eMusicSortType.Title_AscendingOrder:
                ExcuteCustomSort(TsSortMusicList.SortByTitle_AscendingOrder);
                break;
                
            case eMusicSortType.Title_DescendingOrder:
                ExcuteCustomSort(TsSortMusicList.SortByTitle_DescendingOrder);
                break;
                
            case eMusicSortType.Difficulty_AscendingOrder:
                ExcuteCustomSort(TsSortMusicList.SortByDifficulty_AscendingOrder);
                break;
                
            case eMusicSortType.Difficulty_DescendingOrder:
                ExcuteCustomSort(TsSortMusicList.SortByDifficulty_DescendingOrder);
                break;
        }
    }

    /// <summary>
    /// List.Sort is not a stable sort, so rows that compare equal may change places between
    /// refreshes.
    /// </summary>
    private void ExcuteCustomSort(Comparison<TsMusicItemData> _onCustomSort)
    {
        if (null != m_listMusicItemDataList)
        {
            m_listMusicItemDataList.Sort(_onCustomSort);
        }
    }
    
    private void RefreshListView()
    {
        TsUtil.Assert(null != m_listMusicItemDataList, "m_listMusicItemDataList is null");
    
        // Refreshes the view with the current contents without resetting focus.
        m_listViewMusicList.Refresh();
    }
    
    /// <summary>
    /// The callbacks are assigned before Init, so the view can read the row count and fill rows.
    /// Focus then goes to index 0.
    /// </summary>
    public void InitListView()
    {
        m_listViewMusicList.OnUpdateItem = OnUpdateItem;
        m_listViewMusicList.OnGetItemCount = OnGetItemCount;
        m_listViewMusicList.OnUpdateScrollViewDragging = OnUpdateScrollViewDragging;

        m_listViewMusicList.Init();
		
        m_listViewMusicList.SetFocus(0);
    }
    
    /// <summary>
    /// The index is expected to be within 0 to OnGetItemCount() - 1. A row object without a SetInfo
    /// method ignores the message instead of raising an error.
    /// </summary>
    public void OnUpdateItem(int index, GameObject go)
    {
        if (null == m_listMusicItemDataList)
            return;
        
        go.SendMessage("SetInfo", m_listMusicItemDataList[index], SendMessageOptions.DontRequireReceiver);
    }
    
    /// <summary>
    /// A null list reports zero rows, so the view shows nothing rather than calling OnUpdateItem.
    /// </summary>
    public int OnGetItemCount()
    {
        if (null == m_listMusicItemDataList)
            return 0;

        return m_listMusicItemDataList.Count;
    }
    
    /// <summary>
    /// Left empty; it exists so the list view has a drag callback to call.
    /// </summary>
    public void OnUpdateScrollViewDragging(int _iIndex)
    {
        // 자리가 없음.	2014-04-08
    }

    
    private void OnChangeMusicSortEvent()
    {
        Refresh_BySort();
    }

    // 단순 정려 효과	2014-9-25
    private void Refresh_BySort()
    {
        // Re-sorts the existing rows without reloading the tables, then refreshes and jumps back
        // to the first row.
        ExcuteCustomSort();
        
        m_listViewMusicList.Refresh();
        m_listViewMusicList.SetFocus(0);
    }
    
    private void OnRefreshMySongs()
    {
        SGT.UIOutGame.Refresh_MySong();
    }
    
    /// <summary>
    /// Sets every row's flag, then broadcasts OnRefresh to the scroll view's children so visible
    /// rows redraw with the new state.
    /// </summary>
    private void OnEventSelectAll(bool _bActive)
    {
        if (null == m_listMusicItemDataList)
            return;

        for (int i = 0; i < m_listMusicItemDataList.Count; ++i)
        {
            m_listMusicItemDataList[i].m_bSelected = _bActive;
        }
        
        Debug.Assert(null != m_scEditMusicList);
        m_scEditMusicList.BroadcastMessage("OnRefresh", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Matches on music index and updates the first match only; an index not in the list is
    /// ignored. No broadcast is sent, because the row that raised the event already shows the
    /// change.
    /// </summary>
    private void OnToggleEventSelect(int _iMusicIndex, bool _bActive)
    {
        if (null == m_listMusicItemDataList)
            return;

        for (int i = 0; i < m_listMusicItemDataList.Count; ++i)
        {
            if (_iMusicIndex == m_listMusicItemDataList[i].m_iMusicIndex)
            {
                m_listMusicItemDataList[i].m_bSelected = _bActive;
                break;
            }
        }
    }

    /// <summary>
    /// Asks for confirmation first; the actual deletion runs only from the popup's confirm
    /// callback.
    /// </summary>
    private void OnDeleteSelectedBGA()
    {
        string strContents = TsUtil.GetSystemString(eSystemStringType.OutGame_4000102); // OutGame_4000102 뮤직비디오 삭제
        string strDescription = TsUtil.GetSystemString(eSystemStringType.OutGame_4000103); // 뮤직비디오를 삭제하시겠습니까?
        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.EditMysongs_Confirm, strContents, strDescription, ExcuteDeleteSelectedBGA);
    }
    private void ExcuteDeleteSelectedBGA()
    {
        // Restarting by name ensures two quick confirmations cannot run two deletion passes at
        // once.
        StopCoroutine("ExcuteDeleteSelectedBGACoroutine");
        SGT.UIMain.ActivateWaiting(false);

        StartCoroutine("ExcuteDeleteSelectedBGACoroutine");
    }

	/// <summary>
	/// For each selected row, the file is deleted only if the music table reports a BGA file. The
	/// row and the table are then both marked as having none, so the song can be downloaded again.
	/// For example, with 3 rows selected and 1 with a file, 1 file is deleted and the count is 1.
	/// </summary>
	private IEnumerator ExcuteDeleteSelectedBGACoroutine()
	{
		SGT.UIMain.ActivateWaiting(true);
		
		UserMusicTable cUserMusicTable = (UserMusicTable)SGT.Table.GetTable<UserMusicTable>();
		MusicTable cMusicTable = (MusicTable)SGT.Table.GetTable<MusicTable>();
		if (null == cMusicTable || null == cUserMusicTable)
        {
            SGT.UIMain.ActivateWaiting(false);
            yield break;
        }
		
		int iSelectedCount = 0;
		
		for (int i = 0; i < m_listMusicItemDataList.Count; ++i)
		{
			if (m_listMusicItemDataList[i].m_bSelected)
			{
				// 지워짐과 동시에 다운로드 가능	2014-07-18
				if (cMusicTable.HasBGAFile(m_listMusicItemDataList[i].m_iMusicIndex))
				{
					SGT.File.DeleteMusicBGA(m_listMusicItemDataList[i].m_strMusicName);
					
					m_listMusicItemDataList[i].m_bIsHaveBGAFile = false;
					cMusicTable.ConfirmBGAFile(m_listMusicItemDataList[i].m_iMusicIndex, false);

					iSelectedCount++;
				}

			}
		}

		SGT.UIMain.ActivateWaiting(false);
        yield return null;

        // A count of 0 means no selected row had a file; the user is told and all selections are
        // cleared. Any deletion rebuilds the whole list and refreshes the My Songs view instead.
        if (iSelectedCount <= 0)	// 삭제 뮤비 없어~ 팝업창으로 띄우기	2014-05-20
        {

            OnNoDeleteBGAFile();

            // NOTE: BGA 만 지우려고 했는데 전체 다 체크 해제 되는 버그 수정.	2014-07-17
            OnEventSelectAll(false);
        }
        else
        {
            // NOTE: 바뀐 곳만 수정해 주는 형태로 최적화 포기.	2014-07-17
            Reset();

            OnRefreshMySongs();
        }
	}
    private void OnDownloadSelectedBGA()
    {
        // Without a network connection the download confirmation is never shown.
        if (TsUtil.GetInternetReachability() == NetworkReachability.NotReachable)
        {
            string strNetworkError = TsUtil.GetSystemString(eSystemStringType.Network_Check_Network_Common);
            SGT.UIMain.OpenPopup(strNetworkError);
        }
        else
        {
            SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.OkCancel_Big, TsUtil.GetSystemString(eSystemStringType.OutGame_4000105), ExcuteDowloadSelectedBGA);
        }
    }


    // NOTE : 도내 변경요청으로 "선택한 뮤직비디오 다운로드" 기능 추가.	2014-04-21
    private void ExcuteDowloadSelectedBGA()
    {
        // Restarting by name keeps only one selection scan running.
        StopCoroutine("ExcuteDownloadSelectedBGACoroutine");
        SGT.UIMain.ActivateWaiting(false);

        StartCoroutine("ExcuteDownloadSelectedBGACoroutine");
    }
    
    /// <summary>
    /// Movie songs each add their own file size. Songs without a movie share a single common BGA,
    /// so its size is added once. For example, two such songs plus one movie song give the common
    /// size plus the movie size, with three rows in the candidate list.
    /// </summary>
    private IEnumerator ExcuteDownloadSelectedBGACoroutine()
    {
		SGT.UIMain.ActivateWaiting(true);
		
		MusicTable cMusicTable = (MusicTable)SGT.Table.GetTable<MusicTable>();
		
		m_listPossibleDownloadList_BGA.Clear();
		
		long lServerContentLength = 0;

		// 하나라도 체크돼있으면		2014-07018
		bool bCheckCommonBGASize = false;
		
		for (int i = 0; i < m_listMusicItemDataList.Count; ++i)
		{
			if (m_listMusicItemDataList[i].m_bSelected)
			{
				// Rows whose music table entry already reports a BGA file are skipped in both
				// branches, so nothing on disk is counted twice.
				if (m_listMusicItemDataList[i].m_bUseMovie)
				{
					if (false == cMusicTable.HasBGAFile(m_listMusicItemDataList[i].m_iMusicIndex))
					{
						m_listPossibleDownloadList_BGA.Add(m_listMusicItemDataList[i]);

						// NOTE: 각각 들어오던걸		2014-07-18
						lServerContentLength += TsUtil.GetDownloadFileSize(m_listMusicItemDataList[i].m_strMusicName, eAssetBundleType.music, TsMusicAssetType.BGA);
					}
				}
				else
				{
					// NOTE: 중복방지	2014-07-18
					if (false == cMusicTable.HasBGAFile(m_listMusicItemDataList[i].m_iMusicIndex))
					{
						m_listPossibleDownloadList_BGA.Add(m_listMusicItemDataList[i]);
						
						// 공용 배경은 한번만 계산						
						// NOTE: 각각 들어오던걸		2014-07-18
						if (false == bCheckCommonBGASize)
						{
							// The flag makes the common BGA's size count once, however many
							// selected songs rely on it.
							lServerContentLength += TsUtil.GetDownloadFileSize(TsPath.m_strCommonBGAName, eAssetBundleType.bga, TsMusicAssetType.BGA);
							bCheckCommonBGASize = true;
						}
					}
				}

				// Yields one frame per selected row, spreading the size lookups over frames.
				yield return null;
			}
		}
		
        SGT.UIMain.ActivateWaiting(false);

        // A total of 0 means nothing selected needs downloading; the user is told and selections
        // are cleared.
        if (lServerContentLength <= 0)
        {
            OnNoDownloadBGAFile();

            // NOTE: 전체 다운로드 받을게 없을 때 체크 해제 버그 수정.	2014-07-17
            OnEventSelectAll(false);
            yield break;
        }

		// The summed size is checked against free disk space before the popup receives the
		// candidate list.
		if (SGT.File.IsAvailableDiskMemory_Bytes(lServerContentLength))
		{
			SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.StoreMusic_DownloadAll_BGA, m_listPossibleDownloadList_BGA, OnOK_DownloadBGA, OnCancel_DownloadBGA);
		}
		else
		{
			OnLowDiskCapacity();
		}
		
		yield return null;
	}
    
    // NOTE : 도내 변경요청으로 "선택한 뮤직비디오 다운로드" 기능 추가.	2014-04-21
    private void OnDownloadAllBGA()
    {
		// Downloads for every song in the table, not just the listed or selected rows.
		if (TsUtil.GetInternetReachability() == NetworkReachability.NotReachable)
		{
			string strNetworkError = TsUtil.GetSystemString(eSystemStringType.Network_Check_Network_Common);
			SGT.UIMain.OpenPopup(strNetworkError);
			
			return;
		}
		
		m_listPossibleDownloadList_BGA.Clear();

        MusicTable cMusicTable = (MusicTable)SGT.Table.GetTable<MusicTable>();
        if (null == cMusicTable)
        {
            return;
        }
        MusicInfoTable cMusicInfoTable = (MusicInfoTable)SGT.Table.GetTable<MusicInfoTable>();
        if (null == cMusicInfoTable)
        {
            return;
        }

        // 주의!: 정석화면처럼 서버 버전이 필요합니다!		2014-9-25
        int iMusicIndex = 0;
        MusicData cMusicData = null;
        MusicInfoData cMusicInfoData = null;

        long lServerContentLength = 0;

        // 하나라도 다운받아야할게 있으면		2014-07-18
        bool bCheckCommonBGASize = false;

        // This pass uses the dictionary key as the music index, and decides what is missing from
        // file existence and validity rather than from the table's HasBGAFile.
        foreach (var kvpMusic in cMusicTable.DicMusicTable)
        {
            iMusicIndex = kvpMusic.Key;
            cMusicData = kvpMusic.Value;

            cMusicInfoData = cMusicInfoTable.GetMusicInfoData(SGT.Global.Language, iMusicIndex);

            // Songs with iPurchaseLinkType 0 are left out.
            if (0 == cMusicData.iPurchaseLinkType)
                continue;

            if (cMusicData.bUseMovie)
            {
                // A file that exists but fails the validity check is queued again, the same as a
                // missing one.
                if (false == SGT.File.ExistsFile(cMusicData.strCDNPath, eAssetBundleType.music, TsMusicAssetType.BGA)
                    || false == TsUtil.IsValidDownloadFile(cMusicData.strCDNPath, eAssetBundleType.music, TsMusicAssetType.BGA))
                {
                    m_listPossibleDownloadList_BGA.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData));
                    
                    lServerContentLength += TsUtil.GetDownloadFileSize(cMusicData.strCDNPath, eAssetBundleType.music, TsMusicAssetType.BGA);
                }
            }
            else
            {
                // When the common BGA is missing or invalid, every non-movie song is queued, but
                // its size is counted once.
                if (false == SGT.File.ExistsFile(TsPath.m_strCommonBGAName, eAssetBundleType.bga, TsMusicAssetType.BGA)
                    || false == TsUtil.IsValidDownloadFile(TsPath.m_strCommonBGAName, eAssetBundleType.bga, TsMusicAssetType.BGA))
                {
                    m_listPossibleDownloadList_BGA.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData));
                    
                    if (false == bCheckCommonBGASize)
                    {
                        lServerContentLength += TsUtil.GetDownloadFileSize(TsPath.m_strCommonBGAName, eAssetBundleType.bga, TsMusicAssetType.BGA);
                        bCheckCommonBGASize = true;
                    }
                }
            }
        }
		
		// 추가 다운로드 할 수 있는게 없네요.	2015-04-03
		if (lServerContentLength <= 0)
        {
            // When nothing is needed this returns without any popup, unlike the selected and
            // single-row paths.
            return;
        }
		
        if (SGT.File.IsAvailableDiskMemory_Bytes(lServerContentLength))
        {
            SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.StoreMusic_DownloadAll_BGA, m_listPossibleDownloadList_BGA, OnOK_DownloadBGA, OnCancel_DownloadBGA);
        }
        else
        {
            OnLowDiskCapacity();
        }
    }
    
    /// <summary>
    /// Single-row download raised by a row controller; it clears the shared candidate list, so it
    /// holds only this song.
    /// </summary>
    private void OnDownloadBGA(TsMusicItemData _cMusicItemData)
    {
        if (null == _cMusicItemData)
            return;
		
        MusicTable cMusicTable = (MusicTable)SGT.Table.GetTable<MusicTable>();
        if (null == cMusicTable)
        {
            return;
        }
		
        // The list is created again if it is null, because it is used below and handed to the
        // popup.
        if (null == m_listPossibleDownloadList_BGA)
        {
            m_listPossibleDownloadList_BGA = new List<TsMusicItemData>();
        }
        
        m_listPossibleDownloadList_BGA.Clear();
        
        long lServerContentLength = 0;
        
        // A movie song is sized by its own name; a non-movie song is sized by the common BGA.
        // Nothing is queued if the table already reports a file.
        if (true == _cMusicItemData.m_bUseMovie)
        {
            if (false == cMusicTable.HasBGAFile(_cMusicItemData.m_iMusicIndex))
            {
                m_listPossibleDownloadList_BGA.Add(_cMusicItemData);
                
				// NOTE: 각각 들어오던걸		2014-07-18
				lServerContentLength += TsUtil.GetDownloadFileSize(_cMusicItemData.m_strMusicName, eAssetBundleType.music, TsMusicAssetType.BGA);
            }
        }
        else
        {
			// NOTE: 각각 들어오던걸		2014-07-18
			if (false == cMusicTable.HasBGAFile(_cMusicItemData.m_iMusicIndex))
			{
				m_listPossibleDownloadList_BGA.Add(_cMusicItemData);
				
				lServerContentLength += TsUtil.GetDownloadFileSize(TsPath.m_strCommonBGAName, eAssetBundleType.bga, TsMusicAssetType.BGA);
			}
        }
        
        // Besides telling the user, this clears every row's selection, not just this one's.
        if (lServerContentLength <= 0)
        {
            OnNoDownloadBGAFile();

            // NOTE: 전체 다운로드 받을게 없을 때 체크 해제 버그 수정.	2014-07-17
            OnEventSelectAll(false);
            return;
        }
        
        if (SGT.File.IsAvailableDiskMemory_Bytes(lServerContentLength))
        {
            SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.StoreMusic_DownloadAll_BGA, m_listPossibleDownloadList_BGA, OnOK_DownloadBGA, OnCancel_DownloadBGA);
        }
        else
        {
            OnLowDiskCapacity();
        }
    }
    /// <summary>
    /// OK and cancel do the same thing: both rebuild the list and refresh the My Songs view, so the
    /// rows match the files whatever the popup did.
    /// </summary>
    private void OnOK_DownloadBGA()
    {
        Reset();

        OnRefreshMySongs();
    }
    private void OnCancel_DownloadBGA()
    {
        Reset();

        OnRefreshMySongs();

    }
    
	private void OnDeleteBGA(TsMusicItemData _cMusicItemData)
	{
		if (null == _cMusicItemData)
			return;
		
		string strContents = TsUtil.GetSystemString(eSystemStringType.OutGame_4000102); // OutGame_4000102 뮤직비디오 삭제
		string strDescription = TsUtil.GetSystemString(eSystemStringType.OutGame_4000103); // 뮤직비디오를 삭제하시겠습니까?
		// The lambda keeps _cMusicItemData, and runs only if the user confirms.
		SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.EditMysongs_Confirm, strContents, strDescription, () => {
			
			// Existence is checked by m_strMusicName; the table is marked as having no BGA only
			// when a file was actually deleted.
			if (SGT.File.ExistsFile(_cMusicItemData.m_strMusicName, eAssetBundleType.music, TsMusicAssetType.BGA))
			{					
				// 팝업 뛰운 후에 지워줍서~		2014-04-08	일단 리프레시 하는 방식으로 한 집합체!
				SGT.File.DeleteMusicBGA(_cMusicItemData.m_strMusicName);

                // 지워짐과 동시에 다운로드 가능	2014-07-18
                MusicTable cMusicTable = (MusicTable)SGT.Table.GetTable<MusicTable>();
                if (null != cMusicTable)
                {
                    cMusicTable.ConfirmBGAFile(_cMusicItemData.m_iMusicIndex, false);
                }
			}

            // The list is rebuilt after confirmation even if no file was found.
            Reset();
            OnRefreshMySongs();

			return;
		}, null);
	}
	
	
	/// <summary>
	/// The OK popup's callback does nothing; the popup is only a message.
	/// </summary>
	private void OnLowDiskCapacity()
    {
        string strMessage = TsUtil.GetSystemString(eSystemStringType.Store_Download_LowDiskCapacity);
        SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, strMessage, () => {
            return;
        }, null);
    }
    private void OnNoDownloadBGAFile()
    {
		string strMessage = TsUtil.GetSystemString(eSystemStringType.OutGame_4000106);
		SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, strMessage, () => {
            return;
        }, null);
    }
    private void OnNoDeleteBGAFile()
    {
		string strMessage = TsUtil.GetSystemString(eSystemStringType.OutGame_4000107);
		SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, strMessage, () => {
            return;
        }, null);
    }
	
	
    /// <summary>
    /// Public entry points for the UI. Each logs its name and forwards to the matching handler.
    /// </summary>
    public void OnUIEventSelectAll(bool _bActive)
    {
        Debug.Log("OnUIEventSelectAll()");

		OnEventSelectAll(_bActive);
    }
	
	public void OnUIEventDeleteBGA()
    {
		Debug.Log("OnUIEventDeleteBGA()");
		
		OnDeleteSelectedBGA();
    }
	
    public void OnUIEventDownloadBGA()
    {
		Debug.Log("OnUIEventDownloadBGA()");
		
		// NOTE : 도내 변경요청으로 "선택한 뮤직비디오 다운로드" 기능 추가.	2014-04-21
		OnDownloadSelectedBGA();
    }
    
    public void OnUIEventDownloadAllBGA()
    {
        Debug.Log("OnUIEventDownloadAllBGA()");
		
        OnDownloadAllBGA();
    }
}
