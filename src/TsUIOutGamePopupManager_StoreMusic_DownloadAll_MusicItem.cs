/*
 * Downloads each music entry from a caller-supplied list that is missing locally or needs an
 * update, one after another, while showing a title, an n/m counter and a percentage bar. SetPopup
 * stores the list and the OK, cancel and extra callbacks, and OnEnable runs Initialize, which
 * filters the list and starts the download coroutine. For each entry the coroutine deletes any
 * local files, then runs four stages: play data, image, wide image and pre-listening. Each stage
 * asks SGT.File whether the asset is the latest, and a version-check callback either starts a
 * download or marks the stage done. The coroutine and the callbacks share m_callbackEvent and
 * m_fProgress; the coroutine polls them each frame, and after the last entry it calls OnEvent_OK.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TsUIOutGamePopupManager_StoreMusic_DownloadAll_MusicItem : TsUIOutGamePopupManager_Base
{
    /// <summary>
    /// Seconds over which RunDownLoadingProgress_Resources fills its bar; with 10, four seconds in
    /// the bar shows 40%.
    /// </summary>
    public float                                                m_fMaxStandByTime                       = 10f;
    private float                                               m_fMaxStandByDummyTime                  = 2f;
    /// <summary>
    /// Caller's list reference from SetPopup; it is read, never changed here, and SetMusicList
    /// filters it into m_listMusicItemDataList.
    /// </summary>
    private List<TsMusicItemData>                               m_listMusicItemDataList_Original        = null;
    /// <summary>
    /// Filtered work list, cleared and rebuilt on every Initialize; its Count is the N in the n/N
    /// counter.
    /// </summary>
    private List<TsMusicItemData>                               m_listMusicItemDataList                 = new List<TsMusicItemData>();
    /// <summary>
    /// Entry being processed; the version-check callbacks read its music name, so it must be set
    /// before each CheckLatestInMusic call, and after the loop it still holds the last entry for
    /// logging.
    /// </summary>
    private TsMusicItemData                                     m_cCurrentMusicItemData                 = null;
    /// <summary>
    /// Fraction 0..1 of the current stage, written by download callbacks as percent * 0.01 and
    /// mapped by the coroutine into that stage's band of the bar.
    /// </summary>
    private float                                               m_fProgress                             = 0f;
    /// <summary>
    /// Handshake flag: the coroutine sets InProgress before each stage and loops until a callback
    /// writes any other value.
    /// </summary>
    private TsDownloadEvents                                    m_callbackEvent                         = TsDownloadEvents.InProgress;

    /// <summary>
    /// Defaults only; InitSystemString replaces all three with localized text when the popup is
    /// enabled.
    /// </summary>
    private string                                              m_strDownloading                        = "Downloading..";
    private string                                              m_strDownloaded                         = "Downloaded.";
    private string                                              m_strDownload_Failed                    = "Download Failed.";

    public UILabel                                              m_labelTitle                            = null;
    public UILabel                                              m_labelMusicTitle                       = null;
    public UISlider                                             m_sliderProgress                        = null;
    public UILabel                                              m_labelDownloading                      = null;
    public UILabel                                              m_labelProgress                         = null;
    public UILabel                                              m_labelDownloadCount                    = null;

    /// <summary>
    /// Start and end of the play-data stage only; m_fDownloadTerm is overwritten per entry, so the
    /// logged term belongs to the last entry.
    /// </summary>
    private float                                               m_fDownLoadStartTime                   = 0.0f;
    private float                                               m_fDownLoadEndTime                     = 0.0f;
    private float                                               m_fDownloadTerm                        = 0.0f;

    /// <summary>
    /// Lazily fetched by ConfirmMusicFile and ConfirmBGAFile, then reused.
    /// </summary>
    private MusicTable                                          m_cMusicTable                           = null;

    private void                                                Awake()
    {
    }

    private void                                                Start()
    {
    }

    /// <summary>
    /// Runs the whole setup on every enable, so re-enabling starts the run again from the first
    /// entry with a freshly filtered list.
    /// </summary>
    private void                                                OnEnable()
    {
        Initialize();
    }

    private void                                                OnDisable()
    {
        // Stops the download coroutine, including its nested Initialize_Server wait; a later
        // enable starts over rather than resuming.
        StopAllCoroutines();
    }

    /// <summary>
    /// Order matters: strings load before RunDownLoadingProgress sets the title, and the list is
    /// built before the counter shows 0/N.
    /// </summary>
    private void                                                Initialize()
    {
        InitSystemString();
        InitDownloadMusicItemList();
        SetProgress(0.0f);
        SetDownloadCount(0, m_listMusicItemDataList.Count);

        RunDownLoadingProgress();
    }

    private void                                                InitSystemString()
    {
        m_strDownloading                                        = TsUtil.GetSystemString(eSystemStringType.OutGame_Downloading);
        m_strDownloaded                                         = TsUtil.GetSystemString(eSystemStringType.OutGame_Downloaded);
        m_strDownload_Failed                                    = TsUtil.GetSystemString(eSystemStringType.OutGame_Download_Failed);
    }

    private void                                                InitDownloadMusicItemList()
    {
        // The work list is created with the field and must never be null here.
        Debug.Assert(false == (null == m_listMusicItemDataList));
        m_listMusicItemDataList.Clear();
        m_cCurrentMusicItemData                                 = null;

        SetMusicList();
    }

    /// <summary>
    /// Keeps an entry when its files of all types are not present or an update is needed. If the
    /// original list or either table is missing it returns early, leaving the list empty; the
    /// coroutine then skips its loop and reaches OK after its waits.
    /// </summary>
    private void                                                SetMusicList()
    {
        if(null == m_listMusicItemDataList_Original)
            return;

        MusicTable              cMusicTable                     = SGT.Table.GetTable<MusicTable>();
        MusicInfoTable          cMusicInfoTable                 = SGT.Table.GetTable<MusicInfoTable>();

        if(null == cMusicTable)
            return;

        if(null == cMusicInfoTable)
            return;

        int                     iMusicIndex                     = 0;
        MusicData               cMusicData                      = null;
        MusicInfoData           cMusicInfoData                  = null;

        for(int i = 0; i < m_listMusicItemDataList_Original.Count; i++)
        {
            iMusicIndex                                         = m_listMusicItemDataList_Original[i].m_iMusicIndex;
            cMusicData                                          = cMusicTable.GetMusicData(iMusicIndex);
            // Info row is chosen by the current language, so titles shown in the popup follow
            // SGT.Global.Language.
            cMusicInfoData                                      = cMusicInfoTable.GetMusicInfoData(SGT.Global.Language, iMusicIndex);

            if(false == SGT.File.ExistsMusicAllType(ref cMusicData, false, false) || true == TsUtil.CheckNeedUpdate(ref cMusicData))
            {
                // Each kept entry is a new object built from the table rows, not the caller's
                // object, so later flags set on it do not reach the caller's list.
                m_listMusicItemDataList.Add(new TsMusicItemData(ref cMusicData, ref cMusicInfoData));
            }
        }
    }

    /// <summary>
    /// realtimeSinceStartup is not affected by Time.timeScale, so the measured term stays
    /// wall-clock time.
    /// </summary>
    private void                                                CheckStartTime()
    {
        m_fDownLoadStartTime                                    = Time.realtimeSinceStartup;
    }

    private void                                                CheckEndTime()
    {
        // E.g. start 12.0 and end 15.5 give a term of 3.5 seconds.
        m_fDownLoadEndTime                                      = Time.realtimeSinceStartup;
        m_fDownloadTerm                                         = m_fDownLoadEndTime - m_fDownLoadStartTime;
    }

    /// <summary>
    /// Deactivates, stores the new list reference and callbacks, and reactivates. The list is not
    /// copied, so the filter sees the caller's list as it is when Initialize runs.
    /// </summary>
    public override void                                        SetPopup(List<TsMusicItemData> _listMusicItemDataList, Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null)
    {
        ActivateMine(false);

        m_listMusicItemDataList_Original                         = _listMusicItemDataList;

        m_onOK                                                  = _onOK;
        m_onCancel                                              = _onCancel;
        m_onExtend_1                                            = _onExtend_1;

        // Resets the bar before the popup is shown again, so the previous run's percentage does
        // not appear.
        SetProgress(0f);

        ActivateMine(true);
    }

    private void                                                SetTitle(string _strTitle)
    {
        Debug.Assert(null != m_labelTitle);
        // Wraps the text in bold markup for the label.
        m_labelTitle.text                                       = string.Format("[b]{0}[/b]", _strTitle);
    }

    private void                                                SetMusicTitle(string _strMusicTitle)
    {
        Debug.Assert(null != m_labelMusicTitle);
        m_labelMusicTitle.text                                  = string.Format("{0}", _strMusicTitle);
    }

    private void                                                SetDownloadCount(int _iCurrentCount, int _iMaxCount)
    {
        Debug.Assert(null != m_labelDownloadCount);
        // E.g. current 3 of 7 shows "3/7".
        m_labelDownloadCount.text                               = string.Format("{0}/{1}", _iCurrentCount, _iMaxCount);
    }

    private void                                                SetDownloading(string _strDownloading)
    {
        Debug.Assert(null != m_labelDownloading);
        m_labelDownloading.text                                 = _strDownloading;
    }

    private void                                                RunDownLoadingProgress()
    {
        SetTitle(m_strDownloading);
        // Clears the previous entry's name until the first entry is reached.
        SetMusicTitle(string.Empty);

        StartCoroutine(RunDownLoadingProgress_AssetBundle());
    }

    /// <summary>
    /// Per entry, the bar is split into bands: play data 0–90%, image 90–93%, wide image 93–97%,
    /// pre-listening 97–100%. A failed stage does not stop later stages; success or failure is
    /// decided only by the validity check after all four.
    /// </summary>
    IEnumerator                                                 RunDownLoadingProgress_AssetBundle()
    {
        // Waits for the bundle server setup to finish before any version check, then pauses half a
        // second.
        yield return StartCoroutine(SGT.Bundle.Initialize_Server());
        yield return new WaitForSeconds(0.5f);

        // Fetched once for the whole run; it may be null, which only skips RemarkDownloadIndex on
        // success.
        UserMusicTable          cUserMusicTable                 = SGT.Table.GetTable<UserMusicTable>();

        for(int i = 0; i < m_listMusicItemDataList.Count; i++)
        {
            SetTitle(m_strDownloading);
            // Uses i + 1 so the first entry shows 1/N rather than 0/N.
            SetDownloadCount(i + 1, m_listMusicItemDataList.Count);

            m_cCurrentMusicItemData                             = m_listMusicItemDataList[i];
            m_fProgress                                         = 0f;

            SetMusicTitle(m_cCurrentMusicItemData.m_strTitle);
            m_callbackEvent                                     = TsDownloadEvents.InProgress;

            // Removes existing local files before downloading again, so old files do not remain,
            // and marks the entry's music as inactive in the table; BGA is marked only for entries
            // that use a movie.
            if (true == SGT.File.ExistsMusicAnyOne(m_cCurrentMusicItemData.m_strMusicName, m_cCurrentMusicItemData.m_bUseMovie))
            {
                SGT.File.DeleteMusic(m_cCurrentMusicItemData.m_strMusicName);
                ConfirmMusicFile(m_cCurrentMusicItemData.m_iMusicIndex, false);

                if (true == m_cCurrentMusicItemData.m_bUseMovie)
                {
                    ConfirmBGAFile(m_cCurrentMusicItemData.m_iMusicIndex, false);
                }
            }

            yield return null;

            // The flag is reset before CheckLatestInMusic, not after. If the callback fires during
            // the call, a later reset would overwrite its result and the loop would wait forever.
            CheckStartTime();
            m_callbackEvent                                     = TsDownloadEvents.InProgress;
            SGT.File.CheckLatestInMusic(OnVersionCheckCallback, m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.PlayData);

            // No time limit: the loop ends only when a callback sets a value other than
            // InProgress.
            while(TsDownloadEvents.InProgress == m_callbackEvent)
            {
                // E.g. a callback reporting 50 gives m_fProgress 0.5, Lerp(0, 0.9, 0.5) = 0.45,
                // and the label shows "45%".
                SetProgress(Mathf.Lerp(0f, 0.9f, m_fProgress));
                yield return null;
            }

            // Only the play-data stage is timed; the image stages fall outside the measured term.
            CheckEndTime();

            yield return new WaitForSeconds(0.5f);

            m_callbackEvent                                     = TsDownloadEvents.InProgress;
            // The image, wide-image and pre-listening callbacks do not write m_fProgress, so their
            // bands use the value left by the play-data stage. If that stage ended at 1, the bar
            // sits at 93% here.
            SGT.File.CheckLatestInMusic(OnVersionCheckCallback_Image, m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.Image);
            yield return null;

            while(TsDownloadEvents.InProgress == m_callbackEvent)
            {
                SetProgress(Mathf.Lerp(0.9f, 0.93f, m_fProgress));
                yield return null;
            }

            m_callbackEvent                                     = TsDownloadEvents.InProgress;
            SGT.File.CheckLatestInMusic(OnVersionCheckCallback_WideImage, m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.WideImage);
            yield return null;

            while(TsDownloadEvents.InProgress == m_callbackEvent)
            {
                SetProgress(Mathf.Lerp(0.93f, 0.97f, m_fProgress));
                yield return null;
            }

            m_callbackEvent                                     = TsDownloadEvents.InProgress;
            SGT.File.CheckLatestInMusic(OnVersionCheckCallback_PreListening, m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.PreListening);
            yield return null;

            while(TsDownloadEvents.InProgress == m_callbackEvent)
            {
                SetProgress(Mathf.Lerp(0.97f, 1f, m_fProgress));
                yield return null;
            }
            
            // Forces 100% whatever the stages reported, before the outcome check below.
            SetProgress(1f);
            yield return null;

            // 에셋번들 다운받은 후 해당 파일의 버전 정보는 서버 버전으로 저장한다.
            SGT.File.SaveMusicVersion(m_cCurrentMusicItemData.m_strMusicName, m_cCurrentMusicItemData.m_iMusicVersion);

            // On success it records the download in the user table, flags the work-list entry as
            // having its file, marks the music active in MusicTable and shows "Downloaded". On
            // failure it shows the failed title and removes whatever files arrived.
            if(true == TsUtil.IsValidDownloadFileByAllTypeInMusic(m_cCurrentMusicItemData, false))
            {
                if(null != cUserMusicTable)
                {
                    cUserMusicTable.RemarkDownloadIndex(m_cCurrentMusicItemData.m_iMusicIndex);
                }

                m_cCurrentMusicItemData.m_bHasMusicFile     = true;

                ConfirmMusicFile(m_cCurrentMusicItemData.m_iMusicIndex, true);

                yield return null;
                // This title stays for a frame until the next entry resets it to the downloading
                // text.
                SetTitle(m_strDownloaded);
                yield return null;
            }
            else
            {
                yield return null;
                SetTitle(m_strDownload_Failed);
                yield return null;

                // Same cleanup as before the download: files are deleted and MusicTable is marked
                // inactive, so a failed entry is not treated as present.
                if (true == SGT.File.ExistsMusicAnyOne(m_cCurrentMusicItemData.m_strMusicName, m_cCurrentMusicItemData.m_bUseMovie))
                {
                    SGT.File.DeleteMusic(m_cCurrentMusicItemData.m_strMusicName);
                    ConfirmMusicFile(m_cCurrentMusicItemData.m_iMusicIndex, false);

                    if (true == m_cCurrentMusicItemData.m_bUseMovie)
                    {
                        ConfirmBGAFile(m_cCurrentMusicItemData.m_iMusicIndex, false);
                    }
                }

                yield return null;
            }
        }

        // One-second pause so the last state stays visible before OK closes the flow.
        yield return new WaitForSeconds(1f);

        OnEvent_OK();
    }

    /// <summary>
    /// Fetches MusicTable on first use; if the table is unavailable the call does nothing.
    /// </summary>
    private void                                                ConfirmMusicFile(int _iMusicIndex, bool _bActive)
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


    /// <summary>
    /// Same lazy table lookup as ConfirmMusicFile, for the movie (BGA) flag.
    /// </summary>
    private void ConfirmBGAFile(int _iMusicIndex, bool _bActive)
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
    /// Time-based progress without any download. fStartTime and fCurrentTime are set once, outside
    /// the loop, so once the first entry reaches m_fMaxStandByTime, later entries skip the wait and
    /// jump straight to 100%.
    /// </summary>
    private IEnumerator                                         RunDownLoadingProgress_Resources()
    {
        float                   fStartTime                      = Time.realtimeSinceStartup;
        float                   fCurrentTime                    = 0f;
        float                   fValue                          = 0f;

        Debug.Assert(false == (null == m_listMusicItemDataList));

        for(int i = 0; i < m_listMusicItemDataList.Count; i++)
        {
            SetDownloadCount(i + 1, m_listMusicItemDataList.Count);
            SetMusicTitle(m_listMusicItemDataList[i].m_strTitle);

            while(fCurrentTime < m_fMaxStandByTime)
            {
                fCurrentTime                                    = Time.realtimeSinceStartup - fStartTime;
                fValue                                          = fCurrentTime / m_fMaxStandByTime;

                // Clamps the value, since the last frame can overshoot the limit, e.g. 10.02 / 10
                // = 1.002.
                if(1f < fValue)
                    fValue                                      = 1f;

                SetProgress(fValue);
                yield return null;
            }

            SetProgress(1f);
            yield return null;

            SetTitle(m_strDownloaded);
        }

        yield return new WaitForSeconds(1f);

        OnEvent_OK();
    }

    /// <summary>
    /// The label rounds to the nearest whole percent with Convert.ToInt32; e.g. 0.456 becomes 45.6,
    /// then "46%".
    /// </summary>
    private void                                                SetProgress(float _fValue)
    {
        Debug.Assert(null != m_labelProgress);
        Debug.Assert(null != m_sliderProgress);
        
        m_sliderProgress.value                                  = _fValue;
        m_labelProgress.text                                    = string.Format("{0}%", Convert.ToInt32(_fValue * 100f));
    }

    /// <summary>
    /// Play-data download callback: converts the integer percent to a fraction (75 becomes 0.75)
    /// and publishes the event, which ends the coroutine's poll once it is Succeeded or Failed.
    /// </summary>
    void                                                        OnDownloadEvent(TsDownloadEvents callbackEvent, int progress)
    {
        Debug.LogFormat("TestDownloadFiles Download Event( {0} ), progress ( {1} )", callbackEvent, progress);

        m_fProgress                                             = progress * 0.01f;
        m_callbackEvent                                         = callbackEvent;

        switch (callbackEvent)
        {
            case TsDownloadEvents.InProgress:
                {

                }
                break;
            case TsDownloadEvents.Succeeded:
                {

                }
                break;
            case TsDownloadEvents.Failed:
                {

                }
                break;
        }
    }

    /// <summary>
    /// Same handling as OnDownloadEvent: it writes both the progress fraction and the event.
    /// </summary>
    void                                                        OnDownloadEvent_BGA(TsDownloadEvents callbackEvent, int progress)
    {
        Debug.LogFormat("TestDownloadFiles Download Event( {0} ), progress ( {1} )", callbackEvent, progress);

        m_fProgress                                             = progress * 0.01f;
        m_callbackEvent                                         = callbackEvent;

        switch (callbackEvent)
        {
            case TsDownloadEvents.InProgress:
                {

                }
                break;
            case TsDownloadEvents.Succeeded:
                {

                }
                break;
            case TsDownloadEvents.Failed:
                {

                }
                break;
        }
    }


    /// <summary>
    /// Image callback: publishes only the event and leaves m_fProgress unchanged.
    /// </summary>
    void                                                        OnDownloadEvent_Image(TsDownloadEvents callbackEvent, int progress)
    {
        Debug.LogFormat("TestDownloadFiles Download Event Image( {0} ), progress ( {1} )", callbackEvent, progress);

        m_callbackEvent                                         = callbackEvent;

        switch (callbackEvent)
        {
            case TsDownloadEvents.InProgress:
                {

                }
                break;
            case TsDownloadEvents.Succeeded:
                {

                }
                break;
            case TsDownloadEvents.Failed:
                {

                }
                break;
        }
    }

    /// <summary>
    /// Wide-image callback: publishes only the event and leaves m_fProgress unchanged.
    /// </summary>
    void                                                        OnDownloadEvent_WideImage(TsDownloadEvents callbackEvent, int progress)
    {
        Debug.LogFormat("TestDownloadFiles Download Event WideImage( {0} ), progress ( {1} )", callbackEvent, progress);

        m_callbackEvent                                         = callbackEvent;

        switch (callbackEvent)
        {
            case TsDownloadEvents.InProgress:
                {

                }
                break;
            case TsDownloadEvents.Succeeded:
                {

                }
                break;
            case TsDownloadEvents.Failed:
                {

                }
                break;
        }
    }

    /// <summary>
    /// Pre-listening callback: publishes only the event and leaves m_fProgress unchanged.
    /// </summary>
    void                                                        OnDownloadEvent_PreListening(TsDownloadEvents callbackEvent, int progress)
    {
        Debug.LogFormat("TestDownloadFiles Download Event PreListening ( {0} ), progress ( {1} )", callbackEvent, progress);

        m_callbackEvent                                         = callbackEvent;

        switch (callbackEvent)
        {
            case TsDownloadEvents.InProgress:
                {

                }
                break;
            case TsDownloadEvents.Succeeded:
                {

                }
                break;
            case TsDownloadEvents.Failed:
                {

                }
                break;
        }
    }

    /// <summary>
    /// If the play data is outdated, starts its download with OnDownloadEvent as the progress sink
    /// and logs an analytics event. Otherwise it sets progress to 1 and Succeeded directly, so the
    /// poll loop exits on its next frame.
    /// </summary>
    void                                                        OnVersionCheckCallback(bool isLatest)
    {
        Debug.Assert(false == (null == m_cCurrentMusicItemData));

        Debug.LogFormat("TestDownloadFiles OnVersionCheckCallback  IsLatest( {0} )", isLatest);

        if (!isLatest)
        {
            SGT.File.DownloadAssetBundleInMusic(OnDownloadEvent, m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.PlayData, 0f);
            SGT.Analytics.LogEvent("OutGame", "Download_Music", m_cCurrentMusicItemData.m_strTitle);
        }
        else
        {
            m_fProgress                                         = 1f;
            m_callbackEvent                                     = TsDownloadEvents.Succeeded;
        }
    }

    /// <summary>
    /// Outdated images start a download reported through OnDownloadEvent_Image; up-to-date ones
    /// finish the stage at once.
    /// </summary>
    void                                                        OnVersionCheckCallback_Image(bool isLatest)
    {
        Debug.Assert(false == (null == m_cCurrentMusicItemData));

        Debug.LogFormat("TestDownloadFiles OnVersionCheckCallback_Image  IsLatest( {0} )", isLatest);

        if (!isLatest)
        {
            SGT.File.DownloadAssetBundleInMusic(OnDownloadEvent_Image, m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.Image, 0f);
        }
        else
        {
            m_callbackEvent                                     = TsDownloadEvents.Succeeded;
        }
    }

    /// <summary>
    /// Same pattern for the wide image, reported through OnDownloadEvent_WideImage.
    /// </summary>
    void                                                        OnVersionCheckCallback_WideImage(bool isLatest)
    {
        Debug.Assert(false == (null == m_cCurrentMusicItemData));

        Debug.LogFormat("TestDownloadFiles OnVersionCheckCallback_WideImage  IsLatest( {0} )", isLatest);

        if (!isLatest)
        {
            SGT.File.DownloadAssetBundleInMusic(OnDownloadEvent_WideImage, m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.WideImage, 0f);
        }
        else
        {
            m_callbackEvent                                     = TsDownloadEvents.Succeeded;
        }
    }

    /// <summary>
    /// Same pattern for the pre-listening asset, reported through OnDownloadEvent_PreListening.
    /// </summary>
    void                                                        OnVersionCheckCallback_PreListening(bool isLatest)
    {
        Debug.Assert(false == (null == m_cCurrentMusicItemData));

        Debug.LogFormat("TestDownloadFiles OnVersionCheckCallback_PreListening  IsLatest( {0} )", isLatest);

        if (!isLatest)
        {
            SGT.File.DownloadAssetBundleInMusic(OnDownloadEvent_PreListening, m_cCurrentMusicItemData.m_strMusicName, TsMusicAssetType.PreListening, 0f);
        }
        else
        {
            m_callbackEvent                                     = TsDownloadEvents.Succeeded;
        }
    }

    void                                                        OnEvent_OK()
    {
        // Runs the base OK handling first, then logs the download. The log uses the last processed
        // entry, and nothing is logged if the list was empty.
        OnUIEventOK();

        OnLogDownloadTime();
        OnLogDownloadMusic();
    }

    void                                                        OnEvent_Close()
    {
        OnUIEventCancel();
    }

    private void                                                OnLogDownloadTime()
    {
        // Null when no entry was processed, e.g. when the filter kept nothing.
        if(null == m_cCurrentMusicItemData)
            return;

        TsUtil.LogDownloadMusicTerm(m_cCurrentMusicItemData.m_strMusicName, m_fDownloadTerm);
    }

    private void                                                OnLogDownloadMusic()
    {
    }

    /// <summary>
    /// Public close handler; it routes through OnEvent_Close to the base cancel handling and does
    /// not stop the coroutine itself.
    /// </summary>
    public void                                                 OnUIEvent_Close()
    {
        Debug.Log("OnUIEvent_Close()");

        OnEvent_Close();
    }
}
