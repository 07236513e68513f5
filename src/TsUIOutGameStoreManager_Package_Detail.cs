/*
 * Shows one store package: SetPackage stores the package record, loads its banner texture, fills
 * the title, description and price labels for the package's currency, chooses which of the buy,
 * download-all or all-downloaded buttons is visible, and builds the song list that a CUIListView
 * reads through the OnGetItemCount and OnUpdateItem callbacks. Buying runs as a chain: the buy
 * button asks the server whether the user already owns the product, a confirm popup then sends
 * ReqBuyPackage, and success goes through OnOK, which marks the songs new and refreshes the list
 * and buttons. m_newStoreListRetDataInfo is the state every step reads, and OnDisable sets it to
 * null, so SetPackage has to run again after the panel is re-enabled. A static refresh event from
 * the music detail popup is subscribed only while the panel is enabled, and Escape closes the
 * panel when no popup is open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using main;
using user;
using common;

public class TsUIOutGameStoreManager_Package_Detail : TsUIOutGameStoreManager_Base
{
	/// <summary>
	/// Listeners are static, so they are shared by every instance and are fired only from
	/// OnValueChangeScrollBar.
	/// </summary>
	public delegate void OnValueChangeScrollBarDelegate(float _fValue);
	public static event OnValueChangeScrollBarDelegate	OnValueChangeScrollBarEvent;

	/// <summary>
	/// Raised from OnOK after each song of the package has been flagged new.
	/// </summary>
	public delegate void OnClickNewMusicDelegate();
	public static event OnClickNewMusicDelegate	OnClickNewMusicEvent;

	public CUIListView			m_listViewMusicList;
	public UITexture			m_texturePackageJacket;
	public UILabel				m_labelTitle;
	public UILabel				m_labelDescription;
	public UILabel				m_labelPrevPrice;
	public UILabel				m_labelSalePrice;
	public GameObject			m_goSale;
	public GameObject			m_goButton_BuyPackage;
	public GameObject			m_goButton_DownloadAll;
	public GameObject			m_goButton_DownloadedAll;

	/// <summary>
	/// Each currency (CP, GP, MP) has its own purchase group, sale marker and price labels, and
	/// SetBuyType shows only the purchase group that matches the package.
	/// </summary>
	[SerializeField]
	private GameObject m_goPurchaseByCP;
	[SerializeField]
	private GameObject m_goPurchaseByGP;
	[SerializeField]
	private GameObject m_goPurchaseByMP;

	[SerializeField]
	private GameObject m_goSaleCP;
	[SerializeField]
	private GameObject m_goSaleGP;
	[SerializeField]
	private GameObject m_goSaleMP;

	[SerializeField]
	private UILabel m_labelPrevPriceCP;
	[SerializeField]
	private UILabel m_labelSalePriceCP;
	[SerializeField]
	private UILabel m_labelPrevPriceGP;
	[SerializeField]
	private UILabel m_labelSalePriceGP;
	[SerializeField]
	private UILabel m_labelPrevPriceMP;
	[SerializeField]
	private UILabel m_labelSalePriceMP;

	/// <summary>
	/// Set by SetPackage and not cleared on disable, so OnEnable can still start a banner load that
	/// was deferred.
	/// </summary>
	private TsStorePackageItemData				m_cStorePackageItemData;
	/// <summary>
	/// Server record of the package, copied from m_cStorePackageItemData in SetPackage; OnDisable
	/// clears it, and the refresh and buy handlers read it.
	/// </summary>
	private newStoreListRetDataInfo				m_newStoreListRetDataInfo;
	/// <summary>
	/// True when SetPackageBanner was called while the panel was inactive, so that OnEnable retries
	/// the load; OnCompleteBanner and OnDisable reset it.
	/// </summary>
	private bool								m_bDelayedLoadTexture;

	/// <summary>
	/// Receives messages forwarded from every list item, and "GOSTORE" when the user confirms the
	/// popup for purchase error code 11.
	/// </summary>
	public Action<string>						OnMessageReceiver;
	
	private void Start()
	{
	}
	
	/// <summary>
	/// The subscription made here is removed in OnDisable, so a hidden panel does not react to the
	/// static refresh event.
	/// </summary>
	private void OnEnable()
	{
		AddEvent();
		if(m_bDelayedLoadTexture)
		{
			SetPackageBanner(m_cStorePackageItemData);
		}
	}
	
	private void OnDisable()
	{
		m_newStoreListRetDataInfo = null;
		RemoveEvent();
		m_bDelayedLoadTexture = false;
	}

	private void Update()
	{
		if(null == gameObject || !gameObject.activeInHierarchy)
			return;

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape is ignored while any popup is open, so the panel closes only when no popup is
			// showing.
			if(SGT.UIOutGame.IsActiveAnyPopup())
				return;
			
			OnUIEventClose();
		}
	}

	//////////////////////////////////////////
	// Event Add/Remove
	private void AddEvent()
	{
		TsUIOutGamePopupManager_StoreMusic_Detail.OnRefreshEvent += OnRefreshEvent;
	}

	private void RemoveEvent()
	{
		TsUIOutGamePopupManager_StoreMusic_Detail.OnRefreshEvent -= OnRefreshEvent;
	}
	
	/// <summary>
	/// Only the button state is rebuilt here; the song list is left as it is.
	/// </summary>
	private void OnRefreshEvent()
	{
		SetButton(ref m_newStoreListRetDataInfo);
	}

	//////////////////////////////////////////
	// Initialize
	private void Initialize()
	{
		InitMusicList();
	}
	
	//////////////////////////////////////////
	// Public
	public void SetPackage(ref TsStorePackageItemData _cStorePackageItemData)
	{
		m_cStorePackageItemData		= _cStorePackageItemData;
		m_newStoreListRetDataInfo		= m_cStorePackageItemData.m_newStoreListRetDataInfo;
		
		SetPackageBanner(m_cStorePackageItemData);
		SetTitle(m_cStorePackageItemData.m_strTitle);
		SetDescription(m_newStoreListRetDataInfo);

		// The server sends the buy type as an integer, and it is cast straight to the enum.
		TsUtil.eItemBuyType buyType = (TsUtil.eItemBuyType)m_newStoreListRetDataInfo.Buy_type;
		SetBuyType(buyType);

		ActivateSale(m_newStoreListRetDataInfo.Is_sale);
		SetButton(ref m_newStoreListRetDataInfo);
		InitMusicList();
		Activate(true);
	}

	private void SetBuyType(TsUtil.eItemBuyType buyType)
	{
		m_goPurchaseByCP.SetActive(buyType == TsUtil.eItemBuyType.CP);
		m_goPurchaseByGP.SetActive(buyType == TsUtil.eItemBuyType.GP);
		m_goPurchaseByMP.SetActive(buyType == TsUtil.eItemBuyType.MP);

		UILabel labelPrevPrice = null;
		UILabel labelSalePrice = null;
		UIButton buyButton = null;

		// Sale is worked out from the prices alone, separately from the Is_sale flag that
		// ActivateSale uses; for example Prev_price 300 and Price 200 gives true, and equal prices
		// give false.
		bool sale = m_newStoreListRetDataInfo.Prev_price > m_newStoreListRetDataInfo.Price;

		switch(buyType)
		{
		case TsUtil.eItemBuyType.CP:
			labelPrevPrice = m_labelPrevPriceCP;
			labelSalePrice = m_labelSalePriceCP;
			buyButton = m_goPurchaseByCP.GetComponent<UIButton>();
			break;

		case TsUtil.eItemBuyType.GP:
			labelPrevPrice = m_labelPrevPriceGP;
			labelSalePrice = m_labelSalePriceGP;
			buyButton = m_goPurchaseByGP.GetComponent<UIButton>();
			break;

		case TsUtil.eItemBuyType.MP:
			labelPrevPrice = m_labelPrevPriceMP;
			labelSalePrice = m_labelSalePriceMP;
			buyButton = m_goPurchaseByMP.GetComponent<UIButton>();
			break;
		}

		if(null != buyButton)
		{
			UISprite icon = buyButton.tweenTarget.GetComponent<UISprite>();
			if(null != icon)
			{
				// The icon is widened to 326 on sale, leaving room for both prices, and is 180
				// otherwise; its height stays the same.
				icon.SetDimensions(sale ? 326 : 180 ,icon.height);
			}
		}

		// The sale markers of all three currencies are toggled, but only the one inside the active
		// purchase group can be seen.
		m_goSaleCP.SetActive(sale);
		m_goSaleGP.SetActive(sale);
		m_goSaleMP.SetActive(sale);

		// For a buy type that is not CP, GP or MP both labels stay null and no price text is
		// written.
		if( null != labelPrevPrice && 
			null != labelSalePrice )
		{
			// NGUI markup: [b] makes the text bold and [s] strikes through the old price.
			labelPrevPrice.text		= string.Format("[b][s]{0}[/s][/b]", m_newStoreListRetDataInfo.Prev_price);
			labelSalePrice.text	 	= string.Format("[b]{0}[/b]", m_newStoreListRetDataInfo.Price);			
		}
	}

	private void SetTitle(string _strTitle)
	{	
		Debug.Assert(null != m_labelTitle);
		m_labelTitle.text = string.Format("[b]{0}[/b]", _strTitle);
	}

	private void SetDescription(newStoreListRetDataInfo _newStoreListRetDataInfo)
	{
		Debug.Assert(null != m_labelDescription);

		if(null != _newStoreListRetDataInfo && null != _newStoreListRetDataInfo.Product_data)	
		{
			m_labelDescription.text = string.Format("{0}", _newStoreListRetDataInfo.Product_data.Main_desc);
		}
	}

	private void SetPrevPrice(string _strPrevPrice)
	{
		Debug.Assert(null != m_labelPrevPrice);
		m_labelPrevPrice.text = string.Format("[b][s]{0}[/s][/b]", _strPrevPrice);
	}

	private void SetSalePrice(string _strSalePrice)
	{
		Debug.Assert(null != m_labelSalePrice);
		m_labelSalePrice.text = string.Format("[b]{0}[/b]", _strSalePrice);
	}

	private void SetPrevPriceCP(float _fPrevPrice)
	{
		Debug.Assert(null != m_labelPrevPrice);
		m_labelPrevPrice.text = string.Format("[b][s]{0}[/s][/b]", _fPrevPrice);
	}
	
	private void SetSalePriceCP(float _fSalePrice)
	{
		Debug.Assert(null != m_labelSalePrice);
		m_labelSalePrice.text = string.Format("[b]{0}[/b]", _fSalePrice);
	}

	private void ActivateSale(int _iIsSale)
	{
		Debug.Assert(null != m_goSale);
		// Any nonzero value shows the sale marker.
		TsUtil.Activate(m_goSale, _iIsSale != 0 ? true : false);
	}

	/// <summary>
	/// All three buttons are hidden first, so a null record or null Store_list leaves none of them
	/// visible.
	/// </summary>
	private void SetButton(ref newStoreListRetDataInfo _newStoreListRetDataInfo)
	{
		Debug.Assert(null != m_goButton_BuyPackage);
		Debug.Assert(null != m_goButton_DownloadAll);
		Debug.Assert(null != m_goButton_DownloadedAll);
		TsUtil.Activate(m_goButton_BuyPackage, false);
		TsUtil.Activate(m_goButton_DownloadAll, false);
		TsUtil.Activate(m_goButton_DownloadedAll, false);

		if (null == _newStoreListRetDataInfo || null == _newStoreListRetDataInfo.Store_list)
			return;

		UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
		UserMusicData cUserMusicData = null;

		// The package counts as purchased only if every song has user music data with a
		// purchaseType above QualifiedPurchase; an empty Store_list passes both checks and shows
		// the all-downloaded button.
		bool bPackagePurchased = true;
		foreach (KeyValuePair<short, newStoreListData> pair in _newStoreListRetDataInfo.Store_list)
		{
			cUserMusicData = cUserMusicTable.GetUserMusicData(pair.Value.Music_idx);
			if(null == cUserMusicData || cUserMusicData.purchaseType <= ePurchaseType.QualifiedPurchase)
			{
				bPackagePurchased = false;
				break;
			}
		}

		if(!bPackagePurchased)
		{
			// The argument is always true on this branch.
			TsUtil.Activate(m_goButton_BuyPackage, !bPackagePurchased);
			return;
		}

		MusicTable cMusicTable = SGT.Table.GetTable<MusicTable>();
		MusicData cMusicData = null;

		bool bPackageDownload = true;
		// Songs with no MusicData are skipped, so they never stop the package from counting as
		// fully downloaded.
		foreach (KeyValuePair<short, newStoreListData> pair in _newStoreListRetDataInfo.Store_list)
		{
			cMusicData = cMusicTable.GetMusicData(pair.Value.Music_idx);
			if(null != cMusicData)
			{
				if(!SGT.File.ExistsMusicAllType(ref cMusicData))
				{
					bPackageDownload = false;
					break;
				}
			}
		}

		TsUtil.Activate(m_goButton_DownloadAll, !bPackageDownload);
		TsUtil.Activate(m_goButton_DownloadedAll, bPackageDownload);
	}

	/// <summary>
	/// The jacket stays hidden until a texture arrives; a null package returns before it is hidden.
	/// </summary>
	private	void SetPackageBanner(TsStorePackageItemData _cStorePackageItemData)
	{
		if(null == _cStorePackageItemData)
			return;

		Debug.Assert(null != m_texturePackageJacket);
		TsUtil.Activate(m_texturePackageJacket.gameObject, false);

		if(!gameObject.activeInHierarchy)
		{
			m_bDelayedLoadTexture = true;
			return;
		}

		// Local resources load by the banner URL, and both asset-bundle modes load by banner name;
		// any other load type starts no load.
		switch(SGT.Global.ResourceLoadType)
		{
		case eResourceLoadType.Local_Resource:
			SGT.Data.LoadAsync_ForceResources<Texture>(_cStorePackageItemData.GetPackageBigBannerURL(), OnCompleteBanner);
			break;

		case eResourceLoadType.Local_AssetBundle:
		case eResourceLoadType.Server_AssetBundle:
			LoadAsyncTexture_Server(_cStorePackageItemData.GetPackageBigBanner());
			break;
		}
	}

	private void LoadAsyncTexture_Server(string _strBannerURL)
	{
		string strAssetName = string.Format("{0}", _strBannerURL);
		// For a banner name "pkg01" this builds "<package path>/pkg01.ab", and "pkg01" is also
		// used as the asset name inside the bundle.
		string strFilePath = string.Format("{0}/{1}.ab", TsPath.GetPathOfPackage(), strAssetName);

		SGT.Data.LoadAsync_ForceServerAssetBundle<Texture>(strFilePath, strAssetName, OnCompleteBanner);
	}
	
	private void OnCompleteBanner(Texture _cTexture)
	{
		// The null check covers a callback that arrives after the jacket texture object has been
		// destroyed.
		if(null == m_texturePackageJacket)
			return;

		m_texturePackageJacket.mainTexture = _cTexture;
		TsUtil.Activate(m_texturePackageJacket.gameObject, true);
		m_bDelayedLoadTexture = false;
	}

	// Server
	private void InitMusicList()
	{
		Debug.Assert(null != m_listStoreMusicItemDataList);
		m_listStoreMusicItemDataList.Clear();

		SetMusicList_Server();
		ExcuteCustomSort();
		InitListView();
	}

	/// <summary>
	/// The item argument is ignored; the whole package list is rebuilt.
	/// </summary>
	public override void Refresh(ref TsMusicItemData _cMusicItemData)
	{
		Debug.Assert(null != m_listStoreMusicItemDataList);	
		m_listStoreMusicItemDataList.Clear();

		SetMusicList_Server();
		ExcuteCustomSort();
		m_listViewMusicList.Refresh();	
	}

	/// <summary>
	/// Unlike the override, this also recomputes the buttons and then notifies OnMessageRefresh
	/// with an empty string.
	/// </summary>
	public void Refresh()
	{
		Debug.Assert(null != m_listStoreMusicItemDataList);	
		m_listStoreMusicItemDataList.Clear();

		SetButton(ref m_newStoreListRetDataInfo);
		SetMusicList_Server();
		ExcuteCustomSort();
		m_listViewMusicList.Refresh();

		if (OnMessageRefresh != null)
			OnMessageRefresh(string.Empty);
	}

	protected void SetMusicList_Server()
	{
		// Returns without touching the list when the record is null, for example after OnDisable.
		if(null == m_newStoreListRetDataInfo)
			return;

		MusicTable cMusicTable = SGT.Table.GetTable<MusicTable>();
		MusicInfoTable cMusicInfoTable = SGT.Table.GetTable<MusicInfoTable>();	
		MusicReviewPointTable cMusicReviewPointTable = SGT.Table.GetTable<MusicReviewPointTable>();	

		if(null == cMusicTable || null == cMusicInfoTable || null == cMusicReviewPointTable)
			return;

		int iKey = 0;
		MusicData cMusicData = null;
		MusicInfoData cMusicInfoData = null;
		MusicReviewPoint cReviewPoint = null;

		Dictionary<short, newStoreListData> dicPackageDetailList = m_newStoreListRetDataInfo.Store_list;
		if(null == dicPackageDetailList)
		{
			Debug.LogError("dicPackageDetailList is null");
			return;
		}

		foreach (KeyValuePair<short, newStoreListData> pair in dicPackageDetailList)
		{
			iKey = pair.Value.Music_idx;
			cMusicData = cMusicTable.GetMusicData(iKey);
			cMusicInfoData = cMusicInfoTable.GetMusicInfoData(SGT.Global.Language, iKey);
			cReviewPoint = cMusicReviewPointTable.GetMusicReviewPoint(iKey);

			// Songs missing MusicData or MusicInfoData are logged and left out, songs whose
			// goodsBuyType is Default are left out silently, and the review point may be null and
			// is passed on as it is.
			if(null == cMusicData)
			{
				Debug.LogErrorFormat("[MusicData is null] MusicID ( {0} )", iKey);
				continue;
			}

			if(null == cMusicInfoData)
			{
				Debug.LogErrorFormat("[MusicInfoData is null] MusicID ( {0} )", iKey);
				continue;
			}

			if(cMusicData.goodsBuyType == eGoodsBuyType.Default)
			{
				continue;
			}

			m_listStoreMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData, ref cReviewPoint));
		}
	}

	/// <summary>
	/// Builds the list from the TopChart tab of the music list table, with no review points.
	/// </summary>
	protected void SetMusicList()
	{
		MusicTable cMusicTable = SGT.Table.GetTable<MusicTable>();
		MusicInfoTable cMusicInfoTable = SGT.Table.GetTable<MusicInfoTable>();	
		MusicListTable cStoreListTable = SGT.Table.GetTable<MusicListTable>();	

		Debug.Assert(null != cMusicTable);
		Debug.Assert(null != cMusicInfoTable);
		Debug.Assert(null != cStoreListTable);

		int iKey = 0;
		MusicData cMusicData = null;
		MusicInfoData cMusicInfoData = null;

		Dictionary<int, MusicListData> dicStoreListData = null;
		if(false == cStoreListTable.GetMusicListData(MusicListTable.eTab.TopChart, out dicStoreListData))
		{
			Debug.LogError("dicStoreListData is null");
		}
		foreach (KeyValuePair<int, MusicListData> pair in dicStoreListData)
		{
			iKey = pair.Value.iMusicIndex;
			cMusicData = cMusicTable.GetMusicData(iKey);
			cMusicInfoData = cMusicInfoTable.GetMusicInfoData(SGT.Global.Language, iKey);
			m_listStoreMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData));
		}
	}

	/// <summary>
	/// Adds eleven empty items.
	/// </summary>
	protected void SetTempMusicList()
	{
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
	
	private void ExcuteCustomSort()
	{
	}

	/// <summary>
	/// Sorts the list in place with the given comparison.
	/// </summary>
	private void ExcuteCustomSort(Comparison<TsMusicItemData> _onCustomSort)
	{
		if(null != m_listStoreMusicItemDataList)
			m_listStoreMusicItemDataList.Sort(_onCustomSort);
	}
	
	private void RefreshListView()
	{
		TsUtil.Assert(null != m_listStoreMusicItemDataList, "m_listMusicItemDataList is null");
		m_listViewMusicList.Refresh();
	}
	
	private void SetFocusSavedPosition()
	{	
	}
	
	// Interface Methods
	public void InitListView()
	{	
		Debug.Assert(null != m_listViewMusicList);
		
		// The callbacks are assigned before Init so that the list view already has them when it
		// builds its items.
		m_listViewMusicList.OnUpdateItem = OnUpdateItem;
		m_listViewMusicList.OnGetItemCount = OnGetItemCount;
		m_listViewMusicList.OnUpdateScrollViewDragging = OnUpdateScrollViewDragging;
		m_listViewMusicList.Init();
		m_listViewMusicList.SetFocus(0);
	}

	public void OnUpdateItem(int index, GameObject go)
	{
		if(null == m_listStoreMusicItemDataList)
			return;
		
		// index is expected to be below the count that OnGetItemCount returns; each update
		// replaces the item's OnMessage handler with one that forwards to OnMessageReceiver.
		TsUIStoreMusicItemController cTsUIStoreItemController = go.GetComponent<TsUIStoreMusicItemController>();
		if(null != cTsUIStoreItemController)
		{
			cTsUIStoreItemController.SetInfo(m_listStoreMusicItemDataList[index]);
			cTsUIStoreItemController.OnMessage = (string message) => { OnMessageReceiver(message); };
		}
	}

	public int OnGetItemCount()
	{
		if(null == m_listStoreMusicItemDataList)
			return 0;
		
		return m_listStoreMusicItemDataList.Count;
	}

	public void OnUpdateScrollViewDragging(int _iIndex)
	{
	}

	private void Activate(bool _bActive)
	{
		TsUtil.Activate(gameObject, _bActive);
	}

	private void Close()
	{
		// The close animation on TsUIPopupInOutPosition runs first, and OnClose then deactivates
		// the panel.
		gameObject.GetComponent<TsUIPopupInOutPosition>().Close(OnClose);
	}

	//////////////////////////////////////////
	// Web Requests
	private void ReqCheckBuyProduct(string _strProductID)
	{
		// The double-click guard blocks repeated requests; the waiting indicator shown here is
		// hidden by both the receive and the error callback.
		if(SGT.Global.bPreventDoubleClick)
			return;

		SGT.Global.PreventDoubleClick();
		SGT.UIMain.ActivateWaiting(true);
		SGT.API.ReqCheckBuyProduct(_strProductID, OnRecv_CheckBuyProduct, OnError_CheckBuyProduct);
	}

	private void OnRecv_CheckBuyProduct(checkBuyProductReturn data)
	{
		// An Is_owner value of 0 opens a confirm popup that sends the purchase; for an owned
		// product either popup button registers the package locally.
		if(0 == data.Data.Is_owner)
		{
			if(null != m_newStoreListRetDataInfo && null != m_newStoreListRetDataInfo.Product_data)
			{
				SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.OkCancel_Store, TsUtil.GetSystemString(eSystemStringType.Store_5000025), 
					delegate ()
					{
						// The waiting indicator is shown again for the buy request and is hidden
						// in OnRecvBuyPackage or OnRecvBuyPackageError.
						SGT.UIMain.ActivateWaiting(true);
						SGT.API.ReqBuyPackage(m_newStoreListRetDataInfo.Store_idx, m_newStoreListRetDataInfo.Product_data.Product_id, OnRecvBuyPackage, OnRecvBuyPackageError, false);
					},
					delegate ()
					{
					},
					null);
			}
		}
		else
		{
			string strPopupText = TsUtil.GetSystemString(eSystemStringType.Store_Already_Purchased_Items);
			SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok_Store, strPopupText, 
				() => {OnPurhased_Local();},
				() => {OnPurhased_Local();},
				null);
		}

		// The indicator is hidden as soon as the popup opens, whichever branch ran.
		SGT.UIMain.ActivateWaiting(false);
	}
	
	private void OnError_CheckBuyProduct(errorRetCode _errorRetCode, bool _bUseOpenPopup)
	{
		SGT.UIMain.ActivateWaiting(false);
		SGT.UIMain.OnErrorCommon(_errorRetCode, _bUseOpenPopup);
	}

	// iap
	private void PurchaseMusic (string _strStoreInAppId)
	{	
		SGT.UIMain.ActivateWaiting(true);
		// Starts an in-app purchase of the package's product data through TsPPIAPManager; the
		// result comes back in OnIAPResult.
		TsMonoSingleton<TsPPIAPManager>.Instance.PurchaseMusic(_strStoreInAppId, OnIAPResult, m_cStorePackageItemData.m_newStoreListRetDataInfo.Product_data);
	}

	private void OnIAPResult (TsPurchaseResult resultStatus, string productId)
	{
		SGT.UIMain.ActivateWaiting(false);
			
		Debug.LogFormat("#iap IAP Result: productId({0}), resultStatus({1}) ", productId, resultStatus );

		// Only EffectuateSucceeded counts as success; every other status shows the purchase-failed
		// popup.
		bool bIsSucceeded = (resultStatus == TsPurchaseResult.EffectuateSucceeded);
		if (bIsSucceeded)
		{
			OnPurchased();
		}
		else
		{
			string strPopupText = TsUtil.GetSystemString(eSystemStringType.Store_Purchase_Failed);
			SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, strPopupText, 
				() =>
				{
				},
				null, null);
		}
	}

	private void OnPurchased()
	{	
		UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
		if(null != cUserMusicTable)
		{
			// 구매와 동시에 usermusic에 등록.
			cUserMusicTable.RegMusicForIAP(SGT.API.UserPurchaseReturn);
			OnOK();
		}
	}

	// 로컬 구매/사용/보관함 이동
	private void OnPurhased_Local()
	{
		UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
		if(null != cUserMusicTable)
		{
			// 구매와 동시에 usermusic에 등록.
			cUserMusicTable.RegMusicForIAP(m_newStoreListRetDataInfo);
			Refresh();
		}
	}

	private void ReqBuyMusic_BuyIAP(int _iProductID)
	{
		SGT.UIMain.ActivateWaiting(true);
	}
	
	private void OnRecv_BuyIAP(buyMusicReturn data)
	{
		SGT.UIMain.ActivateWaiting(false);
	}
	
	private void OnError_BuyIAP(errorRetCode _errorRetCode, bool _bUseOpenPopup)
	{
		SGT.UIMain.ActivateWaiting(false);
	}

	//////////////////////////////////////////
	// Events
	public void OnValueChangeScrollBar(float _fValue)
	{
		if(null != OnValueChangeScrollBarEvent)
		{
			OnValueChangeScrollBarEvent(_fValue);
		}
	}

	private void OnClose()
	{
		Activate(false);
	}

	// Button Event
	private void OnEventBuyPackage()
	{
		// The server checks ownership first; the purchase itself is sent only after the user
		// confirms.
		ReqCheckBuyProduct(m_newStoreListRetDataInfo.Product_data.Product_id.ToString());
	}

	private void OnRecvBuyPackage(user.buyPackageReturn response)
	{
		// Completion runs before the analytics log and before the waiting indicator is hidden.
		OnOK();
		LogBuyPackage();
		SGT.UIMain.ActivateWaiting(false);
	}

	private void OnRecvBuyPackageError(common.errorRetCode errCode, bool isPopup)
	{
		SGT.UIMain.ActivateWaiting(false);

		//iap 실패일때
		if(errCode.Code == 11)
		{
			SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.CancelPurchase_Store, errCode.Errmsg, ()=> {
				
				if (OnMessageReceiver != null)
					OnMessageReceiver("GOSTORE");

			}, ()=> { });
		}
		else
		{
			SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok_Store, errCode.Errmsg);
		}
	}

	private void OnEventDownloadAll()
	{
		// Free disk space is checked against the number of songs in the package.
		int iDownloadCount = m_cStorePackageItemData.m_newStoreListRetDataInfo.Store_list.Count;
		bool bEnoughDiskCapacity = SGT.File.IsAvailableDiskMemory(iDownloadCount);
		if(bEnoughDiskCapacity)
		{
			// The popup receives the package by reference and calls OnOK when it finishes.
			SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.StoreMusic_DownloadAll_Package, ref m_cStorePackageItemData, OnOK, OnCancel);
		}
		else
		{
			string strPopupText = TsUtil.GetSystemString(eSystemStringType.Store_Download_LowDiskCapacity);
			SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Ok, strPopupText, () => { });
		}
	}

	private void OnOK()
	{
		// Each song is flagged new in the music table and its download index is reset; Refresh and
		// the My Song refresh run even when the record is null.
		if(null != m_newStoreListRetDataInfo)
		{
			MusicTable cMusicTable = SGT.Table.GetTable<MusicTable>();
			UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();	
		
			foreach (KeyValuePair<short, newStoreListData> pair in m_newStoreListRetDataInfo.Store_list)
			{
				cMusicTable.ActivateMySongNewStatus(pair.Value.Music_idx, true);
				// 다운로드된건 시간값을 리셋시켜서 Sort할때 리스트 위쪽으로 올라오게끔.
				cUserMusicTable.RemarkDownloadIndex(pair.Value.Music_idx);
			}
			
			if (null != OnClickNewMusicEvent)
				OnClickNewMusicEvent();
		}

		Refresh();
		SGT.UIOutGame.Refresh_MySong();
	}

	private void OnCancel()
	{
	}

	private void LogBuyPackage()
	{
		if(null == m_newStoreListRetDataInfo)
			return;

		// The currency argument is the literal "CP" and the amount is the current price.
		SGT.Analytics.LogEvent("PurchaseMusic", m_newStoreListRetDataInfo.Title, "CP", m_newStoreListRetDataInfo.Price);
	}

	//////////////////////////////////////////
	// UIEvent Delegate
	public void OnUIEventClose()
	{
		Debug.Log("OnUIEventClose()");
		Close();
	}
	
	public void OnUIEventBuyPackage()
	{
		Debug.Log("OnUIEventBuyPackage()");
		OnEventBuyPackage();
	}
	
	public void OnUIEventDownloadAll()
	{
		Debug.Log("OnUIEventDownloadAll()");
		OnEventDownloadAll();
	}
}
