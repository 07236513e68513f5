/*
 * Builds and sends the server requests for tour play and for user sign-in, join, purchase, score
 * and bookmark calls, plus the two SDK sign-in flows. Each Req method fills a request object with
 * the current user identity and its own fields, then hands it to SendReq, or to
 * SendReqAfterConnectSequence when called during the connect step. On success the matching OnRecv
 * overload runs first to store results in shared fields or tables, and only then the caller's
 * onRecv. On failure OnErrorCommon, or OnErrorCheckUserRegister, decides whether the caller's
 * onError runs. The SDK sign-ins hold one pending callback pair in fields and clear it after the
 * first answer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class TsApiServerSGT : TsMonoSingleton<TsApiServerSGT>
{
	#region Tour

	/// <summary>
	/// Requests the tour main data. _isOpenPopup goes both to SendReq and, unchanged, to the
	/// caller's onError.
	/// </summary>
	public void ReqTourMain(Action<tour.tourMainReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup = true)
	{
		TsUtil.Log("[ReqTourMain] " + GetStartTime());

		var requestData = new tour.tourMain();
		// Call is the request's class name, so here it is "tourMain"; every request in this class
		// fills Call the same way.
		requestData.Call = requestData.GetType().Name;
		requestData.Data = new tour.tourMainDataInfo();
		requestData.Data.U_seq = UserSeq;
		requestData.Data.U_id = UserID;
		requestData.Data.Uuid = TsUtil.GetUUID(JoinType);
		requestData.Data.Device_uuid = TsUtil.GetDeviceUUID();


		// The delegate captures requestData, so whenever SendReq invokes it, the same request
		// object is overwritten with the current UserSeq, UserID and UUIDs instead of the values
		// read when it was built.
		System.Action superSend = delegate() {
			// 아이디, 시리얼 넘버 보정.
			requestData.Data.U_seq = UserSeq;
			requestData.Data.U_id = UserID;
			requestData.Data.Uuid = TsUtil.GetUUID(JoinType);
			requestData.Data.Device_uuid = TsUtil.GetDeviceUUID();
		};

		SendReq<tour.tourMain, tour.tourMainReturn>(requestData,

			(r, a) =>
			{
				// The overload is chosen by the request type of r, so this calls the tourMain
				// OnRecv, which stores the answer before the caller sees it.
				OnRecv(r, a);
				onRecv(a);
			},

			(r, e) =>
			{
				// The caller's onError runs only when OnErrorCommon returns false.
				if (! OnErrorCommon(r, e))
					onError(e, _isOpenPopup);
			},
			_isOpenPopup,
			SGT.Global.Language,
			superSend
		);
	}

	public void OnRecv(tour.tourMain req, tour.tourMainReturn data)
	{
		TsUtil.Log("[ReqTourMain-OnRecv] " + GetEndTime());

		// The last successful answer stays in TourMainReturn until the next successful ReqTourMain
		// replaces it.
		TourMainReturn = data;
	}


	/// <summary>
	/// Unlike ReqTourMain, this passes no refresh delegate, so the identity fields keep the values
	/// read when the request was built.
	/// </summary>
	public void ReqTourPlayCheck(int tourIndex, int trackIndex, int musicIndex, Action<tour.playCheckReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup)
	{
		TsUtil.Log("[ReqTourPlayCheck] " + GetStartTime());

		var requestData = new tour.playCheck();
		requestData.Call = requestData.GetType().Name;
		requestData.Data = new tour.playCheckDataInfo();
		requestData.Data.U_seq = UserSeq;
		requestData.Data.U_id = UserID;
		requestData.Data.Uuid = TsUtil.GetUUID(JoinType);
		requestData.Data.Device_uuid = TsUtil.GetDeviceUUID();
		requestData.Data.Tour_idx = tourIndex;
		requestData.Data.Track_idx = trackIndex;
		requestData.Data.Music_idx = musicIndex;


		SendReq<tour.playCheck, tour.playCheckReturn>(requestData,

			(r, a) =>
			{
				OnRecv(r, a);
				onRecv(a);
			},

			(r, e) =>
			{
				if (! OnErrorCommon(r, e))
					onError(e, _isOpenPopup);
			},
			_isOpenPopup,
			SGT.Global.Language
		);
	}

	/// <summary>
	/// Only logs; the caller's onRecv receives the answer unchanged.
	/// </summary>
	public void OnRecv(tour.playCheck req, tour.playCheckReturn data)
	{
		TsUtil.Log("[ReqTourPlayCheck-OnRecv] " + GetEndTime());
	}


	public void ReqTourPlayMusic(int musicIndex, eDifficulty difficult, Action<tour.playMusicReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup)
	{
		TsUtil.Log("[ReqTourPlayMusic] " + GetStartTime());

		var requestData = new tour.playMusic();
		requestData.Call = requestData.GetType().Name;
		requestData.Data = new tour.playMusicDataInfo();
		requestData.Data.U_seq = UserSeq;
		requestData.Data.U_id = UserID;
		requestData.Data.Uuid = TsUtil.GetUUID(JoinType);
		requestData.Data.Device_uuid = TsUtil.GetDeviceUUID();
		// The enum is sent as its integer value.
		requestData.Data.Difficulty = (int)difficult;
		requestData.Data.Music_idx = musicIndex;

		SendReq<tour.playMusic, tour.playMusicReturn>(requestData,

			(r, a) =>
			{
				OnRecv(r, a);
				onRecv(a);
			},

			(r, e) =>
			{
				if (! OnErrorCommon(r, e))
					onError(e, _isOpenPopup);
			},
			_isOpenPopup,
			SGT.Global.Language
		);
	}

	public void OnRecv(tour.playMusic req, tour.playMusicReturn data)
	{
		TsUtil.Log("[ReqTourPlayMusic-OnRecv] " + GetEndTime());


		// When the answer carries data, the user's GP in UserInfoTable is overwritten with the
		// server value; without data, or without that table, nothing changes.
		if (data.Data != null)
		{
			var cUserInfoTable = SGT.Table.GetTable<UserInfoTable>();
			if (cUserInfoTable != null)
				cUserInfoTable.SetUserGP(data.Data.Gp);
		}
	}




	/// <summary>
	/// over_flag is sent as a short, so only its numeric value reaches the server.
	/// </summary>
	public void ReqTourEndMusic(int score, short medal, TsApiServerSGT.eTour_GameClear over_flag, Action<tour.endPlayMusicReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup = true)
	{
		TsUtil.Log("[ReqTourEndMusic] " + GetStartTime());

		var requestData = new tour.endPlayMusic();
		requestData.Call = requestData.GetType().Name;
		requestData.Data = new tour.endPlayMusicDataInfo();
		requestData.Data.U_seq = UserSeq;
		requestData.Data.U_id = UserID;
		requestData.Data.Uuid = TsUtil.GetUUID(JoinType);
		requestData.Data.Device_uuid = TsUtil.GetDeviceUUID();
		requestData.Data.Score = score;
		requestData.Data.Medal = medal;
		requestData.Data.Over_flg = (short)over_flag;

		SendReq<tour.endPlayMusic, tour.endPlayMusicReturn>(requestData,

			(r, a) =>
			{
				OnRecv(r, a);
				onRecv(a);
			},

			(r, e) =>
			{
				if (! OnErrorCommon(r, e))
					onError(e, _isOpenPopup);
			},
			_isOpenPopup,
			SGT.Global.Language
		);
	}

	/// <summary>
	/// Only logs; the result reaches the caller through onRecv alone.
	/// </summary>
	public void OnRecv(tour.endPlayMusic req, tour.endPlayMusicReturn data)
	{
		TsUtil.Log("[ReqTourEndMusic-OnRecv] " + GetEndTime());


	}






	/// <summary>
	/// startLimit and endLimit are passed through as given, with no range check here.
	/// </summary>
	public void ReqTourRank(eTour_RankType rankType, int tourIdx, int dailyIdx, int startLimit, int endLimit, Action<tour.getTourRankReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup = true)
	{
		TsUtil.Log("[ReqTourRank] " + GetStartTime());

		var requestData = new tour.getTourRank();
		requestData.Call = requestData.GetType().Name;
		requestData.Data = new tour.getTourRankDataInfo();
		requestData.Data.U_seq = UserSeq;
		requestData.Data.U_id = UserID;
		requestData.Data.Uuid = TsUtil.GetUUID(JoinType);
		requestData.Data.Device_uuid = TsUtil.GetDeviceUUID();
		// For TOUR ranking the track index is forced to 0 and dailyIdx is ignored; for any other
		// rank type dailyIdx is sent.
		requestData.Data.Track_idx = rankType == eTour_RankType.TOUR ? 0 : dailyIdx;
		// Mode is the enum name in lower case, so eTour_RankType.TOUR is sent as "tour".
		requestData.Data.Mode = rankType.ToString().ToLower();
		requestData.Data.Start_limit = startLimit;
		requestData.Data.End_limit = endLimit;
		requestData.Data.Tour_idx = tourIdx;

		SendReq<tour.getTourRank, tour.getTourRankReturn>(requestData,

			(r, a) =>
			{
				OnRecv(r, a);
				onRecv(a);
			},

			(r, e) =>
			{
				if (! OnErrorCommon(r, e))
					onError(e, _isOpenPopup);
			},
			_isOpenPopup,
			SGT.Global.Language
		);
	}

	public void OnRecv(tour.getTourRank req, tour.getTourRankReturn data)
	{
		TsUtil.Log("[ReqTourRank-OnRecv] " + GetEndTime());
	}

	/// <summary>
	/// Carries only the identity fields; the list itself comes back in the answer passed to onRecv.
	/// </summary>
	public void ReqTourList(Action<tour.getTourListReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _isOpenPopup = true)
	{
		TsUtil.Log("[ReqTourList] " + GetStartTime());

		var requestData = new tour.getTourList();
		requestData.Call = requestData.GetType().Name;
		requestData.Data = new tour.getTourListDataInfo();
		requestData.Data.U_seq = UserSeq;
		requestData.Data.U_id = UserID;
		requestData.Data.Uuid = TsUtil.GetUUID(JoinType);
		requestData.Data.Device_uuid = TsUtil.GetDeviceUUID();

		SendReq<tour.getTourList, tour.getTourListReturn>(requestData,

			(r, a) =>
			{
				OnRecv(r, a);
				onRecv(a);
			},

			(r, e) =>
			{
				if (! OnErrorCommon(r, e))
					onError(e, _isOpenPopup);
			},
			_isOpenPopup,
			SGT.Global.Language
			);
	}

	public void OnRecv(tour.getTourList req, tour.getTourListReturn data)
	{
		TsUtil.Log("[ReqTourList-OnRecv] " + GetEndTime());
	}


	#endregion








	/// <summary>
	/// Pangplus 로그인.
	/// </summary>
	/// <param name="_bUseOpenPopup">실패 팝업 사용 유무</param>
	public void ReqPPLogin(Action _onRecv, Action _onError, bool _bUseOpenPopup = true)
	{
		// Only one sign-in can be pending: a second call before the first answers overwrites the
		// stored callbacks, and the first caller is never called back.
		TsUtil.Log("[ReqPPLogin] " + GetStartTime());

		m_OnRecvPPLogin = _onRecv;
		m_OnErrorPPLogin = _onError;
		m_bUseOpenPopup_PPLogin = _bUseOpenPopup;

		// The SDK answers through OnRecvPPLogin or OnErrorPPLogin, which forward to the callbacks
		// stored above.
		TsMonoSingleton<TsPPMembershipManager>.Instance.Login(OnRecvPPLogin, OnErrorPPLogin);
	}

	void OnRecvPPLogin()
	{
		TsUtil.Log("[ReqPPLogin-OnRecv] " + GetEndTime());

		// Both callbacks are cleared after the first answer, so a later success or error for the
		// same sign-in finds null and does nothing.
		if (m_OnRecvPPLogin != null)
		{
			m_OnRecvPPLogin();
			m_OnRecvPPLogin = null;
			m_OnErrorPPLogin = null;
		}
	}
	void OnErrorPPLogin()
	{
		TsUtil.Log("[ReqPPLogin-OnError] " + GetEndTime());

		// A null error callback means nothing is called and the stored pair is left as it was.
		if (m_OnErrorPPLogin != null)
		{
			m_OnErrorPPLogin();
			m_OnRecvPPLogin = null;
			m_OnErrorPPLogin = null;
		}
		
	}

	/// <summary>
	/// ZenvaLor 로그인.
	/// </summary>
	/// <param name="_bUseOpenPopup">실패 팝업 사용 유무</param>
	public void ReqNELogin(Action _onRecv, Action _onError, bool _bUseOpenPopup = true)
	{
		// Follows the same one-pending-pair rule as ReqPPLogin, with its own fields.
		TsUtil.Log("[ReqNELogin] " + GetStartTime());

		m_OnRecvNELogin = _onRecv;
		m_OnErrorNELogin = _onError;
		m_bUseOpenPopup_NELogin = _bUseOpenPopup;

		// The success handler keeps the answer and reads from it the account this one conflicts
		// with; the error handler ignores the message and data, so only the failure reaches the caller.
		TsMonoSingleton<ZenvaLorSDK.ZenvaLorController>.Instance.Login(new ZenvaLorSDK.ZenvaLorController.NEEventHandler(
			(msg, cData) =>
			{
				// The sign-in answer names the account this one conflicts with, if any; the account
				// choice reads it as the conflicted ID.
				NELoginResult = msg;
				// The same conflicted ID is written to both NEIDConflicted and
				// PmangPlusIDConflicted.
				NEIDConflicted = PmangPlusIDConflicted = ZenvaLorSDK.Util.SafeParseString((Hashtable)((Hashtable)Procurios.Public.JSON.JsonDecode(msg))["userinfo"], "conflictid");
				OnRecvNELogin();
			},
			(msg, cData) =>
			{
				OnErrorNELogin();
			},
			string.Empty
		));
	}
	/// <summary>
	/// Runs only from the SDK success handler, after NELoginResult and the conflicted IDs have been
	/// stored.
	/// </summary>
	private void OnRecvNELogin()
	{
		TsUtil.Log("[ReqNELogin-OnRecv] " + GetEndTime());

		// JoinType is set before the caller's callback runs, so code in that callback already sees
		// ZenvaLor as the join type.
		SGT.API.JoinType = eJoinType.ZenvaLor;

		if (m_OnRecvNELogin != null)
		{
			m_OnRecvNELogin();
			m_OnRecvNELogin = null;
			m_OnErrorNELogin = null;
		}
	}
	/// <summary>
	/// Clears both stored callbacks, so a later success for the same sign-in does not reach the
	/// caller.
	/// </summary>
	void OnErrorNELogin()
	{
		TsUtil.Log("[ReqNELogin-OnError] " + GetEndTime());
		
		if (m_OnErrorNELogin != null)
		{
			m_OnErrorNELogin();
			m_OnRecvNELogin = null;
			m_OnErrorNELogin = null;
		}
		
	}






	/// <summary>
	/// Asks the server whether an account exists for this device. _bConnectSequence picks the send
	/// path; the default, true, uses the connect-step path.
	/// </summary>
	public void ReqCheckUserRegister(Action<user.userLoginReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _bConnectSequence = true,bool _bUseOpenPopup = true)
	{
		TsUtil.Log("[ReqCheckUserRegister] " + GetStartTime());

		// The switch only chooses which identifier is logged; the request is the same for every
		// join type.
		switch (SGT.API.JoinType)
		{
		case eJoinType.PmangPlus:
			Debug.LogFormat("[JoinType] {0}, [PmangPlusID] {1}", SGT.API.JoinType, PmangPlusID);
			break;
			
		case eJoinType.ZenvaLor:
			Debug.LogFormat("[JoinType] {0}, [ZenvaLorChannelUserID] {1}", SGT.API.JoinType, ZenvaLorSDK.NEOnlineUserAddON.GetCommonUserId(User));
			break;
		default:
			Debug.LogFormat("[JoinType] {0}, [UUID] {1}", SGT.API.JoinType, SystemInfo.deviceUniqueIdentifier);
			break;
		}

		// Both flags are reset before sending, so until an answer arrives they read "not checked"
		// and "not registered".
		CheckRegisteredUser = false;
		RegisteredUser = false;

		var requestData = new user.userLogin();
		requestData.Call = requestData.GetType().Name;
		requestData.Data = new user.userLoginDataInfo();
		// The request carries no account identity, only the UUID for the current JoinType and the
		// device UUID.
		requestData.Data.U_seq = 0;
		requestData.Data.U_id = string.Empty;
		requestData.Data.Uuid = TsUtil.GetUUID(JoinType);
		requestData.Data.Device_uuid = TsUtil.GetDeviceUUID();
		


		// 연결 과정 중에 요청이 발생할 경우(Exp. 자동로그인)
		if (_bConnectSequence == false)
		{
			// On this path success sets both flags to true, while an error sets only
			// CheckRegisteredUser, leaving RegisteredUser false.
			SendReq<user.userLogin, user.userLoginReturn>(requestData,

				(r, a) => {
					// The flags are set before OnRecv, so code run from OnRecv or onRecv already
					// sees the user as registered.
					CheckRegisteredUser = true;
					RegisteredUser = true;
					// This is the userLogin OnRecv, so on this path the answer is loaded into the
					// user tables just as in a full login.
					OnRecv(r, a);
					onRecv(a);
				},

				(r, e) => {
					CheckRegisteredUser = true;
					if (! OnErrorCommon(r, e))
						onError(e, _bUseOpenPopup);
				},
				_bUseOpenPopup ,
				SGT.Global.Language
			);
		}
		// 연결에서 호출 하는 경우.
		else
		{
			// SendReqAfterConnectSequence takes no popup flag and no refresh delegate;
			// _bUseOpenPopup only reaches the caller's onError.
			SendReqAfterConnectSequence<user.userLogin, user.userLoginReturn>(requestData,

				(r, a) => {
					// On this path the answer goes to OnRecvCheckUserRegister, which stores it as
					// CheckUserLoginReturn and loads no tables.
					OnRecvCheckUserRegister(r, a);
					onRecv(a);
				},

				(r, e) => {
					if (OnErrorCheckUserRegister(r, e) == false)
						onError(e, _bUseOpenPopup);
					},
				SGT.Global.Language
				);
		}
	}

	/// <summary>
	/// Stores the answer apart from UserLoginReturn, so a check does not replace the data of a full
	/// login.
	/// </summary>
	private void OnRecvCheckUserRegister(user.userLogin req, user.userLoginReturn data)
	{
		TsUtil.Log("[ReqCheckUserRegister-OnRecv] " + GetEndTime());

		CheckUserLoginReturn = data;

		CheckRegisteredUser = true;
		RegisteredUser = true;
	}



	private bool OnErrorCheckUserRegister(user.userLogin req, common.errorRetCode onError)
	{
		TsUtil.Log("[ReqCheckUserRegister-OnError] " + GetEndTime());

		Debug.LogFormat("[ReqCheckUserRegister-OnError] {0}", onError);

		// Any error still counts as checked, so callers can tell "checked and not registered" from
		// "not checked yet".
		CheckRegisteredUser = true;

		switch (onError.Code)
		{
		// Only code 998 sets RegisteredUser explicitly; other codes leave it as
		// ReqCheckUserRegister reset it, false.
		case 998:
			RegisteredUser = false;
			break;

		default:
			break;
		}

		// Always false, so on the connect path every error reaches the caller's onError and
		// OnErrorCommon is not consulted.
		return false;
	}


	/// <summary>
	/// The UUID, SNS ID and access token come from _eJoinType, not from the JoinType property, so
	/// an account can be created for a join type other than the current one.
	/// </summary>
	public void ReqUserJoin(eJoinType _eJoinType, Action<user.userJoinReturn> onRecv, 
		Action<common.errorRetCode, bool> onError, bool _bConnectSequence, bool _bUseOpenPopup = true)
	{
		TsUtil.Log("[ReqUserJoin] " + GetStartTime());

		var requestData = new user.userJoin();
		requestData.Call = requestData.GetType().Name;
		requestData.Data = new user.userJoinDataInfo();
		requestData.Data.Os = (short)SGT.Global.OS;
		requestData.Data.Join_type = (short)_eJoinType;
		requestData.Data.Uuid = TsUtil.GetUUID(_eJoinType);
		requestData.Data.Device_uuid = TsUtil.GetDeviceUUID();
		requestData.Data.Device_token = "temp.temp.temp.temp";
		// Country and State are enum names in lower case.
		requestData.Data.Country = SGT.Global.Country.ToString().ToLower();
		requestData.Data.State = SGT.Global.RegCountry.ToString().ToLower();
		requestData.Data.Sns_id = TsUtil.GetSnsID(_eJoinType);
		requestData.Data.Access_token = TsUtil.GetAccessToken(_eJoinType);

		Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>> " + requestData.ToString());

		// 연결 과정 중에 요청이 발생할 경우(Exp. 자동로그인)
		if (_bConnectSequence == false)
		{
			SendReq<user.userJoin, user.userJoinReturn>(requestData,

			(r, a) => {
				OnRecv(r, a);
				onRecv(a);
			},

			(r, e) => {
				if (! OnErrorCommon(r, e))
					onError(e, _bUseOpenPopup);
			},
				_bUseOpenPopup,
				SGT.Global.Language
			);
		}
		// 연결에서 호출 하는 경우.
		else
		{
			// Unlike the check, both paths here end in the same userJoin OnRecv and the same
			// OnErrorCommon test.
			SendReqAfterConnectSequence<user.userJoin, user.userJoinReturn>(requestData,

				(r, a) => {
					OnRecv(r, a);
					onRecv(a);
				},

				(r, e) => {
					if (!OnErrorCommon(r, e))
						onError(e, _bUseOpenPopup);
				},
				SGT.Global.Language
			);
		}
	}


	public void OnRecv(user.userJoin req, user.userJoinReturn data)
	{
		TsUtil.Log("[ReqUserJoin-OnRecv] " + GetEndTime());

		// A successful join marks the user as registered but does not set CheckRegisteredUser.
		UserJoinReturn = data;
		RegisteredUser = true;

		Debug.LogFormat("<color=yellow>[UserJoin-U_seq] {0}</color>", data.Data.U_seq);
		Debug.LogFormat("<color=yellow>[UserJoin-U_id] {0}</color>", data.Data.U_id);

		// The new account's U_id is passed to TsNEManagerSGT after the join answer is stored.
		TsMonoSingleton<TsNEManagerSGT>.Instance.UpdateRegData(data.Data.U_id);
	}


	/// <summary>
	/// Unlike the check, this sends the stored UserSeq and UserID, so it expects them to be set,
	/// for example from a join or an earlier login.
	/// </summary>
	public void ReqUserLogin(Action<user.userLoginReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _bConnectSequence, bool _bUseOpenPopup = true)
	{
		TsUtil.Log("[ReqUserLogin] " + GetStartTime());

		var requestData = new user.userLogin();
		requestData.Call = requestData.GetType().Name;
		requestData.Data = new user.userLoginDataInfo();
		requestData.Data.U_seq = UserSeq;
		requestData.Data.U_id = UserID;
		requestData.Data.Uuid = TsUtil.GetUUID(JoinType);
		requestData.Data.Device_uuid = TsUtil.GetDeviceUUID();
		requestData.Data.U_state = SGT.Global.RegCountry.ToString().ToLower();


		// 아이디, 시리얼 넘버 보정.
		System.Action superSend = delegate() {
			requestData.Data.U_seq = UserSeq;
			requestData.Data.U_id = UserID;
			requestData.Data.Uuid = TsUtil.GetUUID(JoinType);
			requestData.Data.Device_uuid = TsUtil.GetDeviceUUID();
			requestData.Data.U_state = SGT.Global.RegCountry.ToString().ToLower();
		};


		// 연결 과정 중에 요청이 발생할 경우(Exp. 자동로그인)
		if (_bConnectSequence == false)
		{
			SendReq<user.userLogin, user.userLoginReturn>(requestData,

				(r, a) =>
				{
					OnRecv(r, a);
					onRecv(a);
				},

				(r, e) =>
				{
					if (! OnErrorCommon(r, e))
						onError(e, _bUseOpenPopup);
				},
				_bUseOpenPopup,
				SGT.Global.Language,
				superSend
			);
		}
		// 연결에서 호출 하는 경우.
		else
		{
			SendReqAfterConnectSequence<user.userLogin, user.userLoginReturn>(requestData,

				(r, a) =>
				{
					OnRecv(r, a);
					onRecv(a);
				},

				(r, e) =>
				{
					if (! OnErrorCommon(r, e))
						onError(e, _bUseOpenPopup);
				},
				SGT.Global.Language
			);
		}
	}

	

	/// <summary>
	/// Stores the answer, reports the nickname to TsNEManagerSGT, loads it into four user tables,
	/// then schedules purchase recovery. The tables are loaded in a fixed order, each skipped with
	/// a log line when it is missing.
	/// </summary>
	public void OnRecv(user.userLogin req, user.userLoginReturn data)
	{
		TsUtil.Log("[ReqUserLogin-OnRecv] " + GetEndTime());

		UserLoginReturn = data;

		Debug.LogFormat("[userLoginReturn] {0}", data);

		// This reads Data.User.U_nick with no null check, so it runs before any table is loaded.
		TsMonoSingleton<TsNEManagerSGT>.Instance.EnterServer(UserLoginReturn.Data.User.U_nick);





		UserInfoTable cUserInfoTable = SGT.Table.GetTable<UserInfoTable>();
		if (cUserInfoTable != null)
		{
			cUserInfoTable.LoadServerData(UserLoginReturn);
		}
		else
		{
			Debug.Log("cUserInfoTable is null");
		}


		UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
		if (cUserMusicTable != null)
		{
			cUserMusicTable.LoadServerData(UserLoginReturn);
		}
		else
		{
			Debug.Log("cUserMusicTable is null");
		}


		MusicRankTable cMusicRankTable = SGT.Table.GetTable<MusicRankTable>();
		if (cMusicRankTable!= null)
		{
			cMusicRankTable.LoadServerData(UserLoginReturn);
		}
		else
		{
			Debug.Log("cMusicRankTable is null");
		}


		UserAvatarTable cUserAvatarTable = SGT.Table.GetTable<UserAvatarTable>();
		if (cUserAvatarTable!= null)
		{
			cUserAvatarTable.LoadServerData(UserLoginReturn);
		}
		else
		{
			Debug.Log("cUserAvatarTable is null");
		}

		// Each successful login starts its own coroutine, so two logins within ten seconds lead to
		// two ProcessUnfinishedPurchases calls.
		StartCoroutine(DelayedProcessUnfinishedPurchases(10.0f));

	}
	/// <summary>
	/// Runs on this MonoBehaviour, so Unity stops it, and the purchase step never happens, if the
	/// object is disabled or destroyed during the wait.
	/// </summary>
	private IEnumerator DelayedProcessUnfinishedPurchases(float delay)
	{
		yield return new WaitForSeconds(delay);
		TsMonoSingleton<TsNEManagerSGT>.Instance.ProcessUnfinishedPurchases();
	}
	/// <summary>
	/// Starts a regular, non-tour play of one music index and refreshes identity through superSend
	/// like ReqUserLogin.
	/// </summary>
	public void ReqPlayMusic(int _iMusicIndex, Action<user.playMusicReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _bUseOpenPopup)
	{
		TsUtil.Log("[ReqPlayMusic] " + GetStartTime());

		var requestData = new user.playMusic();
		requestData.Call = requestData.GetType().Name;
		requestData.Data = new user.playMusicDataInfo();
		requestData.Data.U_seq = UserSeq;
		requestData.Data.U_id = UserID;
		requestData.Data.Uuid = TsUtil.GetUUID(JoinType);
		requestData.Data.Music_idx = _iMusicIndex;
		requestData.Data.Device_uuid = TsUtil.GetDeviceUUID();
		


		// 아이디, 시리얼 넘버 보정.
		System.Action superSend = delegate() {
			requestData.Data.U_seq = UserSeq;
			requestData.Data.U_id = UserID;
			requestData.Data.Uuid = TsUtil.GetUUID(JoinType);
			requestData.Data.Device_uuid = TsUtil.GetDeviceUUID();
		};

		SendReq<user.playMusic, user.playMusicReturn>(requestData,

			(r, a) =>
			{
				OnRecv(r, a);
				onRecv(a);
			},

			(r, e) =>
			{
				if (!OnErrorCommon(r, e))
					onError(e, _bUseOpenPopup);
			},
			_bUseOpenPopup,
			SGT.Global.Language,
			superSend
		);
	}

	/// <summary>
	/// Only logs; the answer reaches the caller through onRecv alone.
	/// </summary>
	public void OnRecv(user.playMusic req, user.playMusicReturn data)
	{
		TsUtil.Log("[ReqPlayMusic-OnRecv] " + GetEndTime());
	}

	/// <summary>
	/// Both enums are sent as shorts. _iBuyIndex is the item index and is read together with
	/// _eBuyType.
	/// </summary>
	public void ReqBuyMusic(eBuyType _eBuyType, int _iBuyIndex, ePurchaseType _ePurchaseType, Action<user.buyMusicReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _bUseOpenPopup = true)
	{
		TsUtil.Log("[ReqBuyMusic] " + GetStartTime());

		var requestData = new user.buyMusic();
		requestData.Call = requestData.GetType().Name;
		requestData.Data = new user.buyMusicDataInfo();
		requestData.Data.Type = (short)_eBuyType;
		requestData.Data.Idx = _iBuyIndex;
		requestData.Data.U_seq = UserSeq;
		requestData.Data.U_id = UserID;
		requestData.Data.Uuid = TsUtil.GetUUID(JoinType);
		requestData.Data.Device_uuid = TsUtil.GetDeviceUUID();
		requestData.Data.Purchase_type  = (short)_ePurchaseType;

		// 아이디, 시리얼 넘버 보정.
		System.Action superSend = delegate() {
			// 아이디, 시리얼 넘버 보정.
			requestData.Data.U_seq = UserSeq;
			requestData.Data.U_id = UserID;
			requestData.Data.Uuid = TsUtil.GetUUID(JoinType);
			requestData.Data.Device_uuid = TsUtil.GetDeviceUUID();
		};

		SendReq<user.buyMusic, user.buyMusicReturn>(requestData,

			(r, a) => {
				OnRecv(r, a);
				onRecv(a);
			},

			(r, e) => {
				if (! OnErrorCommon(r, e))
					onError(e, _bUseOpenPopup);
			},
			_bUseOpenPopup,
			SGT.Global.Language,
			superSend
		);
	}


	/// <summary>
	/// The log tag differs from the method name, so search the log for ReqCheckBuyProduct to find
	/// this answer.
	/// </summary>
	public void OnRecv(user.buyMusic req, user.buyMusicReturn data)
	{
		// 상품 구입 체크 결과
		TsUtil.Log("[ReqCheckBuyProduct-OnRecv] " + GetEndTime());
	}



	/// <summary>
	/// The request holds the caller's list itself, not a copy; ref is accepted, but the variable is
	/// never reassigned here.
	/// </summary>
	public void ReqUpdateScore(ref List<user.scoreDataList> _listScoreDataList, Action<user.updateScoreReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _bUseOpenPopup = true)
	{
		TsUtil.Log("[ReqUpdateScore] " + GetStartTime());

		var requestData = new user.updateScore();
		requestData.Call = requestData.GetType().Name;
		requestData.Data = new user.updateScoreDataInfo();
		requestData.Data.U_seq = UserSeq;
		requestData.Data.U_id = UserID;
		requestData.Data.Uuid = TsUtil.GetUUID(JoinType);
		requestData.Data.Score_list = _listScoreDataList;
		requestData.Data.Device_uuid = TsUtil.GetDeviceUUID();
		
		System.Action superSend = delegate() {
			// 아이디, 시리얼 넘버 보정.
			requestData.Data.U_seq = UserSeq;
			requestData.Data.U_id = UserID;
			requestData.Data.Uuid = TsUtil.GetUUID(JoinType);
			requestData.Data.Device_uuid = TsUtil.GetDeviceUUID();
		};
		SendReq<user.updateScore, user.updateScoreReturn>(requestData,

			(r, a) => {
				OnRecv(r, a);
				onRecv(a);
			},

			(r, e) => {
				if (! OnErrorCommon(r, e))
					onError(e, _bUseOpenPopup);
			},
			_bUseOpenPopup,
			SGT.Global.Language,
			superSend
		);
	}

	/// <summary>
	/// Keeps the last successful answer in UpdateScoreReturn until the next one replaces it.
	/// </summary>
	public void OnRecv(user.updateScore req, user.updateScoreReturn data)
	{
		TsUtil.Log("[ReqUpdateScore-OnRecv] " + GetEndTime());

		
		UpdateScoreReturn = data;
	}
	
	/// <summary>
	/// As with scores, the caller's bookmark list is placed in the request by reference.
	/// </summary>
	public void ReqSetBookmark(ref List<user.setBookmarkDataList> _listBookmarkList, Action<user.setBookmarkReturn> onRecv, Action<common.errorRetCode, bool> onError, bool _bUseOpenPopup = true)
	{
		TsUtil.Log("[ReqSetBookmark] " + GetStartTime());

		var requestData = new user.setBookmark();
		requestData.Call = requestData.GetType().Name;
		requestData.Data = new user.setBookmarkDataInfo();
		requestData.Data.U_seq = UserSeq;
		requestData.Data.U_id = UserID;
		requestData.Data.Uuid = TsUtil.GetUUID(JoinType);
		requestData.Data.Bookmark_list = _listBookmarkList;
		requestData.Data.Device_uuid = TsUtil.GetDeviceUUID();
		
		// 아이디, 시리얼 넘버 보정.
		System.Action superSend = delegate() {
			requestData.Data.U_seq = UserSeq;
			requestData.Data.U_id = UserID;
			requestData.Data.Uuid = TsUtil.GetUUID(JoinType);
			requestData.Data.Device_uuid = TsUtil.GetDeviceUUID();
		};
		
		SendReq<user.setBookmark, user.setBookmarkReturn>(requestData,

			(r, a) => {
				OnRecv(r, a);
				onRecv(a);
			},

			(r, e) => {
				if (! OnErrorCommon(r, e))
					onError(e, _bUseOpenPopup);
			},
			_bUseOpenPopup,
			SGT.Global.Language,
			superSend
		);
	}

	/// <summary>
	/// Only logs; the answer reaches the caller through onRecv alone.
	/// </summary>
	public void OnRecv(user.setBookmark req, user.setBookmarkReturn data)
	{
		TsUtil.Log("[ReqSetBookmark-OnRecv] " + GetEndTime());
	}
}
