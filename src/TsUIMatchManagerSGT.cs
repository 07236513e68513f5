/*
 * Drives the multiplayer match screen as a singleton MonoBehaviour. OnInitialize registers the
 * popup and match panel GameObjects in a dictionary keyed by ePanelMatch. Each OnEnable unpauses,
 * starts the touring BGM and shows the match panel. Panel lookups, activation and mode changes all
 * go through that dictionary, so only registered keys have any effect, and other keys return null
 * or false except in GetOutGamePanel. Popup requests are forwarded to the assigned popup manager
 * after its panel is switched on, and Escape leaves for the out-game scene unless a popup is
 * showing.
 */
using System.Collections.Generic;
using UnityEngine;
using common;

public class TsUIMatchManagerSGT : TsMonoSingleton<TsUIMatchManagerSGT>
{
	/// <summary>
	/// Holds the mode replaced by the last ChangeOutGameMode call; like m_eCurrentMode it starts at
	/// the enum's zero value, because new on an enum yields its default.
	/// </summary>
	ePanelMatch m_ePrevMode = new ePanelMatch();

    ePanelMatch m_eCurrentMode = new ePanelMatch();
    public ePanelMatch CurrentMode { get { return m_eCurrentMode; } }

    /// <summary>
    /// Maps each panel kind to its root GameObject; filled only by InitPanel, with Popup and Match,
    /// so every other ePanelMatch key is absent.
    /// </summary>
    Dictionary<ePanelMatch, GameObject> m_dicOutGamePanelList = new Dictionary<ePanelMatch, GameObject>();

    public TsUITourIntroManager m_cTsUITourIntroManager = null;
    /// <summary>
    /// InitPanel reads this manager's gameObject and the match manager's below, so both must be
    /// assigned before OnInitialize runs.
    /// </summary>
    public TsUIMultiPlayPopupManager m_cTsUIOutGamePopupManager = null;
    public TsUIOutGameMatchManager m_cTTsUIOutGameMatchManager = null;

    public System.Action OnCompleteDataLoad { get; set; }

    #region INIT
    /// <summary>
    /// Marks multiplay as the current out-game menu and builds the panel map that every panel
    /// method below depends on.
    /// </summary>
    public override void OnInitialize()
    {
        SGT.Global.eCurrentOutGameMenu = TsUIOutGameBaseManager.eMenu.MultiPlay;

        InitPanel();
    }

    public override void OnFinalize()
    {
    }
    #endregion INIT

    void ReqMainTourOnRecv(tour.tourMainReturn data)
    {
        // A season category of zero is treated as no running tour: an OK popup says so and its
        // callback returns to the out-game scene; any other category plays the BGM and opens the
        // match panel.
        if((int)TourUtils.GetSeasonCategory(data.Data.Mode) == 0)
        {
            TsMonoSingleton<TsUITourManagerSGT>.Instance.OpenPopup(TsUITourPopupManager.eOutGamePopup.Ok,TsUtil.GetSystemString(eSystemStringType.Tour_POPUP_Data_NOTOUR),
            () => { SGT.Scene.RunTourToOutGame(); });
        }
        else
        {
            PlaySound();
            OpenPanelMultiPlay();
        }
    }

    void ReqMainTourOnError(common.errorRetCode errCode, bool result)
    {
        // Any request error is shown with the server's message, and confirming it returns to the
        // out-game scene just as the no-tour case does.
        TsMonoSingleton<TsUITourManagerSGT>.Instance.OpenPopup(TsUITourPopupManager.eOutGamePopup.Ok, errCode.Errmsg,
            () => { SGT.Scene.RunTourToOutGame(); });
        return;
    }

    void OnEnable()
    {
        SGT.Analytics.LogScreen("MultiPlay");

        Initialize();
    }


    void OnDisable()
    {
        // Guarded by Exists so the cached tour-main response is cleared only when the API server
        // singleton is present.
        if(TsMonoSingleton<TsApiServerSGT>.Exists)
        {
            SGT.API.TourMainReturn = null;
        }
    }

    void Update()
    {
        if (this.gameObject == null || this.gameObject.activeInHierarchy == false)
            return;

		// Escape leaves the screen only when the popup manager reports no open popup, so a back
		// press while a popup is showing does nothing here.
		if( Input.GetKeyDown( KeyCode.Escape ) && !IsActiveAnyPopup() )
		{
            GoToOutGame();
		}
    }

    /// <summary>
    /// Runs on each enable: clears the global pause flag, restarts the touring BGM and shows the
    /// match panel, so re-entering the screen resets all three.
    /// </summary>
    void Initialize()
    {
        SGT.Global.bPaused = false;
        PlaySound();
        OpenPanelMultiPlay();
    }

    public void PlaySound()
    {
        SGT.Sound.PlaySoundMainBGM(eSoundID.SoundMainBGM_bgm_touring);
    }

    void InitPanel()
    {
        // Clearing first keeps a second call from throwing on duplicate keys in Add.
        m_dicOutGamePanelList.Clear();

        m_dicOutGamePanelList.Add(ePanelMatch.Popup, m_cTsUIOutGamePopupManager.gameObject);
        m_dicOutGamePanelList.Add(ePanelMatch.Match, m_cTTsUIOutGameMatchManager.gameObject);

        // Starts with the popup layer visible and the match panel hidden; the match panel is shown
        // later by OpenPanelMultiPlay.
        TsUtil.Activate(m_dicOutGamePanelList[ePanelMatch.Popup], true);
        TsUtil.Activate(m_dicOutGamePanelList[ePanelMatch.Match], false);
    }

    T GetOutGamePanel<T>(ePanelMatch _eOutGamePanel) where T : MonoBehaviour
    {
        // Unlike GetPanelScript, this indexes the dictionary directly, so an unregistered key
        // throws KeyNotFoundException instead of returning null.
        if(m_dicOutGamePanelList[_eOutGamePanel] != null)
            return m_dicOutGamePanelList[_eOutGamePanel].GetComponent<T>();

        return null;
    }

    #region PANEL_BASE
    public bool IsActivePanel(ePanelMatch _ePanel)
    {
        if(!m_dicOutGamePanelList.ContainsKey(_ePanel))
            return false;

        // Uses activeInHierarchy, so a panel switched on with ActivatePanel still reads false
        // while any parent is inactive.
        return m_dicOutGamePanelList[_ePanel].activeInHierarchy;
    }

    /// <summary>
    /// Sets the panel's own active flag and returns its GameObject, or returns null without any
    /// change for an unregistered key such as ePanelMatch.Intro.
    /// </summary>
    public GameObject ActivatePanel(ePanelMatch _ePanel, bool _bActive)
    {
        if(!m_dicOutGamePanelList.ContainsKey(_ePanel))
            return null;

        m_dicOutGamePanelList[_ePanel].SetActive(_bActive);

        return m_dicOutGamePanelList[_ePanel];
    }

    public GameObject GetPanel(ePanelMatch _ePanel)
    {
        if(!m_dicOutGamePanelList.ContainsKey(_ePanel))
            return null;

        return m_dicOutGamePanelList[_ePanel];
    }

    /// <summary>
    /// Returns null both for an unregistered panel and for a panel lacking a T component.
    /// </summary>
    public T GetPanelScript<T>(ePanelMatch _ePanel) where T : Component
    {
        GameObject go = GetPanel(_ePanel);

        if (null == go)
            return null;

        T t = go.GetComponent<T>();

        if (null == t)
            return null;

        return t;
    }
    #endregion PANEL_BASE


    public void ChangeOutGameMode(ePanelMatch _eChangeMode)
    {
        // The previous mode is saved before overwriting so the background and menu steps receive
        // both the old and the new mode.
        m_ePrevMode = m_eCurrentMode;
        m_eCurrentMode = _eChangeMode;

        ChangeBackground(m_ePrevMode, m_eCurrentMode);
        ChangeMenu(m_ePrevMode, m_eCurrentMode);
    }

    void ChangeBackground(ePanelMatch _ePrevMode, ePanelMatch _eCurrentMode)
    {
    }

    void ChangeMenu(ePanelMatch _ePrevMode, ePanelMatch _eCurrentMode)
    {
        ActivateOutGamePanel(_eCurrentMode);
    }

    /// <summary>
    /// Hides every registered panel except Base, Background and Popup, then shows the requested one
    /// if it is registered. With the current map, switching to Match hides Match and immediately
    /// re-activates it while Popup is untouched; switching to Intro hides Match and shows nothing.
    /// </summary>
    void ActivateOutGamePanel(ePanelMatch _eOutGameMode, bool _bActive = true)
    {
        foreach(KeyValuePair<ePanelMatch, GameObject> obj in m_dicOutGamePanelList)
        {
            if(obj.Value != null && obj.Key != ePanelMatch.Base && obj.Key != ePanelMatch.Background && obj.Key != ePanelMatch.Popup)
            {
                obj.Value.SetActive(false);
            }
        }

        if(m_dicOutGamePanelList.ContainsKey(_eOutGameMode) && m_dicOutGamePanelList[_eOutGameMode] != null)
        {
            m_dicOutGamePanelList[_eOutGameMode].SetActive(_bActive);

            ChangeBaseMenu(_eOutGameMode);
        }
    }

    void ChangeBaseMenu(ePanelMatch _eInGameMode)
    {
    }

    public void AddEvent(ePanelMatch _ePanel, System.EventHandler _cEventHandler)
    {
        switch(_ePanel)
        {
            case ePanelMatch.Base:
                break;

            default:
                break;
        }
    }

    public void DelEvent(ePanelMatch _ePanel, System.EventHandler _cEventHandler = null)
    {
        switch(_ePanel)
        {
            case ePanelMatch.Base:
                break;

            default:
                break;
        }
    }

    public void OnEventPlayMusic(TsMusicItemData _cMusicItemData)
    {
        // The music item argument is not read; the call only starts the transition from the tour
        // game into the in-game scene.
        SGT.Scene.RunTourGameToInGame();
    }

    public void OpenPanelMultiPlay()
    {
        ActivatePanel(ePanelMatch.Match, true);
    }


    public void OpenPanelIntro()
    {
        ActivatePanel(ePanelMatch.Intro, true);
    }


    public bool IsActiveAnyPopup()
    {
        // With no popup manager assigned, no popup counts as open, so Escape in Update always
        // leaves the screen.
        if(null != m_cTsUIOutGamePopupManager)
        {
            return m_cTsUIOutGamePopupManager.IsActiveAnyPopup();
        }

        return false;
    }

    public void GoToOutGame()
    {
        SGT.Scene.RunMultiPlayToOutGame();
    }

    public T PopupInstance<T>(TsUIMultiPlayPopupManager.eOutGamePopup _eOutGamePopup) where T : TsUIOutGamePopupManager_Base
    {
        // Asks the popup manager twice for the same instance; the is check makes the result null
        // when the popup is missing or is not a T.
        if(m_cTsUIOutGamePopupManager.GetPanelInstance(_eOutGamePopup) is T)
        {
            return m_cTsUIOutGamePopupManager.GetPanelInstance(_eOutGamePopup) as T;
        }

        return null;
    }

    #region POPUP
    /// <summary>
    /// Every OpenPopup overload and OpenWebView follow this pattern: assert the popup manager is
    /// set, switch on the Popup panel so the manager's GameObject is active, then forward all
    /// arguments unchanged.
    /// </summary>
    public void OpenPopup(TsUIMultiPlayPopupManager.eOutGamePopup _eOutGamePopup, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        Debug.Assert(null != m_cTsUIOutGamePopupManager);

        ActivatePanel(ePanelMatch.Popup, true);
        m_cTsUIOutGamePopupManager.OpenPopup(_eOutGamePopup, _onOK, _onCancel, _onExtend_1);
    }

    /// <summary>
    /// Picked over the Action overload when the OK callback takes a string, such as s =&gt; ...,
    /// since such a lambda converts only to Action&lt;string&gt;.
    /// </summary>
    public void OpenPopup(TsUIMultiPlayPopupManager.eOutGamePopup _eOutGamePopup, System.Action<string> _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        Debug.Assert(null != m_cTsUIOutGamePopupManager);

        ActivatePanel(ePanelMatch.Popup, true);
        m_cTsUIOutGamePopupManager.OpenPopup(_eOutGamePopup, _onOK, _onCancel, _onExtend_1);
    }

    public void OpenPopup(TsUIMultiPlayPopupManager.eOutGamePopup _eOutGamePopup, string _strMessage, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        Debug.Assert(null != m_cTsUIOutGamePopupManager);

        ActivatePanel(ePanelMatch.Popup, true);
        m_cTsUIOutGamePopupManager.OpenPopup(_eOutGamePopup, _strMessage, _onOK, _onCancel, _onExtend_1);
    }

    public void OpenPopup(TsUIMultiPlayPopupManager.eOutGamePopup _eOutGamePopup, ref TsMusicItemData _cMusicItemData, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        Debug.Assert(null != m_cTsUIOutGamePopupManager);

        ActivatePanel(ePanelMatch.Popup, true);
        // The item is forwarded by ref, so the popup manager can replace the caller's variable.
        m_cTsUIOutGamePopupManager.OpenPopup(_eOutGamePopup, ref _cMusicItemData, _onOK, _onCancel, _onExtend_1);
    }

    public void OpenPopup(TsUIMultiPlayPopupManager.eOutGamePopup _eOutGamePopup, ref TsMusicItemData _cMusicItemData, eRankingType _type, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        Debug.Assert(null != m_cTsUIOutGamePopupManager);

        ActivatePanel(ePanelMatch.Popup, true);
        m_cTsUIOutGamePopupManager.OpenPopup(_eOutGamePopup, ref _cMusicItemData, _type, _onOK, _onCancel, _onExtend_1);
    }

    public void OpenPopup(TsUIMultiPlayPopupManager.eOutGamePopup _eOutGamePopup, List<TsMusicItemData> _listMusicItemDataList, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        Debug.Assert(null != m_cTsUIOutGamePopupManager);

        ActivatePanel(ePanelMatch.Popup, true);
        m_cTsUIOutGamePopupManager.OpenPopup(_eOutGamePopup, _listMusicItemDataList, _onOK, _onCancel, _onExtend_1);
    }

    public void OpenPopup(TsUIMultiPlayPopupManager.eOutGamePopup _eOutGamePopup, ref TsStorePackageItemData _cStorePackageItemData, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        Debug.Assert(null != m_cTsUIOutGamePopupManager);

        ActivatePanel(ePanelMatch.Popup, true);
        m_cTsUIOutGamePopupManager.OpenPopup(_eOutGamePopup, ref _cStorePackageItemData, _onOK, _onCancel, _onExtend_1);
    }

    public void OpenWebView(TsUIMultiPlayPopupManager.eOutGamePopup _eOutGamePopup, string _strURL, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        Debug.Assert(null != m_cTsUIOutGamePopupManager);

        ActivatePanel(ePanelMatch.Popup, true);
        m_cTsUIOutGamePopupManager.OpenWebView(_eOutGamePopup, _strURL, _onOK, _onCancel, _onExtend_1);
    }

    public void OpenPopup(TsUIMultiPlayPopupManager.eOutGamePopup _eOutGamePopup, ref TsAvatarItemData _cAvatarItemData, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        Debug.Assert(null != m_cTsUIOutGamePopupManager);

        ActivatePanel(ePanelMatch.Popup, true);
        m_cTsUIOutGamePopupManager.OpenPopup(_eOutGamePopup, ref _cAvatarItemData, _onOK, _onCancel, _onExtend_1);
    }

    /// <summary>
    /// A string message still binds to the string overload above, because C# prefers a non-generic
    /// method when both match exactly.
    /// </summary>
    public void OpenPopup<T>(TsUIMultiPlayPopupManager.eOutGamePopup _eOutGamePopup, T data, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
    {
        Debug.Assert(null != m_cTsUIOutGamePopupManager);

        ActivatePanel(ePanelMatch.Popup, true);
        m_cTsUIOutGamePopupManager.OpenPopup<T>(_eOutGamePopup, data, _onOK, _onCancel, _onExtend_1);
    }

    public T GetPanelInstance<T>(TsUIMultiPlayPopupManager.eOutGamePopup _eOutGamePopup) where T : TsUIOutGamePopupManager_Base
    {
        // The as cast already yields null for a wrong type, so the is test that follows only
        // repeats that check.
        T obj = m_cTsUIOutGamePopupManager.GetPanelInstance(_eOutGamePopup) as T;

        if (obj is T)
            return obj as T;

        return null;
    }

    /// <summary>
    /// Only closes the popup; the Popup panel switched on by OpenPopup stays active, and the forced
    /// flag is passed through unchanged.
    /// </summary>
    public void ClosePopup(TsUIMultiPlayPopupManager.eOutGamePopup _eOutGamePopup, bool foreced = false)
    {
        Debug.Assert(null != m_cTsUIOutGamePopupManager);
        m_cTsUIOutGamePopupManager.ClosePopup(_eOutGamePopup, foreced);
    }
    #endregion POPUP
}
