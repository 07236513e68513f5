/*
 * Caches the latest server responses for store, purchase, user, ranking, event and tour calls, and
 * issues the requests that fill part of that cache. Each Req method builds a request, fills it
 * with the current user identity where needed, and hands it to SendReq with a success delegate and
 * an error delegate. On success the matching OnRecv overload runs first, often storing the
 * response in one of the properties here, and only then the caller's onRecv runs, so the caller
 * can already read the cached value. On failure OnErrorCommon gets the first chance, and the
 * caller's onError runs only when it returns false.
 */
using UnityEngine;
using System.Collections.Generic;

using static SGT;


public partial class TsApiServerSGT : TsMonoSingleton<TsApiServerSGT>
{
	#region	// Data 일반
	/// <summary>
	/// Like most properties here, a plain pass-through to a backing field: the value is whatever
	/// was last assigned, and each new assignment replaces the previous response.
	/// </summary>
	public rank.getTotalCountryRankReturn GetTotalCountryRankReturn { get { return m_getTotalCountryRankReturn; }
																				set { m_getTotalCountryRankReturn = value; } }

	public rank.getMastersRankReturn GetMastersRankReturn {	get { return m_getMastersRankReturn; }
																		set { m_getMastersRankReturn = value; } }
	
	public main.newStoreListReturn NewStoreListReturn { get { return m_newStoreListReturn; }
																set { m_newStoreListReturn = value; } }
																
	public main.storeListReturn StoreListReturn { get { return m_storeListReturn; }
														set { m_storeListReturn = value; } }

	public main.moreGamesReturn MoreGamesReturn { get { return m_moreGamesReturn; }
														set { m_moreGamesReturn = value; } }

	public user.getChoiceUserReturn GetChoiceUserReturn { get { return m_getChoiceUserReturn;	}
																	set { m_getChoiceUserReturn = value; } }
																	
	public user.userPurchaseReturn UserPurchaseReturn { get { return m_userPurchaseReturn; }
																set { m_userPurchaseReturn = value; } }

	public music.getReviewPointReturn GetReviewPointReturn { get { return m_getReviewPointReturn; }
																     set { m_getReviewPointReturn = value; } }

	public rank.getTotalMusicRankReturn GetTotalMusicRankReturn { get { return m_getTotalMusicRankReturn; }
																	set { m_getTotalMusicRankReturn = value; } }

	public main.avatarListReturn AvatarListReturn { get { return m_avatarListReturn; }
														set { m_avatarListReturn = value; } }

	public user.updateAvatarReturn UpdateAvatarReturn { get { return m_updateAvatarReturn; }
																set { m_updateAvatarReturn = value; } }

	public main.getLocalPushReturn LocalPushListReturn { get { return m_localPushListReturn; }
																set { m_localPushListReturn = value; } }
	
	/// <summary>
	/// Holds the Utc value from the last non-null tour main response; assigning TourMainReturn
	/// keeps it in step, but it can also be set directly.
	/// </summary>
	public int TourUTCSet { get; set; }
	/// <summary>
	/// Assigning a non-null response also copies its Data.Utc into TourUTCSet; assigning null
	/// clears the response but leaves TourUTCSet at its previous value.
	/// </summary>
	public tour.tourMainReturn TourMainReturn { get{ return m_tourMainReturn; }
														set{ m_tourMainReturn = value; if( m_tourMainReturn != null )
																						TourUTCSet = m_tourMainReturn.Data.Utc; } }

	public post.getPostReturn PostReturn { get{ return m_postReturn; }
													set { m_postReturn = value; } }

	public post.getPostTimeReturn PostTimeReturn { get { return m_getPostTimeReturn; }
															set { m_getPostTimeReturn = value; } }

	public multi.getServerListReturn GetServerListReturn { get { return m_getServerListReturn; }
																	set { m_getServerListReturn = value; } }

	/// <summary>
	/// Stored like the responses above, but holds a single channel entry rather than a whole server
	/// reply.
	/// </summary>
	public multi.channelList CurrentChannelInfo { get { return m_currentChannelInfo; }
														set { m_currentChannelInfo = value; } }
	
	#endregion


	#region	// Data 스토어 정보

	/// <summary>
	/// Looks up the cached list by the enum's integer value, which matches the keys
	/// SetItemStoreList writes. A hit returns the cached instance itself, so later SetItemStoreList
	/// calls refill that same object. A miss returns a fresh empty list that is not stored, so
	/// adding to it changes nothing in the cache.
	/// </summary>
	public List<store.itemStoreListRetDataInfo> GetItemStoreList( eStoreListType storeType )
	{
		int idx = (int)storeType;

		List<store.itemStoreListRetDataInfo> list = null;
		if( !m_itemStoreList.TryGetValue( idx, out list ) )
			list = new List<store.itemStoreListRetDataInfo>();

		return list;
	}

	/// <summary>
	/// Files a whole list under the Item_type of its first entry, so every entry is expected to
	/// share that type. Null or empty lists are ignored, as are lists whose first type is not
	/// defined in eStoreListType; in those cases the cache keeps its old contents. Example: a list
	/// whose first entry has Item_type 2, when eStoreListType defines 2, replaces whatever was
	/// stored under key 2.
	/// </summary>
	public void SetItemStoreList( List<store.itemStoreListRetDataInfo> list )
	{
		if( list != null && list.Count > 0 && System.Enum.IsDefined( typeof(eStoreListType), (eStoreListType)list[0].Item_type ) )
		{
			List<store.itemStoreListRetDataInfo> findList = null;
			// An existing list is cleared and refilled in place rather than replaced, so
			// references handed out earlier by GetItemStoreList see the new items.
			if( m_itemStoreList.TryGetValue( list[0].Item_type, out findList ) )
			{
				findList.Clear();
				findList.AddRange( list );
			}
			else
			{
				// A new type keeps the caller's list instance itself, so the caller should not
				// reuse or modify that list afterwards.
				m_itemStoreList.Add( list[0].Item_type, list );
			}
		}
	}

	/// <summary>
	/// Exposes the dictionary instance itself: callers read and mutate the stored object or replace
	/// it wholesale.
	/// </summary>
	public Dictionary<string, string> dicStorePriceList { get{ return m_dicStorePriceList; } 
													  set{ m_dicStorePriceList = value;} }
	
	#endregion

	#region	// Data Page Store
	public store.storeNoticeReturn StoreNoticeReturn { get { return m_storeNoticeReturn; }
															   set { m_storeNoticeReturn = value; } }
	#endregion

	#region	// Data User

	public user.getAllPointReturn GetAllPointReturn { get { return m_getAllPointReturn;	}
																	set { m_getAllPointReturn = value; } }

	public user.itemPurchaseReturn ItemPurchaseReturn { get { return m_itemPurchaseReturn; }
																set { m_itemPurchaseReturn = value; } }

	public user.getDiamondBonusReturn GetDiamondBonusReturn { get { return m_getDiamondBonusReturn; }
																	  set { m_getDiamondBonusReturn = value; } }

	public main.titleListReturn TitleListReturn { get { return m_titleListReturn; }
															set { m_titleListReturn = value; } }

	/// <summary>
	/// The setter normalizes whatever is assigned. A null response, null Data or null Title is
	/// replaced with an empty object, so after any assignment Data.Title can be read without null
	/// checks. Before the first assignment the getter still returns the raw field.
	/// </summary>
	public user.userTitleListReturn UserTitleListReturn { get { return m_userTitleListReturn; }
																	set { m_userTitleListReturn = value;
																			if( m_userTitleListReturn == null ) m_userTitleListReturn = new user.userTitleListReturn();
																			if( m_userTitleListReturn.Data == null ) m_userTitleListReturn.Data = new user.userTitleListRetDataInfo();
																			if( m_userTitleListReturn.Data.Title == null ) m_userTitleListReturn.Data.Title = new List<int>(); } }

	public user.getProfileReturn GetProfileReturn { get { return m_getProfileReturn; }
															set { m_getProfileReturn = value; } }

	public user.getProfileMusicReturn GetProfileMusicReturn { get { return m_getProfileMusicReturn; }
																	set { m_getProfileMusicReturn = value; } }

	public main.getCollectionReturn GetCollectionDataReturn { get { return m_getCollectionDataReturn; }
																	set { m_getCollectionDataReturn = value; } }

	/// <summary>
	/// The getter lazily creates an empty response with an empty Data list, so reads never yield
	/// null. Assigning null only clears the field until the next read recreates it.
	/// </summary>
	public user.getUserCollectionReturn GetUserCollectionReturn { get {	if (m_getUserCollectionReturn == null) { m_getUserCollectionReturn = new user.getUserCollectionReturn(); }
																				if (m_getUserCollectionReturn.Data == null) { m_getUserCollectionReturn.Data = new List<user.getUserCollectionRetDataInfo>(); }
																				return m_getUserCollectionReturn; }
																	set { m_getUserCollectionReturn = value; } }

	public user.updateUserTitleReturn UpdateserTitleReturn { get { return m_updateUserTitleReturn; }
																	set { m_updateUserTitleReturn = value; } }

	public eventMode.getEventMainReturn GetEventMainReturn { get { return m_getEventMainReturn; }
																set { m_getEventMainReturn = value; } }

	public eventMode.getEventRankReturn GetEventRankReturn { get { return m_getEventRankReturn; }
																	set { m_getEventRankReturn = value; } }

	/// <summary>
	/// Three separate slots of the same response type, so the general, own-rank and top-100 event
	/// rank results can be cached side by side without overwriting one another.
	/// </summary>
	public eventMode.getEventRankReturn GetEventRankReturn_MyRank { get { return m_getEventRankReturn_MyRank; }
																			set { m_getEventRankReturn_MyRank = value; } }

	public eventMode.getEventRankReturn GetEventRankReturn_Top100 { get { return m_getEventRankReturn_Top100; }
																			set { m_getEventRankReturn_Top100 = value; } }

	public eventMode.eventRewardListReturn EventRewardListReturn { get { return m_eventRewardListReturn; }
																			set { m_eventRewardListReturn = value; } }
	
	public user.updateScoreReturn UpdateScoreReturn { get { return m_updateScoreReturn; }
															set { m_updateScoreReturn = value; } }

	public user.getTransferIdReturn GetTransferIdReturn { get { return m_getTransferIdReturn; }
																  set { m_getTransferIdReturn = value; } }

	public user.transferUserReturn TransferUserReturn { get { return m_transferUserReturn; }
																set { m_transferUserReturn = value; } }
	#endregion

	#region	// JSON - main

	#region	// Req - 신규 스토어 리스트 (이건 init 대체)
	/// <summary>
	/// Sends the user identity and store country with the list request and caches the reply in
	/// NewStoreListReturn. onRecv and onError are called without null checks, so both must be
	/// supplied.
	/// </summary>
	public void ReqNewStoreList( System.Action<main.newStoreListReturn> onRecv, System.Action<common.errorRetCode, bool> onError, bool _isOpenPopup )
	{
		TsUtil.Log("[ReqNewStoreList] " + GetStartTime());

		main.newStoreList req = new main.newStoreList();
		{
			// Call is filled from the request class name, so renaming the class changes the call
			// name that is sent.
			req.Call = req.GetType().Name;

			req.Data = new main.newStoreListDataInfo();
			req.Data.Os = (short)Global.OS;
			req.Data.Type = "all"; //Request 가 무엇에 대한 처리인지 나타낸다.

			// On iPhone builds the registered country is replaced by Global.StoreCountry_iOS;
			// every other platform sends Global.RegCountry.
			eCountry country = Global.RegCountry;

			// 인앱결제 배포용
			if(Application.platform == RuntimePlatform.IPhonePlayer)
				country = Global.StoreCountry_iOS;
			
			// The server receives the enum member name in lower case, not its numeric value.
			req.Data.Country_code = country.ToString().ToLower(); 
			req.Data.U_seq = UserSeq;	// 0이면 비로그인이다.
			req.Data.U_id = UserID;

			req.Data.Uuid = TsUtil.GetUUID(JoinType);
			req.Data.Device_uuid = TsUtil.GetDeviceUUID();
		}

		// Captures req and, whenever SendReq invokes it, overwrites the identity fields with the
		// current UserSeq, UserID and UUIDs. A send made after these values change therefore
		// carries the fresh ones instead of those read when the request was built.
		System.Action onSendEvent = delegate()
		{
			req.Data.U_seq = UserSeq;	// 0이면 비로그인이다.
			req.Data.U_id = UserID;

			req.Data.Uuid = TsUtil.GetUUID(JoinType);
			req.Data.Device_uuid = TsUtil.GetDeviceUUID();
		};

		// The success delegate runs OnRecv before onRecv, so NewStoreListReturn is already set
		// when the caller's callback runs. The error delegate forwards to onError, along with the
		// popup flag, only when OnErrorCommon returns false.
		SendReq<main.newStoreList, main.newStoreListReturn>(	req,
																		delegate ( main.newStoreList r, main.newStoreListReturn a ){ OnRecv(r,a); onRecv(a); } ,
																		delegate ( main.newStoreList r, common.errorRetCode e ) { if( !OnErrorCommon(r,e,false) ) { onError(e,_isOpenPopup); } },
																		_isOpenPopup,
																		Global.Language,
																		onSendEvent);
	}

	public void OnRecv(main.newStoreList req, main.newStoreListReturn data)
	{
		TsUtil.Log("[ReqNewStoreList-OnRecv] " + GetEndTime());
		NewStoreListReturn = data;
	}
	#endregion

	#region	// Req - 스토어 리스트
	/// <summary>
	/// Unlike ReqNewStoreList, this sends no user identity and no onSendEvent, only the "all" type,
	/// and caches the reply in StoreListReturn.
	/// </summary>
	public void ReqStoreList( System.Action<main.storeListReturn> onRecv, System.Action<common.errorRetCode, bool> onError, bool _isOpenPopup )
	{
		TsUtil.Log("[ReqStoreList] " + GetStartTime());

		main.storeList req = new main.storeList();
		{
			req.Call = req.GetType().Name;

			req.Data = new main.storeListDataInfo();
			req.Data.Type = "all"; //Request 가 무엇에 대한 처리인지 나타낸다.
		}

		SendReq<main.storeList, main.storeListReturn>(req, 
																		delegate ( main.storeList r, main.storeListReturn a ){ OnRecv(r,a); onRecv(a); } ,
																		delegate ( main.storeList r, common.errorRetCode e ) { if( !OnErrorCommon(r,e,false) ) { onError(e,_isOpenPopup); } },
																		_isOpenPopup,
																		Global.Language );
	}

	public void OnRecv(main.storeList req, main.storeListReturn data)
	{
		TsUtil.Log("[ReqStoreList-OnRecv] " + GetEndTime());
		StoreListReturn = data;
	}
	#endregion

	#region	// Req - get tab list
	/// <summary>
	/// Reuses main.initDataInfo as the payload type. The reply is not cached: OnRecv only logs, so
	/// the caller's onRecv is the only place the tab list is available.
	/// </summary>
	public void ReqGetTabList( System.Action<main.getTabListReturn> onRecv, System.Action<common.errorRetCode, bool> onError, bool _isOpenPopup )
	{
		TsUtil.Log("[ReqGetTabList] " + GetStartTime());

		main.getTabList req = new main.getTabList();
		{
			req.Call = req.GetType().Name;

			req.Data = new main.initDataInfo();
			req.Data.Type = "all"; //Request 가 무엇에 대한 처리인지 나타낸다.
		}

		SendReq<main.getTabList, main.getTabListReturn>(req, 
																		delegate ( main.getTabList r, main.getTabListReturn a ){ OnRecv(r,a); onRecv(a); } ,
																		delegate ( main.getTabList r, common.errorRetCode e ) { if( !OnErrorCommon(r,e,false) ) { onError(e,_isOpenPopup); } },
																		_isOpenPopup,
																		Global.Language );
	}


	public void OnRecv(main.getTabList req, main.getTabListReturn data)
	{
		TsUtil.Log("[ReqGetTabList-OnRecv] " + GetEndTime());
	}
	#endregion

	#region	// Req - 상품id 구매 여부 확인
	/// <summary>
	/// Asks the server about the given product id, with the popup flag defaulting to true. The
	/// reply is not cached, and onSendEvent refreshes the identity fields as in ReqNewStoreList.
	/// </summary>
	public void ReqCheckBuyProduct( string _strProductID, System.Action<user.checkBuyProductReturn> onRecv, 	System.Action<common.errorRetCode, bool> onError, bool _bUseOpenPopup = true )
	{
		TsUtil.Log("[ReqCheckBuyProduct] " + GetStartTime());

		user.checkBuyProduct req = new user.checkBuyProduct();
		{
			req.Call = req.GetType().Name;
			req.Data = new user.checkBuyProductDataInfo();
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

		SendReq<user.checkBuyProduct, user.checkBuyProductReturn>(req, 
																		delegate ( user.checkBuyProduct r, user.checkBuyProductReturn a ){ OnRecv(r,a); onRecv(a);} ,
																		delegate ( user.checkBuyProduct r, common.errorRetCode e ) { if( !OnErrorCommon(r,e,false) ) { onError(e,_bUseOpenPopup); } },
																		_bUseOpenPopup,
																		Global.Language,
																		onSendEvent);
	}

	public void OnRecv(user.checkBuyProduct req, user.checkBuyProductReturn data)
	{
		TsUtil.Log("[ReqCheckBuyProduct-OnRecv] " + GetEndTime());
	}

	#endregion


	#region	// Req - 음악 구매
	/// <summary>
	/// Passes the store receipt data straight through, tags the request with Sub_mode "music" and
	/// forwards restore unchanged. The reply is cached in UserPurchaseReturn before the caller's
	/// onRecv runs.
	/// </summary>
	public void ReqPurchaseMusic( string payId, string purchaseToken, string developerPayload, string purchaseId, short osType, short restore, System.Action<user.userPurchaseReturn> onRecv, System.Action<common.errorRetCode, bool> onError, bool _isOpenPopup )
	{
		Debug.LogFormat("#iap ReqPurchaseMusic payId {0}", payId);
		TsUtil.Log("[ReqPurchaseMusic] " + GetStartTime());

		user.userPurchase req = new user.userPurchase();
		{
			req.Call = req.GetType().Name;
			req.Sub_mode = "music";
			req.Data = new user.userPurchaseDataInfo();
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

		// No onSendEvent is passed, so the identity values read while building the request are the
		// ones sent.
		SendReq<user.userPurchase, user.userPurchaseReturn>(req, 
																		delegate ( user.userPurchase r, user.userPurchaseReturn a ){ OnRecv(r,a); onRecv(a); } ,
																		delegate ( user.userPurchase r, common.errorRetCode e ) { if( !OnErrorCommon(r,e,false) ) { onError(e,_isOpenPopup); } },
																		_isOpenPopup,
																		Global.Language );
	}


	public void OnRecv(user.userPurchase req, user.userPurchaseReturn data)
	{
		Debug.LogFormat("#iap OnRecv {0}", data);
		TsUtil.Log("[ReqPurchaseMusic-OnRecv] " + GetEndTime());
		UserPurchaseReturn = data;
	}

	#region	// Req - 음악 구매 체크
	/// <summary>
	/// The popup flag defaults to false here, unlike ReqCheckBuyProduct and ReqPurchaseCash; the
	/// reply is only logged, not cached.
	/// </summary>
	public void ReqCheckPurchased( System.Action<user.checkPurchasedReturn> onRecv, System.Action<common.errorRetCode, bool> onError, bool _isOpenPopup = false )
	{
		TsUtil.Log("[ReqCheckPurchased] " + GetStartTime());

		user.checkPurchased req = new user.checkPurchased();
		{
			req.Call = req.GetType().Name;
			req.Data = new user.checkPurchasedDataInfo();
			req.Data.U_seq = UserSeq;
			req.Data.U_id = UserID;
			req.Data.Uuid = TsUtil.GetUUID(JoinType);
			req.Data.Device_uuid = TsUtil.GetDeviceUUID();
		}

		SendReq<user.checkPurchased, user.checkPurchasedReturn>(req, 
																		delegate ( user.checkPurchased r, user.checkPurchasedReturn a ){ OnRecv(r,a); onRecv(a); } ,
																		delegate ( user.checkPurchased r, common.errorRetCode e ) { if( !OnErrorCommon(r,e,false) ) { onError(e,_isOpenPopup); } },
																		_isOpenPopup,
																		Global.Language );															
	}

	public void OnRecv(user.checkPurchased req, user.checkPurchasedReturn data)
	{
		TsUtil.Log("[ReqCheckPurchased-OnRecv] " + GetEndTime());
	}
	#endregion

	#endregion

	#region	// Req - 캐쉬 구매
	/// <summary>
	/// Builds the same receipt payload as ReqPurchaseMusic but as an itemPurchase request, also
	/// with Sub_mode "music". The reply is cached in ItemPurchaseReturn rather than
	/// UserPurchaseReturn.
	/// </summary>
	public void ReqPurchaseCash( string payId, string purchaseToken, string developerPayload, string purchaseId, short osType, short restore, System.Action<user.itemPurchaseReturn> onRecv, System.Action<common.errorRetCode, bool> onError, bool _isOpenPopup = true )
	{
		Debug.LogFormat("#iap ReqPurchaseCash payId {0}", payId);
		TsUtil.Log("[ReqPurchaseCash] " + GetStartTime());

		user.itemPurchase req = new user.itemPurchase();
		{
			req.Call = req.GetType().Name;
			req.Sub_mode = "music";	// "music", "item"
			req.Data = new user.itemPurchaseDataInfo();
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

		// As with the music purchase, there is no onSendEvent, so the identity captured at build
		// time is what gets sent.
		SendReq<user.itemPurchase, user.itemPurchaseReturn>(req, 
																		delegate ( user.itemPurchase r, user.itemPurchaseReturn a ){ OnRecv(r,a); onRecv(a); } ,
																		delegate ( user.itemPurchase r, common.errorRetCode e ) { if( !OnErrorCommon(r,e,false) ) { onError(e,_isOpenPopup); } },
																		_isOpenPopup,
																		Global.Language );
	}


	public void OnRecv(user.itemPurchase req, user.itemPurchaseReturn data)
	{
		Debug.LogFormat("#iap OnRecv {0}", data);
		TsUtil.Log("[ReqPurchaseCash-OnRecv] " + GetEndTime());

		ItemPurchaseReturn = data;
	}

	#endregion


	#region	// Req - 재화 상점 진입
	/// <summary>
	/// Sends the requested store type as a short. SetItemStoreList caches the reply under the
	/// Item_type found in the returned data, not under storeType.
	/// </summary>
	public void ReqItemStoreList( eStoreListType storeType, System.Action<store.itemStoreListReturn> onRecv, System.Action<common.errorRetCode, bool> onError, bool _isOpenPopup = true )
	{
		TsUtil.Log("[ReqItemStoreList] " + GetStartTime());

		store.itemStoreList req = new store.itemStoreList();
		{
			req.Call = req.GetType().Name;

			req.Data = new store.itemStoreListDataInfo();
			req.Data.U_seq = UserSeq;
			req.Data.U_id = UserID;
			req.Data.Uuid = TsUtil.GetUUID(JoinType);
			req.Data.Device_uuid = TsUtil.GetDeviceUUID();

			req.Data.Store_type = (short)storeType;
		}

		// No onSendEvent is passed here, so the identity fields stay as read when the request was
		// built.
		SendReq<store.itemStoreList, store.itemStoreListReturn>(req, 
																		delegate ( store.itemStoreList r, store.itemStoreListReturn a ){ OnRecv(r,a); onRecv(a); } ,
																		delegate ( store.itemStoreList r, common.errorRetCode e ) { if( !OnErrorCommon(r,e,false) ) { onError(e,_isOpenPopup); } },
																		_isOpenPopup,
																		Global.Language );
	}

	
	public void OnRecv(store.itemStoreList req, store.itemStoreListReturn ret)
	{
		TsUtil.Log("[ReqItemStoreList-OnRecv] " + GetEndTime());
		
		// A null or empty Data list is ignored by SetItemStoreList, so GetItemStoreList keeps
		// returning whatever was cached before for that type.
		SetItemStoreList(ret.Data);
	}
	#endregion 


	#endregion

	#region	// JSON - store

	#region	// Req - 스토어 공지
	/// <summary>
	/// Requests the store notice with the current user identity; the reply is cached through
	/// SGT.API rather than by setting this instance's property directly.
	/// </summary>
	public void ReqStoreNotice( System.Action<store.storeNoticeReturn> onRecv, System.Action<common.errorRetCode, bool> onError, bool _isOpenPopup )
	{
		TsUtil.Log("[ReqStoreNotice] " + GetStartTime());

		store.storeNotice req = new store.storeNotice();
		{
			req.Call = req.GetType().Name;

			req.Data = new store.storeNoticeDataInfo();
			req.Data.U_seq = UserSeq;
			req.Data.U_id = UserID;
			req.Data.Uuid = TsUtil.GetUUID(JoinType);
			req.Data.Device_uuid = TsUtil.GetDeviceUUID();
		}

		SendReq<store.storeNotice, store.storeNoticeReturn>(req, 
																		delegate ( store.storeNotice r, store.storeNoticeReturn a ){ OnRecv(r, a); onRecv(a); } ,
																		delegate ( store.storeNotice r, common.errorRetCode e ) { if( !OnErrorCommon(r,e,false) ) { onError(e,_isOpenPopup); } },
																		_isOpenPopup,
																		Global.Language );
	}


	public void OnRecv(store.storeNotice req, store.storeNoticeReturn respnose)
	{
		TsUtil.Log("[ReqStoreNotice-OnRecv] " + GetEndTime());

		SGT.API.StoreNoticeReturn = respnose;

	}

	#endregion


	#endregion

	#region	// JSON - user

	#region	// Req - 확장모드 구매
	/// <summary>
	/// Sends the music index and key flag for the mode being bought, and refreshes the identity
	/// fields through onSendEvent. The reply is only logged, so the caller must act on it in
	/// onRecv.
	/// </summary>
	public void ReqBuyExtraMode( int _iMusicIndex, int _iKeyFlag, System.Action<user.buyExtraModeReturn> onRecv, System.Action<common.errorRetCode, bool> onError, bool _bUseOpenPopup = true )
	{
		TsUtil.Log("[ReqBuyExtraMode] " + GetStartTime());

		user.buyExtraMode req = new user.buyExtraMode();
		{
			req.Call = req.GetType().Name;
			req.Data = new user.buyExtraModeDataInfo();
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

		SendReq<user.buyExtraMode, user.buyExtraModeReturn>(req, 
																		delegate ( user.buyExtraMode r, user.buyExtraModeReturn a ){ OnRecv(r,a); onRecv(a); } ,
																		delegate ( user.buyExtraMode r, common.errorRetCode e ) { if( !OnErrorCommon(r,e,false) ) { onError(e,_bUseOpenPopup); } },
																		_bUseOpenPopup,
																		Global.Language,
																		onSendEvent);
	}

	public void OnRecv(user.buyExtraMode req, user.buyExtraModeReturn data)
	{
		TsUtil.Log("[ReqBuyExtraMode-OnRecv] " + GetEndTime());
	}

	#endregion


	#endregion



	#region JSON - test

	/// <summary>
	/// Sends a hand-built init request. Because the request type is main.Request, Call is set to
	/// "init" explicitly rather than taken from the type name. Type, OS and version are fixed
	/// values, and eLanguage.None is passed instead of Global.Language.
	/// </summary>
	public void ReqTestRequest( System.Action<main.initReturn> onRecv, System.Action<common.errorRetCode, bool> onError, bool _isOpenPopup )
	{
		TsUtil.Log("[ReqTestRequest] " + GetStartTime());

		main.Request req = new main.Request();
		{
			req.Call = "init";

			req.Data = new main.initDataInfo();
			req.Data.Type = "real"; //Request 가 무엇에 대한 처리인지 나타낸다.
			req.Data.Os = 1;
			req.Data.Ver = 5;
		}

		SendReq<main.Request, main.initReturn>(req, 
																		delegate ( main.Request r, main.initReturn a ){ OnRecvTest(r,a); onRecv(a); } ,
																		delegate ( main.Request r, common.errorRetCode e ) { if( !OnErrorCommon(r,e,false) ) { onError(e,_isOpenPopup); } },
																		_isOpenPopup,
																		eLanguage.None );
	}


	/// <summary>
	/// Only logs; the init reply is handed to the caller's onRecv without being cached.
	/// </summary>
	public void OnRecvTest(main.Request req, main.initReturn data)
	{
		TsUtil.Log("[ReqTestRequest-OnRecv] " + GetEndTime());
	}

	#region JSON - getCache

	/// <summary>
	/// Requests the cache data with a fixed Type of 1, sends no user identity and passes
	/// eLanguage.None; the reply is only logged.
	/// </summary>
	public void ReqTestGetCache( System.Action<music.getCacheReturn> onRecv, System.Action<common.errorRetCode, bool> onError, bool _isOpenPopup )
	{
		TsUtil.Log("[ReqTestGetCache] " + GetStartTime());

		music.getCache req = new music.getCache();
		{
			req.Call = req.GetType().Name;

			req.Data = new music.getCacheDataInfo();
			req.Data.Type = 1; //Request 가 무엇에 대한 처리인지 나타낸다.
		}

		SendReq<music.getCache, music.getCacheReturn>(req, 
																		delegate ( music.getCache r, music.getCacheReturn a ){ OnRecvTestGetCache(r,a); onRecv(a); } ,
																		delegate ( music.getCache r, common.errorRetCode e ) { if( !OnErrorCommon(r,e,false) ) { onError(e,_isOpenPopup); } },
																		_isOpenPopup,
																		eLanguage.None );
	}

	public void OnRecvTestGetCache(music.getCache req, music.getCacheReturn data)
	{
		TsUtil.Log("[ReqTestGetCache-OnRecv] " + GetEndTime());
	}

	#endregion


	#region JSON - getAlbumList

	/// <summary>
	/// Sends an empty album list payload. Unlike the calls above, onRecv is null-checked and may be
	/// omitted, while onError must still be supplied.
	/// </summary>
	public void ReqTestgetAlbumList( System.Action<music.getAlbumListReturn> onRecv, System.Action<common.errorRetCode, bool> onError, bool _isOpenPopup )
	{
		TsUtil.Log("[ReqTestGetCache] " + GetStartTime());

		music.getAlbumList req = new music.getAlbumList();
		{
			req.Call = req.GetType().Name;

			req.Data = new music.getAlbumListDataInfo();
		}

		SendReq<music.getAlbumList, music.getAlbumListReturn>(req, 
																		delegate ( music.getAlbumList r, music.getAlbumListReturn a ){ OnRecvTestgetAlbumList(r,a); if( onRecv != null ){ onRecv(a);} } ,
																		delegate ( music.getAlbumList r, common.errorRetCode e ) { if( !OnErrorCommon(r,e,false) ) { onError(e,_isOpenPopup); } },
																		_isOpenPopup,
																		Global.Language );
	}

	public void OnRecvTestgetAlbumList(music.getAlbumList req, music.getAlbumListReturn data)
	{
		TsUtil.Log("[ReqTestGetCache-OnRecv] " + GetEndTime());
	}

	#endregion

	#region	// Req - 회원가입

	/// <summary>
	/// Builds a join request with fixed OS and join type values, the raw Unity device identifier
	/// instead of TsUtil.GetUUID, and a fixed device token literal. onRecv may be null, and the
	/// reply is not cached.
	/// </summary>
	public void ReqTestuserJoin( System.Action<user.userJoinReturn> onRecv, System.Action<common.errorRetCode, bool> onError, bool _isOpenPopup )
	{
		TsUtil.Log("[ReqTestGetCache] " + GetStartTime());

		user.userJoin req = new user.userJoin();
		{
			req.Call = req.GetType().Name;

			req.Data = new user.userJoinDataInfo();
			req.Data.Os = 1;
			req.Data.Join_type = 0;
			req.Data.Uuid = SystemInfo.deviceUniqueIdentifier;
			req.Data.Device_token = "1234123124123-1231231231421312.123123";
		}

		SendReq<user.userJoin, user.userJoinReturn>(req, 
																		delegate ( user.userJoin r, user.userJoinReturn a ){ OnRecvTestuserJoin(r,a); if( onRecv != null ){ onRecv(a);} } ,
																		delegate ( user.userJoin r, common.errorRetCode e ) { if( !OnErrorCommon(r,e,false) ) { onError(e,_isOpenPopup); } },
																		_isOpenPopup,
																		Global.Language );
	}

	public void OnRecvTestuserJoin(user.userJoin req, user.userJoinReturn data)
	{
		TsUtil.Log("[ReqTestGetCache-OnRecv] " + GetEndTime());
	}

	#endregion

	#endregion
}
