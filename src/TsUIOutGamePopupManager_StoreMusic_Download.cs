/*
 * Shows a popup that downloads one song's asset files and reports progress on a slider and a
 * percent label. SetPopup stores the item and the OK and cancel callbacks, and each OnEnable
 * restarts the sequence through Initialize. RunDownLoadingProgress then picks a coroutine from
 * SGT.Global.ResourceLoadType. The asset-bundle coroutine works through the asset types one stage
 * at a time: it asks SGT.File for a version check, and the matching callback either starts a
 * download or marks the stage Succeeded. The download callbacks write m_callbackEvent and
 * m_fProgress, which the coroutine polls every frame. A final validity check then chooses between
 * OnEvent_OK and OnEvent_Close.
 */
using UnityEngine;
using System.Collections;
using System;

public class TsUIOutGamePopupManager_StoreMusic_Download : TsUIOutGamePopupManager_Base
{
	/// <summary>
	/// Status line (downloading, downloaded, failed); SetTitle wraps it in bold.
	/// </summary>
	public UILabel m_labelTitle;
	public UILabel m_labelMusicTitle;

	public UISlider m_sliderProgress;
	public UILabel m_labelDownloading;
	public UILabel m_labelProgress;

	/// <summary>
	/// Ad notice object and the banner tween that PlayTween slides in.
	/// </summary>
	public GameObject m_goADNotice;
	public TweenPosition m_tweenAD;

	/// <summary>
	/// Captured in Awake so ResetTween can put the banner back at its start position after a tween
	/// has moved it.
	/// </summary>
	Vector3 m_tweenAD_FromPosition = Vector3.zero;
	Vector3 m_tweenAD_ToPosition = Vector3.zero;
	
	private TsMusicItemData m_cMusicItemData;
	/// <summary>
	/// Seconds of simulated progress in Local_Resource mode; at 10, the bar reads 50% after 5 real
	/// seconds.
	/// </summary>
	public float m_fMaxStandByTime = 10f;
	/// <summary>
	/// Length of the fake lead-in in the dummy-time variant, which fills the first 20% of the bar.
	/// </summary>
	float m_fMaxStandByDummyTime = 2f;

	/// <summary>
	/// Download fraction from 0 to 1, written by the download callbacks as progress * 0.01 and read
	/// by the polling loops.
	/// </summary>
	float m_fProgress;

	/// <summary>
	/// Handshake with the callbacks: each stage sets InProgress and waits until a callback stores
	/// Succeeded or Failed. Either result ends the wait, and only the final check decides the
	/// outcome.
	/// </summary>
	TsDownloadEvents m_callbackEvent = TsDownloadEvents.InProgress;
	/// <summary>
	/// Keeps PlayAD to one call per run; Initialize clears it.
	/// </summary>
	bool m_bExcuteAD = false;
	bool m_bFinishedAD = false;
	/// <summary>
	/// These time only the PlayData stage; OnLogDownloadTime reports the difference.
	/// </summary>
	float m_fDownLoadStartTime = 0f;
	float m_fDownLoadEndTime = 0f;
	float m_fDownloadTerm = 0f;

	/// <summary>
	/// Filled lazily by ConfirmMusicFile and ConfirmBGAFile.
	/// </summary>
	MusicTable m_cMusicTable = null;

	/// <summary>
	/// Defaults that InitSystemString replaces with localized text on every enable.
	/// </summary>
	string m_strDownload_AD = "An advertisement video will be played\nwhile downloading this song.";
	string m_strDownloading = "Downloading..";
	string m_strDownloaded = "Downloaded.";
	string m_strDownload_Failed = "Download Failed.";

	void Awake()
	{
		// Needs m_tweenAD assigned in the inspector, since it is read before any other setup.
		m_tweenAD_FromPosition = m_tweenAD.from;
		m_tweenAD_ToPosition = m_tweenAD.to;
	}
	// Use this for initialization
	void Start () 
	{
	
	}

	/// <summary>
	/// Every enable starts a fresh download run from 0%.
	/// </summary>
	void OnEnable()
	{
		Initialize();
	}
	
	void OnDisable()
	{
		// Stops the polling coroutine, so a re-enabled popup starts over instead of resuming.
		StopAllCoroutines();
	}

	void Initialize()
	{
		InitSystemString();

		// Hides the banner before the new run starts, in case a previous run slid it in.
		ResetTween();

		m_bExcuteAD = false;

		SetProgress(0f);
		RunDownLoadingProgress();
	}

	void InitSystemString()
	{
		m_strDownload_AD = TsUtil.GetSystemString( eSystemStringType.OutGame_Download_AD );
		m_strDownloading = TsUtil.GetSystemString( eSystemStringType.OutGame_Downloading );
		m_strDownloaded = TsUtil.GetSystemString( eSystemStringType.OutGame_Downloaded );
		m_strDownload_Failed = TsUtil.GetSystemString( eSystemStringType.OutGame_Download_Failed );
	}

	void CheckStartTime()
	{
         // realtimeSinceStartup ignores Time.timeScale, so the measured time holds even if the
         // game is paused or slowed.
         m_fDownLoadStartTime = Time.realtimeSinceStartup;
	}

	void CheckEndTime()
	{
        m_fDownLoadEndTime = Time.realtimeSinceStartup;
		// Example: start 12.0, end 15.5 gives a term of 3.5 seconds.
		m_fDownloadTerm = m_fDownLoadEndTime - m_fDownLoadStartTime;
	}

	void ResetTween()
	{
		Debug.Log ("ResetTween");
		// Snaps the tween to its start pose, then disables it so it does not play on its own.
		m_tweenAD.Sample(0f, true);
		m_tweenAD.enabled = false;
		m_tweenAD.transform.localPosition = m_tweenAD_FromPosition;
	}

	void PlayTween()
	{
		Debug.Log ("PlayTween");
		// Enabled before sampling so PlayForward runs from factor 0 every time.
		m_tweenAD.enabled = true;
		m_tweenAD.Sample(0f, true);
		m_tweenAD.PlayForward();
	}

	#region Set Download Popup
	/// <summary>
	/// The item and callbacks are assigned between the two ActivateMine calls.
	/// RunDownLoadingProgress reads m_cMusicItemData without a null check, so the item must be set
	/// before this component is enabled.
	/// </summary>
	public override void SetPopup(ref TsMusicItemData _cMusicItemData, Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null)
	{
		ActivateMine(false);

		m_cMusicItemData = _cMusicItemData;
		m_onOK = _onOK;
		m_onCancel = _onCancel;
		m_onExtend_1 = _onExtend_1;

		// 광고?
		SetAdNotice(m_cMusicItemData.m_bBuyAD);

		SetProgress(0f);
		ActivateMine(true);
	}

	void SetAdNotice(bool _bBuyAD)
	{
		Debug.Assert(null != m_goADNotice);

		TsUtil.Activate(m_goADNotice, _bBuyAD);
	}

	void SetTitle(string _strTitle)
	{
		Debug.Assert(null != m_labelTitle);
		// The NGUI [b] markup renders the status text in bold.
		m_labelTitle.text = string.Format("[b]{0}[/b]", _strTitle);
	}

	void SetMusicTitle(string _strMusicTitle)
	{
		Debug.Assert(null != m_labelMusicTitle);
		m_labelMusicTitle.text = string.Format("{0}", _strMusicTitle);
	}

	void SetDownloading(string _strDownloading )
	{
		Debug.Assert( null != m_labelDownloading );

		m_labelDownloading.text = _strDownloading;
	}
	#endregion

	#region Download Control
	void RunDownLoadingProgress()
	{
		Debug.LogFormat("[m_cMusicItemData.m_iMusicIndex] {0}", m_cMusicItemData.m_iMusicIndex);
		
		UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
		UserMusicData cUserMusicData = null;
		
		if(null != cUserMusicTable)
		{
			cUserMusicData = cUserMusicTable.GetUserMusicData(m_cMusicItemData.m_iMusicIndex);
		}
		
		// The song title stays blank until the coroutine has finished initializing the bundle
		// server.
		SetTitle(m_strDownloading);
		SetMusicTitle(string.Empty);
		
		// 광고 숨기기
		SetAdNotice(false);
		
		// Both asset-bundle modes share one coroutine. Any other load type starts nothing, and the
		// bar stays at 0%.
		switch (SGT.Global.ResourceLoadType)
		{
		case eResourceLoadType.Local_Resource:
			StartCoroutine( RunDownLoadingProgress_Resources() );
			break;
		case eResourceLoadType.Local_AssetBundle:
			StartCoroutine( RunDownLoadingProgress_AssetBundle() );
			break;
		case eResourceLoadType.Server_AssetBundle:
			
			StartCoroutine( RunDownLoadingProgress_AssetBundle() );
			break;
		}
	}

	/// <summary>
	/// Splits the bar into stages: PlayData 0–90%, Image 90–93%, WideImage 93–97%, PreListening
	/// 97–100%. Example: a PlayData report of 50 gives m_fProgress 0.5, Lerp(0, 0.9, 0.5) = 0.45,
	/// and the label shows 45%.
	/// </summary>
	IEnumerator RunDownLoadingProgress_AssetBundle()
	{
		if(m_cMusicItemData == null)
			yield break;
		
		// Waits for the bundle server setup before any version check runs.
		yield return StartCoroutine( SGT.Bundle.Initialize_Server() );
		
		yield return new WaitForSeconds( 0.5f );

		m_fProgress = 0f;


		SetMusicTitle(m_cMusicItemData.m_strTitle);

		//-----------------------------------------------
		// 1. Check PlayData
		//-----------------------------------------------
		m_callbackEvent = TsDownloadEvents.InProgress;
		
		// 혹시모를 파일 잘못된것을 삭제하고 다운로드 한다.
		if (SGT.File.ExistsMusicAnyOne(m_cMusicItemData.m_strMusicName, m_cMusicItemData.m_bUseMovie))
		{
			// Deletes the existing files and clears the table flags, so the song is not treated as
			// present while it downloads again.
			SGT.File.DeleteMusic(m_cMusicItemData.m_strMusicName);
			ConfirmMusicFile( m_cMusicItemData.m_iMusicIndex, false );
			if(m_cMusicItemData.m_bUseMovie)
				ConfirmBGAFile( m_cMusicItemData.m_iMusicIndex, false );
		}
		
		yield return null;
		
		// 시작 시간을 기록한다.
		CheckStartTime();
		
		m_callbackEvent = TsDownloadEvents.InProgress;
		
		// OnVersionCheckCallback either starts the PlayData download or sets Succeeded at once.
		// The loop ends on Succeeded or Failed.
		SGT.File.CheckLatestInMusic(OnVersionCheckCallback, m_cMusicItemData.m_strMusicName, TsMusicAssetType.PlayData);
		while (TsDownloadEvents.InProgress == m_callbackEvent)
		{
			SetProgress(Mathf.Lerp( 0f, 0.9f, m_fProgress ));
			yield return null;
		}
		
		// 끝난 시간을 기록한다.
		CheckEndTime();
		
		yield return new WaitForSeconds( 0.5f );
		
		//-----------------------------------------------
		// 2. Check Image
		//-----------------------------------------------
		m_callbackEvent = TsDownloadEvents.InProgress;
		
		// Same handshake as PlayData, with its own version callback.
		SGT.File.CheckLatestInMusic(OnVersionCheckCallback_Image, m_cMusicItemData.m_strMusicName, TsMusicAssetType.Image);
		
		yield return null;
		
		while (TsDownloadEvents.InProgress == m_callbackEvent)
		{
			SetProgress(Mathf.Lerp( 0.9f, 0.93f, m_fProgress ));
			yield return null;
		}

		//-----------------------------------------------
		// 3. Check WideImage
		//-----------------------------------------------
		m_callbackEvent = TsDownloadEvents.InProgress;
		
		SGT.File.CheckLatestInMusic(OnVersionCheckCallback_WideImage, m_cMusicItemData.m_strMusicName, TsMusicAssetType.WideImage);
		
		yield return null;
		
		while (TsDownloadEvents.InProgress == m_callbackEvent)
		{
			SetProgress(Mathf.Lerp( 0.93f, 0.97f, m_fProgress ));
			yield return null;
		}
				
		//-----------------------------------------------
		// 4. Check PreListening
		//-----------------------------------------------
		m_callbackEvent = TsDownloadEvents.InProgress;
		
		SGT.File.CheckLatestInMusic(OnVersionCheckCallback_PreListening, m_cMusicItemData.m_strMusicName, TsMusicAssetType.PreListening);
		
		yield return null;
		
		while (TsDownloadEvents.InProgress == m_callbackEvent)
		{
			SetProgress(Mathf.Lerp( 0.97f, 1f, m_fProgress ));
			yield return null;
		}

		// Forces 100%, because the last Lerp may stop short of 1.
		SetProgress(1f);
		
		yield return null;
		
		// The version is saved before the validity check, whatever its result.
		SGT.File.SaveMusicVersion(m_cMusicItemData.m_strMusicName, m_cMusicItemData.m_iMusicVersion);



		//-----------------------------------------------
		// 5. 최종 체크 하기
		//-----------------------------------------------
		if (TsUtil.IsValidDownloadFileByAllTypeInMusic(m_cMusicItemData, false))
		{
			UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
			
			if(null != cUserMusicTable)
			{
				// After a valid download, the user table re-marks this song's download index and
				// the item and music table record the file as present.
				cUserMusicTable.RemarkDownloadIndex(m_cMusicItemData.m_iMusicIndex);
			}
			
			m_cMusicItemData.m_bHasMusicFile = true;
			ConfirmMusicFile( m_cMusicItemData.m_iMusicIndex, true );

			yield return null;
			
			SetTitle(m_strDownloaded);
			
			// The one-second pause keeps "Downloaded." on screen before the OK callback closes the
			// flow.
			yield return new WaitForSeconds(1f);
			
			OnEvent_OK();
		}
		else
		{
			yield return null;
			
			SetTitle(m_strDownload_Failed);
			
			yield return null;
			
			// On failure, removes any partial files so the next attempt starts clean, then
			// cancels.
			if (SGT.File.ExistsMusicAnyOne(m_cMusicItemData.m_strMusicName, m_cMusicItemData.m_bUseMovie))
			{
				SGT.File.DeleteMusic(m_cMusicItemData.m_strMusicName);
			}
			
			yield return new WaitForSeconds(1f);
			
			OnEvent_Close();
		}
	}

	/// <summary>
	/// If MusicTable cannot be found, the update is silently skipped.
	/// </summary>
	void ConfirmMusicFile( int _iMusicIndex, bool _bActive )
	{
		if(null == m_cMusicTable)
		{
			m_cMusicTable = SGT.Table.GetTable<MusicTable>();
		}
		
		if(null != m_cMusicTable)
		{
			m_cMusicTable.ConfirmMusicFile( _iMusicIndex, _bActive );
		}
	}

	void ConfirmBGAFile( int _iMusicIndex, bool _bActive )
	{
		if(null == m_cMusicTable)
		{
			m_cMusicTable = SGT.Table.GetTable<MusicTable>();
		}
		
		if(null != m_cMusicTable)
		{
			m_cMusicTable.ConfirmBGAFile( _iMusicIndex, _bActive );
		}
	}

	/// <summary>
	/// First fills 0–20% over m_fMaxStandByDummyTime real seconds (1 s of 2 gives 10%). PlayData
	/// without a movie then maps to 0.2 + progress, clamped to [0.2, 1]. With a movie it maps to
	/// 0.2 + progress/2, capped at 0.5, and BGA maps to 0.5 + progress/2, capped at 0.9. Example: a
	/// BGA report of 40 gives 0.7.
	/// </summary>
	IEnumerator RunDownLoadingProgress_AssetBundle_withDummyTime()
	{
		if(m_cMusicItemData == null)
			yield break;

		yield return StartCoroutine( SGT.Bundle.Initialize_Server() );

		yield return new WaitForSeconds( 0.5f );

		m_fProgress = 0f;
		
		// Dummy Time 부여
		float fStartTime = Time.realtimeSinceStartup;
		float fCurrentTime = 0f;
		float fAddValue = 0f;


		while (fCurrentTime < m_fMaxStandByDummyTime)
		{
			fCurrentTime = Time.realtimeSinceStartup - fStartTime;
			fAddValue = fCurrentTime / m_fMaxStandByDummyTime;

			SetProgress(fAddValue * 0.2f );

			yield return null;
		}

		fAddValue = 0.2f;

		// 무료곡이고, 광고가 필요한 곡이고, 아직 광고중이 아닐때
		if(m_cMusicItemData.m_eGoodsBuyType == eGoodsBuyType.FREE &&
		   m_cMusicItemData.m_bBuyAD == true &&
		   m_bExcuteAD == false &&
		   0.2f <= m_fProgress + fAddValue)
		{
			// 광고 체크
			m_bFinishedAD = false;
			PlayAD();
		}
		
		while (false == m_bFinishedAD)
		{
			yield return null;
		}
		
		//-----------------------------------------------
		// 1. Check PlayData
		//-----------------------------------------------
		m_callbackEvent = TsDownloadEvents.InProgress;
		
		// 혹시모를 파일 잘못된것을 삭제하고 다운로드 한다.
		if (SGT.File.ExistsMusicAllType(m_cMusicItemData.m_strMusicName, false))
		{
			SGT.File.DeleteMusic(m_cMusicItemData.m_strMusicName);
		}

		yield return null;

		// 시작 시간을 기록한다.
		CheckStartTime();

		m_callbackEvent = TsDownloadEvents.InProgress;

		SGT.File.CheckLatestInMusic(OnVersionCheckCallback, m_cMusicItemData.m_strMusicName, TsMusicAssetType.PlayData);
		while (TsDownloadEvents.InProgress == m_callbackEvent)
		{
			if(m_cMusicItemData.m_bUseMovie == false)
				SetProgress( Mathf.Clamp(m_fProgress + fAddValue, fAddValue, 1f) );
			else
				SetProgress( Mathf.Clamp(m_fProgress/2f + fAddValue, fAddValue, 0.5f) );
			yield return null;
		}

		// 끝난 시간을 기록한다.
		CheckEndTime();

		//-----------------------------------------------
		// 2. Check BGA
		//-----------------------------------------------
		if(m_cMusicItemData.m_bUseMovie)
		{
			// Zeroed so the BGA slice starts at 50% rather than carrying over the PlayData
			// fraction.
			m_fProgress = 0f;

			m_callbackEvent = TsDownloadEvents.InProgress;
			
			SGT.File.DownloadAssetBundleInMusic(OnDownloadEvent_BGA, m_cMusicItemData.m_strMusicName, TsMusicAssetType.BGA);
			while (TsDownloadEvents.InProgress == m_callbackEvent)
			{
				SetProgress(Mathf.Clamp(m_fProgress/2f + 0.5f, 0.5f, 0.9f));
				yield return null;
			}
		}

		yield return new WaitForSeconds( 0.5f );

		//-----------------------------------------------
		// 3. Check Image
		//-----------------------------------------------
		m_callbackEvent = TsDownloadEvents.InProgress;

		SGT.File.CheckLatestInMusic(OnVersionCheckCallback_Image, m_cMusicItemData.m_strMusicName, TsMusicAssetType.Image);
		
		yield return null;
		
		while (TsDownloadEvents.InProgress == m_callbackEvent)
		{
			yield return null;
		}

		SetProgress(0.93f);

		//-----------------------------------------------
		// 4. Check WideImage
		//-----------------------------------------------
		m_callbackEvent = TsDownloadEvents.InProgress;

		SGT.File.CheckLatestInMusic(OnVersionCheckCallback_WideImage, m_cMusicItemData.m_strMusicName, TsMusicAssetType.WideImage);

		yield return null;

		while (TsDownloadEvents.InProgress == m_callbackEvent)
		{
			yield return null;
		}

		SetProgress(0.97f);

		//-----------------------------------------------
		// 5. Check PreListening
		//-----------------------------------------------
		m_callbackEvent = TsDownloadEvents.InProgress;
		
		SGT.File.CheckLatestInMusic(OnVersionCheckCallback_PreListening, m_cMusicItemData.m_strMusicName, TsMusicAssetType.PreListening);

		yield return null;
		
		while (TsDownloadEvents.InProgress == m_callbackEvent)
		{
			yield return null;
		}

		SetProgress(1f);

		yield return null;

		OnEvent_OK();
	}

	/// <summary>
	/// Downloads nothing. The bar fills linearly over m_fMaxStandByTime real seconds (2.5 s of 10
	/// reads 25%), then the run reports OK. If m_fMaxStandByTime is 0, the loop is skipped and the
	/// bar jumps to 100%.
	/// </summary>
	IEnumerator RunDownLoadingProgress_Resources()
	{
		// Dummy Time 부여
		float fStartTime = Time.realtimeSinceStartup;
		float fCurrentTime = 0f;
		float fValue = 0f;
		
		if(m_cMusicItemData == null)
			yield break;
		
		
		
		SetMusicTitle(m_cMusicItemData.m_strTitle);
		
		
		
		while (fCurrentTime < m_fMaxStandByTime)
		{
			fCurrentTime = Time.realtimeSinceStartup - fStartTime;
			fValue = fCurrentTime / m_fMaxStandByTime;
			
			// Clamps the overshoot on the last frame, when the elapsed time passes the limit.
			if (1f < fValue)
				fValue = 1f;
			
			SetProgress(fValue);
			
			
			// 광고 체크
			if( m_cMusicItemData.m_eGoodsBuyType == eGoodsBuyType.FREE &&
			   m_cMusicItemData.m_bBuyAD == true &&
			   m_bExcuteAD == false &&
			   0.2f <= m_fProgress)
			{
				// 광고 체크
				PlayAD();
			}
			
			yield return null;
		}

		SetProgress(1f);

		yield return null;

		SetTitle(m_strDownloaded);
		
		yield return new WaitForSeconds(1f);
		
		OnEvent_OK();
	}
	#endregion

	#region Util
	/// <summary>
	/// Sets the slider to the 0–1 fraction and the label to a rounded percent. Convert.ToInt32
	/// rounds halves to even, so 0.125 shows 12% and 0.375 shows 38%.
	/// </summary>
	void SetProgress(float _fValue)
	{
		Debug.Assert(null != m_labelProgress);
		Debug.Assert(null != m_sliderProgress);
		
		m_sliderProgress.value = _fValue;
		m_labelProgress.text = string.Format("{0}%", Convert.ToInt32(_fValue*100f));
	}
	#endregion

	#region Event
	/// <summary>
	/// Handles PlayData events: turns the 0–100 report into a fraction and stores the event that
	/// ends the polling loop.
	/// </summary>
	void OnDownloadEvent(TsDownloadEvents callbackEvent, int progress)
	{
		
		Debug.LogFormat("TestDownloadFiles Download Event( {0} ), progress ( {1} )", callbackEvent, progress);

		m_fProgress = progress * 0.01f;
		m_callbackEvent = callbackEvent;
		
		switch (callbackEvent)
		{
		case TsDownloadEvents.InProgress:
			break;
		case TsDownloadEvents.Succeeded:
			break;
		case TsDownloadEvents.Failed:
			break;
		}
	}

	/// <summary>
	/// Same as OnDownloadEvent, for the BGA download in the dummy-time variant.
	/// </summary>
	void OnDownloadEvent_BGA(TsDownloadEvents callbackEvent, int progress)
	{
		
		Debug.LogFormat("TestDownloadFiles Download Event( {0} ), progress ( {1} )", callbackEvent, progress);
		
		m_fProgress = progress * 0.01f;
		m_callbackEvent = callbackEvent;
		
		switch (callbackEvent)
		{
		case TsDownloadEvents.InProgress:
			break;
		case TsDownloadEvents.Succeeded:
			break;
		case TsDownloadEvents.Failed:
			break;
		}
	}
	
	/// <summary>
	/// The Image, WideImage and PreListening handlers store only the event, not the progress.
	/// </summary>
	void OnDownloadEvent_Image(TsDownloadEvents callbackEvent, int progress)
	{
		Debug.LogFormat("TestDownloadFiles Download Event Image( {0} ), progress ( {1} )", callbackEvent, progress);
		
		m_callbackEvent = callbackEvent;
		
		switch (callbackEvent)
		{
		case TsDownloadEvents.InProgress:
			break;
		case TsDownloadEvents.Succeeded:
			break;
		case TsDownloadEvents.Failed:
			break;
		}
	}

	void OnDownloadEvent_WideImage(TsDownloadEvents callbackEvent, int progress)
	{
		Debug.LogFormat("TestDownloadFiles Download Event Image( {0} ), progress ( {1} )", callbackEvent, progress);
		
		m_callbackEvent = callbackEvent;
		
		switch (callbackEvent)
		{
		case TsDownloadEvents.InProgress:
			break;
		case TsDownloadEvents.Succeeded:
			break;
		case TsDownloadEvents.Failed:
			break;
		}
	}
	
	void OnDownloadEvent_PreListening(TsDownloadEvents callbackEvent, int progress)
	{
		Debug.LogFormat("TestDownloadFiles Download Event PreListening( {0} ), progress ( {1} )", callbackEvent, progress);
		
		m_callbackEvent = callbackEvent;
		
		switch (callbackEvent)
		{
		case TsDownloadEvents.InProgress:
			break;
		case TsDownloadEvents.Succeeded:
			break;
		case TsDownloadEvents.Failed:
			break;
		}
	}
	
	/// <summary>
	/// If the PlayData asset is out of date, starts its download through OnDownloadEvent and logs
	/// an analytics event. Otherwise it marks the stage Succeeded, so the wait ends with no
	/// download.
	/// </summary>
	void OnVersionCheckCallback(bool isLatest)
	{
		if(m_cMusicItemData == null)
			return;
		
		Debug.LogFormat("TestDownloadFiles OnVersionCheckCallback  IsLatest( {0} )", isLatest);
		
		if (false == isLatest)
		{
			SGT.File.DownloadAssetBundleInMusic(OnDownloadEvent, m_cMusicItemData.m_strMusicName, TsMusicAssetType.PlayData);
			
			SGT.Analytics.LogEvent("OutGame", "Download_Music", m_cMusicItemData.m_strTitle);
		}
		else
		{
			m_callbackEvent = TsDownloadEvents.Succeeded;
		}
	}
	
	/// <summary>
	/// Ignores isLatest and always starts the BGA download.
	/// </summary>
	void OnVersionCheckCallback_BGA(bool isLatest)
	{
		if(m_cMusicItemData == null)
			return;
		
		SGT.File.DownloadAssetBundleInMusic(OnDownloadEvent_BGA, m_cMusicItemData.m_strMusicName, TsMusicAssetType.BGA);
	}

	/// <summary>
	/// The Image, WideImage and PreListening version callbacks follow the PlayData pattern, each
	/// routing to its own download handler.
	/// </summary>
	void OnVersionCheckCallback_Image(bool isLatest)
	{
		if(m_cMusicItemData == null)
			return;
		
		Debug.LogFormat("TestDownloadFiles OnVersionCheckCallback_Image  IsLatest( {0} )", isLatest);
		
		if (false == isLatest)
		{
			SGT.File.DownloadAssetBundleInMusic(OnDownloadEvent_Image, m_cMusicItemData.m_strMusicName, TsMusicAssetType.Image);
		}
		else
		{
			m_callbackEvent = TsDownloadEvents.Succeeded;
		}
	}

	void OnVersionCheckCallback_WideImage(bool isLatest)
	{
		if(m_cMusicItemData == null)
			return;
		
		Debug.LogFormat("TestDownloadFiles OnVersionCheckCallback_WideImage  IsLatest( {0} )", isLatest);
		
		if (false == isLatest)
		{
			SGT.File.DownloadAssetBundleInMusic(OnDownloadEvent_WideImage, m_cMusicItemData.m_strMusicName, TsMusicAssetType.WideImage);
		}
		else
		{
			m_callbackEvent = TsDownloadEvents.Succeeded;
		}
	}
	
	void OnVersionCheckCallback_PreListening(bool isLatest)
	{
		if(m_cMusicItemData == null)
			return;
		
		Debug.LogFormat("TestDownloadFiles OnVersionCheckCallback_PreListening  IsLatest( {0} )", isLatest);
		
		if (false == isLatest)
		{
			SGT.File.DownloadAssetBundleInMusic(OnDownloadEvent_PreListening, m_cMusicItemData.m_strMusicName, TsMusicAssetType.PreListening);
		}
		else
		{
			m_callbackEvent = TsDownloadEvents.Succeeded;
		}
	}

	/// <summary>
	/// Setting m_bExcuteAD stops the per-frame ad checks from calling this again during the same
	/// run.
	/// </summary>
	void PlayAD()
	{
		m_bExcuteAD = true;

		// 배너 광고 보여주기
		PlayTween();

		Debug.LogFormat( "#ad Single.Global.PlayAD(OnAdFinish, 10f)" );
	}

	#endregion

	#region Button
	#region OutGamePopup Default Event
	/// <summary>
	/// The base OK handling runs first, then the PlayData download time is logged.
	/// </summary>
	void OnEvent_OK()
	{
		OnUIEventOK();

		OnLogDownloadTime();
		OnLogDownloadMusic();
	}

	void OnEvent_Close()
	{
		OnUIEventCancel();
	}
	#endregion

	void OnLogDownloadTime()
	{
		TsUtil.LogDownloadMusicTerm(m_cMusicItemData.m_strMusicName, m_fDownloadTerm);
	}

	void OnLogDownloadMusic()
	{
	}
	#endregion
	
	#region UIEvent
	/// <summary>
	/// Close button handler; takes the same cancel path as a failed download.
	/// </summary>
	public void OnUIEvent_Close()
	{
		UnityEngine.Debug.Log("OnUIEvent_Close()");
		
		OnEvent_Close();
	}
	#endregion
}
