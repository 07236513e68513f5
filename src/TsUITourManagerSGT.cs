/*
 * Drives the tour screen as a singleton. InitPanel, called from OnInitialize, builds a map from
 * ePanelTour to the Popup, Tour and Intro panel objects, and every panel lookup, activation and
 * popup call goes through that map. On each enable, the screen either reuses the tour main
 * response cached on SGT.API or requests it from the server. Both paths end by playing the tour
 * BGM and showing the Tour and Intro panels. When the season category is WaitTs or the request
 * fails, an OK popup sends the player back to the out game instead. Disabling the screen clears
 * the cached response.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TsUITourManagerSGT : TsMonoSingleton<TsUITourManagerSGT>
{
	private ePanelTour m_ePrevMode;

	private ePanelTour m_eCurrentMode;

	public TsUITourIntroManager m_cTsUITourIntroManager;

	public TsUITourPopupManager m_cTsUIOutGamePopupManager;

	public TsUIOutGameTourManager m_cTTsUIOutGameTourManager;

	/// <summary>
	/// Filled only by InitPanel, so until then the ContainsKey-guarded methods below return null or
	/// false.
	/// </summary>
	private Dictionary<ePanelTour, GameObject> m_dicOutGamePanelList = new Dictionary<ePanelTour, GameObject>();

	public ePanelTour CurrentMode
	{
		get
		{
			return this.m_eCurrentMode;
		}
	}

	public Action OnCompleteDataLoad
	{
		get;
		set;
	}

	public override void OnInitialize()
	{
		SGT.Global.eCurrentOutGameMenu = TsUIOutGameBaseManager.eMenu.Main;
		this.InitPanel();
	}

	public override void OnFinalize()
	{
	}

	private void ReqMainTourOnRecv(tour.tourMainReturn data)
	{
		// WaitTs opens no panel; the player only gets an OK popup whose callback leaves the tour
		// scene.
		if (TourUtils.GetSeasonCategory(data.Data.Mode) == TourUtils.eTourSeasonCategory.WaitTs)
		{
			TsMonoSingleton<TsUITourManagerSGT>.Instance.OpenPopup(TsUITourPopupManager.eOutGamePopup.Ok, TsUtil.GetSystemString(eSystemStringType.Tour_POPUP_Data_NOTOUR), delegate
			{
				SGT.Scene.RunTourToOutGame();
			}, null, null);
		}
		else
		{
			this.PlaySound();
			this.OpenPanelTour();
			this.OpenPanelIntro();
		}
	}

	/// <summary>
	/// Any request error shows the server's message, and OK leaves the tour scene just as in the
	/// no-tour case.
	/// </summary>
	private void ReqMainTourOnError(common.errorRetCode errCode, bool result)
	{
		TsMonoSingleton<TsUITourManagerSGT>.Instance.OpenPopup(TsUITourPopupManager.eOutGamePopup.Ok, errCode.Errmsg, delegate
		{
			SGT.Scene.RunTourToOutGame();
		}, null, null);
	}

	private void OnEnable()
	{
		SGT.Analytics.LogScreen("ChampionsTour", string.Empty, string.Empty);
		this.Initialize();
	}

	private void OnDisable()
	{
		if (TsMonoSingleton<TsApiServerSGT>.Exists)
		{
			// Dropping the cached response makes the next OnEnable request fresh data; the Exists
			// check skips this when the API singleton is not present.
			SGT.API.TourMainReturn = null;
		}
	}

	private void Update()
	{
		if (base.gameObject == null || !base.gameObject.activeInHierarchy)
		{
			return;
		}
		// Escape leaves the tour only while no popup is open.
		if (Input.GetKeyDown(KeyCode.Escape) && !this.IsActiveAnyPopup())
		{
			this.GoToOutGame();
		}
	}

	private void Initialize()
	{
		SGT.Global.bPaused = false;
		// A cached response skips the server request and runs the same sound and panel steps as
		// ReqMainTourOnRecv, without rechecking the season category.
		if (SGT.API.TourMainReturn == null)
		{
			SGT.API.ReqTourMain(delegate(tour.tourMainReturn data)
			{
				this.ReqMainTourOnRecv(data);
			}, delegate(common.errorRetCode errCode, bool result)
			{
				this.ReqMainTourOnError(errCode, result);
			}, false);
		}
		else
		{
			this.PlaySound();
			this.OpenPanelTour();
			this.OpenPanelIntro();
		}
	}

	public void PlaySound()
	{
		SGT.Sound.PlaySoundMainBGM(eSoundID.SoundMainBGM_bgm_touring, true, 1f);
	}

	private void InitPanel()
	{
		// Clear comes first because Dictionary.Add throws on a duplicate key, so a second call
		// would otherwise fail. Only Popup starts visible; Tour and Intro stay hidden until
		// Initialize opens them.
		this.m_dicOutGamePanelList.Clear();
		this.m_dicOutGamePanelList.Add(ePanelTour.Popup, this.m_cTsUIOutGamePopupManager.gameObject);
		this.m_dicOutGamePanelList.Add(ePanelTour.Tour, this.m_cTTsUIOutGameTourManager.gameObject);
		this.m_dicOutGamePanelList.Add(ePanelTour.Intro, this.m_cTsUITourIntroManager.gameObject);
		TsUtil.Activate(this.m_dicOutGamePanelList[ePanelTour.Popup], true);
		TsUtil.Activate(this.m_dicOutGamePanelList[ePanelTour.Tour], false);
		TsUtil.Activate(this.m_dicOutGamePanelList[ePanelTour.Intro], false);
	}

	/// <summary>
	/// Unlike GetPanel, this indexes the map directly, so an unregistered key throws
	/// KeyNotFoundException rather than returning null.
	/// </summary>
	private T GetOutGamePanel<T>(ePanelTour _eOutGamePanel) where T : MonoBehaviour
	{
		if (this.m_dicOutGamePanelList[_eOutGamePanel] != null)
		{
			return this.m_dicOutGamePanelList[_eOutGamePanel].GetComponent<T>();
		}
		return (T)((object)null);
	}

	public bool IsActivePanel(ePanelTour _ePanel)
	{
		// A panel not in the map counts as inactive.
		return this.m_dicOutGamePanelList.ContainsKey(_ePanel) && this.m_dicOutGamePanelList[_ePanel].activeInHierarchy;
	}

	public GameObject ActivatePanel(ePanelTour _ePanel, bool _bActive)
	{
		if (!this.m_dicOutGamePanelList.ContainsKey(_ePanel))
		{
			return null;
		}
		this.m_dicOutGamePanelList[_ePanel].SetActive(_bActive);
		return this.m_dicOutGamePanelList[_ePanel];
	}

	public GameObject GetPanel(ePanelTour _ePanel)
	{
		if (!this.m_dicOutGamePanelList.ContainsKey(_ePanel))
		{
			return null;
		}
		return this.m_dicOutGamePanelList[_ePanel];
	}

	/// <summary>
	/// Returns null when the panel is not registered or has no T component; because T is a
	/// Component, the null checks use Unity's equality, so destroyed objects also count as missing.
	/// </summary>
	public T GetPanelScript<T>(ePanelTour _ePanel) where T : Component
	{
		GameObject panel = this.GetPanel(_ePanel);
		if (null == panel)
		{
			return (T)((object)null);
		}
		T component = panel.GetComponent<T>();
		if (null == component)
		{
			return (T)((object)null);
		}
		return component;
	}

	/// <summary>
	/// Saves the old mode before switching; ChangeMenu then hides the other switchable panels and
	/// shows the new one.
	/// </summary>
	public void ChangeOutGameMode(ePanelTour _eChangeMode)
	{
		this.m_ePrevMode = this.m_eCurrentMode;
		this.m_eCurrentMode = _eChangeMode;
		this.ChangeBackground(this.m_ePrevMode, this.m_eCurrentMode);
		this.ChangeMenu(this.m_ePrevMode, this.m_eCurrentMode);
	}

	private void ChangeBackground(ePanelTour _ePrevMode, ePanelTour _eCurrentMode)
	{
	}

	private void ChangeMenu(ePanelTour _ePrevMode, ePanelTour _eCurrentMode)
	{
		this.ActivateOutGamePanel(_eCurrentMode, true);
	}

	private void ActivateOutGamePanel(ePanelTour _eOutGameMode, bool _bActive = true)
	{
		foreach (KeyValuePair<ePanelTour, GameObject> current in this.m_dicOutGamePanelList)
		{
			// Base, Background and Popup keep their state, and every other registered panel is
			// hidden; with the current map that means Tour and Intro. For example, switching to
			// Intro hides both, then shows Intro again below.
			if (current.Value != null && current.Key != ePanelTour.Base && current.Key != ePanelTour.Background && current.Key != ePanelTour.Popup)
			{
				current.Value.SetActive(false);
			}
		}
		// A mode that is not in the map leaves all switchable panels hidden.
		if (this.m_dicOutGamePanelList.ContainsKey(_eOutGameMode) && this.m_dicOutGamePanelList[_eOutGameMode] != null)
		{
			this.m_dicOutGamePanelList[_eOutGameMode].SetActive(_bActive);
			this.ChangeBaseMenu(_eOutGameMode);
		}
	}

	private void ChangeBaseMenu(ePanelTour _eInGameMode)
	{
	}

	public void AddEvent(ePanelTour _ePanel, EventHandler _cEventHandler)
	{
		ePanelTour ePanelTour = _ePanel;
		if (ePanelTour == ePanelTour.Base)
		{
		}
	}

	public void DelEvent(ePanelTour _ePanel, EventHandler _cEventHandler = null)
	{
		ePanelTour ePanelTour = _ePanel;
		if (ePanelTour == ePanelTour.Base)
		{
		}
	}

	/// <summary>
	/// The music item is not used; any call launches the tour in-game scene.
	/// </summary>
	public void OnEventPlayMusic(TsMusicItemData _cMusicItemData)
	{
		SGT.Scene.RunTourGameToInGame();
	}

	public void OpenPanelTour()
	{
		this.ActivatePanel(ePanelTour.Tour, true);
	}

	public void OpenPanelIntro()
	{
		this.ActivatePanel(ePanelTour.Intro, true);
	}

	public bool IsActiveAnyPopup()
	{
		// With no popup manager assigned, no popup counts as open.
		return null != this.m_cTsUIOutGamePopupManager && this.m_cTsUIOutGamePopupManager.IsActiveAnyPopup();
	}

	public void GoToOutGame()
	{
		SGT.Scene.RunTourToOutGame();
	}

	public T PopupInstance<T>(TsUITourPopupManager.eOutGamePopup _eOutGamePopup) where T : TsUIOutGamePopupManager_Base
	{
		// Returns the popup's instance only when it is a T; any other type, or none, gives null.
		if (this.m_cTsUIOutGamePopupManager.GetPanelInstance(_eOutGamePopup) is T)
		{
			return this.m_cTsUIOutGamePopupManager.GetPanelInstance(_eOutGamePopup) as T;
		}
		return (T)((object)null);
	}

	/// <summary>
	/// Each OpenPopup overload and OpenWebView first activates the Popup panel and then forwards
	/// its arguments unchanged to the popup manager. Debug.Assert only logs on failure and does not
	/// halt the call.
	/// </summary>
	public void OpenPopup(TsUITourPopupManager.eOutGamePopup _eOutGamePopup, Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null)
	{
		Debug.Assert(null != this.m_cTsUIOutGamePopupManager);
		this.ActivatePanel(ePanelTour.Popup, true);
		this.m_cTsUIOutGamePopupManager.OpenPopup(_eOutGamePopup, _onOK, _onCancel, _onExtend_1);
	}

	public void OpenPopup(TsUITourPopupManager.eOutGamePopup _eOutGamePopup, Action<string> _onOK = null, Action _onCancel = null, Action _onExtend_1 = null)
	{
		Debug.Assert(null != this.m_cTsUIOutGamePopupManager);
		this.ActivatePanel(ePanelTour.Popup, true);
		this.m_cTsUIOutGamePopupManager.OpenPopup(_eOutGamePopup, _onOK, _onCancel, _onExtend_1);
	}

	public void OpenPopup(TsUITourPopupManager.eOutGamePopup _eOutGamePopup, string _strMessage, Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null)
	{
		Debug.Assert(null != this.m_cTsUIOutGamePopupManager);
		this.ActivatePanel(ePanelTour.Popup, true);
		this.m_cTsUIOutGamePopupManager.OpenPopup(_eOutGamePopup, _strMessage, _onOK, _onCancel, _onExtend_1);
	}

	/// <summary>
	/// The ref parameter passes the caller's variable through to the popup manager, so any change
	/// made there is seen by the caller.
	/// </summary>
	public void OpenPopup(TsUITourPopupManager.eOutGamePopup _eOutGamePopup, ref TsMusicItemData _cMusicItemData, Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null)
	{
		Debug.Assert(null != this.m_cTsUIOutGamePopupManager);
		this.ActivatePanel(ePanelTour.Popup, true);
		this.m_cTsUIOutGamePopupManager.OpenPopup(_eOutGamePopup, ref _cMusicItemData, _onOK, _onCancel, _onExtend_1);
	}

	public void OpenPopup(TsUITourPopupManager.eOutGamePopup _eOutGamePopup, ref TsMusicItemData _cMusicItemData, eRankingType _type, Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null)
	{
		Debug.Assert(null != this.m_cTsUIOutGamePopupManager);
		this.ActivatePanel(ePanelTour.Popup, true);
		this.m_cTsUIOutGamePopupManager.OpenPopup(_eOutGamePopup, ref _cMusicItemData, _type, _onOK, _onCancel, _onExtend_1);
	}

	public void OpenPopup(TsUITourPopupManager.eOutGamePopup _eOutGamePopup, List<TsMusicItemData> _listMusicItemDataList, Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null)
	{
		Debug.Assert(null != this.m_cTsUIOutGamePopupManager);
		this.ActivatePanel(ePanelTour.Popup, true);
		this.m_cTsUIOutGamePopupManager.OpenPopup(_eOutGamePopup, _listMusicItemDataList, _onOK, _onCancel, _onExtend_1);
	}

	public void OpenPopup(TsUITourPopupManager.eOutGamePopup _eOutGamePopup, ref TsStorePackageItemData _cStorePackageItemData, Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null)
	{
		Debug.Assert(null != this.m_cTsUIOutGamePopupManager);
		this.ActivatePanel(ePanelTour.Popup, true);
		this.m_cTsUIOutGamePopupManager.OpenPopup(_eOutGamePopup, ref _cStorePackageItemData, _onOK, _onCancel, _onExtend_1);
	}

	public void OpenWebView(TsUITourPopupManager.eOutGamePopup _eOutGamePopup, string _strURL, Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null)
	{
		Debug.Assert(null != this.m_cTsUIOutGamePopupManager);
		this.ActivatePanel(ePanelTour.Popup, true);
		this.m_cTsUIOutGamePopupManager.OpenWebView(_eOutGamePopup, _strURL, _onOK, _onCancel, _onExtend_1);
	}

	public void OpenPopup(TsUITourPopupManager.eOutGamePopup _eOutGamePopup, ref TsAvatarItemData _cAvatarItemData, Action _onOK = null, Action _onCancel = null, Action _onExtend_1 = null)
	{
		Debug.Assert(null != this.m_cTsUIOutGamePopupManager);
		this.ActivatePanel(ePanelTour.Popup, true);
		this.m_cTsUIOutGamePopupManager.OpenPopup(_eOutGamePopup, ref _cAvatarItemData, _onOK, _onCancel, _onExtend_1);
	}
}
