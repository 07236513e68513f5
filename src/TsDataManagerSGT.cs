using UnityEngine;
using System.Collections;

/// <summary>
/// Coroutines started by the loaders and uploads run on this MonoBehaviour, so they progress only
/// while its GameObject is active. The preference accessors read and write EncryptedPlayerPrefs
/// synchronously and need no frame to pass.
/// </summary>
public class TsDataManagerSGT : TsMonoSingleton<TsDataManagerSGT>
{
    //-----Pref--------------------------------------------------------------
    public enum eKey
    {
        /// <summary>
        /// Each member's name, through ToString(), is the storage key in EncryptedPlayerPrefs and
        /// the base of the .tsb file names. Renaming a member therefore leaves data saved under the
        /// old name unread, while reordering members changes no key. None and Max are not read or
        /// written by any method in this class.
        /// </summary>
        None,

        //-----Pref--------------------------------------------------------------
        Key_Uptime,
        /// <summary>
        /// Holds the counter that Save_AddPlayTimeAfterInstall raises by one per call until it
        /// passes the ad skip count from DefaultSettingTable.
        /// </summary>
        Key_PlayTimeAfterInstall,
        Key_NoteSpeed,
        Key_Difficulty,
        Key_NotifyGuestLogin,

        //-----Table Save----------------------------------------------------------
        Key_DefaultSettingTable,
        Key_NoticeTable,
        Key_UserInfoTable,
        Key_UserMusicTable,
        Key_AlbumInfoTable,
        Key_AlbumTable,
        Key_MusicInfoTable,
        Key_MusicTable,
        Key_ScoreDataTable,
        Key_FavoriteDataTable,
        Key_MusicRankTable,
        Key_ChallengeMissionListTable,
        Key_MusicReviewPointDataTable,
        Key_MusicReviewPointTable,
        Key_AvatarListTable,
        Key_UserAvatarTable,
        Key_LocalPushTable,
        Key_TitleListTable,

        //-----Renewal_List-----------------------------------------------------
        Key_Renewal_UpdateScore,
        Key_Renewal_UpdateMusicReviewPoint,
        Key_Renewal_BuyMusic,
        Key_Renewal_UserGP,
        Key_RecentMusicList,
        Key_ADDownloadMusicList,
        Key_Renewal_AvatarIndex,
        Key_Renewal_Favorite,
        Key_Renewal_TitleIndex,

        //-----Setting--------------------------------------------------------------
        Key_Language,
        Key_SyncDefault,
        Key_UseBluetooth,
        Key_SyncBluetooth,
        Key_SoundGameMusic,
        Key_SoundFx,
        Key_SoundBGM,
        Key_UseNotifications,
        Key_UseVibration,
        Key_UseBGA,
        Key_UseSimplizedInGameUI,
        Key_UseOutGameBGA,
        Key_UseJudgementGuide,
        Key_HigherJudgementLine,
        Key_UseAutoRotationLock,
        Key_UseMirror,
        Key_UseChallenge,
        Key_UseCredit,
        Key_UseCymbalsGuide,

        Key_MusicSortType,
        Key_EditMusicSortType,

        /// <summary>
        /// Stored as the eCountry member name rather than its int, so reordering eCountry does not
        /// change a saved choice, but renaming a member does.
        /// </summary>
        Key_SelectedCountry,

        Key_Version,
        Key_SNSID,

        /// <summary>
        /// The day keys hold strings exactly as callers pass them. Key_UpdatePostBoxDay holds a
        /// long written as decimal text and parsed back by Load_PostBoxDay.
        /// </summary>
        Key_NoticeDontShowDay,
        Key_UpdateChallengeMissionListDay,
        Key_UpdatePostBoxDay,

        //-----------------------------------------------------------------------------
        Max
    }


    /// <summary>
    /// Each eAPIState field is a handshake between an upload coroutine and a server callback. The
    /// coroutine sets it to None and sends a request, the OnRecv or OnError callback overwrites it,
    /// and the coroutine polls every frame until it leaves None. There is one field per request
    /// type, so two uploads of the same type must not run at once, or one reply would release both
    /// waits.
    /// </summary>
    private eAPIState m_eState_SetUserGP = eAPIState.None;
    private eAPIState m_eState_BuyMusic = eAPIState.None;
    private eAPIState m_eState_UpdateScore = eAPIState.None;
    private eAPIState m_eState_UpdateReviewPoint = eAPIState.None;
    /// <summary>
    /// Upload_AvatarIndex overwrites this with the avatar index from UserInfoTable before it sends
    /// the request and logs it. No other method here reads it.
    /// </summary>
    private int m_iAvatarIndex = 1; // Default(1)
    private eAPIState m_eState_AvatarIndex = eAPIState.None;

    /// <summary>
    /// OnRecv_UpdateAchievement sets this to OnRecv and copies the achievement returned by the
    /// server into m_iCompleteAchievementIndex. OnError_UpdateAchievement only changes the state.
    /// </summary>
    private eAPIState m_eState_UpdateAchievement = eAPIState.None;
    private int m_iCompleteAchievementIndex = 0;

    private eAPIState m_eState_SetBookmark = eAPIState.None;

    /// <summary>
    /// Upload_BuyMusic resets this to false before each purchase request, and OnError_BuyMusic sets
    /// it when the error code is 12. When it is set, a failed request still clears that purchase's
    /// local mark.
    /// </summary>
    private bool m_bAlreadyBuyMisic = false;


    //-----------------------------------------------------------------------------
    // Awake / Start / Update / FixedUpdate / LateUpdate
    //-----------------------------------------------------------------------------

    //********************************************************************************
    /// <summary>
    /// Initialize Instance
    /// </summary>
    public override void OnInitialize()
    {
        
    }

    //********************************************************************************
    /// <summary>
    /// Finalize Instance
    /// </summary>
    public override void OnFinalize()
    {

    }

	//********************************************************************************
    /// <summary>
    /// 초기화 하기전에 필요한 초기화 작업 진행
    /// </summary>
    void Start()
    {
        // Runs once from Unity's Start, before this component's first Update. OnInitialize and
        // OnFinalize do no work of their own.
        Init();
    }

    //********************************************************************************
    /// <summary>
    /// init
    /// </summary>
    private void Init()
    {
        //-----------------------------------------------------------------------------
        // GameObject의 파괴를 막는다. SceneManager.LoadScene를 호출 할 때 
        // GameObject가 파괴되지 않도록한다.
        //-----------------------------------------------------------------------------
        SetDontDestroy();
    }



    
	//********************************************************************************
    /// <summary>
    /// LoadAsync
    /// </summary>
    /// <param name="strPath"></param>
    public ResourceRequest LoadAsync_Resources( string strPath )
    { 
        //-----------------------------------------------------------------------------
        return Resources.LoadAsync( strPath, typeof(AudioClip) );
    }

	//********************************************************************************
    /// <summary>
    /// Load
    /// </summary>
    /// <param name="_strPath"></param>
    /// <typeparam name="T"></typeparam>
    public T Load<T>(string _strPath) where T : UnityEngine.Object
    {
        //-----------------------------------------------------------------------------
        eResourceLoadType eType = SGT.Global.ResourceLoadType;

        // Only Local_Resource loads synchronously. In any asset-bundle mode no case matches and
        // the method returns null, so callers in those modes need a LoadAsync overload instead.
        switch( eType ) 
        {
            case eResourceLoadType.Local_Resource:
            {
                // The untyped Resources.Load returns whatever asset sits at the path. The as cast
                // then yields null when that asset is not a T, the same as when nothing is found.
                return Resources.Load(_strPath ) as T;
            }
        }


        //-----------------------------------------------------------------------------
        return null;
    }

	//********************************************************************************
    /// <summary>
    /// Load_ForceResources
    /// </summary>
    /// <param name="_strPath"></param>
    /// <typeparam name="T"></typeparam>
    public T Load_ForceResources<T>(string _strPath) where T : UnityEngine.Object
    {
      	// Ignores SGT.Global.ResourceLoadType and always reads from Resources. A missing asset, or
      	// one of another type, comes back as null through the as cast.
      	return Resources.Load(_strPath ) as T;
    }

	//********************************************************************************
    /// <summary>
    /// LoadAsync
    /// </summary>
    /// <param name="_strPath"></param>
    /// <param name="_onComplete"></param>
    /// <typeparam name="T"></typeparam>
    public void LoadAsync<T>(string _strPath, System.Action<T> _onComplete) where T : UnityEngine.Object
    {
        //-----------------------------------------------------------------------------
        eResourceLoadType eType = SGT.Global.ResourceLoadType;

        // Only Local_Resource starts a load. In the asset-bundle modes nothing starts and
        // _onComplete is never called, so a caller waiting on the callback gets no answer in those
        // modes.
        switch( eType ) 
        {
            case eResourceLoadType.Local_Resource:
            {
                // Overload resolution picks the Action<T> coroutine, which reports null for a null
                // or empty path. In this mode even a bad path therefore produces one callback.
                StartCoroutine(LoadAsync_Resources<T>( _strPath, _onComplete ) );
                break;
            }
        }
    }

    //********************************************************************************
    /// <summary>
    /// LoadAsync
    /// </summary>
    /// <param name="_strAssetBundleName"></param>
    /// <param name="_strAssetName"></param>
    /// <param name="_onComplete"></param>
    /// <typeparam name="T"></typeparam>
    public void LoadAsync<T>(string _strAssetBundleName, string _strAssetName, System.Action<T> _onComplete, AssetBundles.eLoadURLType _eLoadURLType = AssetBundles.eLoadURLType.Local, int _iVersion = 0 ) where T : UnityEngine.Object
    {
        // Routes by the global load type. In Local_Resource mode the bundle name is used as the
        // Resources path and the asset name is ignored. The two asset-bundle modes differ only in
        // the isCaching flag given to AssetBundleManager: false for local, true for server.
        // _eLoadURLType and _iVersion pass through unchanged.
        eResourceLoadType eType = SGT.Global.ResourceLoadType;

        switch( eType ) 
        {
            case eResourceLoadType.Local_Resource:
            {
                // Example: a call with bundle name "Music/song01" and asset name "song01" in
                // Local_Resource mode loads the Resources path "Music/song01" as T. The asset name
                // plays no part.
                StartCoroutine(LoadAsync_Resources<T>( _strAssetBundleName, _onComplete ) );
                break;
            }

            case eResourceLoadType.Local_AssetBundle:
            {
                // 로컬 AssetBundle 로드
                StartCoroutine(LoadAsync_AssetBundle<T>( _strAssetBundleName, _strAssetName, _onComplete, false, _eLoadURLType, _iVersion ) );
                break;
            }
         
            case eResourceLoadType.Server_AssetBundle:
            {
                // 서버 AssetBundle 로드
                StartCoroutine(LoadAsync_AssetBundle<T>( _strAssetBundleName, _strAssetName, _onComplete, true, _eLoadURLType, _iVersion ) );
                break;
            }
        }
    }

	//********************************************************************************
    /// <summary>
    /// _LoadAsync_ForceResources
    /// </summary>
    /// <param name="_strPath"></param>
    /// <param name="_onComplete"></param>
    /// <typeparam name="T"></typeparam>
    public void LoadAsync_ForceResources<T>(string _strPath, System.Action<T> _onComplete) where T : UnityEngine.Object
    {
       	// Always uses Resources, whatever the global load type, through the Action<T> coroutine,
       	// so an empty path still yields one null callback.
       	StartCoroutine(LoadAsync_Resources<T>( _strPath, _onComplete ) );
    }

    //********************************************************************************
    public Coroutine LoadAsync_ForceResourcesCoroutine<T>( string _strPath, System.Action<T> _onComplete ) where T : UnityEngine.Object
    {
        // Returns the started Coroutine, so a caller can yield on it and continue only after
        // _onComplete has run. The void variants start the same work but give back no handle.
        return StartCoroutine( LoadAsync_Resources<T>( _strPath, _onComplete ) );
    }

    //********************************************************************************
    /// <summary>
    /// _LoadAsync_ForceResources
    /// </summary>
    /// <param name="_strAssetBundleName"></param>
    /// <param name="_strAssetName"></param>
    /// <param name="_onComplete"></param>
    /// <typeparam name="T"></typeparam>
    public void LoadAsync_ForceLocalAssetBundle<T>(string _strAssetBundleName, string _strAssetName, System.Action<T> _onComplete, int _iVersion = 0) where T : UnityEngine.Object
    {
        // 로컬 AssetBundle 로드
        string strAssetBundlePath = TsPath.GetPathOfAssetBundles();
        string url = string.Format("file://{0}/{1}", strAssetBundlePath, _strAssetBundleName);
       	// Forces the local asset-bundle route with caching off and the Local URL type, whatever
       	// SGT.Global.ResourceLoadType says. _onComplete runs only if a non-null asset is loaded.
       	StartCoroutine( LoadAsync_AssetBundle<T>( _strAssetBundleName, _strAssetName, _onComplete, false, AssetBundles.eLoadURLType.Local, _iVersion ) );
    }

    //********************************************************************************
    public Coroutine LoadAsync_ForceLocalAssetBundleCoroutine<T>( string _strAssetBundleName, string _strAssetName, System.Action<T> _onComplete, int _iVersion = 0 ) where T : UnityEngine.Object
    {
        // 로컬 AssetBundle 로드
        string strAssetBundlePath = TsPath.GetPathOfAssetBundles();
        string url = string.Format("file://{0}/{1}", strAssetBundlePath, _strAssetBundleName);
        // Same route as LoadAsync_ForceLocalAssetBundle, but the Coroutine is returned so the
        // caller can wait for the asset before moving on.
        return StartCoroutine( LoadAsync_AssetBundle<T>( _strAssetBundleName, _strAssetName, _onComplete, false, AssetBundles.eLoadURLType.Local, _iVersion ) );
    }

    //********************************************************************************
    /// <summary>
    /// _LoadAsync_ForceServerAssetBundle
    /// </summary>
    /// <param name="_strAssetBundleName"></param>
    /// <param name="_strAssetName"></param>
    /// <param name="_onComplete"></param>
    /// <typeparam name="T"></typeparam>
    public void LoadAsync_ForceServerAssetBundle<T>(string _strAssetBundleName, string _strAssetName, System.Action<T> _onComplete, int _iVersion = 0 ) where T : UnityEngine.Object
    {
        // Forces the server route, with caching on and the Server URL type, independent of the
        // global load type. _iVersion is passed to AssetBundleManager as is.
        StartCoroutine( LoadAsync_AssetBundle<T>( _strAssetBundleName, _strAssetName, _onComplete, true, AssetBundles.eLoadURLType.Server, _iVersion ) );
    }


    //********************************************************************************
    public Coroutine LoadAsync_ForceServerAssetBundleCoroutine<T>( string _strAssetBundleName, string _strAssetName, System.Action<T> _onComplete, int _iVersion = 0 ) where T : UnityEngine.Object
    {
        // Same server route as LoadAsync_ForceServerAssetBundle, returning the Coroutine so the
        // caller can yield until the load and any callback have finished.
        return StartCoroutine( LoadAsync_AssetBundle<T>( _strAssetBundleName, _strAssetName, _onComplete, true, AssetBundles.eLoadURLType.Server, _iVersion ) );
    }

    //********************************************************************************
    /// <summary>
    /// LoadAsync_ResourcesByStreamingAssets
    /// </summary>
    /// <param name="_strRelativePath"></param>
    /// <param name="_onComplete"></param>
    /// <typeparam name="T"></typeparam>
    public void LoadAsync_ResourceByStreamingAssets<T>(string _strRelativePath, System.Action<T> _onComplete) where T : UnityEngine.Object
    {
        // TsPath turns the relative path into a StreamingAssets location, which the WWW-based
        // LoadAsync_LocalResource then fetches. This route uses neither Resources nor
        // AssetBundleManager.
        string url = TsPath.GetPathOfLocalStreamingAssets( _strRelativePath );
        StartCoroutine(LoadAsync_LocalResource<T>( url, _onComplete ) );
    }

    //********************************************************************************
    /// <summary>
    /// LoadAsync_AssetBundleByStreamingAssets
    /// </summary>
    /// <param name="_strAssetBundleName"></param>
    /// <param name="_strAssetName"></param>
    /// <param name="_onComplete"></param>
    /// <typeparam name="T"></typeparam>
    public void LoadAsync_AssetBundleByStreamingAssets<T>( string _strAssetBundleName, string _strAssetName, System.Action<T> _onComplete, int _iVersion = 0 ) where T : UnityEngine.Object
    {
        // Loads a bundle from StreamingAssets through AssetBundleManager with caching off,
        // regardless of the global load type.
        StartCoroutine(LoadAsync_AssetBundle<T>( _strAssetBundleName, _strAssetName, _onComplete, false, AssetBundles.eLoadURLType.StreamingAssets, _iVersion ) );
    }

    //********************************************************************************
    /// <summary>
    /// LoadAsync_AssetBundleByStreamingAssets
    /// </summary>
    /// <param name="_strAssetBundleName"></param>
    /// <param name="_strAssetName"></param>
    /// <param name="_onComplete"></param>
    /// <typeparam name="T"></typeparam>
    public Coroutine LoadAsync_AssetBundleByStreamingAssetsCoroutine<T>( string _strAssetBundleName, string _strAssetName, System.Action<T> _onComplete, int _iVersion = 0 ) where T : UnityEngine.Object
    {
        // Returns the Coroutine of the StreamingAssets bundle load so callers can wait for it. As
        // with the other bundle loaders, a null asset produces no callback.
        return StartCoroutine(LoadAsync_AssetBundle<T>( _strAssetBundleName, _strAssetName, _onComplete, false, AssetBundles.eLoadURLType.StreamingAssets, _iVersion ) );
    }

    //********************************************************************************
    /// <summary>
    /// _LoadAsync_ForceLocalResource
    /// </summary>
    /// <param name="_strRelativePath"></param>
    /// <param name="_onComplete"></param>
    /// <typeparam name="T"></typeparam>
    public void LoadAsync_LocalWWW<T>( string _strRelativePath, System.Action<T> _onComplete) where T : UnityEngine.Object
    {
        string url = TsPath.GetPathOfLocalStreamingAssets( _strRelativePath );
        StartCoroutine(LoadAsync_WWW<T>( url, _onComplete ) );
    }

    //********************************************************************************
    /// <summary>
    /// _LoadAsync_ForceServerResource
    /// </summary>
    /// <param name="_strRelativePath"></param>
    /// <param name="_onComplete"></param>
    /// <typeparam name="T"></typeparam>
    public void LoadAsync_ServerWWW<T>( string _strRelativePath, System.Action<T> _onComplete) where T : UnityEngine.Object
    {
        // Differs from LoadAsync_LocalWWW only in the URL, which comes from
        // TsPath.GetURL_Resource. It has the same texture-only result.
        string url = TsPath.GetURL_Resource( _strRelativePath );
        StartCoroutine(LoadAsync_WWW<T>( url, _onComplete ) );
    }

    //********************************************************************************
    private IEnumerator LoadAsync_Resources<T>(string _strPath, System.Action<T> _onComplete)  where T : UnityEngine.Object
    {
        // A null or empty path short-circuits with a null callback, so each caller of this
        // overload gets one callback. The path-keyed and index-keyed overloads further down have
        // no such check.
        if( string.IsNullOrEmpty(_strPath) )
        {
            _onComplete(null);
            yield break;
        }

        //-----------------------------------------------------------------------------
        ResourceRequest resReq = Resources.LoadAsync( _strPath, typeof(T) );
        // Polls isDone once per frame instead of yielding the request itself. It then waits one
        // more frame, so the callback arrives at least one frame after the load completes.
        while( false == resReq.isDone )
        {
            yield return null;
        }

        yield return null;
        // The load was typed with typeof(T), so a missing asset leaves asset null and the callback
        // receives null rather than an object of the wrong type.
        _onComplete(resReq.asset as T);
    }

	//***********************************************************************
    /// <summary>
    /// AssetBundle 다운로드 후 리소스 획득
    /// </summary>
    /// <returns></returns>
    protected IEnumerator LoadAsync_AssetBundle<T>(string assetBundleName, string assetName, System.Action<T> _onComplete, bool isCaching, AssetBundles.eLoadURLType _eLoadURLType = AssetBundles.eLoadURLType.Local, int _iVersion = 0 ) where T : UnityEngine.Object 
    { 
        //-----------------------------------------------------------------------------
        AssetBundles.AssetBundleLoadAssetOperation request = null;

        //-----------------------------------------------------------------------------
        // AssetBundle 서버 초기화
        yield return StartCoroutine( TsAssetBundleManagerSGT.Instance.Initialize_Server( ) );
    
        //-----------------------------------------------------------------------------
        request = AssetBundles.AssetBundleManager.LoadAssetAsync( assetBundleName, assetName, typeof(T), isCaching, _eLoadURLType, _iVersion );
        // Initialize_Server is awaited first on every call. If AssetBundleManager.LoadAssetAsync
        // returns no operation, the coroutine ends without calling _onComplete. A null asset after
        // loading also gives no callback, so the caller gets either one callback with a non-null
        // asset or none at all.
        if (request == null)
            yield break;
        // Runs the load operation as its own coroutine and resumes only when it finishes; GetAsset
        // is read after that point.
        yield return StartCoroutine(request);

        //-----------------------------------------------------------------------------
        // 로드 된 Asset 획득
        T assetObj = request.GetAsset<T>();

        //-----------------------------------------------------------------------------
        if( assetObj != null )
        {
            _onComplete(assetObj);
        }
    }

    //********************************************************************************
    /// <summary>
    /// _LoadAsync_ForceLocalResource
    /// </summary>
    /// <param name="_strAbsolutePath"></param>
    /// <param name="_onComplete"></param>
    /// <typeparam name="T"></typeparam>
    private IEnumerator LoadAsync_LocalResource<T>( string _strAbsolutePath, System.Action<T> _onComplete) where T : UnityEngine.Object
    {
        // 캐싱이 준비되어 있는지 체크한다.
        while( false == UnityEngine.Caching.ready )
        {
            // Waits, one frame at a time, until Unity's Caching system reports ready, before the
            // WWW request is created.
            yield return null;
        }

        WWW www = new WWW(_strAbsolutePath);
        // Yielding the WWW object resumes this coroutine once the download has finished or failed.
        yield return www;

        //-----------------------------------------------------------------------------
        if ( false == string.IsNullOrEmpty(www.error))
        {
            // An error is logged as a warning with the error text and the path, and the coroutine
            // ends; _onComplete is not called.
            Debug.LogWarningFormat("[{0}] {1}", www.error, _strAbsolutePath);
            yield break;
        }

        //-----------------------------------------------------------------------------
       	if ( typeof(T) == typeof( AudioClip ) )
	    {
	        // The callback fires only when T is exactly AudioClip or Texture. For TextAsset the
	        // text is only logged, and for any other T nothing happens after the download.
	        _onComplete.Invoke( www.GetAudioClip() as T );
	    }
	    else if ( typeof(T) == typeof( Texture ) )
	    {
	        _onComplete(www.texture as T);
	    } 
        else if ( typeof(T) == typeof( TextAsset ) )
        {
	        Debug.Log("[www.text]" + www.text );
        }
    }

    //********************************************************************************
    /// <summary>
    /// _LoadAsync_ForceLocalAssetBundle
    /// </summary>
    /// <param name="_strAbsolutePath"></param>
    /// <param name="_strAssetName"></param>
    /// <param name="_onComplete"></param>
    /// <typeparam name="T"></typeparam>
    private IEnumerator LoadAsync_LocalAssetBundle<T>(string _strAbsolutePath, string _strAssetName,  System.Action<T> _onComplete) where T : UnityEngine.Object
    {
    	WWW www = WWW.LoadFromCacheOrDownload( _strAbsolutePath, 1 );
        yield return www;

        //-----------------------------------------------------------------------------
        if ( false == string.IsNullOrEmpty(www.error))
        {
            Debug.LogWarningFormat("[{0}] {1}", www.error, _strAbsolutePath);
            yield break;
        }

        AssetBundle bundle = www.assetBundle;
        AssetBundleRequest abr = bundle.LoadAssetAsync<T>(_strAssetName);
        yield return abr;

        //-----------------------------------------------------------------------------
        if (null==abr.asset)
        {
            // A missing asset only logs a warning and returns before the callback.
            Debug.LogWarningFormat("[abr.asset] is null");
            yield break;
        }

        //-----------------------------------------------------------------------------
        _onComplete(abr.asset as T);
        // The callback runs before the bundle is unloaded. Unload(false) frees the bundle but
        // leaves objects already loaded from it, such as the asset just handed over, in place.
        bundle.Unload(false);

        yield break;
    }

    //********************************************************************************
    /// <summary>
    /// _LoadAsync_ForceServerAssetBundle
    /// </summary>
    /// <param name="_strPath"></param>
    /// <param name="assetName"></param>
    /// <param name="_onComplete"></param>
    /// <typeparam name="T"></typeparam>
    private IEnumerator LoadAsync_ServerAssetBundle<T>(string _strPath, string assetName, System.Action<T> _onComplete) where T : UnityEngine.Object
    {
        // 캐싱이 준비되어 있는지 체크한다.
        while( false == UnityEngine.Caching.ready )
        {
            yield return null;
        }

        //-----------------------------------------------------------------------------
        WWW www = WWW.LoadFromCacheOrDownload( _strPath, 0 );
        yield return www;

        //-----------------------------------------------------------------------------
        if ( false == string.IsNullOrEmpty(www.error))
        {
            Debug.LogWarningFormat("[{0}] {1}", www.error, _strPath);
            yield break;
        }

        AssetBundle bundle = www.assetBundle;
        // The named asset is loaded as T from the downloaded bundle. A null result logs a warning
        // and ends without a callback.
        AssetBundleRequest abr = bundle.LoadAssetAsync<T>(assetName);
        yield return abr;

        //-----------------------------------------------------------------------------
        if (null==abr.asset)
        {
            Debug.LogWarningFormat("[abr.asset] is null");
            yield break;
        }

        //-----------------------------------------------------------------------------
        _onComplete(abr.asset as T);
        // Same order as the local variant: the callback takes the asset first, then Unload(false)
        // releases the bundle while keeping the loaded asset.
        bundle.Unload(false);

        yield break;
    }

    //********************************************************************************
    /// <summary>
    /// _LoadAsync_ForceServerAssetBundle
    /// </summary>
    /// <param name="_strPath"></param>
    /// <param name="_onComplete"></param>
    /// <typeparam name="T"></typeparam>
    private IEnumerator LoadAsync_ServerAssetBundle<T>(string _strPath, System.Action<T> _onComplete) where T : UnityEngine.Object
    {
        // 캐싱이 준비되어 있는지 체크한다.
        while( false == UnityEngine.Caching.ready )
        {
            yield return null;
        }

        //-----------------------------------------------------------------------------
        WWW www = WWW.LoadFromCacheOrDownload( _strPath, 1 );
        yield return www;

        //-----------------------------------------------------------------------------
        if ( false == string.IsNullOrEmpty(www.error))
        {
            Debug.LogWarningFormat("[{0}] {1}", www.error, _strPath);
            yield break;
        }

        AssetBundle bundle = www.assetBundle;
        AssetBundleRequest abr = bundle.LoadAssetAsync<T>("_cls_imjunghyun_canonrock");
        yield return abr;

        //-----------------------------------------------------------------------------
        if ( null == abr.asset )
        {
            Debug.LogWarningFormat("[abr.asset] is null");
            yield break;
        }

        //-----------------------------------------------------------------------------
        _onComplete(abr.asset as T);
        // The asset is handed over before the bundle is unloaded without destroying its loaded
        // objects.
        bundle.Unload(false);

        yield break;
    }

    //********************************************************************************
    /// <summary>
    /// LoadAsync_WWW
    /// </summary>
    /// <param name="_strPath"></param>
    /// <param name="_onComplete"></param>
    /// <typeparam name="T"></typeparam>
    private IEnumerator LoadAsync_WWW<T>( string _strPath, System.Action<T> _onComplete) where T : UnityEngine.Object
    {
        // 캐싱이 준비되어 있는지 체크한다.
        while( false == UnityEngine.Caching.ready )
        {
            yield return null;
        }

        //-----------------------------------------------------------------------------
        WWW www = new WWW( _strPath );
        // Yields the WWW request until it completes; Caching.ready was awaited first, as in the
        // other WWW loaders.
        yield return www;

        //-----------------------------------------------------------------------------
        if ( false == string.IsNullOrEmpty(www.error))
        {
            // A download error is logged with the path and ends the coroutine without calling
            // back, so callers of the WWW variants get no result on failure.
            Debug.LogWarningFormat("[{0}] {1}", www.error, _strPath);
            yield break;
        }

        //-----------------------------------------------------------------------------
        _onComplete(www.texture as T);
    }

	//********************************************************************************
    /// <summary>
    /// GetMusic
    /// </summary>
    /// <param name="strPath"></param>
    private IEnumerator GetMusic_LocalReource( string strPath, System.Action<AudioClip> _onComplete)
    {
        _onComplete(null);

        yield break;
    }

	//********************************************************************************
    /// <summary>
    /// GetMusic_LocalAssetBundle
    /// </summary>
    /// <param name="strPath"></param>
    private bool GetMusic_LocalAssetBundle( string strPath, out AudioClip _acMusicClip )
    {
        _acMusicClip = null;

        return false;
    }

	//********************************************************************************
    /// <summary>
    /// GetMusic_ServerAssetBundle
    /// </summary>
    /// <param name="strPath"></param>
    private bool GetMusic_ServerAssetBundle( string strPath, out AudioClip _acMusicClip )
    {
        _acMusicClip = null;

        return false;
    }









    /// <summary>
    /// Path-keyed variant: the callback receives the requested path with the asset, so one handler
    /// can tell concurrent loads apart. Like the single-argument version, it starts nothing outside
    /// Local_Resource mode.
    /// </summary>
    public void LoadAsync<T>(string _strPath, System.Action<string,T> _onComplete) where T : UnityEngine.Object
    {
        //-----------------------------------------------------------------------------
        eResourceLoadType eType = SGT.Global.ResourceLoadType;

        switch( eType ) 
        {
            case eResourceLoadType.Local_Resource:
            {
                // The Action<string,T> argument makes overload resolution pick the path-keyed
                // coroutine below.
                StartCoroutine(LoadAsync_Resources<T>( _strPath, _onComplete ) );
                break;
            }
        }
    }

    //********************************************************************************
    /// <summary>
    /// _LoadAsync_ForceResources
    /// </summary>
    /// <param name="_strPath"></param>
    /// <param name="_onComplete"></param>
    /// <typeparam name="T"></typeparam>
    public void LoadAsync_ForceResources<T>(string _strPath, System.Action<string,T> _onComplete) where T : UnityEngine.Object
    {
       	// Always loads from Resources and calls back with the path and the asset, whatever the
       	// global load type.
       	StartCoroutine(LoadAsync_Resources<T>( _strPath, _onComplete ) );
    }

    //********************************************************************************
    public Coroutine LoadAsync_ForceResourcesCoroutine<T>( string _strPath, System.Action<string,T> _onComplete ) where T : UnityEngine.Object
    {
        // Returns the Coroutine of the path-keyed Resources load so the caller can yield until the
        // callback has run.
        return StartCoroutine( LoadAsync_Resources<T>( _strPath, _onComplete ) );
    }

    //********************************************************************************
    private IEnumerator LoadAsync_Resources<T>(string _strPath, System.Action<string,T> _onComplete)  where T : UnityEngine.Object
    {
        //-----------------------------------------------------------------------------
        ResourceRequest resReq = Resources.LoadAsync( _strPath, typeof(T) );
        // Unlike the Action<T> overload, there is no empty-path check. A path with no matching
        // asset still completes, and the callback gets the path with a null asset.
        while( false == resReq.isDone )
        {
            yield return null;
        }

        yield return null;
        // Waits one extra frame after isDone, as the Action<T> version does, then passes the
        // original path back unchanged.
        _onComplete(_strPath, resReq.asset as T);
    }

    //********************************************************************************
    /// <summary>
    /// _LoadAsync_ForceLocalAssetBundle
    /// </summary>
    /// <param name="_strAssetBundleName"></param>
    /// <param name="_strAssetName"></param>
    /// <param name="_onComplete"></param>
    /// <typeparam name="T"></typeparam>
    public void LoadAsync_ForceLocalAssetBundle_GetName<T>(string _strAssetBundleName, string _strAssetName, System.Action<string,T> _onComplete, int _iVersion = 0 ) where T : UnityEngine.Object
    {
        // Forwards to the path-keyed LoadAsync_AssetBundle, which always requests caching. This
        // local variant therefore caches even though the Action<T> local variant passes false.
        StartCoroutine( LoadAsync_AssetBundle<T>( _strAssetBundleName, _strAssetName, _onComplete, AssetBundles.eLoadURLType.Local, _iVersion ) );
    }

    //********************************************************************************
    /// <summary>
    /// _LoadAsync_ForceServerAssetBundle
    /// </summary>
    /// <param name="_strAssetBundleName"></param>
    /// <param name="_strAssetName"></param>
    /// <param name="_onComplete"></param>
    /// <typeparam name="T"></typeparam>
    public void LoadAsync_ForceServerAssetBundle_GetName<T>(string _strAssetBundleName, string _strAssetName, System.Action<string,T> _onComplete, int _iVersion = 0 ) where T : UnityEngine.Object
    {
        // Server URL type, with caching on. The callback receives the bundle and asset names
        // joined by a slash.
        StartCoroutine( LoadAsync_AssetBundle<T>( _strAssetBundleName, _strAssetName, _onComplete, AssetBundles.eLoadURLType.Server, _iVersion ) );
    }

    //********************************************************************************
    /// <summary>
    /// LoadAsync_AssetBundleByStreamingAssets
    /// </summary>
    /// <param name="_strAssetBundleName"></param>
    /// <param name="_strAssetName"></param>
    /// <param name="_onComplete"></param>
    /// <typeparam name="T"></typeparam>
    public void LoadAsync_AssetBundleByStreamingAssets_GetName<T>( string _strAssetBundleName, string _strAssetName, System.Action<string,T> _onComplete, int _iVersion = 0 ) where T : UnityEngine.Object
    {
        // The StreamingAssets bundle load goes through the path-keyed coroutine and is cached, as
        // that coroutine always asks for caching.
        StartCoroutine(LoadAsync_AssetBundle<T>( _strAssetBundleName, _strAssetName, _onComplete, AssetBundles.eLoadURLType.StreamingAssets, _iVersion ) );
    }

	//***********************************************************************
    /// <summary>
    /// AssetBundle 다운로드 후 리소스 획득
    /// </summary>
    /// <returns></returns>
    protected IEnumerator LoadAsync_AssetBundle<T>(string assetBundleName, string assetName, System.Action<string,T> _onComplete, AssetBundles.eLoadURLType _eLoadURLType = AssetBundles.eLoadURLType.Local, int _iVersion = 0 ) where T : UnityEngine.Object 
    { 
        //-----------------------------------------------------------------------------
        AssetBundles.AssetBundleLoadAssetOperation request = null;

        //-----------------------------------------------------------------------------
        // AssetBundle 서버 초기화
        yield return StartCoroutine( TsAssetBundleManagerSGT.Instance.Initialize_Server( ) );
        
        //-----------------------------------------------------------------------------
        request = AssetBundles.AssetBundleManager.LoadAssetAsync( assetBundleName, assetName, typeof(T), true, _eLoadURLType, _iVersion );
        // Same guards as the Action<T> version: no operation or a null asset means no callback.
        // The key passed back is the bundle name, a slash and the asset name; bundle "songs" with
        // asset "intro" gives "songs/intro".
        if (request == null)
            yield break;
        yield return StartCoroutine(request);

        //-----------------------------------------------------------------------------
        // 로드 된 Asset 획득
        T assetObj = request.GetAsset<T>();

        //-----------------------------------------------------------------------------
        if( assetObj != null )
        {
            // The callback gets the joined key rather than the two names, so handlers keyed on it
            // must build the key the same way.
            _onComplete(assetBundleName + "/" + assetName, assetObj);
        }
    }






    //********************************************************************************
    public void LoadAsync_ForceResources<T>(string _strPath, int _iArrayIndex, System.Action<int,T> _onComplete) where T : UnityEngine.Object
    {
       	// The index passes through untouched to the callback, so results that finish in any order
       	// can be stored in the right array slot.
       	StartCoroutine(LoadAsync_Resources<T>( _strPath, _iArrayIndex, _onComplete ) );
    }

    //********************************************************************************
    public Coroutine LoadAsync_ForceResourcesCoroutine<T>( string _strPath, int _iArrayIndex, System.Action<int, T> _onComplete ) where T : UnityEngine.Object
    {
        // Returns the Coroutine of the index-keyed Resources load; the callback receives the same
        // _iArrayIndex that was passed in.
        return StartCoroutine( LoadAsync_Resources<T>( _strPath, _iArrayIndex, _onComplete ) );
    }

    //********************************************************************************
    private IEnumerator LoadAsync_Resources<T>(string _strPath, int _iArrayIndex, System.Action<int,T> _onComplete)  where T : UnityEngine.Object
    {
        //-----------------------------------------------------------------------------
        ResourceRequest resReq = Resources.LoadAsync( _strPath, typeof(T) );
        // No empty-path check here. The loop polls until done, and a missing asset reaches the
        // callback as null together with its index.
        while( false == resReq.isDone )
        {
            yield return null;
        }

        yield return null;
        // Called one frame after completion, with the caller's index first and the typed asset, or
        // null, second.
        _onComplete(_iArrayIndex, resReq.asset as T);
    }

    //********************************************************************************
    /// <summary>
    /// _LoadAsync_ForceLocalAssetBundle
    /// </summary>
    /// <param name="_strAssetBundleName"></param>
    /// <param name="_strAssetName"></param>
    /// <param name="_onComplete"></param>
    /// <typeparam name="T"></typeparam>
    public void LoadAsync_ForceLocalAssetBundle<T>(string _strAssetBundleName, string _strAssetName, int _iArrayIndex, System.Action<int,T> _onComplete, int _iVersion = 0) where T : UnityEngine.Object
    {
        // 로컬 AssetBundle 로드
        string strAssetBundlePath = TsPath.GetPathOfAssetBundles();
        string url = string.Format("file://{0}/{1}", strAssetBundlePath, _strAssetBundleName);
       	// Local bundle with caching off; the index rides along to the callback together with the
       	// asset.
       	StartCoroutine( LoadAsync_AssetBundle<T>( _strAssetBundleName, _strAssetName, _iArrayIndex, _onComplete, false, AssetBundles.eLoadURLType.Local, _iVersion ) );
    }

	//***********************************************************************
    /// <summary>
    /// AssetBundle 다운로드 후 리소스 획득
    /// </summary>
    /// <returns></returns>
    protected IEnumerator LoadAsync_AssetBundle<T>(string assetBundleName, string assetName, int _iArrayIndex, System.Action<int,T> _onComplete, bool isCaching, AssetBundles.eLoadURLType _eLoadURLType = AssetBundles.eLoadURLType.Local, int _iVersion = 0 ) where T : UnityEngine.Object 
    { 
        //-----------------------------------------------------------------------------
        AssetBundles.AssetBundleLoadAssetOperation request = null;

        //-----------------------------------------------------------------------------
        // AssetBundle 서버 초기화
        yield return StartCoroutine( TsAssetBundleManagerSGT.Instance.Initialize_Server( ) );
    
        //-----------------------------------------------------------------------------
        request = AssetBundles.AssetBundleManager.LoadAssetAsync( assetBundleName, assetName, typeof(T), isCaching, _eLoadURLType, _iVersion );
        // As in the other bundle coroutines, the server setup is awaited first, and no operation
        // means the coroutine ends without a callback.
        if (request == null)
            yield break;
        yield return StartCoroutine(request);

        //-----------------------------------------------------------------------------
        // 로드 된 Asset 획득
        T assetObj = request.GetAsset<T>();

        //-----------------------------------------------------------------------------
        if( assetObj != null )
        {
            // Only a non-null asset is reported, together with the index it was requested for. A
            // failed slot gets no callback and so stays as the caller left it.
            _onComplete(_iArrayIndex, assetObj);
        }
    }





    //-----------------------------------------------------------------------------
    // MoveGameData
    //-----------------------------------------------------------------------------

    //********************************************************************************
    /// <summary>
    ///
    ///</summary>
    /// <param name="_iGainGP"></param>
    public void AdditiveUserGP( int _iGainGP )
    {
        //-------------------------------------------------------------------------
        UserInfoTable cUserInfoTable = SGT.Table.GetTable<UserInfoTable>();
        // Debug.Assert reports a missing table but does not stop execution, and the next line uses
        // the table directly.
        Debug.Assert(null != cUserInfoTable);

        // The renewal flag is set only when the table reports that the GP change took effect. No
        // upload happens here; the flag only records that GP changed locally.
        if( cUserInfoTable.AdditiveUserGP(_iGainGP) )
            SGT.Data.Save_Renewal(eKey.Key_Renewal_UserGP, true);
    }







    //-----------------------------------------------------------------------------
    // LoadData
    //-----------------------------------------------------------------------------

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    /// <param name="_iMusicIndex"></param>
    /// <param name="_eDifficulty"></param>
    public void UpdateScore_TrackPlay( int _iMusicIndex, eDifficulty _eDifficulty )
    {
            //-------------------------------------------------------------------------
            ScoreDataTable cScoreDataTable = SGT.Table.GetTable<ScoreDataTable>();
            Debug.Assert( null != cScoreDataTable);

            // Counts a play for this music and difficulty in ScoreDataTable. The UpdateScore flag
            // is set only if the table reports a change, which makes the next
            // CheckAndUploadRenewalInfo pass send the score list.
            if( cScoreDataTable.UpdateScore_TrackPlay( _iMusicIndex, _eDifficulty ) )
                SGT.Data.Save_Renewal(eKey.Key_Renewal_UpdateScore, true);
    }

    //********************************************************************************
    /// <summary>
    ///
    ///</summary>
    /// <param name="_iMusicIndex"></param>
    /// <param name="_eDifficulty"></param>
    public void UpdateScore_GameOver( int _iMusicIndex, eDifficulty _eDifficulty )
    {
        //-------------------------------------------------------------------------
        ScoreDataTable cScoreDataTable = SGT.Table.GetTable<ScoreDataTable>();
        Debug.Assert(null != cScoreDataTable);

        // Game over goes through the same flag path as a track play: only a change the table
        // reports marks scores for upload.
        if( cScoreDataTable.UpdateScore_GameOver(_iMusicIndex, _eDifficulty) )
            SGT.Data.Save_Renewal(eKey.Key_Renewal_UpdateScore, true);
    }

	//********************************************************************************
    /// <summary>
    /// 곡클리어 했을때의 스코어 업데이트
    /// </summary>
    /// <param name="_iMusicIndex"></param>
    /// <param name="_eDifficulty"></param>
    /// <param name="_iMusicScore"></param>
    /// <param name="_eCompleteGrade"></param>
    /// <param name="_eComboGrade"></param>
    /// <param name="_iGainGP"></param>
    public void UpdateScore_GameClear( int _iMusicIndex, eDifficulty _eDifficulty, int _iMusicScore, eGrade _eCompleteGrade, eComboGrade _eComboGrade, int _iGainGP, int _iMissionClear, int _iUseCredit, float _fMultiple )
    {
        //-------------------------------------------------------------------------
        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        if( null != cUserMusicTable )
        {
            // UserMusicTable is optional here. When it exists and rejects the clear, the method
            // returns before ScoreDataTable is touched, so no table and no flag change. When it is
            // missing, the clear goes straight to ScoreDataTable.
            if( false == cUserMusicTable.UpdateScore_GameClear( _iMusicIndex, _eDifficulty, _iMusicScore, _eCompleteGrade, _eComboGrade ) )
                return;
        }

        //-------------------------------------------------------------------------
        ScoreDataTable cScoreDataTable = SGT.Table.GetTable<ScoreDataTable>();
        Debug.Assert( null != cScoreDataTable );

        // All clear details, including gained GP, mission clear, credit use and multiplier, are
        // recorded in ScoreDataTable. These are the values later copied into each
        // user.scoreDataList entry for upload.
        if( cScoreDataTable.UpdateScore_GameClear(_iMusicIndex, _eDifficulty, _iMusicScore, _eCompleteGrade, _eComboGrade, _iGainGP, _iMissionClear, _iUseCredit, _fMultiple) )
            SGT.Data.Save_Renewal(eKey.Key_Renewal_UpdateScore, true);
    }

	//********************************************************************************
    /// <summary>
    /// 평가 저장
    /// </summary>
    /// <param name="_iMusicIndex"></param>
    /// <param name="_iDifficulty"></param>
    /// <param name="_iReviewPoint"></param>
    public void UpdateMusicReviewPoint( int _iMusicIndex, int _iDifficulty, int _iReviewPoint )
    {
        //-------------------------------------------------------------------------
        MusicReviewPointDataTable cMusicReviewPointDataTable = SGT.Table.GetTable<MusicReviewPointDataTable>();
        Debug.Assert( null != cMusicReviewPointDataTable );

        // The review point is kept in MusicReviewPointDataTable. The flag is set only when the
        // table reports a change, and Upload_UpdateMusicReviewPoint then sends all stored points.
        if( cMusicReviewPointDataTable.UpdateMusicReviewPoint( _iMusicIndex, _iDifficulty, _iReviewPoint ) )
            SGT.Data.Save_Renewal(eKey.Key_Renewal_UpdateMusicReviewPoint, true);
    }




	//********************************************************************************
    /// <summary>
    /// 음원 구매
    /// 돈을 얻는 처리는 없써야 한다.
    /// </summary>
    /// <param name="_iMusicIndex"></param>
    /// <param name="_iCostGP"></param>
    public void BuyMusicForGP_withOffline( int _iMusicIndex, int _iCostGP )
    {
        //-------------------------------------------------------------------------
        UserInfoTable cUserInfoTable = SGT.Table.GetTable<UserInfoTable>();
        Debug.Assert( null != cUserInfoTable );

        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        Debug.Assert( null != cUserMusicTable );

        //-------------------------------------------------------------------------
      	if( _iCostGP <= cUserInfoTable.GetUserGP() )
        {
            //-------------------------------------------------------------------------
            cUserMusicTable.BuyMusicForGP_withOffline( _iMusicIndex );

            // The music is marked bought before GP is deducted, and the flag depends only on the
            // deduction result. With GP 500, a cost of 300 or of 500 passes the less-or-equal test
            // and is deducted, while a cost of 600 takes the else branch.
            if( cUserInfoTable.BuyMusicForGP_withOffline( _iCostGP ) )
                SGT.Data.Save_Renewal(eKey.Key_Renewal_BuyMusic, true);
      	}
        else
        {
            // Insufficient GP changes no table and sets no flag. The player sees a popup with the
            // Store_Lack_GP system string, which is also logged.
            string strMessage = TsUtil.GetSystemString( eSystemStringType.Store_Lack_GP );
            SGT.UIMain.OpenPopup( strMessage, null );
            Debug.Log(strMessage);
        }
    }

    //********************************************************************************
    /// <summary>
    /// 업적으로 음원 구매
    /// 돈을 얻는 처리는 없써야 한다.
    /// </summary>
    /// <param name="_iMusicIndex"></param>
    public void BuyMusicForAchievement( int _iMusicIndex )
    {
        //-------------------------------------------------------------------------
        UserInfoTable cUserInfoTable = SGT.Table.GetTable<UserInfoTable>();
        Debug.Assert( null != cUserInfoTable );

        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        Debug.Assert( null != cUserMusicTable );

        //-------------------------------------------------------------------------
        cUserMusicTable.BuyMusicForAchievement( _iMusicIndex );
        // Purchases through an achievement cost no GP and set the BuyMusic flag without checking a
        // result. The pending purchase is then sent by Upload_BuyMusic.
        SGT.Data.Save_Renewal(eKey.Key_Renewal_BuyMusic, true);
    }

    //********************************************************************************
    /// <summary>
    /// 광고 보상으로 음원 구매
    /// 돈을 얻는 처리는 없써야 한다.
    /// </summary>
    /// <param name="_iMusicIndex"></param>
    public void BuyMusicForAD( int _iMusicIndex )
    {
        //-------------------------------------------------------------------------
        UserInfoTable cUserInfoTable = SGT.Table.GetTable<UserInfoTable>();
        Debug.Assert( null != cUserInfoTable );

        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        Debug.Assert( null != cUserMusicTable );

        //-------------------------------------------------------------------------
        cUserMusicTable.BuyMusicForAD( _iMusicIndex );
        // Purchases through an ad reward set the flag the same unconditional way, so the next
        // upload pass sends them as registered purchases.
        SGT.Data.Save_Renewal(eKey.Key_Renewal_BuyMusic, true);
    }

    //********************************************************************************
    /// <summary>
    /// Download
    /// </summary>
    /// <param name="_iMusicIndex"></param>
    public void RenewalExpirationTime( int _iMusicIndex )
    {
        //-------------------------------------------------------------------------
        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        Debug.Assert( null != cUserMusicTable );

        // Only the UserMusicTable entry is updated. No renewal flag is set, so
        // CheckAndUploadRenewalInfo does not send this change.
        cUserMusicTable.RenewalExpirationTime(_iMusicIndex);
    }




    //-----------------------------------------------------------------------------
    // Table Save And Load
    //-----------------------------------------------------------------------------

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void SaveTable_PlayerPrefs( eKey _eKey )
    {
        //-------------------------------------------------------------------------
        switch( _eKey )
        {
            // Maps each table key to its table type. Keys outside the table group fall through and
            // nothing is saved.
            case eKey.Key_DefaultSettingTable: SaveTable_PlayerPrefs<DefaultSettingTable>(_eKey); break;
            case eKey.Key_NoticeTable: SaveTable_PlayerPrefs<NoticeTable>(_eKey); break;
            case eKey.Key_UserInfoTable: SaveTable_PlayerPrefs<UserInfoTable>(_eKey); break;
            case eKey.Key_UserMusicTable: SaveTable_PlayerPrefs<UserMusicTable>(_eKey); break;
            case eKey.Key_AlbumInfoTable: SaveTable_PlayerPrefs<AlbumInfoTable>(_eKey); break;
            case eKey.Key_AlbumTable: SaveTable_PlayerPrefs<AlbumTable>(_eKey); break;
            case eKey.Key_MusicInfoTable: SaveTable_PlayerPrefs<MusicInfoTable>(_eKey); break;
            case eKey.Key_MusicTable: SaveTable_PlayerPrefs<MusicTable>(_eKey); break;
            case eKey.Key_ScoreDataTable: SaveTable_PlayerPrefs<ScoreDataTable>(_eKey); break;
            case eKey.Key_FavoriteDataTable: SaveTable_PlayerPrefs<FavoriteDataTable>(_eKey); break;
            case eKey.Key_MusicRankTable: SaveTable_PlayerPrefs<MusicRankTable>(_eKey); break;
            case eKey.Key_ChallengeMissionListTable: SaveTable_PlayerPrefs<ChallengeMissionListTable>(_eKey); break;
            case eKey.Key_MusicReviewPointDataTable: SaveTable_PlayerPrefs<MusicReviewPointDataTable>(_eKey); break;
            case eKey.Key_MusicReviewPointTable: SaveTable_PlayerPrefs<MusicReviewPointTable>(_eKey); break;
            case eKey.Key_AvatarListTable: SaveTable_PlayerPrefs<AvatarListTable>(_eKey); break;
            case eKey.Key_UserAvatarTable: SaveTable_PlayerPrefs<UserAvatarTable>(_eKey); break;
            case eKey.Key_LocalPushTable: SaveTable_PlayerPrefs<LocalPushTable>(_eKey); break;
            case eKey.Key_TitleListTable: SaveTable_PlayerPrefs<TitleListTable>(_eKey); break;
        }
    }

    //********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private void SaveTable_PlayerPrefs<T>( eKey _eKey ) where T : TsBaseTable
    {
        //-------------------------------------------------------------------------
        T cTable = SGT.Table.GetTable<T>();
        // GetBytesTable may return null. The else branch then stores an empty string, so a later
        // load reads an empty value rather than an older table.
        byte[] arByte = cTable.GetBytesTable();

        //-------------------------------------------------------------------------
        if( null != arByte )
        {
            // Base64 turns the binary table into text for the string preference store. The key is
            // the enum name, for example "Key_ScoreDataTable".
            string strBase64String = System.Convert.ToBase64String( arByte );
            EncryptedPlayerPrefs.SetString( _eKey.ToString(), strBase64String );
        }
        else
        {
            EncryptedPlayerPrefs.SetString( _eKey.ToString(), string.Empty );
        }
    }

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public bool? LoadTable_PlayerPrefs( eKey _eKey )
    {
        //-------------------------------------------------------------------------
        bool? bReturn = false;

        //-------------------------------------------------------------------------
        switch( _eKey )
        {
            // Non-table keys return false. For table keys the result is whatever the table's
            // LoadBytesTable returns, which may also be null since the type is bool?.
            case eKey.Key_DefaultSettingTable: bReturn = LoadTable_PlayerPrefs<DefaultSettingTable>(_eKey); break;
            case eKey.Key_NoticeTable: bReturn = LoadTable_PlayerPrefs<NoticeTable>(_eKey); break;
            case eKey.Key_UserInfoTable: bReturn = LoadTable_PlayerPrefs<UserInfoTable>(_eKey); break;
            case eKey.Key_UserMusicTable: bReturn = LoadTable_PlayerPrefs<UserMusicTable>(_eKey); break;
            case eKey.Key_AlbumInfoTable: bReturn = LoadTable_PlayerPrefs<AlbumInfoTable>(_eKey); break;
            case eKey.Key_AlbumTable: bReturn = LoadTable_PlayerPrefs<AlbumTable>(_eKey); break;
            case eKey.Key_MusicInfoTable: bReturn = LoadTable_PlayerPrefs<MusicInfoTable>(_eKey); break;
            case eKey.Key_MusicTable: bReturn = LoadTable_PlayerPrefs<MusicTable>(_eKey); break;
            case eKey.Key_ScoreDataTable: bReturn = LoadTable_PlayerPrefs<ScoreDataTable>(_eKey); break;
            case eKey.Key_FavoriteDataTable: bReturn = LoadTable_PlayerPrefs<FavoriteDataTable>(_eKey); break;
            case eKey.Key_MusicRankTable: bReturn = LoadTable_PlayerPrefs<MusicRankTable>(_eKey); break;
            case eKey.Key_ChallengeMissionListTable: bReturn = LoadTable_PlayerPrefs<ChallengeMissionListTable>(_eKey); break;
            case eKey.Key_MusicReviewPointDataTable: bReturn = LoadTable_PlayerPrefs<MusicReviewPointDataTable>(_eKey); break;
            case eKey.Key_MusicReviewPointTable: bReturn = LoadTable_PlayerPrefs<MusicReviewPointTable>(_eKey); break;
            case eKey.Key_AvatarListTable: bReturn = LoadTable_PlayerPrefs<AvatarListTable>(_eKey); break;
            case eKey.Key_UserAvatarTable: bReturn = LoadTable_PlayerPrefs<UserAvatarTable>(_eKey); break;
            case eKey.Key_LocalPushTable: bReturn = LoadTable_PlayerPrefs<LocalPushTable>(_eKey); break;
            case eKey.Key_TitleListTable: bReturn = LoadTable_PlayerPrefs<TitleListTable>(_eKey); break;
        }

        //-------------------------------------------------------------------------
        return bReturn;
    }

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private bool? LoadTable_PlayerPrefs<T>( eKey _eKey ) where T : TsBaseTable
    {
        //-------------------------------------------------------------------------
        T cTable = SGT.Table.GetTable<T>();

        //-------------------------------------------------------------------------
        string strBase64String = EncryptedPlayerPrefs.GetString( _eKey.ToString() );
        // Decodes the stored Base64 back to bytes before handing them to the table. Text that is
        // not valid Base64 makes Convert.FromBase64String throw a FormatException, which this
        // method does not catch.
        byte[] arByte = System.Convert.FromBase64String( strBase64String );

        //-------------------------------------------------------------------------
        return cTable.LoadBytesTable( arByte );
    }







    //-----------------------------------------------------------------------------
    // Pref Save And Load
    //-----------------------------------------------------------------------------

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    /// <param name="_iUptime"></param>
    public void Save_Uptime( int _iUptime )
    {
        // Stores the caller's uptime value as an int; Load_Uptime returns 0 until something is
        // saved.
        EncryptedPlayerPrefs.SetInt( eKey.Key_Uptime.ToString(), _iUptime );
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public int Load_Uptime()
    {
        return EncryptedPlayerPrefs.GetInt( eKey.Key_Uptime.ToString(), 0 );
    }




    //********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_AddPlayTimeAfterInstall()
    {
        //-------------------------------------------------------------------------
        DefaultSettingTable cDefaultSettingTable = SGT.Table.GetTable<DefaultSettingTable>();

        //-------------------------------------------------------------------------
        // 설치 후 플레이 count 전면 광고 생략 관련 처리
        var iAD_Skip_Num = cDefaultSettingTable.GetADSkipCount();

        int iPlayCount = Load_PlayTimeAfterInstall();
        // Counts plays only until one past the ad skip count. With a skip count of 3, stored
        // counts 0 to 3 each go up by one. Once the count is 4, the test 3 < 4 holds, and the
        // value stays at 4 from then on.
        if( iAD_Skip_Num < iPlayCount )
            return;

        Save_PlayTimeAfterInstall( iPlayCount + 1 );
    }

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_PlayTimeAfterInstall( int _iPlayCount )
    {
        // Writes the count directly, with no limit check, so callers can reset or set it.
        EncryptedPlayerPrefs.SetInt( eKey.Key_PlayTimeAfterInstall.ToString(), _iPlayCount );
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public int Load_PlayTimeAfterInstall()
    {
        // Returns 0 on a fresh install, before any play has been counted.
        return EncryptedPlayerPrefs.GetInt( eKey.Key_PlayTimeAfterInstall.ToString(), 0 );
    }




    //********************************************************************************
    /// <summary>
    ///
    ///</summary>
    /// <param name="_fNoteSpeed"></param>
    public void Save_NoteSpeed( float _fNoteSpeed )
    {
        // Stored as a float under Key_NoteSpeed; Load_NoteSpeed returns 1.0 when nothing is saved.
        EncryptedPlayerPrefs.SetFloat( eKey.Key_NoteSpeed.ToString(), _fNoteSpeed );
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public float Load_NoteSpeed()
    {
        return EncryptedPlayerPrefs.GetFloat( eKey.Key_NoteSpeed.ToString(), 1.0f );
    }




    //********************************************************************************
    /// <summary>
    ///
    ///</summary>
    /// <param name="_eDifficulty"></param>
    public void Save_Difficulty( eDifficulty _eDifficulty )
    {
        EncryptedPlayerPrefs.SetInt( eKey.Key_Difficulty.ToString(), (int)_eDifficulty );
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public eDifficulty Load_Difficulty()
    {
        // Stored as the enum's int value and cast back without range checking, with
        // eDifficulty.Normal as the default.
        return (eDifficulty)EncryptedPlayerPrefs.GetInt( eKey.Key_Difficulty.ToString(), (int)eDifficulty.Normal );
    } 



	//********************************************************************************
    /// <summary>
    ///
    /// </summary>
    /// <param name="_bIsNotifyGuestLogin"></param>
    public void Save_NotifyGuestLogin( bool _bIsNotifyGuestLogin )
    {
        // Stored as 1 or 0. When loading, any nonzero int reads back as true, and the default 0
        // means false until the value is saved.
        EncryptedPlayerPrefs.SetInt( eKey.Key_NotifyGuestLogin.ToString(), (true==_bIsNotifyGuestLogin) ? 1 : 0 );
    }
    
	//********************************************************************************
    /// <summary>
    ///
    /// </summary>
    public bool Load_NotifyGuestLogin()
    {
        return (EncryptedPlayerPrefs.GetInt( eKey.Key_NotifyGuestLogin.ToString(), 0 ) == 0) ? false : true;
    }








    //-----------------------------------------------------------------------------
    // Renewal Save And Load
    //-----------------------------------------------------------------------------

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_Renewal( eKey _eKey, bool _bRenewal )
    {
        //-------------------------------------------------------------------------
        int iRenewal = (true==_bRenewal) ? 1 : 0;

        // Converts the flag to 1 or 0 and hands it to the per-key setter. Keys without a case,
        // including Key_RecentMusicList and Key_ADDownloadMusicList, are ignored without error.
        switch( _eKey )
        {
            case eKey.Key_Renewal_UpdateScore: Save_Renewal_UpdateScore(iRenewal); break;
            case eKey.Key_Renewal_UpdateMusicReviewPoint: Save_Renewal_UpdateMusicReviewPoint(iRenewal); break;
            case eKey.Key_Renewal_BuyMusic: Save_Renewal_BuyMusic(iRenewal); break;
            case eKey.Key_Renewal_UserGP: Save_Renewal_UserGP(iRenewal); break;
            case eKey.Key_Renewal_AvatarIndex: Save_Renewal_AvatarIndex(iRenewal); break;
            case eKey.Key_Renewal_Favorite: Save_Renewal_Favorite(iRenewal); break;
            case eKey.Key_Renewal_TitleIndex: Save_Renewal_TitleIndex(iRenewal); break;
        }
    }

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public bool Load_Renewal( eKey _eKey )
    {
        //-------------------------------------------------------------------------
        int iRenewal = 0;

        switch( _eKey )
        {
            case eKey.Key_Renewal_UpdateScore: iRenewal = Load_Renewal_UpdateScore(); break;
            case eKey.Key_Renewal_UpdateMusicReviewPoint: iRenewal = Load_Renewal_UpdateMusicReviewPoint(); break;
            case eKey.Key_Renewal_BuyMusic: iRenewal = Load_Renewal_BuyMusic(); break;
            case eKey.Key_Renewal_UserGP: iRenewal = Load_Renewal_UserGP(); break;
            case eKey.Key_Renewal_AvatarIndex: iRenewal = Load_Renewal_AvatarIndex(); break;
            case eKey.Key_Renewal_Favorite: iRenewal = Load_Renewal_Favorite(); break;
            case eKey.Key_Renewal_TitleIndex: iRenewal = Load_Renewal_TitleIndex(); break;
        }

        // Keys without a case leave iRenewal at 0 and so read as false. A stored value other than
        // 0 counts as dirty.
        return (iRenewal==0) ? false : true;
    }


	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_Renewal_UpdateScore( int _iRenewal )
    {
        // The per-key setters are public and take a raw int, so a caller can store values other
        // than 0 and 1. Load_Renewal still treats any nonzero value as set.
        EncryptedPlayerPrefs.SetInt( eKey.Key_Renewal_UpdateScore.ToString(), _iRenewal );
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public int Load_Renewal_UpdateScore()
    {
        // A flag that was never saved reads as 0, meaning nothing is pending for scores.
        return EncryptedPlayerPrefs.GetInt( eKey.Key_Renewal_UpdateScore.ToString(), 0 );
    }


	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_Renewal_UpdateMusicReviewPoint( int _iRenewal )
    {
        EncryptedPlayerPrefs.SetInt( eKey.Key_Renewal_UpdateMusicReviewPoint.ToString(), _iRenewal );
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public int Load_Renewal_UpdateMusicReviewPoint()
    {
        return EncryptedPlayerPrefs.GetInt( eKey.Key_Renewal_UpdateMusicReviewPoint.ToString(), 0 );
    }





	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_Renewal_BuyMusic( int _iRenewal )
    {
        // Set by the purchase methods and cleared by SaveUserMusicTable_BuyMusic once no local
        // purchase remains.
        EncryptedPlayerPrefs.SetInt( eKey.Key_Renewal_BuyMusic.ToString(), _iRenewal );
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public int Load_Renewal_BuyMusic()
    {
        return EncryptedPlayerPrefs.GetInt( eKey.Key_Renewal_BuyMusic.ToString(), 0 );
    }



	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_Renewal_UserGP( int _iRenewal )
    {
        // Set by AdditiveUserGP and cleared by SaveUserInfoTable after the server has confirmed
        // the GP.
        EncryptedPlayerPrefs.SetInt( eKey.Key_Renewal_UserGP.ToString(), _iRenewal );
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public int Load_Renewal_UserGP()
    {
        return EncryptedPlayerPrefs.GetInt( eKey.Key_Renewal_UserGP.ToString(), 0 );
    }


    //********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_Renewal_AvatarIndex( int _iRenewal )
    {
        // Set to 0 by SaveUserInfoTable_AvatarIndex once the server's avatar has been applied to
        // UserInfoTable.
        EncryptedPlayerPrefs.SetInt( eKey.Key_Renewal_AvatarIndex.ToString(), _iRenewal );
    }

    //********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public int Load_Renewal_AvatarIndex()
    {
        return EncryptedPlayerPrefs.GetInt( eKey.Key_Renewal_AvatarIndex.ToString(), 0 );
    }


    //********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_Renewal_TitleIndex(int _iRenewal)
    {
        // Handled by Save_Renewal and Load_Renewal like the other flags, but
        // CheckAndUploadRenewalInfo does not read it.
        EncryptedPlayerPrefs.SetInt(eKey.Key_Renewal_TitleIndex.ToString(), _iRenewal);
    }

    //********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public int Load_Renewal_TitleIndex()
    {
        return EncryptedPlayerPrefs.GetInt(eKey.Key_Renewal_TitleIndex.ToString(), 0);
    }




	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_Renewal_Favorite( int _iRenewal )
    {
        // Cleared by SaveRenewal_Favorite after a successful bookmark upload, once
        // ClearFavoriteData reports success.
        EncryptedPlayerPrefs.SetInt( eKey.Key_Renewal_Favorite.ToString(), _iRenewal );
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public int Load_Renewal_Favorite()
    {
        return EncryptedPlayerPrefs.GetInt( eKey.Key_Renewal_Favorite.ToString(), 0 );
    }






    //-----------------------------------------------------------------------------
    // Renewal Save And Load
    //-----------------------------------------------------------------------------

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_RecentMusicList( string _str )
    {
        // Stores the caller's string as is; its format is decided entirely by the callers.
        EncryptedPlayerPrefs.SetString( eKey.Key_RecentMusicList.ToString(), _str );
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public string Load_RecentMusicList()
    {
        return EncryptedPlayerPrefs.GetString( eKey.Key_RecentMusicList.ToString() );
    }




	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_ADDownloadMusicList( string _str )
    {
        // Same kind of plain string slot as the recent music list, under Key_ADDownloadMusicList.
        EncryptedPlayerPrefs.SetString( eKey.Key_ADDownloadMusicList.ToString(), _str );
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public string Load_ADDownloadMusicList()
    {
        return EncryptedPlayerPrefs.GetString( eKey.Key_ADDownloadMusicList.ToString() );
    }

    //-----------------------------------------------------------------------------
    // 
    //-----------------------------------------------------------------------------

    //********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_SelectedCountry( eCountry _SelectedCountry )
    {
        // Stores the eCountry name rather than its int. Load_SelectedCountry returns that string,
        // with the name of eCountry.NONE as the default, so callers must parse it back into the
        // enum themselves.
        EncryptedPlayerPrefs.SetString( eKey.Key_SelectedCountry.ToString(), _SelectedCountry.ToString() );
    }

    //********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public string Load_SelectedCountry()
    {
        return EncryptedPlayerPrefs.GetString( eKey.Key_SelectedCountry.ToString(), eCountry.NONE.ToString() );
    }

    //-----------------------------------------------------------------------------
    // Setting Save And Load
    //-----------------------------------------------------------------------------

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_Language( eLanguage _eLanguage )
    {
        EncryptedPlayerPrefs.SetInt( eKey.Key_Language.ToString(), (int)_eLanguage );
    }

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public eLanguage Load_Language()
    {
        // Returns eLanguage.NONE until a language is saved, which lets callers tell that no choice
        // has been stored yet.
        return (eLanguage)EncryptedPlayerPrefs.GetInt( eKey.Key_Language.ToString(), (int)eLanguage.NONE );
    }





	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_SyncDefault( float _fValue )
    {
        EncryptedPlayerPrefs.SetFloat( eKey.Key_SyncDefault.ToString(), _fValue );
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public float Load_SyncDefault()
    {
        // This default applies until a value is saved; Load_SyncBluetooth uses 0.0 as its default
        // instead.
        return EncryptedPlayerPrefs.GetFloat( eKey.Key_SyncDefault.ToString(), 0.333334f );
    }






    //********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_UseBluetooth( bool _bUse )
    {
        EncryptedPlayerPrefs.SetInt( eKey.Key_UseBluetooth.ToString(), (true==_bUse) ? 1 : 0 );
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public bool Load_UseBluetooth()
    {
        // Bluetooth use defaults to off; Save_UseBluetooth stores 1 or 0 under its own key.
        return (EncryptedPlayerPrefs.GetInt( eKey.Key_UseBluetooth.ToString(), 0 ) == 0) ? false : true;
    }






	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_SyncBluetooth( float _fValue )
    {
        EncryptedPlayerPrefs.SetFloat( eKey.Key_SyncBluetooth.ToString(), _fValue );
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public float Load_SyncBluetooth()
    {
        // Separate from the default sync offset, so each output route keeps its own saved value.
        return EncryptedPlayerPrefs.GetFloat( eKey.Key_SyncBluetooth.ToString(), 0.0f);
    }


	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_SoundGameMusic( float _fValue )
    {
        EncryptedPlayerPrefs.SetFloat( eKey.Key_SoundGameMusic.ToString(), _fValue );
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public float Load_SoundGameMusic()
    {
        // The three volume settings, game music, effects and background music, each default to 1.0
        // when unsaved.
        return EncryptedPlayerPrefs.GetFloat( eKey.Key_SoundGameMusic.ToString(), 1.0f );
    }





	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_SoundFx( float _fValue )
    {
        EncryptedPlayerPrefs.SetFloat( eKey.Key_SoundFx.ToString(), _fValue );
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public float Load_SoundFx()
    {
        return EncryptedPlayerPrefs.GetFloat( eKey.Key_SoundFx.ToString(), 1.0f );
    }





	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_SoundBGM( float _fValue )
    {
        EncryptedPlayerPrefs.SetFloat( eKey.Key_SoundBGM.ToString(), _fValue );
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public float Load_SoundBGM()
    {
        return EncryptedPlayerPrefs.GetFloat( eKey.Key_SoundBGM.ToString(), 1.0f );
    }






	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_UseNotifications( bool _bUse )
    {
        EncryptedPlayerPrefs.SetInt( eKey.Key_UseNotifications.ToString(), (true==_bUse) ? 1 : 0 );
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public bool Load_UseNotifications()
    {
        // Notifications default to off until the player saves a choice.
        return (EncryptedPlayerPrefs.GetInt( eKey.Key_UseNotifications.ToString(), 0 ) == 0) ? false : true;
    }





	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_UseVibration( bool _bUse )
    {
        EncryptedPlayerPrefs.SetInt( eKey.Key_UseVibration.ToString(), (true==_bUse) ? 1 : 0 );
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public bool Load_UseVibration()
    {
        // Vibration defaults to on, as do BGA, out-game BGA, challenge, credit and cymbals guide.
        // The other boolean settings here default to off.
        return (EncryptedPlayerPrefs.GetInt( eKey.Key_UseVibration.ToString(), 1 ) == 0) ? false : true;
    }





	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_UseBGA( bool _bUse )
    {
        EncryptedPlayerPrefs.SetInt( eKey.Key_UseBGA.ToString(), (true==_bUse) ? 1 : 0 );
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public bool Load_UseBGA()
    {
        return (EncryptedPlayerPrefs.GetInt( eKey.Key_UseBGA.ToString(), 1 ) == 0) ? false : true;
    }




    public void Save_UseSimplizedInGameUI(bool _bUse)
    {
        // Same 1/0 encoding as the other boolean settings; the key name is used exactly as spelled
        // in eKey.
        EncryptedPlayerPrefs.SetInt(eKey.Key_UseSimplizedInGameUI.ToString(), (true == _bUse) ? 1 : 0);
    }

    //********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public bool Load_UseSimplizedInGameUI()
    {
        return (EncryptedPlayerPrefs.GetInt(eKey.Key_UseSimplizedInGameUI.ToString(), 0) == 0) ? false : true;
    }



	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_UseOutGameBGA( bool _bUse )
    {
        EncryptedPlayerPrefs.SetInt( eKey.Key_UseOutGameBGA.ToString(), (true==_bUse) ? 1 : 0 );
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public bool Load_UseOutGameBGA()
    {
        return (EncryptedPlayerPrefs.GetInt( eKey.Key_UseOutGameBGA.ToString(), 1 ) == 0) ? false : true;
    }





	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_UseJudgementGuide( bool _bUse )
    {
        EncryptedPlayerPrefs.SetInt( eKey.Key_UseJudgementGuide.ToString(), (true==_bUse) ? 1 : 0 );
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public bool Load_UseJudgementGuide()
    {
        return (EncryptedPlayerPrefs.GetInt( eKey.Key_UseJudgementGuide.ToString(), 0 ) == 0) ? false : true;
    }





	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_HigherJudgementLine( bool _bHigher )
    {
        EncryptedPlayerPrefs.SetInt( eKey.Key_HigherJudgementLine.ToString(), (true==_bHigher) ? 1 : 0 );
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public bool Load_HigherJudgementLine()
    {
        return (EncryptedPlayerPrefs.GetInt( eKey.Key_HigherJudgementLine.ToString(), 0 ) == 0) ? false : true;
    }





	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_UseAutoRotationLock( bool _bUse )
    {
        EncryptedPlayerPrefs.SetInt( eKey.Key_UseAutoRotationLock.ToString(), (true==_bUse) ? 1 : 0 );
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public bool Load_UseAutoRotationLock()
    {
        // Auto rotation lock defaults to off.
        return (EncryptedPlayerPrefs.GetInt( eKey.Key_UseAutoRotationLock.ToString(), 0 ) == 0) ? false : true;
    }





	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_UseMirror( bool _bUse )
    {
        EncryptedPlayerPrefs.SetInt( eKey.Key_UseMirror.ToString(), (true==_bUse) ? 1 : 0 );
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public bool Load_UseMirror()
    {
        return (EncryptedPlayerPrefs.GetInt( eKey.Key_UseMirror.ToString(), 0 ) == 0) ? false : true;
    }






    //********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_UseChallenge( bool _bUse )
    {
        EncryptedPlayerPrefs.SetInt( eKey.Key_UseChallenge.ToString(), (true==_bUse) ? 1 : 0 );
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public bool Load_UseChallenge()
    {
        // Challenge use defaults to on; only a stored 0 turns it off.
        return (EncryptedPlayerPrefs.GetInt( eKey.Key_UseChallenge.ToString(), 1 ) == 0) ? false : true;
    }



    //********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_UseCredit( bool _bUse )
    {
        EncryptedPlayerPrefs.SetInt( eKey.Key_UseCredit.ToString(), (true==_bUse) ? 1 : 0 );
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public bool Load_UseCredit()
    {
        return (EncryptedPlayerPrefs.GetInt( eKey.Key_UseCredit.ToString(), 1 ) == 0) ? false : true;
    }




	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_UseCymbalsGuide( bool _bUse )
    {
        EncryptedPlayerPrefs.SetInt( eKey.Key_UseCymbalsGuide.ToString(), (true==_bUse) ? 1 : 0 );
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public bool Load_UseCymbalsGuide()
    {
        return (EncryptedPlayerPrefs.GetInt( eKey.Key_UseCymbalsGuide.ToString(), 1 ) == 0) ? false : true;
    }





	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_MusicSortType(eMusicSortType _eMusicSortType)
    {
        EncryptedPlayerPrefs.SetInt(eKey.Key_MusicSortType.ToString(), (int)_eMusicSortType);
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public eMusicSortType Load_MusicSortType()
    {
        // Both sort settings are stored as the eMusicSortType int and default to Date. The normal
        // and edit sort orders are kept apart.
        return (eMusicSortType)EncryptedPlayerPrefs.GetInt(eKey.Key_MusicSortType.ToString(), (int)eMusicSortType.Date);
    }


    //********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_EditMusicSortType(eMusicSortType _eMusicSortType)
    {
        EncryptedPlayerPrefs.SetInt(eKey.Key_EditMusicSortType.ToString(), (int)_eMusicSortType);
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public eMusicSortType Load_EditMusicSortType()
    {
        return (eMusicSortType)EncryptedPlayerPrefs.GetInt(eKey.Key_EditMusicSortType.ToString(), (int)eMusicSortType.Date);
    }






    //-----------------------------------------------------------------------------
    // 
    //-----------------------------------------------------------------------------

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_Version( string _strVersion )
    {
        EncryptedPlayerPrefs.SetString( eKey.Key_Version.ToString(), _strVersion );
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public string Load_Version()
    {
        // Defaults to the string "0.0.0" when no version has been saved. The value is kept as text
        // and not parsed here.
        return EncryptedPlayerPrefs.GetString( eKey.Key_Version.ToString(), "0.0.0" );
    }












    //-----------------------------------------------------------------------------
    // 
    //-----------------------------------------------------------------------------


	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void Save_SNSID( string _strSNSID )
    {
        EncryptedPlayerPrefs.SetString( eKey.Key_SNSID.ToString(), _strSNSID );
    }
    
	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public string Load_SNSID()
    {
        // Returns an empty string when no ID has been stored.
        return EncryptedPlayerPrefs.GetString( eKey.Key_SNSID.ToString(), string.Empty );
    }




    //********************************************************************************
    /// <summary>
    /// 공지사항
    /// </summary>
    /// <param name="_StrYearMonthDay"></param>
    public void Save_NoticeDontShowDay( string _StrYearMonthDay )
    {
        EncryptedPlayerPrefs.SetString( eKey.Key_NoticeDontShowDay.ToString(), _StrYearMonthDay );
    }
    
	//********************************************************************************
    /// <summary>
    /// 공지사항
    /// </summary>
    /// <returns></returns>
    public string Load_NoticeDontShowDay()
    {
        // The stored day string is returned as saved, or empty when none is stored, and compared
        // by callers.
        return EncryptedPlayerPrefs.GetString( eKey.Key_NoticeDontShowDay.ToString(), string.Empty );
    }



    //********************************************************************************
    /// <summary>
    /// 챌린지모드 미션 갱신
    /// </summary>
    /// <param name="_StrYearMonthDay"></param>
    public void Save_UpdateChallengeMissionListDay( string _StrYearMonthDay )
    {
        EncryptedPlayerPrefs.SetString( eKey.Key_UpdateChallengeMissionListDay.ToString(), _StrYearMonthDay );
    }

	//********************************************************************************
    /// <summary>
    /// 챌린지모드 미션 갱신
    /// </summary>
    /// <returns></returns>
    public string Load_UpdateChallengeMissionListDay()
    {
        // Works like the notice day: a plain string with an empty default.
        return EncryptedPlayerPrefs.GetString( eKey.Key_UpdateChallengeMissionListDay.ToString(), string.Empty );
    }














    //-----------------------------------------------------------------------------
    // 
    //-----------------------------------------------------------------------------


	//********************************************************************************
    /// <summary>
    /// 우편보관함
    /// </summary>
    /// <param name="time"></param>
    public void Save_PostBoxDay( long time )
    {
        // The long is written as decimal text because this key is kept in the string store.
        EncryptedPlayerPrefs.SetString( eKey.Key_UpdatePostBoxDay.ToString(), time.ToString());
    }
    
	//********************************************************************************
    /// <summary>
    /// 우편보관함
    /// </summary>
    /// <returns></returns>
    public long Load_PostBoxDay()
    {
        string time = EncryptedPlayerPrefs.GetString( eKey.Key_UpdatePostBoxDay.ToString(), string.Empty );
        long retNum = 0;
        if(long.TryParse(time, out retNum))
            return retNum;

        // Returns 0 when nothing is stored or the text does not parse, since TryParse sets its out
        // value to 0 on failure; stored text "1700" returns 1700.
        return retNum;
    }










    //-----------------------------------------------------------------------------
    // 
    //-----------------------------------------------------------------------------

	//********************************************************************************
    /// <summary>
    /// Table
    /// </summary>
    /// <param name="_eKey"></param>
    public void SaveTable_File<T>( eKey _eKey ) where T : TsBaseTable
    {
        //-------------------------------------------------------------------------
        T cTable = SGT.Table.GetTable<T>();
        // Writes the table's raw bytes, without Base64 and without EncryptedPlayerPrefs, to the
        // user data path plus the key name and ".tsb"; Key_UserInfoTable becomes
        // "Key_UserInfoTable.tsb".
        byte[] arByte = cTable.GetBytesTable();

        //-------------------------------------------------------------------------
        string strFilePath = string.Format("{0}/{1}.tsb", TsPath.GetPathOfUserData(), _eKey.ToString());

        // Both failure branches return silently, so this void method gives callers no sign of
        // whether the file was written.
        if( false == TsFileUtil.CreateDirectory(strFilePath) )
        {
            return;
        }

        if( false == TsFileUtil.WriteFile(strFilePath, arByte ) )
        {
            return;
        }
    }

	//********************************************************************************
    /// <summary>
    /// 
    /// </summary>
    /// <param name="_eKey"></param>
    /// <returns></returns>
    public bool? LoadTable_File<T>( eKey _eKey ) where T : TsBaseTable
    {
        //-------------------------------------------------------------------------
        T cTable = SGT.Table.GetTable<T>();

        //-------------------------------------------------------------------------
        string strFilePath = string.Format("{0}/{1}.tsb", TsPath.GetPathOfUserData(), _eKey.ToString());

        // A null result means the directory step failed and no read was tried. Otherwise the bytes
        // from ReadFile go straight to the table's LoadBytesTable, which decides the result.
        if( false == TsFileUtil.CreateDirectory(strFilePath) )
        {
            return null;
        }

        byte[] byData = TsFileUtil.ReadFile(strFilePath);

        //-------------------------------------------------------------------------
        return cTable.LoadBytesTable( byData );
    }

	//********************************************************************************
    /// <summary>
    /// 
    /// </summary>
    /// <param name="_eKey"></param>
    /// <returns></returns>
    public bool DeleteTable_File( eKey _eKey )
    {
        //-------------------------------------------------------------------------
        string strFilePath = string.Format("{0}/{1}.tsb", TsPath.GetPathOfUserData(), _eKey.ToString());
        if( false==TsFileUtil.DeletePath( strFilePath ) )
        {
            return true;
        }

        return false;
    }






	//********************************************************************************
    /// <summary>
    /// Renewal체크를 해서 Dirty 상태면 업데이트 정보를 보낸다.
    /// </summary>
    public void UploadInfoIfHasRenewal()
    {
        // Does nothing in offline mode. Otherwise it logs and restarts the upload pass.
        if (SGT.Global.UseOfflineMode )
            return;

        Debug.LogFormat("{0}-UploadInfoIfHasRenewal()", this);

        StopCoroutine("CheckAndUploadRenewalInfo");
        // Stopping by name before starting by name keeps at most one pass started from here
        // running. A second call cancels a pass still in progress and begins again from the first
        // check. A name-based stop only affects coroutines started with the same string, which is
        // why both calls use the name.
        StartCoroutine("CheckAndUploadRenewalInfo");
    }

    public IEnumerator CheckAndUploadRenewalInfo()
    {
        // The offline check is repeated because this coroutine is public and can also be started
        // directly, not only through UploadInfoIfHasRenewal.
        if (SGT.Global.UseOfflineMode)
        {
            yield break;
        }

        Debug.LogFormat("{0}-CheckAndUploadRenewalInfo()", this);

        // Waits one frame before any of the gate checks run.
        yield return null;

        //-------------------------------------------------------------------------
        if( SGT.API.CheckAndResetLocalData() )
        {
            // When SGT.API.CheckAndResetLocalData returns true, the pass ends before any upload is
            // tried.
            yield break;
        }

        //-------------------------------------------------------------------------
        if( eTableLoadType.Server != SGT.Global.TableLoadType )
        {
            // Uploads run only when tables are loaded from the server; every other table load type
            // ends the pass.
            yield break;
        }


        //-------------------------------------------------------------------------
        switch( SGT.Global.ServerType )
        {
            // No upload is sent while the routed server type is None or Login; any other server
            // type continues.
            case TsServerRouterSGT.eRoutingServerType.None:
            case TsServerRouterSGT.eRoutingServerType.Login:
            {
                yield break;
            }
        }

        //-----------------------------------------------------------------------------
        yield return null;

        // Scores go first. Each step is awaited, so the next upload starts only after the previous
        // one's wait has ended, and each step checks its own flag so data that is not dirty sends
        // nothing.
        if( SGT.Data.Load_Renewal(eKey.Key_Renewal_UpdateScore) )
        {
            Debug.LogFormat("Upload_UpdateScore()");
            yield return StartCoroutine( Upload_UpdateScore() );
        }


       	//-----------------------------------------------------------------------------
        yield return null;
        yield return null;

        // The avatar index comes second. A failed avatar request leaves its flag set without
        // stopping the later steps.
        if(SGT.Data.Load_Renewal(eKey.Key_Renewal_AvatarIndex) )
        {
            Debug.LogFormat("Upload_UpdateScore()");
            yield return StartCoroutine(Upload_AvatarIndex());
        }


      	//-----------------------------------------------------------------------------
        yield return null;

        // Review points come third; the same flag-then-upload pattern applies.
        if( SGT.Data.Load_Renewal(eKey.Key_Renewal_UpdateMusicReviewPoint) )
        {
            yield return StartCoroutine(Upload_UpdateMusicReviewPoint());
        }


      	//-----------------------------------------------------------------------------
        yield return null;

        // Pending purchases come fourth and are sent one request at a time inside Upload_BuyMusic.
        if( SGT.Data.Load_Renewal(eKey.Key_Renewal_BuyMusic) )
        {
            Debug.LogFormat("Upload_UpdateScore()");
            yield return StartCoroutine( Upload_BuyMusic() );
        }


      	//-----------------------------------------------------------------------------
        yield return null;

        // Bookmarks come last; after them the pass ends with one more frame.
        if( SGT.Data.Load_Renewal(eKey.Key_Renewal_Favorite) )
        {
            Debug.LogFormat("Upload_SetBookmark()");
            yield return StartCoroutine( Upload_SetBookmark() );
        }



      	//-----------------------------------------------------------------------------
        yield return null;
    }


    //********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private IEnumerator Upload_AvatarIndex()
    {
        // The state is reset before the request because ReqUpdateAvatar can set OnError right away
        // when there is no network. The wait loop below then exits at once.
        m_eState_AvatarIndex = eAPIState.None;

        //-------------------------------------------------------------------------
        UserInfoTable cUserInfoTable = null;

        //-------------------------------------------------------------------------
        cUserInfoTable = SGT.Table.GetTable<UserInfoTable>();
        if( null == cUserInfoTable )
        {
            // Without a UserInfoTable nothing is sent and the avatar flag stays set for a later
            // pass.
            yield break;
        }

        //-------------------------------------------------------------------------
        m_iAvatarIndex = cUserInfoTable.GetAvatarIndex();
        Debug.LogFormat("[m_iAvatarIndex] {0}", m_iAvatarIndex);

        ReqUpdateAvatar(m_iAvatarIndex);

        // The wait ends only when a callback, or the no-network check in ReqUpdateAvatar, moves
        // the state away from None.
        while( eAPIState.None == m_eState_AvatarIndex )
        {
            yield return null;
        }

        if( eAPIState.OnRecv == m_eState_AvatarIndex )
        {
            // Only a successful reply leads to saving. On OnError the flag stays set, so the next
            // pass sends the avatar again.
            yield return StartCoroutine( SaveUserInfoTable_AvatarIndex() );
        }

        //-------------------------------------------------------------------------
        yield return null;
    }

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private IEnumerator SaveUserInfoTable_AvatarIndex()
    {
        // Waits one frame before reading the reply stored in SGT.API.
        yield return null;

        //-------------------------------------------------------------------------
        UserInfoTable cTable = SGT.Table.GetTable<UserInfoTable>();
        if(null!= cTable )
        {
            if( null == SGT.API.UpdateAvatarReturn )
                yield break;

            // A missing return object or missing data ends the coroutine with the avatar flag
            // still set.
            if( null == SGT.API.UpdateAvatarReturn.Data )
                yield break;

            // The server's avatar value replaces the local one, and the flag is cleared only when
            // the table accepts it.
            if( cTable.UpdateAvatar_Server( SGT.API.UpdateAvatarReturn.Data.U_avatar ) )
                SGT.Data.Save_Renewal(eKey.Key_Renewal_AvatarIndex, false);
        }

        //-------------------------------------------------------------------------
        yield return null;
    }


    //-----------------------------------------------------------------------------
    // Upload_Favorite
    //-----------------------------------------------------------------------------

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private IEnumerator Upload_SetBookmark()
    {
        //-----------------------------------------------------------------------------
        m_eState_SetBookmark = eAPIState.None;

        //-----------------------------------------------------------------------------
        FavoriteDataTable cFavoriteDataTable = SGT.Table.GetTable<FavoriteDataTable>();
        if( null == cFavoriteDataTable )
        {
            // Without a FavoriteDataTable nothing is sent and the favorite flag stays as it was.
            yield break;
        }

        //-------------------------------------------------------------------------
        System.Collections.Generic.List<user.setBookmarkDataList> listBookmarkList = new System.Collections.Generic.List<user.setBookmarkDataList>();

        // Every favorite entry is sent with its music index and its flag narrowed to short. Unlike
        // the score and review uploads, an empty list is still sent.
        foreach( System.Collections.Generic.KeyValuePair<int, FavoriteData> cKV in cFavoriteDataTable.DicFavoriteDataTable )
        {
            user.setBookmarkDataList cBookmarkLData = new user.setBookmarkDataList();

            cBookmarkLData.Music_idx = cKV.Value.iMusicIndex;
            cBookmarkLData.Flag = (short)cKV.Value.iFavorite;

            listBookmarkList.Add(cBookmarkLData);
        }

        //-------------------------------------------------------------------------
        ReqSetBookmark(ref listBookmarkList);

        //-------------------------------------------------------------------------
        while( eAPIState.None == m_eState_SetBookmark )
        {
            // Polls once per frame until OnRecv_SetBookmark or OnError_SetBookmark changes the
            // state.
            yield return null;
        }

        //-------------------------------------------------------------------------
        if( eAPIState.OnRecv == m_eState_SetBookmark )
        {
            // On success ClearFavoriteData runs, and the flag is cleared only if that call returns
            // true.
            yield return StartCoroutine( SaveRenewal_Favorite() );
        }

        //-------------------------------------------------------------------------
       	yield return null;
    }

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private IEnumerator SaveRenewal_Favorite()
    {
        yield return null;

        //-------------------------------------------------------------------------
        FavoriteDataTable cTable = SGT.Table.GetTable<FavoriteDataTable>();
        if(null!=cTable)
        {
            // The flag's reset depends on the table's own clear result, so a clear the table
            // rejects leaves the next pass to send the bookmarks again.
            if( cTable.ClearFavoriteData() )
                SGT.Data.Save_Renewal(eKey.Key_Renewal_Favorite, false);
        }

        //-------------------------------------------------------------------------
        yield return null;
    }





    //-----------------------------------------------------------------------------
    // Buy_Music
    //-----------------------------------------------------------------------------

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private IEnumerator Upload_BuyMusic()
    {
        // Starts at None so that after the loop, a state still at None means no request was sent.
        m_eState_BuyMusic = eAPIState.None;

        //-------------------------------------------------------------------------
        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();

        //-------------------------------------------------------------------------
        if( null != cUserMusicTable && null != cUserMusicTable.DicUserMusicTable )
        {
            //-------------------------------------------------------------------------
            System.Collections.Generic.List<UserMusicData> listLocalBuyMusicDataList = cUserMusicTable.GetLocalBuyMusicDataList();
            // Requests go one at a time. Each pending entry resets the state and the
            // already-bought flag, sends, and waits for its own reply before the next entry
            // starts.
            for( int i = 0; i < listLocalBuyMusicDataList.Count; ++i )
            {
                if( listLocalBuyMusicDataList[i].bLocalBuyMusic )
                {
                    m_eState_BuyMusic = eAPIState.None;
                    m_bAlreadyBuyMisic = false;

                    ReqRegMusic(listLocalBuyMusicDataList[i].iUserMusicIndex, listLocalBuyMusicDataList[i].purchaseType );

                    while( eAPIState.None == m_eState_BuyMusic )
                    {
                        yield return null;
                    }

                    if( eAPIState.OnRecv == m_eState_BuyMusic )
                    {
                        // A successful reply clears this entry's local purchase mark in
                        // UserMusicTable.
                        cUserMusicTable.ActivateLocalBuyMusic( listLocalBuyMusicDataList[i].iUserMusicIndex, false);
                    }
                    else if( eAPIState.OnError == m_eState_BuyMusic && m_bAlreadyBuyMisic)
                    {
                        // An error with code 12, which sets m_bAlreadyBuyMisic, also clears the
                        // mark. Any other error leaves the entry pending for a later pass.
                        cUserMusicTable.ActivateLocalBuyMusic( listLocalBuyMusicDataList[i].iUserMusicIndex, false);
                    }
                }
            }

            //-------------------------------------------------------------------------
       	    yield return null;
       	    yield return null;

            // 데이터 갱신
            if( eAPIState.None != m_eState_BuyMusic )
            {
                // Saving runs whenever any request went out, even if the last one failed. The flag
                // is cleared only if no local purchase remains. Example: with three pending
                // purchases where the second fails with another code, the first and third are
                // cleared, the second stays, and the flag stays set.
                yield return StartCoroutine( SaveUserMusicTable_BuyMusic() );

       	        yield return null;

                // Persists UserMusicTable after the local purchase marks have changed.
                cUserMusicTable.SaveTable();
            }

            //-------------------------------------------------------------------------
            yield return null;
        }
    }

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private IEnumerator SaveUserMusicTable_BuyMusic()
    {
        yield return null;

        //-------------------------------------------------------------------------
        UserMusicTable cTable = SGT.Table.GetTable<UserMusicTable>();
        if(null!=cTable)
        {
            // The BuyMusic flag is cleared only when the table holds no remaining local purchase.
            if( false==cTable.HasLocalBuyMusic() )
                SGT.Data.Save_Renewal(eKey.Key_Renewal_BuyMusic, false);
        }

        //-------------------------------------------------------------------------
        yield return null;
    }



    //-----------------------------------------------------------------------------
    // Upload_UpdateScore
    //-----------------------------------------------------------------------------

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private IEnumerator Upload_UpdateScore()
    {
        // Reset before the request so the poll below waits for this reply and not an earlier one.
        m_eState_UpdateScore = eAPIState.None;

        //-------------------------------------------------------------------------
        ScoreDataTable cTable = SGT.Table.GetTable<ScoreDataTable>();
        if( null != cTable && null != cTable.DicScoreDataTable )
        {
            //-------------------------------------------------------------------------
            System.Collections.Generic.List<user.scoreDataList> listScoreDataList = new System.Collections.Generic.List<user.scoreDataList>();

            // Every entry in DicScoreDataTable is copied. Grade, combo grade, difficulty, play
            // type, achievement, mission clear and credit are narrowed to short, and the
            // multiplier to float.
            foreach( System.Collections.Generic.KeyValuePair<int, ScoreData> cKV in cTable.DicScoreDataTable )
            {
                user.scoreDataList cScoreData = new user.scoreDataList();

                cScoreData.Music_idx = cKV.Value.iMusicIndex;
                cScoreData.Score = cKV.Value.iMusicScore;
                cScoreData.Grade = (short)cKV.Value.eMusicCompleteGrade;
                cScoreData.Combo_grade = (short)cKV.Value.eMusicComboGrade;
                cScoreData.Play_cnt = cKV.Value.iPlayCount;
                cScoreData.Difficulty = (short)cKV.Value.eDifficultyType;
                cScoreData.Play_type = (short)cKV.Value.eGamePlayType;
                cScoreData.Multiple = (float)cKV.Value.fMultiple;
                cScoreData.Achievement = (short)cKV.Value.iCompleteAchievementIndex;
                cScoreData.Gp = cKV.Value.iGainGP;
                cScoreData.Play_datetime = cKV.Value.strPlayDatetime;
                cScoreData.Mission_clear = (short)cKV.Value.iMissionClear;
                cScoreData.Is_credit = (short)cKV.Value.iIsCredit;

                listScoreDataList.Add(cScoreData);
            }

            // An empty score table ends the upload without a request, and the UpdateScore flag
            // stays set.
            if(0>=listScoreDataList.Count)
            {
                yield break;
            }

            //-------------------------------------------------------------------------
            ReqUpdateScore( ref listScoreDataList );

            //-------------------------------------------------------------------------
            while( eAPIState.None == m_eState_UpdateScore )
            {
                // Polls every frame until OnRecv or OnError_UpdateScore changes the state.
                yield return null;
            }

            //-------------------------------------------------------------------------
            if( eAPIState.OnRecv == m_eState_UpdateScore )
            {
                // On success ClearPlayData runs, and the flag is cleared only if it reports
                // success.
                yield return StartCoroutine( SaveScoreDataTable_UpdateScore() );
            }

       	    //-------------------------------------------------------------------------
            yield return null;
        }
    }

    /// <summary>
    /// Builds the same list as Upload_UpdateScore but sends it with the _Online callbacks and
    /// returns at once. True means a request went out; false means the table was missing or empty.
    /// </summary>
    private bool Upload_UpdateScore_Online()
    {
        //-------------------------------------------------------------------------
        ScoreDataTable cTable = SGT.Table.GetTable<ScoreDataTable>();
        if (null != cTable && null != cTable.DicScoreDataTable)
        {
            //-------------------------------------------------------------------------
            System.Collections.Generic.List<user.scoreDataList> listScoreDataList = new System.Collections.Generic.List<user.scoreDataList>();

            foreach (System.Collections.Generic.KeyValuePair<int, ScoreData> cKV in cTable.DicScoreDataTable)
            {
                user.scoreDataList cScoreData = new user.scoreDataList();

                cScoreData.Music_idx = cKV.Value.iMusicIndex;
                cScoreData.Score = cKV.Value.iMusicScore;
                cScoreData.Grade = (short)cKV.Value.eMusicCompleteGrade;
                cScoreData.Combo_grade = (short)cKV.Value.eMusicComboGrade;
                cScoreData.Play_cnt = cKV.Value.iPlayCount;
                cScoreData.Difficulty = (short)cKV.Value.eDifficultyType;
                cScoreData.Play_type = (short)cKV.Value.eGamePlayType;
                cScoreData.Multiple = (float)cKV.Value.fMultiple;
                cScoreData.Achievement = (short)cKV.Value.iCompleteAchievementIndex;
                cScoreData.Gp = cKV.Value.iGainGP;
                cScoreData.Play_datetime = cKV.Value.strPlayDatetime;
                cScoreData.Mission_clear = (short)cKV.Value.iMissionClear;
                cScoreData.Is_credit = (short)cKV.Value.iIsCredit;

                listScoreDataList.Add(cScoreData);
            }

            if (0 >= listScoreDataList.Count)
            {
                // Nothing is sent for an empty list; ReqUpdateScore_Online then calls the success
                // callback itself.
                return false;
            }

            //-------------------------------------------------------------------------
            ReqUpdateScore_Online(ref listScoreDataList);

            return true;
        }

        return false;
    }

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private IEnumerator SaveScoreDataTable_UpdateScore()
    {
        // Waits one frame before clearing the uploaded play data.
        yield return null;

        //-------------------------------------------------------------------------
        ScoreDataTable cTable = SGT.Table.GetTable<ScoreDataTable>();
        if(null!=cTable)
        {
            // The flag reset depends on ClearPlayData, so play data that cannot be cleared stays
            // marked for upload.
            if( cTable.ClearPlayData() )
                SGT.Data.Save_Renewal(eKey.Key_Renewal_UpdateScore, false);
        }

        //-------------------------------------------------------------------------
        yield return null;
    }





    //-----------------------------------------------------------------------------
    // Upload_UpdateMusicReviewPoint
    //-----------------------------------------------------------------------------

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private IEnumerator Upload_UpdateMusicReviewPoint()
    {
        // Reset before the request, as in the score upload, so the poll waits for this reply.
        m_eState_UpdateReviewPoint = eAPIState.None;

        //-------------------------------------------------------------------------
        MusicReviewPointDataTable cTable = SGT.Table.GetTable<MusicReviewPointDataTable>();
        if( null != cTable && null != cTable.DicMusicReviewPointDataTable )
        {
            //-------------------------------------------------------------------------
            System.Collections.Generic.List<user.reviewDataList> listReviewPointList = new System.Collections.Generic.List<user.reviewDataList>();

            // Each entry sends the music index, the difficulty narrowed to short, and the point.
            foreach( System.Collections.Generic.KeyValuePair<int, MusicReviewPointData> cKV in cTable.DicMusicReviewPointDataTable )
            {
                user.reviewDataList cMusicReviewPoint = new user.reviewDataList();

                cMusicReviewPoint.Music_idx = cKV.Value.iMusicIndex;
                cMusicReviewPoint.Difficulty = (short)cKV.Value.iDifficulty;
                cMusicReviewPoint.Point = cKV.Value.iReviewPoint;

                listReviewPointList.Add(cMusicReviewPoint);
            }

            // An empty review table ends the upload without a request, and the flag stays set.
            if(0>=listReviewPointList.Count)
            {
                yield break;
            }

            //-------------------------------------------------------------------------
            ReqUpdateMusicReviewPoint( ref listReviewPointList );

            //-------------------------------------------------------------------------
            while( eAPIState.None == m_eState_UpdateReviewPoint )
            {
                // Waits until OnRecv or OnError_UpdateMusicReviewPoint sets the state.
                yield return null;
            }

            //-------------------------------------------------------------------------
            if( eAPIState.OnRecv == m_eState_UpdateReviewPoint )
            {
                yield return StartCoroutine( SaveMusicReviewPointDataTable_UpdateMusicReviewPoint() );
            }

       	    //-------------------------------------------------------------------------
            yield return null;
        }
    }//Upload_UpdateMusicReviewPoint()

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private IEnumerator SaveMusicReviewPointDataTable_UpdateMusicReviewPoint()
    {
        yield return null;

        //-------------------------------------------------------------------------
        MusicReviewPointDataTable cTable = SGT.Table.GetTable<MusicReviewPointDataTable>();
        if(null!=cTable)
        {
            // Clearing the uploaded review data must succeed before the review flag is cleared.
            if( cTable.ClearPlayData() )
                SGT.Data.Save_Renewal(eKey.Key_Renewal_UpdateMusicReviewPoint, false);
        }

        //-------------------------------------------------------------------------
        yield return null;
    }//SaveMusicReviewPointDataTable_UpdateMusicReviewPoint()

    //-----------------------------------------------------------------------------
    // Upload_UpdateMusicReviewPoint
    //-----------------------------------------------------------------------------

    private bool Upload_UpdateMusicReviewPoint_Online()
    {
        //-------------------------------------------------------------------------
        MusicReviewPointDataTable cTable = SGT.Table.GetTable<MusicReviewPointDataTable>();
        // Same list as Upload_UpdateMusicReviewPoint, sent with the _Online callbacks. The return
        // value tells the caller whether a request went out.
        if (null != cTable && null != cTable.DicMusicReviewPointDataTable)
        {
            //-------------------------------------------------------------------------
            System.Collections.Generic.List<user.reviewDataList> listReviewPointList = new System.Collections.Generic.List<user.reviewDataList>();

            foreach (System.Collections.Generic.KeyValuePair<int, MusicReviewPointData> cKV in cTable.DicMusicReviewPointDataTable)
            {
                user.reviewDataList cMusicReviewPoint = new user.reviewDataList();

                cMusicReviewPoint.Music_idx = cKV.Value.iMusicIndex;
                cMusicReviewPoint.Difficulty = (short)cKV.Value.iDifficulty;
                cMusicReviewPoint.Point = cKV.Value.iReviewPoint;

                listReviewPointList.Add(cMusicReviewPoint);
            }

            if (0 >= listReviewPointList.Count)
            {
                return false;
            }

            ReqUpdateMusicReviewPoint_Online(ref listReviewPointList);

            return true;
        }

        return false;
    }




    //-----------------------------------------------------------------------------
    // 
    //-----------------------------------------------------------------------------
    //********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private IEnumerator Upload_SetUserGP()
    {
        // Sends the current local GP and, on success, stores the GP returned by the server.
        m_eState_SetUserGP = eAPIState.None;

        //-------------------------------------------------------------------------
        ReqSetUserGP();
        while( eAPIState.None == m_eState_SetUserGP )
        {
            yield return null;
        }

        if( eAPIState.OnRecv == m_eState_SetUserGP )
        {
            // Only a successful reply leads to SaveUserInfoTable; on error the UserGP flag stays
            // set.
            yield return StartCoroutine( SaveUserInfoTable() );
        }
    }

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private IEnumerator SaveUserInfoTable()
    {
        yield return null;

        //-------------------------------------------------------------------------
        UserInfoTable cTable = SGT.Table.GetTable<UserInfoTable>();
        if(null!=cTable)
        {
            // Uses the Gp from SGT.API.SetUserGPReturn, not the value that was sent, and clears
            // the UserGP flag only when the table accepts it.
            if( cTable.SetUserGP( SGT.API.SetUserGPReturn.Data.Gp ) )
                SGT.Data.Save_Renewal(eKey.Key_Renewal_UserGP, false);
        }
    }











	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private void ReqSetUserGP()
    {
        UserInfoTable cUserInfoTable = SGT.Table.GetTable<UserInfoTable>();
        Debug.Assert( null != cUserInfoTable );

        int iGP = cUserInfoTable.GetUserGP();

        // The compiler picks the OnRecv overload whose parameter type matches the delegate that
        // SGT.API.ReqSetUserGP takes. This class overloads OnRecv for four reply types.
        SGT.API.ReqSetUserGP(iGP, OnRecv, OnError_SetUserGP);
    }

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private void OnRecv( user.setUserGPReturn data )
    {
        // Only sets the state; the reply data is read later from SGT.API.SetUserGPReturn.
        m_eState_SetUserGP = eAPIState.OnRecv;
    }

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private void OnError_SetUserGP( common.errorRetCode _errorRetCode, bool _bUseOpenPopup )
    {
        m_eState_SetUserGP = eAPIState.OnError;
    }








	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private void ReqRegMusic( int _iMusicIndex, ePurchaseType _ePurchaseType )
    {
        // Sends one purchase as eBuyType.RegMusic, carrying the purchase type recorded with the
        // local entry.
        SGT.API.ReqBuyMusic( eBuyType.RegMusic, _iMusicIndex, _ePurchaseType, OnRecv, OnError_BuyMusic);
    }

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private void OnRecv( user.buyMusicReturn data )
    {
        //-------------------------------------------------------------------------

        m_eState_BuyMusic = eAPIState.OnRecv;
    }

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private void OnError_BuyMusic( common.errorRetCode _errorRetCode, bool _bUseOpenPopup )
    {
        // Every error releases the wait in Upload_BuyMusic. Code 12 also sets the flag that lets
        // that loop clear the local mark anyway.
        m_eState_BuyMusic = eAPIState.OnError;
        if(_errorRetCode.Code == 12)
            m_bAlreadyBuyMisic = true;
    }



    //********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void ReqUpdateScore_Online(System.Action _onRecv, System.Action _onError)
    {
        // Stores the caller's callbacks in fields, so a second call before the reply replaces the
        // first caller's callbacks. When there is nothing to send, the success callback fires
        // right away and both fields are cleared.
        m_onRecv_UpdateScore_Online = _onRecv;
        m_onError_UpdateScore_Online = _onError;

        if (false == Upload_UpdateScore_Online() )
        {
            if (null != m_onRecv_UpdateScore_Online)
            {
                m_onRecv_UpdateScore_Online();
                m_onRecv_UpdateScore_Online = null;
                m_onError_UpdateScore_Online = null;
            }
        }
    }

    //********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private void ReqUpdateScore_Online(ref System.Collections.Generic.List<user.scoreDataList> _listScoreDataList)
    {
        // Uses the _Online reply handlers, which notify the stored callbacks instead of setting
        // m_eState_UpdateScore.
        SGT.API.ReqUpdateScore(ref _listScoreDataList, OnRecv_UpdateScore_Online, OnError_UpdateScore_Online);
    }

    //********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private void OnRecv_UpdateScore_Online(user.updateScoreReturn data)
    {
        // Applies the server's gold to the local GP before clearing play data and notifying the
        // caller.
        OnRefreshUserGP((int)data.Data.U_gold);

        //-------------------------------------------------------------------------
        ScoreDataTable cTable = SGT.Table.GetTable<ScoreDataTable>();
        if (null != cTable)
        {
            if (cTable.ClearPlayData())
                SGT.Data.Save_Renewal(eKey.Key_Renewal_UpdateScore, false);
        }

        // The stored callback is invoked once, then both fields are cleared, so a later reply
        // cannot call it again.
        if (null != m_onRecv_UpdateScore_Online)
        {
            m_onRecv_UpdateScore_Online();
            m_onRecv_UpdateScore_Online = null;
            m_onError_UpdateScore_Online = null;
        }
    }

    //********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private void OnError_UpdateScore_Online(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
    {
        // On error the play data and the flag stay as they were; only the caller is told.
        if (null != m_onError_UpdateScore_Online)
        {
            m_onError_UpdateScore_Online();
            m_onRecv_UpdateScore_Online = null;
            m_onError_UpdateScore_Online = null;
        }
    }

    //********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private void ReqUpdateScore(ref System.Collections.Generic.List<user.scoreDataList> _listScoreDataList)
    {
        // Used by the coroutine upload; the matching OnRecv overload sets m_eState_UpdateScore and
        // refreshes GP.
        SGT.API.ReqUpdateScore(ref _listScoreDataList, OnRecv, OnError_UpdateScore);
    }

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private void OnRecv(user.updateScoreReturn data )
    {
        //-------------------------------------------------------------------------
        m_eState_UpdateScore = eAPIState.OnRecv;

        // The state is set before GP is refreshed; the waiting coroutine sees it at its next poll,
        // one frame later at the earliest.
        OnRefreshUserGP((int)data.Data.U_gold);
    }

    //********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private void OnRefreshUserGP(int _iGP)
    {
        // 유저 GP 갱신
        UserInfoTable cUserInfoTable = SGT.Table.GetTable<UserInfoTable>();
        // Overwrites the local GP with the server's value. The result of SetUserGP is not checked,
        // and no renewal flag is set here.
        cUserInfoTable.SetUserGP(_iGP);
    }

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private void OnError_UpdateScore(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
    {
        //-------------------------------------------------------------------------
        m_eState_UpdateScore = eAPIState.OnError;
    }








	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private void ReqUpdateMusicReviewPoint(ref System.Collections.Generic.List<user.reviewDataList> _listReviewPointList )
    {
        // The plain OnRecv overload for review replies releases Upload_UpdateMusicReviewPoint's
        // wait.
        SGT.API.ReqMusicPointReview(ref _listReviewPointList, OnRecv, OnError_UpdateMusicReviewPoint);
    }

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private void OnRecv(user.musicPointReviewReturn data )
    {
        //-------------------------------------------------------------------------
        m_eState_UpdateReviewPoint = eAPIState.OnRecv;
    }

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private void OnError_UpdateMusicReviewPoint( common.errorRetCode _errorRetCode, bool _bUseOpenPopup )
    {
        //-------------------------------------------------------------------------
        m_eState_UpdateReviewPoint = eAPIState.OnError;
    }

    

    //********************************************************************************
    /// <summary>
    ///
    ///</summary>
    public void ReqUpdateMusicReviewPoint_Online(System.Action _onRecv, System.Action _onError)
    {
        // Works like ReqUpdateScore_Online: one stored callback pair, replaced by a newer call,
        // and success reported at once when there is nothing to send.
        m_onRecv_UpdateMusicReviewPoint_Online = _onRecv;
        m_onError_UpdateMusicReviewPoint_Online = _onError;

        if (false == Upload_UpdateMusicReviewPoint_Online())
        {
            if (null != m_onRecv_UpdateMusicReviewPoint_Online)
            {
                m_onRecv_UpdateMusicReviewPoint_Online();
                m_onRecv_UpdateMusicReviewPoint_Online = null;
                m_onError_UpdateMusicReviewPoint_Online = null;
            }
        }
    }

    //********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private void ReqUpdateMusicReviewPoint_Online(ref System.Collections.Generic.List<user.reviewDataList> _listScoreDataList)
    {
        // Sends the review list with handlers that clear local review data and then notify the
        // stored callbacks.
        SGT.API.ReqMusicPointReview(ref _listScoreDataList, OnRecv_UpdateMusicReviewPoint_Online, OnError_UpdateMusicReviewPoint_Online);
    }

    //********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private void OnRecv_UpdateMusicReviewPoint_Online(user.musicPointReviewReturn data)
    {
        //-------------------------------------------------------------------------
        MusicReviewPointDataTable cTable = SGT.Table.GetTable<MusicReviewPointDataTable>();
        if (null != cTable)
        {
            // Review data is cleared and the flag reset before the caller's success callback runs.
            if (cTable.ClearPlayData())
                SGT.Data.Save_Renewal(eKey.Key_Renewal_UpdateMusicReviewPoint, false);
        }

        if (null != m_onRecv_UpdateMusicReviewPoint_Online)
        {
            m_onRecv_UpdateMusicReviewPoint_Online();
            m_onRecv_UpdateMusicReviewPoint_Online = null;
            m_onError_UpdateMusicReviewPoint_Online = null;
        }
    }

    //********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private void OnError_UpdateMusicReviewPoint_Online(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
    {
        // Errors leave the review data and flag untouched and only notify the caller, if a
        // callback is stored.
        if (null != m_onError_UpdateMusicReviewPoint_Online)
        {
            m_onError_UpdateMusicReviewPoint_Online();
            m_onRecv_UpdateMusicReviewPoint_Online = null;
            m_onError_UpdateMusicReviewPoint_Online = null;
        }
    }




    /// <summary>
    /// Callback pairs for the _Online requests. One pending pair per request type is kept, and each
    /// pair is cleared after a single use.
    /// </summary>
    private System.Action m_onRecv_UpdateScore_Online;
    private System.Action m_onError_UpdateScore_Online;
    private System.Action m_onRecv_UpdateMusicReviewPoint_Online;
    private System.Action m_onError_UpdateMusicReviewPoint_Online;




	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private void ReqUpdateAvatar(int _iAvatarIndex)
    {
        // With no network reachability, no request is sent and the upload counts as failed.
        if( NetworkReachability.NotReachable == TsUtil.GetInternetReachability() )
        {
            m_eState_AvatarIndex = eAPIState.OnError;
            return;
        }

        // With a connection, the request is sent and one of the two callbacks below later ends
        // Upload_AvatarIndex's wait.
        SGT.API.ReqUpdateAvatar( _iAvatarIndex, OnRecv_UpdateAvatar, OnError_UpdateAvatar );
    }

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private void OnRecv_UpdateAvatar(user.updateAvatarReturn data)
    {
        //-------------------------------------------------------------------------
        m_eState_AvatarIndex = eAPIState.OnRecv;
    }

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private void OnError_UpdateAvatar(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
    {
        //-------------------------------------------------------------------------
        m_eState_AvatarIndex = eAPIState.OnError;


        if (TsMonoSingleton<TsUIMainManagerSGT>.Exists)
        {
            
        }
    }


	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private void ReqUpdateAchievement(int _iCompleteAchievementIndex )
    {
        // Logs the index, then sends it; the callbacks below fill m_eState_UpdateAchievement and
        // m_iCompleteAchievementIndex.
        Debug.LogFormat("[_iCompleteAchievementIndex] {0}", _iCompleteAchievementIndex);

        SGT.API.ReqUpdateAchievement( _iCompleteAchievementIndex, OnRecv_UpdateAchievement, OnError_UpdateAchievement );
    }

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private void OnRecv_UpdateAchievement( user.updateAchievementReturn data )
    {
        //-------------------------------------------------------------------------
        m_eState_UpdateAchievement = eAPIState.OnRecv;

        // The stored index is the value the server returns in its reply, not the one passed to
        // ReqUpdateAchievement.
        m_iCompleteAchievementIndex = data.Data.Achievement;
    }

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private void OnError_UpdateAchievement( common.errorRetCode err, bool _bUseOpenPopup )
    {
        //-------------------------------------------------------------------------
        m_eState_UpdateAchievement = eAPIState.OnError;
    }





	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private void ReqSetBookmark(ref System.Collections.Generic.List<user.setBookmarkDataList> _listBookmarkList )
    {
        // Passes the list by ref together with the bookmark handlers that release
        // Upload_SetBookmark's wait.
        SGT.API.ReqSetBookmark( ref _listBookmarkList, OnRecv_SetBookmark, OnError_SetBookmark );
    }

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private void OnRecv_SetBookmark( user.setBookmarkReturn data )
    {
        //-------------------------------------------------------------------------
        m_eState_SetBookmark = eAPIState.OnRecv;
    }

	//********************************************************************************
    /// <summary>
    ///
    ///</summary>
    private void OnError_SetBookmark( common.errorRetCode err, bool _bUseOpenPopup )
    {
        //-------------------------------------------------------------------------
        m_eState_SetBookmark = eAPIState.OnError;
    }
}
