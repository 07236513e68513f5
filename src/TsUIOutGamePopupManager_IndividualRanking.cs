/*
 * Shows the individual ranking popup: a paged list of ranking rows built from the cached response
 * SGT.API.GetTotalCountryRankReturn, plus a separate row for the player's own rank. OnEnable
 * subscribes to the list's drag-finished event and rebuilds the list, description and own-rank row
 * before binding the list view. When a drag ends past the bottom edge, the next page is requested,
 * and m_bPreventDuplicationCall blocks further requests until the success or error callback runs.
 * On success, AddRankingList appends the rows now held in the response and refreshes the view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class TsUIOutGamePopupManager_IndividualRanking : TsUIOutGamePopupManager_Base
{
	public delegate void OnValueChangeScrollBarDelegate(float _fValue);
	public static event OnValueChangeScrollBarDelegate OnValueChangeScrollBarEvent;


	public CUIListView 			m_listViewRankingList;
	// 설명
	public UILabel 				m_labelDescription;

	// 내 국가 랭킹
    public TsUIRankingItemController_Mine	m_cMyCountryRanking;

	/// <summary>
	/// Rows shown by the list view. InitRankingList clears and rebuilds it, and each loaded page
	/// appends to it.
	/// </summary>
	protected List<TsRankingItemData> m_listRankingItemDataList = new List<TsRankingItemData>();	// 랭킹 리스트
	
	/// <summary>
	/// Rank number of the first row in the latest response, taken from Start_limit.
	/// </summary>
	private int m_iBasisRank = 1;
	/// <summary>
	/// Taken from End_limit and used as the page size of the next request.
	/// </summary>
	private int m_iRankCount = 100;

	private float m_fCallDelay = 0;

	
	private void OnEnable ()
	{
		AddEvent();
		Initialize();

		SGT.Analytics.LogScreen("OutGame", "Ranking", "Individual");
	}
	
	private void OnDisable ()
	{
		RemoveEvent();

		// Stops any coroutine still running when the popup closes.
		StopAllCoroutines();
	}
	
	private void AddEvent ()
	{
		if (null != m_listViewRankingList)
		{
            // Subscribed here and removed in OnDisable, so enabling the popup again does not
            // register the handler twice.
            m_listViewRankingList.onDragFinished += OnDragFinished;
		}
	}
	
	private void RemoveEvent ()
	{
        if (null != m_listViewRankingList)
		{
            m_listViewRankingList.onDragFinished -= OnDragFinished;
		}
	}

	
	/// <summary>
	/// Clearing the flag means a request left unanswered when the popup was last closed does not
	/// block paging now.
	/// </summary>
	private void Initialize ()
	{
		// 중복 발생 방지
		m_bPreventDuplicationCall = false;

		// 설명
		SetDescription();

		// 랭킹 리스트
		InitRankingList();
	}

    public override void SetPopup(System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        ActivateMine(false);

        m_onOK = _onOK;
        m_onCancel = _onCancel;
        m_onExtend_1 = _onExtend_1;

        ActivateMine(true);
    }

    private void InitRankingList ()
	{
		Debug.Assert(null != (object)m_listRankingItemDataList);
		
		// Clears before rebuilding, so reopening the popup does not duplicate rows.
		m_listRankingItemDataList.Clear();
		
		// 서버 데이터
		SetRankingList_Server();

		// 내 국가 랭킹
		SetMyCountryRanking();
		
		// 리스트뷰 초기화
		InitListView();
	}

	/// <summary>
	/// Unlike InitRankingList, nothing is cleared here: the rows from the current response are
	/// appended after the existing ones.
	/// </summary>
	private void AddRankingList ()
	{
		// 서버 데이터
		SetRankingList_Server();

		// 리스트뷰 갱신
		if (null != m_listViewRankingList)
		{
			m_listViewRankingList.Refresh();
		}
	}
	
	private void SetDescription ()
	{
		Debug.Assert(null != m_labelDescription);

		m_labelDescription.text = TsUtil.GetSystemString(eSystemStringType.OutGame_Ranking_Individual_Description);
	}
	
	protected void SetTempRankingList ()
	{
		m_listRankingItemDataList.Clear();
		
		int iRanking = 1;
		
		m_listRankingItemDataList.Add(new TsRankingItemData(iRanking++, eCountry.KR, "REPUBLIC OF KOREA"));
		m_listRankingItemDataList.Add(new TsRankingItemData(iRanking++, eCountry.AF, "AFGHANISTAN"));
		m_listRankingItemDataList.Add(new TsRankingItemData(iRanking++, eCountry.AL, "ALBANIA"));
		m_listRankingItemDataList.Add(new TsRankingItemData(iRanking++, eCountry.DZ, "ALGERIA"));
		m_listRankingItemDataList.Add(new TsRankingItemData(iRanking++, eCountry.AS, "AMERICAN SAMOA"));
		m_listRankingItemDataList.Add(new TsRankingItemData(iRanking++, eCountry.AD, "ANDORRA"));
		m_listRankingItemDataList.Add(new TsRankingItemData(iRanking++, eCountry.AO, "ANGOLA"));
		m_listRankingItemDataList.Add(new TsRankingItemData(iRanking++, eCountry.AG, "ANTIGUA AND BARBUDA"));
		m_listRankingItemDataList.Add(new TsRankingItemData(iRanking++, eCountry.AR, "ARGENTINA"));
		m_listRankingItemDataList.Add(new TsRankingItemData(iRanking++, eCountry.AM, "ARMENIA"));
		m_listRankingItemDataList.Add(new TsRankingItemData(iRanking++, eCountry.AW, "ARUBA"));
	}

	protected void SetRankingList_Local ()
	{
		eCountry eMyCountry = SGT.Global.Country;
		
		CountryTable cCountryTable = SGT.Table.GetTable<CountryTable>();
		foreach (KeyValuePair<eCountry, CountryData> pair in cCountryTable.DicCountryTable)
		{
			if (false == pair.Value.bUseCountry)
			{
				continue;
			}
			
			m_listRankingItemDataList.Add(new TsRankingItemData(pair.Value, eMyCountry));
		}
	}

	/// <summary>
	/// Converts each response entry into a row. Each row's rank is Start_limit plus the entry's
	/// position, so Start_limit 101 with three entries gives ranks 101, 102 and 103. An entry whose
	/// country is not in the table is skipped with a warning, but later entries keep their
	/// positional rank.
	/// </summary>
	protected void SetRankingList_Server ()
	{
        if (null == SGT.API.GetTotalCountryRankReturn || null == SGT.API.GetTotalCountryRankReturn.Data)
		{
			return;
		}
		
		eCountry eMyCountry = SGT.Global.Country;
		CountryTable cCountryTable = SGT.Table.GetTable<CountryTable>();
        if (null == cCountryTable)
		{
			return;
		}

        // Basis and page size are updated before the list null check, so they change even when the
        // response has no rank list.
        m_iBasisRank = SGT.API.GetTotalCountryRankReturn.Data.Start_limit;
        m_iRankCount = SGT.API.GetTotalCountryRankReturn.Data.End_limit;

        int myRanking = SGT.API.GetTotalCountryRankReturn.Data.My_rank.Rank;
        
        CountryData cCountryData = null;

        List<rank.getTotalCountryUserRankRet> list = SGT.API.GetTotalCountryRankReturn.Data.Rank_list;
        if (null == list)
		{
			return;
		}

        for(int i=0; i<list.Count; i++)
        {
            // The country code is uppercased before the enum lookup, and a null code looks up
            // eCountry.NONE.
            cCountryData = cCountryTable.GetCountryData((null != list[i].U_country) ? TsUtil.StringToEnum<eCountry>(list[i].U_country.ToUpper()) : eCountry.NONE);

			if(null != cCountryData)
			{
	            // The player's own rank number is passed to every row.
	            m_listRankingItemDataList.Add(new TsRankingItemData(m_iBasisRank + i, list[i], ref cCountryData, myRanking));
			}
			else
			{
				Debug.LogWarningFormat("[{0}] is not contains CountryTable", list[i].U_country);
			}
        }
	}

	private void SetMyCountryRanking ()
	{
		Debug.Assert(null != m_cMyCountryRanking);

        if (null == SGT.API.GetTotalCountryRankReturn || null == SGT.API.GetTotalCountryRankReturn.Data)
       {
			return;
        }

        // The player's own rank goes to its own row, separate from the scrolling list.
        m_cMyCountryRanking.SetInfo(SGT.API.GetTotalCountryRankReturn.Data.My_rank);
	}
	
	private void ExcuteCustomSort ()
	{
		ExcuteCustomSort((System.Comparison<TsRankingItemData>)TsSortRankingList.SortByRanking);
	}
	
	private void ExcuteCustomSort (System.Comparison<TsRankingItemData> _onCustomSort		/*정렬 타입*/)
	{
		if (null != m_listRankingItemDataList)
		{
			m_listRankingItemDataList.Sort(_onCustomSort);
		}
	}
	
	private void RefreshListView ()
	{
		TsUtil.Assert(null != (object)m_listRankingItemDataList, "m_listRankingItemDataList is null");
		
		m_listViewRankingList.Refresh();
	}
	
	private void SetFocusSavedPosition ()
	{
	}

	public void InitListView ()
	{
		Debug.Assert(null != m_listViewRankingList);
		
		// 이벤트 연결
		m_listViewRankingList.OnUpdateItem 				= OnUpdateItem;
		m_listViewRankingList.OnGetItemCount			= OnGetItemCount;
		// All three callbacks are bound before Init, so the view reads rows and count from this
		// popup.
		m_listViewRankingList.OnUpdateScrollViewDragging= OnUpdateScrollViewDragging;
		
		// 라이브러리 초기화
		m_listViewRankingList.Init();
		
		// 초기 포지션 셋팅
		m_listViewRankingList.SetFocus(0);
	}
	
	// 리스트 하나마다 호출
	public void OnUpdateItem (int index, GameObject go)
	{
		if (null == m_listRankingItemDataList)
		{
			return;
		}
		
		// A row object without TsUIRankingItemController_Individual is left unchanged.
		TsUIRankingItemController_Individual cItem = go.GetComponent<TsUIRankingItemController_Individual>();
		if (null != cItem)
		{
			cItem.SetInfo(m_listRankingItemDataList[index]);
		}
	}
	
	public int OnGetItemCount ()
	{
		if (null == m_listRankingItemDataList)
		{
			return 0;
		}
		
		return m_listRankingItemDataList.Count;
	}
	
	public void OnUpdateScrollViewDragging(int _iIndex)
	{
	}

	private void OnDragFinished ()
	{
        Debug.LogWarningFormat("[[[[ OnDragFinished() ]]]]");

        // Computes the offset needed to bring the scrolled content back inside the panel. A zero y
        // means the content is within bounds and nothing happens. The branches treat positive y as
        // past the top and negative y as past the bottom, and only the bottom case loads more
        // rows.
        Vector3 vConstraint = m_listViewRankingList.Panel.CalculateConstrainOffset(m_listViewRankingList.ScrollView.bounds.min, m_listViewRankingList.ScrollView.bounds.max);
		if (0 < vConstraint.y)
		{
			Debug.Log("상단 끝");
		}
		else if (0 > vConstraint.y)
		{
			Debug.Log("하단 끝");
            ReqGetIndividualRank_Add(m_iBasisRank, m_iRankCount);
        }
    }
	
	private IEnumerator UpdateCallDelay()
	{
		m_fCallDelay = 0.2f;
		
		while(0 < m_fCallDelay)
		{
			m_fCallDelay -= Time.deltaTime;
			
			yield return null;
		}
	}
	
	
	/// <summary>
	/// Requests the page after the current one, starting at basis plus count. For example, basis 1
	/// with count 100 asks for 100 rows starting at 101.
	/// </summary>
	private void ReqGetIndividualRank_Add (int _iBasisRank, int _iRankCount)
	{
        Debug.Log("ReqGetIndividualRank_Add()");

		// While a request is pending, further drags past the bottom are ignored.
		if (m_bPreventDuplicationCall)
		{
			return;
		}
		m_bPreventDuplicationCall = true;
        SGT.API.ReqGetTotalCountryRank
        (
            _iBasisRank + _iRankCount,
            _iRankCount,

            OnRecv_Individual,
            OnError_Individual,

			true
		);
	}

    /// <summary>
    /// The received argument is not used. AddRankingList reads the response held by SGT.API
    /// instead.
    /// </summary>
    private void OnRecv_Individual (rank.getTotalCountryRankReturn _onRecv)
    {
        AddRankingList();

        // 중복 발생 방지
        m_bPreventDuplicationCall = false;
    }

    /// <summary>
    /// Clearing the flag on error lets the next drag past the bottom retry the request.
    /// </summary>
    private void OnError_Individual (common.errorRetCode _onError, bool _isOpenPopup)
    {
        // 중복 발생 방지
        m_bPreventDuplicationCall = false;
    }

    /// <summary>
    /// Scrolls the list back to its first row.
    /// </summary>
    private void OnEventUpToTop ()
	{
		if (null != m_listViewRankingList)
		{
			m_listViewRankingList.SetFocus(0);
		}
	}

	public void OnUIEventUpToTop ()
	{
		Debug.Log("OnUIEventUpToTop()");
		
		OnEventUpToTop();
	}
}
