/*
 * Runs the mode-selection screen, which plays a looping background video into a UI texture and
 * starts the online flow each time it is enabled. The online flow logs in first if needed. It then
 * runs an init request and a registration check, which ends in the title scene. If login reports a
 * conflicting ID, the flow fetches that user and moves to the account-selection scene. Most
 * failures hide the waiting indicator and show a Retry/Cancel popup that re-issues the failed
 * request. m_bOnClicked blocks the public UI handlers while a flow is running.
 */
using UnityEngine;

public class TsUISelectModeManagerSGT : TsMonoSingleton<TsUISelectModeManagerSGT>
{
	// Editor에서 할당
	[SerializeField] private UITexture m_textureMainBG;

	// 변수
	private bool m_bOnClicked;

	public override void OnInitialize()
	{
	}

	public override void OnFinalize()
	{
	}

	private void Start()
	{
	}

	/// <summary>
	/// Runs on every activation, so the online flow starts without a button press and sets
	/// m_bOnClicked before the player can tap.
	/// </summary>
	private void OnEnable()
	{
		Initialize();
		PlaySound();
		OnEventPlay_Online();

		SGT.Analytics.LogScreen("SelectMode", string.Empty, string.Empty);
	}

    private void OnDisable()
    {
		m_bOnClicked = false;
    }

    private void Initialize()
	{
		// 배경화면
		PlayBG();
	}

	private void PlayBG()
	{
		// Plays the movie with the looping flag and registers OnMessageMovieState for state
		// changes. The texture is then pointed at the manager's render texture for that movie
		// type.
		TsMonoSingleton<TsVideoManagerSGT>.Instance.PlayMovie(TsVideoManagerSGT.eMovieType.OutGame_BG, "common/outgame/mainback.mp4", true, OnMessageMovieState);
		m_textureMainBG.mainTexture = TsMonoSingleton<TsVideoManagerSGT>.Instance.GetRenderTexture(TsVideoManagerSGT.eMovieType.OutGame_BG);
	}

	/// <summary>
	/// BGAMode replays the movie through a coroutine. NoBGAMode switches the texture to the default
	/// still image. Any other state is ignored.
	/// </summary>
	private void OnMessageMovieState(MoviePlayer.eCurrentState state)
	{
		switch (state)
		{
			case MoviePlayer.eCurrentState.BGAMode:
				StartCoroutine(CorCallMovie());
				break;
			case MoviePlayer.eCurrentState.NoBGAMode:
				m_textureMainBG.mainTexture = TsMonoSingleton<TsVideoManagerSGT>.Instance.GetDefaultTexture(TsVideoManagerSGT.eMovieType.OutGame_BG);
				break;
		}
	}

	/// <summary>
	/// Repeats the PlayBG calls inside a coroutine started from the movie callback. The single
	/// yield only ends the coroutine a frame later.
	/// </summary>
	private System.Collections.IEnumerator CorCallMovie()
	{
		TsMonoSingleton<TsVideoManagerSGT>.Instance.PlayMovie(TsVideoManagerSGT.eMovieType.OutGame_BG, "common/outgame/mainback.mp4", true, OnMessageMovieState);
		m_textureMainBG.mainTexture = TsMonoSingleton<TsVideoManagerSGT>.Instance.GetRenderTexture(TsVideoManagerSGT.eMovieType.OutGame_BG);
		yield return null;
	}

	public void PlaySound()
	{
	}

	private void GoToTitleScene()
	{
		SGT.Scene.RunSelectModeToTitle();
	}

	private void GoToSelectAccountScene()
	{
		SGT.Scene.RunSelectModeToSelectAccount();
	}

	private void ReqNELogin()
	{
		Debug.LogFormat("[{0}][ReqNELogin]", this);
		SGT.API.ReqNELogin(OnRecvNELogin, OnErrorNELogin);
	}

	/// <summary>
	/// An empty NEIDConflicted means no conflict, so the init request follows. Otherwise that ID
	/// goes to ReqGetChoiceUser.
	/// </summary>
	private void OnRecvNELogin()
	{
		Debug.LogFormat("[{0}][OnRecvNELogin]", this);

		if (string.IsNullOrEmpty(SGT.API.NEIDConflicted))
			ReqRequest();
		else
			ReqGetChoiceUser(SGT.API.NEIDConflicted);
	}

	/// <summary>
	/// Unlike the other errors, there is no popup here. Clearing m_bOnClicked lets a play button
	/// start the flow again.
	/// </summary>
	private void OnErrorNELogin()
	{
		Debug.LogFormat("[{0}][OnErrorNELogin]", this);
		m_bOnClicked = false;
		SGT.UIMain.ActivateWaiting(false);
	}

	private void ReqPPLogin()
	{
		Debug.LogFormat("[{0}][ReqPPLogin]", this);
		SGT.API.ReqPPLogin(OnRecvPPLogin, OnErrorPPLogin);
	}

	private void OnRecvPPLogin()
	{
		Debug.LogFormat("[{0}][OnRecvPPLogin]", this);
		SGT.UIMain.ActivateWaiting(false);

		if (string.IsNullOrEmpty(SGT.API.PmangPlusIDConflicted))
			ReqRequest();
		else
			ReqGetChoiceUser(SGT.API.PmangPlusIDConflicted);
	}

	/// <summary>
	/// Retry calls ReqPPLogin again. Cancel only clears m_bOnClicked.
	/// </summary>
	private void OnErrorPPLogin()
	{
		Debug.LogFormat("[{0}][OnErrorPPLogin]", this);
		SGT.UIMain.ActivateWaiting(false);


		SGT.UIMain.OpenPopup(TsUIMessageBoxManager.eByttonType.Retry_Cancel,
			eSystemStringType.Network_Check_Network_Common,
			ReqPPLogin, OnCancel);
	}

	private void ReqRequest()
	{
		SGT.UIMain.ActivateWaiting(true);
		SGT.API.ReqRequest(OnRecvRequest, OnErrorRequest);
	}

	private void OnRecvRequest(main.initReturn _initReturn)
	{
		ReqCheckUserRegister();

		// 로그인 & RNG City 맵 로딩 완료 타임 로그
		SGT.Analytics.LogPerformanceTime(TsLatencyMeasureSteps.EndGameServerLoginTime);
	}

	/// <summary>
	/// The error code and popup flag are not read. Every failure gets the same Retry/Cancel popup.
	/// </summary>
	private void OnErrorRequest(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
	{
		SGT.UIMain.ActivateWaiting(false);
		SGT.UIMain.OpenPopup(TsUIMessageBoxManager.eByttonType.Retry_Cancel,
			eSystemStringType.Network_Check_Network_Common,
			ReqRequest, OnCancel);
	}

	private void ReqCheckUserRegister()
	{
		SGT.UIMain.ActivateWaiting(true);
		SGT.API.ReqCheckUserRegister(OnRecvCheckUserRegister, OnErrorCheckUserRegister);
	}

	private void OnRecvCheckUserRegister(user.userLoginReturn onRecv)
	{
		SGT.UIMain.ActivateWaiting(false);

		GoToTitleScene();
	}

	/// <summary>
	/// When the API reports the user as not registered, the failure still continues to the title
	/// scene. Only a registered user gets the retry popup.
	/// </summary>
	private void OnErrorCheckUserRegister(common.errorRetCode onError, bool _bUseOpenPopup)
	{
		SGT.UIMain.ActivateWaiting(false);

		// 계정 등록 안되어 있음
		if (!SGT.API.RegisteredUser)
		{
			GoToTitleScene();
			return;
		}

		SGT.UIMain.OpenPopup(TsUIMessageBoxManager.eByttonType.Retry_Cancel,
			eSystemStringType.Network_Check_Network_Common,
			ReqCheckUserRegister, OnCancel);
	}

	private void ReqGetChoiceUser(string _strChoiceUUID)
	{
		SGT.UIMain.ActivateWaiting(true);
		SGT.API.ReqGetChoiceUser(_strChoiceUUID, OnRecv_GetChoiceUser, OnError_GetChoiceUser);
	}

	/// <summary>
	/// The waiting indicator is left on here, because the scene change follows at once.
	/// </summary>
	private void OnRecv_GetChoiceUser(user.getChoiceUserReturn data)
	{
		GoToSelectAccountScene();
	}

	private void OnError_GetChoiceUser(common.errorRetCode err, bool _bIsOpeoPopup)
	{
		SGT.UIMain.ActivateWaiting(false);

		SGT.UIMain.OpenPopup(TsUIMessageBoxManager.eByttonType.Retry_Cancel,
			eSystemStringType.Common_RetryGetConflictedID,
			RetriveReqGetChoiceUser, OnCancel);
	}

	/// <summary>
	/// The retry always uses PmangPlusIDConflicted, whichever login produced the conflict.
	/// </summary>
	private void RetriveReqGetChoiceUser()
	{
		SGT.UIMain.ActivateWaiting(true);
		ReqGetChoiceUser(SGT.API.PmangPlusIDConflicted);
	}

	private void OnCancel()
	{
		m_bOnClicked = false;
	}

	/// <summary>
	/// 오프라인 게임하기
	/// </summary>
	private void OnEventPlay_Offline()
	{
		m_bOnClicked = true;
		SGT.Global.UseOfflineMode = true;

		SGT.Scene.RunSelectModeToTitle();
		return;
	}

	/// <summary>
	/// 온라인 게임하기
	/// </summary>
	private void OnEventPlay_Online()
	{
		SGT.UIMain.ActivateWaiting(true);

		m_bOnClicked = true;
		SGT.Global.UseOfflineMode = false;

		// 로그인 되어 있는지 체크
		if (!SGT.NE2.IsLogin)
		{
			Debug.Log("#Zenvalor - Login");
			ReqNELogin();
		}
		else
		{
			Debug.Log("#Zenvalor - CheckLogin");
			ReqCheckUserRegister();
		}
	}

	/// <summary>
	/// UI entry points. They are ignored while m_bOnClicked is set, so repeated taps cannot start a
	/// second flow.
	/// </summary>
	public void OnUIEventPlay_Offline()
	{
		if (m_bOnClicked) return;
		OnEventPlay_Offline();
	}

	public void OnUIEventPlay_Online()
	{
		if (m_bOnClicked) return;
		OnEventPlay_Online();
	}
}
