/*
 * Builds the free-play song list each time the component is enabled and shows it in a CUIListView.
 * OnEnable calls Initialize, which clears the base class's music item list and fills it with one
 * TsMusicItemData per music table entry in the current language. It then runs the sort hook and
 * wires the list view's item and count callbacks to that list. Half a second later the view is
 * refocused on the song stored in SGT.Global.MusicItemData, which is then cleared. Scroll bar
 * values are forwarded to a static event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TsUIOutGameMainManager_Free : TsUIOutGameMainManager_Base
{
    public delegate void OnValueChangeScrollBarDelegate(float _fValue);
    /// <summary>
    /// Static, so one subscription receives scroll bar values raised by any instance of this class.
    /// </summary>
    public static event OnValueChangeScrollBarDelegate OnValueChangeScrollBarEvent;

    public CUIListView m_listViewMusicList;
    public UIPanel m_panelScrollView;
    public Transform m_trTweenPosition;

    /// <summary>
    /// BlockCheckDragging sets this true for one second, then false again.
    /// </summary>
    bool m_bBlockDrag = false;
    public float m_fMaxTweenPosition = 400f;

    
    void Start ()
    {
    }

    /// <summary>
    /// Runs on every enable, so the list is rebuilt from the tables each time the panel is shown,
    /// not only once.
    /// </summary>
    void OnEnable()
    {
        AddEvent();
        Initialize();
    }

    void OnDisable()
    {
        RemoveEvent();
        // CancelInvoke drops a still pending SetFocusSavedPosition so it cannot fire while the
        // panel is disabled; StopAllCoroutines ends any running BlockCheckDragging.
        CancelInvoke();
        StopAllCoroutines();
    }

    void AddEvent()
    {
    }

    void RemoveEvent()
    {
    }

    void Initialize()
    {
        SetMusicList();
    }

    void SetMusicList()
    {
        // Clearing first keeps songs from doubling when the panel is enabled again, and sorting
        // runs before InitListView so the view reads the final order.
        m_listMusicItemDataList.Clear();
        SetMusicList_Free();
        ExcuteCustomSort();
        InitListView();

        // 모든 곡 내지 노래방에서 나갔다가 되돌아 올 때 예전 포커싱 자리로 위치시킴
        Invoke("SetFocusSavedPosition", 0.5f);
    }
    /// <summary>
    /// Adds one item per entry of the music table's dictionary, using its key as the music index
    /// and text looked up for SGT.Global.Language; items follow the dictionary's enumeration order.
    /// </summary>
    protected void SetMusicList_Free()
    {
        const int iFreeFlag = 1000;

        // Data Table Load
        var tableMusic              = SGT.Table.GetTable<MusicTable>();
        var tableMusicInfo          = SGT.Table.GetTable<MusicInfoTable>();
        var tableAlbum              = SGT.Table.GetTable<AlbumTable>();
        var tableAlbumInfo          = SGT.Table.GetTable<AlbumInfoTable>();

        Debug.Assert(null != tableMusic);
        Debug.Assert(null != tableMusicInfo);
        Debug.Assert(null != tableAlbum);
        Debug.Assert(null != tableAlbumInfo);

        // List Add
        int iMusicIndex = 0;
        MusicData   musicData = null;
        MusicInfoData musicInfoData = null;
        AlbumData   albumData = null;
        AlbumInfoData albumInfoData = null;

        foreach (var item in tableMusic.DicMusicTable)
        {
            iMusicIndex = item.Key;
            musicData = item.Value;
            musicInfoData   = tableMusicInfo.GetMusicInfoData( SGT.Global.Language , iMusicIndex );
            albumData       = tableAlbum.GetAlbumData(item.Value.iAlbumIndex);
            albumInfoData   = tableAlbumInfo.GetAlbumInfoData( SGT.Global.Language , musicData.iAlbumIndex );
            m_listMusicItemDataList.Add(new TsMusicItemData( ref musicData, ref musicInfoData ));                                                
        }
    }

    /// <summary>
    /// Appends six fixed entries numbered 1 to 6 by the pre-increment, without clearing the list
    /// first.
    /// </summary>
    protected void SetTempMusicList_Free()
    {
        int iMusicIndex = 0;
        // 비트매니아 칼라  
        m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0001", "하루하루", "빅뱅", 1, 3, 0));
        m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0002", "미스터", "카라", 1, 3, 0));
        m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0003", "A", "레인보우", 1, 3, 0));
        m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0004", "Chu", "FX", 1, 3, 0));
        m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0005", "쏘리쏘리", "수퍼주니어", 1, 3, 0));
        m_listMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++iMusicIndex, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0006", "투나잇", "빅뱅", 1, 3, 0));
    }

    void ExcuteCustomSort()
    {
    }

    /// <summary>
    /// Sorts the shared list in place with the given comparison; List.Sort is not stable, so items
    /// that compare equal may swap places.
    /// </summary>
    void ExcuteCustomSort(Comparison<TsMusicItemData> _onCustomSort)
    {
        if (null != m_listMusicItemDataList)
        {
            m_listMusicItemDataList.Sort(_onCustomSort);
        }
    }

    void RefreshListView()
    {
        // Refresh Song List View
        TsUtil.Assert(null != m_listMusicItemDataList, "m_listMusicItemDataList is null");
        m_listViewMusicList.Refresh();  
    }

    /// <summary>
    /// Matches by m_iMusicIndex rather than by reference, because SetMusicList made new item
    /// objects. For example, a saved song whose index sits at list position 3 gives SetFocus(3);
    /// with no match focus goes to row 0. Clearing the global afterwards makes the restore happen
    /// only once.
    /// </summary>
    void SetFocusSavedPosition()
    {
        if(SGT.Global.MusicItemData == null)
            return;
        
        TsMusicItemData tempData = SGT.Global.MusicItemData;
        int iIndex = 0;
        
        for(int i = 0; i < m_listMusicItemDataList.Count; ++i)
        {
            if (m_listMusicItemDataList[i].m_iMusicIndex == tempData.m_iMusicIndex)
            {
                iIndex = i;
                break;
            }
        }
        m_listViewMusicList.SetFocus(iIndex);
        SGT.Global.MusicItemData = null;
    }

// UIMusicListView
    public void InitListView()
    {
        // Hands the view this manager's callbacks before Init, then focuses row 0; the saved
        // position, if any, replaces that focus half a second later.
        m_listViewMusicList.OnUpdateItem = OnUpdateItem;
        m_listViewMusicList.OnGetItemCount = OnGetItemCount;
        m_listViewMusicList.OnUpdateScrollViewDragging = OnUpdateScrollViewDragging;
        m_listViewMusicList.Init();
        m_listViewMusicList.SetFocus(0);
    }

    // CUIListView Callback 함수
    public void OnUpdateItem(int index, GameObject go)
    {
        // The index is used unchecked, so it must be below the count OnGetItemCount reports. A row
        // object without TsUIMusicItemController is left unchanged.
        if (null == m_listMusicItemDataList) return;

        // Reset UIListPanelDataContainerItem Correctly.
        TsUIMusicItemController uiMusicItemController = go.GetComponent<TsUIMusicItemController>();
        if (null != uiMusicItemController)
        {
            uiMusicItemController.SetInfo(m_listMusicItemDataList[index]);
        }
    }

    // CUIListView Callback 함수
    public int OnGetItemCount()
    {
        if (null == m_listMusicItemDataList) return 0;
        return m_listMusicItemDataList.Count;
    }

    public void OnUpdateScrollViewDragging(int _iIndex)
    {
    }

    /// <summary>
    /// Linear scan for the first position whose m_eCharacter matches. It returns 0 both when the
    /// first item matches and when none does; for characters [X, Y, Y] and Y the result is 1.
    /// </summary>
    int GetFirstIndexByCharacter(eCharacter _eCharacter)
    {
        int iFirstIndex = 0;
        for( int i = 0; i < m_listMusicItemDataList.Count; ++i)
        {
            if (_eCharacter == m_listMusicItemDataList[i].m_eCharacter)
            {
                iFirstIndex = i;
                break;
            }
        }
        return iFirstIndex;
    }

    public void OnValueChangeScrollBar(float _fValue)
    {
        // The null check avoids a NullReferenceException when nothing has subscribed.
        if (null != OnValueChangeScrollBarEvent)
        {
            OnValueChangeScrollBarEvent(_fValue);
        }
    }

    void OnSetFocusByCharacter(eCharacter _eCharacter)
    {
        Debug.Assert(null != m_listViewMusicList);
        // Set Focus When Character Button Clicked
        int iFirstIndex = GetFirstIndexByCharacter(_eCharacter);
        // Focus is set on the first matching index, or on index 0 when nothing matches.
        m_listViewMusicList.SetFocus(iFirstIndex);
    }


    /// <summary>
    /// WaitForSeconds counts scaled time, so the one second lasts longer when Time.timeScale is
    /// below 1 and does not end while it is 0.
    /// </summary>
    IEnumerator BlockCheckDragging()
    {
        m_bBlockDrag = true;

        yield return new WaitForSeconds(1.0f);
        m_bBlockDrag = false;
    }
}
