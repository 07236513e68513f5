/*
 * Shows the splash screen. Start logs analytics, resets the global double-click guard and the
 * splash state, and loads the saved country. It then runs a coroutine that fades in the second
 * splash sprite and moves to the select-mode scene once the fade ends. A UI event can skip ahead:
 * with any network reachability it goes to the title scene, otherwise to select mode. The login
 * and registration chain mirrors the select-mode screen, but it routes failures to a scene instead
 * of offering retries. Its CheckUserRegistered coroutine polls m_eState_CheckUserRegistered until
 * a successful check changes it.
 */
using UnityEngine;

public class TsUISplashManagerSGT : TsMonoSingleton<TsUISplashManagerSGT>
{
	/// <summary>
	/// Reset to None when CheckUserRegistered starts, and set to OnRecv only by
	/// OnRecvCheckUserRegister.
	/// </summary>
	private eAPIState m_eState_CheckUserRegistered;

	// Editor에서 할당
	public UISprite						m_spriteSplash_1;
	public TsUITweenAlpha				m_cTsUITweenAlpha_1;
	public TsUITweenPingPongAlpha		m_cTsUITweenPingPongAlpha_1;
	private float						m_fAccumTime_1;

	private float                       m_fSplashTerm = 2f;

	// Editor에서 할당
	public UISprite						m_spriteSplash_2;
	public TsUITweenAlpha				m_cTsUITweenAlpha_2;
	public TsUITweenPingPongAlpha		m_cTsUITweenPingPongAlpha_2;
	private float						m_fAccumTime_2;

	/// <summary>
	/// Holds the single iterator created in OnInitialize. StartTweenSplash starts this same
	/// instance rather than a new one.
	/// </summary>
	private System.Collections.IEnumerator m_coTweenSplash;
	private bool						m_bInit;
	private bool						m_bExcute;

	/// <summary>
	/// StartTweenSplash runs the iterator made here, so this must have run before Start.
	/// </summary>
	public override void OnInitialize()
	{
		m_bInit = false;
		m_coTweenSplash = TweenSplash();
	}

	public override void OnFinalize()
	{
	}

	/// <summary>
	/// InitPreventDoubleClick runs before any UI event can reach GoToNextScene. InitSplash resets
	/// the sprite and tween before the fade starts.
	/// </summary>
	private void Start()
	{
		LogScreen();
		LogDeviceModel();

		SGT.Global.InitPreventDoubleClick();
		InitSplash();
		PlaySound();
		SGT.Global.LoadSelectedCounty();
		StartTweenSplash();
	}

	/// <summary>
	/// Stopping coroutines halts the splash timer, so a disabled splash cannot change scenes later.
	/// </summary>
	private void OnDisable()
	{
		StopAllCoroutines();
	}

	private void InitSplash()
	{
		// 오프라인 모드
		SGT.Global.UseOfflineMode = false;

		m_bInit = false;
		m_bExcute = false;
		m_fAccumTime_1 = 0f;
		m_fAccumTime_2 = 0f;

		// Enables sprite 2 and resets its alpha tween before TweenSplash fades it in.
		m_spriteSplash_2.enabled = true;
		m_cTsUITweenAlpha_2.InitTweenAlpha();
	}

	/// <summary>
	/// 트위닝 스플래스
	/// </summary>
	private void StartTweenSplash()
	{
		// 스플래시
		StartCoroutine(m_coTweenSplash);
	}

	/// <summary>
	/// Waits 1s, runs the fade for m_fTime, then waits one more frame before changing scenes. For
	/// example, with m_fTime = 1.5 the scene changes about 2.5s after Start.
	/// </summary>
	private System.Collections.IEnumerator TweenSplash()
	{
		yield return new WaitForSeconds(1f);

		m_cTsUITweenAlpha_2.StartTweenAlpha();
		yield return new WaitForSeconds(m_cTsUITweenAlpha_2.m_fTime);

		yield return null;

		GoToSelectModeScene();
	}

	private void GoToNextScene()
	{
		// The first call sets the global flag through PreventDoubleClick, so later taps return
		// here.
		if (SGT.Global.bPreventDoubleClick)
			return;

		SGT.Global.PreventDoubleClick();

		// Any reachability other than NotReachable counts as online and goes to the title scene.
		if (TsUtil.GetInternetReachability() != NetworkReachability.NotReachable)
			SGT.Scene.RunSplashToTitle();
		else
			GoToSelectModeScene();
	}

	private void GoToTitleScene()
	{
		SGT.Scene.RunSplashToTitle();
	}

	private void GoToSelectAccountScene()
	{
		SGT.Scene.RunSplashToSelectAccount();
	}

	private void GoToSelectModeScene()
	{
		SGT.Scene.RunSplashToSelectMode();
	}

    public void PlaySound()
    {
    }

	/// <summary>
	/// Waits a frame, issues the login or the registration check, then yields every frame until
	/// success sets the state. The error callbacks change scene instead.
	/// </summary>
	private System.Collections.IEnumerator CheckUserRegistered()
	{
		m_eState_CheckUserRegistered = eAPIState.None;
		yield return null;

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

		while (m_eState_CheckUserRegistered == eAPIState.None) yield return null;
		yield return null;
	}

	private void ReqNELogin()
	{
		Debug.LogFormat("[{0}][ReqNELogin]", this);
		SGT.API.ReqNELogin(OnRecvNELogin, OnErrorNELogin);
	}

	private void OnRecvNELogin()
	{
		Debug.LogFormat("[{0}][OnRecvNELogin]", this);

		if (string.IsNullOrEmpty(SGT.API.NEIDConflicted))
			ReqRequest();
		else
			ReqGetChoiceUser(SGT.API.NEIDConflicted);
	}

	/// <summary>
	/// Unlike the select-mode screen, a login failure goes straight to the select-mode scene
	/// without a popup.
	/// </summary>
	private void OnErrorNELogin()
	{
		Debug.LogFormat("[{0}][OnErrorNELogin]", this);
		GoToSelectModeScene();
	}

    private void ReqRequest()
    {
        SGT.API.ReqRequest(OnRecvRequest, OnErrorRequest);
    }

    private void OnRecvRequest(main.initReturn _initReturn)
    {
		ReqCheckUserRegister();

        // 로그인 & RNG City 맵 로딩 완료 타임 로그
        SGT.Analytics.LogPerformanceTime(TsLatencyMeasureSteps.EndGameServerLoginTime);
    }

    private void OnErrorRequest(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
    {
		GoToSelectModeScene();
    }

    private void ReqCheckUserRegister()
	{
		SGT.API.ReqCheckUserRegister(OnRecvCheckUserRegister, OnErrorCheckUserRegister);
	}

	private void OnRecvCheckUserRegister(user.userLoginReturn onRecv)
	{
        m_eState_CheckUserRegistered = eAPIState.OnRecv;
	}

	private void OnErrorCheckUserRegister(common.errorRetCode onError, bool _bUseOpenPopup)
	{
        // Code 998 goes to the title scene. Every other code goes to select mode.
        switch (onError.Code)
        {
            case 998:
                GoToTitleScene();
                break;
			default:
				GoToSelectModeScene();
                break;
        }
    }

    private void ReqGetChoiceUser(string _strChoiceUUID)
    {
        SGT.API.ReqGetChoiceUser(_strChoiceUUID, OnRecv_GetChoiceUser, OnError_GetChoiceUser);
    }
    private void OnRecv_GetChoiceUser(user.getChoiceUserReturn data)
    {
        GoToSelectAccountScene();
    }

    /// <summary>
    /// Offers only Retry, so the player cannot leave this popup except by retrying.
    /// </summary>
    private void OnError_GetChoiceUser(common.errorRetCode err, bool _bIsOpeoPopup)
    {
        SGT.UIMain.OpenPopup(TsUIMessageBoxManager.eByttonType.Retry,
                        eSystemStringType.Common_RetryGetConflictedID,
                        RetriveReqGetChoiceUser);
    }

    private void RetriveReqGetChoiceUser()
    {
        ReqGetChoiceUser(SGT.API.PmangPlusIDConflicted);
    }

    /// <summary>
    /// Cancel quits the application.
    /// </summary>
    private void OnCancel()
    {
        TsUtil.Quit();
    }

	private void LogScreen()
	{
        SGT.Analytics.LogScreen("Splash", string.Empty, string.Empty);
    }

	private void LogDeviceModel()
	{
		SGT.Analytics.LogEvent("DeviceModel", TsUtil.GetDeviceModel(), TsUtil.GetDeviceType());
	}

	public void OnUIEventGoToNextScene()
	{
		Debug.Log("OnUIEventGoToNextScene()");
		GoToNextScene();
	}
}
