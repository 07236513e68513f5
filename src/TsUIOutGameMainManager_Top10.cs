/*
 * Builds a scrollable music list from the FreeSong tab of the music list table and shows it in a
 * CUIListView. On each enable, the list is cleared and refilled with one TsMusicItemData per table
 * entry, then passed through ExcuteCustomSort. The list view is then wired to callbacks that read
 * the row count and row data straight from m_listMusicItemDataList. After a half-second delay, the
 * view scrolls to the item saved in SGT.Global.MusicItemData and then clears that global.
 * Scrollbar changes are re-broadcast through a static event.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class TsUIOutGameMainManager_Top10 : TsUIOutGameMainManager_Base
{
    #region Delegate
    public delegate void OnValueChangeScrollBarDelegate(float _fValue);
    /// <summary>
    /// The event is static, so subscribers receive scrollbar values without holding a reference to
    /// this instance.
    /// </summary>
    public static event OnValueChangeScrollBarDelegate OnValueChangeScrollBarEvent;
    #endregion

	#region Revelop Info
	public CUIListView	m_listViewMusicList		= null;
	public UIPanel		m_panelScrollView		= null;
	public Transform	m_trTweenPosition		= null;
	public float		m_fMaxTweenPosition		= 400.0f;

	/// <summary>
	/// BlockCheckDragging sets this to true for one second.
	/// </summary>
	private bool		m_bBlockDrag			= false;
	#endregion

    #region Unity Functoin
    /// <summary>
    /// On Start
    /// </summary>
    void Start()
    {
    }

    /// <summary>
    /// On Enable
    /// </summary>
    void OnEnable()
    {
        AddEvent();

        Initialize();
    }

    /// <summary>
    /// On Disable
    /// </summary>
    void OnDisable()
    {
        RemoveEvent();

        CancelInvoke();

        StopAllCoroutines();
    }
    #endregion

    #region Event Function
    /// <summary>
    /// On Add Event
    /// </summary>
    void AddEvent()
    {
		
    }

    /// <summary>
    /// On Remove Event
    /// </summary>
    void RemoveEvent()
    {
    }
    #endregion

    #region Main Function
    /// <summary>
    /// Initialize
    /// </summary>
    void Initialize()
    {
        SetMusicList();
    }

    /// <summary>
    /// The order matters here: clear, fill, sort, bind the view, then the delayed focus. Clearing
    /// first stops a re-enable from appending duplicates.
    /// </summary>
    void SetMusicList()
    {
        // item list
        m_listMusicItemDataList.Clear();

        SetMusicList_Top10();

        // set sort
        ExcuteCustomSort();

        // set list info
        InitListView();

        // Invoke looks the method up by name, so renaming SetFocusSavedPosition breaks the call
        // without a compile error. If the object is disabled before the delay ends, CancelInvoke
        // in OnDisable drops the pending call.
        Invoke("SetFocusSavedPosition", 0.5f);
    }

    protected void SetMusicList_Top10()
    {
        int _iSequence = 1000;
        MusicTable _pCurMusicTable = SGT.Table.GetTable<MusicTable>();
        MusicInfoTable _pCurMusicInfoTable = SGT.Table.GetTable<MusicInfoTable>();
        AlbumTable _pCurAlbumTable = SGT.Table.GetTable<AlbumTable>();
        AlbumInfoTable _pCurAlbumInfoTable = SGT.Table.GetTable<AlbumInfoTable>();
        MusicListTable _pCurMusicListTable = SGT.Table.GetTable<MusicListTable>();

        // check
        Debug.Assert(null != _pCurMusicTable);
        Debug.Assert(null != _pCurMusicInfoTable);
        Debug.Assert(null != _pCurAlbumTable);
        Debug.Assert(null != _pCurAlbumInfoTable);
        Debug.Assert(null != _pCurMusicListTable);

        int _iMusicIndex = 0;
        MusicData _cMusicData = null;
        MusicInfoData _cMusicInfoData = null;
        AlbumData _cAlbumData = null;
        AlbumInfoData _cAlbumInfoData = null;
        Dictionary<int, MusicListData> _dicMusicListData = null;
        // If the lookup fails, the error is only logged before the loop runs.
        if (false == _pCurMusicListTable.GetMusicListData(MusicListTable.eTab.FreeSong, out _dicMusicListData))
            Debug.LogError("dicMusicListData is null");

        // Each table entry adds exactly one item, built from its music data and the music info for
        // SGT.Global.Language. Items are added in the dictionary's enumeration order.
        foreach (KeyValuePair<int, MusicListData> _pKeyData in _dicMusicListData)
        {
            // get data
            _iMusicIndex = _pKeyData.Value.iMusicIndex;
            _cMusicData = _pCurMusicTable.GetMusicData(_iMusicIndex);
            _cMusicInfoData = _pCurMusicInfoTable.GetMusicInfoData(SGT.Global.Language, _iMusicIndex);
            _cAlbumData = _pCurAlbumTable.GetAlbumData(_cMusicData.iAlbumIndex);
            _cAlbumInfoData = _pCurAlbumInfoTable.GetAlbumInfoData(SGT.Global.Language, _cMusicData.iAlbumIndex);

            // set list
            m_listMusicItemDataList.Add(new TsMusicItemData(ref _cMusicData, ref _cMusicInfoData));
        }
    }

    /// <summary>
    /// Six fixed items are added, with sequence numbers 1 to 6 from the pre-increment of
    /// _iSequence.
    /// </summary>
    protected void SetTempMusicList_Top10()
    {
        int _iSequence = 0;

        // add list
        m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++_iSequence, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0001", "하루하루", "빅뱅", 1, 3, 0));
        m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++_iSequence, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0002", "미스터", "카라", 1, 3, 0));
        m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++_iSequence, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0003", "A", "레인보우", 1, 3, 0));
        m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++_iSequence, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0004", "Chu", "FX", 1, 3, 0));
        m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++_iSequence, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0005", "쏘리쏘리", "수퍼주니어", 1, 3, 0));
        m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++_iSequence, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0006", "투나잇", "빅뱅", 1, 3, 0));
    }

    // Sort
    private void ExcuteCustomSort()
    {
    }

    /// <summary>
    /// The list is sorted in place with the given comparison, and the sort is skipped if the list
    /// is null.
    /// </summary>
    private void ExcuteCustomSort(System.Comparison<TsMusicItemData> _onCustomSort)
    {
        if (null != m_listMusicItemDataList)
        {
            m_listMusicItemDataList.Sort(_onCustomSort);
        }
    }

    private void RefreshListView()
    {
        TsUtil.Assert(null != m_listMusicItemDataList, "m_listMusicItemDataList is null");

        m_listViewMusicList.Refresh();
    }

    /// <summary>
    /// focus the saved music item
    /// </summary>
    private void SetFocusSavedPosition()
    {
        // When no saved item exists, the initial focus of row 0 set by InitListView stays.
        if (null == SGT.Global.MusicItemData)
            return;

        TsMusicItemData _pMusicItemData = SGT.Global.MusicItemData;

        // The first item whose m_iMusicIndex matches wins. For example, a match at element 3
        // focuses row 3. With no match, row 0 is focused.
        int _iFoucsIndex = 0;
        for (int i = 0; i < m_listMusicItemDataList.Count; ++i)
        {
            if (m_listMusicItemDataList[i].m_iMusicIndex == _pMusicItemData.m_iMusicIndex)
            {
                _iFoucsIndex = i;
                break;
            }
        }

        // set the item focus 
        m_listViewMusicList.SetFocus(_iFoucsIndex, null);

        // set focus null
        SGT.Global.MusicItemData = null;
    }
    #endregion

    #region ClistView
    public void InitListView()
    {
        // The callbacks are assigned before Init so that the view can query the count and fill
        // rows as soon as it is initialised.
        m_listViewMusicList.OnUpdateItem = OnUpdateItem;
        m_listViewMusicList.OnGetItemCount = OnGetItemCount;
		m_listViewMusicList.OnUpdateScrollViewDragging = OnUpdateScrollViewDragging;
        m_listViewMusicList.Init();

        m_listViewMusicList.SetFocus(0, null);
    }

    /// <summary>
    /// The index is used directly against m_listMusicItemDataList. A row object without a
    /// TsUIMusicItemController is left unchanged.
    /// </summary>
    public void OnUpdateItem(int index, GameObject go)
    {
        if (null == m_listMusicItemDataList)
            return;

        TsUIMusicItemController cItemController = go.GetComponent<TsUIMusicItemController>();
        if (null != cItemController)
        {
            cItemController.SetInfo(m_listMusicItemDataList[index]);
        }
    }

    public int OnGetItemCount()
    {
        if (null == m_listMusicItemDataList)
            return 0;

        return m_listMusicItemDataList.Count;
    }
	#endregion

	#region Scroll User Function
	public void OnUpdateScrollViewDragging(int _iIndex)
	{
	}

    /// <summary>
    /// Returns the first item with the given character. Having no match also returns 0, which is
    /// indistinguishable from a match at index 0.
    /// </summary>
    private int GetFirstIndexByCharacter(eCharacter _eCharacter)
    {
        int _iCnt = 0;
        for (int i = 0; i < m_listMusicItemDataList.Count; ++i)
        {
            if (_eCharacter == m_listMusicItemDataList[i].m_eCharacter)
            {
                _iCnt = i;
                break;
            }
        }

        return _iCnt;
    }

    /// <summary>
    /// The value is forwarded to the static event, and the null check avoids invoking it when there
    /// are no subscribers.
    /// </summary>
    public void OnValueChangeScrollBar(float _fValue)
    {
        if (null != OnValueChangeScrollBarEvent)
            OnValueChangeScrollBarEvent(_fValue);
    }

    private void OnSetFocusByCharacter(eCharacter _eCharacter)
    {
		Debug.Assert(null != m_listViewMusicList);
		
		// find index
        int _iIndex = GetFirstIndexByCharacter(_eCharacter);
        
		// set focus
		m_listViewMusicList.SetFocus(_iIndex, null);
    }
	#endregion

	#region Drag Focus Check
	/// <summary>
	/// This coroutine sets m_bBlockDrag for one second, then clears it.
	/// </summary>
	private IEnumerator BlockCheckDragging()
    {
        m_bBlockDrag = true;
        yield return new WaitForSeconds(1.0f);
        m_bBlockDrag = false;
    }
	#endregion
}
