/*
 * Shows the paged Masters leaderboard and loads further pages when the list is dragged past its
 * bottom end. On enable it subscribes to the drag-finished event and fills
 * m_listMastersRankingItemDataList from the cached SGT.API.GetMastersRankReturn response. It then
 * shows the player's own entry and binds the list view callbacks to that list. A bottom drag
 * requests the next page under m_bPreventDuplicationCall, and the success callback appends the
 * cached response again and refreshes the view. Each row looks up its own country from U_country,
 * and rows whose country is missing from the table are dropped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class TsUIOutGamePopupManager_MastersRanking : TsUIOutGamePopupManager_Base
{
    public CUIListView m_listViewRankingList;

    public UILabel m_labelDescription;

    /// <summary>
    /// Separate row for the player's own entry, filled by SetMyCountryRanking from the response's
    /// My_rank.
    /// </summary>
    public TsUIRankingItemController_Masters_Mine m_cMyRanking_Masters;

    public delegate void OnValueChangeScrollBarDelegate(float _fValue);
    /// <summary>
    /// Declared static, so subscribers are shared by every instance of this popup.
    /// </summary>
    public static event OnValueChangeScrollBarDelegate OnValueChangeScrollBarEvent;

    /// <summary>
    /// Rows read by OnGetItemCount and OnUpdateItem; InitRankingList clears them, and each
    /// SetRankingList_Server call appends one page.
    /// </summary>
    protected List<TsRankingItemData_Masters> m_listMastersRankingItemDataList = new List<TsRankingItemData_Masters>();

    /// <summary>
    /// Start rank of the last loaded page, taken from Start_limit; row ranks count up from it.
    /// </summary>
    private int m_iBasisRank = 1;
    /// <summary>
    /// The next request starts at m_iBasisRank + m_iRankCount and asks for m_iRankCount rows.
    /// </summary>
    private int m_iRankCount = 100; // 160428. 일단 100으로 고정하고, 받아온 데이터의 크기로 대체

    float m_fCallDelay = 0f;

    #region Window Event Function
    /// <summary>
    /// 첫 활성화 전에는 동작하지 않으니 유의
    /// </summary>
    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps a single drag handler registered
        // across enable and disable cycles.
        AddEvent();
        Initialize();

        SGT.Analytics.LogScreen("OutGame", "Ranking", "Masters");
    }

    /// <summary>
    /// 작동 종료시 삭제 등록된 이벤트
    /// </summary>
    private void OnDisable()
    {
        RemoveEvent();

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
        // The request guard is reset on every enable, so a request left outstanding when the popup
        // closed does not block new ones.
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
        // The callbacks are stored between the two ActivateMine calls, so they are set before the
        // popup is activated again.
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
        Debug.Assert(null != m_listMastersRankingItemDataList);
        // Clearing here makes a rebuild start from the first page again, since
        // SetRankingList_Server only appends.
        m_listMastersRankingItemDataList.Clear();

        SetRankingList_Server();
        SetMyCountryRanking();

        InitListView();
    }


    /// <summary>
    /// 커스텀 랭킹 리스트 추가
    /// </summary>
    private void AddRankingList()
    {
        // Appends the page from the cached response to the existing rows and redraws the view.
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
        m_labelDescription.text = TsUtil.GetSystemString(eSystemStringType.OutGame_Ranking_Masters_Description);
    }


    /// <summary>
    /// 
    /// 거장의 전당 랭킹 리스트
    /// 
    /// </summary>
    protected void SetTempRankingList()
    {
        m_listMastersRankingItemDataList.Clear();

        // Eleven default-constructed entries, independent of any server response.
        for (int i = 0; i < 11; ++i)
        {
            m_listMastersRankingItemDataList.Add(new TsRankingItemData_Masters());
        }
    }


    /// <summary>
    /// 거장의 전당 랭킹 리스트 세팅 - 1차 리스트 조회(1 ~ n) or 2차 리스트 조회(n ~ n + 추가)
    /// </summary>
    protected void SetRankingList_Server()
    {
        // EX ) 1 ~ 100, 101 ~ 200
        if (null == SGT.API.GetMastersRankReturn || null == SGT.API.GetMastersRankReturn.Data)
        {
            // Without a cached response the rows are left unchanged.
            return;
        }

        //////////////////////////////////////////////////////////////////////////
        eCountry eLocalCountry = SGT.Global.Country;

        CountryTable cCountryTable = SGT.Table.GetTable<CountryTable>();
        if (null == cCountryTable)
        {
            return;
        }

        // The paging state is updated before the rank list check, so a response without rows still
        // moves the next request forward.
        m_iBasisRank = SGT.API.GetMastersRankReturn.Data.Start_limit;
        m_iRankCount = SGT.API.GetMastersRankReturn.Data.End_limit;

        // Only the numeric rank of the player's own entry is handed to each row.
        int _My_rank = SGT.API.GetMastersRankReturn.Data.My_rank.Rank;
        CountryData dataCountry = null;

        //////////////////////////////////////////////////////////////////////////
        List<rank.getTotalMastersRankRet> _list_Rank_list = SGT.API.GetMastersRankReturn.Data.Rank_list;
        if (null == _list_Rank_list)
        {
            return;
        }

        for (int i = 0; i < _list_Rank_list.Count; ++i)
        {
            // A null U_country maps to eCountry.NONE; otherwise the code is upper-cased and parsed
            // before the table lookup.
            dataCountry = cCountryTable.GetCountryData((null != _list_Rank_list[i].U_country) ? TsUtil.StringToEnum<eCountry>(_list_Rank_list[i].U_country.ToUpper()) : eCountry.NONE);
            if (null != dataCountry)
            {
                // Skipped rows keep their slot in the numbering: with Start_limit 101, if index 2
                // has no country data the list shows 101, 102, 104, so displayed ranks can have
                // gaps.
                m_listMastersRankingItemDataList.Add(new TsRankingItemData_Masters(m_iBasisRank + i, _list_Rank_list[i], ref dataCountry, _My_rank));
            }
            else
            {
                Debug.LogWarningFormat("[{0}] is not contains CountryTable", _list_Rank_list[i].U_country);
            }
        }
    }

    
    private void SetMyCountryRanking()
    {
        Debug.Assert(null != m_cMyRanking_Masters);
        // The player's own row is not set until a response is cached.
        if (null == SGT.API.GetMastersRankReturn || null == SGT.API.GetMastersRankReturn.Data)
        {
            return;
        }

        m_cMyRanking_Masters.SetInfo(SGT.API.GetMastersRankReturn.Data.My_rank);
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
    private void ExcuteCustomSort(System.Comparison<TsRankingItemData_Masters> _onCustomSort)
    {
        if (null != m_listMastersRankingItemDataList)
        {
            // List.Sort works in place and is not stable, so equal rows may swap; nothing here
            // refreshes the view.
            m_listMastersRankingItemDataList.Sort(_onCustomSort);
        }
    }


    /// <summary>
    /// 커스텀 순위 리스트 리프레시
    /// </summary>
    private void RefreshListView()
    {
        TsUtil.Assert(null != m_listMastersRankingItemDataList, "m_listRankingItemDataList is null");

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
        // The callbacks are assigned before Init, so the list view can query them while
        // initializing.
        m_listViewRankingList.OnUpdateItem = OnUpdateItem;
        m_listViewRankingList.OnGetItemCount = OnGetItemCount;
        m_listViewRankingList.OnUpdateScrollViewDragging = OnUpdateScrollViewDragging;

        //커스텀 순위창 초기화
        m_listViewRankingList.Init();

        m_listViewRankingList.SetFocus(0);
    }


    /// <summary>
    /// UIRankingItemController 갱신
    /// </summary>
    /// <param name="index"></param>
    /// <param name="go"></param>
    public void OnUpdateItem(int index, GameObject go)
    {
        if (null == m_listMastersRankingItemDataList)
        {
            return;
        }

        // Rows without TsUIRankingItemController_Masters are skipped; index must stay below
        // OnGetItemCount or the indexer throws.
        TsUIRankingItemController_Masters itemList = go.GetComponent<TsUIRankingItemController_Masters>();
        if (null != itemList)
        {
            itemList.SetInfo(m_listMastersRankingItemDataList[index]);
        }
    }


    /// <summary>
    /// 아이템의 개수 반환
    /// </summary>
    /// <returns></returns>
    public int OnGetItemCount()
    {
        if (null == m_listMastersRankingItemDataList)
        {
            // A missing list reports zero rows.
            return 0;
        }

        return m_listMastersRankingItemDataList.Count;
    }


    public void OnUpdateScrollViewDragging(int _iIndex)
    {
    }
    #endregion


    #region Callback Coroutine
    /// <summary>
    /// Counts m_fCallDelay down from 0.2 seconds by each frame's delta, about 12 frames at 60
    /// frames per second.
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

        // A positive y offset of the scroll bounds against the panel is handled as the top end and
        // a negative one as the bottom end; only the bottom end loads more rows.
        Vector3 constraint = m_listViewRankingList.Panel.CalculateConstrainOffset(m_listViewRankingList.ScrollView.bounds.min, m_listViewRankingList.ScrollView.bounds.max);

        if (0f < constraint.y)
        {
            Debug.Log(string.Format("상단 끝"));
        }
        else if (0f > constraint.y)
        {
            Debug.Log(string.Format("하단 끝"));

            // 하단 끝에 도달하면 추가 요청
            ReqGetMastersRank_Add(m_iBasisRank, m_iRankCount);
        }
    }
    #endregion Touch Value Check


    #region REQ

    private void ReqGetMastersRank_Add(int _iBasisRank, int _iRankCount)
    {
        Debug.Log("ReqGetMastersRank_Add()");

        // Bottom drags are ignored while a request is outstanding; both callbacks clear the flag.
        if (m_bPreventDuplicationCall)
        {
            return;
        }
        m_bPreventDuplicationCall = true;

        // Requests the following page: a basis of 1 and a count of 100 asks for 100 rows from 101.
        SGT.API.ReqGetMastersRank(_iBasisRank + _iRankCount, _iRankCount, this.OnRecv_Masters, this.OnError_Masters, true);
    }

    private void OnRecv_Masters(rank.getMastersRankReturn _onRecv)
    {
        // AddRankingList takes the rows from SGT.API.GetMastersRankReturn, not from _onRecv; the
        // guard is released after appending.
        AddRankingList();
        m_bPreventDuplicationCall = false;
    }

    private void OnError_Masters(common.errorRetCode _onError, bool _isOpenPopup)
    {
        // An error adds no rows, so the next bottom drag can send the request again.
        m_bPreventDuplicationCall = false;      // 요청 완료
        return;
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
