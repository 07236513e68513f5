/*
 * Holds one recommended-game entry and drives the UI item that shows it. The deriving constructor
 * sets display flags: the movie flag from the entry type, and exactly one of link, download or
 * coming-soon from the Android URL. When enabled, the controller reads its index from the
 * GameObject name. SetInfo stores the entry, toggles the badge and button objects and starts an
 * asynchronous thumbnail load; when the texture arrives, OnComplete switches the item from its
 * empty look to its loaded look. Button events either play the movie (streamed with view logs, or
 * local full-screen) or open the Android URL and send download logs.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Plain data holder. The first full constructor derives its display flags from the type and URL,
/// while the second takes every flag exactly as given.
/// </summary>
public class TsMoreGameItemData
{
    //---------------------------------------------------------------------
    // Types
    public enum eMoreGameType
    {
        none = 0,
        /// <summary>
        /// The deriving constructor turns on the play-movie flag only for mov; img and every other
        /// value leave it off.
        /// </summary>
        mov,
        img,
        max
    }

    //---------------------------------------------------------------------
    // Member Variables
    public eMoreGameType m_eMoreGameType;       // MoreGame Type
    public int m_iAppID;
    public int m_iMaterialID;
    public string m_strLinkName = string.Empty;
    /// <summary>
    /// The deriving constructor chooses link, download or coming-soon from this field, and
    /// OnEventOpenURL opens it for both the download and link buttons.
    /// </summary>
    public string m_strURL_AOS = string.Empty;  // 실제 URL 주소
    public string m_strURL_iOS = string.Empty;  // 실제 URL 주소
    public string m_strResourcePath = string.Empty;
    public string m_strResourceName = string.Empty;
    /// <summary>
    /// SetThumbnail downloads this path when it is an http(s) URL, and otherwise loads it from
    /// Resources under the more-games folder.
    /// </summary>
    public string m_strThumbnailPath = string.Empty;
    /// <summary>
    /// Used only as the last segment of the view-start and view-end log categories.
    /// </summary>
    public string m_strCategory = string.Empty;
    public string m_strIconPath = string.Empty;
    public string m_strUpdateDate = string.Empty;

    /// <summary>
    /// SetInfo maps each of these flags to the active state of one UI object.
    /// </summary>
    public bool m_bNew = false;
    public bool m_bComingSoon = false;          // Coming Soon 표시 여부
    public bool m_bPlayMovie = false;           // 동영상 재생 버튼 표시 여부
    public bool m_bPlayDownload = false;        // 다운로드 버튼 표시 여부
    public bool m_bUseLink = false;             // 기본 URL 버튼인지 여부
    public bool m_bLocalResource = false;       // 로컬 리소스 개채 사용 여부

    //---------------------------------------------------------------------
    // Constructors & Destructor
    public TsMoreGameItemData()
    {
    }

    /// <summary>
    /// Copies the given values, then derives m_bPlayMovie and the link, download and coming-soon
    /// flags, so callers cannot set those flags directly.
    /// </summary>
    public TsMoreGameItemData(int _iAppID, 
        int _iMaterialID, 
        string _strLinkName, 
        string _strURL_AOS, 
        string _strURL_iOS, 
        eMoreGameType _eMoreGameType, 
        string _strResourcePath, 
        string _strResourceName, 
        string _strThumbnailPath, 
        string _strCategory, 
        string _strIconPath, 
        string _strUpdateDate)
    {
        m_iAppID = _iAppID;
        m_iMaterialID = _iMaterialID;
        m_strLinkName = _strLinkName;
        m_strURL_AOS = _strURL_AOS;
        m_strURL_iOS = _strURL_iOS;
        m_eMoreGameType = _eMoreGameType;
        m_strResourcePath = _strResourcePath;
        m_strThumbnailPath = _strThumbnailPath;
        m_strCategory = _strCategory;
        m_strIconPath = _strIconPath;
        m_strUpdateDate = _strUpdateDate;

        // Only mov enables the movie button; img and default both clear it.
        switch (m_eMoreGameType)
        {
            case eMoreGameType.mov:
                m_bPlayMovie = true;
                break;
            case eMoreGameType.img:
                m_bPlayMovie = false;
                break;
            default:
                m_bPlayMovie = false;
                break;
        }

        // 리소스 패스가 LINK일 경우에는 URL을 연다.
        if (m_strURL_AOS.StartsWith("http://") || m_strURL_AOS.StartsWith("https://"))
        {
            m_bUseLink = true;
            m_bPlayDownload = false;
            m_bComingSoon = false;
        }
        // 리소스의 경로를 구해서 적용한다.
        else if (false == string.IsNullOrEmpty(m_strURL_AOS))
        {
            m_bUseLink = false;
            m_bPlayDownload = true;
            m_bComingSoon = false;
        }
        // 위의 두가지에 속하지 않으면 Coming Soon에 Active 시킨다.
        else
        {
            m_bUseLink = false;
            m_bPlayDownload = false;
            m_bComingSoon = true;
        }
    }

    /// <summary>
    /// Takes the flags verbatim without deriving them, so any combination is possible. Material ID,
    /// category, icon path and update date keep their field defaults (0 or empty).
    /// </summary>
    public TsMoreGameItemData(
       int _iAppID,
       string _strLinkName,
       string _strURL_AOS,
       string _strURL_iOS,
       eMoreGameType _eMoreGameType,
       string _strResourcePath,
       string _strResourceName,
       string _strThumbnailPath,
       bool _bNew,
       bool _bComingSoon,
       bool _bPlayMovie,
       bool _bPlayDownload,
       bool _bUseLink)
    {
        m_eMoreGameType = _eMoreGameType;
        m_iAppID = _iAppID;
        m_strLinkName = _strLinkName;
        m_strURL_AOS = _strURL_AOS;
        m_strURL_iOS = _strURL_iOS;
        m_strResourcePath = _strResourcePath;
        m_strThumbnailPath = _strThumbnailPath;
        m_bNew = _bNew;
        m_bComingSoon = _bComingSoon;
        m_bPlayMovie = _bPlayMovie;
        m_bPlayDownload = _bPlayDownload;
        m_bUseLink = _bUseLink;
    }
}

//-------------------------------------------------------------------------------------------------
// 다른게임추천 개별내용 정보 Controller
public class TsUIMoreGameItemController : MonoBehaviour
{
    //---------------------------------------------------------------------
    // Public Member Variables

    public int m_iIndex;
    /// <summary>
    /// Receives the loaded thumbnail. If it is null when a load completes, the result is dropped
    /// and the item stays in its empty state.
    /// </summary>
    public UITexture m_textureBanner;
    public GameObject m_goNew;                              // New 이미지
    public GameObject m_goButtonPlayMovie;                  // 동영상
    public GameObject m_goButtonDownload;
    public GameObject m_goButtonLink;
    public GameObject m_goComingSoon;                       // Coming Soon 이미지
    /// <summary>
    /// m_goEmpty and m_goLoaded are always set to opposite states by ActivateLoaded.
    /// </summary>
    public GameObject m_goEmpty;                            // 내용이 없을시
    public GameObject m_goLoaded;                           // Banner 이미지 Loaded  

    //---------------------------------------------------------------------
    // Private Member Variables

    private TsMoreGameItemData m_cMoreGameItemData = null;

    //---------------------------------------------------------------------
    // Commands
    #region Commands
    #endregion Commands

    //---------------------------------------------------------------------
    // Built-in function
    #region Built-in function
    void Start()
	{

	}
	
	void OnEnable()
	{
        // The index is parsed again on every enable, so renaming a pooled object changes its index
        // the next time it is enabled.
        InitIndex();
    }
	
	void OnDisable()
	{
        // Stops any running DownloadTexture coroutine and drops the data, so SetInfo must run
        // again before the button events can be used.
        StopAllCoroutines();
        m_cMoreGameItemData = null;
    }
    #endregion Built-in function

    //---------------------------------------------------------------------
    // Private Member Functions

    // Index
    private void InitIndex()
    {
        // GameObject 이름으로 Index를 정한다.
        string[] strContainer = gameObject.name.Split('_');
        if (2 <= strContainer.Length)
        {
            // Takes the second '_' segment: "Item_3" gives 3, and so does "Item_3_x"; a name with
            // no '_' keeps the previous index. int.Parse throws a FormatException for a segment
            // such as "A".
            m_iIndex = int.Parse(strContainer[1]);
        }
    }

    // Loaded 활성화
    private void ActivateLoaded(bool _bActive)
    {
        Debug.Assert(null != m_goLoaded);
        Debug.Assert(null != m_goEmpty);

        // Shows exactly one of the two objects: loaded when true, empty when false.
        TsUtil.Activate(m_goLoaded, _bActive);
        TsUtil.Activate(m_goEmpty, !_bActive);
    }

    // 정보 세팅
    public void SetInfo(TsMoreGameItemData _cMoreGameItemData)
    {
        // Shows the empty state first. Only OnComplete switches to the loaded state, once a
        // texture exists.
        ActivateLoaded(false);
        Debug.Assert(false == (null == _cMoreGameItemData));

        m_cMoreGameItemData = _cMoreGameItemData;

        // The thumbnail load is asynchronous; the flag setters that follow apply at once and do
        // not depend on its result.
        SetThumbnail(m_cMoreGameItemData.m_strThumbnailPath);
        SetNew(m_cMoreGameItemData.m_bNew);
        SetButtonPlayMovie(m_cMoreGameItemData.m_bPlayMovie);
        SetButtonDownload(m_cMoreGameItemData.m_bPlayDownload);
        SetButtonLink(m_cMoreGameItemData.m_bUseLink);
        SetComingSoon(m_cMoreGameItemData.m_bComingSoon);
    }

    // 배너이미지 셋팅
    private void SetThumbnail(string _strThumbnailPath)
    {
        Debug.Assert(null != m_textureBanner);

        if (_strThumbnailPath.StartsWith("http://") || _strThumbnailPath.StartsWith("https://"))
        {
            StartCoroutine(DownloadTexture(_strThumbnailPath));
        }
        else
        {
            string strResourceName = string.Format("{0}/{1}", TsPath.GetPathOfMoreGames(), _strThumbnailPath);
            SGT.Data.LoadAsync_ForceResources<Texture>(strResourceName, OnComplete);
        }   
    }

    // 번들 적용: AssetBundle
    private IEnumerator LoadAsyncTexture_ServerAssetBundle(string _strThumbnailPath)
    {
        // The bundle load below runs only after the server asset bundle manager has finished
        // initializing.
        yield return StartCoroutine(TsMonoSingleton<TsAssetBundleManagerSGT>.Instance.Initialize_Server());

        string strAssetName = string.Format("{0}", _strThumbnailPath);
        // The asset name is the thumbnail path itself; for example, "b.png" gives the bundle name
        // "{more-games path}/b.png".
        string strBundleName = string.Format("{0}/{1}", TsPath.GetPathOfMoreGames(), strAssetName);

        SGT.Data.LoadAsync_ForceServerAssetBundle<Texture>(strBundleName, strAssetName, OnComplete);
    }

    private IEnumerator DownloadTexture(string _strThumbnailPath)
    {
        WWW www = new WWW(_strThumbnailPath);
        // Suspends the coroutine until the request finishes, then passes whatever texture WWW
        // produced to OnComplete.
        yield return www;
        OnComplete(www.texture);
    }

    // Texture 로드 완료
    private void OnComplete(Texture _cTexture)
    {
        if (null == m_textureBanner)
        {
            return;
        }
        // Assigning the texture before ActivateLoaded keeps the loaded state from ever showing the
        // previous banner.
        m_textureBanner.mainTexture = _cTexture;

        ActivateLoaded(true);
    }

    // 동영상
    private void SetButtonPlayMovie(bool _bActive)
    {
        Debug.Assert(null != m_goButtonPlayMovie);
        TsUtil.Activate(m_goButtonPlayMovie, _bActive);
    }

    // 다운로드
    private void SetButtonDownload(bool _bActive)
    {
        Debug.Assert(null != m_goButtonDownload);
        TsUtil.Activate(m_goButtonDownload, _bActive);
    }

    // 버튼 링크
    private void SetButtonLink(bool _bActive)
    {
        Debug.Assert(null != m_goButtonLink);
        TsUtil.Activate(m_goButtonLink, _bActive);
    }

    // 커밍 순
    private void SetComingSoon(bool _bActive)
    {
        Debug.Assert(null != m_goComingSoon);
        TsUtil.Activate(m_goComingSoon, _bActive);
    }

    // New
    private void SetNew(bool _bActive)
    {
        Debug.Assert(null != m_goNew);
        TsUtil.Activate(m_goNew, _bActive);
    }

    // 선택: 동영상 재생
    private void OnEventPlayMovie()
    {
        // Streams paths that start with http(s) through the out-game movie manager; any other
        // non-empty path plays full-screen on the device. An empty path only logs a warning.
        Debug.Assert(false == (null == m_cMoreGameItemData));

        if (string.IsNullOrEmpty(m_cMoreGameItemData.m_strResourcePath))
        {
            Debug.LogWarningFormat("Resource is empty [m_cMoreGameItemData.m_strResourcePath]");
            return;
        }

        if (m_cMoreGameItemData.m_strResourcePath.StartsWith("http://") || m_cMoreGameItemData.m_strResourcePath.StartsWith("https://"))
        {
            // The manager's completion callback writes the view-end log; the view-start log is
            // written after this call returns.
            TsMonoSingleton<TsOutGameMovieManagerSGT>.Instance.LoadMovieURL(m_cMoreGameItemData.m_strResourcePath, delegate ()
            {
                OnPPLog_ViewEnd();
            });

            OnPPLog_ViewStart();
        }
        else
        {
            // With CancelOnInput, a touch during playback ends the movie.
            TsUtil.PlayMovie(m_cMoreGameItemData.m_strResourcePath, FullScreenMovieControlMode.CancelOnInput);
        }
    }

    // 비디오 시작 시간
    private void OnPPLog_ViewStart()
    {
        string strAppID = m_cMoreGameItemData.m_iAppID.ToString();
        // For example, app 12, material 3 and category "RPG" give "MOREGAME_C_12_3_RPG".
        string strCatgeory = string.Format("{0}_{1}_{2}_{3}", "MOREGAME_C", strAppID, m_cMoreGameItemData.m_iMaterialID, m_cMoreGameItemData.m_strCategory);
        Debug.LogFormat("PP MoreGameC Log cat({0}), action({1})", strCatgeory, "VIEW_START");
    }

    // 비디오 끝 시간
    private void OnPPLog_ViewEnd()
    {
        string strAppID = m_cMoreGameItemData.m_iAppID.ToString();
        string strCatgeory = string.Format("{0}_{1}_{2}_{3}", "MOREGAME_C", strAppID, m_cMoreGameItemData.m_iMaterialID, m_cMoreGameItemData.m_strCategory);
        Debug.LogFormat("PP MoreGameC Log cat({0}), action({1})", strCatgeory, "VIEW_END");
    }

    // 비디오 다운로드
    private void OnPPLog_Download()
    {
        string strAppID = m_cMoreGameItemData.m_iAppID.ToString();
        // Unlike the view logs, this category has no category segment: app 12 and material 3 give
        // "MOREGAME_C_12_3".
        string strCatgeory = string.Format("{0}_{1}_{2}", "MOREGAME_C", strAppID, m_cMoreGameItemData.m_iMaterialID);
        Debug.LogFormat("PP MoreGameC Log cat({0}), action({1})", strCatgeory, "DOWNLOAD");
    }

    // 선택: 다운로드
    private void OnEventOpenURL()
    {
        Debug.Assert(false == (null == m_cMoreGameItemData));
        // The URL is opened first and unconditionally. The server log, the PP log and the
        // analytics event are sent only when the app ID is positive, so ID 0 opens the link
        // without logging.
        TsUtil.OpenAppLink(m_cMoreGameItemData.m_strURL_AOS);

        // MoreGame 로그를 보낸다.
        if (0 < m_cMoreGameItemData.m_iAppID)
        {
            ReqMoreGamesLog(m_cMoreGameItemData.m_iAppID);
            OnPPLog_Download();
            SGT.Analytics.LogEvent("OutGame", "MoreGame_Download", m_cMoreGameItemData.m_iAppID.ToString());
        }
         
    }

    // Request: MoreGameLog
    private void ReqMoreGamesLog(int _iAppID)
    {
        // Both the response handler and the error handler are empty, so the result of this request
        // does not affect the UI.
        SGT.API.ReqMoreGamesLog(_iAppID, OnRecvMoreGamesLog, OnErrorMoreGamesLog, true, false);
    }

    // Response: MoreGameLog
    private void OnRecvMoreGamesLog(user.MoreGamesLogReturn data)
    {
    }

    // Response: MoreGameLog 에러
    private void OnErrorMoreGamesLog(common.errorRetCode onError, bool _bUseOpenPopup)
    {

    }

    //---------------------------------------------------------------------
    // Events

    // 선택: 동영상
    public void OnUIEventPlayMovie()
    {
        Debug.Log("OnUIEventPlayMovie()");
        OnEventPlayMovie();
    }

    // 선택: 다운로드
    public void OnUIEventOpenDownload()
    {
        Debug.Log("OnUIEventOpenDownload()");
        // The download button and the link button share this path: both open m_strURL_AOS and
        // differ only in the debug text.
        OnEventOpenURL();
    }

    // 선택: 링크
    public void OnUIEventOpenLink()
    {
        Debug.Log("OnUIEventOpenLink()");
        OnEventOpenURL();
    }
}
