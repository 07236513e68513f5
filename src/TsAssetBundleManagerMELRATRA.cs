/*
 * Points AssetBundleManager at asset bundles and loads its manifest, skipping all of this when
 * resources are built into the application. Initialize_Server switches the source to the CDN, and
 * when a network is reachable it runs a version check and download that report back through
 * callbacks. Those callbacks write m_eTsDownloadEvents, which the coroutine polls each frame. It
 * then makes sure the platform's initializer bundle and manifest exist locally, copying them if
 * needed, before starting AssetBundleManager from the local path.
 */
using System.Collections;
using UnityEngine;
using AssetBundles;
using static SGT;

public class TsAssetBundleManagerSGT : TsMonoSingleton<TsAssetBundleManagerSGT>
{
    /// <summary>
    /// Written by DownloadInitializer and the callbacks, and polled by Initialize_Server; any value
    /// other than InProgress ends that wait.
    /// </summary>
    TsDownloadEvents m_eTsDownloadEvents;
    bool m_bPossibleInternet = false;

    #region OVERRIDE

    public override void OnInitialize()
    {
    }

    public override void OnFinalize()
    {
    }

    // Use this for initialization
    void Start()
    {
        SetDontDestroy();

        InitializeSourceURL_Local();
    }
    
	protected IEnumerator Initialize()
	{
        if (SGT.Global.ResourceLoadType == eResourceLoadType.InApplication)
        {
            yield break;
        }

        InitializeSourceURL_Local();

		var request = AssetBundleManager.Initialize (eLoadURLType.Local);
		if (request != null)
        {
			yield return StartCoroutine (request);
        }
	}

    public IEnumerator Initialize_Server()
    {
        if( SGT.Global.ResourceLoadType == eResourceLoadType.InApplication )
        {
            yield break;
        }

        InitializeSourceURL();

        // A manifest that is already loaded means initialization has run, so the download and copy
        // steps are skipped.
        if (AssetBundleManager.AssetBundleManifestObject != null)
        {
            yield break;
        }

        switch (TsUtil.GetInternetReachability())
        {
            // Without a network no download is tried, and the local initializer copy is used
            // instead.
            case NetworkReachability.NotReachable:
                break;

            case NetworkReachability.ReachableViaCarrierDataNetwork:
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                DownloadInitializer();
                // Yields one frame per check until a callback moves the state off InProgress.
                while (m_eTsDownloadEvents == TsDownloadEvents.InProgress) { yield return null; }
                break;
        }

        yield return null;
        // Runs in every reachable or unreachable case, so the Local initialization below finds the
        // initializer files present.
        yield return CheckLocalInitializer();
        yield return null;

        // Loads from the local path even after a download, so downloaded files are read from local
        // storage.
        var request = AssetBundleManager.Initialize(eLoadURLType.Local);
        if (request != null)
        {
            yield return StartCoroutine(request);
        }
    }

    #endregion

    private void InitializeSourceURL_Local()
    {
        AssetBundleManager.SetSourceLocalAssetBundleURL (TsPath.GetPathOfLocalAssetBundles ());
    }

    private void InitializeSourceURL_Server()
    {
        AssetBundleManager.SetSourceAssetBundleURL (AssetBundleManager.GetSourceAssetBundleURL ());
    }

    private void InitializeSourceURL()
    {
		AssetBundleManager.SetSourceAssetBundleURL (TsPath.GetURL_CDN ());
	}

    #region Internal
    public IEnumerator CheckLocalInitializer()
    {
        yield return null;
        // An existing initializer is kept as it is, and only a missing one is copied.
        if (ExistsInitializer())
            yield break;

        yield return StartCoroutine(CopyLocalInitializer());
        yield return null;
    }
    public bool ExistsInitializer()
    {
        string strBundleName = AssetBundles.Utility.GetPlatformName();
        return SGT.File.ExistsInitializer(strBundleName, TsMusicAssetType.AssetBundleInitializer);
    }

    public IEnumerator CopyLocalInitializer()
    {        
        string strBundleName = AssetBundles.Utility.GetPlatformName();

        yield return null;
        // The bundle is copied before its manifest, each copy finishing before the next starts.
        yield return StartCoroutine(SGT.File.CopyLocalInitializer(strBundleName, TsMusicAssetType.AssetBundleInitializer));

        yield return null;

        yield return StartCoroutine(SGT.File.CopyLocalInitializer_Manifest(strBundleName, TsMusicAssetType.AssetBundleInitializer));

        yield return null;
    }

    public void DownloadInitializer()
	{
        // Set before the check starts so the wait loop in Initialize_Server cannot see a stale
        // finished state and skip the download.
        m_eTsDownloadEvents = TsDownloadEvents.InProgress;
       
        string strBundleName = AssetBundles.Utility.GetPlatformName();

        SGT.File.CheckLatestInitializer(OnVersionCheckCallback, strBundleName, TsMusicAssetType.AssetBundleInitializer);
    }

    private void OnVersionCheckCallback(bool isLatest )
    {
        Debug.LogFormat("TestDownloadFiles OnVersionCheckCallback  IsLatest( {0} )", isLatest);

        string strBundleName = AssetBundles.Utility.GetPlatformName();
        
        if (!isLatest)
        {
            SGT.File.DownloadAssetBundleInitializer(OnDownloadEvent, strBundleName, TsMusicAssetType.AssetBundleInitializer, 0f);
        }
        else
        {
            // An up-to-date initializer needs no download, and this value ends the wait loop so
            // the local copy is used.
            m_eTsDownloadEvents = TsDownloadEvents.Failed;
        }        
    }

    private void OnDownloadEvent(TsDownloadEvents callbackEvent, int progress)
    {
        Debug.LogFormat("TestDownloadFiles Download Event( {0} ), progress ( {1} )", callbackEvent, progress);

        // Every event is stored, so progress reports keep the state at InProgress until Succeeded
        // or Failed arrives.
        m_eTsDownloadEvents = callbackEvent;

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

    private IEnumerator CheckInternetConnection()
    {
        m_eTsDownloadEvents = TsDownloadEvents.InProgress;

        WWW www = new WWW("http://google.com");
        yield return www;
        // Any request error counts as no connection.
        if (www.error != null)
        {
            m_eTsDownloadEvents = TsDownloadEvents.Failed;
        }
        else
        {
            m_eTsDownloadEvents = TsDownloadEvents.Succeeded;
        }
    }
    #endregion

}
