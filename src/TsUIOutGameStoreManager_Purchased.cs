using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Store tab that lists the player's owned premium songs and not-yet-purchased free or ad-unlocked
/// songs, with a download-all button per list that only shows when at least one listed track is
/// missing locally.
/// </summary>
public class TsUIOutGameStoreManager_Purchased : TsUIOutGameStoreManager_Base
{
	//------------------------------------------------
	// 멤버 대리자
	//------------------------------------------------
	public delegate void OnValueChangeScrollBarDelegate(float _fValue);

	//------------------------------------------------
	// 멤버 변수
	//------------------------------------------------
	protected List<TsMusicItemData> m_listPossibleDownloadMusicList = null;		// 받을 수 있는 음악 아이템 데이터 리스트

	public CUIListView m_listViewPremiumSongList;
    public CUIListView m_listViewFreeSongList;

	protected List<TsMusicItemData> m_listStoreMusicItemDataList_PremiumSong = new List<TsMusicItemData>();                      // 뮤직 아이템 데이터 리스트 (프리미엄곡)
	protected List<TsMusicItemData> m_listStoreMusicItemDataList_FreeSong = new List<TsMusicItemData>();                        // 뮤직 아이템 데이터 리스트 (무료곡)

	public GameObject m_goButtonDownloadAll_Premium;													// 전체 다운로드 버튼			(프리미엄곡)
	public GameObject m_goButtonDownloadedAll_Premium;												// 전체 다운로드 완료 버튼		(프리미엄곡)

	public GameObject m_goButtonDownloadAll_Free;														// 전체 다운로드 버튼			(무료곡)
	public GameObject m_goButtonDownloadedAll_Free;													// 전체 다운로드 완료 버튼		(무료곡)

	public GameObject m_goEmptyNotice;																// 아이템이 하나도 없을경우 나타나는 공지


	public static event OnValueChangeScrollBarDelegate OnValueChangeScrollBarEvent;

	//------------------------------------------------
	// 유니티 함수
	//------------------------------------------------
	void Start()
	{
	}

	void OnEnable()
	{
		// 이벤트 관련
		AddEvent();

		// 초기화
		Initialize();

        // Cancel first so that toggling the object off and on within 0.3 seconds leaves one
        // pending Refresh, not two stacked ones.
        CancelInvoke("Refresh");
        // The list views are refreshed a beat after Initialize, so the rows laid out by Init get
        // one more redraw once the object is fully enabled.
        Invoke("Refresh", 0.3f);
	}

	void OnDisable()
	{
		RemoveEvent();

		// Drops the pending delayed Refresh so it cannot fire on a disabled screen.
		CancelInvoke();
		StopAllCoroutines();
	}

	void Update()
	{
		// 비활성화 상태인 경우
		if( null == this.gameObject || false == this.gameObject.activeInHierarchy )
		{
			return;
		}

		// ESC 버튼 체크
		if( Input.GetKeyDown(KeyCode.Escape) )
		{
			// Escape returns to the store home only when no popup is open, so a popup gets to
			// handle the key first.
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
		// Both lists must be filled before CheckActivateEmptyNotice, which sums their counts.
		InitPremiumSongList();
		InitFreeSongList();

		CheckActivateEmptyNotice();
	}

	/// <summary>
	/// Full rebuild of both lists, their views and buttons; used after any music item change and
	/// after a download-all is confirmed.
	/// </summary>
	void Reset()
	{
		Initialize();
	}

	// 리프레시
	void Refresh()
	{		
        m_listViewPremiumSongList.Refresh();
        m_listViewFreeSongList.Refresh();
	}

	// 프리미엄곡 MusicItemData 초기화
	void InitPremiumSongList()
	{
		Debug.Assert(null != m_listStoreMusicItemDataList_PremiumSong);
		m_listStoreMusicItemDataList_PremiumSong.Clear();

		SetPremiumSongList();
		// This overload does nothing, so the list keeps the enumeration order of the user music
		// dictionary.
		ExcuteCustomSort();

		InitPremiumSongListView();

		// 버튼 체크
		CheckButton_Preimium();
	}

	// 무료곡 MusicItemData 초기화
	void InitFreeSongList()
	{
		Debug.Assert(null != m_listStoreMusicItemDataList_FreeSong);
		m_listStoreMusicItemDataList_FreeSong.Clear();

		SetFreeSongList();
		ExcuteCustomSort();

		InitFreeSongListView();

		// 버튼 체크
		CheckButton_Free();
	}

	//////////////////////////////////////////////////
	//
	// MusicItem 전체 다운로드
	//
	//////////////////////////////////////////////////
	// 버튼 체크 (프리미엄곡) - 버튼, 버튼 완료
	void CheckButton_Preimium()
	{
		Debug.Assert(null != m_goButtonDownloadAll_Premium);
		Debug.Assert(null != m_goButtonDownloadedAll_Premium);

		// Both buttons are hidden first, so an empty list shows neither button and a non-empty
		// list shows exactly one.
		TsUtil.Activate(m_goButtonDownloadAll_Premium, false);
		TsUtil.Activate(m_goButtonDownloadedAll_Premium, false);

		if (null == m_listStoreMusicItemDataList_PremiumSong) 
		{
			return;
		}
		if (m_listStoreMusicItemDataList_PremiumSong.Count <= 0)
		{
			return;
		} 

		// 다운로드를 받을 수 있는 음원이 있나요?
		if (IsPossibleDownloadMusic(ref m_listStoreMusicItemDataList_PremiumSong))
		{
			// 있으면 버튼 활성화
			TsUtil.Activate(m_goButtonDownloadAll_Premium, true);
		} 
		else 
		{
			// 없으면 버튼_완료 활성화
			TsUtil.Activate(m_goButtonDownloadedAll_Premium, true);
		}
	}

	// 버튼 체크 (무료곡) - 버튼, 버튼 완료
	void CheckButton_Free()
	{
		Debug.Assert(null != m_goButtonDownloadAll_Free);
		Debug.Assert(null != m_goButtonDownloadedAll_Free);

		TsUtil.Activate(m_goButtonDownloadAll_Free, false);
		TsUtil.Activate(m_goButtonDownloadedAll_Free, false);

		if (null == m_listStoreMusicItemDataList_FreeSong) 
		{
			return;
		}
		if (m_listStoreMusicItemDataList_FreeSong.Count <= 0)
		{
			return;
		} 

		// 다운로드를 받을 수 있는 음원이 있나요?
		if (IsPossibleDownloadMusic(ref m_listStoreMusicItemDataList_FreeSong))
		{
			// 있으면 버튼 활성화
			TsUtil.Activate(m_goButtonDownloadAll_Free, true);
		} 
		else 
		{
			// 없으면 버튼_완료 활성화
			TsUtil.Activate(m_goButtonDownloadedAll_Free, true);
		}
	}

	//////////////////////////////////////////////////
	//
	// 리프레시
	//
	//////////////////////////////////////////////////
	public override void Refresh(ref TsMusicItemData _cMusicItemData)
	{
		// The passed item is ignored; any change rebuilds everything from the tables.
		Reset();
	}

	//////////////////////////////////////////////////
	//
	// 뮤직 리스트 세팅
	//
	//////////////////////////////////////////////////
	// 프리미엄곡 세팅
	protected void SetPremiumSongList()
	{
		MusicTable table_MusicTable = SGT.Table.GetTable<MusicTable>();
		MusicInfoTable table_MusicInfoTable = SGT.Table.GetTable<MusicInfoTable>();
		UserMusicTable table_UserMusicTable = SGT.Table.GetTable<UserMusicTable>();
		Debug.Assert(null != table_MusicTable);
		Debug.Assert(null != table_MusicInfoTable);
		Debug.Assert(null != table_UserMusicTable);

		int iIndex = 0;
		MusicData cMusicData = null;
		MusicInfoData cMusicInfoData = null;

		// 전체 음원 순회
		foreach( KeyValuePair<int, UserMusicData> Pair in table_UserMusicTable.DicUserMusicTable )
		{
			iIndex = Pair.Value.iUserMusicIndex;
			cMusicData = table_MusicTable.GetMusicData( iIndex );
			cMusicInfoData = table_MusicInfoTable.GetMusicInfoData( SGT.Global.Language, iIndex );

			if (null == cMusicData || null == cMusicInfoData)
			{
				continue;
			}

			// 스토어에서 구매 가능한 음원이 아닐 경우
			if( cMusicData.iPurchaseLinkType == 0 )
			{
				continue;
			}

			// goodsBuyType values not named here, such as Free or Default, never enter the premium
			// list.
			switch (cMusicData.goodsBuyType)
			{
				case eGoodsBuyType.GP:
				case eGoodsBuyType.AD_GP:
					// 무제한 곡
					if( ePurchaseType.Infinite == Pair.Value.purchaseType )
					{
						// 리스트에 포함
						m_listStoreMusicItemDataList_PremiumSong.Add( new TsMusicItemData( ref cMusicData, ref cMusicInfoData ) );
					}
					break;

				case eGoodsBuyType.CP:
				case eGoodsBuyType.Package:
				case eGoodsBuyType.AD_CP:
				case eGoodsBuyType.CP_Package:
				case eGoodsBuyType.AD_CP_Package:
					// 구매 완료된 곡
					if( ePurchaseType.Purchased == Pair.Value.purchaseType )
					{
						// 리스트에 포함
						m_listStoreMusicItemDataList_PremiumSong.Add( new TsMusicItemData( ref cMusicData, ref cMusicInfoData ) );
					}
					break;
			}
		}
	}

	// 무료곡 세팅
	protected void SetFreeSongList()
	{
		MusicTable table_MusicTable = SGT.Table.GetTable<MusicTable>();
		MusicInfoTable table_MusicInfoTable = SGT.Table.GetTable<MusicInfoTable>();
		UserMusicTable table_UserMusicTable = SGT.Table.GetTable<UserMusicTable>();
		Debug.Assert(null != table_MusicTable);
		Debug.Assert(null != table_MusicInfoTable);
		Debug.Assert(null != table_UserMusicTable);

		int iIndex = 0;
		MusicData cMusicData = null;
		MusicInfoData cMusicInfoData = null;

		// 전체 음원 순회
		foreach( KeyValuePair<int, UserMusicData> Pair in table_UserMusicTable.DicUserMusicTable )
		{
			iIndex = Pair.Value.iUserMusicIndex;
			cMusicData = table_MusicTable.GetMusicData( iIndex );
			cMusicInfoData = table_MusicInfoTable.GetMusicInfoData( SGT.Global.Language, iIndex );

			if (null == cMusicData || null == cMusicInfoData)
			{
				continue;
			}

			// 스토어에서 구매 가능한 음원이 아닐 경우
			if( cMusicData.iPurchaseLinkType == 0 )
			{
				continue;
			}

			switch (cMusicData.goodsBuyType)
			{
				case eGoodsBuyType.Free:
					// 구매하지 않은 곡
					if( ePurchaseType.UnPurchase == Pair.Value.purchaseType )
					{
						// 리스트에 포함
						m_listStoreMusicItemDataList_FreeSong.Add( new TsMusicItemData( ref cMusicData, ref cMusicInfoData ) );
					}
					break;

				case eGoodsBuyType.AD_GP:
				case eGoodsBuyType.AD_CP:
					// 구매하지 않은 곡
					if( ePurchaseType.UnPurchase == Pair.Value.purchaseType )
					{
						// 리스트에 포함
						m_listStoreMusicItemDataList_FreeSong.Add( new TsMusicItemData( ref cMusicData, ref cMusicInfoData ) );
					}
					break;
			}
		}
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
		if (null != m_listStoreMusicItemDataList_PremiumSong)
		{
			m_listStoreMusicItemDataList_PremiumSong.Sort(_onCustomSort);
		}

		if (null != m_listStoreMusicItemDataList_FreeSong)
		{
			m_listStoreMusicItemDataList_FreeSong.Sort(_onCustomSort);
		}
	}

	//////////////////////////////////////////////////
	//
	// 리스트 뷰 처리
	//
	//////////////////////////////////////////////////
	// 리스트 뷰 리프레시 (프리미엄곡)
	void RefreshListView_Premium()
	{
		TsUtil.Assert(null != m_listStoreMusicItemDataList_PremiumSong, "m_listStoreMusicItemDataList_PremiumSong is null");
		m_listViewPremiumSongList.Refresh();
	}

	// 리스트 뷰 리프레시 (무료곡)
	void RefreshListView_Free()
	{
		TsUtil.Assert(null != m_listStoreMusicItemDataList_FreeSong, "m_listStoreMusicItemDataList_FreeSong is null");
		m_listViewFreeSongList.Refresh();
	}

	// 포커스 셋팅
	void SetFocusSavedPosition()
	{
	}

	//////////////////////////////////////////////////
	//
	// 스토어 프리미엄곡 리스트뷰 구현
	//
	//////////////////////////////////////////////////
	// 리스트뷰 핸들러 초기화
	public void InitPremiumSongListView()
	{
		m_listViewPremiumSongList.OnUpdateItem = OnUpdateItem_PremiumSong;
		m_listViewPremiumSongList.OnGetItemCount = OnGetItemCount_PremiumSong;
		m_listViewPremiumSongList.OnUpdateScrollViewDragging = OnUpdateScrollViewDragging_PremiumSong;
		m_listViewPremiumSongList.Init();
		// Focus resets to the top on every rebuild, including after a download-all.
		m_listViewPremiumSongList.SetFocus(0);
	}
	
	// [이벤트 컬백] 아이템 갱신 (프리미엄곡)
	public void OnUpdateItem_PremiumSong(int index, GameObject go)
	{
		if (null == m_listStoreMusicItemDataList_PremiumSong)
		{
			return;
		}
		TsUIStoreMusicItemController cMusicItemController = go.GetComponent<TsUIStoreMusicItemController>();
		if (null != cMusicItemController)
		{
			// index comes from the list view and is expected to be below
			// OnGetItemCount_PremiumSong.
			cMusicItemController.SetInfo(m_listStoreMusicItemDataList_PremiumSong[index]);
		}
	}
	
	// [이벤트 컬백] 아이템 카운트 (프리미엄곡)
	public int OnGetItemCount_PremiumSong()
	{
		if (null == m_listStoreMusicItemDataList_PremiumSong)
		{
			return 0;
		}
		return m_listStoreMusicItemDataList_PremiumSong.Count;
	}
	
	// [이벤트 컬백] 스크롤 되고 있기 ( 드래그 중일때 )
	/// \param _iIndex	// 현재 포커스 되고 있는 인덱스
	public void OnUpdateScrollViewDragging_PremiumSong(int _iIndex)
	{
	}

	//////////////////////////////////////////////////
	//
	// 스토어 무료곡 리스트뷰 구현
	//
	//////////////////////////////////////////////////
	// 리스트뷰 핸들러 초기화
	public void InitFreeSongListView()
	{
        m_listViewFreeSongList.OnUpdateItem = OnUpdateItem_FreeSong;
        m_listViewFreeSongList.OnGetItemCount = OnGetItemCount_FreeSong;
        m_listViewFreeSongList.OnUpdateScrollViewDragging = OnUpdateScrollViewDragging_FreeSong;
        m_listViewFreeSongList.Init();
        m_listViewFreeSongList.SetFocus(0);
	}
	
	// [이벤트 컬백] 아이템 갱신 (무료곡)
	public void OnUpdateItem_FreeSong(int index, GameObject go)
	{
		if (null == m_listStoreMusicItemDataList_FreeSong)
		{
			return;
		}

		TsUIStoreMusicItemController cMusicItemController = go.GetComponent<TsUIStoreMusicItemController>();
		if (null != cMusicItemController)
		{
			cMusicItemController.SetInfo(m_listStoreMusicItemDataList_FreeSong[index]);
		}
	}
	
	// [이벤트 컬백] 아이템 카운트 (무료곡)
	public int OnGetItemCount_FreeSong()
	{
		if (null == m_listStoreMusicItemDataList_FreeSong)
		{
			return 0;
		}
		return m_listStoreMusicItemDataList_FreeSong.Count;
	}
	
	// [이벤트 컬백] 스크롤 되고 있기 ( 드래그 중일때 )
	/// \param _iIndex	// 현재 포커스 되고 있는 인덱스
	public void OnUpdateScrollViewDragging_FreeSong(int _iIndex)
	{
	}

	//////////////////////////////////////////////////
	//
	// EmptyNotice
	//
	//////////////////////////////////////////////////
	void CheckActivateEmptyNotice()
	{
		// The notice shows only when both lists are empty; either list being non-empty hides it.
		int iMusicCount = m_listStoreMusicItemDataList_PremiumSong.Count + m_listStoreMusicItemDataList_FreeSong.Count;
		bool isActive = (0 == iMusicCount) ? true : false;
		TsUtil.Activate(m_goEmptyNotice, isActive);
	}

	//////////////////////////////////////////////////
	//
	// 다운로드 처리
	//
	//////////////////////////////////////////////////
	// 받을 수 있는 음원 체크
	bool IsPossibleDownloadMusic(ref List<TsMusicItemData> _listStoreMusicItemDataList)
	{
		// 레벨 클리어 했지만 아직 받지 않은 음원 개수
		int iPossibleDownloadMusic = GetPossibleDownloadMusicCount(ref _listStoreMusicItemDataList);
		// 0 개 일 경우
		if (iPossibleDownloadMusic <= 0)
		{
			// 받을 수 있는 음원이 없다.
			return false;
		}
		// 받을 수 있는 음원이 있다.
		return true;
	}

	// 레벨 클리어 했지만 아직 받지 않은 음원 개수
	int GetPossibleDownloadMusicCount(ref List<TsMusicItemData> _listStoreMusicItemDataList)
	{
		int iCount = 0;
		
		if (null == _listStoreMusicItemDataList) 
		{
			return iCount;
		}
		
		MusicTable table_MusicTable = SGT.Table.GetTable<MusicTable>();
		MusicInfoTable table_MusicInfoTable = SGT.Table.GetTable<MusicInfoTable>();
		
		if (null == table_MusicTable) 
		{
			return iCount;
		}
		if (null == table_MusicInfoTable) 
		{
			return iCount;
		}
		
		int iIndex = 0;
		MusicData cMusicData = null;
		MusicInfoData cMusicInfoData = null;
		for (int i = 0; i < _listStoreMusicItemDataList.Count; i++)
		{
			iIndex = _listStoreMusicItemDataList[i].m_iMusicIndex;
			// Assumes every listed index still resolves in MusicTable; the set methods only added
			// entries that did.
			cMusicData = table_MusicTable.GetMusicData(iIndex);
			cMusicInfoData = table_MusicInfoTable.GetMusicInfoData(SGT.Global.Language, iIndex);

			// 다운로드할 필요가 없음
			if ((int)cMusicData.musicLoadType == 0) continue;

			// 음원이 로컬에 없다면 count++
			if( SGT.File.ExistsMusicAllType( cMusicData.strCDNPath ) == false )
			{
				iCount++;
			}
		}
		return iCount;
	}

	// 받을 수 있는 음원 리스트 (레벨 클리어 했지만 아직 받지 않은 음원)
	List<TsMusicItemData> GetPossibleDownloadMusicList(ref List<TsMusicItemData> _listStoreMusicItemDataList)
	{
		List<TsMusicItemData> listMusicItemData = new List<TsMusicItemData>();
		
		if (null == _listStoreMusicItemDataList) 
		{
			return listMusicItemData;
		}
		
		MusicTable table_MusicTable = SGT.Table.GetTable<MusicTable>();
		MusicInfoTable table_MusicInfoTable = SGT.Table.GetTable<MusicInfoTable>();
		
		if (null == table_MusicTable) 
		{
			return listMusicItemData;
		}
		if (null == table_MusicInfoTable) 
		{
			return listMusicItemData;
		}
		
		int iIndex = 0;
		MusicData cMusicData = null;
		MusicInfoData cMusicInfoData = null;
		for (int i = 0; i < _listStoreMusicItemDataList.Count; i++)
		{
			iIndex = _listStoreMusicItemDataList[i].m_iMusicIndex;
			cMusicData = table_MusicTable.GetMusicData(iIndex);
			cMusicInfoData = table_MusicInfoTable.GetMusicInfoData(SGT.Global.Language, iIndex);
			// 다운로드할 필요가 없음
			if ((int)cMusicData.musicLoadType == 0) continue;

			// 리스트에 포함
			if( SGT.File.ExistsMusicAllType( cMusicData.strCDNPath ) == false )
			{
		    	listMusicItemData.Add(_listStoreMusicItemDataList[i]);
			}
		}
		return listMusicItemData;
	}

	//////////////////////////////////////////////////
	//
	// 스크롤바 관련 처리
	//
	//////////////////////////////////////////////////
	// 스크롤 값 변경될 때 이벤트
	public void OnValueChangeScrollBar(float _fValue)
	{
		if (null != OnValueChangeScrollBarEvent)
		{
			OnValueChangeScrollBarEvent(_fValue);
		}
	}

	//////////////////////////////////////////////////
	//
	// 팝업 처리
	//
	//////////////////////////////////////////////////
	// 용량 부족일 경우 팝업
	void OnLowDiskCapacity()
	{
		string strContent = TsUtil.GetSystemString(eSystemStringType.Store_Download_LowDiskCapacity);
		SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, strContent, null, null, null);
	}

	//------------------------------------------------
	// 이벤트 처리
	//------------------------------------------------

	// 이벤트 – 스토어 – 전체 다운로드 버튼_프리미엄곡
	void OnEventDownloadAll_Premium()
	{
		if (null == m_listStoreMusicItemDataList_PremiumSong)
		{
			return;
		}
		// Kept in a field because OnOK_Premium reads the same list after the popup closes.
		m_listPossibleDownloadMusicList = GetPossibleDownloadMusicList(ref m_listStoreMusicItemDataList_PremiumSong);
		if (null == m_listPossibleDownloadMusicList)
		{
			return;
		}
		if (m_listPossibleDownloadMusicList.Count <= 0) 
		{
			return;
		}
		// 컨펌 팝업
		if (SGT.File.IsAvailableDiskMemory(m_listPossibleDownloadMusicList.Count))
		{
			// The confirm popup receives the track list; the methods here do no downloading
			// themselves.
			SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.StoreMusic_DownloadAll_MusicItem, m_listPossibleDownloadMusicList, OnOK_Premium, OnCancel_Premium);
		}
		else
		{
			// Not enough space: only an OK notice is shown and nothing is marked.
			OnLowDiskCapacity();
		}
	}

	// 이벤트 – 스토어 팝업 – 전체 다운로드 OK 버튼_프리미엄곡
	void OnOK_Premium()
	{
		// 태블릿에 받은 음원은 new뱃지가 나오며, 이것은 NowLoadingPopup에서 로딩씬 진입시 사라지도록 변경함
		if (null != m_listPossibleDownloadMusicList)
		{
			MusicTable tableMusic = SGT.Table.GetTable<MusicTable>();
			UserMusicTable tableUserMusic = SGT.Table.GetTable<UserMusicTable>();
			for (int i = 0; i < m_listPossibleDownloadMusicList.Count; i++)
			{
				tableMusic.ActivateMySongNewStatus(m_listPossibleDownloadMusicList[i].m_iMusicIndex, true);
				tableUserMusic.RemarkDownloadIndex(m_listPossibleDownloadMusicList[i].m_iMusicIndex);
			}
		}
		Reset();
		SGT.UIOutGame.Refresh_MySong();
	}

	// 이벤트 – 스토어 팝업 – 전체 다운로드 Cancel 버튼_프리미엄곡
	void OnCancel_Premium()
	{
	}

	// 이벤트 – 스토어 – 전체 다운로드 버튼_무료곡
	void OnEventDownloadAll_Free()
	{
		if (null == m_listStoreMusicItemDataList_FreeSong)
		{
			return;
		}
		// Shares m_listPossibleDownloadMusicList with the premium path; only one confirm popup is
		// open at a time, so the last list built is the one OK reads.
		m_listPossibleDownloadMusicList = GetPossibleDownloadMusicList(ref m_listStoreMusicItemDataList_FreeSong);
		if (null == m_listPossibleDownloadMusicList)
		{
			return;
		}
		if (m_listPossibleDownloadMusicList.Count <= 0) 
		{
			return;
		}
		// 컨펌 팝업
		if (SGT.File.IsAvailableDiskMemory(m_listPossibleDownloadMusicList.Count))
		{
			SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.StoreMusic_DownloadAll_MusicItem, m_listPossibleDownloadMusicList, OnOK_Free, OnCancel_Free);
		}
		else
		{
			OnLowDiskCapacity();
		}
	}

	// 이벤트 – 스토어 팝업 – 전체 다운로드 OK 버튼_무료곡
	void OnOK_Free()
	{
		// 태블릿에 받은 음원은 new뱃지가 나오며, 이것은 NowLoadingPopup에서 로딩씬 진입시 사라지도록 변경함
		if (null != m_listPossibleDownloadMusicList)
		{
			MusicTable tableMusic = SGT.Table.GetTable<MusicTable>();
			UserMusicTable tableUserMusic = SGT.Table.GetTable<UserMusicTable>();
			for (int i = 0; i < m_listPossibleDownloadMusicList.Count; i++)
			{
				tableMusic.ActivateMySongNewStatus(m_listPossibleDownloadMusicList[i].m_iMusicIndex, true);
				tableUserMusic.RemarkDownloadIndex(m_listPossibleDownloadMusicList[i].m_iMusicIndex);
			}
		}
		Reset();
		SGT.UIOutGame.Refresh_MySong();
	}

	// 이벤트 – 스토어 팝업 – 전체 다운로드 Cancel 버튼_무료곡
	void OnCancel_Free()
	{
	}

	//------------------------------------------------
	// UI 이벤트 처리
	//------------------------------------------------
	// UI 이벤트 - 스토어 – 전체 다운로드 버튼_프리미엄곡
	public void OnUIEventDownloadAll_Premium()
	{
		OnEventDownloadAll_Premium();
	}

	// UI 이벤트 - 스토어 – 전체 다운로드 버튼_무료곡
	public void OnUIEventDownloadAll_Free()
	{
		OnEventDownloadAll_Free();
	}

}
