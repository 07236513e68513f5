/*
 * Manages the pop-up panels of the multiplayer screen, keyed by eOutGamePopup, so callers open or
 * close a panel by enum value. Initialize fills the dictionary once from the inspector-assigned
 * panel fields and hides every panel. Every public entry point calls Initialize first, so they can
 * run before Awake. The OpenPopup overloads pass the payload and callbacks to the chosen panel's
 * SetPopup, which shows it. Update sends a cancel message to one visible panel each time Escape is
 * pressed.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class TsUIMultiPlayPopupManager : MonoBehaviour {
    /// <summary>
    /// Only the values registered in Initialize can be opened. None, Exit and Max have no panel, so
    /// passing them to OpenPopup fails the ContainsKey assertion and then throws
    /// KeyNotFoundException at the dictionary indexer.
    /// </summary>
    public enum eOutGamePopup {
        None = 0,
        Exit,

        Ok,
        OkCancel,
        StoreMusic_Detail,
        StoreMusic_Download,
        StoreMusic_DownloadAll_MusicItem,
        StoreMusic_DownloadAll_Package,
        StoreOffline,
        Ok_Store,
        OkCancel_Store,
        UserProfile,

        SelectMusic,
        CreateRoom,
        WaitRoom,
        JoinPassRoom,
        Max
    };

    //====================
    // Variables.
    //====================
    private eOutGamePopup m_eCurrentMenu = eOutGamePopup.None;
    /// <summary>
    /// Set at the end of Initialize so later calls from Awake, Reset, GetPanelInstance or any
    /// OpenPopup return at once.
    /// </summary>
    private bool m_bInitialized;
    /// <summary>
    /// Filled only in Initialize. A value is null when its inspector field was left empty;
    /// ActivatePopup, ClosePopup, GetPanelInstance and some OpenPopup overloads check for that.
    /// </summary>
    private Dictionary<eOutGamePopup, TsUIOutGamePopupManager_Base> m_dicOutGamePopupList = new Dictionary<eOutGamePopup, TsUIOutGamePopupManager_Base>();

    public TsUIOutGamePopupManager_Ok m_cTsUIOutGamePopupManager_Ok;
    public TsUIOutGamePopupManager_OkCancel m_cTsUIOutGamePopupManager_OkCancel;
    public TsUIOutGamePopupManager_StoreMusic_Detail m_cTsUIOutGamePopupManager_StoreMusic_Detail;
    public TsUIOutGamePopupManager_StoreMusic_Download m_cTsUIOutGamePopupManager_StoreMusic_Download;
    public TsUIOutGamePopupManager_StoreMusic_DownloadAll_MusicItem m_cTsUIOutGamePopupManager_StoreMusic_DownloadAll_MusicItem;
    public TsUIOutGamePopupManager_StoreMusic_DownloadAll_Package m_cTsUIOutGamePopupManager_StoreMusic_DownloadAll_Package;
    public TsUIOutGamePopupManager_StoreOffline m_cTsUIOutGamePopupManager_StoreOffline;
    /// <summary>
    /// Has the same component type as m_cTsUIOutGamePopupManager_Ok but is a separate panel,
    /// registered under its own key Ok_Store.
    /// </summary>
    public TsUIOutGamePopupManager_Ok m_cTsUIOutGamePopupManager_Ok_Store;
    public TsUIOutGamePopupManager_OkCancel m_cTsUIOutGamePopupManager_OkCancel_Store;
    public TsUIOutGamePopupManager_UserProfile m_cTsUIOutGamePopupManager_UserProfile;

    // select music
    public TsUIMultiPlayPopupManager_SelectMusic m_cTsUIMultyPlayPopupManager_SelectMusic;

    // Create Room
    public TsUIMultiPlayPopupManager_CreateRoom m_cTsUIMultiPlayPopupManager_CreateRoom;

    // Join Room
    public TsUIMultiPlayPopupManager_JoinPassRoom m_cTsUIMultiPlayPopupManager_JoinPassRoom;

    // wait
    public TsUIMultiPlayPopupManager_WaitRoom m_cTsUIMultiPlayPopupManager_WaitRoom;

    //------------------
    // blur effect
    [SerializeField]
    private TSSuperBlurShot m_bluerEffect;
    //------------------

    private System.Action m_onOK = null;
    private System.Action m_onCancel = null;
    private System.Action m_onExtend_1 = null;

    private void Awake() {
        Initialize();
    }
    void OnEnable() {
    }

    void OnDisable() {
    }

    private void Update() {
        // Returns early while this manager is inactive, so Escape is ignored while the multiplayer
        // screen is hidden.
        if (gameObject == null || gameObject.activeInHierarchy == false) {
            return;
        }

        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (IsActiveAnyPopup()) {
                // One press cancels one panel. With two panels open, a second press is needed for
                // the other.
                OnCloseSelectedOne();
            }
        }
    }

    /// <summary>
    /// Stops at the first active panel the enumeration reaches, so only one panel gets the cancel
    /// message.
    /// </summary>
    private void OnCloseSelectedOne() {
        var Enumerator = m_dicOutGamePopupList.GetEnumerator();
        while (Enumerator.MoveNext()) {
            if (Enumerator.Current.Value.gameObject.activeInHierarchy) {
                // DontRequireReceiver means a panel without an OnUIEventCancel method is skipped
                // silently instead of logging an error.
                Enumerator.Current.Value.SendMessage("OnUIEventCancel", SendMessageOptions.DontRequireReceiver);
                return;
            }
        }
    }

    private void Initialize() {
        if (m_bInitialized == true) {
            return;
        }

        // Add throws on a duplicate key, so the dictionary is cleared before it is filled again.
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
        m_dicOutGamePopupList.Add(eOutGamePopup.UserProfile, m_cTsUIOutGamePopupManager_UserProfile);

        m_dicOutGamePopupList.Add(eOutGamePopup.SelectMusic, m_cTsUIMultyPlayPopupManager_SelectMusic);
        m_dicOutGamePopupList.Add(eOutGamePopup.CreateRoom, m_cTsUIMultiPlayPopupManager_CreateRoom);
        m_dicOutGamePopupList.Add(eOutGamePopup.JoinPassRoom, m_cTsUIMultiPlayPopupManager_JoinPassRoom);
        m_dicOutGamePopupList.Add(eOutGamePopup.WaitRoom, m_cTsUIMultiPlayPopupManager_WaitRoom);

        // None is never a key, so this call deactivates every registered panel and the screen
        // starts with no popup showing.
        ActivatePopup(eOutGamePopup.None);

        m_bInitialized = true;
    }

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset, so the dictionary is
    /// also built there.
    /// </summary>
    private void Reset() {
        Initialize();
    }

    /// <summary>
    /// True as soon as one registered panel is active in the hierarchy. A panel whose parent is
    /// inactive counts as closed.
    /// </summary>
    public bool IsActiveAnyPopup() {
        var Enumerator = m_dicOutGamePopupList.GetEnumerator();
        while (Enumerator.MoveNext()) {
            if (Enumerator.Current.Value.gameObject.activeInHierarchy) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Shows or hides every registered panel together without checking for null entries.
    /// </summary>
    private void ActivateAll(bool _bActive) {
        var Enumerator = m_dicOutGamePopupList.GetEnumerator();
        while (Enumerator.MoveNext()) {
            TsUtil.Activate(Enumerator.Current.Value.gameObject, _bActive);
        }
    }

    /// <summary>
    /// Leaves exactly the panel under the given key active and turns all others off. A null entry
    /// is logged and skipped, so the remaining panels are still processed.
    /// </summary>
    private void ActivatePopup(eOutGamePopup _eOutGamePopup) {
        var Enumerator = m_dicOutGamePopupList.GetEnumerator();
        while (Enumerator.MoveNext()) {
            if (Enumerator.Current.Value == null) {
                Debug.LogError("Not Found ActivatePopup");
                continue;
            }

            if (Enumerator.Current.Key == _eOutGamePopup) {
                TsUtil.Activate(Enumerator.Current.Value.gameObject, true);
            }
            else {
                TsUtil.Activate(Enumerator.Current.Value.gameObject, false);
            }
        }
    }

    /// <summary>
    /// Only the panel under the given key gets a message. forced sends ClosePopup, which skips the
    /// panel's cancel handling. Otherwise OnUIEventCancel is sent, so the panel closes as if the
    /// user had cancelled.
    /// </summary>
    public void ClosePopup(eOutGamePopup _eOutGamePopup, bool forced = false) {
        foreach (var data in m_dicOutGamePopupList) {
            if (data.Value == null) {
                Debug.LogError("Not Found ActivatePopup");
                continue;
            }

            if (data.Key == _eOutGamePopup) {
                if (forced) {
                    data.Value.SendMessage("ClosePopup", SendMessageOptions.DontRequireReceiver);
                }
                else {
                    data.Value.SendMessage("OnUIEventCancel", SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    /// <summary>
    /// Returns the registered panel without showing it, or null when its inspector field is empty.
    /// </summary>
    public TsUIOutGamePopupManager_Base GetPanelInstance(eOutGamePopup _ePopup) {
        bool _bActive = true;
        Initialize();

        Debug.Assert(null != m_dicOutGamePopupList);
        // _bActive is always true, so this asserts that the key is registered.
        Debug.Assert(_bActive == m_dicOutGamePopupList.ContainsKey(_ePopup));

        if (m_dicOutGamePopupList[_ePopup] == null) {
            Debug.LogError(string.Format("OpenPopup {0} is Null", _ePopup));
            return null;
        }

        return m_dicOutGamePopupList[_ePopup];
    }

    /// <summary>
    /// Passes only the callbacks. In the panels shown here, SetPopup stores them and activates the
    /// panel itself, so no separate show call is needed.
    /// </summary>
    public void OpenPopup(eOutGamePopup _ePopup, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null) {
        bool _bActive = true;
        Initialize();

        Debug.Assert(null != m_dicOutGamePopupList);
        Debug.Assert(_bActive == m_dicOutGamePopupList.ContainsKey(_ePopup));

        if (m_dicOutGamePopupList[_ePopup] == null) {
            Debug.LogError(string.Format("OpenPopup {0} is Null", _ePopup));
            return;
        }

        m_dicOutGamePopupList[_ePopup].SetPopup(_onOK, _onCancel, _onExtend_1);
    }

    /// <summary>
    /// Same as the overload above, but the OK callback takes a string. That overload of SetPopup on
    /// the panel decides what string it passes.
    /// </summary>
    public void OpenPopup(eOutGamePopup _ePopup, System.Action<string> _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null) {
        bool _bActive = true;
        Initialize();

        Debug.Assert(null != m_dicOutGamePopupList);
        Debug.Assert(_bActive == m_dicOutGamePopupList.ContainsKey(_ePopup));

        if (m_dicOutGamePopupList[_ePopup] == null) {
            Debug.LogError(string.Format("OpenPopup {0} is Null", _ePopup));
            return;
        }

        m_dicOutGamePopupList[_ePopup].SetPopup(_onOK, _onCancel, _onExtend_1);
    }

    /// <summary>
    /// The message text goes to the panel together with the callbacks.
    /// </summary>
    public void OpenPopup(eOutGamePopup _ePopup, string _strMessage, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null) {
        bool _bActive = true;
        Initialize();

        Debug.Assert(null != m_dicOutGamePopupList);
        Debug.Assert(_bActive == m_dicOutGamePopupList.ContainsKey(_ePopup));

        m_dicOutGamePopupList[_ePopup].SetPopup(_strMessage, _onOK, _onCancel, _onExtend_1);
    }

    /// <summary>
    /// The item is passed by ref all the way to the panel's SetPopup, so a reassignment there also
    /// changes the caller's variable.
    /// </summary>
    public void OpenPopup(eOutGamePopup _ePopup, ref TsMusicItemData _cMusicItemData, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null) {
        bool _bActive = true;
        Initialize();

        Debug.Assert(null != m_dicOutGamePopupList);
        Debug.Assert(_bActive == m_dicOutGamePopupList.ContainsKey(_ePopup));

        m_dicOutGamePopupList[_ePopup].SetPopup(ref _cMusicItemData, _onOK, _onCancel, _onExtend_1);
    }

    /// <summary>
    /// Same as the overload above, plus an eRankingType that is passed on to the panel.
    /// </summary>
    public void OpenPopup(eOutGamePopup _ePopup, ref TsMusicItemData _cMusicItemData, eRankingType type, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null) {
        bool _bActive = true;
        Initialize();

        Debug.Assert(null != m_dicOutGamePopupList);
        Debug.Assert(_bActive == m_dicOutGamePopupList.ContainsKey(_ePopup));

        m_dicOutGamePopupList[_ePopup].SetPopup(ref _cMusicItemData, type, _onOK, _onCancel, _onExtend_1);
    }

    public void OpenPopup(eOutGamePopup _ePopup, ref TsStoreMusicItemData _cStoreMusicItemData, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null) {
        bool _bActive = true;
        Initialize();

        Debug.Assert(null != m_dicOutGamePopupList);
        Debug.Assert(_bActive == m_dicOutGamePopupList.ContainsKey(_ePopup));

        m_dicOutGamePopupList[_ePopup].SetPopup(ref _cStoreMusicItemData, _onOK, _onCancel, _onExtend_1);
    }

    /// <summary>
    /// The list is a reference type, so the panel works on the caller's list object, not a copy.
    /// </summary>
    public void OpenPopup(eOutGamePopup _ePopup, List<TsMusicItemData> _listMusicItemDataList, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null) {
        bool _bActive = true;
        Initialize();

        Debug.Assert(null != m_dicOutGamePopupList);
        Debug.Assert(_bActive == m_dicOutGamePopupList.ContainsKey(_ePopup));

        m_dicOutGamePopupList[_ePopup].SetPopup(_listMusicItemDataList, _onOK, _onCancel, _onExtend_1);
    }

    public void OpenPopup(eOutGamePopup _ePopup, ref TsStorePackageItemData _cStorePackageItemData, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null) {
        bool _bActive = true;
        Initialize();

        Debug.Assert(null != m_dicOutGamePopupList);
        Debug.Assert(_bActive == m_dicOutGamePopupList.ContainsKey(_ePopup));

        m_dicOutGamePopupList[_ePopup].SetPopup(ref _cStorePackageItemData, _onOK, _onCancel, _onExtend_1);
    }

    public void OpenPopup(eOutGamePopup _ePopup, ref TsAvatarItemData _cAvatarItemData, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null) {
        bool _bActive = true;
        Initialize();

        Debug.Assert(null != m_dicOutGamePopupList);
        Debug.Assert(_bActive == m_dicOutGamePopupList.ContainsKey(_ePopup));

        m_dicOutGamePopupList[_ePopup].SetPopup(ref _cAvatarItemData, _onOK, _onCancel, _onExtend_1);
    }

    /// <summary>
    /// Calls the panel's OpenWebView with the URL instead of SetPopup.
    /// </summary>
    public void OpenWebView(eOutGamePopup _ePopup, string _strURL, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null) {
        bool _bActive = true;
        Initialize();

        Debug.Assert(null != m_dicOutGamePopupList);
        Debug.Assert(_bActive == m_dicOutGamePopupList.ContainsKey(_ePopup));

        m_dicOutGamePopupList[_ePopup].OpenWebView(_strURL, _onOK, _onCancel, _onExtend_1);
    }

    /// <summary>
    /// Looks up an ITsPopupInputInterface&lt;T&gt; component on the panel's GameObject and hands it
    /// the data before SetPopup shows the panel. For example, opening JoinPassRoom with a string
    /// sets the room-name label first. With CreateRoom, the string goes to an empty SetInfo.
    /// </summary>
    public void OpenPopup<T>(eOutGamePopup _ePopup, T data, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null) {
        bool _bActive = true;
        Initialize();

        Debug.Assert(null != m_dicOutGamePopupList);
        Debug.Assert(_bActive == m_dicOutGamePopupList.ContainsKey(_ePopup));

        if (m_dicOutGamePopupList[_ePopup] == null) {
            Debug.LogError(string.Format("OpenPopup {0} is Null", _ePopup));
            return;
        }

        var input = m_dicOutGamePopupList[_ePopup].GetComponent<ITsPopupInputInterface<T>>();
        if (input != null)
            input.SetInfo(data);
        m_dicOutGamePopupList[_ePopup].SetPopup(_onOK, _onCancel, _onExtend_1);
    }

    /// <summary>
    /// Same as the generic overload above, but the OK callback takes a string.
    /// </summary>
    public void OpenPopup<T>(eOutGamePopup _ePopup, T data, System.Action<string> _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null) {
        bool _bActive = true;
        Initialize();

        Debug.Assert(null != m_dicOutGamePopupList);
        Debug.Assert(_bActive == m_dicOutGamePopupList.ContainsKey(_ePopup));

        if (m_dicOutGamePopupList[_ePopup] == null) {
            Debug.LogError(string.Format("OpenPopup {0} is Null", _ePopup));
            return;
        }

        // As in the overload above, a panel that does not implement
        // ITsPopupInputInterface<T> skips SetInfo.
        var input = m_dicOutGamePopupList[_ePopup].GetComponent<ITsPopupInputInterface<T>>();
        if (input != null)
            input.SetInfo(data);
        m_dicOutGamePopupList[_ePopup].SetPopup(_onOK, _onCancel, _onExtend_1);
    }
}
