/*
 * Shows a paged leaderboard of players within one country and loads further pages when the list is
 * dragged past its bottom end. On enable it subscribes to the list view's drag-finished event and
 * fills m_listRankingItemDataList from the cached SGT.API.GetCountryMyRankReturn response. It then
 * shows the player's own entry and binds the list view callbacks that read that list. A drag
 * ending at the bottom requests the next page, guarded by m_bPreventDuplicationCall, and the
 * success callback appends the cached response again and refreshes the view. m_iBasisRank,
 * m_iRankCount and m_eSelectedCountry carry the paging state from one response into the next
 * request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class TsUIOutGamePopupManager_LocalRanking : TsUIOutGamePopupManager_Base
{
    public CUIListView m_listViewRankingList;

    public UILabel m_labelDescription;

    /// <summary>
    /// Separate row showing the player's own ranking, filled by SetMyCountryRanking from the
    /// response's My_rank.
    /// </summary>
    public TsUIRankingItemController_Mine m_cMyCountryRanking;

    public delegate void OnValueChangeScrollBarDelegate(float _fValue);
    /// <summary>
    /// Declared static, so subscribers are shared by every instance of this popup rather than tied
    /// to one.
    /// </summary>
    public static event OnValueChangeScrollBarDelegate OnValueChangeScrollBarEvent;

    /// <summary>
    /// Backing data for the list view: OnGetItemCount and OnUpdateItem read it by index,
    /// InitRankingList clears it, and SetRankingList_Server appends one page per call.
    /// </summary>
    protected List<TsRankingItemData> m_listRankingItemDataList = new List<TsRankingItemData>();

    /// <summary>
    /// Country of the loaded leaderboard, parsed from the response's Select_country; stays NONE
    /// until a response has been parsed and is sent with each follow-up page request.
    /// </summary>
    private eCountry m_eSelectedCountry = eCountry.NONE;

    /// <summary>
    /// First rank of the last loaded page, taken from Start_limit; rows are numbered from it, so a
    /// page starting at 101 labels its entries 101, 102, 103 and so on.
    /// </summary>
    private int m_iBasisRank = 1;
    /// <summary>
    /// The next page request starts at m_iBasisRank + m_iRankCount and asks for m_iRankCount rows.
    /// </summary>
    private int m_iRankCount = 100; // 160428. 일단 100으로 고정하고, 받아온 데이터의 크기로 대체

    /// <summary>
    /// Seconds left on the UpdateCallDelay countdown.
    /// </summary>
    float m_fCallDelay = 0f;

    #region Window Event Function
    /// <summary>
    /// 첫 활성화 전에는 동작하지 않으니 유의
    /// </summary>
    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps a single drag handler registered
        // across repeated enable and disable cycles.
        AddEvent();
        Initialize();

        SGT.Analytics.LogScreen("OutGame", "Ranking", "Local");
    }

    /// <summary>
    /// 작동 종료시 삭제 등록된 이벤트
    /// </summary>
    private void OnDisable()
    {
        RemoveEvent();

        // Ends any coroutines this behaviour started while it was enabled.
        StopAllCoroutines();
    }
    #endregion


    #region Event Function
    /// <summary>
    /// 이벤트 등록
    /// </summary>
    private void AddEvent()
    {
        if (m_listViewRankingList != null)
        {
            m_listViewRankingList.onDragFinished += OnDragFinished;
        }
    }

    /// <summary>
    /// 이벤트 삭제
    /// </summary>
    private void RemoveEvent()
    {
        if (m_listViewRankingList != null)
        {
            m_listViewRankingList.onDragFinished -= OnDragFinished;
        }
    }
    #endregion


    /// <summary>
    /// 초기화 함수 모음
    /// </summary>
    private void Initialize()
    {
        // The request guard is cleared on every enable, so a request still outstanding when the
        // popup was closed does not block a new one.
        m_bPreventDuplicationCall = false;

        SetDescription();

        InitRankingList();
    }


    /// <summary>
    /// 팝업창 설정
    /// </summary>
    /// <param name="_onOK"></param>
    /// <param name="_onCancel"></param>
    /// <param name="_onExtend_1"></param>
    public override void SetPopup(Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null)
    {
        // The callbacks are stored between the two ActivateMine calls, so they are already in
        // place when the popup is activated again.
        ActivateMine(false);

        m_onOK = _onOK;
        m_onCancel = _onCancel;
        m_onExtend_1 = _onExtend_1;

        ActivateMine(true);
    }


    /// <summary>
    /// 커스텀 랭킹 리스트의 초기화
    /// </summary>
    private void InitRankingList()
    {
        Debug.Assert(null != m_listRankingItemDataList);
        // Clearing first makes a rebuild start from the first page, since SetRankingList_Server
        // only appends.
        m_listRankingItemDataList.Clear();

        SetRankingList_Server();
        SetMyCountryRanking();

        // The data is loaded before InitListView, so the list already holds the page when the
        // view's callbacks are bound and Init runs.
        InitListView();

        // Invoke finds the method by its name string, so renaming SetFocusSavedPosition without
        // changing this string leaves the delayed call with nothing to run.
        Invoke("SetFocusSavedPosition", 0.5f);
    }


    /// <summary>
    /// 커스텀 랭킹 리스트 추가
    /// </summary>
    private void AddRankingList()
    {
        // Appends the page now held in the cached response to the existing rows rather than
        // replacing them.
        SetRankingList_Server();

        if (m_listViewRankingList != null)
        {
            m_listViewRankingList.Refresh();
        }
    }


    /// <summary>
    /// 랭킹 설명 텍스트 설정
    /// </summary>
    private void SetDescription()
    {
        Debug.Assert(null != m_labelDescription);
        m_labelDescription.text = TsUtil.GetSystemString(eSystemStringType.OutGame_Ranking_Local_Description);
    }


    /// <summary>
    /// 
    /// 지역 랭킹 리스트
    /// 
    /// </summary>
    protected void SetTempRankingList()
    {
        // Fills the list with eleven fixed entries, ranked 1 to 11 in the order written,
        // independent of any server response.
        m_listRankingItemDataList.Clear();

        int iRank = 1;

        m_listRankingItemDataList.Add(new TsRankingItemData(iRank++, eCountry.KR, "REPUBLIC OF KOREA"));
        m_listRankingItemDataList.Add(new TsRankingItemData(iRank++, eCountry.AF, "AFGHANISTAN"));
        m_listRankingItemDataList.Add(new TsRankingItemData(iRank++, eCountry.AL, "ALBANIA"));
        m_listRankingItemDataList.Add(new TsRankingItemData(iRank++, eCountry.DZ, "ALGERIA"));
        m_listRankingItemDataList.Add(new TsRankingItemData(iRank++, eCountry.AS, "AMERICAN SAMOA"));
        m_listRankingItemDataList.Add(new TsRankingItemData(iRank++, eCountry.AD, "ANDORRA"));
        m_listRankingItemDataList.Add(new TsRankingItemData(iRank++, eCountry.AO, "ANGOLA"));
        m_listRankingItemDataList.Add(new TsRankingItemData(iRank++, eCountry.AG, "ANTIGUA AND BARBUDA"));
        m_listRankingItemDataList.Add(new TsRankingItemData(iRank++, eCountry.AR, "ARGENTINA"));
        m_listRankingItemDataList.Add(new TsRankingItemData(iRank++, eCountry.AM, "ARMENIA"));
        m_listRankingItemDataList.Add(new TsRankingItemData(iRank++, eCountry.AW, "ARUBA"));
    }

    /// <summary>
    /// Builds one entry per country-table row whose bUseCountry is true and passes the player's
    /// country to each entry; order follows the dictionary's enumeration, and nothing is cleared
    /// first.
    /// </summary>
    protected void SetRankingList_Local()
    {
        eCountry eLocalCountry = SGT.Global.Country;

        CountryTable cCountryTable = SGT.Table.GetTable<CountryTable>();
        foreach (KeyValuePair<eCountry, CountryData> kvp in cCountryTable.DicCountryTable)
        {
            if (false == kvp.Value.bUseCountry)
            {
                continue;
            }

            m_listRankingItemDataList.Add(new TsRankingItemData(kvp.Value, eLocalCountry));
        }
    }


    /// <summary>
    /// 지역 랭킹 리스트 세팅 - 1차 리스트 조회(1 ~ n) or 2차 리스트 조회(n ~ n + 추가)
    /// </summary>
    protected void SetRankingList_Server()
    {
        // EX ) 1 ~ 100, 101 ~ 200
        if (null == SGT.API.GetCountryMyRankReturn || null == SGT.API.GetCountryMyRankReturn.Data)
        {
            // Without a cached response the list is left as it is, so after InitRankingList has
            // cleared it the view shows no rows.
            return;
        }

        //////////////////////////////////////////////////////////////////////////

        eCountry eLocalCountry = SGT.Global.Country;

        CountryTable cCountryTable = SGT.Table.GetTable<CountryTable>();
        if (null == cCountryTable)
        {
            return;
        }

        // The paging state is updated before the country check below, so even a page that adds no
        // rows moves the next request forward.
        m_iBasisRank = SGT.API.GetCountryMyRankReturn.Data.Start_limit;
        m_iRankCount = SGT.API.GetCountryMyRankReturn.Data.End_limit;

        rank.getCountryMyRankRet _My_rank = SGT.API.GetCountryMyRankReturn.Data.My_rank;
        string strCountry = SGT.API.GetCountryMyRankReturn.Data.Select_country.ToUpper();
        // Select_country is upper-cased before parsing into eCountry, and the enum's name is
        // upper-cased and parsed again for the table lookup; a missing row logs a warning and adds
        // nothing.
        m_eSelectedCountry = TsUtil.StringToEnum<eCountry>(strCountry);
        CountryData dataCountry = cCountryTable.GetCountryData(TsUtil.StringToEnum<eCountry>(m_eSelectedCountry.ToString().ToUpper()));
        if (null == dataCountry)
        {
            Debug.LogWarningFormat("[{0}] is not contains CountryTable", m_eSelectedCountry);
            return;
        }

        //////////////////////////////////////////////////////////////////////////
        List<rank.getCountryUserRankRet> _list_Rank_list = SGT.API.GetCountryMyRankReturn.Data.Rank_list;
        if (null == _list_Rank_list)
        {
            return;
        }

        for (int i = 0; i < _list_Rank_list.Count; ++i)
        {
            // Rank is the page start plus the position in the returned list, e.g. Start_limit 101
            // gives 101 for index 0 and 150 for index 49; every row gets the selected country and
            // My_rank.
            m_listRankingItemDataList.Add(new TsRankingItemData(m_iBasisRank + i, m_eSelectedCountry, _list_Rank_list[i], ref dataCountry, _My_rank));
        }
    }


    private void SetMyCountryRanking()
    {
        Debug.Assert(null != m_cMyCountryRanking);
        // The player's own row is not set until a response is cached.
        if (null == SGT.API.GetCountryMyRankReturn || null == SGT.API.GetCountryMyRankReturn.Data)
        {
            return;
        }

        m_cMyCountryRanking.SetInfo(SGT.API.GetCountryMyRankReturn.Data.My_rank);
    }



    #region Rank List

    /// <summary>
    /// 커스텀 정렬을 사용할런지 정하는 트리거
    /// 기존 정렬 조건도 사용할 수 있음
    /// </summary>
    private void ExcuteCustomSort()
    {
        // Default ordering uses TsSortRankingList.SortByRanking.
        ExcuteCustomSort(TsSortRankingList.SortByRanking);
    }


    /// <summary>
    /// 커스텀 정렬(실행)
    /// </summary>
    /// <param name="_onCustomSort"></param>
    private void ExcuteCustomSort(System.Comparison<TsRankingItemData> _onCustomSort)
    {
        if (null != m_listRankingItemDataList)
        {
            // List.Sort reorders the rows in place and is not stable, so rows that compare equal
            // may change order; the list view is not refreshed here.
            m_listRankingItemDataList.Sort(_onCustomSort);
        }
    }


    /// <summary>
    /// 커스텀 순위 리스트 리프레시
    /// </summary>
    private void RefreshListView()
    {
        TsUtil.Assert(null != m_listRankingItemDataList, "m_listRankingItemDataList is null");

        m_listViewRankingList.Refresh();
    }


    private void SetFocusSavedPosition()
    {
    }
    #endregion


    #region List View Callback

    /// <summary>
    /// 초기화 
    /// </summary>
    public void InitListView()
    {
        Debug.Assert(null != m_listViewRankingList);
        // The callbacks are assigned before Init, so the list view can already ask for the count
        // and the row contents while initializing.
        m_listViewRankingList.OnUpdateItem = OnUpdateItem;
        m_listViewRankingList.OnGetItemCount = OnGetItemCount;
        m_listViewRankingList.OnUpdateScrollViewDragging = OnUpdateScrollViewDragging;

        //커스텀 순위창 초기화
        m_listViewRankingList.Init();

        // Starts the view at the first row; OnEventUpToTop uses the same call.
        m_listViewRankingList.SetFocus(0);
    }


    /// <summary>
    /// UIRankingItemController 갱신
    /// </summary>
    /// <param name="index"></param>
    /// <param name="go"></param>
    public void OnUpdateItem(int index, GameObject go)
    {
        if (null == m_listRankingItemDataList)
        {
            return;
        }

        // Row objects without TsUIRankingItemController_Local are skipped; index must stay below
        // OnGetItemCount or the list indexer throws.
        TsUIRankingItemController_Local itemList = go.GetComponent<TsUIRankingItemController_Local>();
        if (null != itemList)
        {
            itemList.SetInfo(m_listRankingItemDataList[index]);
        }
    }


    /// <summary>
    /// 아이템의 개수 반환
    /// </summary>
    /// <returns></returns>
    public int OnGetItemCount()
    {
        if (null == m_listRankingItemDataList)
        {
            // A missing list reports zero rows instead of failing.
            return 0;
        }

        return m_listRankingItemDataList.Count;
    }


    public void OnUpdateScrollViewDragging(int _iIndex)
    {
    }
    #endregion


    #region Callback Coroutine
    /// <summary>
    /// Counts m_fCallDelay down from 0.2 seconds by each frame's delta and yields once per frame;
    /// at 60 frames per second that takes about 12 frames.
    /// </summary>
    IEnumerator UpdateCallDelay()
    {
        m_fCallDelay = 0.2f;

        while (0f < m_fCallDelay)
        {
            m_fCallDelay -= Time.deltaTime;
            yield return null;
        }
    }
    #endregion Callback Coroutine


    #region Touch Value Check
    private void OnDragFinished()
    {
        Debug.LogWarning(string.Format("[[[[ OnDragFinished() ]]]]"));

        // The constrain offset of the scroll view's bounds against the panel shows whether the
        // drag ended past an edge: a positive y is handled as the top end, a negative y as the
        // bottom end, and zero as neither.
        Vector3 constraint = m_listViewRankingList.Panel.CalculateConstrainOffset(m_listViewRankingList.ScrollView.bounds.min, m_listViewRankingList.ScrollView.bounds.max);

        if (0f < constraint.y)
        {
            Debug.Log(string.Format("상단 끝"));
        }
        else if (0f > constraint.y)
        {
            Debug.Log(string.Format("하단 끝"));

            // 하단 끝에 도달하면 추가 요청
            ReqGetLocalRank_Add(m_eSelectedCountry, m_iBasisRank, m_iRankCount);
        }
    }
    #endregion Touch Value Check


    #region REQ

    private void ReqGetLocalRank_Add(eCountry _eCountry
                                   , int _iBasisRank
                                   , int _iRankCount)
    {
        Debug.Log("ReqGetLocalRank_Add()");

        // While a request is outstanding, further bottom drags are ignored; either the success or
        // the error callback clears the flag.
        if (m_bPreventDuplicationCall)
        {
            return;
        }
        m_bPreventDuplicationCall = true;

        // Asks for the page after the current one: with m_iBasisRank 1 and m_iRankCount 100, this
        // requests 100 rows starting at 101.
        SGT.API.ReqGetCountryMyRank(_eCountry, _iBasisRank + _iRankCount, _iRankCount, this.OnRecv_Local, this.OnError_Local, true);
    }

    private void OnRecv_Local(rank.getCountryMyRankReturn _onRecv)
    {
        // AddRankingList reads the page from SGT.API.GetCountryMyRankReturn, not from _onRecv, and
        // the guard is released only after the rows are appended.
        AddRankingList();
        m_bPreventDuplicationCall = false;
    }

    private void OnError_Local(common.errorRetCode _onError, bool _isOpenPopup)
    {
        // An error adds no rows, so the next bottom drag can send the request again.
        m_bPreventDuplicationCall = false;      // 요청 완료
    }
    #endregion REQ


    #region UI Event Handler
    private void OnEventUpToTop()
    {
        if (null != m_listViewRankingList)
        {
            m_listViewRankingList.SetFocus(0);
        }
    }
    #endregion UI Event Handler


    #region UI Event
    /// <summary>
    /// 정렬대로 맨 위로
    /// </summary>
    public void OnUIEventUpToTop()
    {
        Debug.Log("OnUIEventUpToTop()");
        OnEventUpToTop();
    }
    #endregion UI Event
}
