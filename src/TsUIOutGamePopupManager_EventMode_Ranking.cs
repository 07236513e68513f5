/*
 * Shows the event ranking popup with two tabs: the ranks around the player and the top 100.
 * SetPopup activates the popup only when the main popup has stored the event main response and
 * both rank responses in SGT.API, and it copies their Data into fields. OnEnable schedules
 * Initialize 0.2 seconds later; that resets to the MyRank tab, sets the toggles, buttons and
 * panels, and fills one shared item list for that tab. Both list views read this list through the
 * same callbacks, so every tab switch clears and rebuilds it before the visible view is
 * re-initialized. On the MyRank tab the view scrolls to the player's row half a second after it is
 * built.
 */
using System.Collections.Generic;
using UnityEngine;
using common;

//=============================================================================
//	HOME >> 아웃게임 >> 이벤트 메인 팝업 >> EVENT MODE - 이벤트 랭킹
//=============================================================================
public class TsUIOutGamePopupManager_EventMode_Ranking : TsUIOutGamePopupManager_Base
{
	/// <summary>
	/// Only MyRank and Top100 appear in the switches below; None and Max match no case there and do
	/// nothing.
	/// </summary>
	public enum eMenu
	{
		None = 0,
		MyRank,
		Top100,
		Max,
	}

	//===========================================================
	// eMenu에서 어떤 메뉴인지 따라 암전, 밝아짐. 탭 퀵슬롯
	//===========================================================
	eMenu m_eCurrentMenu = eMenu.MyRank;

	//===========================================================
	// <T>이벤트 설명을 갱신합니다.</T>
	//===========================================================
	public UILabel		m_labelDescription;

	//===========================================================
	// 나의 랭킹, TOP100 의 목록
	//===========================================================
	public CUIListView	m_listViewEventRankList_MyRank;
	public CUIListView	m_listViewEventRankList_Top100;

	//===========================================================
	// 나의 랭킹, TOP100 의 Object
	//===========================================================
	public GameObject	m_goEventRankList_MyRank;
	public GameObject	m_goEventRankList_Top100;

	//===========================================================
	// 나의 랭킹, TOP100 의 Object
	//===========================================================
	public GameObject	m_goButton_MyRank;
	public GameObject	m_goButton_Top100;

	//===========================================================
	// 나의 랭킹, TOP100 의 토글버튼
	//===========================================================
	public UIToggle		m_toggleMyRank;
	public UIToggle		m_toggleTop100;

	//===========================================================
	// 이벤트 랭킹 정보
	//===========================================================
	eventMode.getEventMainRetDataInfo			m_cEventMainRetDataInfo;
	List<eventMode.getEventRankRetDataInfo>		m_listEventRankRetDataInfo_MyRank;
	List<eventMode.getEventRankRetDataInfo>		m_listEventRankRetDataInfo_Top100;

	/// <summary>
	/// Index of the player's row in the MyRank list, used by SetFocus_MyRank; it stays 0 when no
	/// row matches, so the view stays at the top.
	/// </summary>
	int m_iMyRankIndex		= 0;
	/// <summary>
	/// Reset to false before each focus scroll and set true by OnFinished when the scroll
	/// completes.
	/// </summary>
	bool m_bOnFinished		= false;

	//=========================================================
	private List<TsEventRankingItemData> m_listEventRankingItemDataList  = new List<TsEventRankingItemData>();

	//=========================================================
	private void OnEnable()
	{
		AddEvent();
		// Invoke looks the method up by name, so renaming Initialize breaks this without a compile
		// error; CancelInvoke stops a quick re-enable from queuing two initializations.
		CancelInvoke("Initialize");
		Invoke("Initialize", 0.2f);

		SGT.Analytics.LogScreen("OutGame", "EventMode", "Ranking");
	}

	//=========================================================
	private void OnDisable()
	{
		RemoveEvent();
	}

	//=========================================================
	private void AddEvent()
	{

	}

	//=========================================================
	private void RemoveEvent()
	{
	}

	//=========================================================
	public void InitListView_MyRank()
	{
		Debug.Assert(	null != m_listViewEventRankList_MyRank );

		// Rewired on every tab build; both views share these callbacks, so the shared list must be
		// filled before Init asks for the item count.
		m_listViewEventRankList_MyRank.OnUpdateItem					= OnUpdateItem;
		m_listViewEventRankList_MyRank.OnGetItemCount				= OnGetItemCount;
		m_listViewEventRankList_MyRank.OnUpdateScrollViewDragging	= OnUpdateScrollViewDragging;

		m_listViewEventRankList_MyRank.Init();
		// Starts at the top; the MyRank tab scrolls to the player's row later in SetFocus_MyRank.
		m_listViewEventRankList_MyRank.SetFocus(0);
	}

	//=========================================================
	public void InitListView_Top100()
	{
		Debug.Assert(	null != m_listViewEventRankList_Top100 );

		m_listViewEventRankList_Top100.OnUpdateItem					= OnUpdateItem;
		m_listViewEventRankList_Top100.OnGetItemCount				= OnGetItemCount;
		m_listViewEventRankList_Top100.OnUpdateScrollViewDragging	= OnUpdateScrollViewDragging;

		m_listViewEventRankList_Top100.Init();
		m_listViewEventRankList_Top100.SetFocus(0);
	}

	//=========================================================
	public void OnUpdateItem(int index, GameObject go)
	{
		if( null == m_listEventRankingItemDataList )
		{
			return;
		}

		// With DontRequireReceiver, an item object that has no SetInfo method is skipped instead
		// of logging an error.
		go.SendMessage("SetInfo", m_listEventRankingItemDataList[index], SendMessageOptions.DontRequireReceiver);
	}

	//=========================================================
	public int OnGetItemCount()
	{
		if( null == m_listEventRankingItemDataList )
		{
			return 0;
		}

		return m_listEventRankingItemDataList.Count;
	}

	//=========================================================
	public void OnUpdateScrollViewDragging(int _iIndex)
	{

	}

	//=========================================================
	public override void SetPopup(System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
	{
		m_onOK		 = _onOK;
		m_onCancel	 = _onCancel;
		m_onExtend_1 = _onExtend_1;

		// All three responses and their Data must exist; otherwise the popup is not activated and
		// the fields keep their earlier values.
		if( null == SGT.API.GetEventMainReturn || 
			null == SGT.API.GetEventMainReturn.Data || 
			null == SGT.API.GetEventRankReturn_MyRank || 
			null == SGT.API.GetEventRankReturn_MyRank.Data ||
			null == SGT.API.GetEventRankReturn_Top100 || 
			null == SGT.API.GetEventRankReturn_Top100.Data )
		{
			return;
		}

		m_cEventMainRetDataInfo				= SGT.API.GetEventMainReturn.Data;
		m_listEventRankRetDataInfo_MyRank	= SGT.API.GetEventRankReturn_MyRank.Data;
		m_listEventRankRetDataInfo_Top100	= SGT.API.GetEventRankReturn_Top100.Data;

		ActivateMine(true);
	}

	//=========================================================
	//공통 정보 초기화
	private void Initialize()
	{
		// The MyRank tab is chosen on every open, whichever tab was last shown.
		m_eCurrentMenu = eMenu.MyRank;
		m_bOnFinished = false;

		SetDescription();

		InitToggle();
		InitButton();
		InitMenu();
	}

	//=========================================================
	private void SetDescription()
	{
		Debug.Assert(null != m_labelDescription);
		m_labelDescription.text = TsUtil.GetSystemString(eSystemStringType.OutGame_4000098);
	}

	//=========================================================
	private void InitToggle()
	{
		Debug.Assert(	null != m_toggleMyRank	);
		Debug.Assert(	null != m_toggleTop100	);

		// Turns on only the current tab's toggle. If that change reaches
		// OnUIEventValueChange_MyRank, ChangeMenu sees the same menu and returns, so nothing is
		// built twice.
		switch( m_eCurrentMenu )
		{
		case eMenu.MyRank:
			{
				m_toggleMyRank.value = true;
			}break;

		case eMenu.Top100:
			{
				m_toggleTop100.value = true;
			}break;
		}
	}

	//=========================================================
	private void InitButton()
	{
		Debug.Assert( null != m_goButton_MyRank	);
		Debug.Assert( null != m_goButton_Top100	);

		switch( m_eCurrentMenu )
		{
		case eMenu.MyRank:
			{
				TsUtil.Activate(m_goButton_MyRank, true);
				TsUtil.Activate(m_goButton_Top100, false);
			}break;

		case eMenu.Top100:
			{
				TsUtil.Activate(m_goButton_MyRank, false);
				TsUtil.Activate(m_goButton_Top100, true);
			}break;
		}
	}

	//=========================================================
	private void InitMenu()
	{
		// The panels are switched first, then the list for that tab is built.
		ActivateMenu(m_eCurrentMenu);

		switch( m_eCurrentMenu )
		{
		case eMenu.MyRank:	{ InitRankList_MyRank();	}break;
		case eMenu.Top100:	{ InitMusicList_Top100();	}break;
		}
	}

	//=========================================================
	private void ChangeMenu(eMenu _eMenu)
	{
		// Returning on the same menu lets the click handler and the toggle handler both fire for
		// one tap without rebuilding the list twice.
		if( m_eCurrentMenu == _eMenu )
		{
			return;
		}

		m_eCurrentMenu = _eMenu;

		InitButton();
		InitMenu();
	}

	//=========================================================
	private void ActivateMenu(eMenu _eMenu)
	{
		switch( _eMenu )
		{
		case eMenu.MyRank:
			{
				TsUtil.Activate(m_goEventRankList_MyRank,	true);
				TsUtil.Activate(m_goEventRankList_Top100,	false);
			}break;

		case eMenu.Top100:
			{
				TsUtil.Activate(m_goEventRankList_MyRank,	false);
				TsUtil.Activate(m_goEventRankList_Top100,	true);
			}break;
		}
	}

	//=========================================================
	private void InitRankList_MyRank()
	{
		Debug.Assert(null != m_listEventRankingItemDataList	);
		// Cleared because both tabs share this list; otherwise the rows of both tabs would pile
		// up.
		m_listEventRankingItemDataList.Clear();

		SetEventRankList_MyRank();

		InitListView_MyRank();

		CancelInvoke("SetFocus_MyRank");
		// Delayed half a second so the rebuilt view has laid out its items before scrolling; the
		// earlier pending call is cancelled first.
		Invoke("SetFocus_MyRank", 0.5f);
	}

	//=========================================================
	private void InitMusicList_Top100()
	{
		Debug.Assert(null != m_listEventRankingItemDataList	);
		m_listEventRankingItemDataList.Clear();

		SetEventRankList_Top100();

		InitListView_Top100();
	}

	//=========================================================
	//EventMode 랭킹 리스트 세팅
	private void SetEventRankList_MyRank()
	{
		// Missing or empty data leaves the list empty, so the view shows no rows.
		if( null == m_cEventMainRetDataInfo || 
			null == m_listEventRankRetDataInfo_MyRank || 
			0 >= m_listEventRankRetDataInfo_MyRank.Count)
		{
			return;
		}

		// Each row is built with the country table and the player's rank.
		CountryTable cCountryTable = SGT.Table.GetTable<CountryTable>();
		if( null == cCountryTable )
		{
			return;
		}

		m_iMyRankIndex = 0;

		for(int i = 0; i < m_listEventRankRetDataInfo_MyRank.Count; i++)
		{
			m_listEventRankingItemDataList.Add(	new TsEventRankingItemData(	m_listEventRankRetDataInfo_MyRank[i],
																			ref cCountryTable,
																			m_cEventMainRetDataInfo.My_rank)	);

			// Records the row whose rank equals the player's. With ranks 80 to 120 in order and
			// My_rank 100, the index is 20. If several rows match, the last one wins.
			if( m_listEventRankRetDataInfo_MyRank[i].Rank == m_cEventMainRetDataInfo.My_rank )
			{
				m_iMyRankIndex = i;
			}
		}
	}

	//=========================================================
	//EventMode 랭킹 리스트 세팅
	private void SetEventRankList_Top100()
	{
		if( null == m_cEventMainRetDataInfo || 
			null == m_listEventRankRetDataInfo_Top100 || 
			0 >= m_listEventRankRetDataInfo_Top100.Count)
		{
			return;
		}

		CountryTable cCountryTable = SGT.Table.GetTable<CountryTable>();
		if( null == cCountryTable )
		{
			return;
		}

		for(int i = 0; i < m_listEventRankRetDataInfo_Top100.Count; i++)
		{
			m_listEventRankingItemDataList.Add(	new TsEventRankingItemData(	m_listEventRankRetDataInfo_Top100[i],
																			ref cCountryTable,
																			m_cEventMainRetDataInfo.My_rank)	);
		}
	}

	//=========================================================
	private void SetFocus_MyRank()
	{
		if( null == m_listViewEventRankList_MyRank )
		{
			return ;
		}

		m_bOnFinished = false;
		// OnFinished runs when the scroll ends.
		m_listViewEventRankList_MyRank.SetFocus(m_iMyRankIndex, OnFinished);
	}

	//=========================================================
	private void OnFinished()
	{
		Debug.Log("OnFinished.");
		m_bOnFinished = true;
	}

	//=========================================================
	private void RefreshListView()
	{
		TsUtil.Assert(null != m_listEventRankingItemDataList, "m_listMusicItemDataList is null");

		switch( m_eCurrentMenu )
		{
		// Refreshes only the view of the current tab.
		case eMenu.MyRank:	{ m_listViewEventRankList_MyRank.Refresh();	}break;
		case eMenu.Top100:	{ m_listViewEventRankList_Top100.Refresh();	}break;
		}
	}

	//=========================================================
	private void OnEventClose()
	{
		TsUtil.Activate(gameObject, false);
	}

	//=========================================================
	public void OnUIEventClose()
	{
		// Closes through the base class, unlike OnEventClose, which only deactivates this object.
		ClosePopup();
	}

	//=========================================================
	public void OnUIEventClick_MyRank()
	{
		ChangeMenu(eMenu.MyRank);
	}

	//=========================================================
	public void OnUIEventClick_Top100()
	{
		ChangeMenu(eMenu.Top100);
	}

	//=========================================================
	public void OnUIEventValueChange_MyRank(bool _bActive)
	{
		// A toggle also reports false when it is turned off; only the toggle that turns on
		// switches the tab.
		if( true == _bActive )
		{
			ChangeMenu(eMenu.MyRank);
		}
	}

	//=========================================================
	public void OnUIEventValueChange_Top100(bool _bActive)
	{
		if( true == _bActive )
		{
			ChangeMenu(eMenu.Top100);
		}
	}
}
