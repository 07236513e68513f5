/*
 * Builds and shows an event-mode rewards popup with two scrolling lists, one for point rewards and
 * one for rank rewards. SetPopup stores the callbacks and copies both raw reward lists from the
 * cached server response SGT.API.EventRewardListReturn, then calls ActivateMine(true). OnEnable
 * schedules Initialize 0.2 seconds later. Initialize wraps every server entry in a
 * TsEventRewardItemData and then binds and initializes the matching list view. Each view asks
 * OnGetItemCount_* for its size and fills rows through OnUpdateItem_*, which hands the shared
 * AssetLoader and the row's data to the row object by SendMessage.
 */
using System.Collections.Generic;
using UnityEngine;


public class TsUIOutGamePopupManager_EventMode_Rewards : TsUIOutGamePopupManager_Base
{
	public CUIListView			m_listViewEventRewardList_PointRewards;
	public CUIListView			m_listViewEventRewardList_RankRewards;
	
	/// <summary>
	/// Raw server lists taken from the response in SetPopup. They stay null until a response with
	/// Data arrives, and in that case the Set* methods add no rows.
	/// </summary>
	private List<eventMode.eventRewardListData> m_cEventRewardListData_PointRewards = null;
	private List<eventMode.eventRankRewardListData> m_cEventRankRewardListData_RankRewards = null;
	/// <summary>
	/// Rows the list views display, rebuilt in Initialize. Nothing here assigns null to them, so
	/// the null checks in the callbacks only guard against outside changes.
	/// </summary>
	private List<TsEventRewardItemData> m_listEventRewardItemDataList_PointRewards = new List<TsEventRewardItemData>();
	private List<TsEventRewardItemData> m_listEventRewardItemDataList_RankRewards = new List<TsEventRewardItemData>();

	/// <summary>
	/// One loader is shared by every row of both lists. Each row receives it through the SetLoader
	/// message.
	/// </summary>
	private AssetLoader m_assetLoader = new AssetLoader();

	
	private void OnEnable ()
	{
		AddEvent();

		// Cancelling first means enabling again within 0.2 seconds still queues only one
		// Initialize.
		CancelInvoke("Initialize");
		// The lists are built 0.2 seconds after enable, not here. Data copied by SetPopup before
		// that moment is what gets shown.
		Invoke("Initialize", 0.2f);

		SGT.Analytics.LogScreen("OutGame", "EventMode", "Rewards");
	}

	private void OnDisable ()
	{
		RemoveEvent();
	}

	private void AddEvent ()
	{
	}

	private void RemoveEvent ()
	{
	}

	public void InitListView_PointRewards()
	{
		Debug.Assert(null != m_listViewEventRewardList_PointRewards);

		// 이벤트 연결
		m_listViewEventRewardList_PointRewards.OnUpdateItem 			= OnUpdateItem_PointRewards;
		// Bound before Init and SetFocus, so the view reads its count and rows from this popup's
		// point-reward list.
		m_listViewEventRewardList_PointRewards.OnGetItemCount			= OnGetItemCount_PointRewards;

		// 라이브러리 초기화
		m_listViewEventRewardList_PointRewards.Init();

		// 초기 포지션 셋팅
		m_listViewEventRewardList_PointRewards.SetFocus(0);
	}

	public void InitListView_RankRewards()
	{
		Debug.Assert(null != m_listViewEventRewardList_RankRewards);
		
		// 이벤트 연결
		m_listViewEventRewardList_RankRewards.OnUpdateItem 				= OnUpdateItem_RankRewards;
		m_listViewEventRewardList_RankRewards.OnGetItemCount			= OnGetItemCount_RankRewards;
		
		// 라이브러리 초기화
		m_listViewEventRewardList_RankRewards.Init();
		
		// 초기 포지션 셋팅
		m_listViewEventRewardList_RankRewards.SetFocus(0);
	}

	
	/// <summary>
	/// Called by the list view for each row it fills, with index in the range 0 to count minus 1.
	/// SetLoader goes before SetInfo, so the row already holds the loader when it receives its
	/// data. DontRequireReceiver makes a row without these handlers ignore the message silently.
	/// </summary>
	public void OnUpdateItem_PointRewards (int index, GameObject go)
	{
		if (null == m_listEventRewardItemDataList_PointRewards)
		{
			return;
		}
		
		go.SendMessage("SetLoader", m_assetLoader, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("SetInfo", m_listEventRewardItemDataList_PointRewards[index], SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Returns 0 until Initialize has filled the list, so the view shows no rows before then.
	/// </summary>
	public int OnGetItemCount_PointRewards ()
	{
		if (null == m_listEventRewardItemDataList_PointRewards)
		{
			return 0;
		}
		
		return m_listEventRewardItemDataList_PointRewards.Count;
	}

	/// <summary>
	/// Same row protocol as the point list, using the rank-reward data and the same shared loader.
	/// </summary>
	public void OnUpdateItem_RankRewards (int index, GameObject go)
	{
		if (null == m_listEventRewardItemDataList_RankRewards)
		{
			return;
		}
		
		go.SendMessage("SetLoader", m_assetLoader, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("SetInfo", m_listEventRewardItemDataList_RankRewards[index], SendMessageOptions.DontRequireReceiver);
	}
	
	public int OnGetItemCount_RankRewards ()
	{
		if (null == m_listEventRewardItemDataList_RankRewards)
		{
			return 0;
		}
		
		return m_listEventRewardItemDataList_RankRewards.Count;
	}

	
	/// <summary>
	/// The callbacks are stored before the response check, so they are kept even when no response
	/// exists. In that case the method returns without activating the popup, and any lists from an
	/// earlier call stay in place.
	/// </summary>
	public override void SetPopup (System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
	{
        m_onOK = _onOK;
        m_onCancel = _onCancel;
        m_onExtend_1 = _onExtend_1;

        if (null == SGT.API.EventRewardListReturn || null == SGT.API.EventRewardListReturn.Data)
		{
			return;
		}
		
		// Only the list references are kept here; they are converted into row data later, in
		// Initialize.
		m_cEventRewardListData_PointRewards = SGT.API.EventRewardListReturn.Data.Reward_list;
		m_cEventRankRewardListData_RankRewards = SGT.API.EventRewardListReturn.Data.Rank_reward_list;

		ActivateMine(true);
	}
	
	
	private void Initialize ()
	{
		// Point Rewards
		InitEventRewardRankList_PointRewards();

		// Rank Rewards
		InitEventRewardRankList_RankRewards();
	}

	/// <summary>
	/// Clears the rows, converts the server entries, and only then initializes the view, so the
	/// view's first count already includes every row.
	/// </summary>
	private void InitEventRewardRankList_PointRewards ()
	{
		Debug.Assert(null != (object)m_listEventRewardItemDataList_PointRewards);
		
		// Clearing first keeps a second enable from appending duplicate rows.
		m_listEventRewardItemDataList_PointRewards.Clear();
		
		// 서버 데이터
		SetEventRewardList_PointRewards();
		
		// 리스트뷰 초기화
		InitListView_PointRewards();
	}

	private void InitEventRewardRankList_RankRewards ()
	{
		Debug.Assert(null != (object)m_listEventRewardItemDataList_RankRewards);
		
		m_listEventRewardItemDataList_RankRewards.Clear();
		
		// 서버 데이터
		SetEventRewardList_RankRewards();
		
		// 리스트뷰 초기화
		InitListView_RankRewards();
	}
	
	private void SetEventRewardList_PointRewards ()
	{
        // A null or empty server list leaves no rows, but the list view is still initialized and
        // shows zero items.
        if (null == m_cEventRewardListData_PointRewards || 0 >= m_cEventRewardListData_PointRewards.Count)
        {
			return;
        }

		for(int i=0; i<m_cEventRewardListData_PointRewards.Count; i++)
		{
			// Rows keep the server order: three server entries give rows 0, 1 and 2 in the same
			// order.
			m_listEventRewardItemDataList_PointRewards.Add(new TsEventRewardItemData(m_cEventRewardListData_PointRewards[i]));
		}
	}

	private void SetEventRewardList_RankRewards ()
	{
        if (null == m_cEventRankRewardListData_RankRewards || 0 >= m_cEventRankRewardListData_RankRewards.Count)
        {
			return;
        }
		
		for(int i=0; i<m_cEventRankRewardListData_RankRewards.Count; i++)
		{
			// Rank entries go through TsEventRewardItemData's constructor that takes rank-reward
			// data, so both lists share one row type.
			m_listEventRewardItemDataList_RankRewards.Add(new TsEventRewardItemData(m_cEventRankRewardListData_RankRewards[i]));
		}
	}

	private void RefreshListView ()
	{
		if (null != m_listViewEventRewardList_PointRewards)
		{
			m_listViewEventRewardList_PointRewards.Refresh();
		}

		if (null != m_listViewEventRewardList_RankRewards)
		{
			m_listViewEventRewardList_RankRewards.Refresh();
		}
	}
	
	
	/// <summary>
	/// Deactivates the object directly instead of going through ClosePopup, which triggers
	/// OnDisable and RemoveEvent.
	/// </summary>
	private void OnEventClose ()
	{
		TsUtil.Activate(gameObject, false);
	}

	
	/// <summary>
	/// Button handler; closing goes through the base class's ClosePopup.
	/// </summary>
	public void OnUIEventClose ()
	{
		ClosePopup();
	}
}
