/*
 * Keeps a table from each popup kind to a panel assigned in the inspector and routes every open,
 * close and Escape request through it. Initialize builds the table once and hides all panels, and
 * it runs from Awake, from Reset or first thing in any open or lookup call. Each OpenPopup
 * overload looks up the panel, calls SetBlur and then passes the caller's callbacks and data to
 * the matching SetPopup overload on that panel. Update and ClosePopup both close panels by
 * invoking the panel's OnUIEventCancel, so the panel's own cancel handling runs either way.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TsUITourPopupManager : MonoBehaviour
{
    /// <summary>
    /// Exit and Max have no entry in the table, and neither has None, so asking to open or look up
    /// any of these three fails the ContainsKey assertion and then throws KeyNotFoundException from
    /// the indexer.
    /// </summary>
    public enum eOutGamePopup
    {
        None = 0,
        Exit,

        Ok,
        OkCancel,
        SelectMusic,
        StoreMusic_Detail,
        StoreMusic_Download,
        StoreMusic_DownloadAll_MusicItem,
        StoreMusic_DownloadAll_Package,
        StoreOffline,
        Ok_Store,
        OkCancel_Store,
        TourRanking,
        TourHelp,
        Max,
    }
    
    eOutGamePopup m_eCurrentMenu = eOutGamePopup.None;
    
    /// <summary>
    /// Guard so the table is filled only once; without it a second Initialize would call Add again
    /// after Clear, re-hiding every open panel.
    /// </summary>
    bool m_bInitialized = false;

    public TsUIOutGamePopupManager_Ok m_cTsUIOutGamePopupManager_Ok = null;
    public TsUIOutGamePopupManager_OkCancel m_cTsUIOutGamePopupManager_OkCancel = null;
    public TsUIOutGamePopupManager_StoreMusic_Detail m_cTsUIOutGamePopupManager_StoreMusic_Detail = null;
    public TsUIOutGamePopupManager_StoreMusic_Download m_cTsUIOutGamePopupManager_StoreMusic_Download = null;
    public TsUIOutGamePopupManager_StoreMusic_DownloadAll_MusicItem m_cTsUIOutGamePopupManager_StoreMusic_DownloadAll_MusicItem = null;
    public TsUIOutGamePopupManager_StoreMusic_DownloadAll_Package m_cTsUIOutGamePopupManager_StoreMusic_DownloadAll_Package = null;
    public TsUIOutGamePopupManager_StoreOffline m_cTsUIOutGamePopupManager_StoreOffline = null;
    /// <summary>
    /// Ok_Store and OkCancel_Store reuse the Ok and OkCancel panel types but hold separate
    /// instances, so they get their own table entries and keep their own state.
    /// </summary>
    public TsUIOutGamePopupManager_Ok m_cTsUIOutGamePopupManager_Ok_Store = null;
    public TsUIOutGamePopupManager_OkCancel m_cTsUIOutGamePopupManager_OkCancel_Store = null;
    public TsUITourPopupManager_SelectMusic m_cTsUITourPopupManager_SelectMusic = null;
    public TsUITourPopupManager_TourCommonRanking m_cTsUITourPopupManager_TourCommonRanking = null;
    public TsUITourPopupManager_TourHelp m_cTsUITourPopupManager_TourHelp = null;

    [SerializeField]
    private TSSuperBlurShot m_bluerEffect;

    private System.Action m_onOK;
    private System.Action m_onCancel;
    private System.Action m_onExtend_1;

    /// <summary>
    /// Filled by Initialize from the public panel fields; values may be null when a field was left
    /// unassigned, since Dictionary accepts null values.
    /// </summary>
    private Dictionary<eOutGamePopup, TsUIOutGamePopupManager_Base> m_dicOutGamePopupList = new Dictionary<eOutGamePopup, TsUIOutGamePopupManager_Base>();
    
    void Awake()
    {
        Initialize();
    }

    void OnEnable()
    {

    }

    void OnDisable()
    {
    
    }
    
    /// <summary>
    /// Skips input handling when the component's object or one of its parents is inactive, so
    /// Escape only closes popups while the manager is visible.
    /// </summary>
    void Update()
    {
        if( null == this.gameObject || false == this.gameObject.activeInHierarchy )
        {
            return;
        }
        
        // Escape is consumed only when some panel is open; otherwise the key press is left alone
        // for other handlers.
        if( Input.GetKeyDown( KeyCode.Escape ) && true == IsActiveAnyPopup() )
        {
            OnCloseSelectedOne();
        }
    }
    
    /// <summary>
    /// Closes just one panel per key press: the first active one met while enumerating the table,
    /// then it stops. With two panels open, Escape must be pressed twice. Reads gameObject on every
    /// entry it reaches, so each panel field needs to be assigned.
    /// </summary>
    void OnCloseSelectedOne()
    {
        var iter = m_dicOutGamePopupList.GetEnumerator();
        while( iter.MoveNext() )
        {
            if( iter.Current.Value.gameObject.activeInHierarchy )
            {
                // SendMessage with DontRequireReceiver means a panel with no OnUIEventCancel
                // method is skipped silently instead of logging an error.
                iter.Current.Value.SendMessage( "OnUIEventCancel", SendMessageOptions.DontRequireReceiver );
                break;
            }
        }
    }
    
    void Initialize()
    {
        if( true == m_bInitialized )
        {
            return;
        }

        // Clear before the Adds; Add throws on a duplicate key, so the table must start empty.
        m_dicOutGamePopupList.Clear();
        m_dicOutGamePopupList.Add(eOutGamePopup.Ok, m_cTsUIOutGamePopupManager_Ok);
        m_dicOutGamePopupList.Add(eOutGamePopup.OkCancel, m_cTsUIOutGamePopupManager_OkCancel);
        m_dicOutGamePopupList.Add(eOutGamePopup.StoreMusic_Detail, m_cTsUIOutGamePopupManager_StoreMusic_Detail);
        m_dicOutGamePopupList.Add(eOutGamePopup.StoreMusic_Download, m_cTsUIOutGamePopupManager_StoreMusic_Download);
        m_dicOutGamePopupList.Add(eOutGamePopup.StoreMusic_DownloadAll_MusicItem, m_cTsUIOutGamePopupManager_StoreMusic_DownloadAll_MusicItem);
        m_dicOutGamePopupList.Add(eOutGamePopup.StoreMusic_DownloadAll_Package, m_cTsUIOutGamePopupManager_StoreMusic_DownloadAll_Package);
        m_dicOutGamePopupList.Add(eOutGamePopup.StoreOffline, m_cTsUIOutGamePopupManager_StoreOffline);
        m_dicOutGamePopupList.Add(eOutGamePopup.Ok_Store, m_cTsUIOutGamePopupManager_Ok_Store);
        m_dicOutGamePopupList.Add(eOutGamePopup.OkCancel_Store, m_cTsUIOutGamePopupManager_OkCancel_Store);
        m_dicOutGamePopupList.Add(eOutGamePopup.SelectMusic, m_cTsUITourPopupManager_SelectMusic);
        m_dicOutGamePopupList.Add(eOutGamePopup.TourRanking, m_cTsUITourPopupManager_TourCommonRanking);
        m_dicOutGamePopupList.Add(eOutGamePopup.TourHelp, m_cTsUITourPopupManager_TourHelp);

        // None matches no key, so every assigned panel is switched off and the manager starts with
        // nothing shown.
        ActivatePopup(eOutGamePopup.None);
        
        m_bInitialized = true;
    }
    
    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor; because of the
    /// initialized flag it does nothing after the first Initialize.
    /// </summary>
    void Reset()
    {
        Initialize();
    }


    
    /// <summary>
    /// True as soon as one panel's object is active in the hierarchy; an inactive parent counts as
    /// closed even if the panel itself is switched on.
    /// </summary>
    public bool IsActiveAnyPopup()
    {
        var iter = m_dicOutGamePopupList.GetEnumerator();
        while( iter.MoveNext() )
        {
            if( iter.Current.Value.gameObject.activeInHierarchy )
            {
                return true;
            }
        }
        
        return false;
    }
    
    /// <summary>
    /// Sets the same active state on every panel object; unlike ActivatePopup it has no null check
    /// for unassigned panels.
    /// </summary>
    void ActivateAll(bool _bActive)
    {
        var iter = m_dicOutGamePopupList.GetEnumerator();
        while( iter.MoveNext() )
        {
            TsUtil.Activate( iter.Current.Value.gameObject , _bActive );
        }
    }

    /// <summary>
    /// Exclusive show: the panel under the given key is switched on and every other assigned panel
    /// off. A null entry is logged and left out, so one missing panel does not stop the others from
    /// being set.
    /// </summary>
    void ActivatePopup(eOutGamePopup _eOutGamePopup)
    {
        var iter = m_dicOutGamePopupList.GetEnumerator();
        while( iter.MoveNext() )
        {
            if(null == iter.Current.Value)
            {
                Debug.LogError("Not Found ActivatePopup");
            }
            else if( iter.Current.Key == _eOutGamePopup )
            {
                TsUtil.Activate( iter.Current.Value.gameObject , true );
            }
            else
            {
                TsUtil.Activate( iter.Current.Value.gameObject , false );
            }
        }
    }

    /// <summary>
    /// Closes by calling the panel's cancel handler directly rather than just hiding it, so any
    /// cancel callback it holds runs too. Kinds with no entry, or with a null panel, do nothing
    /// beyond the error log.
    /// </summary>
    public void ClosePopup(eOutGamePopup _eOutGamePopup)
    {
        foreach (KeyValuePair<eOutGamePopup, TsUIOutGamePopupManager_Base> item in m_dicOutGamePopupList)
        {
            if (null == item.Value)
            {
                Debug.LogError("Not Found ActivatePopup");
                continue;
            }

            if (item.Key == _eOutGamePopup)
            {
                item.Value.OnUIEventCancel();
                break;
            }
        }
    }

    /// <summary>
    /// Gives callers the panel itself for settings the OpenPopup overloads do not cover; it returns
    /// null after logging when the inspector field was left empty.
    /// </summary>
    public TsUIOutGamePopupManager_Base GetPanelInstance(eOutGamePopup _ePopup)
    {
        const bool SUCCESS = true;

        // Makes the lookup valid even when called before Awake has run.
        Initialize();

        Debug.Assert(null != m_dicOutGamePopupList);
        // Debug.Assert only logs in development builds and does not stop execution; the indexer
        // below still throws for an unknown kind.
        Debug.Assert(SUCCESS == m_dicOutGamePopupList.ContainsKey(_ePopup));

        if (m_dicOutGamePopupList[_ePopup] == null)
        {
            Debug.LogError(string.Format("OpenPopup {0} is Null", _ePopup));
            return null;
        }
        return m_dicOutGamePopupList[_ePopup];
    }

    /// <summary>
    /// Callbacks default to null, so a panel receives null for any button the caller does not wire
    /// up.
    /// </summary>
    public void OpenPopup(eOutGamePopup _ePopup, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        const bool SUCCESS = true;
        
        Initialize();

        Debug.Assert(null != m_dicOutGamePopupList);
        Debug.Assert(SUCCESS == m_dicOutGamePopupList.ContainsKey(_ePopup));
        
        if (m_dicOutGamePopupList[_ePopup] == null)
        {
            Debug.LogError(string.Format("OpenPopup {0} is Null", _ePopup));
            return;
        }

        SetBlur(m_dicOutGamePopupList[_ePopup]);
        m_dicOutGamePopupList[_ePopup].SetPopup(_onOK , _onCancel , _onExtend_1);
    }

    /// <summary>
    /// Same steps as the plain overload, but the OK callback takes a string, used by panels that
    /// give back text on confirm.
    /// </summary>
    public void OpenPopup(eOutGamePopup _ePopup, System.Action<string> _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        const bool SUCCESS = true;

        Initialize();

        Debug.Assert(null != m_dicOutGamePopupList);
        Debug.Assert(SUCCESS == m_dicOutGamePopupList.ContainsKey(_ePopup));

        if (m_dicOutGamePopupList[_ePopup] == null)
        {
            Debug.LogError(string.Format("OpenPopup {0} is Null", _ePopup));
            return;
        }

        SetBlur(m_dicOutGamePopupList[_ePopup]);
        m_dicOutGamePopupList[_ePopup].SetPopup(_onOK, _onCancel, _onExtend_1);
    }

    /// <summary>
    /// Message text goes straight to the panel's SetPopup along with the callbacks.
    /// </summary>
    public void OpenPopup(eOutGamePopup _ePopup, string _strMessage, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        const bool SUCCESS = true;
        
        Initialize();

        Debug.Assert(null != m_dicOutGamePopupList);
        Debug.Assert(SUCCESS == m_dicOutGamePopupList.ContainsKey(_ePopup));
        
        SetBlur(m_dicOutGamePopupList[_ePopup]);
        m_dicOutGamePopupList[_ePopup].SetPopup( _strMessage , _onOK , _onCancel , _onExtend_1 );
    }
    
    /// <summary>
    /// The item data is passed on by ref, so if SetPopup assigns a new value to it, the caller's
    /// variable is changed too.
    /// </summary>
    public void OpenPopup(eOutGamePopup _ePopup, ref TsMusicItemData _cMusicItemData, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null )
    {
        const bool SUCCESS = true;
        
        Initialize();

        Debug.Assert(null != m_dicOutGamePopupList);
        Debug.Assert(SUCCESS == m_dicOutGamePopupList.ContainsKey(_ePopup));
        
        SetBlur(m_dicOutGamePopupList[_ePopup]);
        m_dicOutGamePopupList[_ePopup].SetPopup( ref _cMusicItemData , _onOK , _onCancel , _onExtend_1 );
    }

    /// <summary>
    /// Adds a ranking type to the music item, passed to the panel's matching SetPopup overload.
    /// </summary>
    public void OpenPopup(eOutGamePopup _ePopup, ref TsMusicItemData _cMusicItemData, eRankingType type, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        const bool SUCCESS = true;

        Initialize();

        Debug.Assert(null != m_dicOutGamePopupList);
        Debug.Assert(SUCCESS == m_dicOutGamePopupList.ContainsKey(_ePopup));

        SetBlur(m_dicOutGamePopupList[_ePopup]);
        m_dicOutGamePopupList[_ePopup].SetPopup(ref _cMusicItemData, type, _onOK, _onCancel, _onExtend_1);
    }

    /// <summary>
    /// Store item data is forwarded by ref like the music item overload.
    /// </summary>
    public void OpenPopup(eOutGamePopup _ePopup, ref TsStoreMusicItemData _cStoreMusicItemData, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null )
    {
        const bool SUCCESS = true;

        Initialize();

        Debug.Assert(null != m_dicOutGamePopupList);
        Debug.Assert(SUCCESS == m_dicOutGamePopupList.ContainsKey(_ePopup));

        SetBlur(m_dicOutGamePopupList[_ePopup]);
        m_dicOutGamePopupList[_ePopup].SetPopup( ref _cStoreMusicItemData , _onOK , _onCancel , _onExtend_1 );
    }
    
    /// <summary>
    /// The list reference itself is handed over, so changes the panel makes to the list are seen by
    /// the caller.
    /// </summary>
    public void OpenPopup(eOutGamePopup _ePopup, List<TsMusicItemData> _listMusicItemDataList, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        const bool SUCCESS = true;
        
        Initialize();

        Debug.Assert(null != m_dicOutGamePopupList);
        Debug.Assert(SUCCESS == m_dicOutGamePopupList.ContainsKey(_ePopup));

        SetBlur(m_dicOutGamePopupList[_ePopup]);
        m_dicOutGamePopupList[_ePopup].SetPopup( _listMusicItemDataList , _onOK , _onCancel , _onExtend_1 );
    }
    
    /// <summary>
    /// Package data is forwarded by ref, like the other item overloads.
    /// </summary>
    public void OpenPopup(eOutGamePopup _ePopup, ref TsStorePackageItemData _cStorePackageItemData, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        const bool SUCCESS = true;
        
        Initialize();

        Debug.Assert(null != m_dicOutGamePopupList);
        Debug.Assert(SUCCESS == m_dicOutGamePopupList.ContainsKey(_ePopup));

        SetBlur(m_dicOutGamePopupList[_ePopup]);
        m_dicOutGamePopupList[_ePopup].SetPopup( ref _cStorePackageItemData , _onOK , _onCancel , _onExtend_1 );
    }

    /// <summary>
    /// Avatar data is forwarded by ref through the same lookup steps.
    /// </summary>
    public void OpenPopup(eOutGamePopup _ePopup, ref TsAvatarItemData _cAvatarItemData, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        const bool SUCCESS = true;

        Initialize();

        Debug.Assert(null != m_dicOutGamePopupList);
        Debug.Assert(SUCCESS == m_dicOutGamePopupList.ContainsKey(_ePopup));

        SetBlur(m_dicOutGamePopupList[_ePopup]);
        m_dicOutGamePopupList[_ePopup].SetPopup(ref _cAvatarItemData, _onOK, _onCancel, _onExtend_1);
    }

    /// <summary>
    /// Follows the same lookup steps as OpenPopup but calls the panel's OpenWebView with the URL
    /// instead of SetPopup.
    /// </summary>
    public void OpenWebView(eOutGamePopup _ePopup, string _strURL, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        const bool SUCCESS = true;

        Initialize();

        Debug.Assert(null != m_dicOutGamePopupList);
        Debug.Assert(SUCCESS == m_dicOutGamePopupList.ContainsKey(_ePopup));

        SetBlur(m_dicOutGamePopupList[_ePopup]);
        m_dicOutGamePopupList[_ePopup].OpenWebView(_strURL, _onOK, _onCancel, _onExtend_1);
    }

    /// <summary>
    /// Called before every SetPopup and OpenWebView call with the panel being opened.
    /// </summary>
    void SetBlur( TsUIOutGamePopupManager_Base basePopup )
    {
    }
}
