/*
 * Shows the country-by-country leaderboard from the cached SGT.API.GetCountryRankReturn response
 * as a single list with no paging. On enable it sets the description and rebuilds
 * m_listRankingItemDataList from the response. It then binds the list view callbacks to that list
 * and focuses the first row. Each entry's country code is looked up in the country table, and
 * entries without table data are skipped with a warning.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class TsUIOutGamePopupManager_NationRanking : TsUIOutGamePopupManager_Base
{
    public CUIListView m_listViewRankingList;

    public UILabel m_labelDescription;

    public TsUIRankingItemController m_cMyCountryRanking;

    public delegate void OnValueChangeScrollBarDelegate(float _fValue);
    /// <summary>
    /// Declared static, so subscribers are shared by every instance of this popup.
    /// </summary>
    public static event OnValueChangeScrollBarDelegate OnValueChangeScrollBarEvent;

    /// <summary>
    /// Rows read by OnGetItemCount and OnUpdateItem; SetRankingList_Server replaces the whole list
    /// on each call.
    /// </summary>
    protected List<TsRankingItemData> m_listRankingItemDataList = new List<TsRankingItemData>();

    #region Window Event Function
    /// <summary>
    /// 첫 활성화 전에는 동작하지 않으니 유의
    /// </summary>
    private void OnEnable()
    {
        AddEvent();
        Initialize();

        SGT.Analytics.LogScreen("OutGame", "Ranking", "Nation");
    }

    /// <summary>
    /// 작동 종료시 삭제 등록된 이벤트
    /// </summary>
    private void OnDisable()
    {
        RemoveEvent();
    }
    #endregion


    #region Event Function
    /// <summary>
    /// 이벤트 등록
    /// </summary>
    private void AddEvent()
    {
    }

    /// <summary>
    /// 이벤트 삭제
    /// </summary>
    private void RemoveEvent()
    {
    }
    #endregion


    /// <summary>
    /// 초기화 함수 모음
    /// </summary>
    private void Initialize()
    {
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
        // The callbacks are stored between the two ActivateMine calls, so they are set before
        // reactivation.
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
        // Clearing here leaves the list empty when no response is cached, because
        // SetRankingList_Server then returns before its own clear.
        m_listRankingItemDataList.Clear();

        SetRankingList_Server();

        InitListView();

        // Invoke resolves the method by this name string, so a rename must change the string too.
        Invoke("SetFocusSavedPosition", 0.5f);
    }


    /// <summary>
    /// 랭킹 설명 텍스트 설정
    /// </summary>
    private void SetDescription()
    {
        Debug.Assert(null != m_labelDescription);
        m_labelDescription.text = TsUtil.GetSystemString(eSystemStringType.OutGame_Ranking_Nation_Description);
    }


    /// <summary>
    /// 
    /// 국가별 랭킹 리스트
    /// 
    /// </summary>
    protected void SetTempRankingList()
    {
        // Eleven fixed entries ranked 1 to 11 in the order written, independent of any server
        // response.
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
    /// Adds one entry per country-table row whose bUseCountry is true, in dictionary enumeration
    /// order, without clearing first.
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
    /// 국가별 랭킹 리스트 세팅
    /// </summary>
    protected void SetRankingList_Server()
    {
        if (null == SGT.API.GetCountryRankReturn || null == SGT.API.GetCountryRankReturn.Data)
        {
            // Without a response the existing rows are kept.
            return;
        }

        // Each call replaces the whole list; because the clear comes before the table check, a
        // missing country table leaves the list empty.
        m_listRankingItemDataList.Clear();

        //////////////////////////////////////////////////////////////////////////
        eCountry eLocalCountry = SGT.Global.Country;

        CountryTable cCountryTable = SGT.Table.GetTable<CountryTable>();
        if (null == cCountryTable)
        {
            return;
        }

        CountryData dataCountry = null;

        //////////////////////////////////////////////////////////////////////////
        List<rank.getCountryRankRetDataInfo> _list_Rank_list = SGT.API.GetCountryRankReturn.Data;
        if (null == _list_Rank_list)
        {
            return;
        }

        for (int i = 0; i < _list_Rank_list.Count; ++i)
        {
            // Country codes are upper-cased before parsing into eCountry for the lookup.
            dataCountry = cCountryTable.GetCountryData(TsUtil.StringToEnum<eCountry>(_list_Rank_list[i].Country.ToUpper()));
            if (null != dataCountry)
            {
                // No rank index is passed; each row is built from the server entry, its country
                // data and the player's country.
                m_listRankingItemDataList.Add(new TsRankingItemData(_list_Rank_list[i], ref dataCountry, eLocalCountry));
            }
            else
            {
                Debug.LogWarningFormat("[{0}] is not contains CountryTable", _list_Rank_list[i].Country);
            }
        }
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
            // List.Sort reorders in place and is not stable; the view is not refreshed here.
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
        // The callbacks are assigned before Init, so the list view can query them while
        // initializing.
        m_listViewRankingList.OnUpdateItem = OnUpdateItem;
        m_listViewRankingList.OnGetItemCount = OnGetItemCount;
        m_listViewRankingList.OnUpdateScrollViewDragging = OnUpdateScrollViewDragging;

        //커스텀 순위창 초기화
        m_listViewRankingList.Init();

        // Starts the view at the first row, the same call OnEventUpToTop uses.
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

        // Rows without TsUIRankingItemController_Nation are skipped; index must stay below
        // OnGetItemCount or the indexer throws.
        TsUIRankingItemController_Nation itemList = go.GetComponent<TsUIRankingItemController_Nation>();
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
            // A missing list reports zero rows.
            return 0;
        }

        return m_listRankingItemDataList.Count;
    }


    public void OnUpdateScrollViewDragging(int _iIndex)
    {
    }
    #endregion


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
