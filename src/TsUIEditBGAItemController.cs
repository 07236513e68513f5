/*
 * Shows one music entry in a background-video edit list: thumbnail, title, musician, extra badge,
 * per-difficulty results, a select toggle and either a download or a delete button. SetInfo stores
 * the item data and fills every widget. The thumbnail loads asynchronously through SGT.Data from
 * streaming assets, a local bundle or the server, and then fades in. Loading is deferred while the
 * object is inactive and resumed in OnEnable. The toggle and button handlers write back to the
 * item data and report through static events, so one subscriber hears from every item.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TsUIEditBGAItemController : MonoBehaviour
{
    #region [Delegate]
    public delegate void OnToggleEventSelectDelegate(int _iMusicIndex, bool _bActive);
    public delegate void OnDownloadBGADelegate(TsMusicItemData _cMusicItemData);
    public delegate void OnDeleteBGADelegate(TsMusicItemData _cMusicItemData);
    #endregion
    #region [Event]
    public static event OnToggleEventSelectDelegate OnToggleEventSelect;
    public static event OnDownloadBGADelegate OnDownloadBGAEvent;
    public static event OnDeleteBGADelegate OnDeleteBGAEvent;
    #endregion

    #region [SerializeField]

    public GameObject m_goSelected;
    public UITexture m_textureThumbnail;
    public UILabel m_labelTitle;
    public UILabel m_labelMusicion;
    public TsUIMusicItemResultController m_cTsUIMusicItemResultController_Basic;
    public TsUIMusicItemResultController m_cTsUIMusicItemResultController_Pro;
    public TsUIMusicItemResultController m_cTsUIMusicItemResultController_Legend;
    public TsUIMusicItemResultController m_cTsUIMusicItemResultController_Extra;
    public GameObject m_goExtra;
    public UIToggle m_toggleSelect;
    public GameObject m_goDownloadBGA;
    public GameObject m_goDeleteBGA;
    #endregion
    #region [Private Member Variable]
    /// <summary>
    /// Null means no item is set, and Refresh and the UI handlers then return early. OnCheckSelect
    /// writes m_bSelected back into this object.
    /// </summary>
    private TsMusicItemData m_cMusicItemData;

    /// <summary>
    /// Set when SetThumbnail runs while the object is inactive, so that OnEnable retries the load.
    /// A finished load clears it.
    /// </summary>
    private bool m_bDelayedLoadTexture;

    /// <summary>
    /// Handle returned by SGT.Data for the bundle load. It is stopped through SGT.Data, separately
    /// from this object's own coroutines.
    /// </summary>
    Coroutine m_coLoadTexture;
    #endregion


    #region [Mono]
    void Start ()
    {
	}

	void OnEnable()
    {
        // OnDisable clears both the flag and the data, so this is true only if SetInfo ran after
        // the last disable.
        if (m_bDelayedLoadTexture)
        {
            SetThumbnail(m_cMusicItemData);
        }
    }

    void OnDisable()
    {
        StopAllCoroutines();

        // After a disable the item needs SetInfo again before Refresh or any UI handler does
        // anything.
        m_cMusicItemData = null;
        m_bDelayedLoadTexture = false;

        if (null != m_coLoadTexture && TsMonoSingleton<TsDataManagerSGT>.Exists)
        {
            SGT.Data.StopCoroutine(m_coLoadTexture);
        }
    }
    #endregion


    public void Refresh()
    {
        if (null == m_cMusicItemData)
        {
            return;
        }

        SetCheckSelected(m_cMusicItemData.m_bSelected);
    }
    
    public void SetInfo(TsMusicItemData _cMusicItemData)
    {
        // Cancels the previous item's load first, so its completion callback does not overwrite
        // the new item's texture.
        if (null != m_coLoadTexture && TsMonoSingleton<TsDataManagerSGT>.Exists)
        {
            SGT.Data.StopCoroutine(m_coLoadTexture);
        }

        m_cMusicItemData = _cMusicItemData;

        if (null == m_cMusicItemData)
        {
            return;
        }

        SetEditMusic();
    }
    
    void SetEditMusic()
    {
        if (null == m_cMusicItemData)
        {
            return;
        }

        SetThumbnail(m_cMusicItemData);
        SetTitle(m_cMusicItemData.m_strTitle);
        SetMusician(m_cMusicItemData.m_strMusician);
        SetExtra(m_cMusicItemData.bIsExtra);
        SetButton(m_cMusicItemData.m_bIsHaveBGAFile);

        // Saved results are looked up by music index. If the lookup yields null, SetResult shows
        // no grades.
        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
        UserMusicData cUserMusicData = cUserMusicTable.GetUserMusicData(m_cMusicItemData.m_iMusicIndex);
        SetResult(cUserMusicData);

        SetCheckSelected(m_cMusicItemData.m_bSelected);
    }
    void SetThumbnail(TsMusicItemData _cMusicItemData)
    {
        Debug.Assert(null != m_textureThumbnail);



        if (null != m_coLoadTexture && TsMonoSingleton<TsDataManagerSGT>.Exists)
        {
            SGT.Data.StopCoroutine(m_coLoadTexture);
        }

        
        
        // String-based StopCoroutine only stops coroutines started by name, which is how both of
        // these are started in this class.
        StopCoroutine("LoadAsyncTexture_Server");
        StopCoroutine("TweenAlphaThumnail");

        // Hides the previous texture until the new one arrives; TweenAlphaThumnail later fades in
        // from the same 0.01.
        m_textureThumbnail.alpha = 0.01f;

        // A coroutine cannot start on an inactive object, so the load waits for OnEnable.
        if (false == gameObject.activeInHierarchy)
        {
            m_bDelayedLoadTexture = true;

            return;
        }



        if (_cMusicItemData.m_eMusicLoadType == eMusicLoadType.Resource)
        {
            LoadAsyncTexture_StreamingAssetsAssetBundle();
        }
        else
        {
            // Only these three load types are handled; any other type starts no load and leaves
            // the thumbnail hidden.
            switch (SGT.Global.ResourceLoadType)
            {
                case eResourceLoadType.Local_Resource:
                    LoadAsyncTexture_StreamingAssetsAssetBundle();
                    break;

                case eResourceLoadType.Local_AssetBundle:
                case eResourceLoadType.Server_AssetBundle:
                    // When online, a music file set found locally loads from disk and anything
                    // else is fetched from the server. When offline, the local bundle is used
                    // regardless. ExistsMusicAllType takes the item by ref.
                    if (false == SGT.Global.UseOfflineMode)
                    {
                        if (SGT.File.ExistsMusicAllType(ref _cMusicItemData) == true)
                        {
                            LoadAsyncTexture_LocalAssetBundle();
                        }
                        else
                        {
                            StartCoroutine("LoadAsyncTexture_Server", _cMusicItemData);
                        }
                    }
                    else
                    {
                        LoadAsyncTexture_LocalAssetBundle();
                    }
                    break;
            }
        }
    }
    void LoadAsyncTexture_StreamingAssetsAssetBundle()
    {
        string strTextureName = TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.WideImage, m_cMusicItemData.m_strThumbnail);
        string strTexturePath = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.WideImage, m_cMusicItemData.m_strThumbnail);

        m_coLoadTexture = SGT.Data.LoadAsync_AssetBundleByStreamingAssetsCoroutine<Texture>(strTexturePath, strTextureName, OnCompleteThumbnail);
    }
    void LoadAsyncTexture_LocalAssetBundle()
    {
        string strTextureName = TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.WideImage, m_cMusicItemData.m_strThumbnail);
        string strTexturePath = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.WideImage, m_cMusicItemData.m_strThumbnail);

        m_coLoadTexture = SGT.Data.LoadAsync_ForceLocalAssetBundleCoroutine<Texture>(strTexturePath, strTextureName, OnCompleteThumbnail);
    }
    /// <summary>
    /// Waits for the asset bundle manager's server setup before building a path of the form music
    /// path/thumbnail/prefix+thumbnail.
    /// </summary>
    IEnumerator LoadAsyncTexture_Server(TsMusicItemData _cMusicItemData)
    {
        yield return StartCoroutine(TsMonoSingleton<TsAssetBundleManagerSGT>.Instance.Initialize_Server());

        string strTextureName = string.Format("{0}{1}", TsPath.GetPrefixInMusic(TsMusicAssetType.WideImage), m_cMusicItemData.m_strThumbnail);
        string strTexturePath = string.Format("{0}/{1}/{2}", TsPath.GetPathOfMusic(), m_cMusicItemData.m_strThumbnail, strTextureName);

        m_coLoadTexture = SGT.Data.LoadAsync_ForceServerAssetBundleCoroutine<Texture>(strTexturePath, strTextureName, OnCompleteThumbnail);
    }
    /// <summary>
    /// Clears the handle so that later SetThumbnail or OnDisable calls do not try to stop a
    /// finished load.
    /// </summary>
    void OnCompleteThumbnail(Texture _cTexture)
    {
        if (null != m_coLoadTexture)
        {
            m_coLoadTexture = null;
        }

        if (null == m_textureThumbnail)
        {
            return;
        }

        m_textureThumbnail.mainTexture = _cTexture;

        // A completed load ends any deferral, and the fade restarts from 0.01 even if one is
        // already running.
        m_bDelayedLoadTexture = false;

        StopCoroutine("TweenAlphaThumnail");
        StartCoroutine("TweenAlphaThumnail");
    }
    IEnumerator TweenAlphaThumnail()
    {
        Debug.Assert(null != m_textureThumbnail);

        m_textureThumbnail.alpha = 0.01f;

        // Alpha rises by twice the frame time, so the fade takes about half a second. At 60 frames
        // per second each frame adds about 0.033, and alpha reaches 1 after roughly 30 frames. The
        // final frame may overshoot, so alpha is set to exactly 1 afterwards.
        while (m_textureThumbnail.alpha < 1.0f)
        {
            m_textureThumbnail.alpha += Time.deltaTime * 2.0f;

            yield return null;
        }

        m_textureThumbnail.alpha = 1.0f;
    }

    void SetTitle(string _strTitle)
    {
        Debug.Assert(null != m_labelTitle);

        m_labelTitle.text = string.Format("[b]{0}[/b]", _strTitle);
    }
    void SetMusician(string _strMusician)
    {
        Debug.Assert(null != m_labelMusicion);

        m_labelMusicion.text = string.Format("[b]{0}[/b]", _strMusician);
    }
    void SetExtra(bool _bIsExtra)
    {
        Debug.Assert(null != m_goExtra);

        TsUtil.Activate(m_goExtra, _bIsExtra);
    }
    void SetButton(bool _bIsHaveBGAFile)
    {
        Debug.Assert(null != m_goDownloadBGA);
        Debug.Assert(null != m_goDeleteBGA);

        // Exactly one button shows: download when no BGA file is present, delete when one is.
        TsUtil.Activate(m_goDownloadBGA, !_bIsHaveBGAFile);
        TsUtil.Activate(m_goDeleteBGA, _bIsHaveBGAFile);
    }
    void SetResult(UserMusicData _cUserMusicData)
    {
        Debug.Assert(null != m_cTsUIMusicItemResultController_Basic);
        Debug.Assert(null != m_cTsUIMusicItemResultController_Pro);
        Debug.Assert(null != m_cTsUIMusicItemResultController_Legend);
        Debug.Assert(null != m_cTsUIMusicItemResultController_Extra);

        // Grade slots 1 to 4 feed Basic, Pro, Legend and Extra in that order. Without saved data,
        // all four show no grade and no combo.
        if (null != _cUserMusicData)
        {
            m_cTsUIMusicItemResultController_Basic.SetResult(   _cUserMusicData.eMusicCompleteGrade_1,  _cUserMusicData.eMusicComboGrade_1);
            m_cTsUIMusicItemResultController_Pro.SetResult(     _cUserMusicData.eMusicCompleteGrade_2,  _cUserMusicData.eMusicComboGrade_2);
            m_cTsUIMusicItemResultController_Legend.SetResult(  _cUserMusicData.eMusicCompleteGrade_3,  _cUserMusicData.eMusicComboGrade_3);
            m_cTsUIMusicItemResultController_Extra.SetResult(   _cUserMusicData.eMusicCompleteGrade_4,  _cUserMusicData.eMusicComboGrade_4);
        }
        else
        {
            m_cTsUIMusicItemResultController_Basic.SetResult(   eGrade.None, eComboGrade.None);
            m_cTsUIMusicItemResultController_Pro.SetResult(     eGrade.None, eComboGrade.None);
            m_cTsUIMusicItemResultController_Legend.SetResult(  eGrade.None, eComboGrade.None);
            m_cTsUIMusicItemResultController_Extra.SetResult(   eGrade.None, eComboGrade.None);
        }
    }
    void SetCheckSelected(bool _bActive)
    {
        Debug.Assert(null != m_toggleSelect);

        m_toggleSelect.value = _bActive;
    }
    void OnCheckSelect(bool _bActive)
    {
        Debug.Assert(null != m_toggleSelect);

        if (null == m_cMusicItemData)
        {
            return;
        }

        // The new value is stored before the event fires, so handlers and later Refresh calls both
        // see it.
        m_cMusicItemData.m_bSelected = _bActive;

        if (OnToggleEventSelect != null)
        {
            OnToggleEventSelect(m_cMusicItemData.m_iMusicIndex, m_cMusicItemData.m_bSelected);
        }
    }

    void OnRefresh()
    {
        Debug.Assert(null != m_cMusicItemData);

        SetCheckSelected(m_cMusicItemData.m_bSelected);
    }

    void OnEventDownloadBGA()
    {
        if (null == m_cMusicItemData)
        {
            return;
        }

        if (OnDownloadBGAEvent != null)
        {
            OnDownloadBGAEvent(m_cMusicItemData);
        }
    }
    void OnEventDeleteBGA()
    {
        if (null == m_cMusicItemData)
        {
            return;
        }

        if (OnDeleteBGAEvent != null)
        {
            OnDeleteBGAEvent(m_cMusicItemData);
        }
    }


    #region [UI Event]
    public void OnUIEventSelect(bool _bActive)
    {
        Debug.Log("OnUIEventSelect()");

        OnCheckSelect(_bActive);
    }
    public void OnUIEventDownloadBGA()
    {
        Debug.Log("OnUIEventDownloadBGA()");

        OnEventDownloadBGA();
    }
    public void OnUIEventDeleteBGA()
    {
        Debug.Log("OnUIEventDeleteBGA()");

        OnEventDeleteBGA();
    }
    #endregion
}
