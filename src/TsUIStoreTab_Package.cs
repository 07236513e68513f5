/*
 * Lists the store's package entries, those with Store_type 100, in one of two views: one row per
 * package, or a detail view with rows for each song of each package. SetPackageList_Server fills
 * only the list of the current view from the server store list. Two CUIListViews draw their rows
 * through count and update callbacks that InitListView sets once. Package rows open the detail
 * panel or a web link. Detail rows start the base class's check-then-buy flow or a download-all
 * popup, and a successful purchase marks the songs, rebuilds the list and refreshes My Song.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class TsUIStoreTab_Package : TsUIOutGameStoreManager_Base_PackageCommonAPI
{
	[SerializeField] TsUIOutGameStoreManager_Package_Detail m_cTsUIOutGameStoreManager_Package_Detail;

	[SerializeField] GameObject m_golistView;
	[SerializeField] GameObject m_golistViewDetai;

	[SerializeField] CUIListView m_listViewMusicList;
	[SerializeField] CUIListView m_listViewMusicListDetail;

	[SerializeField] TweenPosition m_twTransform;
	[SerializeField] UILabel m_lbViewType;

	/// <summary>
	/// Rows for the package view. Only the current view's list is filled when the lists are
	/// rebuilt.
	/// </summary>
	List<TsStorePackageItemData> m_listStorePackageItemDataList = new List<TsStorePackageItemData>();
	/// <summary>
	/// Rows for the detail view, with one row per song of each package.
	/// </summary>
	List<TsStorePackageItemData> m_listStorePackageDetailItemDataList = new List<TsStorePackageItemData>();

	/// <summary>
	/// Becomes true once the list view callbacks are registered. Later enables then run Initialize
	/// with no delay instead of after 0.1 s.
	/// </summary>
	bool m_init = false;

	AssetLoader m_assetLoader = new AssetLoader();
	
	/// <summary>
	/// Kept across disable, so the tab reopens in the last chosen view.
	/// </summary>
	private eViewType m_viewType = eViewType.Pacakge;

	public delegate void OnValueChangeScrollBarDelegate(float _fValue);
	static public event OnValueChangeScrollBarDelegate OnValueChangeScrollBarEvent;

	void OnEnable()
	{
		// Replays the slide-in tween from its start on every enable.
		m_twTransform.ResetToBeginning();
		m_twTransform.PlayForward();

		// Sets the view before Initialize so that the label and the visible list match the list
		// the rebuild fills.
		SetViewType(m_viewType);
		
		AddEvent();

		CancelInvoke("Initialize");
		Invoke("Initialize", m_init ? 0.0f : 0.1f);
	}

	void OnDisable()
	{
		m_cTsUIOutGameStoreManager_Package_Detail.gameObject.SetActive(false);
		
		RemoveEvent();
	}

	private void AddEvent()
	{
		// While enabled, the detail panel's refresh and message callbacks point back to this tab.
		m_cTsUIOutGameStoreManager_Package_Detail.OnMessageRefresh = OnMessageRefresh;
		m_cTsUIOutGameStoreManager_Package_Detail.OnMessageReceiver = OnMessageReceiver;

		OnIsActivePackageDetailPopupEvent += OnIsActivePackageDetailPopup;
	}

	private void RemoveEvent()
	{
		m_cTsUIOutGameStoreManager_Package_Detail.OnMessageRefresh = OnMessageRefresh;
		OnIsActivePackageDetailPopupEvent -= OnIsActivePackageDetailPopup;		
	}

	void OnMessageReceiver(string message)
	{
		// Only "GOSTORE" is handled: it hides the detail panel and passes the message on through
		// OnMessageRefresh when one is set.
		if (message == "GOSTORE")
		{
			m_cTsUIOutGameStoreManager_Package_Detail.gameObject.SetActive(false);

			if (null != OnMessageRefresh)
				OnMessageRefresh(message);
		}
	}

	bool OnIsActivePackageDetailPopup()
	{
		// True only while the detail panel is active in the hierarchy, and false when no panel is
		// assigned.
		if(null != m_cTsUIOutGameStoreManager_Package_Detail)
		{
			return m_cTsUIOutGameStoreManager_Package_Detail.gameObject.activeInHierarchy;
		}

		return false;
	}

	void Initialize()
	{
		InitMusicList();
	}

	void InitMusicList()
	{
		m_listStorePackageItemDataList.Clear();
		m_listStorePackageDetailItemDataList.Clear();

		SetPackageList_Server();
		
		InitListView();
	}

	/// <summary>
	/// Rebuilds both lists from server data after clearing them, then redraws without moving the
	/// focus.
	/// </summary>
	public override void Refresh()
	{
		SetPackageList_Server(true);

		RefreshList();
	}

	void SetPackageList_Server(bool clearData = false)
	{
		// Without server data the lists are left as they are.
		if (SGT.API.NewStoreListReturn.Data == null)
			return;
		
		if(clearData)
		{
			m_listStorePackageItemDataList.Clear();
			m_listStorePackageDetailItemDataList.Clear();
		}
		
		// In the package view every row keeps index 0. In the detail view the index is raised
		// before each package, so the first package gets 1. For example, A with 3 songs and B with
		// 1 song give three A rows with index 1 and two B rows with index 2.
		int packageIdx = 0;
		const short ePackageType = 100;

		foreach(KeyValuePair<short, main.newStoreListRetDataInfo> eKeyValuePair in SGT.API.NewStoreListReturn.Data)
		{
			// Entries without a song list are skipped with a warning, so they appear in neither
			// view.
			if(eKeyValuePair.Value.Store_list == null)
			{
                Debug.LogWarningFormat("[{0}] Store_list is null", eKeyValuePair.Value.Title);
				continue;
			}

			if(eKeyValuePair.Value.Store_type == ePackageType)
			{
				if(eViewType.Pacakge == m_viewType)
				{
					TsStorePackageItemData cPackageItem = new TsStorePackageItemData(packageIdx, eKeyValuePair.Value);
					// Computed from the whole package's song list, so every row of one package
					// gets the same value.
					cPackageItem.IsPurchased = TsUtil.IsAllMusicPurchased(eKeyValuePair.Value.Store_list);
					// m_firstItem of -1 marks a whole-package row. Song rows carry their position
					// 0 to Count-1 instead.
					cPackageItem.m_firstItem = -1;
					m_listStorePackageItemDataList.Add(cPackageItem);
				}
				else if(eViewType.PackageDetail == m_viewType)
				{
					packageIdx++;

					for(int idx = 0; idx < eKeyValuePair.Value.Store_list.Count; ++idx)
					{
						TsStorePackageItemData cPackageItem = new TsStorePackageItemData(packageIdx, eKeyValuePair.Value);
						cPackageItem.IsPurchased = TsUtil.IsAllMusicPurchased(eKeyValuePair.Value.Store_list);
						cPackageItem.m_firstItem = idx;
						m_listStorePackageDetailItemDataList.Add(cPackageItem);
					}
					// 1개짜리 앨범 이슈 대처
					if(eKeyValuePair.Value.Store_list.Count == 1)
					{
						// A one-song package therefore yields two rows in the detail view: its
						// song row at position 0 and a -1 row.
						TsStorePackageItemData cPackageItem = new TsStorePackageItemData(packageIdx, eKeyValuePair.Value);
						cPackageItem.IsPurchased = TsUtil.IsAllMusicPurchased(eKeyValuePair.Value.Store_list);
						cPackageItem.m_firstItem = -1;
						m_listStorePackageDetailItemDataList.Add(cPackageItem);
					}
				}
			}
		}
	}

	public void InitListView()
	{
		if(!m_init)
		{
			// Callbacks are set and Init is called only on the first run, after which m_init flips
			// to true.
			m_listViewMusicList.OnUpdateItem = OnUpdateItem;
			m_listViewMusicList.OnGetItemCount = OnGetItemCount;
			m_listViewMusicList.Init();

			m_listViewMusicListDetail.OnUpdateItem = OnUpdateDetailItem;
			m_listViewMusicListDetail.OnGetItemCount = OnGetItemDetailCount;
			m_listViewMusicListDetail.Init();

			m_init = !m_init;
		}

		// Every initialization redraws the current list and focuses its first row.
		RefreshList(true);
	}

	public void OnUpdateDetailItem(int index, GameObject go)
	{
		if (m_listStorePackageDetailItemDataList == null)
			return;
		
		// Rows are filled only in the detail view; in the other view the row object is left
		// untouched.
		if(eViewType.PackageDetail == m_viewType)
		{
			TsUIStorePackageItem cTsUIStorePackageItem = go.GetComponent<TsUIStorePackageItem>();
			if (null != cTsUIStorePackageItem)
			{
				// The index lets clicks report back the row's position in the detail list. The
				// content is disabled around SetInfo and enabled again afterwards.
				cTsUIStorePackageItem.Index = index;
				cTsUIStorePackageItem.OnMesssage = OnMessageItemDetailClick;
				cTsUIStorePackageItem.TextureLoader = m_assetLoader;
				cTsUIStorePackageItem.DisableContent();
				cTsUIStorePackageItem.SetInfo(m_listStorePackageDetailItemDataList[index]);
				cTsUIStorePackageItem.EnableContent();
			}
		}
	}

	public int OnGetItemDetailCount()
	{
		if (m_listStorePackageDetailItemDataList == null)
			return 0;

		return m_listStorePackageDetailItemDataList.Count;
	}

	public void OnUpdateItem(int index, GameObject go)
	{
		if (m_listStorePackageItemDataList == null)
			return;
		
		if(eViewType.Pacakge == m_viewType)
		{
			TsUIStorePackageItemController cTsUIStorePackageItemController = go.GetComponent<TsUIStorePackageItemController>();
			if (null != cTsUIStorePackageItemController)
			{
				cTsUIStorePackageItemController.Index = index;
				cTsUIStorePackageItemController.OnMesssage = OnMessageItemClick;
				cTsUIStorePackageItemController.TextureLoader = m_assetLoader;
				cTsUIStorePackageItemController.DisableContent();
				cTsUIStorePackageItemController.SetInfo(m_listStorePackageItemDataList[index]);
				cTsUIStorePackageItemController.EnableContent();
			}
		}
	}

	public int OnGetItemCount()
	{
		if (m_listStorePackageItemDataList == null)
			return 0;

		return m_listStorePackageItemDataList.Count;
	}

	// 패키지
	void OnMessageItemClick(int index, string message1, string message2)
	{
		// Album opens the detail panel and Web opens m_strLocationURL. NativeAD and Scene only
		// log, and any other type does nothing.
		TsStorePackageItemData cPackageInfo = m_listStorePackageItemDataList[index];
		if(cPackageInfo != null)
		{
			switch(cPackageInfo.m_ePackageType)
			{
				// 광고
				case ePackageType.NativeAD:
				{
					Debug.Log("not yet.");
					break;
				}
				// 음악패키지
				case ePackageType.Album:
				{
					m_cTsUIOutGameStoreManager_Package_Detail.SetPackage(ref cPackageInfo);
					break;
				}
				// 장면
				case ePackageType.Scene:
				{
					Debug.Log("not yet.");
					break;
				}
				// 웹
				case ePackageType.Web:
				{
					Application.OpenURL(cPackageInfo.m_strLocationURL);
					break;
				}
			}
		}
	}

	void OnMessageItemDetailClick(int index, string message1, string message2)
	{
		// Out-of-range indexes are ignored before either action reads the list.
		if (index < 0 || index >= m_listStorePackageDetailItemDataList.Count)
			return;

		switch (message1)
		{
			// 패키지 구매
			case "buypackage":
			{
				TsStorePackageItemData cPackageInfo = m_listStorePackageDetailItemDataList[index];
				if(cPackageInfo != null)
				{
					// Uses the entry overload so the base class stores the entry for the buy
					// popup, the success handling and the log.
					ReqCheckBuyProduct(cPackageInfo.m_newStoreListRetDataInfo);
				}
				break;
			}
			// 패키지 전다운로드
			case "downloadall":
			{
				TsStorePackageItemData cPackageInfo = m_listStorePackageDetailItemDataList[index];
				if(cPackageInfo != null)
				{
					// The disk check is sized by the number of songs in the package. When it
					// passes, the popup is given BuyPackageSuccess as its first callback.
					int iMusicCount = cPackageInfo.m_newStoreListRetDataInfo.Store_list.Count;

					// 다운로드 가능 디스크 용량
					if (SGT.File.IsAvailableDiskMemory(iMusicCount))
					{
						SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.StoreMusic_DownloadAll_Package, ref cPackageInfo, BuyPackageSuccess, () => { });
					}
					else
					{
						string strMessage = TsUtil.GetSystemString(eSystemStringType.Store_Download_LowDiskCapacity);
						SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, strMessage, null, null, null);
					}
				}
				break;
			}
		}
	}

	protected override void GoStore()
	{
		// Reached from the code-11 error popup and handled like a "GOSTORE" message.
		OnMessageReceiver("GOSTORE");
	}

	protected override void BuyPackageSuccess()
	{
		// Uses the entry stored by the last purchase check and, for each song in it, marks the
		// song as new and calls RemarkDownloadIndex. The list is rebuilt even when no entry is
		// stored.
		if (m_newStoreListRetDataInfo != null)
		{

			MusicTable cMusicTable = SGT.Table.GetTable<MusicTable>();
            UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
            foreach (KeyValuePair<short, main.newStoreListData> keyValuePair in m_newStoreListRetDataInfo.Store_list)
			{
				cMusicTable.ActivateMySongNewStatus(keyValuePair.Value.Music_idx);

				cUserMusicTable.RemarkDownloadIndex(keyValuePair.Value.Music_idx);
			}
		}
		
		Refresh();

		// My Song is refreshed after this tab's own rebuild.
		SGT.UIOutGame.Refresh_MySong();
	}

	protected override void CallRefresh()
	{
		// Redraws without rebuilding, after an already-owned package has been registered locally.
		RefreshList();
	}

	public void RefreshList(bool setFoucsFirst = false)
	{
		if(eViewType.Pacakge == m_viewType)
		{
			m_listViewMusicList.Refresh();

			// Only InitListView asks for the first row to be focused.
			if (setFoucsFirst)
				m_listViewMusicList.SetFocus(0);
		}
		else if(eViewType.PackageDetail == m_viewType)
		{
			m_listViewMusicListDetail.Refresh();

			if (setFoucsFirst)
				m_listViewMusicListDetail.SetFocus(0);
		}
	}

	public override void Refresh(ref TsMusicItemData _cMusicItemData)
	{
		// The detail panel is refreshed only while its object is active, and the list is rebuilt
		// only in the detail view.
		if(m_cTsUIOutGameStoreManager_Package_Detail != null
			&& m_cTsUIOutGameStoreManager_Package_Detail.gameObject.activeSelf)
		{
			m_cTsUIOutGameStoreManager_Package_Detail.Refresh(ref _cMusicItemData);
		}

		if(m_viewType == eViewType.PackageDetail)
		{
			Refresh();
		}
	}

	private enum eViewType
	{
		Pacakge = 0,
		PackageDetail = 1,
	}

	public void OnMessageViewType()
	{
		// Toggles between the two views. The Refresh call is needed because only the previous
		// view's list was filled.
		switch(m_viewType)
		{
			case eViewType.Pacakge: SetViewType(eViewType.PackageDetail); break;
			case eViewType.PackageDetail: SetViewType(eViewType.Pacakge); break;
		}

		Refresh();
	}

	private void SetViewType(eViewType viewType)
	{
		m_viewType = viewType;

		switch(m_viewType)
		{
			case eViewType.Pacakge: m_lbViewType.text = TsUtil.GetSystemString(eSystemStringType.ZenvaLor_13000018); break;
			case eViewType.PackageDetail: m_lbViewType.text = TsUtil.GetSystemString(eSystemStringType.ZenvaLor_13000019); break;
		}

		// Only the list object of the current view stays active.
		m_golistView.SetActive(eViewType.Pacakge == m_viewType);
		m_golistViewDetai.SetActive( eViewType.PackageDetail == m_viewType);
	}

	void Update()
	{
		if (null == gameObject || !gameObject.activeInHierarchy)
			return;

		// Escape returns to the store home unless a popup or the detail panel is open.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (SGT.UIOutGame.IsActiveAnyPopup())
				return;

			if (IsActivePackageDetailPopup())
			{
				return;
			}

			OnActiveStoreHome();
		}
	}
}
