/*
 * Runs a three-tab store screen with Home, TopChart and Purchased tabs. Awake maps each menu value
 * to its tab component and its toggle. Every OnEnable subscribes to the shared static store
 * events, reopens on Home and fades out the main background music. Tab handlers go through
 * SetMenu, which hides every tab, shows the chosen one, syncs the toggles and logs the screen to
 * analytics. Closing asks the popup component to close, with a callback that turns the store panel
 * off. OnDisable unsubscribes and fades the music back in.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class TsUIOutGameStoreManager : MonoBehaviour
{
	public TsUIOutGameStoreManager_Home			m_TsUIOutGameStoreManager_Home;
	public TsUIOutGameStoreManager_TopCharts	m_TsUIOutGameStoreManager_TopCharts;
	public TsUIOutGameStoreManager_Purchased	m_TsUIOutGameStoreManager_Purchased;

	public UIToggle          m_toggleHome;
	public UIToggle          m_toggleTopCharts;
	public UIToggle          m_togglePurchased;

	public enum eMenu
	{
		None = 0,
		Home,
		TopChart,
		Purchased,

		Max
	}

	/// <summary>
	/// This is the tab shown now. OnEnable resets it to Home, so the store always reopens on Home
	/// whatever tab it was closed on.
	/// </summary>
	private eMenu						m_eCurrentMenu			= eMenu.Home;
	private Dictionary<eMenu, TsUIOutGameStoreManager_Base> m_dicMainMenu     = new Dictionary<eMenu, TsUIOutGameStoreManager_Base>();
	private Dictionary<eMenu, UIToggle>	m_dicMainMenuList		= new Dictionary<eMenu, UIToggle>();

	void Awake()
	{
		// Awake runs before the first OnEnable, so both dictionaries are filled before InitTab
		// reads them.
		Initialize ();
	}

	IEnumerator Start()
	{
        yield return StartCoroutine(TsMonoSingleton<TsAssetBundleManagerSGT>.Instance.Initialize_Server());
    }

	void OnEnable()
	{
		// This is paired with RemoveEvent in OnDisable, so the static events hold these handlers
		// only while the store is enabled and never twice.
		AddEvent ();

		m_eCurrentMenu = eMenu.Home;

		InitTab ();

		if (true == TsMonoSingleton<SoundManagerSGT>.Exists)
		{
			SGT.Sound.FadeOutVolume_MainBGM ();
		}
	}

	void OnDisable()
	{
		RemoveEvent ();

		if (true == TsMonoSingleton<SoundManagerSGT>.Exists)
		{
			SGT.Sound.FadeInVolume_MainBGM ();
		}
	}

	private void AddEvent()
	{
		TsUIOutGameStoreManager_Base.OnActiveStoreHomeEvent  += OnActiveStoreFeatured;
		TsUIOutGameStoreManager_Base.OnForceCloseStoreEvent  += OnForceCloseStore;
	}

	private void RemoveEvent()
	{
		TsUIOutGameStoreManager_Base.OnActiveStoreHomeEvent  -= OnActiveStoreFeatured;
		TsUIOutGameStoreManager_Base.OnForceCloseStoreEvent  -= OnForceCloseStore;
	}

	private void Initialize()
	{
		m_dicMainMenu.Clear ();

		m_dicMainMenu.Add(eMenu.Home, m_TsUIOutGameStoreManager_Home);
		m_dicMainMenu.Add(eMenu.TopChart, m_TsUIOutGameStoreManager_TopCharts);
		m_dicMainMenu.Add(eMenu.Purchased, m_TsUIOutGameStoreManager_Purchased);

		m_dicMainMenuList.Clear();

		m_dicMainMenuList.Add(eMenu.Home, m_toggleHome);
		m_dicMainMenuList.Add(eMenu.TopChart, m_toggleTopCharts);
		m_dicMainMenuList.Add(eMenu.Purchased, m_togglePurchased);
	}

	private void InitTab()
	{
		switch (m_eCurrentMenu)
		{
		case eMenu.Home:		OnUIEventFeatured(true);	break;
		case eMenu.TopChart:	OnUIEventTopCharts(true);	break;
		case eMenu.Purchased:	OnUIEventPurchased(true);	break;
		}
	}

	private void ActivateToggle(eMenu _eMenu)
	{
		foreach (KeyValuePair<eMenu, UIToggle> element in m_dicMainMenuList)
		{
			// Only the toggle whose key matches is set true.
			element.Value.value = (_eMenu == element.Key);
		}

		SGT.Analytics.LogScreen("OutGame", "Store", _eMenu.ToString());
	}

	private void SetMenu(eMenu _eMenu)
	{
		ActivateToggle (_eMenu);

		Debug.Assert (null != m_dicMainMenu);

		m_eCurrentMenu = _eMenu;

		// All tabs are hidden first and then the chosen one is shown, so exactly one tab stays
		// active. Reversing the order would hide the chosen tab as well.
		foreach (KeyValuePair<eMenu, TsUIOutGameStoreManager_Base> element in m_dicMainMenu)
		{
			TsUtil.Activate(element.Value.gameObject, false);
		}
		
		TsUtil.Activate(m_dicMainMenu[m_eCurrentMenu].gameObject, true);
	}

	public void Refresh (ref TsMusicItemData _cMusicItemData)
	{
		// The indexer throws for a missing key. Here m_eCurrentMenu only ever holds Home, TopChart
		// or Purchased, and each of these has an entry.
		if (null != m_dicMainMenu[m_eCurrentMenu])
		{
			m_dicMainMenu[m_eCurrentMenu].Refresh (ref _cMusicItemData);
		}
	}

	private void CloseStore()
	{
		this.gameObject.GetComponent<TsUIPopupInOutPosition>().Close(this.OnCloseStore);

		// Logs the out-game tab behind the store as the screen now shown, with an empty detail
		// field.
		TsUIOutGameBaseManager.eMenu eMenu = SGT.UIOutGame.m_cUIOutGameBaseManager.GetCurrentTapMenu ();

		SGT.Analytics.LogScreen("OutGame", eMenu.ToString(), String.Empty);
	}

	private void OnCloseStore()
	{
		SGT.UIOutGame.ActivatePanel(ePanelOutGame.Store, false);
	}

	private void OnActiveStoreFeatured()
	{
		OnUIEventFeatured (true);
	}

	private void OnForceCloseStore()
	{
		CloseStore ();
	}
	
	/// <summary>
	/// With _bActive false the panels stay as they are, but the toggles are still forced to Home.
	/// </summary>
	public void OnUIEventFeatured (bool _bActive)
	{
		if (true == _bActive)
		{
			SetMenu (eMenu.Home);
		}
		ActivateToggle (eMenu.Home);
	}
	
	public void OnUIEventTopCharts(bool _bActive)
	{
		if (true == _bActive)
		{
			SetMenu(eMenu.TopChart);
		}
		ActivateToggle (eMenu.TopChart);
	}
	
	public void OnUIEventPurchased(bool _bActive)
	{
		if (true == _bActive)
		{
			SetMenu(eMenu.Purchased);
		}
		ActivateToggle (eMenu.Purchased);
	}
	
	public void OnUIEventClose()
	{
		CloseStore();
	}
}
