/*
 * Shows the event-mode main popup from the cached event main response in SGT.API. SetPopup stores
 * the callbacks and calls ActivateMine only when that response has a non-empty title. OnEnable
 * then fills the background movie, two server-loaded images, the localized description, the event
 * term with its remaining time, the player's rank and score, and the tab labels. The ranking
 * button chains two rank requests: first the ranks around the player, then ranks 1 to 100. Each
 * result is stored in SGT.API, and the ranking popup's SetPopup needs both before it activates.
 * Click flags block repeat requests until the chain ends, and OnDisable stops the event movie and
 * resumes the others.
 */
using System.Collections.Generic;
using UnityEngine;

public class TsUIOutGamePopupManager_EventMode_Main : TsUIOutGamePopupManager_Base
{
	//===========================================================
	// <T>이벤트 텍스쳐를 설정한다.</T>
	//===========================================================
	public UITexture	m_textureEvent_1;
	public UITexture	m_textureEvent_2;
	public UITexture	m_textureEvent_BG;

	//===========================================================
	// <T>이벤트 설명을 갱신합니다.</T>
	//===========================================================
	public UILabel	m_labelDescription;

	//===========================================================
	// <T>이벤트 기간을 갱신한다.</T>
	//===========================================================
	public UILabel	m_labelTerm;

	//===========================================================
	// <T>내 순위를 표기한다.</T>
	//===========================================================
	public UILabel	m_labelMyRanking;

	//===========================================================
	// <T>포인트를 표기한다.</T>
	//===========================================================
	public UILabel	m_labelMyPoint;

	//===========================================================
	// <T>지난 이벤트 Object.</T>
	//===========================================================
	public GameObject		m_goPrevEvent;

	//===========================================================
	// <T>리워드 라벨</T>
	//===========================================================
	public UILabel		m_labelRewards;

	//===========================================================
	// <T>랭킹 라벨</T>
	//===========================================================
	public UILabel		m_labelRanking;

	/// <summary>
	/// Data of the event main response, cached by SetInfomation; the rank and reward requests read
	/// Idx and My_rank from it and send nothing while it is null.
	/// </summary>
	eventMode.getEventMainRetDataInfo		m_cEventMainRetDataInfo = null;

	/// <summary>
	/// Set when a request chain starts and cleared on its final success or on any error; while
	/// true, the matching click handler returns at once, so repeated taps send no duplicate
	/// requests.
	/// </summary>
	bool m_bClickedEventRank = false;
	bool m_bClickedEventRewards = false;

	//=========================================================
	private void OnEnable()
	{
		// Initialize runs on every enable, so reopening the popup redraws everything from whatever
		// response is cached at that moment.
		AddEvent();
		Initialize();

		SGT.Analytics.LogScreen("OutGame", "EventMode", "Main");
	}

	//=========================================================
	private void OnDisable()
	{
		// Exists is checked first so that the video manager is only reached through Instance when
		// it is already present.
		if( TsMonoSingleton<TsVideoManagerSGT>.Exists )
		{
			// Stopping the event clip and then resuming all movies undoes the PauseMovieAll that
			// SetMovie issues on every enable.
			TsMonoSingleton<TsVideoManagerSGT>.Instance.StopMovie(TsVideoManagerSGT.eMovieType.OutGame_Event, false);
			TsMonoSingleton<TsVideoManagerSGT>.Instance.ResumeMovieAll();
		}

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
	public override void SetPopup(System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
	{
		m_onOK		 = _onOK;
		m_onCancel	 = _onCancel;
		m_onExtend_1 = _onExtend_1;

		// Cleared here and refilled by SetInfomation once the popup is enabled.
		m_cEventMainRetDataInfo = null;

		// ActivateMine is called only when the response, its Data and a non-empty Title all exist;
		// otherwise the callbacks stay stored and the popup is not activated.
		if( null == SGT.API.GetEventMainReturn ||
			null == SGT.API.GetEventMainReturn.Data ||
			string.IsNullOrEmpty(SGT.API.GetEventMainReturn.Data.Title) )
		{
			return;
		}

		ActivateMine(true);
	}

	//=========================================================
	//공통 정보 초기화
	private void Initialize()
	{
		SetInfomation();
	}

	private void SetInfomation()
	{
		// Read straight from SGT.API rather than from SetPopup, so later changes to the cached
		// response show up on the next enable.
		m_cEventMainRetDataInfo = SGT.API.GetEventMainReturn.Data;

		if( null == m_cEventMainRetDataInfo )
		{
			return;
		}

		//이벤트 영상 (이미지)
		SetMovie(m_cEventMainRetDataInfo.Movie);
		// Both image loads are asynchronous; the widgets start cleared and are filled later by
		// OnComplete_Event_1 and OnComplete_Event_2.
		SetTexture_Event_1(m_cEventMainRetDataInfo.Img1);

		//이미지 2
		SetTexture_Event_2(m_cEventMainRetDataInfo.Img2);

		//설명		
		SetDescription(ref m_cEventMainRetDataInfo);

		//기간
		SetTerm(ref m_cEventMainRetDataInfo);

		//등수
		SetMyRanking(m_cEventMainRetDataInfo.My_rank);

		//포인트
		SetMyPoint(m_cEventMainRetDataInfo.My_score);

		//지난이벤트
		SetPrevEvent();

		//라벨 설정(리워드, 랭킹)
		SetLabel_Reward();
		SetLabel_Ranking();
	}

	/// <summary>
	/// Handles the video manager's state reports: BGAMode starts the bundled event clip through a
	/// coroutine, NoBGAMode shows the manager's default texture, and any other state is ignored.
	/// </summary>
	private void OnMessageMovieState(MoviePlayer.eCurrentState state)
	{
		switch(state)
		{
		case MoviePlayer.eCurrentState.BGAMode:
			StartCoroutine(CorCallMovie());
			break;
		case MoviePlayer.eCurrentState.NoBGAMode:
			m_textureEvent_BG.mainTexture = TsMonoSingleton<TsVideoManagerSGT>.Instance.GetDefaultTexture(TsVideoManagerSGT.eMovieType.OutGame_Event);
			break;
		}
	}

	private System.Collections.IEnumerator CorCallMovie()
	{
		// Passes the same handler again, so later state reports for this clip also arrive at
		// OnMessageMovieState.
		TsMonoSingleton<TsVideoManagerSGT>.Instance.PlayMovie(TsVideoManagerSGT.eMovieType.OutGame_Event, "common/outgame/eventmode_main.mp4", true, OnMessageMovieState);
		// The background widget draws the clip through the manager's render texture for the event
		// movie type.
		m_textureEvent_BG.mainTexture = TsMonoSingleton<TsVideoManagerSGT>.Instance.GetRenderTexture(TsVideoManagerSGT.eMovieType.OutGame_Event);
		yield return null;
	}

	//=========================================================
	private void SetMovie(string _strEventModeBGMovieURL)
	{
		// Runs before the empty-URL check, so other movies stay paused even when there is no event
		// movie; they resume only in OnDisable.
		TsMonoSingleton<TsVideoManagerSGT>.Instance.PauseMovieAll();

		if( string.IsNullOrEmpty(_strEventModeBGMovieURL) )
		{
			return;
		}

		// The URL-derived path under the local asset-bundle folder is played directly when
		// out-game BGA is on and the file check reports a downloaded BGA file; otherwise the
		// manager picks the mode and reports it through OnMessageMovieState.
		if ( SGT.Global.UseOutGameBGA && SGT.File.ExistsFile(_strEventModeBGMovieURL, eAssetBundleType.movie, TsMusicAssetType.BGA))
		{
			string strEventModeBGMovie = string.Format("{0}/{1}", TsPath.GetPathOfLocalAssetBundles(), TsPath.GetPathOfMovie(_strEventModeBGMovieURL));
			TsMonoSingleton<TsVideoManagerSGT>.Instance.PlayMovie(TsVideoManagerSGT.eMovieType.OutGame_Event, strEventModeBGMovie, true, OnMessageMovieState);
			m_textureEvent_BG.mainTexture = TsMonoSingleton<TsVideoManagerSGT>.Instance.GetRenderTexture(TsVideoManagerSGT.eMovieType.OutGame_Event);
		}
		else
		{
			// The handler is registered before BGAMode is called, so it is already in place for
			// the manager's state report.
			TsMonoSingleton<TsVideoManagerSGT>.Instance.RegisterMessageCallBack(TsVideoManagerSGT.eMovieType.OutGame_Event, OnMessageMovieState);
			TsMonoSingleton<TsVideoManagerSGT>.Instance.BGAMode(TsVideoManagerSGT.eMovieType.OutGame_Event, false);
		}
	}

	//=========================================================
	private void SetTexture_Event_1(string _strTextureName)
	{
		Debug.Assert(null != m_textureEvent_1);

		// Cleared first so a previous event's image does not stay visible while the new one loads
		// or when no name is given.
		m_textureEvent_1.mainTexture = null;

		//이벤트 이미지 텍스쳐가 없으면 그냥 리턴
		if( string.IsNullOrEmpty(_strTextureName) )
		{
			return;
		}

		LoadAsyncTexture_Server(_strTextureName, OnComplete_Event_1);
	}

	private void OnComplete_Event_1(Texture _cTexture)
	{
		// The load can finish after the widget is gone; Unity's null check on a destroyed
		// component makes this return instead of throwing.
		if( null == m_textureEvent_1 )
		{
			return;
		}

		m_textureEvent_1.mainTexture = _cTexture;
		// Resizes the widget to the loaded texture's native pixel size.
		m_textureEvent_1.MakePixelPerfect();
	}

	//=========================================================
	private void SetTexture_Event_2(string _strTextureName)
	{
		Debug.Assert(null != m_textureEvent_2);

		m_textureEvent_2.mainTexture = null;

		//이벤트 이미지 텍스쳐가 없으면 그냥 리턴
		if( string.IsNullOrEmpty(_strTextureName) )
		{
			return;
		}

		LoadAsyncTexture_Server(_strTextureName, OnComplete_Event_2);
	}

	//=========================================================
	private void OnComplete_Event_2(Texture _cTexture)
	{
		if( null == m_textureEvent_2 )
		{
			return;
		}

		m_textureEvent_2.mainTexture = _cTexture;
		m_textureEvent_2.MakePixelPerfect();
	}

	//=========================================================
	//리소스 폴더의 이벤트 이미지를 로딩한다. (Type은 Sprite)
	private void LoadAsyncTexture_Resource(string _strTextureName, System.Action<Texture> _cOnAction)
	{
		// Loads from the Resources folder through a path built by TsPath, where
		// LoadAsyncTexture_Server loads from a server asset bundle.
		string strFullFilePath = TsPath.GetPathOfTexturePath_Resources(_strTextureName);
		SGT.Data.LoadAsync_ForceResources<Texture>(strFullFilePath, _cOnAction);
	}

	//=========================================================
	//&nbsp;서버에 있는 TextureName의 이벤트 이미지를 로드 한다. (Type은 Texture)
	private void LoadAsyncTexture_Server(string _strTextureName, System.Action<Texture> _cOnAction)
	{
		string strFullTextureName = string.Format("{0}", _strTextureName);
		// For a name of banner this builds "<event mode path>/banner.ab" and loads the asset named
		// banner from that bundle.
		string	strFullFilePath = string.Format("{0}/{1}.ab", TsPath.GetPathOfEventMode(), strFullTextureName);
		SGT.Data.LoadAsync_ForceServerAssetBundle<Texture>(strFullFilePath, strFullTextureName, _cOnAction);
	}

	//=========================================================
	private void SetDescription(ref eventMode.getEventMainRetDataInfo _cEventMainRetDataInfo)
	{
		Debug.Assert(null != m_labelDescription);

		string strDescription = string.Empty;
		// EN, ZH_CHS and JA use their own fields; every other language falls back to the English
		// description.
		switch(SGT.Global.Language)
		{
		case eLanguage.EN:		strDescription = _cEventMainRetDataInfo.Desc_en;	break;
		case eLanguage.ZH_CHS:	strDescription = _cEventMainRetDataInfo.Desc_cn;	break;
		case eLanguage.JA:		strDescription = _cEventMainRetDataInfo.Desc_jp;	break;
		default:				strDescription = _cEventMainRetDataInfo.Desc_en;	break;
		}

		// The [b] tags are NGUI bold markup.
		m_labelDescription.text = string.Format("[b]{0}[/b]", strDescription);
	}

	//=========================================================
	private void SetTerm(ref eventMode.getEventMainRetDataInfo _cEventMainRetDataInfo)
	{
		Debug.Assert(null != m_labelTerm);

		//로컬 시간으로 변경 getEventMainRetDataInfo
		System.DateTime cEventStartTime			= TourUtils.ToUTCTimeDateTime(_cEventMainRetDataInfo.Start_time , (int)_cEventMainRetDataInfo.Utc);
		System.DateTime cEventEndTime			= TourUtils.ToUTCTimeDateTime(_cEventMainRetDataInfo.End_time , (int)_cEventMainRetDataInfo.Utc);
		System.DateTime cTsNowTime				= TourUtils.ToUTCTimeDateTime(_cEventMainRetDataInfo.Server_time , (int)_cEventMainRetDataInfo.Utc);
		// An offset of 9 gives "UTC+9".
		string			strTimezone				= string.Format("UTC+{0}" , _cEventMainRetDataInfo.Utc);

		//이벤트 남은 시간
		System.TimeSpan		cTimeLeft			= cEventEndTime - cTsNowTime;
		string				strTimeLeft			= string.Empty;
		// Picks the largest non-zero unit. Days, hours and minutes are shown plus one, but seconds
		// are shown as they are. For example, 2 days 5 hours shows 3 days, 3 hours 10 minutes
		// shows 4 hours, and 45 seconds shows 45. A zero or negative span has no positive part and
		// falls through to the expired text.
		if( 0 < cTimeLeft.Days )
		{
			strTimeLeft = string.Format(TsUtil.GetSystemString(eSystemStringType.OutGame_POST_REMAIN_DAY), cTimeLeft.Days + 1);
		}
		else if( 0 < cTimeLeft.Hours )
		{
			strTimeLeft = string.Format(TsUtil.GetSystemString(eSystemStringType.OutGame_POST_REMAIN_HOUR), cTimeLeft.Hours + 1);
		}
		else if( 0 < cTimeLeft.Minutes )
		{
			strTimeLeft = string.Format(TsUtil.GetSystemString(eSystemStringType.OutGame_POST_REMAIN_MINUTE), cTimeLeft.Minutes + 1);
		}
		else if( 0 < cTimeLeft.Seconds )
		{
			strTimeLeft = string.Format(TsUtil.GetSystemString(eSystemStringType.OutGame_POST_REMAIN_SECOND), cTimeLeft.Seconds);
		}
		else
		{
			strTimeLeft = string.Format("{0}", TsUtil.GetSystemString(eSystemStringType.OutGame_POST_REMAIN_EXPIRED));
		}

		// Shows start and end as yyyy.MM.dd HH:mm, then the remaining-time text in square brackets
		// and the timezone in parentheses, all in bold.
		m_labelTerm.text = string.Format("[b]{0:yyyy.MM.dd HH:mm} ~ {1:yyyy.MM.dd HH:mm}[{2}] ({3})[/b]", cEventStartTime, cEventEndTime, strTimeLeft, strTimezone);
	}

	//=========================================================
	private void SetMyRanking(long _lMyRanking)
	{
		Debug.Assert(null != m_labelMyRanking);
		m_labelMyRanking.text = string.Format("[b]{0}[/b]", TsUtil.GetRankWithSuffix(_lMyRanking));
	}

	//=========================================================
	private void SetMyPoint(long _lMyPoint)
	{
		Debug.Assert(null != m_labelMyPoint);
		// N0 adds group separators and drops decimals; under an English culture, 1234567 shows as
		// 1,234,567.
		m_labelMyPoint.text = string.Format("[b]{0:N0}[/b]", _lMyPoint);
	}

	//=========================================================
	private void SetPrevEvent()
	{
		Debug.Assert(null != m_goPrevEvent);
		// Hides the previous-event object on every initialization.
		TsUtil.Activate(m_goPrevEvent, false);
	}

	//=========================================================
	//리워드 라벨
	private void SetLabel_Reward()
	{
		Debug.Assert(null != m_labelRewards);
		m_labelRewards.text = TsUtil.GetSystemString(eSystemStringType.OutGame_4000096);
	}

	//=========================================================
	//랭킹 라벨
	private void SetLabel_Ranking()
	{
		Debug.Assert(null != m_labelRanking);
		m_labelRanking.text = TsUtil.GetSystemString(eSystemStringType.OutGame_4000097);
	}

	//=========================================================
	//이벤트 랭킹
	private void ReqGetEventRank_MyRank()
	{
		// The waiting indicator is turned on after the null check, so missing event data
		// leaves it off.
		// Cleared before the request so the ranking popup never sees the previous event's
		// neighbourhood list after a failure.
		SGT.API.GetEventRankReturn_MyRank = null;

		if( null == m_cEventMainRetDataInfo )
		{
			return;
		}

		// This indicator stays on across both chained requests and is switched off only by the
		// top-100 success or by either error handler.
		SGT.UIMain.ActivateWaiting(true);

		m_bClickedEventRank = true;

		int  iEventIdx	= m_cEventMainRetDataInfo.Idx;
		// Asks for 20 ranks on either side of the player. A rank of 100 gives ranks 80 to 120. A
		// rank of 15 gives -5, which is raised to 1, giving ranks 1 to 35. The upper bound has no
		// cap.
		long lTo		= m_cEventMainRetDataInfo.My_rank - 20;
		if( 1 >= lTo )
		{
			lTo = 1;
		}

		long lFrom		= m_cEventMainRetDataInfo.My_rank + 20;
		// Despite their names, lTo holds the lower rank and lFrom the upper one, and they are
		// passed in that order.
		SGT.API.ReqGetEventRank(iEventIdx, lTo, lFrom, OnRecv_GetEventRank_MyRank, OnError_GetEventRank_MyRank, false);
	}

	//=========================================================
	private void OnRecv_GetEventRank_MyRank(eventMode.getEventRankReturn data)
	{
		SGT.API.GetEventRankReturn_MyRank = data;
		// Chained at once, so the ranking popup opens only after both results are stored.
		ReqGetEventRank_Top100();
	}

	//=========================================================
	private void OnError_GetEventRank_MyRank(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
	{
		// Ending here means the top-100 request is never sent; clearing the flag lets the button
		// start the chain again.
		SGT.UIMain.ActivateWaiting(false);
		SGT.API.GetEventRankReturn_MyRank = null;

		m_bClickedEventRank = false;
	}

	//=========================================================
	//전체 랭킹
	private void ReqGetEventRank_Top100()
	{
		SGT.UIMain.ActivateWaiting(true);
		// Cleared before the request, so on failure SGT.API holds null and the ranking popup's
		// SetPopup returns without activating.
		SGT.API.GetEventRankReturn_Top100 = null;

		if( null == m_cEventMainRetDataInfo )
		{
			return;
		}

		m_bClickedEventRank = true;

		int  iEventIdx	= m_cEventMainRetDataInfo.Idx;
		// A fixed window of ranks 1 to 100.
		long lTo		= 1;
		long lFrom		= 100;

		SGT.API.ReqGetEventRank(iEventIdx, lTo, lFrom, OnRecv_GetEventRank_Top100, OnError_GetEventRank_Top100, false);
	}

	//=========================================================
	private void OnRecv_GetEventRank_Top100(eventMode.getEventRankReturn data)
	{
		SGT.UIMain.ActivateWaiting(false);
		SGT.API.GetEventRankReturn_Top100 = data;

		// The flag is cleared before the popup opens, so the next tap after closing it starts a
		// fresh chain.
		m_bClickedEventRank = false;
		OnOpenPopup_EventRank();
	}

	//=========================================================
	private void OnError_GetEventRank_Top100(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
	{
		SGT.UIMain.ActivateWaiting(false);
		SGT.API.GetEventRankReturn_Top100 = null;

		m_bClickedEventRank = false;
	}

	//=========================================================
	//이벤트 보상 리스트
	private void ReqGetEventRewardList()
	{
		if( null == m_cEventMainRetDataInfo )
		{
			return;
		}

		// Unlike the rank chain, this request is single, so its success handler turns the
		// indicator off and opens the popup.
		SGT.UIMain.ActivateWaiting(true);

		m_bClickedEventRewards = true;

		int  iEventIdx	= m_cEventMainRetDataInfo.Idx;
		SGT.API.ReqGetEventRewardList(iEventIdx, OnRecv_GetEventRewardList, OnError_GetEventRewardList, false);
	}

	//=========================================================
	private void OnRecv_GetEventRewardList(eventMode.eventRewardListReturn data)
	{
		SGT.UIMain.ActivateWaiting(false);

		m_bClickedEventRewards = false;
		// Opens the rewards popup only after the reward list request succeeds.
		OnOpenPopup_EventRewards();
	}

	//=========================================================
	private void OnError_GetEventRewardList(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
	{
		SGT.UIMain.ActivateWaiting(false);

		m_bClickedEventRewards = false;
	}


	//=========================================================
	private void OnEventClose()
	{
		TsUtil.Activate(gameObject, false);
	}

	//=========================================================
	private void OnEvent_EventRank()
	{
		//랭킹 보드
		if( true == m_bClickedEventRank )
		{
			// Ignored while a rank chain is still waiting for its responses.
			return;
		}

		ReqGetEventRank_MyRank();
	}

	//=========================================================
	private void OnOpenPopup_EventRank()
	{
		//팝업 오픈! (파라미터는 넣을까 ㅎㅎ 안넣으면 멤버변수로 액세스하게 되겠지)
		SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.EventMode_Ranking, OnOK_EventRank);
	}

	//=========================================================
	private void OnOK_EventRank()
	{

	}

	//=========================================================
	private void OnEvent_EventRewards()
	{
		//이벤트 보상 페이지
		if( true == m_bClickedEventRewards )
		{
			return;
		}

		ReqGetEventRewardList();
	}

	//=========================================================
	private void OnOpenPopup_EventRewards()
	{
		//팝업 오픈! (파라미터는 넣을까 ㅎㅎ 안넣으면 멤버변수로 액세스하게 되겠지)
		SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.EventMode_Rewards, OnOK_EventRewards);
	}

	//=========================================================
	private void OnOK_EventRewards()
	{

	}

	//=========================================================
	private void OnEvent_PrevEvent()
	{
		OnOpenURL_PrevEvent();
	}

	//=========================================================
	private void OnOpenURL_PrevEvent()
	{
		// Without the settings table the method returns silently.
		DefaultSettingTable cDefaultSettingTable = SGT.Table.GetTable<DefaultSettingTable>();
		if( null == cDefaultSettingTable )
		{
			return;
		}

		string strPrevEventURL = cDefaultSettingTable.GetPrevEventURL();

		//네트워크 확인
		if( TsUtil.GetInternetReachability() == NetworkReachability.NotReachable )
		{
			SGT.UIMain.OpenPopup(TsUtil.GetSystemString(eSystemStringType.Network_Check_Network_Common));
			return;
		}

		if( string.IsNullOrEmpty(strPrevEventURL) )
		{
			return;
		}

		TsUtil.OpenURL(strPrevEventURL);
	}


	//=========================================================
	public void OnUIEventClose()
	{
		// ClosePopup comes from the base class, unlike OnEventClose, which only deactivates this
		// object.
		ClosePopup();
	}

	//=========================================================
	public void OnUIEvent_EventRank()
	{
		OnEvent_EventRank();
	}

	//=========================================================
	public void OnUIEvent_EventRewards()
	{
		OnEvent_EventRewards();
	}

	//=========================================================
	public void OnUIEvent_PrevEvent()
	{
		OnEvent_PrevEvent();
	}
}
