/*
 * Singleton controller for the out-game menu screen, holding references to every sub-panel manager
 * and switching which panel is visible. On enable it subscribes to the home scroll event, builds a
 * map from panel enum to panel GameObject, keeps the Background, Base and Popup layers on, then
 * resets the pause flag, plays the menu audio, enters Main mode and runs the startup notices.
 * ChangeOutGameMode hides every switchable panel, shows the requested one and tells the base
 * manager. Most Open methods return early in offline mode and otherwise forward to the base
 * manager. Every OpenPopup overload switches the Popup layer on before handing its arguments to
 * the popup manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TsUIOutGameManagerSGT : TsMonoSingleton<TsUIOutGameManagerSGT>
{
    /// <summary>
    /// Written only by ChangeOutGameMode; before the first call both hold the enum's default value.
    /// </summary>
    ePanelOutGame m_ePrevMode;
    ePanelOutGame m_eCurrentMode;

    /// <summary>
    /// InitPanel reads .gameObject from each of the nine manager references, so all of them must be
    /// assigned before the component is enabled or InitPanel throws.
    /// </summary>
    public TsUIOutGameBackgroundManager m_cUIOutGameBackgroundManager = null;
    public TsUIOutGameBaseManager m_cUIOutGameBaseManager = null;
    public TsUIOutGameMainManager m_cUIOutGameMainManager = null;
    public TsUIOutGameStoreManager2 m_cUIOutGameStoreManager = null;
    public TsUIOutGameMoreGameManager m_cUIOutGameMoreGameManager = null;
    public TsUIOutGameSettingManager m_cUIOutGameSettingManager = null;
    public TsUIOutGamePopupManager m_cTsUIOutGamePopupManager = null;
    public TsUIOutGameEditMySongsManager m_cTsUIOutGameEditMySongsManager;
    public TsUIOutGamePostManager m_cTsUIOutGamePostManager;

    /// <summary>
    /// Filled by InitPanel with one entry per panel, so lookups made before OnEnable find nothing.
    /// </summary>
    Dictionary<ePanelOutGame, GameObject> m_dicOutGamePanelList = new Dictionary<ePanelOutGame, GameObject>();

    public ePanelOutGame CurrentMode
    {
        get
        {
            return m_eCurrentMode;
        }
    }

    #region <-- base function -->

    public override void OnInitialize()
    {
    }

    public override void OnFinalize()
    {
    }

    /// <summary>
    /// Start runs as a coroutine; the static flag makes the startup timing log once, even when the
    /// menu scene loads again, and the coroutine then ends after one frame.
    /// </summary>
    IEnumerator Start()
    {
        // SGT Measure Time - StartMainScreenTime
        if(!SGT.Analytics.startupTimeUsed)
        {
            SGT.Analytics.startupTimeUsed = true;
            SGT.Analytics.LogPerformanceTime(TsLatencyMeasureSteps.StartMainScreenTime);
        }

        yield return null;
    }

    void TestNE()
    {
    }

    /// <summary>
    /// InitPanel must run before Initialize because ChangeOutGameMode, called inside Initialize,
    /// reads the panel map.
    /// </summary>
    void OnEnable()
    {
        AddEvent();

        InitPanel();

        Initialize();
    }

    void OnDisable()
    {
        RemoveEvent();
    }

    #endregion

    /// <summary>
    /// Each scene enable clears the pause flag, restarts the menu sound, goes to Main mode and runs
    /// the three startup checks in order.
    /// </summary>
    void Initialize()
    {        
        SGT.Global.bPaused = false;

        PlaySound();

        ChangeOutGameMode(ePanelOutGame.Main);

        CheckNotifyGuestLoginAfterInstall();
        CheckOpenNotice();
        CheckMigrationNoticeForChina();
    }

    #region <-- add / del event-->

    void AddEvent()
    {
        // The event is static and keeps a reference to this instance, so the matching removal in
        // OnDisable stops a disabled manager from still receiving calls.
        TsUIOutGameMainManager_Home.OnValueChangeScrollBarEvent += OnEventOnValueChangeScrollBar;
    }

    void RemoveEvent()
    {
        TsUIOutGameMainManager_Home.OnValueChangeScrollBarEvent -= OnEventOnValueChangeScrollBar;
    }

    #endregion

    public void PlaySound()
    {
        SGT.Sound.PlayOneShotSoundEffect(eSoundID.SoundEffect_song_select_narr);

        SGT.Sound.PlaySoundMainBGM(eSoundID.SoundMainBGM_TWC_main_bgm_re);
    }

    void InitPanel()
    {
        // Clearing first matters because OnEnable can run more than once and Dictionary.Add throws
        // on a key that is already present.
        m_dicOutGamePanelList.Clear();

        m_dicOutGamePanelList.Add(ePanelOutGame.Background, m_cUIOutGameBackgroundManager.gameObject);
        m_dicOutGamePanelList.Add(ePanelOutGame.Base, m_cUIOutGameBaseManager.gameObject);
        m_dicOutGamePanelList.Add(ePanelOutGame.Main, m_cUIOutGameMainManager.gameObject);
        m_dicOutGamePanelList.Add(ePanelOutGame.Store, m_cUIOutGameStoreManager.gameObject);
        m_dicOutGamePanelList.Add(ePanelOutGame.MoreGames, m_cUIOutGameMoreGameManager.gameObject);
        m_dicOutGamePanelList.Add(ePanelOutGame.Settings, m_cUIOutGameSettingManager.gameObject);
        m_dicOutGamePanelList.Add(ePanelOutGame.Popup, m_cTsUIOutGamePopupManager.gameObject);
        m_dicOutGamePanelList.Add(ePanelOutGame.EditMySongs, m_cTsUIOutGameEditMySongsManager.gameObject);
        m_dicOutGamePanelList.Add(ePanelOutGame.PostBox, m_cTsUIOutGamePostManager.gameObject);

        // These three layers stay on; ActivateOutGamePanel skips them when it hides panels.
        TsUtil.Activate(m_dicOutGamePanelList[ePanelOutGame.Background], true);
        TsUtil.Activate(m_dicOutGamePanelList[ePanelOutGame.Base], true);
        TsUtil.Activate(m_dicOutGamePanelList[ePanelOutGame.Popup], true);
    }

    /// <summary>
    /// Unlike GetPanel, the indexer here throws KeyNotFoundException for a key that InitPanel never
    /// added.
    /// </summary>
    T GetOutGamePanel<T>(ePanelOutGame _eOutGamePanel) where T : MonoBehaviour
    {
        if (null != m_dicOutGamePanelList[_eOutGamePanel])
        {
            return m_dicOutGamePanelList[_eOutGamePanel].GetComponent<T>();
        }

        return null;
    }

    public bool IsActivePanel(ePanelOutGame _ePanel)
    {
        if (false == m_dicOutGamePanelList.ContainsKey(_ePanel))
        {
            return false;
        }

        // activeInHierarchy is false when a parent object is inactive, even if the panel itself is
        // set active.
        return m_dicOutGamePanelList[_ePanel].activeInHierarchy;
    }

    /// <summary>
    /// Switches only the requested panel and returns it, or returns null for an unknown key; the
    /// current mode and other panels are not changed.
    /// </summary>
    public GameObject ActivatePanel(ePanelOutGame _ePanel, bool _bActive)
    {
        if (false == m_dicOutGamePanelList.ContainsKey(_ePanel))
        {
            return null;
        }

        m_dicOutGamePanelList[_ePanel].SetActive(_bActive);

        return m_dicOutGamePanelList[_ePanel];
    }

    public GameObject GetPanel(ePanelOutGame _ePanel)
    {
        if (false == m_dicOutGamePanelList.ContainsKey(_ePanel))
        {
            return null;
        }

        return m_dicOutGamePanelList[_ePanel];
    }

    /// <summary>
    /// Returns null either when the panel is not in the map or when it has no component of type T.
    /// </summary>
    public T GetPanelScript<T>(ePanelOutGame _ePanel) where T : Component
    {
        GameObject goPanel = GetPanel(_ePanel);

        if (null == goPanel)
        {
            return null;
        }

        T component = goPanel.GetComponent<T>();
        if (null == component)
        {
            return null;
        }

        return component;
    }

    /// <summary>
    /// Example: going from Main to Store stores Main as previous and Store as current, hides every
    /// switchable panel including Main, then shows Store and tells the base manager about Store.
    /// </summary>
    public void ChangeOutGameMode(ePanelOutGame _eChangeMode)
    {
        m_ePrevMode = m_eCurrentMode;
        m_eCurrentMode = _eChangeMode;

        ChangeBackground(m_ePrevMode, m_eCurrentMode);
        ChangeMenu(m_ePrevMode, m_eCurrentMode);
    }

    void ChangeBackground(ePanelOutGame _ePrevMode, ePanelOutGame _eCurrentMode)
    {

    }

    void ChangeMenu(ePanelOutGame _ePrevMode, ePanelOutGame _eCurrentMode)
    {
        ActivateOutGamePanel(_eCurrentMode);
    }

    /// <summary>
    /// First pass hides every panel except Base, Background and Popup; second step sets the target
    /// to _bActive, so passing false leaves all switchable panels hidden.
    /// </summary>
    void ActivateOutGamePanel(ePanelOutGame _eOutGameMode, bool _bActive = true)
    {
        foreach (KeyValuePair<ePanelOutGame, GameObject> keyValue in m_dicOutGamePanelList)
        {
            if (null != keyValue.Value && keyValue.Key != ePanelOutGame.Base && keyValue.Key != ePanelOutGame.Background && keyValue.Key != ePanelOutGame.Popup)
            {
                keyValue.Value.SetActive(false);
            }
        }

        // The base manager hears about the change only when the target exists in the map and is
        // not null.
        if (true == m_dicOutGamePanelList.ContainsKey(_eOutGameMode) && null != m_dicOutGamePanelList[_eOutGameMode])
        {
            m_dicOutGamePanelList[_eOutGameMode].SetActive(_bActive);

            ChangeBaseMenu(_eOutGameMode);
        }
    }

    void ChangeBaseMenu(ePanelOutGame _eInGameMode)
    {
        m_cUIOutGameBaseManager.ChangeMenu(_eInGameMode);
    }

    #region <-- Event Handler -->

    public void AddEvent(ePanelOutGame _ePanel, System.EventHandler _cEventHandler)
    {
        switch (_ePanel)
        {
            case ePanelOutGame.Base:
                break;
        }
    }

    public void DelEvent(ePanelOutGame _ePanel, System.EventHandler _cEventHandler = null)
    {
        switch (_ePanel)
        {
            case ePanelOutGame.Base:
                break;
        }
    }

    #endregion

    /// <summary>
    /// The store refreshes with the given item first, then base and main are forced to refresh;
    /// each call is skipped when its manager reference is null.
    /// </summary>
    public void RefreshStore(ref TsMusicItemData _cMusicItemData)
    {
        if (null != m_cUIOutGameStoreManager)
        {
            m_cUIOutGameStoreManager.Refresh(ref _cMusicItemData);
        }

        if (null != m_cUIOutGameBaseManager)
        {
            m_cUIOutGameBaseManager.ForceRefresh();
        }

        if (null != m_cUIOutGameMainManager)
        {
            m_cUIOutGameMainManager.ForceRefresh();
        }
    }

    public void Refresh_MySong()
    {
        if( null != m_cUIOutGameBaseManager)
        {
            m_cUIOutGameBaseManager.ForceRefresh();
        }

        if(null != m_cUIOutGameMainManager)
        {
            m_cUIOutGameMainManager.ForceRefresh();
        }
    }
    
    /// <summary>
    /// Unlike OpenStore, this opens the store even in offline mode.
    /// </summary>
    public void TryOpenStore(TsUIOutGameStoreManager2.eMenu _eStoreMenu = TsUIOutGameStoreManager2.eMenu.Home)
    {
        SGT.Global.eCurrentStoreMenu = _eStoreMenu;

        if (null != m_cUIOutGameBaseManager)
        {
            m_cUIOutGameBaseManager.TryOpenStore();
        }
    }

    public void RefreshMyInfomation()
    {
        if (null != m_cUIOutGameBaseManager)
        {
            m_cUIOutGameBaseManager.RefreshMyInfomation();
        }
    }

    public void OnEventOnValueChangeScrollBar(float _fValue)
    {
        Debug.Log("[OnEventOnValueChangeScrollBar] " + _fValue);
    }

    /// <summary>
    /// The item data does not reach the scene call below; the switch to the in-game scene happens
    /// whatever item is passed.
    /// </summary>
    public void OnEventPlayMusic(TsMusicItemData _cMusicItemData)
    {
        string musicPath = string.Format("{0}/{1}", _cMusicItemData.m_strMusicPath, _cMusicItemData.m_strMusicName);

        SGT.Scene.RunOutGameToInGame();
    }

    public void OpenStore(TsUIOutGameStoreManager2.eMenu _eStoreMenu = TsUIOutGameStoreManager2.eMenu.Home)
    {
        // The chosen menu is stored before the offline check, so it persists even when the store
        // does not open.
        SGT.Global.eCurrentStoreMenu = _eStoreMenu;

        if( SGT.Global.UseOfflineMode)
        {
            return;
        }

        if (null != m_cUIOutGameBaseManager)
        {
            m_cUIOutGameBaseManager.TryOpenStore();
        }
    }

    public void OpenBlog()
    {
        if (SGT.Global.UseOfflineMode)
        {
            return;
        }

        if (null != m_cUIOutGameBaseManager)
        {
            m_cUIOutGameBaseManager.OnUIEventBlog();
        }
    }

    public void OpenMoreGames()
    {
        if (SGT.Global.UseOfflineMode)
        {
            return;
        }

        if (null != m_cUIOutGameBaseManager)
        {
            m_cUIOutGameBaseManager.OnUIEventMoreGames();
        }
    }

	/// <summary>
	/// Goes through ActivatePanel rather than ChangeOutGameMode, so other panels stay visible and
	/// the current mode is unchanged.
	/// </summary>
	public void OpenPanelSettings()
    {
        ActivatePanel(ePanelOutGame.Settings, true);
    }

    public void OpenPanelPostBox()
    {
        if( SGT.Global.UseOfflineMode)
        {
            return;
        }

        ActivatePanel(ePanelOutGame.PostBox, true);
    }

    public void OpenPanelEditMySongs()
    {        
		ActivatePanel(ePanelOutGame.EditMySongs, true);
    }

    public void OpenRanking()
    {
        if( SGT.Global.UseOfflineMode)
        {
            return;
        }

        // The global menu is set before the null check, so it changes even if the base manager is
        // missing.
        SGT.Global.eCurrentOutGameMenu = TsUIOutGameBaseManager.eMenu.Ranking;

        if (null != m_cUIOutGameBaseManager)
        {
            m_cUIOutGameBaseManager.OnUIEventToggleRanking(true);
        }
    }

    public void OpenChampionsTour()
    {
        if(SGT.Global.UseOfflineMode)
        {
            return;
        }

        SGT.Global.eCurrentOutGameMenu = TsUIOutGameBaseManager.eMenu.ChampionsTour;

        if (null != m_cUIOutGameBaseManager)
        {
            m_cUIOutGameBaseManager.OnUIEventChampionsTour();
        }
    }

    public void OpenMultiPlay()
    {
        if( SGT.Global.UseOfflineMode)
        {
            return;
        }
        SGT.Global.eCurrentOutGameMenu = TsUIOutGameBaseManager.eMenu.MultiPlay;

        if (null != m_cUIOutGameBaseManager)
        {
            m_cUIOutGameBaseManager.OnUIEventToggleMultiPlay(true);
        }
    }

	public void OpenCollection(TsUIOutGameMainManager_Collection.eMenu menu = TsUIOutGameMainManager_Collection.eMenu.PlayInfo)
	{
        // The collection tab is stored before the offline check, so in offline mode it is
        // remembered while nothing opens.
        SGT.Global.CurrentCollection = menu;

        if (SGT.Global.UseOfflineMode)
        {
            return;
        }

        SGT.Global.eCurrentOutGameMenu = TsUIOutGameBaseManager.eMenu.Collection;

        if (null != m_cUIOutGameBaseManager)
        {
            m_cUIOutGameBaseManager.OnUIEventToggleCollection(true);
        }
    }

	public void OpenPostBox()
    {
        if (SGT.Global.UseOfflineMode)
        {
            return;
        }

        if (null != m_cUIOutGameBaseManager)
        {
            m_cUIOutGameBaseManager.OnUIEventOpenPost();
        }
    }

    /// <summary>
    /// Has no offline check, unlike most Open methods here.
    /// </summary>
    public void OpenMySongs()
    {        
		if (null != m_cUIOutGameBaseManager)
        {
            m_cUIOutGameBaseManager.OnUIEventToggleMySongs(true);
        }
    }

    public bool IsActiveAnyPopup()
    {
        if (null != m_cTsUIOutGamePopupManager)
        {
            return m_cTsUIOutGamePopupManager.IsActiveAnyPopup();
        }

        return false;
    }

    /// <summary>
    /// True when any of the five overlay panels is active in the hierarchy; Main, Base, Background
    /// and Popup are not counted.
    /// </summary>
    public bool IsActiveAnyPanelWithHWBackKey()
    {
        if ( IsActivePanel(ePanelOutGame.Store) )
        {
            return true;
        }
        if( IsActivePanel(ePanelOutGame.MoreGames))
        {
            return true;
        }
        if( IsActivePanel(ePanelOutGame.Settings))
        {
            return true;
        }
        if( IsActivePanel(ePanelOutGame.EditMySongs))
        {
            return true;
        }
        if( IsActivePanel(ePanelOutGame.PostBox))
        {
            return true;
        }
            
        return false;
    }

    void CheckNotifyGuestLoginAfterInstall()
    {
        // A saved true means the guest-login popup was already shown once, so the method returns.
        bool _bCheckNotifyGuestLoginAfterInstall = SGT.Data.Load_NotifyGuestLogin();

        if(_bCheckNotifyGuestLoginAfterInstall)
        {
            return;
        }

        bool bIsLoggedIn = TsMonoSingleton<TsPPMembershipManager>.Instance.IsLoggedIn();
        bool bIsGuestUser = TsMonoSingleton<TsPPMembershipManager>.Instance.ppIsGuestLogin;


        // The flag is saved only after a popup is shown on Android or iOS; on other platforms, or
        // when not logged in as a guest, it stays false and the check runs again on the next
        // enable.
        if (bIsLoggedIn && bIsGuestUser)
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    SGT.UIMain.OpenPopup(TsUtil.GetSystemString(eSystemStringType.Network_Recommend_Login_PlayGame));
                    SGT.Data.Save_NotifyGuestLogin(true);
                    break;
                case RuntimePlatform.IPhonePlayer:
                    SGT.UIMain.OpenPopup(TsUtil.GetSystemString(eSystemStringType.Network_Recommend_Login_GameCenter));
                    SGT.Data.Save_NotifyGuestLogin(true);
                    break;
                default:
                    break;
            }
        }
    }

    void CheckOpenNotice()
    {
        // Both values are compared as strings; when today's date string equals the saved
        // do-not-show day, the notice is skipped, otherwise it opens each time the menu is
        // enabled.
        string nowYearMonthDay = TsUtil.GetNowYearMonthDay();
        string strNoticeDontShowDay = SGT.Data.Load_NoticeDontShowDay();

        if( nowYearMonthDay.Equals(strNoticeDontShowDay))
        {
            return;
        }

        // OnOKNotice is a void method group, so this call binds to the Action overload rather than
        // the Action<string> one.
        OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Notice, OnOKNotice, null);
    }

    void OnOKNotice()
    {
    }

    public void MoveStoreToSelectMusic(TsMusicItemData _cMusicItemData)
    {
        SGT.Global.MusicItemData = _cMusicItemData;

        // StopCoroutine with a string only stops coroutines started with the same string, which is
        // why the start below also uses the name; together they keep at most one run of the
        // sequence.
        StopCoroutine("MoveStoreToSelectMusicCoroutine");
        StartCoroutine("MoveStoreToSelectMusicCoroutine", SGT.Global.MusicItemData);
    }

    /// <summary>
    /// Closes the music detail popup, then the store, then waits so the close can finish before the
    /// base manager moves to music selection. With both managers present the wait is 0.6 seconds
    /// plus a few frames.
    /// </summary>
    IEnumerator MoveStoreToSelectMusicCoroutine(TsMusicItemData _cMusicItemData)
    {
        if (null != m_cTsUIOutGamePopupManager)
        {
            m_cTsUIOutGamePopupManager.ClosePopup(TsUIOutGamePopupManager.eOutGamePopup.StoreMusic_Detail);
            yield return null;
        }

        if (null != m_cUIOutGameStoreManager)
        {
            m_cUIOutGameStoreManager.OnUIEventClose();
            yield return null;

            yield return new WaitForSeconds(0.3f);
        }

        yield return new WaitForSeconds(0.3f);

        if (null != m_cUIOutGameBaseManager)
        {
            m_cUIOutGameBaseManager.MoveStoreToSelectMusic();
            yield return null;
        }

        yield return null;
    }

    public void SetMainMenu(TsUIOutGameBaseManager.eMenu _eMenu)
    {
        if( null != m_cUIOutGameMainManager)
        {
            m_cUIOutGameMainManager.SetMenu(_eMenu);
        }
    }

    public void MoveStoreToMainSelectMusic()
    {
        if( null != m_cUIOutGameMainManager)
        {
            m_cUIOutGameMainManager.MoveStoreToSelectMusic();
        }
    }

    void CheckMigrationNoticeForChina()
    {
        // The migration request needs all four gates to pass: online mode, a reachable network, a
        // GeoIP country of CN, and the current scene being Patch while the loaded scene is
        // OutGame.
        if( SGT.Global.UseOfflineMode )
        {
            return;
        }
       
        if( TsUtil.GetInternetReachability() == NetworkReachability.NotReachable)
        {
            return;
        }
        
        if( SGT.Global.GeoIPCountry != eCountry.CN)
        {
            return;
        }
    
        if (SGT.Scene.CurrentScene == eScene.Patch && SGT.Scene.LoadedCurrentScene == eScene.OutGame)
        {
            ReqGetMigrationCode();
        }
    }

    void ReqGetMigrationCode() // - user.getTransferId
    {
        // The waiting indicator is shown here and hidden in both the success and error callbacks.
        SGT.UIMain.ActivateWaiting(true);
        SGT.API.ReqGetTransferId(OnRecv_GetMigrationCode, OnError_GetMigrationCode, false);
    }

    void OnRecv_GetMigrationCode(user.getTransferIdReturn data)
    {
        SGT.UIMain.ActivateWaiting(false);
        // The returned data is not read; success only opens the Migration popup.
        OpenPopupMigrationNotice();
    }

    void OnError_GetMigrationCode(common.errorRetCode err, bool _isOpenPopup = false)
    {
        SGT.UIMain.ActivateWaiting(false);
        SGT.UIMain.OnErrorCommon(err);
    }

    void OpenPopupMigrationNotice()
    {
        OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.Migration, OnOk_Migration, null);
    }

    void OnOk_Migration()
    {
    }

    /// <summary>
    /// Debug.Assert only logs, so a null popup manager still leads to the call below throwing; the
    /// Popup layer is switched on first so the popup opens inside a visible panel.
    /// </summary>
    public void OpenPopup(TsUIOutGamePopupManager.eOutGamePopup _eOutGamePopup, System.Action _onOK, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        Debug.Assert(null != m_cTsUIOutGamePopupManager);

        ActivatePanel(ePanelOutGame.Popup, true);

        m_cTsUIOutGamePopupManager.OpenPopup(_eOutGamePopup, _onOK, _onCancel, _onExtend_1);
    }

    /// <summary>
    /// Every parameter after the popup type has a default here, so a call with only the popup type
    /// binds to this overload.
    /// </summary>
    public void OpenPopup(TsUIOutGamePopupManager.eOutGamePopup _eOutGamePopup, System.Action<string> _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        Debug.Assert(null != m_cTsUIOutGamePopupManager);

        ActivatePanel(ePanelOutGame.Popup, true);

        m_cTsUIOutGamePopupManager.OpenPopup(_eOutGamePopup, _onOK, _onCancel, _onExtend_1);
    }

    /// <summary>
    /// Resolves the system string key to text and forwards it to the string message overload below.
    /// </summary>
    public void OpenPopup(TsUIOutGamePopupManager.eOutGamePopup _eOutGamePopup, eSystemStringType _eSystemStringType, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        OpenPopup(_eOutGamePopup, TsUtil.GetSystemString(_eSystemStringType), _onOK, _onCancel, _onExtend_1);
    }

    public void OpenPopup(TsUIOutGamePopupManager.eOutGamePopup _eOutGamePopup, string _strMessage, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        Debug.Assert(null != m_cTsUIOutGamePopupManager);

        ActivatePanel(ePanelOutGame.Popup, true);

        m_cTsUIOutGamePopupManager.OpenPopup(_eOutGamePopup, _strMessage, _onOK, _onCancel, _onExtend_1);
    }

    public void OpenPopup(TsUIOutGamePopupManager.eOutGamePopup _eOutGamePopup, string _strTitle, string _strDescription, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        Debug.Assert(null != m_cTsUIOutGamePopupManager);

        ActivatePanel(ePanelOutGame.Popup, true);

        m_cTsUIOutGamePopupManager.OpenPopup(_eOutGamePopup, _strTitle, _strDescription, _onOK, _onCancel, _onExtend_1);
    }

    public void OpenPopup(TsUIOutGamePopupManager.eOutGamePopup _eOutGamePopup, ref TsMusicItemData _cMusicItemData, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        Debug.Assert(null != m_cTsUIOutGamePopupManager);

        ActivatePanel(ePanelOutGame.Popup, true);

        m_cTsUIOutGamePopupManager.OpenPopup(_eOutGamePopup, ref _cMusicItemData, _onOK, _onCancel, _onExtend_1);
    }

    public void OpenPopup(TsUIOutGamePopupManager.eOutGamePopup _eOutGamePopup, ref TsMusicItemData _cMusicItemData, eRankingType _type, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        Debug.Assert(null != m_cTsUIOutGamePopupManager);

        ActivatePanel(ePanelOutGame.Popup, true);

        m_cTsUIOutGamePopupManager.OpenPopup(_eOutGamePopup, ref _cMusicItemData, _type, _onOK, _onCancel, _onExtend_1);
    }

    public void OpenPopup(TsUIOutGamePopupManager.eOutGamePopup _eOutGamePopup, List<TsMusicItemData> _listMusicItemDataList, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        Debug.Assert(null != m_cTsUIOutGamePopupManager);

        ActivatePanel(ePanelOutGame.Popup, true);

        m_cTsUIOutGamePopupManager.OpenPopup(_eOutGamePopup, _listMusicItemDataList, _onOK, _onCancel, _onExtend_1);
    }

    public void OpenPopup(TsUIOutGamePopupManager.eOutGamePopup _eOutGamePopup, List<string> _listDownloadMovieList, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        Debug.Assert(null != m_cTsUIOutGamePopupManager);

        ActivatePanel(ePanelOutGame.Popup, true);

        m_cTsUIOutGamePopupManager.OpenPopup(_eOutGamePopup, _listDownloadMovieList, _onOK, _onCancel, _onExtend_1);
    }

    public void OpenPopup(TsUIOutGamePopupManager.eOutGamePopup _eOutGamePopup, ref TsStorePackageItemData _cStorePackageItemData, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        Debug.Assert(null != m_cTsUIOutGamePopupManager);

        ActivatePanel(ePanelOutGame.Popup, true);

        m_cTsUIOutGamePopupManager.OpenPopup(_eOutGamePopup, ref _cStorePackageItemData, _onOK, _onCancel, _onExtend_1);
    }

    /// <summary>
    /// Same pattern as the popup overloads, but it forwards to the popup manager's web view method
    /// with the given address.
    /// </summary>
    public void OpenWebView(TsUIOutGamePopupManager.eOutGamePopup _eOutGamePopup, string _strURL, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        Debug.Assert(null != m_cTsUIOutGamePopupManager);

        ActivatePanel(ePanelOutGame.Popup, true);

        m_cTsUIOutGamePopupManager.OpenWebView(_eOutGamePopup, _strURL, _onOK, _onCancel, _onExtend_1);
    }

    public void OpenPopup(TsUIOutGamePopupManager.eOutGamePopup _eOutGamePopup, ref TsAvatarItemData _cAvatarItemData, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        Debug.Assert(null != m_cTsUIOutGamePopupManager);

        ActivatePanel(ePanelOutGame.Popup, true);

        m_cTsUIOutGamePopupManager.OpenPopup(_eOutGamePopup, ref _cAvatarItemData, _onOK, _onCancel, _onExtend_1);
    }

    /// <summary>
    /// Generic fallback for payload types that have no overload of their own; T is passed through
    /// unchanged to the popup manager.
    /// </summary>
    public void OpenPopup<T>(TsUIOutGamePopupManager.eOutGamePopup _eOutGamePopup, T data, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        Debug.Assert(null != m_cTsUIOutGamePopupManager);

        ActivatePanel(ePanelOutGame.Popup, true);

        m_cTsUIOutGamePopupManager.OpenPopup<T>(_eOutGamePopup, data, _onOK, _onCancel, _onExtend_1);
    }

    public void OpenPopup(TsUIOutGamePopupManager.eOutGamePopup _eOutGamePopup, int _iMusicCount, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        Debug.Assert(null != m_cTsUIOutGamePopupManager);

        ActivatePanel(ePanelOutGame.Popup, true);

        m_cTsUIOutGamePopupManager.OpenPopup(_eOutGamePopup, _iMusicCount, _onOK, _onCancel, _onExtend_1);
    }

    /// <summary>
    /// On success only the player info display is refreshed; the error callback is empty, so a
    /// failed request leaves the display unchanged.
    /// </summary>
    public void ReqGetAllPoint()
    {
        Debug.LogFormat("[{0}][ReqGetAllPoint]", this);

        SGT.API.ReqGetAllPoint(OnRecv_GetAllPoint, OnError_GetAllPoint, false);
    }

    void OnRecv_GetAllPoint(user.getAllPointReturn data)
    {
        RefreshMyInfomation();
    }

    void OnError_GetAllPoint(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
    {

    }

    /// <summary>
    /// UI hook that opens Settings the same way OpenPanelSettings does, without changing the
    /// current mode.
    /// </summary>
    public void OnUIEventSettings()
    {
        OpenPanelSettings();
    }

    void EventHandlerAutoLogIn(bool isSuccess, user.userLoginRetDataInfo logInRetDataInfo)
    {
        if (isSuccess)
        {
        }
    }
}
