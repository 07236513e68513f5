/*
 * Shows the recently played songs as a scrolling list, and the Escape key returns to the main
 * screen. Each time the object is enabled, the rows are rebuilt: indexes from SGT.RecentMusic are
 * turned into TsMusicItemData through the music tables, newest entry first, optionally sorted, and
 * then handed to the CUIListView. The view pulls the row count and fills each row through
 * callbacks. After setup, the globally selected song is focused half a second later if it is in
 * the list, and an empty-state object is shown when there are no rows. Scroll bar changes are
 * forwarded to a static event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TsUIOutGameMainManager_History : TsUIOutGameMainManager_Base
{
    public delegate void OnValueChangeScrollBarDelegate(float _fValue);
    /// <summary>
    /// Static, so one subscriber list is shared by every instance of this class; handlers stay
    /// registered until they remove themselves.
    /// </summary>
    public static event OnValueChangeScrollBarDelegate OnValueChangeScrollBarEvent;

    public CUIListView m_listViewMusicList;
    public UIPanel m_panelScrollView;
    public Transform m_trTweenPosition;
    /// <summary>
    /// Shown only while the music list has no rows, as decided by CheckEmpty after each rebuild.
    /// </summary>
    public GameObject m_goEmpty;
    /// <summary>
    /// Set to true for one second by BlockCheckDragging.
    /// </summary>
    private bool m_bBlockDrag;
    /// <summary>
    /// Defaults to 400 unless the serialized value in the scene overrides it.
    /// </summary>
    public float m_fMaxTweenPosition = 400;

    /// <summary>
    /// Row index of the globally selected song in the current list, or -1 when that song is not in
    /// the list; SetFocusSavedPosition scrolls only for values of 0 or more.
    /// </summary>
    private int m_iSavedIndex = -1;
    /// <summary>
    /// Filled only by SetTempMusicList_Recent and kept apart from the rows that the list view
    /// displays.
    /// </summary>
    protected List<TsMusicItemData> m_listTempMusicItemDataList = new List<TsMusicItemData>();

    void Start()
    {
    }

    void OnEnable()
    {
        // Events are hooked up before Initialize, so handlers are already in place while the list
        // is rebuilt.
        AddEvent();
        // Runs on every enable, so the list reflects the recent-music record each time the panel
        // is shown again.
        Initialize();
    }

    void OnDisable()
    {
        RemoveEvent();
        // Cancels a pending SetFocusSavedPosition call from CheckSelected, so a disabled panel
        // does not scroll half a second later.
        CancelInvoke();
        StopAllCoroutines();
    }

    void Update()
    {
        // Returns early if the object is not active in the hierarchy, so the back key is ignored
        // while this panel is hidden.
        if (gameObject == null) return;
        if (gameObject.activeInHierarchy == false) return;

        // The Escape key, which Unity also reports for the Android back button, returns to the
        // main screen only when no popup is open and no panel that handles the back key is open.
        // Those take the key first.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (SGT.UIOutGame.IsActiveAnyPopup()) return;
            if (SGT.UIOutGame.IsActiveAnyPanelWithHWBackKey()) return;
            OnActiveMain();
        }
    }

    private void AddEvent()
    {
    }

    private void RemoveEvent()
    {
    }

    private void Initialize()
    {
        // The saved index is reset before the rebuild, so a row index from an earlier visit cannot
        // be focused in a list that may have changed since then.
        m_iSavedIndex = -1;
        SetMusicList();
    }

    /// <summary>
    /// The order of steps matters. Rows must exist before sorting, the view must be initialized
    /// before CheckSelected schedules its delayed focus, and that delayed focus replaces the focus
    /// on row 0 set by InitListView.
    /// </summary>
    private void SetMusicList()
    {
        // The display list is cleared first because SetMusicList_Recent only appends.
        m_listMusicItemDataList.Clear();

        SetTempMusicList_Recent();
        SetMusicList_Recent();

        // 커스텀 정렬 수행
        ExcuteCustomSort();

        InitListView();

        CheckSelected();

        CheckEmpty();
    }

    /// <summary>
    /// Counts of zero or less show the empty-state object; any row hides it.
    /// </summary>
    private void CheckEmpty()
    {
        if (m_listMusicItemDataList.Count <= 0)
        {
            TsUtil.Activate(m_goEmpty, true);
        }
        else
        {
            TsUtil.Activate(m_goEmpty, false);
        }
    }

    /// <summary>
    /// Rebuilds the separate temp list from scratch. Each entry is given a sequential index by
    /// pre-incrementing a counter, so the first entry gets 1 and each later entry one more, up to
    /// 68 for the last.
    /// </summary>
    protected void SetTempMusicList_Recent()
    {
        // Clearing first keeps repeated enables from appending a second copy of the entries.
        m_listTempMusicItemDataList.Clear();
      
        int index = 0;
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0001", "하루하루", "빅뱅", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0002", "미스터", "카라", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0003", "A", "레인보우", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0004", "Chu", "FX", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0005", "쏘리쏘리", "수퍼주니어", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0006", "투나잇", "빅뱅", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Ventilator_TEST", "Cycle75", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Leave me Alone_TEST", "Cycle75", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Ventilator", "Cycle75", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "SIN", "ESTi", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "D2", "FIRST AID", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "바람에게 부탁해", "Forte Escape", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "SON OF SUN (Extended Mix)", "Hosoe Shinji", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Nightmare", "M2U", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Space of Soul", "M2U", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Fermion", "Makou", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Hamsin", "Makou", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "StreetLight", "Nauts", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Leave me Alone", "NieN", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Rage Of Demon", "NieN", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Dual Strikers (Rock Planet Mix)", "PlanetBoom", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Heart of Witch", "7 Sequence", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Your Own MIRACLE", "Ruby Tuesday", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Black Swan", "TAK", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "피아노 협주곡 1번", "WavFactory", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Thor", "XeoN", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Thor : Extended Mix", "XeoN", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_djmax", "Whiteblue", "zts", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Honey Honey (Normal)", "Eve", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "sO mUCH iN LUV (Normal)", "3rd Coast", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Cosmic Fantastic Lovesong (Normal)", "DINY", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Bye Bye Love (Normal)", "3rd Coast", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Dancing Queen (Hard)", "Tyra", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Canon Rock (Normal)", "Lfender", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Rhythm (Normal)", "Rb.Duke", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Can Can (Hard)", "Lfender", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Streetlight (Hard)", "Nauts", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Honey Honey (Hard)", "Eve", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Up Down (Hard)", "Daybreak", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "sO mUCH iN LUV (Hard)", "3rd Coast", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Cosmic Fantastic Lovesong (Hard)", "DINY", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Canon Rock (Hard)", "Lfender", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Rhythm (Hard)", "Rb.Duke", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Bye Bye Love (Hard)", "3rd Coast", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Can Can (Crazy)", "Lfender", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Dancing Queen (Normal)", "Tyra", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Streetlight (Normal)", "Nauts", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Up Down (Normal)", "Daybreak", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Symphony From The Rock World (Hard)", "A-tracks", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Symphony From The Rock World (Crazy)", "A-tracks", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "SunsetRider (Hard)", "Nauts", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "SunsetRider (Crazy)", "Nauts", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "IKARUS (Hard)", "NieN", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "IKARUS (Crazy)", "NieN", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Get On Top (Normal)", "Planetboom", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Get On Top (Hard)", "Planetboom", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Symphony No.40 (Mozart) (Normal)", "A-Tracks", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Symphony No.40 (Mozart) (Hard)", "A-Tracks", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Miles (Normal)", "Electronic Boutique", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Miles (Hard)", "Electronic Boutique", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "HoneySummer (Normal)", "NSYoonG", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "HoneySummer (Hard)", "NSYoonG", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Stay With Me (Normal)", "Ruby Tuesday", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Stay With Me (Hard)", "Ruby Tuesday", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Starlight Moonlight (Normal)", "Secret", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "Starlight Moonlight (Hard)", "Secret", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "YooHoo (Normal)", "Secret", 1, 3, 0));
        m_listTempMusicItemDataList.Add(new TsMusicItemData(TsMusicItemData.eType.Music, ++index, TsMusicItemData.eButtonType.Playable, string.Empty, "album_0009", "YooHoo (Hard)", "Secret", 1, 3, 0));
    }

    /// <summary>
    /// Appends one row for each recent music index that resolves to a MusicData entry. Indexes that
    /// do not resolve are skipped silently, and a null recent list adds nothing, which leaves the
    /// display list empty.
    /// </summary>
    protected void SetMusicList_Recent()
    {
        List<int> listMusicIndex = SGT.RecentMusic.GetRecentMusicList();
        if (listMusicIndex == null)
        {
            return;
        }

        // All four tables are fetched once, before the loop, rather than once per entry.
        MusicTable musicTable = SGT.Table.GetTable<MusicTable>();
        MusicInfoTable musicInfoTable = SGT.Table.GetTable<MusicInfoTable>();
        AlbumTable albumTable = SGT.Table.GetTable<AlbumTable>();
        AlbumInfoTable albumInfoTable = SGT.Table.GetTable<AlbumInfoTable>();

        Debug.Assert(!(null == musicTable));
        Debug.Assert(!(null == musicInfoTable));
        Debug.Assert(!(null == albumTable));
        Debug.Assert(!(null == albumInfoTable));

        int iMusicIndex = 0;
        MusicData musicData = null;
        MusicInfoData musicInfoData = null;
        AlbumData albumData = null;
        AlbumInfoData albumInfoData = null;

        // The recent list is walked from its last element to its first, so a record of [5, 9, 2]
        // becomes rows for 2, 9, 5. Its last element ends up at the top of the display list.
        for (int i = listMusicIndex.Count - 1; i >= 0; i--)
        {
            musicData = musicTable.GetMusicData(listMusicIndex[i]);
            if (musicData != null)
            {
                iMusicIndex = musicData.iMusicIndex;
                // The info lookups use the current SGT.Global.Language, so text built from them
                // follows the language that was active when the list was rebuilt.
                musicInfoData = musicInfoTable.GetMusicInfoData(SGT.Global.Language, iMusicIndex);
                albumData = albumTable.GetAlbumData(musicData.iAlbumIndex);
                albumInfoData = albumInfoTable.GetAlbumInfoData(SGT.Global.Language, musicData.iAlbumIndex);

                // Only the music data and its language info go into the row; the album lookups
                // above do not feed into it.
                m_listMusicItemDataList.Add(new TsMusicItemData(ref musicData, ref musicInfoData));
            }
        }
    }

    private void ExcuteCustomSort()
    {
    }

    /// <summary>
    /// Sorts the display list in place with the given comparison. List.Sort is not stable, so rows
    /// that compare as equal may change order.
    /// </summary>
    private void ExcuteCustomSort(System.Comparison<TsMusicItemData> _onCustomSort)
    {
        if (m_listMusicItemDataList != null)
        {
            m_listMusicItemDataList.Sort(_onCustomSort);
        }
    }

    /// <summary>
    /// Asks the list view to redraw from the current data without running Init again, so its
    /// callbacks must already have been set by InitListView.
    /// </summary>
    private void RefreshListView()
    {
        TsUtil.Assert(!(null == m_listMusicItemDataList), "m_listMusicItemDataList is null");
        m_listViewMusicList.Refresh();
    }

    /// <summary>
    /// Finds the first row whose music index matches the globally selected item, then schedules the
    /// focus half a second later. The delay is scheduled even when nothing matches, and in that
    /// case SetFocusSavedPosition does nothing.
    /// </summary>
    private void CheckSelected()
    {
        if (SGT.Global.MusicItemData == null) return;

        // The global item is cast without a type check, so it must hold a TsMusicItemData whenever
        // it is not null.
        TsMusicItemData selectedItem = (TsMusicItemData)SGT.Global.MusicItemData;

        for(int i=0; i<m_listMusicItemDataList.Count; i++)
        {
            if(m_listMusicItemDataList[i].m_iMusicIndex == selectedItem.m_iMusicIndex)
            {
                m_iSavedIndex = i;
                break;
            }
        }

        // The call is looked up by method name as a string, so renaming SetFocusSavedPosition
        // breaks it without a compile error. The pending call is cancelled by CancelInvoke in
        // OnDisable.
        Invoke("SetFocusSavedPosition", 0.5f);
    }

    private void SetFocusSavedPosition()
    {
        if (m_iSavedIndex >= 0)
        {
            m_listViewMusicList.SetFocus(m_iSavedIndex);
        }
    }

    /// <summary>
    /// Sets the callbacks before Init because the view reads the row count and fills rows through
    /// them. It then focuses row 0, which CheckSelected may later replace with the saved row.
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
    /// Called by the list view for each visible row with the row's data index. A row object without
    /// a TsUIMusicItemController is left as it was.
    /// </summary>
    public void OnUpdateItem(int index, GameObject go)
    {
        if (m_listMusicItemDataList == null)
        {
            return;
        }

        TsUIMusicItemController controller = go.GetComponent<TsUIMusicItemController>();

        if (null != controller)
        {
            // Index is not range-checked here; it relies on the view asking only for indexes below
            // the count given by OnGetItemCount.
            controller.SetInfo(m_listMusicItemDataList[index]);
        }
    }

    /// <summary>
    /// Reports zero rows when the list is null, so the view builds no items instead of failing.
    /// </summary>
    public int OnGetItemCount()
    {
        if (m_listMusicItemDataList == null)
        {
            return 0;
        }

        return m_listMusicItemDataList.Count;
    }

    ///-------------------------------------------------------------------------------------------------
    /// <summary>
    /// 항상 호출되므로 함수 사용에 주의할 것.
    /// </summary>
    ///-------------------------------------------------------------------------------------------------

    public void OnUpdateScrollViewDragging(int _iIndex)
    {
    }

    /// <summary>
    /// Linear search for the first row with the given character. It returns 0 both when that row is
    /// first and when nothing matches, including an empty list, so callers cannot tell these cases
    /// apart.
    /// </summary>
    private int GetFirstIndexByCharacter(eCharacter _eCharacter)
    {
        int iIndex = 0;

        for (int i = 0; i < m_listMusicItemDataList.Count; i++)
        {
            if (_eCharacter == m_listMusicItemDataList[i].m_eCharacter)
            {
                iIndex = i;
                break;
            }
        }

        return iIndex;
    }

    /// <summary>
    /// Passes the scroll bar value to every subscriber of the static event, and does nothing when
    /// there are none.
    /// </summary>
    public void OnValueChangeScrollBar(float _fValue)
    {
        if(OnValueChangeScrollBarEvent != null)
        {
            OnValueChangeScrollBarEvent(_fValue);
        }
    }

    private void OnSetFocusByCharacter(eCharacter _eCharacter)
    {
        Debug.Assert(!(null == m_listViewMusicList));

        // The search runs on the current display order, so the row found depends on whether the
        // list has been sorted.
        int iIndex = GetFirstIndexByCharacter(_eCharacter);

        // Focus goes to the first matching row; with no match that is row 0.
        m_listViewMusicList.SetFocus(iIndex);
    }

    /// <summary>
    /// Coroutine that keeps m_bBlockDrag true for one second of scaled game time, because
    /// WaitForSeconds follows Time.timeScale. It is stopped by StopAllCoroutines in OnDisable.
    /// </summary>
    IEnumerator BlockCheckDragging()
    {
        m_bBlockDrag = true;
        yield return new WaitForSeconds(1f);
        m_bBlockDrag = false;
    }

}
