using UnityEngine;
using System.Collections.Generic;

using mainApi;
using userApi;
using commonApi;
using SGT;


public partial class TsApiServerSGT : TsMonoSingleton<TsApiServerSGT>
{
	#region	// ReqItemStoreList 아이템 - 스토어 리스트 타입
	/// <summary>
	/// Values are sent to the server as Store_type and matched against each item's Item_type when
	/// caching, so they must keep their numbers. The tab groups start at 1, 5 and 7.
	/// </summary>
	public enum eStoreListType
	{
		// 아이템 상점
		cash		= 1,	// 캐쉬 탭
		pass		= 2,	// 패스 탭
		coupon		= 3,	// 쿠폰 탭
		total		= 4,	// 곡 구매 토탈 드는 상자

		// 캐릭터 상점
		t_open		= 5,	// 캐쉬 컨텐츠 팝업 열때
		t_pass		= 6,	// 패스 컨텐츠 팝업 열때

		// pf 잠금해제시
		pf_cash		= 7,	// 잠금해제시 캐쉬 컨텐츠 팝업 열때
		pf_pass		= 8,	// 잠금해제시 패스 컨텐츠 팝업 열때
	}
	#endregion

	#region	// Data 일반
	public mainApi.rank.getTotalCountryRankReturn GetTotalCountryRankReturn { get { return m_getTotalCountryRankReturn; }
																				set { m_getTotalCountryRankReturn = value; } }

	public mainApi.rank.getMastersRankReturn GetMastersRankReturn {	get { return m_getMastersRankReturn; }
																		set { m_getMastersRankReturn = value; } }
	
	public mainApi.main.newStoreListReturn NewStoreListReturn { get { return m_newStoreListReturn; }
																set { m_newStoreListReturn = value; } }
																
	public mainApi.main.storeListReturn StoreListReturn { get { return m_storeListReturn; }
														set { m_storeListReturn = value; } }

	public mainApi.main.moreGamesReturn MoreGamesReturn { get { return m_moreGamesReturn; }
														set { m_moreGamesReturn = value; } }

	public mainApi.user.getChoiceUserReturn GetChoiceUserReturn { get { return m_getChoiceUserReturn;	}
																	set { m_getChoiceUserReturn = value; } }
																	
	public mainApi.user.userPurchaseReturn UserPurchaseReturn { get { return m_userPurchaseReturn; }
																set { m_userPurchaseReturn = value; } }

	public mainApi.music.getReviewPointReturn GetReviewPointReturn { get { return m_getReviewPointReturn; }
																     set { m_getReviewPointReturn = value; } }

	public mainApi.rank.getTotalMusicRankReturn GetTotalMusicRankReturn { get { return m_getTotalMusicRankReturn; }
																	set { m_getTotalMusicRankReturn = value; } }

	public mainApi.main.avatarListReturn AvatarListReturn { get { return m_avatarListReturn; }
														set { m_avatarListReturn = value; } }

	public mainApi.user.updateAvatarReturn UpdateAvatarReturn { get { return m_updateAvatarReturn; }
																set { m_updateAvatarReturn = value; } }

	public mainApi.main.getLocalPushReturn LocalPushListReturn { get { return m_localPushListReturn; }
																set { m_localPushListReturn = value; } }
	
	/// <summary>
	/// Set from TourMainReturn whenever a non-null value is assigned. Assigning null leaves the
	/// last value in place.
	/// </summary>
	public int TourUTCSet { get; set; }
	public mainApi.tour.tourMainReturn TourMainReturn { get{ return m_tourMainReturn; }
														// Data is read without a null check, so assigning a
														// return whose Data is null throws here after the
														// field is already set.
														set{ m_tourMainReturn = value; if( m_tourMainReturn != null )
																						TourUTCSet = m_tourMainReturn.Data.Utc; } }

	public mainApi.post.getPostReturn PostReturn { get{ return m_postReturn; }
													set { m_postReturn = value; } }

	public mainApi.post.getPostTimeReturn PostTimeReturn { get { return m_getPostTimeReturn; }
															set { m_getPostTimeReturn = value; } }

	public mainApi.multi.getServerListReturn GetServerListReturn { get { return m_getServerListReturn; }
																	set { m_getServerListReturn = value; } }

	public mainApi.multi.channelList CurrentChannelInfo { get { return m_currentChannelInfo; }
														set { m_currentChannelInfo = value; } }
	
	#endregion


	#region	// Data 스토어 정보

	/// <summary>
	/// Returns a fresh empty list when the type has no cached entry, so callers never get null.
	/// That empty list is not stored, so adding to it does not fill the cache.
	/// </summary>
	public List<mainApi.store.itemStoreListRetDataInfo> GetItemStoreList( eStoreListType storeType )
	{
		int idx = (int)storeType;

		List<mainApi.store.itemStoreListRetDataInfo> list = null;
		if( !m_itemStoreList.TryGetValue( idx, out list ) )
			list = new List<mainApi.store.itemStoreListRetDataInfo>();

		return list;
	}

	public void SetItemStoreList( List<mainApi.store.itemStoreListRetDataInfo> list )
	{
		// Only non-empty lists are cached, and the key comes from the first element's Item_type,
		// not from the store type that was requested. A null or empty reply, or a first item whose
		// type is not a defined eStoreListType, leaves the cache untouched.
		if( list != null && list.Count > 0 && System.Enum.IsDefined( typeof(eStoreListType), (eStoreListType)list[0].Item_type ) )
		{
			List<mainApi.store.itemStoreListRetDataInfo> findList = null;
			// When the key already exists, the cached list object is cleared and refilled in
			// place, so any reference a caller got earlier from GetItemStoreList sees the new
			// contents.
			if( m_itemStoreList.TryGetValue( list[0].Item_type, out findList ) )
			{
				findList.Clear();
				findList.AddRange( list );
			}
			else
			{
				// For a new key the incoming list itself is stored, not a copy, so later changes
				// to it by the caller also change the cache.
				m_itemStoreList.Add( list[0].Item_type, list );
			}
		}
	}

	public Dictionary<string, string> dicStorePriceList { get{ return m_dicStorePriceList; } 
													  set{ m_dicStorePriceList = value;} }
	
	#endregion

	#region	// Data Page Store
	public mainApi.store.storeNoticeReturn StoreNoticeReturn { get { return m_storeNoticeReturn; }
															   set { m_storeNoticeReturn = value; } }
	#endregion

	#region	// Data User

	public mainApi.user.getAllPointReturn GetAllPointReturn { get { return m_getAllPointReturn;	}
																	set { m_getAllPointReturn = value; } }

	public mainApi.user.itemPurchaseReturn ItemPurchaseReturn { get { return m_itemPurchaseReturn; }
																set { m_itemPurchaseReturn = value; } }

	public mainApi.user.getDiamondBonusReturn GetDiamondBonusReturn { get { return m_getDiamondBonusReturn; }
																	  set { m_getDiamondBonusReturn = value; } }

	public mainApi.main.titleListReturn TitleListReturn { get { return m_titleListReturn; }
															set { m_titleListReturn = value; } }

	/// <summary>
	/// The setter never stores null. A null value, or a value with a missing Data or Title, is
	/// filled with empty objects, so readers can index Data.Title right after any set. Before the
	/// first set the getter can still return null.
	/// </summary>
	public mainApi.user.userTitleListReturn UserTitleListReturn { get { return m_userTitleListReturn; }
																	set { m_userTitleListReturn = value;
																			if( m_userTitleListReturn == null ) m_userTitleListReturn = new mainApi.user.userTitleListReturn();
																			if( m_userTitleListReturn.Data == null ) m_userTitleListReturn.Data = new mainApi.user.userTitleListRetDataInfo();
																			if( m_userTitleListReturn.Data.Title == null ) m_userTitleListReturn.Data.Title = new List<int>(); } }

	public mainApi.user.getProfileReturn GetProfileReturn { get { return m_getProfileReturn; }
															set { m_getProfileReturn = value; } }

	public mainApi.user.getProfileMusicReturn GetProfileMusicReturn { get { return m_getProfileMusicReturn; }
																	set { m_getProfileMusicReturn = value; } }

	public mainApi.main.getCollectionReturn GetCollectionDataReturn { get { return m_getCollectionDataReturn; }
																	set { m_getCollectionDataReturn = value; } }

	/// <summary>
	/// The getter creates the return object and its Data list on first read, so callers always get
	/// a non-null Data list. Assigning null clears it, and the next read builds a new empty one.
	/// </summary>
	public mainApi.user.getUserCollectionReturn GetUserCollectionReturn { get {	if (m_getUserCollectionReturn == null) { m_getUserCollectionReturn = new mainApi.user.getUserCollectionReturn(); }
																				if (m_getUserCollectionReturn.Data == null) { m_getUserCollectionReturn.Data = new List<mainApi.user.getUserCollectionRetDataInfo>(); }
																				return m_getUserCollectionReturn; }
																	set { m_getUserCollectionReturn = value; } }

	public mainApi.user.updateUserTitleReturn UpdateserTitleReturn { get { return m_updateUserTitleReturn; }
																	set { m_updateUserTitleReturn = value; } }

	public mainApi.eventMode.getEventMainReturn GetEventMainReturn { get { return m_getEventMainReturn; }
																set { m_getEventMainReturn = value; } }

	public mainApi.eventMode.getEventRankReturn GetEventRankReturn { get { return m_getEventRankReturn; }
																	set { m_getEventRankReturn = value; } }

	public mainApi.eventMode.getEventRankReturn GetEventRankReturn_MyRank { get { return m_getEventRankReturn_MyRank; }
																			set { m_getEventRankReturn_MyRank = value; } }

	public mainApi.eventMode.getEventRankReturn GetEventRankReturn_Top100 { get { return m_getEventRankReturn_Top100; }
																			set { m_getEventRankReturn_Top100 = value; } }

	public mainApi.eventMode.eventRewardListReturn EventRewardListReturn { get { return m_eventRewardListReturn; }
																			set { m_eventRewardListReturn = value; } }
	
	public mainApi.user.updateScoreReturn UpdateScoreReturn { get { return m_updateScoreReturn; }
															set { m_updateScoreReturn = value; } }

	public mainApi.user.getTransferIdReturn GetTransferIdReturn { get { return m_getTransferIdReturn; }
																  set { m_getTransferIdReturn = value; } }

	public mainApi.user.transferUserReturn TransferUserReturn { get { return m_transferUserReturn; }
																set { m_transferUserReturn = value; } }
	#endregion

	#region	// JSON - main

	#region	// Req - 신규 스토어 리스트 (이건 init 대체)
	public void ReqNewStoreList( System.Action<mainApi.main.newStoreListReturn> onRecv, System.Action<common.errorRetCode, bool> onError, bool _isOpenPopup )
	{
		TsUtil.Log("[ReqNewStoreList] " + GetStartTime());

		mainApi.main.newStoreList req = new mainApi.main.newStoreList();
		{
			req.Call = req.GetType().Name;

			req.Data = new mainApi.main.newStoreListDataInfo();
			req.Data.Os = (short)Global.OS;
			// Sends "all" as the request type.
			req.Data.Type = "all"; //Request 가 무엇에 대한 처리인지 나타낸다.

			// Android and other platforms use the registered country. On an iPhone device the
			// store country is used instead, so prices and products match the App Store account.
			eCountry country = Global.RegCountry;

			// 인앱결제 배포용
			if(Application.platform == RuntimePlatform.IPhonePlayer)
				country = Global.StoreCountry_iOS;
			
			// The enum name is lowercased to form the country code sent in the request.
			req.Data.Country_code = country.ToString().ToLower(); 
			// A U_seq of 0 means the player is not logged in, and the request is still sent.
			req.Data.U_seq = UserSeq;	// 0이면 비로그인이다.
			req.Data.U_id = UserID;

			req.Data.Uuid = TsUtil.GetUUID(JoinType);
			req.Data.Device_uuid = TsUtil.GetDeviceUUID();
		}

		// Runs just before sending and copies the current login fields into the same req. A
		// request built before login or before an account change then carries the up-to-date user.
		System.Action onSendEvent = delegate()
		{
			req.Data.U_seq = UserSeq;	// 0이면 비로그인이다.
			req.Data.U_id = UserID;

			req.Data.Uuid = TsUtil.GetUUID(JoinType);
			req.Data.Device_uuid = TsUtil.GetDeviceUUID();
		};

		// The cache is written by OnRecv before the caller's onRecv runs, so the callback can read
		// NewStoreListReturn. onError only runs when OnErrorCommon returns false, meaning the
		// shared handler did not take the error.
		SendReq<mainApi.main.newStoreList, mainApi.main.newStoreListReturn>(	req,
																		delegate ( mainApi.main.newStoreList r, mainApi.main.newStoreListReturn a ){ OnRecv(r,a); onRecv(a); } ,
																		delegate ( mainApi.main.newStoreList r, common.errorRetCode e ) { if( !OnErrorCommon(r,e,false) ) { onError(e,_isOpenPopup); } },
																		_isOpenPopup,
																		Global.Language,
																		onSendEvent);
	}

	/// <summary>
	/// Stores the last reply, even a null one, as NewStoreListReturn.
	/// </summary>
	public void OnRecv(mainApi.main.newStoreList req, mainApi.main.newStoreListReturn data)
	{
		TsUtil.Log("[ReqNewStoreList-OnRecv] " + GetEndTime());
		NewStoreListReturn = data;
	}
	#endregion

	#region	// Req - 스토어 리스트
	public void ReqStoreList( System.Action<mainApi.main.storeListReturn> onRecv, System.Action<common.errorRetCode, bool> onError, bool _isOpenPopup )
	{
		TsUtil.Log("[ReqStoreList] " + GetStartTime());

		mainApi.main.storeList req = new mainApi.main.storeList();
		{
			req.Call = req.GetType().Name;

			req.Data = new mainApi.main.storeListDataInfo();
			req.Data.Type = "all"; //Request 가 무엇에 대한 처리인지 나타낸다.
		}

		// Sent without onSendEvent, because this request carries no user fields.
		SendReq<mainApi.main.storeList, mainApi.main.storeListReturn>(req, 
																		delegate ( mainApi.main.storeList r, mainApi.main.storeListReturn a ){ OnRecv(r,a); onRecv(a); } ,
																		delegate ( mainApi.main.storeList r, common.errorRetCode e ) { if( !OnErrorCommon(r,e,false) ) { onError(e,_isOpenPopup); } },
																		_isOpenPopup,
																		Global.Language );
	}

	public void OnRecv(mainApi.main.storeList req, mainApi.main.storeListReturn data)
	{
		TsUtil.Log("[ReqStoreList-OnRecv] " + GetEndTime());
		StoreListReturn = data;
	}
	#endregion

	#region	// Req - get tab list
	public void ReqGetTabList( System.Action<mainApi.main.getTabListReturn> onRecv, System.Action<common.errorRetCode, bool> onError, bool _isOpenPopup )
	{
		TsUtil.Log("[ReqGetTabList] " + GetStartTime());

		mainApi.main.getTabList req = new mainApi.main.getTabList();
		{
			req.Call = req.GetType().Name;

			req.Data = new mainApi.main.initDataInfo();
			req.Data.Type = "all"; //Request 가 무엇에 대한 처리인지 나타낸다.
		}

		SendReq<mainApi.main.getTabList, mainApi.main.getTabListReturn>(req, 
																		delegate ( mainApi.main.getTabList r, mainApi.main.getTabListReturn a ){ OnRecv(r,a); onRecv(a); } ,
																		delegate ( mainApi.main.getTabList r, common.errorRetCode e ) { if( !OnErrorCommon(r,e,false) ) { onError(e,_isOpenPopup); } },
																		_isOpenPopup,
																		Global.Language );
	}


	/// <summary>
	/// Only logs. The tab list is passed to the caller and not cached here.
	/// </summary>
	public void OnRecv(mainApi.main.getTabList req, mainApi.main.getTabListReturn data)
	{
		TsUtil.Log("[ReqGetTabList-OnRecv] " + GetEndTime());
	}
	#endregion

	#region	// Req - 상품id 구매 여부 확인
	/// <summary>
	/// Uses the same refresh-before-send pattern as ReqNewStoreList, so the user fields reflect the
	/// session at send time.
	/// </summary>
	public void ReqCheckBuyProduct( string _strProductID, System.Action<mainApi.user.checkBuyProductReturn> onRecv, 	System.Action<common.errorRetCode, bool> onError, bool _bUseOpenPopup )
	{
		TsUtil.Log("[ReqCheckBuyProduct] " + GetStartTime());

		mainApi.user.checkBuyProduct req = new mainApi.user.checkBuyProduct();
		{
			req.Call = req.GetType().Name;
			req.Data = new mainApi.user.checkBuyProductDataInfo();
			req.Data.Product_id = _strProductID;
			req.Data.U_seq = UserSeq;
			req.Data.U_id = UserID;
			req.Data.Uuid = TsUtil.GetUUID(JoinType);
			req.Data.Device_uuid = TsUtil.GetDeviceUUID();
		}

		System.Action onSendEvent = delegate ()
		{
			req.Data.U_seq = UserSeq;
			req.Data.U_id = UserID;
			req.Data.Uuid = TsUtil.GetUUID(JoinType);
			req.Data.Device_uuid = TsUtil.GetDeviceUUID();
		};

		SendReq<mainApi.user.checkBuyProduct, mainApi.user.checkBuyProductReturn>(req, 
																		delegate ( mainApi.user.checkBuyProduct r, mainApi.user.checkBuyProductReturn a ){ OnRecv(r,a); onRecv(a);} ,
																		delegate ( mainApi.user.checkBuyProduct r, common.errorRetCode e ) { if( !OnErrorCommon(r,e,false) ) { onError(e,_bUseOpenPopup); } },
																		_bUseOpenPopup,
																		Global.Language,
																		onSendEvent);
	}

	public void OnRecv(mainApi.user.checkBuyProduct req, mainApi.user.checkBuyProductReturn data)
	{
		TsUtil.Log("[ReqCheckBuyProduct-OnRecv] " + GetEndTime());
	}

	#endregion


	#region	// Req - 음악 구매
	/// <summary>
	/// The store data is passed through as given. With restore set to 1 the receipt is used to
	/// recover an earlier purchase.
	/// </summary>
	public void ReqPurchaseMusic( string payId, string purchaseToken, string developerPayload, string purchaseId, short osType, short restore, System.Action<mainApi.user.userPurchaseReturn> onRecv, System.Action<commonApi.common.errorRetCode, bool> onError, bool _isOpenPopup )
	{
		Debug.LogFormat("#iap ReqPurchaseMusic payId {0}", payId);
		TsUtil.Log("[ReqPurchaseMusic] " + GetStartTime());

		mainApi.user.userPurchase req = new mainApi.user.userPurchase();
		{
			req.Call = req.GetType().Name;
			// The item purchase request in ReqPurchaseCash also uses the sub-mode "music".
			req.Sub_mode = "music";
			req.Data = new mainApi.user.userPurchaseDataInfo();
			req.Data.U_seq = UserSeq;
			req.Data.U_id = UserID;
			req.Data.Uuid = TsUtil.GetUUID(JoinType);
			req.Data.Device_uuid = TsUtil.GetDeviceUUID();

			req.Data.Developer_payload = developerPayload;
			req.Data.Pay_id = payId;
			req.Data.Purchase_token = purchaseToken;
			req.Data.Purchase_id = purchaseId;
			req.Data.Os = osType;
			req.Data.Restore = restore;
		}

		// Unlike the store checks, this request has no onSendEvent. The user fields are fixed when
		// the request is built.
		SendReq<mainApi.user.userPurchase, mainApi.user.userPurchaseReturn>(req, 
																		delegate ( mainApi.user.userPurchase r, mainApi.user.userPurchaseReturn a ){ OnRecv(r,a); onRecv(a); } ,
																		delegate ( mainApi.user.userPurchase r, commonApi.common.errorRetCode e ) { if( !OnErrorCommon(r,e,false) ) { onError(e,_isOpenPopup); } },
																		_isOpenPopup,
																		Global.Language );
	}


	public void OnRecv(mainApi.user.userPurchase req, mainApi.user.userPurchaseReturn data)
	{
		Debug.LogFormat("#iap OnRecv {0}", data);
		TsUtil.Log("[ReqPurchaseMusic-OnRecv] " + GetEndTime());
		UserPurchaseReturn = data;
	}

	#region	// Req - 음악 구매 체크
	/// <summary>
	/// The popup is off by default, so a background check fails silently unless the caller asks for
	/// it.
	/// </summary>
	public void ReqCheckPurchased( System.Action<mainApi.user.checkPurchasedReturn> onRecv, System.Action<common.errorRetCode, bool> onError, bool _isOpenPopup = false )
	{
		TsUtil.Log("[ReqCheckPurchased] " + GetStartTime());

		mainApi.user.checkPurchased req = new mainApi.user.checkPurchased();
		{
			req.Call = req.GetType().Name;
			req.Data = new mainApi.user.checkPurchasedDataInfo();
			req.Data.U_seq = UserSeq;
			req.Data.U_id = UserID;
			req.Data.Uuid = TsUtil.GetUUID(JoinType);
			req.Data.Device_uuid = TsUtil.GetDeviceUUID();
		}

		SendReq<mainApi.user.checkPurchased, mainApi.user.checkPurchasedReturn>(req, 
																		delegate ( mainApi.user.checkPurchased r, mainApi.user.checkPurchasedReturn a ){ OnRecv(r,a); onRecv(a); } ,
																		delegate ( mainApi.user.checkPurchased r, common.errorRetCode e ) { if( !OnErrorCommon(r,e,false) ) { onError(e,_isOpenPopup); } },
																		_isOpenPopup,
																		Global.Language );															
	}

	public void OnRecv(mainApi.user.checkPurchased req, mainApi.user.checkPurchasedReturn data)
	{
		TsUtil.Log("[ReqCheckPurchased-OnRecv] " + GetEndTime());
	}
	#endregion

	#endregion

	#region	// Req - 캐쉬 구매
	public void ReqPurchaseCash( string payId, string purchaseToken, string developerPayload, string purchaseId, short osType, short restore, System.Action<mainApi.user.itemPurchaseReturn> onRecv, System.Action<commonApi.common.errorRetCode, bool> onError, bool _isOpenPopup )
	{
		Debug.LogFormat("#iap ReqPurchaseCash payId {0}", payId);
		TsUtil.Log("[ReqPurchaseCash] " + GetStartTime());

		mainApi.user.itemPurchase req = new mainApi.user.itemPurchase();
		{
			req.Call = req.GetType().Name;
			// Per the listed options, the sub-mode can be "music" or "item". This request sends
			// "music" too.
			req.Sub_mode = "music";	// "music", "item"
			req.Data = new mainApi.user.itemPurchaseDataInfo();
			req.Data.U_seq = UserSeq;
			req.Data.U_id = UserID;
			req.Data.Uuid = TsUtil.GetUUID(JoinType);
			req.Data.Device_uuid = TsUtil.GetDeviceUUID();

			req.Data.Developer_payload = developerPayload;	// || 에 자유롭게 넣은 내용이다.
			req.Data.Pay_id = payId;	// 서버에 등록된 상품정보의 콘솔 id값
			req.Data.Purchase_token = purchaseToken;	// purchaseToken	// receipt
			req.Data.Purchase_id = purchaseId;
			req.Data.Os = osType;
			req.Data.Restore = restore;	// restore restore가 1이면 결제한 영수증으로 복구한 거여서
		}

		SendReq<mainApi.user.itemPurchase, mainApi.user.itemPurchaseReturn>(req, 
																		delegate ( mainApi.user.itemPurchase r, mainApi.user.itemPurchaseReturn a ){ OnRecv(r,a); onRecv(a); } ,
																		delegate ( mainApi.user.itemPurchase r, commonApi.common.errorRetCode e ) { if( !OnErrorCommon(r,e,false) ) { onError(e,_isOpenPopup); } },
																		_isOpenPopup,
																		Global.Language );
	}


	/// <summary>
	/// Caches the reply as ItemPurchaseReturn, and the caller's callback runs after this.
	/// </summary>
	public void OnRecv(mainApi.user.itemPurchase req, mainApi.user.itemPurchaseReturn data)
	{
		Debug.LogFormat("#iap OnRecv {0}", data);
		TsUtil.Log("[ReqPurchaseCash-OnRecv] " + GetEndTime());

		ItemPurchaseReturn = data;
	}

	#endregion


	#region	// Req - 재화 상점 진입
	/// <summary>
	/// storeType is sent as a short. The reply is cached under each item's own Item_type, see
	/// SetItemStoreList.
	/// </summary>
	public void ReqItemStoreList( eStoreListType storeType, System.Action<mainApi.store.itemStoreListReturn> onRecv, System.Action<common.errorRetCode, bool> onError, bool _isOpenPopup )
	{
		TsUtil.Log("[ReqItemStoreList] " + GetStartTime());

		mainApi.store.itemStoreList req = new mainApi.store.itemStoreList();
		{
			req.Call = req.GetType().Name;

			req.Data = new mainApi.store.itemStoreListDataInfo();
			req.Data.U_seq = UserSeq;
			req.Data.U_id = UserID;
			req.Data.Uuid = TsUtil.GetUUID(JoinType);
			req.Data.Device_uuid = TsUtil.GetDeviceUUID();

			req.Data.Store_type = (short)storeType;
		}

		SendReq<mainApi.store.itemStoreList, mainApi.store.itemStoreListReturn>(req, 
																		delegate ( mainApi.store.itemStoreList r, mainApi.store.itemStoreListReturn a ){ OnRecv(r,a); onRecv(a); } ,
																		delegate ( mainApi.store.itemStoreList r, common.errorRetCode e ) { if( !OnErrorCommon(r,e,false) ) { onError(e,_isOpenPopup); } },
																		_isOpenPopup,
																		Global.Language );
	}

	
	public void OnRecv(mainApi.store.itemStoreList req, mainApi.store.itemStoreListReturn ret)
	{
		TsUtil.Log("[ReqItemStoreList-OnRecv] " + GetEndTime());
		
		// ret.Data is read without a null check on ret. SetItemStoreList keeps the previous
		// entries when Data is null or empty.
		SetItemStoreList(ret.Data);
	}
	#endregion 


	#endregion

	#region	// JSON - store

	#region	// Req - 스토어 공지
	public void ReqStoreNotice( System.Action<mainApi.store.storeNoticeReturn> onRecv, System.Action<common.errorRetCode, bool> onError, bool _isOpenPopup )
	{
		TsUtil.Log("[ReqStoreNotice] " + GetStartTime());

		mainApi.store.storeNotice req = new mainApi.store.storeNotice();
		{
			req.Call = req.GetType().Name;

			req.Data = new mainApi.store.storeNoticeDataInfo();
			req.Data.U_seq = UserSeq;
			req.Data.U_id = UserID;
			req.Data.Uuid = TsUtil.GetUUID(JoinType);
			req.Data.Device_uuid = TsUtil.GetDeviceUUID();
		}

		SendReq<mainApi.store.storeNotice, mainApi.store.storeNoticeReturn>(req, 
																		delegate ( mainApi.store.storeNotice r, mainApi.store.storeNoticeReturn a ){ OnRecv(r, a); onRecv(a); } ,
																		delegate ( mainApi.store.storeNotice r, common.errorRetCode e ) { if( !OnErrorCommon(r,e,false) ) { onError(e,_isOpenPopup); } },
																		_isOpenPopup,
																		Global.Language );
	}


	public void OnRecv(mainApi.store.storeNotice req, mainApi.store.storeNoticeReturn respnose)
	{
		TsUtil.Log("[ReqStoreNotice-OnRecv] " + GetEndTime());

		// Writes through SGT.API rather than the field directly.
		SGT.API.StoreNoticeReturn = respnose;

	}

	#endregion


	#endregion

	#region	// JSON - user

	#region	// Req - 확장모드 구매
	/// <summary>
	/// The music index and key flag are fixed when the request is built. Only the identity fields
	/// are refreshed before sending.
	/// </summary>
	public void ReqBuyExtraMode( int _iMusicIndex, int _iKeyFlag, System.Action<mainApi.user.buyExtraModeReturn> onRecv, System.Action<common.errorRetCode, bool> onError, bool _bUseOpenPopup )
	{
		TsUtil.Log("[ReqBuyExtraMode] " + GetStartTime());

		mainApi.user.buyExtraMode req = new mainApi.user.buyExtraMode();
		{
			req.Call = req.GetType().Name;
			req.Data = new mainApi.user.buyExtraModeDataInfo();
			req.Data.U_seq = UserSeq;
			req.Data.U_id = UserID;
			req.Data.Uuid = TsUtil.GetUUID(JoinType);
			req.Data.Device_uuid = TsUtil.GetDeviceUUID();
			req.Data.Music_idx = _iMusicIndex;
			req.Data.Key_flg = _iKeyFlag;
		}

		System.Action onSendEvent = delegate ()
		{
			req.Data.U_seq = UserSeq;
			req.Data.U_id = UserID;
			req.Data.Uuid = TsUtil.GetUUID(JoinType);
			req.Data.Device_uuid = TsUtil.GetDeviceUUID();
		};

		SendReq<mainApi.user.buyExtraMode, mainApi.user.buyExtraModeReturn>(req, 
																		delegate ( mainApi.user.buyExtraMode r, mainApi.user.buyExtraModeReturn a ){ OnRecv(r,a); onRecv(a); } ,
																		delegate ( mainApi.user.buyExtraMode r, common.errorRetCode e ) { if( !OnErrorCommon(r,e,false) ) { onError(e,_bUseOpenPopup); } },
																		_bUseOpenPopup,
																		Global.Language,
																		onSendEvent);
	}

	public void OnRecv(mainApi.user.buyExtraMode req, mainApi.user.buyExtraModeReturn data)
	{
		TsUtil.Log("[ReqBuyExtraMode-OnRecv] " + GetEndTime());
	}

	#endregion


	#endregion



	#region JSON - test

	/// <summary>
	/// Sends the literal call name "init" with a fixed OS, version and type, and no language.
	/// </summary>
	public void ReqTestRequest( System.Action<mainApi.main.initReturn> onRecv, System.Action<common.errorRetCode, bool> onError, bool _isOpenPopup )
	{
		TsUtil.Log("[ReqTestRequest] " + GetStartTime());

		mainApi.main.Request req = new mainApi.main.Request();
		{
			req.Call = "init";

			req.Data = new mainApi.main.initDataInfo();
			req.Data.Type = "real"; //Request 가 무엇에 대한 처리인지 나타낸다.
			req.Data.Os = 1;
			req.Data.Ver = 5;
		}

		SendReq<mainApi.main.Request, mainApi.main.initReturn>(req, 
																		delegate ( mainApi.main.Request r, mainApi.main.initReturn a ){ OnRecvTest(r,a); onRecv(a); } ,
																		delegate ( mainApi.main.Request r, common.errorRetCode e ) { if( !OnErrorCommon(r,e,false) ) { onError(e,_isOpenPopup); } },
																		_isOpenPopup,
																		eLanguage.None );
	}


	public void OnRecvTest(mainApi.main.Request req, mainApi.main.initReturn data)
	{
		TsUtil.Log("[ReqTestRequest-OnRecv] " + GetEndTime());
	}

	#region JSON - getCache

	/// <summary>
	/// Sent with no language.
	/// </summary>
	public void ReqTestGetCache( System.Action<mainApi.music.getCacheReturn> onRecv, System.Action<common.errorRetCode, bool> onError, bool _isOpenPopup )
	{
		TsUtil.Log("[ReqTestGetCache] " + GetStartTime());

		mainApi.music.getCache req = new mainApi.music.getCache();
		{
			req.Call = req.GetType().Name;

			req.Data = new mainApi.music.getCacheDataInfo();
			req.Data.Type = 1; //Request 가 무엇에 대한 처리인지 나타낸다.
		}

		SendReq<mainApi.music.getCache, mainApi.music.getCacheReturn>(req, 
																		delegate ( mainApi.music.getCache r, mainApi.music.getCacheReturn a ){ OnRecvTestGetCache(r,a); onRecv(a); } ,
																		delegate ( mainApi.music.getCache r, common.errorRetCode e ) { if( !OnErrorCommon(r,e,false) ) { onError(e,_isOpenPopup); } },
																		_isOpenPopup,
																		eLanguage.None );
	}

	public void OnRecvTestGetCache(mainApi.music.getCache req, mainApi.music.getCacheReturn data)
	{
		TsUtil.Log("[ReqTestGetCache-OnRecv] " + GetEndTime());
	}

	#endregion


	#region JSON - getAlbumList

	public void ReqTestgetAlbumList( System.Action<mainApi.music.getAlbumListReturn> onRecv, System.Action<common.errorRetCode, bool> onError, bool _isOpenPopup )
	{
		TsUtil.Log("[ReqTestGetCache] " + GetStartTime());

		mainApi.music.getAlbumList req = new mainApi.music.getAlbumList();
		{
			req.Call = req.GetType().Name;

			req.Data = new mainApi.music.getAlbumListDataInfo();
		}

		SendReq<mainApi.music.getAlbumList, mainApi.music.getAlbumListReturn>(req, 
																		delegate ( mainApi.music.getAlbumList r, mainApi.music.getAlbumListReturn a ){ OnRecvTestgetAlbumList(r,a); if( onRecv != null ){ onRecv(a);} } ,
																		delegate ( mainApi.music.getAlbumList r, common.errorRetCode e ) { if( !OnErrorCommon(r,e,false) ) { onError(e,_isOpenPopup); } },
																		_isOpenPopup,
																		Global.Language );
	}

	public void OnRecvTestgetAlbumList(mainApi.music.getAlbumList req, mainApi.music.getAlbumListReturn data)
	{
		TsUtil.Log("[ReqTestGetCache-OnRecv] " + GetEndTime());
	}

	#endregion

	#region	// Req - 회원가입

	public void ReqTestuserJoin( System.Action<mainApi.user.userJoinReturn> onRecv, System.Action<common.errorRetCode, bool> onError, bool _isOpenPopup )
	{
		TsUtil.Log("[ReqTestGetCache] " + GetStartTime());

		mainApi.user.userJoin req = new mainApi.user.userJoin();
		{
			req.Call = req.GetType().Name;

			req.Data = new mainApi.user.userJoinDataInfo();
			req.Data.Os = 1;
			req.Data.Join_type = 0;
			// Uses Unity's device identifier directly instead of TsUtil.GetUUID, with fixed OS and
			// join type.
			req.Data.Uuid = SystemInfo.deviceUniqueIdentifier;
			req.Data.Device_token = "1234123124123-1231231231421312.123123";
		}

		SendReq<mainApi.user.userJoin, mainApi.user.userJoinReturn>(req, 
																		delegate ( mainApi.user.userJoin r, mainApi.user.userJoinReturn a ){ OnRecvTestuserJoin(r,a); if( onRecv != null ){ onRecv(a);} } ,
																		delegate ( mainApi.user.userJoin r, common.errorRetCode e ) { if( !OnErrorCommon(r,e,false) ) { onError(e,_isOpenPopup); } },
																		_isOpenPopup,
																		Global.Language );
	}

	public void OnRecvTestuserJoin(mainApi.user.userJoin req, mainApi.user.userJoinReturn data)
	{
		TsUtil.Log("[ReqTestGetCache-OnRecv] " + GetEndTime());
	}

	#endregion

	#endregion
}
