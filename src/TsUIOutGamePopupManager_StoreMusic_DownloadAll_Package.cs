/*
 * Shows a popup that downloads, one song at a time, every song in a store package that is not yet
 * on the device, and updates a title, song name, count label and progress bar as it goes. SetPopup
 * stores the package data and calls ActivateMine off and then on. OnEnable runs Initialize, which
 * reads localized strings, builds the list from the server store list and starts a coroutine
 * chosen by the resource load type, so it relies on SetPopup having stored the package first. For
 * asset bundles, each song goes through four asset stages in a fixed order: play data, cover
 * image, wide image and preview. Each stage waits on m_callbackEvent, which the version-check and
 * download callbacks overwrite. When the list is done, the popup fires OK and logs a download
 * time, and disabling it stops the coroutines.
 */
using UnityEngine;
using System.Collections;
using main;

#region TsUIOutGamePopupManager_StoreMusic_DownloadAll_Package
public class TsUIOutGamePopupManager_StoreMusic_DownloadAll_Package : TsUIOutGamePopupManager_Base
{
	#region Define
	// Label
	public UILabel m_labelTitle;
	public UILabel m_labelMusicTitle;

	// Slider
	public UISlider m_sliderProgress;

	// Label
	public UILabel m_labelDownloading;
	public UILabel m_labelProgress;

	public UILabel m_labelDownloadCount;

	// Private
	TsStorePackageItemData m_cStorePackageItemData;
	
	/// <summary>
	/// Song being processed now. OnLogDownloadTime reads it after the loop, so the time it logs
	/// belongs to the last song handled.
	/// </summary>
	TsMusicItemData m_cCurrentMusicItemData;
	/// <summary>
	/// Fraction from 0 to 1, set from a percent by the play-data download handler as progress *
	/// 0.01. The wait loops map it into each stage's part of the bar.
	/// </summary>
	float m_fProgress;
	/// <summary>
	/// Shared wait flag. Each stage sets it to InProgress and polls it every frame until a callback
	/// writes Succeeded or Failed.
	/// </summary>
	TsDownloadEvents m_callbackEvent;

	// 다운로드 시간에 쓰이는 변수.
	float m_fDownLoadStartTime;
	float m_fDownLoadEndTime;
	/// <summary>
	/// Only the play-data stage is timed. The image and preview stages fall outside this term.
	/// </summary>
	float m_fDownloadTerm;

	MusicTable m_cMusicTable;

	/// <summary>
	/// Length in seconds of the simulated wait in the Resources path.
	/// </summary>
	public float m_fMaxStandByTime = 10f;
	float m_fMaxStandByDummyTime = 2f;
	#endregion	// Define

	#region List
	/// <summary>
	/// Songs still to download. It is rebuilt on every enable, so reopening the popup recomputes it
	/// from the files on disk.
	/// </summary>
	System.Collections.Generic.List<TsMusicItemData> m_listMusicItemDataList = new System.Collections.Generic.List<TsMusicItemData>();
	#endregion	// List

	#region SystemString
	/// <summary>
	/// Fallback texts that InitSystemString replaces with localized strings.
	/// </summary>
	string m_strDownloading = "Downloading..";
	string m_strDownloaded = "Downloaded.";
	string m_strDownload_Failed = "Download Failed.";
	#endregion	// SystemString

	#region Main
	void Awake()
	{
	}
	void Start()
	{
	}

	void OnEnable()
	{
		Initialize();
	}

	void OnDisable()
	{
		// Ends any stage wait in progress. Enabling the popup again rebuilds the list and starts
		// over from its first song.
		StopAllCoroutines();
	}
	#endregion	// Main

	#region Initialize
	void Initialize()
	{
		InitSystemString();

		InitDownloadMusicItemList();

		SetProgress(0f);

		// Shows "0/N" before the first song starts.
		SetDownloadCount(0, m_listMusicItemDataList.Count);

		RunDownLoadingProgress();
	}

	void InitSystemString()
	{
		m_strDownloading = TsUtil.GetSystemString(eSystemStringType.OutGame_Downloading);
		m_strDownloaded = TsUtil.GetSystemString(eSystemStringType.OutGame_Downloaded);
		m_strDownload_Failed = TsUtil.GetSystemString(eSystemStringType.OutGame_Download_Failed);
	}

	#region InitDownloadList
	void InitDownloadMusicItemList()
	{
		Debug.Assert(null != m_listMusicItemDataList);

		// Clearing here keeps songs from being added twice when the popup is enabled again.
		m_listMusicItemDataList.Clear();

		m_cCurrentMusicItemData = null;

		// 전체 다운로드의 경우는 로컬 데이터 상으로 값이 잡히지 않기 때문에,
		// 서버에 받은 데이터로 받을 타겟을 잡아준다.
		SetMusicList_Server();
	}

	/// <summary>
	/// For each store entry, looks up the music data and the language-specific info by music index.
	/// It adds the song only if ExistsMusicAllType reports that its files are missing. The list
	/// stays empty if there is no package or no store list.
	/// </summary>
	void SetMusicList_Server()
	{
		// store_list.music_idx

		if (null == m_cStorePackageItemData)
		{
			return;
		}

		MusicTable cMusicTable = SGT.Table.GetTable<MusicTable>();
		MusicInfoTable cMusicInfoTable = SGT.Table.GetTable<MusicInfoTable>();

		Debug.Assert(null != cMusicTable);
		Debug.Assert(null != cMusicInfoTable);

		int iMusicIndex = 0;

		MusicData musicData = null;
		MusicInfoData musicInfoData = null;

		System.Collections.Generic.Dictionary<short, main.newStoreListData> dicStoreListData = m_cStorePackageItemData.m_newStoreListRetDataInfo.Store_list;
		
		if (null == dicStoreListData)
		{
			Debug.LogError("dicPackageDetailList is null");
			return;
		}

		foreach (System.Collections.Generic.KeyValuePair<short, main.newStoreListData> store in dicStoreListData)
		{
			iMusicIndex = store.Value.Music_idx;

			musicData = cMusicTable.GetMusicData(iMusicIndex);
			musicInfoData = cMusicInfoTable.GetMusicInfoData(SGT.Global.Language, iMusicIndex);

			// 다운로드 해야할 항목은 받지 않을 수 없다.
			bool bExists = SGT.File.ExistsMusicAllType(ref musicData);
			if (!bExists)	// 파일이 없을 경우
			{
				m_listMusicItemDataList.Add(new TsMusicItemData(ref musicData, ref musicInfoData));
			}
		}
	}
	#endregion	// InitDownloadList
	#endregion	// Initialize

	#region CheckTime
	void CheckStartTime()
	{
		m_fDownLoadStartTime = Time.realtimeSinceStartup;
	}

	void CheckEndTime()
	{
		m_fDownLoadEndTime = Time.realtimeSinceStartup;
		m_fDownloadTerm = m_fDownLoadEndTime - m_fDownLoadStartTime;
	}
	#endregion	// CheckTime

	#region Override
	public override void SetPopup(ref TsStorePackageItemData _cStorePackageItemData, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null )
	{
		ActivateMine(false);

		// Initialize
		m_cStorePackageItemData = _cStorePackageItemData;

		// Event
		m_onOK = _onOK;
		m_onCancel = _onCancel;
		m_onExtend_1 = _onExtend_1;

		SetProgress(0f);

		ActivateMine(true);
	}
	#endregion	// Override

	#region Set
	void SetTitle(string _strTitle)
	{
		Debug.Assert(null != m_labelTitle);
		m_labelTitle.text = string.Format( "[b]{0}[/b]", _strTitle);
	}

	void SetMusicTitle(string _strMusicTitle)
	{
		Debug.Assert(null != m_labelMusicTitle);
		m_labelMusicTitle.text = string.Format("{0}", _strMusicTitle);
	}

	void SetDownloadCount(int _iCurrentCount, int _iMaxCount)
	{
		Debug.Assert(null != m_labelDownloadCount);
		m_labelDownloadCount.text = string.Format("{0}/{1}", _iCurrentCount, _iMaxCount);
	}

	void SetDownloading(string _strDownloading)
	{
		Debug.Assert(null != m_labelDownloading);
		m_labelDownloading.text = _strDownloading;
	}
	#endregion	// Set

	#region Run
	void RunDownLoadingProgress()
	{
		// Ticket purchases with the AD flag stop here. The popup keeps showing 0% and OK is not
		// fired.
		if (eGoodsBuyType.eGoodsBuyType_Ticket == m_cStorePackageItemData.m_eGoodsBuyType
			&& true == m_cStorePackageItemData.m_bBuyAD)
		{
			return;
		}

		SetTitle( m_strDownloading);

		SetMusicTitle(string.Empty);

		// Local_AssetBundle and Server_AssetBundle share one coroutine. Any other load type starts
		// nothing.
		switch (SGT.Global.ResourceLoadType)
		{
			case eResourceLoadType.Local_Resource:
				StartCoroutine(RunDownLoadingProgress_Resources());
				break;
			case eResourceLoadType.Local_AssetBundle:
				StartCoroutine(RunDownLoadingProgress_AssetBundle());
				break;
			case eResourceLoadType.Server_AssetBundle:
				StartCoroutine(RunDownLoadingProgress_AssetBundle());
				break;
		}
	}

	/// <summary>
	/// 패키지 정보에서 리스트를 다운로드를 한다.
	/// </summary>
	IEnumerator RunDownLoadingProgress_AssetBundle()
	{
		Debug.Assert(null != m_cStorePackageItemData);

		// The bundle system is initialized from the server before any version check, followed by a
		// half-second pause.
		yield return StartCoroutine( SGT.Bundle.Initialize_Server());
		yield return new WaitForSeconds(0.5f);

		UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();

		for (int i = 0; i < m_listMusicItemDataList.Count; ++i)
		{
			SetTitle(m_strDownloading);
			// The count is 1-based, so the second of three songs shows "2/3".
			SetDownloadCount( i + 1, m_listMusicItemDataList.Count);

			m_cCurrentMusicItemData = m_listMusicItemDataList[i];
			m_fProgress = 0f;

			SetMusicTitle(m_cCurrentMusicItemData.m_strTitle);

			m_callbackEvent = TsDownloadEvents.InProgress;

			// Existing files for the song are deleted and its music and BGA flags cleared, so the
			// stages below download it fresh.
			if(SGT. File.ExistsMusicAnyOne(m_cCurrentMusicItemData.m_strMusicName,m_cCurrentMusicItemData.m_bUseMovie))
			{
				SGT.File.DeleteMusic(m_cCurrentMusicItemData.m_strMusicName);

                ConfirmMusicFile(m_cCurrentMusicItemData.m_iMusicIndex, false);

                if(m_cCurrentMusicItemData.m_bUseMovie)
                {
                    ConfirmBGAFile(m_cCurrentMusicItemData.m_iMusicIndex, false);
                }
			}

			yield return 0;

			#region Start-PlayData
			CheckStartTime();

			m_callbackEvent = TsDownloadEvents.InProgress;
			// OnVersionCheckCallback either marks the stage Succeeded at once or starts a download
			// whose events update m_fProgress and m_callbackEvent.
			SGT.File.CheckLatestInMusic(OnVersionCheckCallback, m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.PlayData);

			while (TsDownloadEvents.InProgress == m_callbackEvent)
			{
				// Play data fills 0–90% of the bar. For example, a download event of 50 gives
				// m_fProgress 0.5, Lerp returns 0.45 and the label shows 45%.
				float fProgressValue = Mathf.Lerp(0f, 0.9f, m_fProgress);
				SetProgress(fProgressValue);

				yield return 0;
			}

			CheckEndTime();
			#endregion	// End-PlayData
			#region Start-Image
			yield return new WaitForSeconds(0.5f);

			m_callbackEvent = TsDownloadEvents.InProgress;
			SGT.File.CheckLatestInMusic(OnVersionCheckCallback_Image, m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.Image);
			yield return 0;

			while (TsDownloadEvents.InProgress == m_callbackEvent)
			{
				// The image handlers do not write m_fProgress, so this band uses whatever the
				// play-data stage left. A full play-data download leaves 1, showing 93% at once,
				// while an up-to-date one leaves 0, showing 90%.
				float fProgressValue = Mathf.Lerp(0.9f, 0.93f, m_fProgress);
				SetProgress(fProgressValue);

				yield return 0;
			}
			#endregion	// 표지용 이미지
			#region Start-WideImage
			m_callbackEvent = TsDownloadEvents.InProgress;
			SGT.File.CheckLatestInMusic(OnVersionCheckCallback_WideImage, m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.WideImage);
			yield return 0;

			// Like every stage loop, this ends on any non-InProgress event, including Failed, and
			// the next stage still runs.
			while (TsDownloadEvents.InProgress == m_callbackEvent)
			{
				float fProgressValue = Mathf.Lerp(0.93f, 0.97f, m_fProgress);
				SetProgress(fProgressValue);

				yield return 0;
			}
			#endregion	// 슬라이딩 이미지
			#region Start-PreListening
			m_callbackEvent = TsDownloadEvents.InProgress;
			SGT.File.CheckLatestInMusic(OnVersionCheckCallback_PreListening, m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.PreListening);
			yield return 0;

			while (TsDownloadEvents.InProgress == m_callbackEvent)
			{
				float fProgressValue = Mathf.Lerp(0.97f, 1f, m_fProgress);
				SetProgress(fProgressValue);

				yield return 0;
			}
			#endregion	// 미리듣기

			// The bar is forced to 100% whatever the outcome of the stages.
			SetProgress(1f);
			yield return 0;

			// The version is saved before the validity check and whether or not it passes.
			SGT.File.SaveMusicVersion(m_cCurrentMusicItemData.m_strMusicName, m_cCurrentMusicItemData.m_iMusicVersion);

			// The song counts as downloaded only if this check passes for all of its file types
			// together.
			if (TsUtil.IsValidDownloadFileByAllTypeInMusic(m_cCurrentMusicItemData))
			{
				if (null != cUserMusicTable)
				{
					// 음악을 받았으므로 인덱스를 여기에 보관한다.
					cUserMusicTable.RemarkDownloadIndex(m_cCurrentMusicItemData.m_iMusicIndex);
				}

				// 현재 다운로드 된 파일 정보를 갱신한다.
				m_cCurrentMusicItemData.m_bHasMusicFile = true;

				// Marks the music file present in MusicTable. The BGA flag is set only when
				// clearing on delete.
				ConfirmMusicFile(m_cCurrentMusicItemData.m_iMusicIndex, true);
				yield return 0;

				SetTitle(m_strDownloaded);	// 완료
				yield return 0;
			}
			else
			{
				yield return 0;

				SetTitle(m_strDownload_Failed);	// 다운로드에 실패했습니다.	
				yield return 0;

				// 다운로드에 실패했으면 그 음악은 지워준다.
				if (SGT.File.ExistsMusicAnyOne(m_cCurrentMusicItemData.m_strMusicName, m_cCurrentMusicItemData.m_bUseMovie))
				{
					SGT.File.DeleteMusic(m_cCurrentMusicItemData.m_strMusicName);

					ConfirmMusicFile(m_cCurrentMusicItemData.m_iMusicIndex, false);

					if (m_cCurrentMusicItemData.m_bUseMovie)
					{
						ConfirmBGAFile(m_cCurrentMusicItemData.m_iMusicIndex, false);
					}
				}

				yield return 0;
			}
		}

		// After the last song comes a one-second pause and then OK. With an empty list the loop is
		// skipped, but bundle initialization and OK still happen.
		yield return new WaitForSeconds(1f);
		
		OnEvent_OK();
	}

	/// <summary>
	/// Caches MusicTable on the first call. If the table is unavailable, the call does nothing.
	/// </summary>
	void ConfirmMusicFile(int _iMusicIndex, bool _bActive)
	{
		if (null == m_cMusicTable)
		{
			m_cMusicTable = SGT.Table.GetTable<MusicTable>();
		}
		
		if (null != m_cMusicTable)
		{
			m_cMusicTable.ConfirmMusicFile(_iMusicIndex, _bActive);
		}
	}

    void ConfirmBGAFile(int _iMusicIndex, bool _bActive)
    {
        if (null == m_cMusicTable)
        {
			m_cMusicTable = SGT.Table.GetTable<MusicTable>();
        }

        if (null != m_cMusicTable)
        {
            m_cMusicTable.ConfirmBGAFile(_iMusicIndex, _bActive);
        }
    }

	/// <summary>
	/// Downloads nothing and only fills the bar over m_fMaxStandByTime seconds. fStartTime and
	/// fCurrentTime are set once, before the loop, so only the first song waits. With 10 seconds
	/// and three songs, the first takes about 10 seconds and the others a frame each.
	/// </summary>
	IEnumerator RunDownLoadingProgress_Resources()
	{
		float fStartTime = Time.realtimeSinceStartup;
		float fCurrentTime = 0f;
		float fValue = 0f;

		Debug.Assert(null != m_listMusicItemDataList);

		for( int i = 0; i < m_listMusicItemDataList.Count; ++i)
		{
			SetDownloadCount(i + 1, m_listMusicItemDataList.Count);

			SetMusicTitle( m_listMusicItemDataList[i].m_strTitle);

			// 일단 테스트용이므로 이렇게 하자.
			while (fCurrentTime  < m_fMaxStandByTime)
			{
				fCurrentTime = Time.realtimeSinceStartup - fStartTime;
				// With 5 of 10 seconds elapsed, fValue is 0.5 and the label shows 50%. The clamp
				// below caps the overshoot on the last frame.
				fValue = fCurrentTime / m_fMaxStandByTime;

				if (1f < fValue)
				{
					fValue = 1f;
				}

				SetProgress(fValue);
				yield return 0;
			}

			SetProgress(1f);
			yield return 0;

			SetTitle(m_strDownloaded);	// 완료
		}

		yield return new WaitForSeconds(1f);
		
		OnEvent_OK();
	}

	void SetProgress(float _fValue)
	{
		Debug.Assert(null != m_labelProgress);
		Debug.Assert(null != m_sliderProgress);

		m_sliderProgress.value = _fValue;
		// Convert.ToInt32 rounds to the nearest whole percent, and exact halves go to the even
		// number.
		m_labelProgress.text = string.Format("{0}%", System.Convert.ToInt32(_fValue * 100));
	}
	#endregion	// Run

	#region Download Event
	/// <summary>
	/// The handler for play-data downloads. It converts the 0–100 percent to a fraction and stores
	/// the event. The switch cases are empty, so the event only matters through m_callbackEvent.
	/// </summary>
	void OnDownloadEvent(TsDownloadEvents callbackEvent, int progress)
	{
		Debug.LogFormat("TestDownloadFiles Download Event( {0} ), progress ( {1} )", callbackEvent, progress);

		// Save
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
	/// The same storing behavior as OnDownloadEvent: the percent becomes a fraction and the event
	/// is stored for the wait loop.
	/// </summary>
	void OnDownloadEvent_BGA(TsDownloadEvents callbackEvent, int progress)
	{
		Debug.LogFormat("TestDownloadFiles Download Event( {0} ), progress ( {1} )", callbackEvent, progress);

		// Save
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
	/// Stores only the event, so m_fProgress keeps its play-data value during this stage.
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
		Debug.LogFormat("TestDownloadFiles Download Event WideImage( {0} ), progress ( {1} )", callbackEvent, progress);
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
		Debug.LogFormat("TestDownloadFiles Download Event PreListening ( {0} ), progress ( {1} )", callbackEvent, progress);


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
	#endregion	// Download Event

	#region Callback
	/// <summary>
	/// If play data is out of date, starts its download and sends an analytics event with the
	/// package title. Otherwise it marks the stage Succeeded so the wait loop exits without
	/// downloading.
	/// </summary>
	void OnVersionCheckCallback(bool isLatest)
	{
		Debug.Assert(null != m_cStorePackageItemData);

		Debug.LogFormat("TestDownloadFiles OnVersionCheckCallback  IsLatest( {0} )", isLatest);

		if (!isLatest)
		{
			SGT.File.DownloadAssetBundleInMusic(OnDownloadEvent, m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.PlayData);
			SGT.Analytics.LogEvent("OutGame", "Download_Music", m_cStorePackageItemData.m_strTitle);
		}
		else
		{
			m_callbackEvent = TsDownloadEvents.Succeeded;
		}
	}

	/// <summary>
	/// The same decision for the cover image, without analytics.
	/// </summary>
	void OnVersionCheckCallback_Image(bool isLatest)
	{
		Debug.Assert(null != m_cStorePackageItemData);

		Debug.LogFormat("TestDownloadFiles OnVersionCheckCallback_Image  IsLatest( {0} )", isLatest);

		if (!isLatest)
		{
			SGT.File.DownloadAssetBundleInMusic(OnDownloadEvent_Image, m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.Image);
		}
		else
		{
			m_callbackEvent = TsDownloadEvents.Succeeded;
		}
	}

	/// <summary>
	/// The same decision for the wide image, without analytics.
	/// </summary>
	void OnVersionCheckCallback_WideImage(bool isLatest)
	{
		Debug.Assert(null != m_cStorePackageItemData);

		Debug.LogFormat("TestDownloadFiles OnVersionCheckCallback_WideImage  IsLatest( {0} )", isLatest);

		if (!isLatest)
		{
			SGT.File.DownloadAssetBundleInMusic(OnDownloadEvent_WideImage, m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.WideImage);
		}
		else
		{
			m_callbackEvent = TsDownloadEvents.Succeeded;
		}
	}

	/// <summary>
	/// The same decision for the preview audio, without analytics.
	/// </summary>
	void OnVersionCheckCallback_PreListening(bool isLatest)
	{
		Debug.Assert(null != m_cStorePackageItemData);

		Debug.LogFormat("TestDownloadFiles OnVersionCheckCallback_PreListening  IsLatest( {0} )", isLatest);

		if (!isLatest)
		{
			SGT.File.DownloadAssetBundleInMusic(OnDownloadEvent_PreListening, m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.PreListening);
		}
		else
		{
			m_callbackEvent = TsDownloadEvents.Succeeded;
		}
	}
	#endregion	// Callback

	#region OnEvent
	/// <summary>
	/// The OK callbacks run first, then the time is logged.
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
	#endregion	// OnEvent

	#region Log
	/// <summary>
	/// Returns early if no song was processed. Otherwise it logs the play-data time of the last
	/// song.
	/// </summary>
	void OnLogDownloadTime()
	{
		if (null == m_cCurrentMusicItemData)
		{
			return;
		}

		TsUtil.LogDownloadMusicTerm(m_cCurrentMusicItemData.m_strMusicName, m_fDownloadTerm);
	}

	void OnLogDownloadMusic()
	{
	}
	#endregion	// Log
	
	#region Event
	/// <summary>
	/// The public close entry. It goes to the cancel path through OnEvent_Close.
	/// </summary>
	public void OnUIEvent_Close()
	{
		Debug.Log("OnUIEvent_Close()");

		OnEvent_Close();
	}
	#endregion	// Event
}
#endregion	// TsUIOutGamePopupManager_StoreMusic_DownloadAll_Package
