/*
 * Builds the Top Charts store tab from the server store list and shows it in a recycling list
 * view. OnEnable schedules Initialize 0.1 seconds later; Initialize clears the shared item list,
 * fills it from the entry of SGT.API.NewStoreListReturn whose Store_type is 2, runs the sort hook,
 * and then wires the list view callbacks. Refresh repeats the fill and sort but only redraws the
 * view, so the view must already have been set up by InitListView. The list view reads the data
 * back through OnGetItemCount and OnUpdateItem.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TsUIOutGameStoreManager_TopCharts : TsUIOutGameStoreManager_Base 
{
    //------------------------------------------------
    // 멤버 대리자
    //------------------------------------------------
    
	public delegate void OnValueChangeScrollBarDelegate(float _fValue);


    //------------------------------------------------
    // 멤버 변수
    //------------------------------------------------
	
    public CUIListView m_listViewMusicList;

    public UIPanel m_panelScrollView;

    public Transform m_trTweenPosition;

    public float m_fMaxTweenPosition = 400.0f;
    

	/// <summary>
	/// Static, so every instance raises the same event and subscribers stay attached across
	/// instances until they unsubscribe themselves.
	/// </summary>
	public static event OnValueChangeScrollBarDelegate OnValueChangeScrollBarEvent;


    //------------------------------------------------
    // 유니티 함수
    //------------------------------------------------
    void Start()
    {
    }

   /// <summary>
   /// Initialization is deferred by Invoke rather than run here, so the list is not built in the
   /// same frame the object becomes active.
   /// </summary>
   void OnEnable()
    {
        // 이벤트 관련
        AddEvent();

        // 초기화
		Invoke("Initialize", 0.1f);
    }

    void OnDisable()
    {
        RemoveEvent();

        // Cancels a pending Initialize if the tab is disabled within 0.1 seconds of being enabled,
        // so it won't build a list for a hidden tab.
        CancelInvoke();
        StopAllCoroutines();
    }

    /// <summary>
    /// ESC returns to the store home, but only while this tab is active and no out-game popup is
    /// open, so ESC can close a popup first.
    /// </summary>
    void Update()
    {
        // 비활성화 상태인 경우
        if( null == this.gameObject || false == this.gameObject.activeInHierarchy )
        {
            return;
        }

        // ESC 버튼 체크
        if( Input.GetKeyDown( KeyCode.Escape ) )
        {
            if( false == SGT.UIOutGame.IsActiveAnyPopup() )
			{
				OnActiveStoreHome();
			}
        }
    }


    //------------------------------------------------
    // 이벤트 함수
    //------------------------------------------------
    
    // 추가
    void AddEvent()
    {
    }
    
    // 이벤트 제거
    void RemoveEvent()
    {
    }


    //------------------------------------------------
    // 멤버 함수
    //------------------------------------------------
    
    // 초기화
    void Initialize()
    {
		InitMusicList();
	}

	// MusicItemData 초기화
	void InitMusicList()
	{
		Debug.Assert(null != m_listStoreMusicItemDataList);
		// Clearing first means repeated enables rebuild the list instead of appending duplicates
		// of every chart entry.
		m_listStoreMusicItemDataList.Clear();
		
		SetMusicList_Server();
		// The parameterless overload has an empty body, so the items keep the order in which
		// Store_list enumerates them.
		ExcuteCustomSort();
		
		// The handlers are assigned and the view is initialized only here; Refresh relies on this
		// having run at least once.
		InitListView();
	}

    // 리프레시
	public override void Refresh(ref TsMusicItemData _cMusicItemData)
	{
		Debug.Assert(null != m_listStoreMusicItemDataList);
		m_listStoreMusicItemDataList.Clear();
		
		SetMusicList_Server();
		ExcuteCustomSort();
		
		m_listViewMusicList.Refresh();
	}

	//////////////////////////////////////////////////
	//
	// 뮤직 리스트 세팅
	//
	//////////////////////////////////////////////////
	// 서버 정보 받았을 때
	protected void SetMusicList_Server()
	{
		MusicTable table_MusicTable = SGT.Table.GetTable<MusicTable>();
		MusicInfoTable table_MusicInfoTable = SGT.Table.GetTable<MusicInfoTable>();
		AlbumTable table_AlbumTable = SGT.Table.GetTable<AlbumTable>();
		AlbumInfoTable table_AlbumInfoTable = SGT.Table.GetTable<AlbumInfoTable>();
		Debug.Assert(null != table_MusicTable);
		Debug.Assert(null != table_MusicInfoTable);
		Debug.Assert(null != table_AlbumTable);
		Debug.Assert(null != table_AlbumInfoTable);

		int iIndex = 0;
		MusicData cMusicData = null;
		MusicInfoData cMusicInfoData = null;
		AlbumData cAlbumData = null;
		AlbumInfoData cAlbumInfoData = null;

		short iStoreTypeEnum = 2;
		main.newStoreListRetDataInfo cstoreListRetDataInfo = null;
		// Takes the first entry with a matching Store_type. The break stops the scan, so any later
		// entry with the same type is ignored.
		foreach( KeyValuePair<short, main.newStoreListRetDataInfo> Pair in SGT.API.NewStoreListReturn.Data )
		{
			if (Pair.Value.Store_type == iStoreTypeEnum)
			{
				cstoreListRetDataInfo = Pair.Value;
				break;
			}
		}
		// If no entry matches, the error is logged and the list is left empty, so the view shows
		// zero items.
		if (null == cstoreListRetDataInfo)
		{
			Debug.LogError("cstoreListRetDataInfo[eStoreType.TopCharts] is null");
			return;
		}
		foreach( KeyValuePair<short, main.newStoreListData> Pair in cstoreListRetDataInfo.Store_list )
		{
			iIndex = Pair.Value.Music_idx;
			cMusicData = table_MusicTable.GetMusicData(iIndex);
			cMusicInfoData = table_MusicInfoTable.GetMusicInfoData(SGT.Global.Language, iIndex);
			cAlbumData = table_AlbumTable.GetAlbumData(cMusicData.iAlbumIndex);
			cAlbumInfoData = table_AlbumInfoTable.GetAlbumInfoData(SGT.Global.Language, cMusicData.iAlbumIndex);
			
			// Default and each listed purchase type add the same item. A goodsBuyType not named
			// here is skipped and does not appear in the chart.
			switch (cMusicData.goodsBuyType)
			{
			case eGoodsBuyType.Default:
				m_listStoreMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData));
				break;
			case eGoodsBuyType.Free:
			case eGoodsBuyType.GP:
			case eGoodsBuyType.CP:
			case eGoodsBuyType.Package:
			case eGoodsBuyType.AD_GP:
			case eGoodsBuyType.AD_CP:
			case eGoodsBuyType.CP_Package:
			case eGoodsBuyType.AD_CP_Package:
				m_listStoreMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData));
				break;
			}
		}
	}

	// 임시 데이터
	protected void SetMusicList()
	{
		int iMusicIndex = 1000;
		{
		    MusicTable table_MusicTable = SGT.Table.GetTable<MusicTable>();
		    MusicInfoTable table_MusicInfoTable = SGT.Table.GetTable<MusicInfoTable>();
		    AlbumTable table_AlbumTable = SGT.Table.GetTable<AlbumTable>();
		    AlbumInfoTable table_AlbumInfoTable = SGT.Table.GetTable<AlbumInfoTable>();
		    MusicListTable table_StoreListTable = SGT.Table.GetTable<MusicListTable>();
		    Debug.Assert(null != table_MusicTable);
		    Debug.Assert(null != table_MusicInfoTable);
		    Debug.Assert(null != table_AlbumTable);
		    Debug.Assert(null != table_AlbumInfoTable);
		    Debug.Assert(null != table_StoreListTable);
		
			int iIndex = 0;
		    MusicData cMusicData = null;
		    MusicInfoData cMusicInfoData = null;
		    AlbumData cAlbumData = null;
		    AlbumInfoData cAlbumInfoData = null;

				
			Dictionary<int, MusicListData> dicStoreListData = null;
			// A false result only logs. The method returns only when the dictionary itself comes
			// back null.
			if (false == table_StoreListTable.GetMusicListData(MusicListTable.eTab.TopChart, out dicStoreListData))
			{
				Debug.LogError("dicStoreListData is null");
			}
			if (null == dicStoreListData)
			{
				return;
			}
			foreach( KeyValuePair<int, MusicListData> Pair in dicStoreListData )
			{
				iIndex = Pair.Value.iMusicIndex;
				cMusicData = table_MusicTable.GetMusicData(iIndex);
				cMusicInfoData = table_MusicInfoTable.GetMusicInfoData(SGT.Global.Language, iIndex);
				cAlbumData = table_AlbumTable.GetAlbumData(cMusicData.iAlbumIndex);
				cAlbumInfoData = table_AlbumInfoTable.GetAlbumInfoData(SGT.Global.Language, cMusicData.iAlbumIndex);
				m_listStoreMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData));
			}
		}
	}
	
	// 임시 데이터
	protected void SetTempMusicList()
	{
		int iIndex = 0;
		// Adds eleven default-constructed items to the list without touching any table.
		m_listStoreMusicItemDataList.Add(new TsMusicItemData());
		m_listStoreMusicItemDataList.Add(new TsMusicItemData());
		m_listStoreMusicItemDataList.Add(new TsMusicItemData());
		m_listStoreMusicItemDataList.Add(new TsMusicItemData());
		m_listStoreMusicItemDataList.Add(new TsMusicItemData());
		m_listStoreMusicItemDataList.Add(new TsMusicItemData());
		m_listStoreMusicItemDataList.Add(new TsMusicItemData());
		m_listStoreMusicItemDataList.Add(new TsMusicItemData());
		m_listStoreMusicItemDataList.Add(new TsMusicItemData());
		m_listStoreMusicItemDataList.Add(new TsMusicItemData());
		m_listStoreMusicItemDataList.Add(new TsMusicItemData());
	}

	//////////////////////////////////////////////////
	//
	// 커스텀 정렬 처리
	//
	//////////////////////////////////////////////////
	// 정렬 처리 ( 기본 )
	void ExcuteCustomSort()
	{

	}

	// 정렬 처리 ( 커스텀 정렬 )
	void ExcuteCustomSort(System.Comparison<TsMusicItemData> _onCustomSort)
	{
		if (null != m_listStoreMusicItemDataList)
		{
			// List.Sort is an unstable sort, so items that the comparison ranks as equal may
			// change their relative order.
			m_listStoreMusicItemDataList.Sort(_onCustomSort);
		}
	}

	//////////////////////////////////////////////////
	//
	// 리스트 뷰 처리
	//
	//////////////////////////////////////////////////
	// 리스트 뷰 리프레시
	void RefreshListView()
	{
		TsUtil.Assert(null != m_listStoreMusicItemDataList, "m_listMusicItemDataList is null");
		m_listViewMusicList.Refresh();
	}

	// 포커스 셋팅
	void SetFocusSavedPosition()
	{
	}

	
	//////////////////////////////////////////////////
	//
	// 스토어 리스트뷰 구현
	//
	//////////////////////////////////////////////////
	// 리스트뷰 핸들러 초기화
	public void InitListView()
	{
		// The three handlers are set before Init, so the view has them when it initializes;
		// SetFocus(0) then places the view at the first item.
		Debug.Assert(null != m_listViewMusicList);
		m_listViewMusicList.OnUpdateItem = OnUpdateItem;
		m_listViewMusicList.OnGetItemCount = OnGetItemCount;
		m_listViewMusicList.OnUpdateScrollViewDragging = OnUpdateScrollViewDragging;
		m_listViewMusicList.Init();
		m_listViewMusicList.SetFocus(0);
	}
	
	
	// [이벤트 컬백] 아이템 갱신
	public void OnUpdateItem(int index, GameObject go)
	{
		if (null == m_listStoreMusicItemDataList)
		{
			return;
		}

		TsUIStoreMusicItemController cMusicItemController = go.GetComponent<TsUIStoreMusicItemController>();
		if (null != cMusicItemController)
		{
			// The index is not range-checked here; it must come from the view and stay below the
			// count that OnGetItemCount returned.
			cMusicItemController.SetInfo(m_listStoreMusicItemDataList[index]);
		}
	}


	// [이벤트 컬백] 아이템 카운트
	public int OnGetItemCount()
	{
		// Returning 0 for a missing list lets the view draw an empty list instead of failing.
		if (null == m_listStoreMusicItemDataList)
		{
			return 0;
		}
		return m_listStoreMusicItemDataList.Count;
	}
	
	
	// [이벤트 컬백] 스크롤 되고 있기 ( 드래그 중일때 )
	/// \param _iIndex	// 현재 포커스 되고 있는 인덱스
	public void OnUpdateScrollViewDragging(int _iIndex)
	{
	}



	//------------------------------------------------
	// 이벤트 처리
	//------------------------------------------------

	//////////////////////////////////////////////////
	//
	// 스크롤바 관련 처리
	//
	//////////////////////////////////////////////////
	// 스크롤 값 변경될 때 이벤트
	public void OnValueChangeScrollBar(float _fValue)
	{
		// The check prevents invoking a null delegate when nothing has subscribed. The value is
		// passed on unchanged.
		if (null != OnValueChangeScrollBarEvent)
		{
			OnValueChangeScrollBarEvent(_fValue);
		}
	}
	
}
