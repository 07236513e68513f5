/*
 * Sends this client's requests to the game API server and keeps the replies on this singleton.
 * Each Req method builds a request whose Call field is the request class name, fills it with user
 * identity fields or request data, and passes it to SendReq with a success lambda and an error
 * lambda. On success, a matching OnRecv handler logs the reply and often stores it in a property
 * or loads it into a client table, and only then does the caller's onRecv run. On error,
 * OnErrorCommon or a per-feature handler runs first, and the caller's onError runs only when that
 * returns false. ReqLogActiveUser works apart from SendReq: it makes a plain GET through WWW and
 * polls it in a coroutine with a seven-second timeout.
 */
using static SGT;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public partial class TsApiServerSGT : TsMonoSingleton<TsApiServerSGT>
{
	//-------------------------------------------------------------------------------
	#region  Router
	public void OnRecv( main.Request req, main.initReturn data )
	{
		// Handles the init reply. It stores the reply in InitReturn, hands the game and CDN URLs
		// to Router, and calls SetRouterInitialized only after both URLs are set.
		TsUtil.Log("[ReqRequest-OnRecv] " + GetEndTime());

		InitReturn		= data;
		Router.SetAPIURL(data.Data.Game_url);
		Router.SetCDNURL(data.Data.Cdn_url);
        Debug.LogFormat("[Game_url] {0}", data.Data.Game_url);
        Debug.LogFormat("[Cdn_url] {0}", data.Data.Cdn_url);
        Router.SetRouterInitialized();
	}
	#endregion
	#region : HibernationLog
	// 1-5. 장시간 플레이 시 수면모드 사용자 체크하기
	public void ReqHibernationLog(Action<user.hibernationLogReturn> onRecv
								, Action<common.errorRetCode, bool> onError, bool _isOpenPopup = false)
	{
		// The request carries only the four identity fields. Call is taken from GetType().Name, so
		// renaming the request class changes the call string that is sent.
		TsUtil.Log("[ReqHibernationLog] " + GetStartTime());

		var req = new user.hibernationLog();
		req.Call = req.GetType().Name;
		req.Data = new user.hibernationLogDataInfo();
		req.Data.U_seq = UserSeq;
		req.Data.U_id = UserID;
		req.Data.Uuid = TsUtil.GetUUID(JoinType);
		req.Data.Device_uuid = TsUtil.GetDeviceUUID();

		// On success, the OnRecv overload for this request runs first and only logs, then the
		// caller's onRecv runs. Both callbacks are invoked without a null check, so callers must
		// supply them.
		SendReq<user.hibernationLog, user.hibernationLogReturn>(req,
				(r, a) => {
					OnRecv(r, a);
					onRecv(a);
				}, (r, e) => {
					// OnErrorCommon gets the first chance at every error. Only when it returns
					// false does the caller's onError run, with the same _isOpenPopup that was
					// passed to SendReq.
					var bCommon = OnErrorCommon(r, e);
					if (bCommon == false)
					{
						onError(e, _isOpenPopup);
					}
				}, _isOpenPopup, Global.Language, null);
	}
	public void OnRecv(user.hibernationLog req, user.hibernationLogReturn data)
	{
		TsUtil.Log("[ReqHibernationLog-OnRecv] " + GetEndTime());
	}
	#endregion

    #region  UserErrorLog
    /// <summary>
    /// Sends the purchase error text verbatim in Error_log, alongside the same identity fields as
    /// the hibernation log.
    /// </summary>
    public void ReqUserPurchaseErrorLog( string _strErrorMessage
                                    , Action<user.userPurchaseErrorLogReturn> onRecv
                                    , Action<common.errorRetCode, bool> onError, bool _isOpenPopup = false )
    {
        TsUtil.Log("[ReqUserPurchaseErrorLog] " + GetStartTime());

        var req = new user.userPurchaseErrorLog();
        req.Call = req.GetType().Name;
        req.Data = new user.userPurchaseErrorLogDataInfo();
        req.Data.U_seq      = UserSeq;
        req.Data.U_id       = UserID;
        req.Data.Uuid       = TsUtil.GetUUID(JoinType);
        req.Data.Device_uuid = TsUtil.GetDeviceUUID();

        req.Data.Error_log = _strErrorMessage;

        SendReq<user.userPurchaseErrorLog, user.userPurchaseErrorLogReturn>(req,
                (r, a) => {
                    OnRecv(r, a);
                    onRecv(a);
                }, (r, e) => {
                    var bCommon = OnErrorCommon(r, e);
                    if (bCommon == false)
                    {
                        onError(e, _isOpenPopup);
                    }
                }, _isOpenPopup, Global.Language, null);
    }
    public void OnRecv( user.userPurchaseErrorLog req, user.userPurchaseErrorLogReturn data )
    {
        TsUtil.Log("[ReqUserPurchaseErrorLog-OnRecv] " + GetEndTime());
    }
    #endregion		
	
	/// <summary>
	/// Does nothing except log unless API.JoinType is PmangPlus. The result of the request is only
	/// logged and is never stored.
	/// </summary>
	public void ReqLogActiveUser()
	{
		Debug.LogFormat("ReqLogActiveUser()");

        if(API.JoinType != eJoinType.PmangPlus)
        {
            Debug.LogFormat("ReqLogActiveUser() : not eJoinType.PmangPlus");
            return;
        }
            
		// The query values are inserted with string.Format and no escaping, so PmangPlusID, AppID
		// and m_strActionType must already be safe to put in a URL.
		string	strUrl = string.Format("{0}?action_type={1}&ppid={2}&app_id={3}", m_strActiveUserLogURL, m_strActionType, API.PmangPlusID, API.AppID);
		Debug.LogFormat("ReqLogActiveUser-url : {0}", strUrl);
		// The WWW request starts when it is constructed, and the coroutine only waits for it and
		// sorts the outcome into OnSuccess or OnError.
		StartCoroutine(WaitForRequest(new WWW(strUrl), OnSuccess, OnError));
	}

	private void OnSuccess( string _strMessage )
	{
		Debug.LogFormat("[ReqLogActiveUser-OnSuccess] {0}", _strMessage);
	}
	private void OnError( string _strError )
	{
		Debug.LogFormat("[ReqLogActiveUser-OnError] {0}", _strError);
	}

	/// <summary>
	/// Polls the request once per frame and adds Time.deltaTime to timer after each check. At 60
	/// fps that is about 0.0167 s per frame, so the timeout fires after roughly 420 frames without
	/// completion.
	/// </summary>
	private IEnumerator WaitForRequest( WWW www, Action<string> onSuccess, Action<string> onError )
	{
		float timer = 0;
		
		bool	failed = false;
		while( !www.isDone )
		{
			// The comparison is strictly greater than 7, and it runs before the increment, so the
			// first check always sees a timer of 0.
			if( timer > 7f )
			{	// Timeout Error
				failed = true;
				break;
			}
			timer += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		
		if( failed || www.error != null )
		{	// Error
			var strError = failed ? "istimeout" : www.error;
			Debug.Log("Error : " + strError + " : " + www.url);
			onError(strError);
		}
		else
		{	// Success
			onSuccess(www.text);
		}
		
		// Only a completed request is disposed here. After a timeout isDone is still false, so
		// this step is skipped.
		if( www.isDone ) {
			www.Dispose(); 
		}
		
		www = null;
	}

	#region : Main
	/// <summary>
	/// Sub_mode is always "music". Country_code is the GeoIPCountry enum name in lower case, so
	/// eCountry.US is sent as "us".
	/// </summary>
	public void ReqMain( Action<main.mainReturn> onRecv
						, Action<common.errorRetCode, bool> onError, bool _isOpenPopup = true )
	{
		TsUtil.Log("[ReqMain] " + GetStartTime());
		var req = new main.main();
		req.Call = req.GetType().Name;
		req.Sub_mode = "music";

		req.Data = new main.mainDataInfo();
		req.Data.U_seq = UserSeq;
		req.Data.U_id = UserID;
		req.Data.Uuid = TsUtil.GetUUID(JoinType);
		req.Data.Device_uuid = TsUtil.GetDeviceUUID();

		var geoCountry = Global.GeoIPCountry;
		req.Data.Country_code = geoCountry.ToString().ToLower();
		// 코인 / 별 정보 가지고 오므로 콜핑 발생 시 다른 스레드에서 로드 될 수 있으므로 같이 패킷 셋팅
		var func = new Action(()=> {
			req.Data.U_seq = UserSeq;
			req.Data.U_id = UserID;
			req.Data.Uuid = TsUtil.GetUUID(JoinType);
			req.Data.Device_uuid = TsUtil.GetDeviceUUID();
		});

		SendReq<main.main, main.mainReturn>(req,
				(r, a) =>
				{
					OnRecv(r, a);
					// Unlike the other Req methods here, both callbacks are null-checked. ReqMain
					// can therefore be called with null callbacks just to refresh MainReturn.
					if(onRecv != null) {
						onRecv(a);
					}
				}, ( r, e ) =>
				{
					var bCommon = OnErrorCommon(r, e);
					if( bCommon == false )
					{
						if( onError != null ) {
							onError(e, _isOpenPopup);
						}
					}
				}, _isOpenPopup, Global.Language, func );
	}
	public void OnRecv( main.main req, main.mainReturn data )
	{
		TsUtil.Log("[ReqMain-OnRecv] " + GetEndTime());
		// Replaces the whole previous MainReturn with the new reply; nothing is merged.
		MainReturn = data;
	}
	#endregion
	#region  AvatarList
	public void ReqAvatarList( Action<main.avatarListReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup = true )
	{
		TsUtil.Log("[ReqAvatarList] " + GetStartTime());

		var req = new main.avatarList();
		req.Call = req.GetType().Name;
		req.Data = new main.avatarListDataInfo();
		// Type is the only data sent. No identity fields are set for this request.
		req.Data.Type       = "all"; // normal = 일반, special = 특별, all = 전체
		
		SendReq<main.avatarList, main.avatarListReturn>( req,
			( r, d ) => {
				OnRecv( r, d );
				
				onRecv( d );
		} , (r, e) => {
			var bCommon = OnErrorCommon( r, e );
			if( bCommon == false )
			{
				onError( e, _isOpenPopup );
			}
		}, _isOpenPopup, Global.Language, null );
	}
	public void OnRecv( main.avatarList req, main.avatarListReturn data )
	{
		TsUtil.Log("[ReqAvatarList-OnRecv] " + GetEndTime());

		// The reply is stored first, so AvatarListReturn is updated even when AvatarListTable is
		// not registered and the table load is skipped.
		AvatarListReturn	= data;
        // 서버 Data Table 정보 Setting
        var clsAvatarListTable = Table.GetTable<AvatarListTable>();
		if( clsAvatarListTable != null) {
			clsAvatarListTable.LoadServerData(AvatarListReturn);
		}
	}
	#endregion
	#region  LocalPush List
	public void ReqLocalPushList( Action<main.getLocalPushReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup = true )
	{
		TsUtil.Log("[ReqLocalPushList] " + GetStartTime());
		
		var req = new main.getLocalPush();
		req.Call = req.GetType().Name;
		// The data object is sent empty, with no identity fields.
		req.Data = new main.getLocalPushDataInfo();
		
		SendReq<main.getLocalPush, main.getLocalPushReturn>( req,
			( r, d ) => {
				OnRecv_LocalPushList( r, d );
				onRecv( d );
		} , (r, e) => {
			var bCommon = OnErrorCommon( r, e );
			if( bCommon == false )
			{
				onError( e, _isOpenPopup );
			}
		}, _isOpenPopup, Global.Language, null );
	}
	public void OnRecv_LocalPushList( main.getLocalPush req, main.getLocalPushReturn data )
	{
		TsUtil.Log("[ReqAvatarList-OnRecv] " + GetEndTime());
		
		// Same pattern as the avatar list: the reply is stored, then loaded into LocalPushTable
		// only if that table exists.
		LocalPushListReturn	= data;
        // 서버 Data Table 정보 Setting
        var clsLocalPushListTable = Table.GetTable<LocalPushTable>();
		if( clsLocalPushListTable != null) {
			clsLocalPushListTable.LoadServerData(LocalPushListReturn);
		}
	}
	#endregion
	#region  Title List
	public void ReqMainTitleList( Action<main.titleListReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup = true )
	{
		TsUtil.Log("[ReqTitleList] " + GetStartTime());

		var req = new main.titleList();
		req.Call = req.GetType().Name;
		req.Data = new main.titleListDataInfo();
		req.Data.Type       = "all"; // normal = 일반, special = 특별, all = 전체
		
		SendReq<main.titleList, main.titleListReturn>( req,
			( r, d ) => {
				OnRecv( r, d );
				
				onRecv( d );
		} , (r, e) => {
			var bCommon = OnErrorCommon( r, e );
			if( bCommon == false )
			{
				onError( e, _isOpenPopup );
			}
		}, _isOpenPopup, Global.Language, null );
	}
	public void OnRecv( main.titleList req, main.titleListReturn data )
	{
		TsUtil.Log("[ReqTitleList-OnRecv] " + GetEndTime());

		// The reply is stored, then loaded into TitleListTable when that table exists; otherwise
		// only the property changes.
		TitleListReturn	= data;
        // 서버 Data Table 정보 Setting
        var clsTitleListTable = Table.GetTable<TitleListTable>();
		if( clsTitleListTable != null) {
			clsTitleListTable.LoadServerData(TitleListReturn);
		}
	}
	#endregion
	#region  GetCollection
	public void ReqGetCollection( Action<main.getCollectionReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup = true )
	{
		TsUtil.Log("[ReqGetCollection] " + GetStartTime());
		
		var req = new main.getCollection();
		req.Call = req.GetType().Name;
		// The data object is sent empty.
		req.Data = new main.getCollectionDataInfo();
		
		SendReq<main.getCollection, main.getCollectionReturn>( req,
			( r, d ) => {
				OnRecv( r, d );
				
				onRecv( d );
		} , (r, e) => {
			var bCommon = OnErrorCommon( r, e );
			if( bCommon == false )
			{
				onError( e, _isOpenPopup );
			}
		}, _isOpenPopup, Global.Language, null );
	}
	public void OnRecv( main.getCollection req, main.getCollectionReturn data )
	{
		TsUtil.Log("[ReqTitleList-OnRecv] " + GetEndTime());
		
		// The reply is only stored in GetCollectionDataReturn; no table is loaded from it.
		GetCollectionDataReturn	= data;
	}
	#endregion
	#region  Transfer
	public void ReqGetTransferId( Action<user.getTransferIdReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup )
	{
		TsUtil.Log("[ReqGetTransferId] " + GetStartTime());

		// _isOpenPopup has no default here, unlike ReqMain, so callers choose the popup behaviour
		// explicitly.
		var req = new user.getTransferId();
		req.Call = req.GetType().Name;
		req.Data = new user.getTransferIdDataInfo();
		req.Data.U_seq = UserSeq;
		req.Data.U_id = UserID;
		req.Data.Uuid = TsUtil.GetUUID(JoinType);
		req.Data.Device_uuid = TsUtil.GetDeviceUUID();
		// 코인 / 별 정보 가지고 오므로 콜핑 발생 시 다른 스레드에서 로드 될 수 있으므로 같이 패킷 셋팅
		var func = new Action(()=> {
			req.Data.U_seq = UserSeq;
			req.Data.U_id = UserID;
			req.Data.Uuid = TsUtil.GetUUID(JoinType);
			req.Data.Device_uuid = TsUtil.GetDeviceUUID();
		});

		SendReq<user.getTransferId, user.getTransferIdReturn>(req,
				(r, a) =>
				{
					// The success handler stores the reply in GetTransferIdReturn before the
					// caller's onRecv reads it.
					OnRecv_GetTransferId(r, a);
					onRecv(a);
				}, ( r, e ) =>
				{
					var bCommon = OnErrorCommon(r, e);
					if( bCommon == false )
					{
						onError(e, _isOpenPopup);
					}
				}, _isOpenPopup, Global.Language, func);
	}
	public void OnRecv_GetTransferId( user.getTransferId req, user.getTransferIdReturn data )
	{
		TsUtil.Log("[ReqGetTransferId-OnRecv] " + GetEndTime());
		GetTransferIdReturn	= data;
	}
	public void ReqTransferUser( string _strEmail, Action<user.transferUserReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup )
	{
		TsUtil.Log("[ReqTransferUser] " + GetStartTime());

		var req = new user.transferUser();
		req.Call = req.GetType().Name;
		req.Data = new user.transferUserDataInfo();
		req.Data.U_seq = UserSeq;
		req.Data.U_id = UserID;
		req.Data.Uuid = TsUtil.GetUUID(JoinType);
		req.Data.Device_uuid = TsUtil.GetDeviceUUID();
			// Email is set once. The refresh action below rewrites only the identity fields, so
			// the email given by the caller stays in the request.
			req.Data.Email = _strEmail;
		// 코인 / 별 정보 가지고 오므로 콜핑 발생 시 다른 스레드에서 로드 될 수 있으므로 같이 패킷 셋팅
		var func = new Action(()=> {
			req.Data.U_seq = UserSeq;
			req.Data.U_id = UserID;
			req.Data.Uuid = TsUtil.GetUUID(JoinType);
			req.Data.Device_uuid = TsUtil.GetDeviceUUID();
		});

		SendReq<user.transferUser, user.transferUserReturn>(req,
				(r, a) =>
				{
					OnRecv_TransferUser(r, a);
					onRecv(a);
				},
				(r, e) =>
				{
					var bCommon = OnErrorCommon(r, e);
					if( bCommon == false )
					{
						onError(e, _isOpenPopup);
					}
				}, _isOpenPopup, Global.Language, func);
	}
	public void OnRecv_TransferUser( user.transferUser req, user.transferUserReturn data )
	{
		TsUtil.Log("[ReqTransferUser-OnRecv] " + GetEndTime());
		// Stores the reply in TransferUserReturn; nothing else is updated.
		TransferUserReturn	= data;
	}
	#endregion


	#region : MoreGames
	public void ReqMoreGames(	Action< main.moreGamesReturn > onRecv
							,	Action< common.errorRetCode, bool > onError, bool _bUseOpenPopup	)
	{
		TsUtil.Log("[ReqMoreGames] " + GetStartTime() );

		var clsReq = new main.moreGames();
		clsReq.Call = clsReq.GetType().Name;
		clsReq.Data = new main.moreGamesDataInfo();
		// Uuid starts as an empty string and is filled only when JoinType is not None, so it can
		// be sent before any login type is known.
		clsReq.Data.Uuid = string.Empty;
		if (JoinType != eJoinType.None) {
			clsReq.Data.Uuid = TsUtil.GetUUID(JoinType);
		}
		Debug.LogFormat("[ReqMoreGames-UUID] {0}", clsReq.Data.Uuid);
		var eRegCountryType = Global.RegCountry;
		// The locale source depends on platform. RegCountry is used by default, and
		// StoreCountry_iOS replaces it on iPhone.
		if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
			eRegCountryType = Global.StoreCountry_iOS;
		}
		Debug.LogFormat("[ReqMoreGames-eCountryType] {0}", eRegCountryType);
		// A NONE country falls back to GO. For example, an iPhone whose StoreCountry_iOS is NONE
		// sends Locale "GO". Unlike the music requests, the enum name is not lower-cased here.
		if (eRegCountryType == eCountry.NONE) {
			eRegCountryType = eCountry.GO;
		}
		clsReq.Data.Locale = eRegCountryType.ToString();
		clsReq.Data.Adset_type = "MC";

		SendReq<main.moreGames, main.moreGamesReturn>( clsReq
				, ( r, a ) => {
						// 성공
						OnRecvMoreGames(r, a);
						onRecv(a);
					}, ( r, e ) => {
						// 실패
						var bCommon = OnErrorMoreGames(r, e);
						if (bCommon == false) {
							onError(e, _bUseOpenPopup);
						}
		}, _bUseOpenPopup, Global.Language, null );
	}
	private void OnRecvMoreGames( main.moreGames req, main.moreGamesReturn data )
	{
		TsUtil.Log("[ReqMoreGames-OnRecv] " + GetEndTime());
		MoreGamesReturn	= data;
	}
	/// <summary>
	/// Always returns false after logging, so common error handling is never applied to this
	/// request.
	/// </summary>
	private bool OnErrorMoreGames( main.moreGames req, common.errorRetCode onError )
	{
		TsUtil.Log("[ReqMoreGames-OnError] " + GetEndTime());
		return false;
	}
	public void ReqMoreGamesLog( int _iAppID , Action<user.MoreGamesLogReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _bConnectSequence, bool _bUseOpenPopup = true )
	{
		TsUtil.Log("[ReqMoreGamesLog] " + GetStartTime());

		var req = new user.MoreGamesLog();
		req.Call = req.GetType().Name;
		req.Data = new user.MoreGamesLogDataInfo();
		req.Data.U_seq		= UserSeq;
		req.Data.U_id		= UserID;
		req.Data.Uuid		= TsUtil.GetUUID(JoinType);
		req.Data.Device_uuid = TsUtil.GetDeviceUUID();
		// App_id is the only request-specific field. The refresh action below leaves it unchanged
		// and rewrites only the identity fields.
		req.Data.App_id		= _iAppID;
		
		// 코인 / 별 정보 가지고 오므로 콜핑 발생 시 다른 스레드에서 로드 될 수 있으므로 같이 패킷 셋팅
		var func = new Action(()=> {
			req.Data.U_seq = UserSeq;
			req.Data.U_id = UserID;
			req.Data.Uuid = TsUtil.GetUUID(JoinType);
			req.Data.Device_uuid = TsUtil.GetDeviceUUID();
		});

		// When _bConnectSequence is true, the request goes through SendReqAfterConnectSequence.
		// That path gets no refresh action and no popup flag argument, but _bUseOpenPopup is still
		// passed on to onError.
		if( !_bConnectSequence )
		{
			SendReq<user.MoreGamesLog, user.MoreGamesLogReturn>(req,
					(r, a) =>
					{
						OnRecvMoreGamesLog(r, a);
						onRecv(a);
					}, (r, e) =>
					{
						var bCommon = OnErrorMoreGamesLog(r, e);
						if( bCommon == false )
						{
							onError(e, _bUseOpenPopup);
						}
					}, _bUseOpenPopup, Global.Language, func);
		}
		else
		{
			SendReqAfterConnectSequence<user.MoreGamesLog, user.MoreGamesLogReturn>(req,
					(r, a) =>
					{
						OnRecvMoreGamesLog(r, a);
						onRecv(a);
					}, (r, e) =>
					{
						var bCommon = OnErrorMoreGamesLog(r, e);
						if( bCommon == false )
						{
							onError(e, _bUseOpenPopup);
						}
			}, Global.Language, false);
		}
	}
	private void OnRecvMoreGamesLog( user.MoreGamesLog req, user.MoreGamesLogReturn data )
	{
		TsUtil.Log("[ReqMoreGamesLog-OnRecv] " + GetEndTime());
	}
	/// <summary>
	/// Always returns false, so every failure reaches the caller's onError on both send paths.
	/// </summary>
	private bool OnErrorMoreGamesLog( user.MoreGamesLog req, common.errorRetCode onError )
	{
		TsUtil.Log("[ReqMoreGamesLog-OnError] " + GetEndTime());
		return false;
	}
	#endregion

	#region  GetServerList
	public void ReqGetServerList( Action<multi.getServerListReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup )
	{
		TsUtil.Log("[ReqGetServerList] " + GetStartTime());

		var req = new multi.getServerList();
		req.Call = req.GetType().Name;
		req.Data = new multi.getServerListDataInfo();
		// Type is the name of the Global.ServerType enum value, sent as is without changing its
		// case.
		req.Data.Type		= Global.ServerType.ToString();
		req.Data.U_seq		= UserSeq;
		req.Data.U_id		= UserID;
		req.Data.Uuid		= TsUtil.GetUUID(JoinType);
		req.Data.Device_uuid = TsUtil.GetDeviceUUID();
		// 코인 / 별 정보 가지고 오므로 콜핑 발생 시 다른 스레드에서 로드 될 수 있으므로 같이 패킷 셋팅
		var func = new Action(()=> {
			req.Data.U_seq = UserSeq;
			req.Data.U_id = UserID;
			req.Data.Uuid = TsUtil.GetUUID(JoinType);
			req.Data.Device_uuid = TsUtil.GetDeviceUUID();
		});

		SendReq<multi.getServerList, multi.getServerListReturn>(req,
				(r, a) =>
				{
					OnRecv(r, a);
					onRecv(a);
				}, ( r, e ) =>
				{
					var bCommon = OnErrorCommon(r, e);
					if( bCommon == false )
					{
						onError(e, _isOpenPopup);
					}
				}, _isOpenPopup, Global.Language, func);
	}
	public void OnRecv( multi.getServerList req, multi.getServerListReturn data )
	{
		TsUtil.Log("[ReqGetServerList-OnRecv] " + GetEndTime());
		GetServerListReturn	= data;

		// The reply is stored before the table lookup. If UserInfoTable is missing, only a log
		// line is written, and U_mp is not applied anywhere.
		var clsUserInfoTable = Table.GetTable<UserInfoTable>();
		if( clsUserInfoTable != null )
		{
			// U_mp is cast to int before being passed to SetUserMP.
			clsUserInfoTable.SetUserMP((int)GetServerListReturn.Data.User_data.U_mp);
		}
		else
		{
			Debug.Log("cUserInfoTable is null");
		}
	}
	#endregion
	#region  GetCache
	public void ReqGetCache( eMusicCacheType _eMusicCacheType, Action<music.getCacheReturn> onRecv
							, Action<common.errorRetCode, bool> onError, bool _isOpenPopup = true
							, bool _bConnectSequence = false )
	{
		TsUtil.Log("[ReqGetCache] " + GetStartTime());

		var req = new music.getCache();
		req.Call = req.GetType().Name;
		req.Data = new music.getCacheDataInfo();
		// The cache type is sent as the enum's numeric value cast to short, not as its name.
		req.Data.Type		= (short)_eMusicCacheType;

		// Sends immediately by default. With _bConnectSequence set, it goes through
		// SendReqAfterConnectSequence with no popup flag argument, though both paths use the same
		// handlers.
		if(_bConnectSequence == false)
		{
			SendReq<music.getCache, music.getCacheReturn>(req,
				(r, a) =>
				{
					OnRecv(r, a);
					onRecv(a);
				}, (r, e) =>
				{
					var bCommon = OnErrorCommon(r, e);
					if( bCommon == false )
					{
						onError(e, _isOpenPopup);
					}
				}, _isOpenPopup, Global.Language, null);
		}
		else
		{
			SendReqAfterConnectSequence<music.getCache, music.getCacheReturn>(req,
				(r, a) =>
				{
					OnRecv(r, a);
					onRecv(a);
				}, (r, e) =>
				{
					var bCommon = OnErrorCommon(r, e);
					if( bCommon == false )
					{
						onError(e, _isOpenPopup);
					}
				}, Global.Language, false);
		}
	}
	public void OnRecv(music.getCache req, music.getCacheReturn data)
	{
		TsUtil.Log("[ReqGetCache-OnRecv] " + GetEndTime());
		// Stores the reply in GetCacheReturn, and the caller's onRecv runs after it.
		GetCacheReturn	= data;
	}
	#endregion
	#region  GetAlbumList
	public void ReqGetAlbumList( Action<music.getAlbumListReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup )
	{
		TsUtil.Log("[ReqGetAlbumList] " + GetStartTime());
		
		var req = new music.getAlbumList();
		req.Call = req.GetType().Name;
		req.Data = new music.getAlbumListDataInfo();
		
		// The data object is sent empty. The reply is not stored on this class, so the caller's
		// onRecv is its only consumer.
		SendReq<music.getAlbumList, music.getAlbumListReturn>(req,
			(r, a) =>
			{
				OnRecv(r, a);
				onRecv(a);
			}, (r, e) =>
			{
				var bCommon = OnErrorCommon(r, e);
				if( bCommon == false )
				{
					onError(e, _isOpenPopup);
				}
			}, _isOpenPopup, Global.Language, null);
	}
	public void OnRecv(music.getAlbumList req, music.getAlbumListReturn data)
	{
		TsUtil.Log("[ReqGetAlbumList-OnRecv] " + GetEndTime());
	}
	#endregion
	#region  GetAlbumInfoList
	public void ReqGetAlbumInfoList( Action<music.getAlbumInfoListReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup )
	{
		TsUtil.Log("[ReqGetAlbumInfoList] " + GetStartTime());
		
		var req = new music.getAlbumInfoList();
		req.Call = req.GetType().Name;
		req.Data = new music.getAlbumListDataInfo();
		
		// Sent with a getAlbumListDataInfo data object and no fields set. As with the album list,
		// the reply is only passed to the caller.
		SendReq<music.getAlbumInfoList, music.getAlbumInfoListReturn>(req,
			(r, a) =>
			{
				OnRecv(r, a);
				onRecv(a);
			}, (r, e) =>
			{
				var bCommon = OnErrorCommon(r, e);
				if( bCommon == false )
				{
					onError(e, _isOpenPopup);
				}
			}, _isOpenPopup, Global.Language, null);
	}
	public void OnRecv(music.getAlbumInfoList req, music.getAlbumInfoListReturn data)
	{
		TsUtil.Log("[ReqGetAlbumInfoList-OnRecv] " + GetEndTime());
	}
	#endregion
	#region  GetMusicList
	public void ReqGetMusicList( eCountry _CommunicationCountry, Action<music.getMusicListReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup )
	{
		TsUtil.Log("[ReqGetMusicList] " + GetStartTime());
		
		var req = new music.getMusicList();
		req.Call = req.GetType().Name;
		req.Data = new music.getMusicListDataInfo();
		// A NONE country becomes US, and the name is lower-cased, so the request sends "us".
		if ( _CommunicationCountry == eCountry.NONE )
		{
			_CommunicationCountry = eCountry.US;
		}
		req.Data.Country_code = _CommunicationCountry.ToString().ToLower();

		// The reply is not kept on this class; OnRecv only logs and the caller's onRecv receives
		// it.
		SendReq<music.getMusicList, music.getMusicListReturn>(req,
			(r, a) =>
			{
				OnRecv(r, a);
				onRecv(a);
			}, (r, e) =>
			{
				var bCommon = OnErrorCommon(r, e);
				if( bCommon == false )
				{
					onError(e, _isOpenPopup);
				}
			}, _isOpenPopup, Global.Language, null);
	}
	public void OnRecv(music.getMusicList req, music.getMusicListReturn data)
	{
		TsUtil.Log("[ReqGetMusicList-OnRecv] " + GetEndTime());
	}
	#endregion	
	#region  GetMusicInfoList
	public void ReqGetMusicInfoList( eCountry _eCountry, Action<music.getMusicInfoListReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup )
	{
		TsUtil.Log("[ReqGetMusicInfoList] " + GetStartTime());
		
		var req = new music.getMusicInfoList();
		req.Call = req.GetType().Name;
		req.Data = new music.getMusicInfoListDataInfo();
		// The same NONE-to-US fallback as ReqGetMusicList, sent in lower case as Country_code.
		if ( _eCountry == eCountry.NONE )
		{
			_eCountry = eCountry.US;
		}
		req.Data.Country_code = _eCountry.ToString().ToLower();
		
		// The reply is not stored here either. Only the caller's onRecv sees the music info list.
		SendReq<music.getMusicInfoList, music.getMusicInfoListReturn>(req,
			(r, a) =>
			{
				OnRecv(r, a);
				onRecv(a);
			}, (r, e) =>
			{
				var bCommon = OnErrorCommon(r, e);
				if( bCommon == false )
				{
					onError(e, _isOpenPopup);
				}
			}, _isOpenPopup, Global.Language, null);
	}
	public void OnRecv(music.getMusicInfoList req, music.getMusicInfoListReturn data)
	{
		TsUtil.Log("[ReqGetMusicInfoList-OnRecv] " + GetEndTime());
	}
	#endregion
}
