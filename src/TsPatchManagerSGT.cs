/*
 * Runs the startup patch sequence as one chain of coroutines. It loads cached tables from
 * PlayerPrefs. When online with server-sourced tables it then logs in, fetches server lists one at
 * a time, refetches game tables only if the server's uptime stamp is newer than the saved one, and
 * downloads missing avatar bundles. It finishes by checking music files and switching scene. Each
 * server step follows one pattern: a Req method resets an eAPIState field to None and sends the
 * request, a callback sets OnRecv or OnError, and a coroutine polls every frame until the field
 * leaves None. Online errors open a retry popup and keep the state at None, so the sequence waits
 * until a retry succeeds, while offline errors end the wait.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// A singleton behaviour whose fields are shared between the sequence coroutine and the API
/// callbacks that write to them.
/// </summary>
public class TsPatchManagerSGT : TsMonoSingleton<TsPatchManagerSGT>
{
    /// <summary>
    /// Base fraction of the current stage; sub-steps add small offsets to it. For example, with
    /// base 0.3 the collection step reports 0.31, 0.32 and 0.33.
    /// </summary>
    private float m_fProgressValue = 0f;
    /// <summary>
    /// Each eAPIState field is the hand-off between one Req method's callbacks and the coroutine
    /// polling it; None means the reply has not arrived yet.
    /// </summary>
    private eAPIState m_eState_RunLogin;
    private eAPIState m_eState_GetCache;
    private eAPIState m_eState_MusicPointReview;
    private eAPIState m_eState_Main;
    private eAPIState m_eState_AvatarList;
    private eAPIState m_eState_TitleList;
    private eAPIState m_eState_ItemList;
    private eAPIState m_eState_LocalPushList;
    private eAPIState m_eState_GetAllPoint;
    private eAPIState m_eState_GetEventMain;
    private eAPIState m_eState_DownloadAvatar;
    /// <summary>
    /// Uptime stamps compared to decide whether the main game tables must be fetched again: local
    /// is read from saved data in LoadUptime, server is stored by the cache response.
    /// </summary>
    private int m_iLocalUptime = 0;
    private int m_iServerUptime = 0;
    /// <summary>
    /// Avatar entries whose download type is Download, cleared and rebuilt on each
    /// DownloadAvatarIfNeeded call.
    /// </summary>
    private List<AvatarListData> m_listAvatarList_DownloadType = new List<AvatarListData>();
    /// <summary>
    /// Subset of the list above whose bundle file is not on disk; its count decides each bundle's
    /// share of progress.
    /// </summary>
    private List<AvatarListData> m_listAvatarList_NeedDownload = new List<AvatarListData>();

    // User Data
    private eAPIState m_eState_SetUserGP = eAPIState.None;
    private eAPIState m_eState_BuyMusic;
    private eAPIState m_eState_UpdateScore;

    public override void OnInitialize()
    {
        Initialize();
    }

    public override void OnFinalize()
    {
    }

    /// <summary>
    /// Resets the login, cache, review and main states and both uptimes before starting the
    /// sequence, so a rerun begins from None.
    /// </summary>
    private void Initialize()
    {
        m_eState_RunLogin = eAPIState.None;
        m_eState_GetCache = eAPIState.None;
        m_eState_MusicPointReview = eAPIState.None;
        m_eState_Main = eAPIState.None;
        m_iLocalUptime = 0;
        m_iServerUptime = 0;

        StartCoroutine(RunPatchProcess());
    }

    /// <summary>
    /// Forwards to the patch UI only while its singleton exists; calls made before that are
    /// dropped, not queued.
    /// </summary>
    private void SetProgress(float _fValue)
    {
        if (TsMonoSingleton<TsUIPatchManagerSGT>.Exists)
        {
            SGT.UIPatch.SetProgress(_fValue);
        }
    }

    /// <summary>
    /// Each stage is awaited with yield return StartCoroutine, so stages run strictly in order, and
    /// a stage still waiting behind a retry popup holds back everything after it.
    /// </summary>
    private IEnumerator RunPatchProcess()
    {
        m_fProgressValue = 0f;
        SetProgress(m_fProgressValue);

        yield return null;

        // Apk 버전별로 다운받은 번들정보 파일 읽기.
        yield return StartCoroutine(TsMonoSingleton<TsAssetBundleManagerSGT>.Instance.Initialize_Server());
        yield return new WaitForSeconds(0.5f);

        // The progress base is still 0 here, so the PlayerPrefs loads move the bar up to 0.085
        // before it is set to 0.1.
        yield return StartCoroutine(LoadTableDataIfPossible(m_fProgressValue));

        m_fProgressValue = 0.1f;
        SetProgress(m_fProgressValue);

        yield return null;

        // Offline mode, or tables not loaded from the server, skips every network stage and goes
        // straight to the music file check, so only the PlayerPrefs tables loaded above are in
        // place.
        if (SGT.Global.UseOfflineMode == false &&
            (SGT.Global.TableLoadType == eTableLoadType.Server))
        {
            // 테이블 업로드할 것들 업로드
            yield return StartCoroutine(SGT.Data.CheckAndUploadRenewalInfo());

            m_fProgressValue = 0.2f;
            SetProgress(m_fProgressValue);

            // Run Login
            yield return StartCoroutine(RunLogin());

            m_fProgressValue = 0.3f;
            SetProgress(m_fProgressValue);

            // All later server stages run only when login ended in OnRecv; otherwise progress
            // jumps from 0.3 to 1.
            if (m_eState_RunLogin == eAPIState.OnRecv)
            {
                yield return StartCoroutine(LoadTable_CollectionList(m_fProgressValue));

                // Avatar List
                yield return StartCoroutine(LoadTable_AvatarList(m_fProgressValue));

                // Title List
                yield return StartCoroutine(LoadTable_TitleList(m_fProgressValue));

                // Item List
                yield return StartCoroutine(LoadTable_ItemList(m_fProgressValue));

                m_fProgressValue = 0.4f;
                SetProgress(m_fProgressValue);

                // Local Push
                yield return StartCoroutine(LoadTable_LocalPushList(m_fProgressValue));

                //음원포인트 리뷰
                yield return StartCoroutine(LoadTable_MusicPointReview(m_fProgressValue));

                m_fProgressValue = 0.5f;
                SetProgress(m_fProgressValue);

                // All Point
                yield return StartCoroutine(UpdateAllPoint(m_fProgressValue));

                // User Data
                yield return StartCoroutine(UpdateUserData(m_fProgressValue));

                // Event Main
                yield return StartCoroutine(UpdateGetEventMain(m_fProgressValue));

                m_fProgressValue = 0.6f;
                SetProgress(m_fProgressValue);


                // Get Uptime
                yield return StartCoroutine(LoadUptime());

                m_fProgressValue = 0.7f;
                SetProgress(m_fProgressValue);

                // Load Table Data If Need
                if (m_eState_GetCache == eAPIState.OnRecv)
                {
                    yield return StartCoroutine(LoadTableIfNeeded(m_fProgressValue));
                }

                m_fProgressValue = 0.8f;
                SetProgress(m_fProgressValue);

                // Download Avatar
                yield return StartCoroutine(DownloadAvatarIfNeeded(m_fProgressValue));

                m_fProgressValue = 0.9f;
                SetProgress(m_fProgressValue);
            }
        }

		// UserMusicTable에 있는 music 파일이 있는지 확인해서 그 데이타만 추가해 준다.
		yield return CheckHasAllMusicFileCoroutine();

        yield return null;

        m_fProgressValue = 1f;
        SetProgress(m_fProgressValue);

        yield return null;

        // MoveNextScene stops every coroutine on this object, so it has to stay the last step of
        // the sequence.
        MoveNextScene();
    }



	private void CheckHasAllMusicFile()
	{
		UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
		if(cUserMusicTable != null)
		{
			cUserMusicTable.CheckHasAllMusicFileCoroutine();
		}
	}


	/// <summary>
	/// Skips the check when no UserMusicTable is available; otherwise waits for the table's own
	/// coroutine to finish.
	/// </summary>
	private IEnumerator CheckHasAllMusicFileCoroutine()
	{
		UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
		if(cUserMusicTable != null)
		{
			yield return cUserMusicTable.CheckHasAllMusicFileCoroutine();
		}
	}

	/// <summary>
	/// Loads each cached table from PlayerPrefs in a fixed order, mostly yielding one frame between
	/// loads to spread the work. Progress rises in small steps from the given base up to base plus
	/// 0.085.
	/// </summary>
	private IEnumerator LoadTableDataIfPossible(float _fProgressValue)
	{
		SGT.Data.LoadTable_PlayerPrefs(TsDataManagerSGT.eKey.Key_DefaultSettingTable);
		yield return null;

		SetProgress(_fProgressValue + 0.005f);

		SGT.Data.LoadTable_PlayerPrefs(TsDataManagerSGT.eKey.Key_NoticeTable);
		yield return null;

		SetProgress(_fProgressValue + 0.01f);

		SGT.Data.LoadTable_PlayerPrefs(TsDataManagerSGT.eKey.Key_UserInfoTable);
		yield return null;

		SetProgress(_fProgressValue + 0.015f);

		SGT.Data.LoadTable_PlayerPrefs(TsDataManagerSGT.eKey.Key_UserMusicTable);
		yield return null;

		SetProgress(_fProgressValue + 0.02f);

		SGT.Data.LoadTable_PlayerPrefs(TsDataManagerSGT.eKey.Key_AlbumInfoTable);
		yield return null;

		SetProgress(_fProgressValue + 0.025f);

		SGT.Data.LoadTable_PlayerPrefs(TsDataManagerSGT.eKey.Key_AlbumTable);
		yield return null;

		SetProgress(_fProgressValue + 0.03f);

		SGT.Data.LoadTable_PlayerPrefs(TsDataManagerSGT.eKey.Key_MusicInfoTable);
		yield return null;

		SetProgress(_fProgressValue + 0.035f);

		SGT.Data.LoadTable_PlayerPrefs(TsDataManagerSGT.eKey.Key_MusicTable);
		yield return null;

		SetProgress(_fProgressValue + 0.04f);

		SGT.Data.LoadTable_PlayerPrefs(TsDataManagerSGT.eKey.Key_FavoriteDataTable);

		SetProgress(_fProgressValue + 0.05f);
		yield return null;

		SGT.Data.LoadTable_PlayerPrefs(TsDataManagerSGT.eKey.Key_ScoreDataTable);
		yield return null;

		SGT.Data.LoadTable_PlayerPrefs(TsDataManagerSGT.eKey.Key_ChallengeMissionListTable);

		SetProgress(_fProgressValue + 0.055f);
		yield return null;

		SGT.Data.LoadTable_PlayerPrefs(TsDataManagerSGT.eKey.Key_MusicReviewPointDataTable);
		SetProgress(_fProgressValue + 0.06f);
		yield return null;

		SGT.Data.LoadTable_PlayerPrefs(TsDataManagerSGT.eKey.Key_MusicReviewPointTable);
		SetProgress(_fProgressValue + 0.065f);

		yield return null;

		SGT.Data.LoadTable_PlayerPrefs(TsDataManagerSGT.eKey.Key_AvatarListTable);

		SetProgress(_fProgressValue + 0.07f);
		yield return null;

		SGT.Data.LoadTable_PlayerPrefs(TsDataManagerSGT.eKey.Key_UserAvatarTable);

		SetProgress(_fProgressValue + 0.075f);
		yield return null;

		SGT.Data.LoadTable_PlayerPrefs(TsDataManagerSGT.eKey.Key_LocalPushTable);

		SetProgress(_fProgressValue + 0.08f);
		yield return null;

		SGT.Data.LoadTable_PlayerPrefs(TsDataManagerSGT.eKey.Key_TitleListTable);

		SetProgress(_fProgressValue + 0.085f);
		yield return null;
	}

	/// <summary>
	/// Waits only on the login state. ReqRunLogin can set OnRecv synchronously when a login already
	/// exists, which ends the loop before the first frame.
	/// </summary>
	private IEnumerator RunLogin()
	{
		m_eState_RunLogin = eAPIState.None;
		ReqRunLogin();

		while (m_eState_RunLogin == eAPIState.None)
		{
			yield return null;
		}
	}

	/// <summary>
	/// Reads the saved uptime before the cache request, so ReqMain can later compare it with the
	/// server stamp that OnRecv(getCacheReturn) stores.
	/// </summary>
	private IEnumerator LoadUptime()
	{
		m_iLocalUptime = SGT.Data.Load_Uptime();
		Debug.LogFormat("[LocalUptime] {0}", m_iLocalUptime);
		m_eState_GetCache = eAPIState.None;
		ReqGetCache();

		while (m_eState_GetCache == eAPIState.None)
		{
			yield return null;
		}
	}

	/// <summary>
	/// On the 0.4 base the offsets give 0.44 and 0.45; the server data is copied into the table
	/// only when the request ended in OnRecv.
	/// </summary>
	private IEnumerator LoadTable_MusicPointReview(float _fProgressValue)
	{
		SetProgress(_fProgressValue + 0.04f);

		m_eState_MusicPointReview = eAPIState.None;
		ReqMusicPointReview();

		while (m_eState_MusicPointReview == eAPIState.None)
		{
			yield return null;
		}

		SetProgress(_fProgressValue + 0.05f);

		if (m_eState_MusicPointReview == eAPIState.OnRecv)
		{
			yield return StartCoroutine(LoadTableForServer_MusicPointReview(_fProgressValue));
		}
	}

	/// <summary>
	/// Reads the response held by the API layer, not a callback argument. A null response ends the
	/// coroutine without touching the table, and a failed load is only logged.
	/// </summary>
	private IEnumerator LoadTableForServer_MusicPointReview(float _fProgressValue)
	{
		music.getReviewPointReturn cGetReviewPointReturn = SGT.API.GetReviewPointReturn;
		if (cGetReviewPointReturn == null)
			yield break;

		yield return null;

		MusicReviewPointTable cTable = SGT.Table.GetTable<MusicReviewPointTable>();
		if (cTable.LoadServerData(cGetReviewPointReturn) == true)
		{
		}
		else
		{
			Debug.LogWarning("[MusicReviewPointTable] Load Fail.");
		}

		SetProgress(_fProgressValue + 0.05f);
		yield return null;
	}

	/// <summary>
	/// On the 0.3 base this reports 0.34 to 0.36, after the collection step's 0.31 to 0.33. It only
	/// waits for the reply and does no table work itself.
	/// </summary>
	private IEnumerator LoadTable_AvatarList(float _fProgressValue)
	{
		m_eState_AvatarList = eAPIState.None;

		SetProgress(_fProgressValue + 0.04f);

		ReqAvatarList();

		while (m_eState_AvatarList == eAPIState.None)
		{
			yield return null;
		}

		SetProgress(_fProgressValue + 0.05f);


		if (m_eState_AvatarList == eAPIState.OnRecv)
		{
		}

		SetProgress(_fProgressValue + 0.06f);
	}

	/// <summary>
	/// On the 0.3 base this reports 0.37 to 0.39.
	/// </summary>
	private IEnumerator LoadTable_TitleList(float _fProgressValue)
	{
		m_eState_TitleList = eAPIState.None;

		SetProgress(_fProgressValue + 0.07f);

		ReqTitleList();

		while (m_eState_TitleList == eAPIState.None)
		{
			yield return null;
		}

		SetProgress(_fProgressValue + 0.08f);


		if (m_eState_TitleList == eAPIState.OnRecv)
		{
		}

		SetProgress(_fProgressValue + 0.09f);
	}

	/// <summary>
	/// The small offsets 0.091 to 0.093 keep this stage below the 0.4 that follows. It finishes
	/// only after both store lists requested in ReqItemList have been received.
	/// </summary>
	private IEnumerator LoadTable_ItemList(float _fProgressValue)
	{
		m_eState_ItemList = eAPIState.None;

		SetProgress(_fProgressValue + 0.091f);

		ReqItemList();

		while (m_eState_ItemList == eAPIState.None)
		{
			yield return null;
		}

		SetProgress(_fProgressValue + 0.092f);


		if (m_eState_ItemList == eAPIState.OnRecv)
		{
		}

		SetProgress(_fProgressValue + 0.093f);
	}

	/// <summary>
	/// Uses a local state captured by the callback instead of a field. ReqGetCollection reports
	/// OnRecv even for an offline error, so this wait ends in both cases.
	/// </summary>
	private IEnumerator LoadTable_CollectionList(float _fProgressValue)
	{
		SetProgress(_fProgressValue + 0.01f);

		eAPIState apiSteate = eAPIState.None;
		ReqGetCollection((eAPIState recvApiState) =>
		{
			apiSteate = recvApiState;
		});

		while (apiSteate == eAPIState.None)
		{
			yield return null;
		}

		SetProgress(_fProgressValue + 0.02f);


		if (apiSteate == eAPIState.OnRecv)
		{
		}

		SetProgress(_fProgressValue + 0.03f);
	}

	private IEnumerator LoadTableForServer_AvatarList()
	{
		main.avatarListReturn cAvatarListReturn = SGT.API.AvatarListReturn;
		if (cAvatarListReturn == null)
			yield break;

		yield return null;

		AvatarListTable cAvatarListTable = SGT.Table.GetTable<AvatarListTable>();
		if (cAvatarListTable.LoadServerData(cAvatarListReturn) == true)
		{
		}
		else
		{
			Debug.LogWarning("[AvatarListTable] Load Fail.");
		}
	}

	/// <summary>
	/// With a saved uptime of 100 and a server uptime of 120, it requests the tables, loads them
	/// and saves 120. On the next launch 120 is not below 120, so it marks Main as OnError and
	/// returns without a request or a save.
	/// </summary>
	private IEnumerator LoadTableIfNeeded(float _fProgressValue)
	{
		m_eState_Main = eAPIState.None;

		int iLocalUptime = SGT.Data.Load_Uptime();
		if (m_iServerUptime <= iLocalUptime)
		{
			m_eState_Main = eAPIState.OnError;
			yield break;
		}

		SetProgress(_fProgressValue + 0.01f);

		ReqMain();

		while (m_eState_Main == eAPIState.None)
		{
			yield return null;
		}

		SetProgress(_fProgressValue + 0.02f);

		if (m_eState_Main == eAPIState.OnRecv)
		{
			yield return StartCoroutine(LoadTableForServer_Main(_fProgressValue));
		}

		SetProgress(_fProgressValue + 0.03f);

		// Uptime 
		SGT.Data.Save_Uptime(m_iServerUptime);
	}

	/// <summary>
	/// Fills six tables from sections of one main response, yielding a frame between each. A failed
	/// load logs a warning and the remaining tables still load. On the 0.7 base progress goes 0.74
	/// through 0.79.
	/// </summary>
	private IEnumerator LoadTableForServer_Main(float _fProgressValue)
	{
		main.mainReturn cMainReturn = SGT.API.MainReturn;
		if (cMainReturn == null)
			yield break;

		yield return null;

		DefaultSettingTable cDefaultSettingTable = SGT.Table.GetTable<DefaultSettingTable>();
		if (cDefaultSettingTable.LoadServerData(cMainReturn.Data.GameInfo.Default_setting) == true)
		{
		}
		else
		{
			Debug.LogWarning("[DefaultSettingTable] Load Fail.");
		}

		SetProgress(_fProgressValue + 0.04f);
		yield return null;

		NoticeTable cNoticeTable = SGT.Table.GetTable<NoticeTable>();
		if (cNoticeTable.LoadServerData(cMainReturn.Data.GameInfo.Notice) == true)
		{
		}
		else
		{
			Debug.LogWarning("[NoticeTable] Load Fail.");
		}

		SetProgress(_fProgressValue + 0.05f);
		yield return null;

		AlbumInfoTable cAlbumInfoTable = SGT.Table.GetTable<AlbumInfoTable>();
		if (cAlbumInfoTable.LoadServerData(cMainReturn.Data.GameInfo.Album_language) == true)
		{
		}
		else
		{
			Debug.LogWarning("[AlbumInfoTable] Load Fail.");
		}

		SetProgress(_fProgressValue + 0.06f);
		yield return null;

		AlbumTable cAlbumTable = SGT.Table.GetTable<AlbumTable>();
		if (cAlbumTable.LoadServerData(cMainReturn.Data.GameInfo.Album_list) == true)
		{
		}
		else
		{
			Debug.LogWarning("[AlbumTable] Load Fail.");
		}

		SetProgress(_fProgressValue + 0.07f);
		yield return null;

		MusicInfoTable cMusicInfoTable = SGT.Table.GetTable<MusicInfoTable>();
		if (cMusicInfoTable.LoadServerData(cMainReturn.Data.GameInfo.Music_language) == true)
		{
		}
		else
		{
			Debug.LogWarning("[MusicInfoTable] Load Fail.");
		}

		SetProgress(_fProgressValue + 0.08f);
		yield return null;

		MusicTable cMusicTable = SGT.Table.GetTable<MusicTable>();
		if (cMusicTable.LoadServerData(cMainReturn.Data.GameInfo.Music_list) == true)
		{
		}
		else
		{
			Debug.LogWarning("[MusicTable] Load Fail.");
		}

		SetProgress(_fProgressValue + 0.09f);
		yield return null;
	}

	/// <summary>
	/// On the 0.4 base this reports 0.41 to 0.43, before the review step's 0.44.
	/// </summary>
	private IEnumerator LoadTable_LocalPushList(float _fProgressValue)
	{
		m_eState_LocalPushList = eAPIState.None;

		SetProgress(_fProgressValue + 0.01f);

		ReqLocalPushList();

		while (m_eState_LocalPushList == eAPIState.None)
		{
			yield return null;
		}

		SetProgress(_fProgressValue + 0.02f);


		if (m_eState_LocalPushList == eAPIState.OnRecv)
		{
		}

		SetProgress(_fProgressValue + 0.03f);
	}

	/// <summary>
	/// On the 0.5 base this reports 0.51 to 0.53.
	/// </summary>
	private IEnumerator UpdateAllPoint(float _fProgressValue)
	{
		m_eState_GetAllPoint = eAPIState.None;

		SetProgress(_fProgressValue + 0.01f);

		ReqGetAllPoint();

		while (m_eState_GetAllPoint == eAPIState.None)
		{
			yield return null;
		}

		SetProgress(_fProgressValue + 0.02f);

		if (m_eState_GetAllPoint == eAPIState.OnRecv)
		{
		}

		SetProgress(_fProgressValue + 0.03f);
	}

	/// <summary>
	/// On the 0.5 base this reports 0.57 to 0.59, after the user data step's 0.54 to 0.56.
	/// </summary>
	private IEnumerator UpdateGetEventMain(float _fProgressValue)
	{
		m_eState_GetEventMain = eAPIState.None;

		SetProgress(_fProgressValue + 0.07f);
		ReqGetEventMain();
		while (m_eState_GetEventMain == eAPIState.None)
		{
			yield return null;
		}

		SetProgress(_fProgressValue + 0.08f);

		if (m_eState_GetEventMain == eAPIState.OnRecv)
		{
		}

		SetProgress(_fProgressValue + 0.09f);
	}

	/// <summary>
	/// Applies two filters: first the avatars marked for download, then those whose bundle file is
	/// missing. Either list being empty returns early, which also keeps the later division by the
	/// needed count from ever seeing zero.
	/// </summary>
	private IEnumerator DownloadAvatarIfNeeded(float _fProgressValue)
	{
		AvatarListTable cAvatarListTable = SGT.Table.GetTable<AvatarListTable>();
		if (cAvatarListTable == null)
			yield break;

		m_listAvatarList_DownloadType.Clear();

		foreach (KeyValuePair<int, AvatarListData> pair in cAvatarListTable.DicAvatarListTable)
		{
			if (pair.Value.downloadType == eDownloadType.Download)
			{
				m_listAvatarList_DownloadType.Add(pair.Value);
			}
		}

		if (m_listAvatarList_DownloadType.Count <= 0)
			yield break;

		m_listAvatarList_NeedDownload.Clear();

		for (int i = 0; i < m_listAvatarList_DownloadType.Count; ++i)
		{
			if (SGT.File.ExistsFile(m_listAvatarList_DownloadType[i].strResourceName, eAssetBundleType.avatar, TsMusicAssetType.None) == false)
			{
				m_listAvatarList_NeedDownload.Add(m_listAvatarList_DownloadType[i]);
			}
		}

		if (m_listAvatarList_NeedDownload.Count <= 0)
			yield break;

		yield return StartCoroutine(RunDownLoadingProgress_AvatarAssetBundle(_fProgressValue));

		SetProgress(_fProgressValue + 0.09f);
	}

	/// <summary>
	/// Entry being processed. OnVersionCheckCallback reads it, so it must be set before CheckLatest
	/// is called.
	/// </summary>
	AvatarListData m_cCurrentAvatarListData;
	/// <summary>
	/// With four missing bundles each gets 0.08 / 4 = 0.02, so on the 0.8 base progress shows 0.81
	/// at the start, then 0.82, 0.84, 0.86 and 0.88 as each bundle finishes.
	/// </summary>
	private IEnumerator RunDownLoadingProgress_AvatarAssetBundle(float _fProgressValue)
	{
		SetProgress(_fProgressValue + 0.01f);

		yield return null;

		// Avatar 번들 다운로드를 위해 데이터 초기화 실행
		yield return StartCoroutine(SGT.Bundle.Initialize_Server());
		yield return new WaitForSeconds(0.5f);

		float fDivideProgressValue = 0.08f / m_listAvatarList_NeedDownload.Count;
		for(int i=0;i< m_listAvatarList_NeedDownload.Count; ++i)
        {
			m_cCurrentAvatarListData = m_listAvatarList_NeedDownload[i];
			if (m_cCurrentAvatarListData == null)
				continue;

			// Set before each check so the loop below waits; only OnVersionCheckCallback or
			// OnDownloadEvent move it off InProgress.
			m_callbackEvent = TsDownloadEvents.InProgress; // 다운로드 결과

			SGT.File.CheckLatest(new VersionCheckCallback(OnVersionCheckCallback), m_cCurrentAvatarListData.strResourceName, eAssetBundleType.avatar, TsMusicAssetType.None);
			// 최신 여부 확인 할때까지 대기
			while (m_callbackEvent == TsDownloadEvents.InProgress)
			{
				yield return null;
			}

			// 다운로드 파일이 정상이면 완료처리
			if (TsUtil.IsValidDownloadFile(m_cCurrentAvatarListData.strResourceName, eAssetBundleType.avatar, TsMusicAssetType.None) == true)
			{
				yield return null;
			}
			else
			{
				// An invalid file forces a download by calling the callback with false, which
				// skips the version check. The loop then waits again for OnDownloadEvent to report
				// a final state.
				m_callbackEvent = TsDownloadEvents.InProgress; // 다운로드 결과
				OnVersionCheckCallback(false);

				while (m_callbackEvent == TsDownloadEvents.InProgress)
				{
					yield return null;
				}

				yield return null;

				// 이미 다운로드는 완료되었지만 파일 자체가 정상이 아닐 수도 있기 때문에 완료후에 파일 체크 다시 한번 진행.
				if (SGT.File.ExistsFile(m_cCurrentAvatarListData.strResourceName, eAssetBundleType.avatar) == true &&
					TsUtil.IsValidDownloadFile(m_cCurrentAvatarListData.strResourceName, eAssetBundleType.avatar, TsMusicAssetType.None) == false)
				{
					SGT.File.DeleteFile(m_cCurrentAvatarListData.strResourceName, eAssetBundleType.avatar);
				}
				yield return null;
			}

			// Progress is measured from the base, so it grows by one share per bundle even when an
			// entry is null and skipped.
			SetProgress(_fProgressValue + ((i + 1) * fDivideProgressValue));
		}

		OnEvent_OK();
	}
	/// <summary>
	/// When the bundle is not the latest, starts the download and leaves m_callbackEvent at
	/// InProgress until OnDownloadEvent reports. When it is the latest, ends the wait at once with
	/// Succeeded.
	/// </summary>
	private void OnVersionCheckCallback(bool isLatest)
	{
		Debug.LogFormat("TestDownloadFiles OnVersionCheckCallback  IsLatest( {0} )", isLatest);

		// 번들 다운로드
		if (isLatest == false)
		{
			SGT.File.DownloadAssetBundle(new FileDownloadCallback(OnDownloadEvent), m_cCurrentAvatarListData.strResourceName, eAssetBundleType.avatar);
		}
		else
		{
			m_callbackEvent = TsDownloadEvents.Succeeded;
		}
	}
	private void OnEvent_OK()
	{
	}

	private TsDownloadEvents m_callbackEvent;
	/// <summary>
	/// Copies every event into m_callbackEvent. InProgress reports keep the wait going, while
	/// Succeeded or Failed end it; after a Failed download the loop still goes on to the validity
	/// check.
	/// </summary>
	void OnDownloadEvent(TsDownloadEvents callbackEvent, int progress)
	{
		Debug.LogFormat("DownloadFiles Download Event( {0} ), progress ( {1} )", callbackEvent, progress);

		m_callbackEvent = callbackEvent; // 다운로드 결과

		switch (callbackEvent)
		{
			case TsDownloadEvents.InProgress:           // 다운로드 중..
				{
				}
				break;

			case TsDownloadEvents.Succeeded:
				{
				}
				break;

			case TsDownloadEvents.Failed:                   // 네트워크 에러..
				{
				}
				break;
		}
	}

	private void MoveNextScene()
	{
		GoToOutGame();
	}

	/// <summary>
	/// Stops all coroutines on this behaviour first, then changes scene.
	/// </summary>
	private void GoToOutGame()
	{
		StopAllCoroutines();
		SGT.Scene.RunPatchToOutGame();
	}

	/// <summary>
	/// Also serves as the retry action. An existing login completes immediately without a request.
	/// </summary>
	void ReqRunLogin()
	{
		Debug.LogFormat("[{0}][ReqRunLogin]", this);

		m_eState_RunLogin = eAPIState.None;

		if (TsMonoSingleton<TsNEManagerSGT>.Instance.IsLogin == true)
		{
			// 이미 게스트 로그인을 진행했으나, 로그인 실패시 버튼을 눌러 로그인을 다시 진행일 경우.
			OnRecvRunLogin();
		}
		else
		{
			SGT.API.ReqNELogin(OnRecvRunLogin, OnErrorRunLogin);
		}
	}
	void OnRecvRunLogin()
	{
		m_eState_RunLogin = eAPIState.OnRecv;
	}
	/// <summary>
	/// Online, the state stays None and the retry popup calls ReqRunLogin again, so RunLogin keeps
	/// waiting.
	/// </summary>
	void OnErrorRunLogin()
	{
		if (SGT.Global.UseOfflineMode == true)
		{
			m_eState_RunLogin = eAPIState.OnError;
		}
		else
		{
			SGT.UIMain.OpenPopup(TsUIMessageBoxManager.eByttonType.Retry, eSystemStringType.Network_Check_Network_Common, () => { ReqRunLogin(); });
		}
	}

	// Get Cache
	void ReqGetCache()
	{
		Debug.LogFormat("[{0}][ReqGetCache]", this);
		m_eState_GetCache = eAPIState.None;
		SGT.API.ReqGetCache(eMusicCacheType.All, OnRecv, OnError_GetCache);
	}
	/// <summary>
	/// One of several OnRecv overloads; the one used is picked by the response type the API call's
	/// callback takes. This one stores the server uptime that LoadTableIfNeeded and ReqMain
	/// compare.
	/// </summary>
	void OnRecv(music.getCacheReturn data)
	{
		m_iServerUptime = data.Data.Uptime;
		Debug.LogFormat("[ServerUptime] {0}", m_iServerUptime);
		m_eState_GetCache = eAPIState.OnRecv;
	}
	void OnError_GetCache(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
	{
		Debug.LogFormat("[OnError_GetCache] {0}", _errorRetCode.Errmsg);

		if (SGT.Global.UseOfflineMode == true)
		{
			m_eState_GetCache = eAPIState.OnError;
		}
		else
		{
			SGT.UIMain.OpenPopup(TsUIMessageBoxManager.eByttonType.Retry, eSystemStringType.Network_Check_Network_Common, () => { ReqGetCache(); });
		}
	}

	// Music Point Review.
	private void ReqMusicPointReview()
	{
		Debug.LogFormat("[{0}][ReqMusicPointReview]", this);

		m_eState_MusicPointReview = eAPIState.None;
		SGT.API.ReqGetReviewPoint(OnRecv, OnError_MusicPointReview);
	}

	private void OnRecv(music.getReviewPointReturn data)
	{
		m_eState_MusicPointReview = eAPIState.OnRecv;
	}

	private void OnError_MusicPointReview(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
	{
		if (SGT.Global.UseOfflineMode == true)
		{
			m_eState_MusicPointReview = eAPIState.OnError;
		}
		else
		{
			SGT.UIMain.OpenPopup(TsUIMessageBoxManager.eByttonType.Retry, eSystemStringType.Network_Check_Network_Common, () => { ReqMusicPointReview(); });
		}
	}

	// Main
	void ReqMain()
	{
		Debug.LogFormat("[{0}][ReqMain]", this);

		m_eState_Main = eAPIState.None;

		// Sends the request only when the field's local uptime is older than the server's.
		// Otherwise it reports OnRecv at once, and LoadTableForServer_Main then reads whatever
		// main response the API layer holds.
		if (m_iLocalUptime < m_iServerUptime)
		{
			SGT.API.ReqMain(OnRecv, OnError_Main);
		}
		else
		{
			m_eState_Main = eAPIState.OnRecv;
		}
	}
	void OnRecv(main.mainReturn data)
	{
		m_eState_Main = eAPIState.OnRecv;
	}
	void OnError_Main(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
	{
		if (SGT.Global.UseOfflineMode == true)
		{
			m_eState_Main = eAPIState.OnError;
		}
		else
		{
			SGT.UIMain.OpenPopup(TsUIMessageBoxManager.eByttonType.Retry, eSystemStringType.Network_Check_Network_Common, () => { ReqMain(); });
		}
	}

	// Avatar List
	void ReqAvatarList()
	{
		Debug.LogFormat("[{0}][ReqAvatarList]", this);

		m_eState_AvatarList = eAPIState.None;
		SGT.API.ReqAvatarList(OnRecv, OnError_AvatarList);
	}
	void OnRecv(main.avatarListReturn data)
	{
		m_eState_AvatarList = eAPIState.OnRecv;
	}
	void OnError_AvatarList(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
	{
		if (SGT.Global.UseOfflineMode == true)
		{
			m_eState_AvatarList = eAPIState.OnError;
		}
		else
		{
			SGT.UIMain.OpenPopup(TsUIMessageBoxManager.eByttonType.Retry, eSystemStringType.Network_Check_Network_Common, () => { ReqAvatarList(); });
		}
	}

	// Title List
	void ReqTitleList()
	{
		Debug.LogFormat("[{0}][ReqTitleList]", this);

		m_eState_TitleList = eAPIState.None;
		SGT.API.ReqMainTitleList(OnRecvTitleList, OnError_TitleList);
	}

	void OnRecvTitleList(main.titleListReturn response)
	{
		m_eState_TitleList = eAPIState.OnRecv;
	}

	void OnError_TitleList(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
	{
		if (SGT.Global.UseOfflineMode == true)
		{
			m_eState_TitleList = eAPIState.OnError;
		}
		else
		{
			SGT.UIMain.OpenPopup(TsUIMessageBoxManager.eByttonType.Retry, eSystemStringType.Network_Check_Network_Common, () => { ReqTitleList(); });
		}
	}

	/// <summary>
	/// Reports through the passed callback instead of a field. An offline error is reported as
	/// OnRecv, not OnError, and an online error retries with the same callback.
	/// </summary>
	void ReqGetCollection(Action<eAPIState> cbResponse)
	{
		SGT.API.ReqGetCollection((main.getCollectionReturn response) =>
		{
			if (cbResponse != null)
				cbResponse(eAPIState.OnRecv);
		}
		, (common.errorRetCode errCode, bool isPopup) =>
		{
			if (SGT.Global.UseOfflineMode == true)
			{
				if (cbResponse != null)
					cbResponse(eAPIState.OnRecv);
			}
			else
			{
				SGT.UIMain.OpenPopup(TsUIMessageBoxManager.eByttonType.Retry, eSystemStringType.Network_Check_Network_Common, () => { ReqGetCollection(cbResponse); });
			}
		}
		);
	}

	// Local Push List
	void ReqLocalPushList()
	{
		Debug.LogFormat("[{0}][ReqLocalPushList]", this);

		m_eState_LocalPushList = eAPIState.None;
		SGT.API.ReqLocalPushList(OnRecv_LocalPushList, OnError_LocalPushList);
	}

	void OnRecv_LocalPushList(main.getLocalPushReturn data)
	{
		m_eState_LocalPushList = eAPIState.OnRecv;
	}

	void OnError_LocalPushList(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
	{
		if (SGT.Global.UseOfflineMode == true)
		{
			m_eState_LocalPushList = eAPIState.OnError;
		}
		else
		{
			SGT.UIMain.OpenPopup(TsUIMessageBoxManager.eByttonType.Retry, eSystemStringType.Network_Check_Network_Common, () => { ReqLocalPushList(); });
		}
	}



	void ReqGetAllPoint()
	{
		Debug.LogFormat("[{0}][ReqGetAllPoint]", this);

		m_eState_GetAllPoint = eAPIState.None;
		SGT.API.ReqGetAllPoint(OnRecv_GetAllPoint, OnError_GetAllPoint);
	}

	void OnRecv_GetAllPoint(user.getAllPointReturn data)
	{
		m_eState_GetAllPoint = eAPIState.OnRecv;
	}

	void OnError_GetAllPoint(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
	{
		if (SGT.Global.UseOfflineMode == true)
		{
			m_eState_GetAllPoint = eAPIState.OnError;
		}
		else
		{
			SGT.UIMain.OpenPopup(TsUIMessageBoxManager.eByttonType.Retry, eSystemStringType.Network_Check_Network_Common, () => { ReqGetAllPoint(); });
		}
	}

	void ReqGetEventMain()
	{
		m_eState_GetEventMain = eAPIState.None;
		SGT.API.ReqGetEventMain(OnRecv_GetEventMain, OnError_GetEventMain);
	}
	void OnRecv_GetEventMain(eventMode.getEventMainReturn data)
	{
		m_eState_GetEventMain = eAPIState.OnRecv;
	}

	void OnError_GetEventMain(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
	{
		if (SGT.Global.UseOfflineMode == true)
		{
			m_eState_GetEventMain = eAPIState.OnError;
		}
		else
		{
			SGT.UIMain.OpenPopup(TsUIMessageBoxManager.eByttonType.Retry, eSystemStringType.Network_Check_Network_Common, () => { ReqGetEventMain(); });
		}
	}

	/// <summary>
	/// Two requests run in sequence and share one captured state. It is reset to None between them
	/// so the second wait does not end on the first result. On the 0.5 base progress shows 0.54,
	/// 0.55 and 0.56.
	/// </summary>
	private IEnumerator UpdateUserData(float _fProgressValue)
	{
		SetProgress(_fProgressValue + 0.04f);
		eAPIState apiSteate = eAPIState.None;
		ReqGetUserCollection((eAPIState recvApiState) =>
		{
			apiSteate = recvApiState;
		});

		while (apiSteate == eAPIState.None)
		{
			yield return null;
		}


		SetProgress(_fProgressValue + 0.05f);
		apiSteate = eAPIState.None;
		ReqGetUserTitleList((eAPIState recvApiState) =>
		{
			apiSteate = recvApiState;
		});

		while (apiSteate == eAPIState.None)
		{
			yield return null;
		}

		SetProgress(_fProgressValue + 0.06f);
	}

	/// <summary>
	/// The retry action captures the same callback, so a retried request still reports to the
	/// waiting coroutine in UpdateUserData.
	/// </summary>
	void ReqGetUserTitleList(Action<eAPIState> cbResponse)
	{
		Debug.LogFormat("[{0}][ReqGetUserTitleList]", this);

		SGT.API.ReqGetUserTitleList((user.userTitleListReturn onRcv) =>
		{
			OnResponse(cbResponse);
		}
		, (common.errorRetCode errCode, bool isPopup) =>
		{
			OnError(cbResponse, () => { ReqGetUserTitleList(cbResponse); });
		}
		);
	}

	void ReqGetUserCollection(Action<eAPIState> cbResponse)
	{
		Debug.LogFormat("[{0}][ReqGetUserCollection]", this);

		SGT.API.ReqGetUserCollection((user.getUserCollectionReturn onRcv) =>
		{
			OnResponse(cbResponse);
		}
		, (common.errorRetCode errCode, bool isPopup) =>
		{
			OnError(cbResponse, () => { ReqGetUserCollection(cbResponse); });
		}
		);
	}

	/// <summary>
	/// Shared success path for the callback-style requests; a null callback is ignored.
	/// </summary>
	void OnResponse(Action<eAPIState> cbResponse)
	{
		if (cbResponse != null)
			cbResponse(eAPIState.OnRecv);
	}

	/// <summary>
	/// Offline errors are reported as OnRecv so the waiting coroutine moves on. Online errors show
	/// a retry popup whose action sends the original request again.
	/// </summary>
	void OnError(Action<eAPIState> cbResponse, Action cbRetry)
	{
		if (SGT.Global.UseOfflineMode == true)
		{
			if (cbResponse != null)
				cbResponse(eAPIState.OnRecv);
		}
		else
		{
			SGT.UIMain.OpenPopup(TsUIMessageBoxManager.eByttonType.Retry, eSystemStringType.Network_Check_Network_Common, () => { cbRetry(); });
		}
	}

	// Item List
	void ReqItemList()
	{
		Debug.LogFormat("[{0}][ReqItemList]", this);

		m_eState_ItemList = eAPIState.None;
		// The CP list first, then the CREDIT list that the store's credit tab reads.
		SGT.API.ReqItemStoreList(TsApiServerSGT.eStoreListType.CP, r => SGT.API.ReqItemStoreList(TsApiServerSGT.eStoreListType.CREDIT, OnRecvItemList, OnError_ItemList), OnError_ItemList);
	}

	void OnRecvItemList(store.itemStoreListReturn response)
	{
		m_eState_ItemList = eAPIState.OnRecv;
	}

	/// <summary>
	/// Online retries call ReqItemList, so both store lists are fetched again from the first one.
	/// </summary>
	void OnError_ItemList(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
	{
		if (SGT.Global.UseOfflineMode == true)
		{
			m_eState_ItemList = eAPIState.OnError;
		}
		else
		{
			SGT.UIMain.OpenPopup(TsUIMessageBoxManager.eByttonType.Retry, eSystemStringType.Network_Check_Network_Common, () => { ReqItemList(); });
		}
	}
}
