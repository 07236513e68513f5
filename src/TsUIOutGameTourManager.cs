/*
 * Drives the out-game tour main screen from the shared tour data in SGT.API.TourMainReturn.
 * OnEnable records the server time, classifies the present moment with GetCurrentTrack, and
 * applies the result through SetTourState and InitMainPage. It then starts a half-second loop that
 * repeats that classification and pushes the running clock to the visible page. Awake chooses
 * between a background movie and a default texture. Rank clicks go through RequestTourRank, which
 * lets one request run at a time via m_rankType and shows the answer in the ranking popup.
 */
using System.Collections;
using System.Collections.Generic;
using tour;
using UnityEngine;

public class TsUIOutGameTourManager : MonoBehaviour
{
    /// <summary>
    /// Phases chosen by GetCurrentTrack; COMMINGSOON shows the coming-soon page, and every other
    /// value shows the main stage in a matching mode.
    /// </summary>
    public enum TourState
    {
        COMMINGSOON,
        OPENTOUR_DAILY_RANK,
        OPENTOUR_BREAK_TIME,
        OPENTOUR_FINAL_RESULT            
    }

    /// <summary>
    /// Result of GetCurrentTrack; the two times hold the last track it examined and stay zero when
    /// it returns before the track loop.
    /// </summary>
    public class CurrentInfo
    {
        public TourState m_state;
        public long m_dailyStartTime;
        public long m_dailyEndTime;
    }

    /// <summary>
    /// Local estimate of the server clock: the setter stores a server value together with the local
    /// DateTime tick count, and the getter adds the local ticks elapsed since then. Read 5,000,000
    /// ticks (half a second) after a set, it returns the stored value plus 5,000,000.
    /// </summary>
    public long SvrTime
    {
        get
        {
            return m_svrTime + (System.DateTime.Now.Ticks - m_startTick);
        }
        set
        {
            m_svrTime = value;
            m_startTick = System.DateTime.Now.Ticks;
        }
    }
    
    [SerializeField] private MainPage_CommingSoon m_uiCommingSoon;
    [SerializeField] private MainPage_MainStage m_uiMainStage;
           
    [SerializeField] private UILabel m_lbTourMainTitle;
    [SerializeField] private UILabel m_lbTourSubTitle;
    [SerializeField] private UILabel m_lbTourTerm;
    [SerializeField] private UILabel m_lbBeta;
           
    [SerializeField] private CUIListView m_listViewMusicList;
    [SerializeField] private RankBase[] m_ranks;
    [SerializeField] private UIMedalController m_medals;
    [SerializeField] private UITexture m_textureMainBG;

    protected List<TsMusicItemData_Tour> m_listMusicItemTourList = new List<TsMusicItemData_Tour>();

    private long m_svrTime;
    private long m_startTick;
    
    private TourUtils.eTourSeasonCategory m_category;

    /// <summary>
    /// Pending rank request; any value but NONE makes RequestTourRank return early. m_rankTypeSub
    /// keeps that request's dailyIdx for the popup title.
    /// </summary>
    private TsApiServerSGT.eTour_RankType m_rankType;
    private int m_rankTypeSub;

    /// <summary>
    /// Fills the help popup text and hooks main-page messages. With out-game BGA on and a movie
    /// path found, the movie plays into m_textureMainBG at once. Otherwise only the state callback
    /// is registered and BGA mode is switched off, which leaves the texture to OnMessageMovieState.
    /// </summary>
    private void Awake()
    {
        TsUITourPopupManager_TourHelp helpPopup = SGT.UITour.PopupInstance<TsUITourPopupManager_TourHelp>(TsUITourPopupManager.eOutGamePopup.TourHelp);
        if (helpPopup != null)
        {
            helpPopup.SetText(TsUtil.GetSystemString(eSystemStringType.Tour_POPUP_Rule_Title), TsUtil.GetSystemString(eSystemStringType.Tour_POPUP_Rule_Desc));
        }

        m_uiMainStage.DelegateOnMessage = OnMessageMainPage;

        string strMoivePath = GetBGMoivePath();
        if (SGT.Global.UseOutGameBGA && !string.IsNullOrEmpty(strMoivePath))
        {          
            TsMonoSingleton<TsVideoManagerSGT>.Instance.PlayMovie(TsVideoManagerSGT.eMovieType.OutGame_BG, GetBGMoivePath(), true, OnMessageMovieState);
            m_textureMainBG.mainTexture = TsMonoSingleton<TsVideoManagerSGT>.Instance.GetRenderTexture(TsVideoManagerSGT.eMovieType.OutGame_BG);
        }
        else
        {
            TsMonoSingleton<TsVideoManagerSGT>.Instance.RegisterMessageCallBack(TsVideoManagerSGT.eMovieType.OutGame_BG, OnMessageMovieState);
            TsMonoSingleton<TsVideoManagerSGT>.Instance.BGAMode(TsVideoManagerSGT.eMovieType.OutGame_BG, false);
        }
    }

    /// <summary>
    /// Returns the absolute path of the local background movie, or an empty string when the
    /// settings table or the file is missing; Awake treats empty as no movie.
    /// </summary>
    private string GetBGMoivePath()
    {
        DefaultSettingTable table = SGT.Table.GetTable<DefaultSettingTable>();
        if (table == null)
        {
            return string.Empty;
        }

        string strFileName = table.GetTourBGMovieURL();
        if (!SGT.File.ExistsFile(strFileName, eAssetBundleType.movie, TsMusicAssetType.BGA))
        {
            return string.Empty;
        }

        return string.Format("{0}/{1}", TsPath.GetPathOfLocalAssetBundles(), TsPath.GetPathOfMovie(strFileName));
    }

    void OnMessageMovieState(MoviePlayer.eCurrentState _state)
    {
        switch (_state)
        {
            case MoviePlayer.eCurrentState.BGAMode:
                StartCoroutine(CorCallMovie());
                break;
            case MoviePlayer.eCurrentState.NoBGAMode:
                m_textureMainBG.mainTexture = TsMonoSingleton<TsVideoManagerSGT>.Instance.GetDefaultTexture(TsVideoManagerSGT.eMovieType.OutGame_BG);
                break;
        }
    }

    IEnumerator CorCallMovie()
    {
        TsMonoSingleton<TsVideoManagerSGT>.Instance.PlayMovie(TsVideoManagerSGT.eMovieType.OutGame_BG, GetBGMoivePath(), true, OnMessageMovieState);
        m_textureMainBG.mainTexture = TsMonoSingleton<TsVideoManagerSGT>.Instance.GetRenderTexture(TsVideoManagerSGT.eMovieType.OutGame_BG);

        yield return null;
    }

    /// <summary>
    /// m_category and SvrTime must be set before GetCurrentTrack reads them, and the subtitle
    /// before RelocationSubText measures it. OnDisable stops the update loop, so each enable starts
    /// a fresh one.
    /// </summary>
    private void OnEnable()
    {
        m_category = TourUtils.GetSeasonCategory(SGT.API.TourMainReturn.Mode);

        m_lbTourSubTitle.text = SGT.API.TourMainReturn.Data.Title;

        SvrTime = TourUtils.ToZoneTimeTicks(SGT.API.TourMainReturn.Data.Server_time);

        RelocationSubText();

        CurrentInfo info = GetCurrentTrack();
        SetTourState(info.m_state);
        SetTerm(SGT.API.TourMainReturn.Data.Start_time, SGT.API.TourMainReturn.Data.End_time, SGT.API.TourUTCSet);


        StartCoroutine(CorUpdateTime());
    }


    /// <summary>
    /// Checks in order: previous season, before season start, after season end, then each track.
    /// After a track, the gap up to the next track's start is break time. For the last track that
    /// gap is empty, and no match there gives the final result. With tracks 10–20 and 30–40,
    /// SvrTime 25 gives BREAK_TIME at the first track. An empty list returns the default
    /// COMMINGSOON.
    /// </summary>
    CurrentInfo GetCurrentTrack()
    {
        CurrentInfo info = new CurrentInfo();

        long endTime = TourUtils.ToZoneTimeTicks(SGT.API.TourMainReturn.Data.End_time);
        long startTime = TourUtils.ToZoneTimeTicks(SGT.API.TourMainReturn.Data.Start_time);

        // 과거 시즌의 경우는 무조건 최종 결과
        if (m_category == TourUtils.eTourSeasonCategory.PREVIOUS)
        {
            info.m_state = TourState.OPENTOUR_FINAL_RESULT;
            return info;
        }

        // 현재 시즌 진행중이 아닌경우( 시작 시간이 되지 않은 경우 )
        if (SvrTime < startTime)
        {
            info.m_state = TourState.COMMINGSOON;
            return info;
        }

        // 시즌이 종료된 경우
        if (SvrTime > endTime)
        {
            info.m_state = TourState.OPENTOUR_FINAL_RESULT;
            return info;
        }

        List<tourTrackList> trackList = SGT.API.TourMainReturn.Data.Tour_track;
        for (int i = 0; i < trackList.Count; ++i)
        {
            info.m_dailyStartTime = TourUtils.ToZoneTimeTicks(trackList[i].Start_time);
            info.m_dailyEndTime = TourUtils.ToZoneTimeTicks(trackList[i].End_time);
            long nextTrackStartTime = (i == trackList.Count - 1) ? info.m_dailyEndTime : TourUtils.ToZoneTimeTicks(trackList[i + 1].Start_time);

            // 진행중인 일차 쟁탈전을 찾는다 
            if (SvrTime >= info.m_dailyStartTime && SvrTime <= info.m_dailyEndTime)
            {
                info.m_state = TourState.OPENTOUR_DAILY_RANK;
                return info;
            }
            // 진행이 중지된 기간인경우 
            else if (SvrTime > info.m_dailyEndTime && SvrTime < nextTrackStartTime)
            {
                info.m_state = TourState.OPENTOUR_BREAK_TIME;
                return info;
            }


            if (i == trackList.Count - 1)
            {
                info.m_state = TourState.OPENTOUR_FINAL_RESULT;                
                return info;
            }
        }

        return info;
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// init is true from OnEnable and false from the update loop, which calls this every tick even
    /// when the state is unchanged.
    /// </summary>
    void SetTourState(TourState state, bool init = true)
    {
        m_uiCommingSoon.gameObject.SetActive(state == TourState.COMMINGSOON);
        m_uiMainStage.gameObject.SetActive(state != TourState.COMMINGSOON);

        switch (state)
        {
            case TourState.COMMINGSOON:
                m_uiCommingSoon.SetDateDesc(SGT.API.TourMainReturn.Data.Title, SGT.API.TourMainReturn.Data.Start_time, SGT.API.TourMainReturn.Data.End_time, SGT.API.TourUTCSet);
                break;

            case TourState.OPENTOUR_DAILY_RANK:
                {
                    m_uiMainStage.SetMainPage(MainPage_MainStage.MainPageMode.DAILY_RANK);
                    InitMainPage(init);
                }
                break;

            case TourState.OPENTOUR_BREAK_TIME:
                {
                    m_uiMainStage.SetMainPage(MainPage_MainStage.MainPageMode.BREAK_TIME);
                    InitMainPage(init);
                }
                break;

            case TourState.OPENTOUR_FINAL_RESULT:
                {
                    m_uiMainStage.SetMainPage(MainPage_MainStage.MainPageMode.FINAL_RESULT);
                    m_uiMainStage.SetTotalRank(SGT.API.TourMainReturn.Data.Tour_rank.Top_rank);
                    m_uiMainStage.SetMyTotalRank(SGT.API.TourMainReturn.Data.Tour_rank.My_rank);
                    // Adds a closing entry to the shared track list once: if the list is empty or
                    // its last Idx is not -1, every Open_flg is cleared and an entry with Idx -1
                    // and Open_flg 1 is appended. OnMessageClickRankDaily treats a selection of -1
                    // as the total-rank choice.
                    bool bForceUpdate = false;
                    if( SGT.API.TourMainReturn.Data.Tour_track.Count == 0 || SGT.API.TourMainReturn.Data.Tour_track[SGT.API.TourMainReturn.Data.Tour_track.Count-1].Idx != -1 )
                    {
                        for( int i = 0;i < SGT.API.TourMainReturn.Data.Tour_track.Count; ++i )
                        {
                            SGT.API.TourMainReturn.Data.Tour_track[i].Open_flg = 0;
                        }

                        SGT.API.TourMainReturn.Data.Tour_track.Add( new tourTrackList{ Idx = -1, Open_flg=1} );
                        bForceUpdate = true;
                    }

                    // Right after the append, the page is rebuilt with init true even from the
                    // loop, so the list view takes the new entry; later ticks pass init through.
                    if( init == false && bForceUpdate )
                    {
                        InitMainPage(true);
                    }
                    else
                    {
                        InitMainPage(init);
                    }
                }
                break;
        }
    }

    void InitMainPage(bool init = true)
    {
        m_uiMainStage.UpdateTick(SvrTime, SGT.API.TourMainReturn.Data.Start_time, SGT.API.TourMainReturn.Data.End_time);
        m_uiMainStage.SetTourTrack(SGT.API.TourMainReturn.Data.Tour_track);
        m_uiMainStage.SetTotalRank(SGT.API.TourMainReturn.Data.Tour_rank.Top_rank);
        m_uiMainStage.SetMyTotalRank(SGT.API.TourMainReturn.Data.Tour_rank.My_rank);
        m_uiMainStage.SetTourDailyRank(SGT.API.TourMainReturn.Data.Track_rank);
        m_uiMainStage.InitListView(init);
    }

    /// <summary>
    /// Every 0.5 seconds, re-classifies so the phase changes as SvrTime crosses boundaries. It then
    /// updates the stage clock, and the coming-soon clock while that page is shown.
    /// </summary>
    IEnumerator CorUpdateTime()
    {
        var wait = new WaitForSeconds(0.5f);
        while (true)
        {
            CurrentInfo info = GetCurrentTrack();

            SetTourState(info.m_state, false );

            m_uiMainStage.UpdateTick(SvrTime, SGT.API.TourMainReturn.Data.Start_time, SGT.API.TourMainReturn.Data.End_time);

            if (m_uiCommingSoon.gameObject.activeSelf)
            {
                m_uiCommingSoon.UpdateTick(SvrTime, SGT.API.TourMainReturn.Data.Start_time, SGT.API.TourMainReturn.Data.End_time);
            }
            
            yield return wait;
        }

    }    


    #region ======================== CallBack Method ===================        
    public void SetRank(int index, object data)
    {
        if (index < 0 || index >= m_ranks.Length)
        {
            return;
        }

        m_ranks[index].SetInfo(0, eCountry.AD, "gg");
    }

    public void SetTitle(string mainTitle, string subTitle)
    {
        m_lbTourMainTitle.text = mainTitle;
        m_lbTourSubTitle.text = subTitle;
        RelocationSubText();
    }

    /// <summary>
    /// Shows start as "yyyy MM/dd", end as "MM/dd" and the offset; a UTCGap of 9 gives "(UTC+9)".
    /// </summary>
    public void SetTerm(long statTick, long endTick, int UTCGap)
    {
        System.DateTime startDate = TourUtils.ToUTCTimeDateTime(statTick, UTCGap);
        System.DateTime endDate = TourUtils.ToUTCTimeDateTime(endTick, UTCGap);

        string strUTCDesc = string.Format("UTC+{0}", UTCGap);
        m_lbTourTerm.text = string.Format("{0} ~ {1} ({2})", startDate.ToString("yyyy MM/dd"), endDate.ToString("MM/dd"), strUTCDesc);
        RelocationSubText();
    }

    /// <summary>
    /// Places the beta label 4 units past the subtitle's printed width and centres it vertically: a
    /// subtitle 30 high and a label 20 high put the label 5 above the subtitle's y.
    /// </summary>
    void RelocationSubText()
    {
        m_lbBeta.transform.localPosition = new Vector3(m_lbTourSubTitle.transform.localPosition.x + m_lbTourSubTitle.printedSize.x + 4, m_lbTourSubTitle.transform.localPosition.y + (m_lbTourSubTitle.printedSize.y - m_lbBeta.printedSize.y) * 0.5f, m_lbBeta.transform.localPosition.z);
    }

    void Activate( bool _bActive )
    {
        TsUtil.Activate(gameObject, _bActive );
    }

    /// <summary>
    /// A negative dailyIdx needs the ranking popup; without it the pending state is cleared at
    /// once. With -2, when the popup has no tour list, the list is loaded first and the rank
    /// request waits for it; a list failure clears the pending state. Every branch sends the same
    /// request, answered by OnRecvTotalRank or OnErroTotalRank.
    /// </summary>
    void RequestTourRank( TsApiServerSGT.eTour_RankType rankType, int dailyIdx=0 )
    {
        if( m_rankType != TsApiServerSGT.eTour_RankType.NONE )
        {
            return;
        }
      
        m_rankType = rankType;
        m_rankTypeSub = dailyIdx;

        SGT.UIMain.ActivateWaiting(true);

        if (dailyIdx < 0)
        {
            TsUITourPopupManager_TourCommonRanking popupRanking = SGT.UITour.PopupInstance<TsUITourPopupManager_TourCommonRanking>(TsUITourPopupManager.eOutGamePopup.TourRanking);
            if (popupRanking != null)
            {
                // 최종 랭킹에 들어오기 전에 한번만 가져온다. 
                bool totalRankFirstCheck = (dailyIdx == -2);
                if (totalRankFirstCheck)
                {
                    if (popupRanking.ListTourList == null || popupRanking.ListTourList.Count <= 0)
                    {
                        SGT.API.ReqTourList((tour.getTourListReturn tourReturn) =>
                        {
                            if (tourReturn.Data != null)
                                popupRanking.ListTourList = tourReturn.Data;
                            SGT.API.ReqTourRank(rankType, SGT.API.TourMainReturn.Data.Idx, dailyIdx, 1, 20, OnRecvTotalRank, OnErroTotalRank);
                        }, (common.errorRetCode errCode, bool isPopup) =>
                        {
                            m_rankType = TsApiServerSGT.eTour_RankType.NONE;
                            SGT.UIMain.ActivateWaiting(false);
                        });
                    }
                    else
                    {
                        SGT.API.ReqTourRank(rankType, SGT.API.TourMainReturn.Data.Idx, dailyIdx, 1, 20, OnRecvTotalRank, OnErroTotalRank);
                    }
                }
                else
                {
                    SGT.API.ReqTourRank(rankType, SGT.API.TourMainReturn.Data.Idx, dailyIdx, 1, 20, OnRecvTotalRank, OnErroTotalRank);
                }
            }
            else
            {
                m_rankType = TsApiServerSGT.eTour_RankType.NONE;
                SGT.UIMain.ActivateWaiting(false);
            }
        }
        else
        {
            SGT.API.ReqTourRank(rankType, SGT.API.TourMainReturn.Data.Idx, dailyIdx, 1, 20, OnRecvTotalRank, OnErroTotalRank);
        }
    }

    /// <summary>
    /// TOUR gets the system-string title, flagged when requested with -2; TRACK gets a day title.
    /// The count argument is the returned rank count plus one, or 1 when none, so 20 ranks give 21.
    /// The pending state is cleared even without a popup.
    /// </summary>
    void OnRecvTotalRank(tour.getTourRankReturn response)
    {
        TsUITourPopupManager_TourCommonRanking popupRanking = SGT.UITour.PopupInstance<TsUITourPopupManager_TourCommonRanking>(TsUITourPopupManager.eOutGamePopup.TourRanking);
        if (popupRanking != null)
        {
            if (m_rankType == TsApiServerSGT.eTour_RankType.TOUR)
            {
                popupRanking.SetTitle(TsUtil.GetSystemString(eSystemStringType.ZenvaLor_13000210), m_rankTypeSub == -2);
            }
            else
            {
                popupRanking.SetTitle(string.Format("CHAMPIONS TOUR {0} DAY{1} RANK", SGT.API.TourMainReturn.Data.Title, m_uiMainStage.Day), false);
            }

            popupRanking.SetRankData(m_rankType, SGT.API.TourMainReturn.Data.Idx, m_uiMainStage.SelectTourDailyIdx, response.Data.Rank == null ? 1 : response.Data.Rank.Count + 1, 20, response.Data);


            SGT.UITour.OpenPopup(TsUITourPopupManager.eOutGamePopup.TourRanking, () =>
            {
            }, () =>
            {

            });

        }


        m_rankType = TsApiServerSGT.eTour_RankType.NONE;
        SGT.UIMain.ActivateWaiting(false);
    }



    /// <summary>
    /// Code -1 shows the generic network text, and any other code shows the server message.
    /// m_rankType returns to NONE only when the popup closes, so rank requests stay blocked until
    /// then.
    /// </summary>
    void OnErroTotalRank(common.errorRetCode _onError, bool _isOpenPopup)
    {
        string strMessage = TsUtil.GetSystemString(eSystemStringType.Network_Check_Network_Common);
        if (_onError.Code != -1)
            strMessage = _onError.Errmsg;

        SGT.UIMain.OpenPopup(strMessage, () =>
        {
            m_rankType = TsApiServerSGT.eTour_RankType.NONE;
        });
        SGT.UIMain.ActivateWaiting(false);
    }

    void OnMessageMainPage( string message, string param )
    {
        switch( message )
        {
            case "click_totalRank":
                OnMessageClickRankDaily();
                break;
        }
    }

    public void OnMessageClickRankTotal()
    {
        RequestTourRank(TsApiServerSGT.eTour_RankType.TOUR, -1);
    }

    /// <summary>
    /// Selection -1 asks for the total rank with -2; any other selection asks for that track's
    /// rank.
    /// </summary>
    void OnMessageClickRankDaily()
    {
        if( m_uiMainStage.SelectTourDailyIdx == -1 )
        {
            RequestTourRank( TsApiServerSGT.eTour_RankType.TOUR, -2 );
        }
        else
        {
            RequestTourRank(TsApiServerSGT.eTour_RankType.TRACK, m_uiMainStage.SelectTourDailyIdx);

        }
    }

    public void OnPopupHelp()
    {      
        SGT.UITour.OpenPopup(TsUITourPopupManager.eOutGamePopup.TourHelp, () =>
        {
        }, () =>
        {

        });
    }

    public void OnMessageClose()
    {
        SGT.Scene.RunTourToOutGame();             
    }
    #endregion
}
