/*
 * Drives a tour main screen: a horizontally scrolling list with one page per tour day (each
 * holding that day's songs), plus an optional last page that shows the overall top ranking.
 * Callers first supply server data through SetTourTrack, SetTourRank and SetTourDailyRank, then
 * call InitListView, which builds per-day song data from local tables, wires the list view
 * callbacks and focuses the current day. UpdateTick then keeps the stored server time current,
 * refreshes every visible item's timer and re-reads the centered page into the header labels. When
 * a song is tapped, it is routed through a download, update or ad-registration step or a server
 * play check, and then the song-select popup opens. Song thumbnails are loaded asynchronously and
 * shared through a reference-counted cache keyed by load path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Text = UnityEngine.UI.Text;

public class MainPage_MainStage : MonoBehaviour
{
    #region SERIALIZE_FIELD

    [SerializeField] private GameObject m_goTrophy;

    [SerializeField] private GameObject m_goMusicList;

    [SerializeField] private GameObject m_goDailyRank;

    [SerializeField] private GameObject m_goFinalRank;

    [SerializeField] private GameObject m_goBreakTime;

    [SerializeField] private GameObject m_goFinalResult;

    [SerializeField] private GameObject m_goLeftArrow;

    [SerializeField] private GameObject m_goRightArrow;

    [SerializeField] private UILabel m_lbDay;

    [SerializeField] private UILabel m_lbStateLocked;

    [SerializeField] private UILabel m_lbStateClose;

    [SerializeField] private UILabel m_lbStateOpenTime;

    [SerializeField] private UILabel m_lbStateOpenTimeValue;

    [SerializeField] private UILabel m_lbStateRemainTime;

    [SerializeField] private UILabel m_lbStateRemainTimeValue;

    [SerializeField] private UILabel m_lbStateTodaySong;

    [SerializeField] private UILabel m_lbDailyRank;

    [SerializeField] private UILabel m_lbDailyTotalScore;

    [SerializeField] private GameObject m_rankSourceItem;

    [SerializeField] private Transform[] m_dailyRankRoot;

    [SerializeField] private TsUIItemTourRankingController[] m_totalRank; // 순서는 0 1 2 

    [SerializeField] private TsUIItemTourRankingController[] m_finalResultRank;

    [SerializeField] private UIMyTourInfo m_tourInfo;

    [SerializeField] private CUIListView m_listViewMusicList;

    #endregion

    /// <summary>
    /// Server day list; its order defines page order, and index i here matches index i of
    /// m_listMusicItemTourList for every real day page.
    /// </summary>
    private List<tour.tourTrackList> m_tourTrackList;

    private List<tour.tourRankData> m_tourRankList;

    private Dictionary<int, tour.trackRank> m_tourDailyList;

    /// <summary>
    /// Page models built by SetMusicList, one per server day, plus at most one trailing entry with
    /// m_trackIdx -1 (the final-ranking page) appended by SetLastPage.
    /// </summary>
    private List<TsTourTracks> m_listMusicItemTourList = new List<TsTourTracks>();

    /// <summary>
    /// Item controllers gathered from the list view's pooled objects in InitListView; UpdateTick
    /// iterates them, and OnDisable destroys their objects and empties the list.
    /// </summary>
    private List<TsUIItemTourMainController> m_listController = new List<TsUIItemTourMainController>();

    /// <summary>
    /// Latest server time in ticks, set only by UpdateTick; SetState and the focus search compare
    /// the zone-converted start and end times against it, so before the first tick every day is
    /// judged against time 0.
    /// </summary>
    private long m_svrTime = 0;
    /// <summary>
    /// Set while a play-check request is in flight so that OnMessageItem ignores further taps;
    /// cleared on success, or on error only after the error popup closes.
    /// </summary>
    private bool m_apiCallBlockedClick = false;
    /// <summary>
    /// Page index of the day whose play check is pending; OnRecvTourPlayCheck uses it to locate the
    /// song again.
    /// </summary>
    private int m_apiCallSelectDailyArrayIdx = -1;  // 선택된 y 축 인덱스
    private int m_apiCallSelectMusicIdx = -1;       // 선택된 x 축 인덱스
    [SerializeField] private TsUITourPopupManager_SelectMusic m_selectMusic = null;
    
    /// <summary>
    /// Song chosen by the last store action (download, update or ad registration); OnEvent_RegAD
    /// and OnComplete act on it after the asynchronous step ends.
    /// </summary>
    private TsMusicItemData m_cMusicItemData = null;

    public Action<string, string> DelegateOnMessage { get; set; }

    /// <summary>
    /// Server Idx of the day shown in the header, or -1 while the final-ranking page is selected.
    /// </summary>
    public int SelectTourDailyIdx { get; private set; }

    /// <summary>
    /// One-based position of the selected day page; it is left unchanged when the final-ranking
    /// page is selected.
    /// </summary>
    public int Day { get; private set; }

    /// <summary>
    /// Reference to the sorted list passed to SetTotalRank, handed to the final-ranking page when
    /// the list view fills it.
    /// </summary>
    private List<tour.trackTopRank> m_listTotalRank;

    /// <summary>
    /// Only the break-time and final-result panels react to the mode; DAILY_RANK hides both and
    /// leaves the music list visible.
    /// </summary>
    public enum MainPageMode
    {
        DAILY_RANK = 0,
        BREAK_TIME,
        FINAL_RESULT
    }

    /// <summary>
    /// Thumbnail cache keyed by load path; each entry tracks load state, waiting callbacks and how
    /// many requests share the texture.
    /// </summary>
    private Dictionary<string, LoadedTexture> m_dicLoader = new Dictionary<string, LoadedTexture>();

    #region SET_FUNC

    public void SetTourTrack(List<tour.tourTrackList> listTour)
    {
        m_tourTrackList = listTour;
    }

    public void SetTourRank(List<tour.tourRankData> listTour)
    {
        m_tourRankList = listTour;
    }

    public void SetTourDailyRank(Dictionary<int, tour.trackRank> tourDailyList)
    {
        m_tourDailyList = tourDailyList;
    }

    #endregion

    /// <summary>
    /// Sets the fixed captions once and caches the song-select popup so that SetState can push the
    /// live countdown into it while it is open.
    /// </summary>
    private void Awake()
    {
        m_lbStateOpenTime.text = TsUtil.GetSystemString(eSystemStringType.Tour_CODE_Main_DayStart);
        m_lbStateRemainTime.text = TsUtil.GetSystemString(eSystemStringType.Tour_CODE_Main_DayRemain);
        m_selectMusic = SGT.UITour.PopupInstance<TsUITourPopupManager_SelectMusic>(TsUITourPopupManager.eOutGamePopup.SelectMusic);
    }

    private void OnEnable()
    {
        m_goTrophy.SetActive(true);
    }

    /// <summary>
    /// Destroys the item objects gathered by InitListView and clears the thumbnail cache; thumbnail
    /// loads still running when this happens find no entry on completion and are ignored.
    /// </summary>
    private void OnDisable()
    {
        for (int i = 0; i < m_listController.Count; i++)
        {
            DestroyImmediate(m_listController[i].gameObject);
        }
        m_listController.Clear();
        m_dicLoader.Clear();

        m_goTrophy.SetActive(false);
    }

    /// <summary>
    /// The music list is always turned on, whatever the mode.
    /// </summary>
    public void SetMainPage(MainPageMode mode)
    {
        m_goMusicList.SetActive(true);
        m_goBreakTime.SetActive(mode == MainPageMode.BREAK_TIME);
        m_goFinalResult.SetActive(mode == MainPageMode.FINAL_RESULT);
    }

    /// <summary>
    /// Rebuilds the header for the page at index: the final-ranking entry (m_trackIdx -1) hides all
    /// day labels and shows the final-rank panel, while a day page derives its state from m_svrTime
    /// against the previous day's end and its own start and end.
    /// </summary>
    public void SetState(int index)
    {
        if (null != m_tourTrackList)
        {
            if (m_listMusicItemTourList[index].m_trackIdx == -1)
            {
                m_lbStateLocked.gameObject.SetActive(false);
                m_lbStateClose.gameObject.SetActive(false);
                m_lbStateOpenTime.gameObject.SetActive(false);
                m_lbStateRemainTime.gameObject.SetActive(false);
                m_lbStateTodaySong.gameObject.SetActive(false);

                m_goDailyRank.SetActive(false);
                m_goFinalRank.SetActive(true);
                m_lbDay.gameObject.SetActive(false);
                SelectTourDailyIdx = -1;
            }
            else
            {
                var svrStartTime = TourUtils.ToZoneTimeTicks(m_tourTrackList[index].Start_time);
                var svrEndTime = TourUtils.ToZoneTimeTicks(m_tourTrackList[index].End_time);
                // The first day has no previous day, so 0 is passed as its previous end time.
                var PrevEndTime = (index - 1) >= 0 ? TourUtils.ToZoneTimeTicks(m_tourTrackList[(index - 1)].End_time) : 0;

                var state = TourState.GetState(m_svrTime, PrevEndTime, svrStartTime, svrEndTime);
                m_lbStateLocked.gameObject.SetActive(state == TourState.eStateOpen.LOCKED);
                m_lbStateClose.gameObject.SetActive(state == TourState.eStateOpen.CLOSED);
                m_lbStateOpenTime.gameObject.SetActive(state == TourState.eStateOpen.READY);
                m_lbStateRemainTime.gameObject.SetActive(state == TourState.eStateOpen.OPEN);
                m_lbStateTodaySong.gameObject.SetActive(true);
                m_lbDay.gameObject.SetActive(true);

                m_goDailyRank.SetActive(true);
                m_goFinalRank.SetActive(false);

                // By default the countdown runs to the day's end and is clamped to zero once that
                // has passed; READY replaces it with the time left until the start.
                var remainTimeSpan = new TimeSpan(m_svrTime < svrEndTime ? (svrEndTime - m_svrTime) : 0);
                if (state == TourState.eStateOpen.READY)
                {
                    var busy = TourUtils.ToZoneTimeTicks(m_tourTrackList[index].Start_time);
                    remainTimeSpan = new TimeSpan(m_svrTime < busy ? (busy - m_svrTime) : 0);
                }
                switch (state)
                {
                    case TourState.eStateOpen.LOCKED:
                        {
                            try
                            {
                                m_lbStateLocked.text = string.Format(TsUtil.GetSystemString(eSystemStringType.Tour_CODE_Main_DayWait), (index + 1));
                            }
                            catch
                            {
                                
                            }
                        }
                        break;
                    case TourState.eStateOpen.CLOSED:
                        m_lbStateClose.text = TsUtil.GetSystemString(eSystemStringType.Tour_CODE_Main_DayEnd);
                        break;
                    case TourState.eStateOpen.OPEN:
                        // TotalHours is cast to int, so spans longer than a day keep counting in
                        // hours: 26 h 5 min 3 s is shown as 26:05:03.
                        m_lbStateRemainTimeValue.text = string.Format("{0:00}:{1:00}:{2:00}", (int)remainTimeSpan.TotalHours, remainTimeSpan.Minutes, remainTimeSpan.Seconds);
                        break;
                    case TourState.eStateOpen.READY:
                        m_lbStateOpenTimeValue.text = string.Format("{0:00}:{1:00}:{2:00}", (int)remainTimeSpan.TotalHours, remainTimeSpan.Minutes, remainTimeSpan.Seconds);
                        break;
                }

                if (null != m_selectMusic && m_selectMusic.gameObject.activeSelf)
                {
                    // The open song-select popup gets the same countdown text as the header,
                    // whichever state it belongs to.
                    m_selectMusic.UpdateTick(string.Format("{0:00}:{1:00}:{2:00}", (int)remainTimeSpan.TotalHours, remainTimeSpan.Minutes, remainTimeSpan.Seconds));
                }

                m_lbDailyRank.text = TsUtil.GetRankWithSuffix(m_tourTrackList[index].My_rank);
                m_lbDailyTotalScore.text = m_listMusicItemTourList[index].TotalScore.ToString("N0");
                SelectTourDailyIdx = m_tourTrackList[index].Idx;
                Day = index + 1;
            }

            // The arrows hide at the list ends; after SetLastPage the final-ranking page becomes
            // the right end.
            m_goLeftArrow.SetActive(!(index == 0));
            m_goRightArrow.SetActive(!(index == m_listMusicItemTourList.Count - 1));
        }
    }

    /// <summary>
    /// Places one podium entry; the slot comes from the rank value itself (rank 2 goes to slot 1),
    /// and ranks outside 1 to 3 are ignored.
    /// </summary>
    public void SetTotalRank(long rank, eCountry country, string nickName)
    {
        if (rank >= 1 && rank <= 3)
        {
            m_totalRank[rank - 1].SetInfo(rank, country, nickName, false, -1);
        }
    }

    /// <summary>
    /// Sorts the given list in place by ascending Rank, fills up to three podium slots from its
    /// first entries and disables slots with no entry; a null list is treated as empty. The same
    /// sorted list then fills the final-result panel and is kept for the final-ranking page.
    /// </summary>
    public void SetTotalRank(List<tour.trackTopRank> totalRank)
    {
        if (totalRank == null)
        {
            totalRank = new List<tour.trackTopRank>();
        }
        totalRank.Sort((tour.trackTopRank x, tour.trackTopRank y) => {
            return x.Rank.CompareTo(y.Rank);
        });
        for (var i = 0; i < 3; ++i)
        {
            if (i < totalRank.Count)
            {
                SetTotalRank(totalRank[i].Rank, TourUtils.GetCountry(totalRank[i].U_country), TourUtils.GetDisPlayName(totalRank[i].U_id, totalRank[i].U_nick));
            }
            else
            {
                m_totalRank[i].Disable();
            }
        }
        SetFinalRank(totalRank);
        m_listTotalRank = totalRank;
    }

    /// <summary>
    /// Returns without changing anything if the user info table or its data is missing.
    /// </summary>
    public void SetMyTotalRank(tour.tourMyRank myTotalRank)
    {
        var table = SGT.Table.GetTable<UserInfoTable>();
        if (table == null)
        {
            return;
        }

        var userInfoData = table.GetUserInfoData();
        if (userInfoData == null)
        {
            return;
        }
        if (myTotalRank == null)
        {
            //record 정보가 없음. 내 정보가 표시되지 않지 않기 때문에내 정보 설정.
            //랭크 : "-"
            m_tourInfo.SetInfo("-", userInfoData.eCountrySymbol, TourState.GetNickName(userInfoData), 0 );
            m_tourInfo.ClearMedal();
        }
        else
        {
            // With a record, the rank gets its ordinal suffix and the medals come from the record;
            // without one, "-" is shown with score 0 and the medals are cleared.
            m_tourInfo.SetInfo(TsUtil.GetRankWithSuffix(myTotalRank.Rank), userInfoData.eCountrySymbol, TourState.GetNickName(userInfoData), myTotalRank.Score);
            m_tourInfo.SetMadals(myTotalRank.Medal);
        }
    }

    /// <summary>
    /// Appends the final-ranking entry (m_trackIdx -1) only if the last entry is not one already,
    /// so repeated calls add at most one. When init is false the list is refreshed and scrolled to
    /// that new last page.
    /// </summary>
    public void SetLastPage(bool init)
    {
        if (m_listMusicItemTourList == null || m_listMusicItemTourList.Count <= 0)
        {
            return;
        }

        if (m_listMusicItemTourList[m_listMusicItemTourList.Count - 1].m_trackIdx != -1)
        {
            TsTourTracks itemTourList = new TsTourTracks();
            itemTourList.m_trackIdx = -1;
            m_listMusicItemTourList.Add(itemTourList);

            if (init == false)
            {
                m_listViewMusicList.Refresh();
                m_listViewMusicList.SetFocus(m_listMusicItemTourList.Count - 1, null);
            }
        }
    }

    #region LISTVIEW

    /// <summary>
    /// Does nothing when init is false. Otherwise the order matters: page data is built first
    /// because Init queries OnGetItemCount, and the controllers are collected only after Init has
    /// created the item objects.
    /// </summary>
    public void InitListView(bool init = true)
    {
        if (init == true)
        {
            SetMusicList();

            Debug.Assert(null != m_listViewMusicList);
            m_listViewMusicList.OnUpdateItem = OnUpdateItem;
            m_listViewMusicList.OnGetItemCount = OnGetItemCount;
            m_listViewMusicList.OnUpdateScrollViewDragging = OnUpdateScrollViewDragging;

            m_listViewMusicList.Init();

            m_listController.Clear();
            m_listViewMusicList.GetAllObject((goItem) => {
                var scriptList = goItem.GetComponent<TsUIItemTourMainController>();
                scriptList.DelegateMessage = OnMessageItem;
                m_listController.Add(scriptList);
            });

            if (m_tourTrackList != null)
            {
                // Focus target: the first day flagged open; failing that, the day after the latest
                // already-ended day that is not the last day.
                var findIndex = m_tourTrackList.FindIndex(x => x.Open_flg == 1);
                if (findIndex < 0)
                {
                    // Example with five days and none open: if days 0 to 2 have ended, i=4 and i=3
                    // fail the time test and i=2 passes, so findIndex is 3. If all five have
                    // ended, i=4 is skipped as the last day and i=3 gives 4. If none has ended,
                    // findIndex stays -1 and nothing is focused.
                    for (var i = m_tourTrackList.Count - 1; i >= 0; i--)
                    {
                        var iTo = TourUtils.ToZoneTimeTicks(m_tourTrackList[i].End_time);
                        if (iTo < m_svrTime)
                        {
                            if (i < (m_tourTrackList.Count - 1))
                            {
                                findIndex = i + 1;
                                break;
                            }
                        }
                    }
                }

                if (findIndex >= 0)
                {
                    // 랭킹판 컨피그, 위치 조정 컨피그 기준으로 중앙 정렬
                    UICenterOnChild centerOnChild = m_listViewMusicList.ScrollView.GetComponent<UICenterOnChild>();
                    if (centerOnChild != null)
                    {
                        centerOnChild.SendMessage("Recenter", SendMessageOptions.DontRequireReceiver);

                        var centerObject = centerOnChild.centeredObject;
                        var centerItem = centerObject.GetComponent<TsUIItemTourMainController>();
                        if (centerItem != null)
                        {
                            // Moves the scroll view directly to the target page and recenters
                            // again so that centeredObject points to it before the header is
                            // refreshed.
                            ListDirectFocus(findIndex);
                            centerOnChild.SendMessage("Recenter", SendMessageOptions.DontRequireReceiver);
                            // The argument is not read; the call only copies the newly centered
                            // page into the header.
                            OnUpdateScrollViewDragging(0);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Repeats InitListView's focus search and recentering against the current data and server time
    /// without rebuilding anything, then refreshes the list so the items redraw.
    /// </summary>
    public void SetPosition()
    {
        // 랭킹된 위치로 이동.
        if (m_tourTrackList != null)
        {
            var findIndex = m_tourTrackList.FindIndex(x => x.Open_flg == 1);
            if (findIndex < 0)
            {
                for (var i = m_tourTrackList.Count - 1; i >= 0; i--)
                {
                    var iTo = TourUtils.ToZoneTimeTicks(m_tourTrackList[i].End_time);
                    if (iTo < m_svrTime)
                    {
                        if (i < (m_tourTrackList.Count - 1))
                        {
                            findIndex = i + 1;
                            break;
                        }
                    }
                }
            }

            if (findIndex >= 0)
            {
                // 랭킹판 컨피그, 위치 조정 컨피그 기준으로 중앙 정렬
                UICenterOnChild centerOnChild = m_listViewMusicList.ScrollView.GetComponent<UICenterOnChild>();
                if (centerOnChild != null)
                {
                    centerOnChild.SendMessage("Recenter", SendMessageOptions.DontRequireReceiver);

                    var centerObject = centerOnChild.centeredObject;
                    var centerItem = centerObject.GetComponent<TsUIItemTourMainController>();
                    if (centerItem != null)
                    {
                        ListDirectFocus(findIndex);
                        centerOnChild.SendMessage("Recenter", SendMessageOptions.DontRequireReceiver);
                        OnUpdateScrollViewDragging(0);
                    }
                }
            }

        }
        m_listViewMusicList.Refresh();
    }

    /// <summary>
    /// Called while the user drags and after programmatic focusing; the header always follows
    /// whichever item the center-on-child component holds, and the index argument is not used.
    /// </summary>
    private void OnUpdateScrollViewDragging(int index)
    {
        UICenterOnChild centerOnChild = m_listViewMusicList.ScrollView.GetComponent<UICenterOnChild>();
        GameObject item = centerOnChild.centeredObject;
        if (item != null)
        {
            var listItem = item.GetComponent<TsUIItemTourMainController>();
            if (listItem != null)
            {
                SetSelectInfo(listItem);
            }
        }
    }

    /// <summary>
    /// Does nothing until both the day list and the daily ranking have been supplied; the day
    /// caption uses the item's zero-based Index plus one.
    /// </summary>
    private void SetSelectInfo(TsUIItemTourMainController item)
    {
        if (m_tourDailyList == null || m_tourTrackList == null)
        {
            return;
        }

        if (item == null)
            return;

        m_lbDay.text = string.Format(TsUtil.GetSystemString(eSystemStringType.ZenvaLor_13000033), item.Index + 1);
        SetState(item.Index);
    }

    /// <summary>
    /// List view fill callback: the final-ranking entry receives the top-ranking list, while a day
    /// page receives its songs and then one thumbnail request per song, each result delivered into
    /// this same item controller.
    /// </summary>
    private void OnUpdateItem(int index, GameObject go)
    {
        if (m_listMusicItemTourList == null)
        {
            return;
        }

        TsUIItemTourMainController cTsUIStoreMusicItemController = go.GetComponent<TsUIItemTourMainController>();
        if (null != cTsUIStoreMusicItemController)
        {
            if (m_listMusicItemTourList[index].m_trackIdx == -1)
            {
                cTsUIStoreMusicItemController.SetItemInfo(index);
                cTsUIStoreMusicItemController.SetRankList(m_listTotalRank);
            }
            else
            {
                cTsUIStoreMusicItemController.SetItemInfo(index);
                cTsUIStoreMusicItemController.SetTrackList(m_listMusicItemTourList[index].DailyMuiscList);
                cTsUIStoreMusicItemController.Refresh();

                for (var i = 0; i < m_listMusicItemTourList[index].DailyMuiscList.Count; i++)
                {                    
                    SetTexture(m_listMusicItemTourList[index].DailyMuiscList[i], (path, texture) =>
                    {
                        cTsUIStoreMusicItemController.SetTexture(path, texture);
                    });
                }
            }
        }
    }

    /// <summary>
    /// Returns 0 when there is no page data, so the list view shows nothing.
    /// </summary>
    private int OnGetItemCount()
    {
        if (m_listMusicItemTourList == null)
        {
            return 0;
        }
        return m_listMusicItemTourList.Count;
    }

    /// <summary>
    /// Rebuilds the page models from scratch, one per server day in the same order, so page index
    /// and day index stay aligned. It stops early, leaving the list empty, if any of the four
    /// tables is missing.
    /// </summary>
    protected void SetMusicList()
    {
        m_listMusicItemTourList.Clear();

        var tableMusic = SGT.Table.GetTable<MusicTable>();
        var tableMusicInfo = SGT.Table.GetTable<MusicInfoTable>();
        var tableUserMusic = SGT.Table.GetTable<UserMusicTable>();
        var tableMusicReviewPoint = SGT.Table.GetTable<MusicReviewPointTable>();
        if (tableMusic == null || tableMusicInfo == null || tableUserMusic == null || tableMusicReviewPoint == null)
        {
            return;
        }

        int iMusicIndex = 0;
        MusicData dataMusic = null;
        MusicInfoData dataMusicInfo = null;
        MusicReviewPoint dataMusicReviewPoint = null;

        for (var i = 0; i < m_tourTrackList.Count; i++)
        {
            TsTourTracks itemTourList = new TsTourTracks();
            m_listMusicItemTourList.Add(itemTourList);

            itemTourList.m_trackIdx = m_tourTrackList[i].Idx;

            // A day whose server Idx is -1 gets a page entry with no song list.
            if (itemTourList.m_trackIdx == -1)
            {
                continue;
            }

            List<TsMusicItemData_Tour> listData = new List<TsMusicItemData_Tour>();

            var musicListInfo = TourUtils.GetMusicList((m_tourTrackList[i].Music_idx));
            bool refDiff1 = (m_tourTrackList[i].Difficulty1 == 1);
            bool refDiff2 = (m_tourTrackList[i].Difficulty2 == 1);
            bool refDiff3 = (m_tourTrackList[i].Difficulty3 == 1);
            bool refDiff4 = (m_tourTrackList[i].Difficulty4 == 1);

            for (var j = 0; j < musicListInfo.Count; j++)
            {
                iMusicIndex = musicListInfo[j];
                dataMusic = tableMusic.GetMusicData(iMusicIndex);
                dataMusicInfo = tableMusicInfo.GetMusicInfoData(SGT.Global.Language, iMusicIndex);
                dataMusicReviewPoint = tableMusicReviewPoint.GetMusicReviewPoint(iMusicIndex);

                // Songs missing from the music or music-info table are left out of the day, so a
                // page can hold fewer songs than the server listed.
                if (dataMusic == null || dataMusicInfo == null)
                {
                    continue;
                }
                refDiff1 = (m_tourTrackList[i].Difficulty1 == 1);
                refDiff2 = (m_tourTrackList[i].Difficulty2 == 1);
                refDiff3 = (m_tourTrackList[i].Difficulty3 == 1);
                // A difficulty counts as enabled when its server flag equals 1; the extra
                // difficulty also requires the song to be marked as an extra song.
                refDiff4 = (m_tourTrackList[i].Difficulty4 == 1) && dataMusic.bIsExtra == true;

                bool isNeedDownload = true;
                int iMusicDownLoadIndex = -1;
                UserMusicData dataUserMusic = null;
                // A download is needed unless the song is in the user's table and its file exists;
                // songs not in the user's table keep download index -1.
                if (tableUserMusic.DicUserMusicTable.TryGetValue(iMusicIndex, out dataUserMusic) == true)
                {
                    iMusicDownLoadIndex = dataUserMusic.iDownloadIndex;

                    // 클라이언트 테이블은 가지고 있는데(tableUsermusic), 음원이 없을 수도 있다.
                    if (SGT.File.ExistsMusicAllType(ref dataMusic, false, false) == true)    
                    {
                        isNeedDownload = false;
                    }
                }

                TsMusicItemData_Tour itemData = new TsMusicItemData_Tour(ref dataMusic, ref dataMusicInfo, ref dataMusicReviewPoint, iMusicDownLoadIndex, isNeedDownload);
                itemData.SetDifficultyExtra(TourUtils.GetDifficultyRank(m_tourDailyList, iMusicIndex, "difficulty4"), refDiff4);
                itemData.SetDifficultyLegend(TourUtils.GetDifficultyRank(m_tourDailyList, iMusicIndex, "difficulty3"), refDiff3);
                itemData.SetDifficultyPro(TourUtils.GetDifficultyRank(m_tourDailyList, iMusicIndex, "difficulty2"), refDiff2);
                itemData.SetDifficultyBasic(TourUtils.GetDifficultyRank(m_tourDailyList, iMusicIndex, "difficulty1"), refDiff1);
                itemData.LoadPath = TourUtils.GetLoadPath(itemData, true);
                listData.Add(itemData);
            }
            itemTourList.DailyMuiscList = listData;
        }
    }

    /// <summary>
    /// Stores the server time first, because SetState and the focus search read it. Every collected
    /// controller whose Index is a real day gets its timer updated; the final-ranking page's Index
    /// equals the number of days, so the range check skips it.
    /// </summary>
    public void UpdateTick(long svrTime, long tourStartTime, long tourExpireTime)
    {
        m_svrTime = svrTime;
        if (m_listViewMusicList != null && m_listViewMusicList.ScrollView != null)
        {
            TsUIItemTourMainController selectItem = null;
            var centeredObject = m_listViewMusicList.ScrollView.GetComponent<UICenterOnChild>().centeredObject;
            // If nothing is centered yet, a recenter is requested, but selectItem remains null for
            // this tick, so the header is refreshed on a later tick.
            if (centeredObject == null)
            {
                m_listViewMusicList.ScrollView.GetComponent<UICenterOnChild>().SendMessage("Recenter", SendMessageOptions.DontRequireReceiver);
            }
            if (centeredObject != null)
            {
                selectItem = centeredObject.GetComponent<TsUIItemTourMainController>();
            }

            for (var i = 0; i < m_listController.Count; i++)
            {
                int index = m_listController[i].Index;
                if (index >= 0 && index < m_tourTrackList.Count)
                {
                    // Here the previous track's End_time is used, and SetState passes the same
                    // End_time as its "previous end", so both give the same state for a day.
                    var prevEndTime = TourUtils.ToZoneTimeTicks(index > 0 ? m_tourTrackList[index - 1].End_time : 0);
                    var startTime = TourUtils.ToZoneTimeTicks(m_tourTrackList[index].Start_time);
                    var endTime = TourUtils.ToZoneTimeTicks(m_tourTrackList[index].End_time);
                    m_listController[i].UpdateTick(svrTime, prevEndTime, startTime, endTime);
                }
            }

            if (selectItem != null)
            {
                SetState(selectItem.Index);
            }
        }
    }

    #endregion

    #region EVENT

    /// <summary>
    /// Ignored while a play check is pending. Only the first day page containing the song is used.
    /// The song's store requirement picks the path: download or update goes through the download
    /// popup, ad registration first registers the song with the server, and Play sends a play
    /// check.
    /// </summary>
    private void OnMessageItem(int musicIndex, string param)
    {
        if (m_apiCallBlockedClick == true)
        {
            return;
        }

        for (int i = 0; i < m_listMusicItemTourList.Count; i++)
        {
            TsMusicItemData itemData = m_listMusicItemTourList[i].Find(musicIndex);
            if (itemData != null)
            {
                switch (TourUtils.IsRequireStore(itemData.m_iMusicIndex))
                {
                    case TourUtils.eStoreRequreType.Download:
                        m_cMusicItemData = itemData;
                        OnEvent_Download(m_cMusicItemData);
                        break;

                    case TourUtils.eStoreRequreType.Update:
                        m_cMusicItemData = itemData;
                        OnEvent_Update(m_cMusicItemData);
                        break;

                    case TourUtils.eStoreRequreType.RegAdAndDownload:
                        m_cMusicItemData = itemData;
                        ReqRegMusic_RegAD(itemData.m_iMusicIndex);
                        break;

                    case TourUtils.eStoreRequreType.Play:
                        {
                            // The block flag and both indices must be set before the request so
                            // that OnRecvTourPlayCheck can locate the song and no second tap can
                            // start another request.
                            m_apiCallBlockedClick = true;
                            m_apiCallSelectDailyArrayIdx = i;
                            m_apiCallSelectMusicIdx = musicIndex;
                            SGT.UIMain.ActivateWaiting(true);
                            SGT.API.ReqTourPlayCheck(SGT.API.TourMainReturn.Data.Idx, m_tourTrackList[m_apiCallSelectDailyArrayIdx].Idx, m_apiCallSelectMusicIdx, OnRecvTourPlayCheck, OnErrorTourPlayCheck, false);
                        }
                        break;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Shows the waiting indicator; both OnRecv_RegAD and OnError_RegAD hide it again.
    /// </summary>
    private void ReqRegMusic_RegAD(int _iMusicIndex)
    {
        SGT.UIMain.ActivateWaiting(true);

        // 버젼업 : 스토어 서버에서 구입에 대한 검증을 하지 않아서 곡 구매에 대한 신청만 해준다.
        SGT.API.ReqBuyMusic(eBuyType.RegMusic, _iMusicIndex, ePurchaseType.Limit, OnRecv_RegAD, OnError_RegAD, true);
    }

    private void OnRecv_RegAD(user.buyMusicReturn data)
    {
        SGT.UIMain.ActivateWaiting(false);
        OnEvent_RegAD();
    }

    /// <summary>
    /// Error code 12 is handled like success and continues to the download; any other code goes to
    /// the common error handler and the flow stops.
    /// </summary>
    private void OnError_RegAD(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
    {
        SGT.UIMain.ActivateWaiting(false);

        if (_errorRetCode.Code == 12)
        {
            // 이미 등록된 음악일 경우
            OnEvent_RegAD();
        }
        else
        {
            SGT.UIMain.OnErrorCommon(_errorRetCode, _bUseOpenPopup);
        }
    }

    /// <summary>
    /// Records the ad purchase locally for the pending song before starting its download.
    /// </summary>
    private void OnEvent_RegAD()
    {
        SGT.Data.BuyMusicForAD(m_cMusicItemData.m_iMusicIndex);
        OnEvent_Download(m_cMusicItemData);
    }

    /// <summary>
    /// If disk space is short, a notice popup is shown. If the music row is missing, it returns
    /// silently. If the file already exists, OnComplete runs at once with no popup; otherwise the
    /// download popup opens with OnComplete as its OK action.
    /// </summary>
    private void OnEvent_Download(TsMusicItemData data)
    {
        // 음원 다운로드 전 용량 체크
        if (SGT.File.IsAvailableDiskMemory(1) == true)
        {
            MusicTable TableMusic = SGT.Table.GetTable<MusicTable>();
            if (null == TableMusic)
            {
                return;
            }

            MusicData dataMusic = TableMusic.GetMusicData(data.m_iMusicIndex);
            if (null == dataMusic)
            {
                return;
            }

            if (true == SGT.File.ExistsMusicAllType(ref dataMusic, false, false))
            {
                OnComplete();
                return;
            }

            OnEventDownload(data, OnComplete, null);
        }
        else
        {
            var strMsg = TsUtil.GetSystemString(eSystemStringType.Store_Download_LowDiskCapacity);
            TsMonoSingleton<TsUITourManagerSGT>.Instance.OpenPopup(TsUITourPopupManager.eOutGamePopup.Ok,
                                                                                            strMsg);
        }
    }

    /// <summary>
    /// Unlike OnEvent_Download, this does not check for an existing file, so the download popup
    /// always opens when space and table data are present.
    /// </summary>
    private void OnEvent_Update(TsMusicItemData data)
    {
        // 음원 다운로드 전 용량 체크
        if (SGT.File.IsAvailableDiskMemory(1) == true)
        {
            MusicTable TableMusic = SGT.Table.GetTable<MusicTable>();
            if (null == TableMusic)
            {
                return;
            }

            MusicData dataMusic = TableMusic.GetMusicData(data.m_iMusicIndex);
            if (null == dataMusic)
            {
                return;
            }

            OnEventDownload(data, OnComplete, null);
        }
        else
        {
            var strMsg = TsUtil.GetSystemString(eSystemStringType.Store_Download_LowDiskCapacity);
            TsMonoSingleton<TsUITourManagerSGT>.Instance.OpenPopup(TsUITourPopupManager.eOutGamePopup.Ok,
                                                                                            strMsg);
        }
    }

    /// <summary>
    /// Marks the pending song as new and present on disk, records its download index and makes it
    /// the global current song. It then passes the song through OnMessageItem again, so the store
    /// check reruns with the updated state.
    /// </summary>
    private void OnComplete()
    {
        if (null != m_cMusicItemData)
        {
            MusicTable TableMusic = SGT.Table.GetTable<MusicTable>();
            TableMusic.ActivateMySongNewStatus(m_cMusicItemData.m_iMusicIndex, true);
            // 다운받기를 누르자마자 곡 등록이 되면  new 아이콘 이미지도 보이고, new 애니메이션이 적용되기 때문에 처리해줘야 함...
            m_cMusicItemData.m_bMySongNewStatus = true;

            UserMusicTable TableUserMusic = SGT.Table.GetTable<UserMusicTable>();
            TableUserMusic.RemarkDownloadIndex(m_cMusicItemData.m_iMusicIndex);

            m_cMusicItemData.m_bHasMusicFile = true;    // 파일이 없을 때만 여기로 들어오기 때문에 이렇게 처리해준다... 무식하지만 방법이 없다...

            SGT.Global.MusicItemData = m_cMusicItemData;

            // 스토어 곡 선택후 재생
            OnMessageItem(m_cMusicItemData.m_iMusicIndex, string.Empty);

        }
    }

    private void OnEventDownload(TsMusicItemData data, Action _onOK, Action _onCancel)
    {
        TsMonoSingleton<TsUITourManagerSGT>.Instance.OpenPopup(TsUITourPopupManager.eOutGamePopup.StoreMusic_Download, ref data, _onOK, _onCancel, null);
    }
    
    /// <summary>
    /// The result is matched to the song through the indices stored when the request was sent. The
    /// popup gets the four play counts and, when a daily ranking exists for the song, the user's
    /// score. The block flag, the music index and the waiting indicator are reset in every case.
    /// </summary>
    private void OnRecvTourPlayCheck(tour.playCheckReturn retPlayCheck)
    {
        var playBasic = retPlayCheck.Data.Basic;
        var playPro = retPlayCheck.Data.Pro;
        var playLegend = retPlayCheck.Data.Legend;
        var playExtra = retPlayCheck.Data.Extra;
        if (m_apiCallSelectMusicIdx >= 0)
        {
            TsMusicItemData musicItem = m_listMusicItemTourList[m_apiCallSelectDailyArrayIdx].Find(m_apiCallSelectMusicIdx);
            if(musicItem != null)
            {
                var selectMusicPopup = SGT.UITour.PopupInstance<TsUITourPopupManager_SelectMusic>(TsUITourPopupManager.eOutGamePopup.SelectMusic);
                if (selectMusicPopup != null)
                {
                    selectMusicPopup.SetPlayCount(playBasic, playPro, playLegend, playExtra);
                    tour.trackRank trankRank;
                    if (m_tourDailyList.TryGetValue((short)musicItem.m_iMusicIndex, out trankRank))
                    {
                        selectMusicPopup.SetMyRankInfo(trankRank.My_score);
                    }
                }
                SGT.UITour.OpenPopup(TsUITourPopupManager.eOutGamePopup.SelectMusic, ref musicItem, ()=> { 
                }, () => {                
                });
            }            
        }
        m_apiCallBlockedClick = false;
        m_apiCallSelectMusicIdx = -1;        
        SGT.UIMain.ActivateWaiting(false);
    }

    /// <summary>
    /// Shows the server's message unless the error code is -1, in which case a generic network
    /// message is used. Taps stay blocked until the popup is closed, because the flag is cleared in
    /// its callback.
    /// </summary>
    private void OnErrorTourPlayCheck(common.errorRetCode errCode, bool isPopup)
    {
        string msg = TsUtil.GetSystemString(eSystemStringType.Network_Check_Network_Common);
        if (errCode.Code != -1)
        {
            msg = errCode.Errmsg;
        }
        SGT.UIMain.OpenPopup(msg, () => {
            m_apiCallBlockedClick = false;
            m_apiCallSelectMusicIdx = -1;
        });

        SGT.UIMain.ActivateWaiting(false);
    }

    /// <summary>
    /// Jumps without animation by treating pages as 1280 units apart: index 2 gives a clip offset x
    /// of 2560 and a scroll view local x of -2560, while y is kept.
    /// </summary>
    private void ListDirectFocus(int index)
    {
        m_listViewMusicList.ScrollView.panel.clipOffset = new Vector3(1280 * index, 0);
        m_listViewMusicList.ScrollView.transform.localPosition = new Vector3(-1280 * index, m_listViewMusicList.ScrollView.transform.localPosition.y);
    }

    /// <summary>
    /// Looks for the pooled controller currently showing the requested page and animates centering
    /// onto it; returns null when no controller shows that page.
    /// </summary>
    private TsUIItemTourMainController CenterOnNoticeItem(int index)
    {
        var controllList = new List<TsUIItemTourMainController>(m_listController);
        var findIndex = controllList.FindIndex(x => x.Index == index);
        if (findIndex >= 0)
        {
            UICenterOnChild centerOnChild = m_listViewMusicList.ScrollView.GetComponent<UICenterOnChild>();

            centerOnChild.CenterOn(controllList[findIndex].transform);
            return controllList[findIndex];
        }
        return null;
    }

    #endregion

    /// <summary>
    /// 최종 1위2위3위 바닥에 출력되는 정보. 0 1 2
    /// </summary>
    private void SetFinalRank(List<tour.trackTopRank> totalRank)
    {
        // Unlike the podium, slots here are filled by list position; a missing entry shows rank
        // i+1, no country, "-" and score -1, and the score is cast to int.
        if (totalRank == null)
        {
            totalRank = new List<tour.trackTopRank>();
        }

        totalRank.Sort((tour.trackTopRank x, tour.trackTopRank y) => {
            return x.Rank.CompareTo(y.Rank);
        });


        for (var i = 0; i < 3; ++i)
        {
            if (i < totalRank.Count)
            {
                m_finalResultRank[i].SetInfo(totalRank[i].Rank, TourUtils.GetCountry(totalRank[i].U_country), TourUtils.GetDisPlayName(totalRank[i].U_id, totalRank[i].U_nick), true, (int)totalRank[i].Score);
            }
            else
            {
                m_finalResultRank[i].SetInfo(i + 1, eCountry.NONE, "-", true, -1);
            }
        }
    }

    #region MESSAGE
    /// <summary>
    /// Moves one page to the left unless the first page is centered; the header updates only if a
    /// controller showing the target page is found.
    /// </summary>
    public void OnMessageSongLeft()
    {
        UICenterOnChild centerOnChild = m_listViewMusicList.ScrollView.GetComponent<UICenterOnChild>();
        if (centerOnChild != null)
        {
            var centerItem = centerOnChild.centeredObject.GetComponent<TsUIItemTourMainController>();
            if (centerItem != null && centerItem.Index > 0)
            {
                TsUIItemTourMainController item = CenterOnNoticeItem(centerItem.Index - 1);
                if (item != null)
                {
                    SetSelectInfo(item);
                }
            }
        }
    }

    /// <summary>
    /// Moves one page to the right, where the upper bound includes the final-ranking page once
    /// SetLastPage has added it.
    /// </summary>
    public void OnMessageSongRight()
    {
        UICenterOnChild centerOnChild = m_listViewMusicList.ScrollView.GetComponent<UICenterOnChild>();
        if (centerOnChild != null)
        {
            var centerItem = centerOnChild.centeredObject.GetComponent<TsUIItemTourMainController>();
            if (centerItem != null && centerItem.Index < m_listMusicItemTourList.Count - 1)
            {
                TsUIItemTourMainController item = CenterOnNoticeItem(centerItem.Index + 1);
                if (item != null)
                {
                    SetSelectInfo(item);
                }
            }
        }
    }

    /// <summary>
    /// Forwards the tap to the owner through DelegateOnMessage; nothing happens when no handler is
    /// set.
    /// </summary>
    public void OnMessageTotalRank()
    {
        if (DelegateOnMessage != null)
        {
            DelegateOnMessage("click_totalRank", string.Empty);
        }
    }

    #endregion

    /// <summary>
    /// Cache entry for one thumbnail path: m_refCount counts the requests that share it, m_callBack
    /// collects the callbacks waiting while it loads, and m_loadingType tracks its load progress.
    /// </summary>
    private class LoadedTexture
    {
        public int m_refCount;
        public Texture m_texture;
        public Action<string, Texture> m_callBack;
        public LoadType m_loadingType;
    }

    public enum LoadType
    {
        Loading,
        Loaded,
        Failed
    }

    /// <summary>
    /// An empty load path answers at once with an empty path and null texture. A cached Loaded
    /// entry answers at once, and a Loading entry queues the callback. Only the first request for a
    /// path starts a load, and its entry begins in Loading, the enum's default value.
    /// </summary>
    private void SetTexture(TsMusicItemData _cMusicItemData, Action<string, Texture> callBack)
    {
        var strLoadPath = TourUtils.GetLoadPath(_cMusicItemData, true);
        if (string.IsNullOrEmpty(strLoadPath))
        {
            if (callBack != null)
            {
                callBack(string.Empty, null);
            }
            return;
        }

        LoadedTexture findLoad = null;
        if (m_dicLoader.TryGetValue(strLoadPath, out findLoad))
        {
            if (findLoad.m_loadingType == LoadType.Loaded)
            {
                findLoad.m_refCount++;
                if (callBack != null)
                {
                    callBack(strLoadPath, findLoad.m_texture);
                }
            }
            else if (findLoad.m_loadingType == LoadType.Loading)
            {
                findLoad.m_refCount++;
                findLoad.m_callBack += callBack;
            }
            return;
        }

        findLoad = new LoadedTexture();
        // The count starts at 0 because OnCompleteThumbnail adds one for this first request when
        // the load finishes: one extra request during loading gives 1, then 2 after completion.
        findLoad.m_refCount = 0;
        findLoad.m_callBack += callBack;
        m_dicLoader.Add(strLoadPath, findLoad);

        LoadThumbnail(_cMusicItemData);
    }

    private void ReleaseAvatar(string strAvatarPath)
    {
        if (strAvatarPath == string.Empty)
        {
            return;
        }

        LoadedTexture findLoad = null;
        if (m_dicLoader.TryGetValue(strAvatarPath, out findLoad))
        {
            findLoad.m_refCount--;
            if (findLoad.m_refCount == 0)
            {
                findLoad.m_texture = null;
                m_dicLoader.Remove(strAvatarPath);
            }
        }
    }

    /// <summary>
    /// SINGLE-type songs always load from streaming assets; others follow the global resource mode,
    /// where Local_Resource uses streaming assets, both asset-bundle modes use the server loader,
    /// and any other value starts no load.
    /// </summary>
    private void LoadThumbnail(TsMusicItemData _cMusicItemData)
    {
        if (_cMusicItemData.m_eMusicLoadType == eMusicLoadType.SINGLE)
        {
            LoadAsyncTexture_StreamingAssetsAssetBundle(_cMusicItemData);
        }
        else
        {
            switch (SGT.Global.ResourceLoadType)
            {
                case eResourceLoadType.Local_Resource:
                    LoadAsyncTexture_StreamingAssetsAssetBundle(_cMusicItemData);
                    break;

                case eResourceLoadType.Local_AssetBundle:
                case eResourceLoadType.Server_AssetBundle:
                    LoadAsyncTexture_Server(_cMusicItemData);
                    break;
            }
        }
    }

    /// <summary>
    /// Bundle and asset names are both derived from the song name for the wide-image asset type;
    /// OnCompleteThumbnail receives the result.
    /// </summary>
    private void LoadAsyncTexture_StreamingAssetsAssetBundle(TsMusicItemData _cMusicItemData)
    {
        var strLoadPath = TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.WideImage, _cMusicItemData.m_strMusicName);
        var strBundlePath = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.WideImage, _cMusicItemData.m_strMusicName);
        SGT.Data.LoadAsync_AssetBundleByStreamingAssets_GetName<Texture>(strBundlePath, strLoadPath, OnCompleteThumbnail, 0);
    }

    private void LoadAsyncTexture_Server(TsMusicItemData _cMusicItemData)
    {
        var strLoadPath = TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.WideImage, _cMusicItemData.m_strMusicName);
        var strBundlePath = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.WideImage, _cMusicItemData.m_strMusicName);

        SGT.Data.LoadAsync_ForceServerAssetBundle_GetName<Texture>(strBundlePath, strLoadPath, OnCompleteThumbnail, 0);
    }

    /// <summary>
    /// The returned path must equal the key SetTexture stored, or the entry is never found and its
    /// callbacks never run. Only an entry still in Loading is updated, so a repeated completion for
    /// the same path has no effect.
    /// </summary>
    private void OnCompleteThumbnail(string path, Texture _cTexture)
    {
        LoadedTexture findLoad = null;
        if (m_dicLoader.TryGetValue(path, out findLoad))
        {
            if (findLoad.m_loadingType == LoadType.Loading)
            {
                findLoad.m_loadingType = LoadType.Loaded;
                findLoad.m_texture = _cTexture;
                findLoad.m_refCount++;

                if (findLoad.m_callBack != null)
                {
                    findLoad.m_callBack(path, _cTexture);
                }
            }
        }
    }
}
