/*
 * Runs the store's main screen, which has five tabs (Home, Package, Avatar, Credit and CP) and
 * labels for GP, CP and MP. Awake fills two dictionaries keyed by menu value, one holding tab
 * components and one holding toggles. It also hands each tab the OnMessageTabs callback so the
 * tabs can report back. OnEnable subscribes to the shared static store events, reopens on the tab
 * stored in SGT.Global.eCurrentStoreMenu, fades out the music, refreshes the currency labels and
 * pauses videos. OnDisable undoes these steps. Switching to CP waits for a diamond bonus request
 * to succeed before the tab changes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class TsUIOutGameStoreManager2 : MonoBehaviour 
{
	/// <summary>
	/// A tab sends this through OnMessageRefresh to switch the store to the CP tab. Any other
	/// message means refresh.
	/// </summary>
	public const string DETAIL_MESSAGE_GOSTORE = "GOSTORE";

    /// <summary>
    /// 메뉴 토글
    /// </summary>
    [SerializeField]
	private UIToggle								m_toggleHome;
    [SerializeField]
	private UIToggle								m_togglePackage;
    [SerializeField]
    private UIToggle								m_toggleAvatar;
    [SerializeField]
    private UIToggle								m_toggleCredit;
	[SerializeField]
	private UIToggle								m_toggleCP;

    /// <summary>
    /// 메뉴 컨텐츠
    /// </summary>
    [SerializeField] 
	private TsUIStoreTab_Home						m_tabTsUIStoreTab_Home;
	[SerializeField] 
	private TsUIStoreTab_Package					m_tabTsUIStoreTab_Package;
	[SerializeField] 
	private TsUIStoreTab_Avatar						m_tabTsUIStoreTab_Avatar;
	[SerializeField] 
	private TsUIStoreTab_Credit						m_tabTsUIStoreTab_Credit;
	[SerializeField] 
	private TsUIStoreTab_CP							m_tabTsUIStoreTab_CP;


	// 재화 수치.
	[SerializeField]
	private UILabel									m_lableGPCount;
	[SerializeField]
	private UILabel									m_lableCPCount;
	[SerializeField]
	private UILabel									m_lableMPCount;

	public enum eMenu
	{
		None = 0,
		Home,
		Package,
		Avatar,
		Credit,
		CP,
		/// <summary>
		/// TopChart and Purchased have no entry in either dictionary, so SetMenu ignores them; only
		/// Home to CP are mapped.
		/// </summary>
		TopChart,
		Purchased,
		Max
	}
	private eMenu						m_eCurrentMenu			= eMenu.Home;
	private Dictionary<eMenu, TsUIOutGameStoreManager_Base> m_dicMainMenu     = new Dictionary<eMenu, TsUIOutGameStoreManager_Base>();
	private Dictionary<eMenu, UIToggle>	m_dicMainMenuList		= new Dictionary<eMenu, UIToggle>();

	void Awake()
	{
		Initialize ();
	}

	IEnumerator Start()
	{
        yield return StartCoroutine(TsMonoSingleton<TsAssetBundleManagerSGT>.Instance.Initialize_Server());
    }

	void OnEnable()
	{
		AddEvent ();

		// The opening tab comes from shared global state. If that state holds CP, InitTab starts
		// the diamond bonus request before the tab appears.
		m_eCurrentMenu = SGT.Global.eCurrentStoreMenu;

		InitTab ();

		if (true == TsMonoSingleton<SoundManagerSGT>.Exists)
		{
			SGT.Sound.FadeOutVolume_MainBGM ();
		}

		// 상점 대문용 재화 수치
		SetUserAsset ();
		// 동영상 재생 일시 정지
		if (true == TsMonoSingleton<TsVideoManagerSGT>.Exists)
		{
			// Videos are paused here and resumed in OnDisable, so they stay stopped only while the
			// store is enabled.
			TsMonoSingleton<TsVideoManagerSGT>.Instance.PauseMovieAll ();
		}
	}

	void OnDisable()
	{
		// 동영상 재생 재개
		if (true == TsMonoSingleton<TsVideoManagerSGT>.Exists)
		{
			TsMonoSingleton<TsVideoManagerSGT>.Instance.ResumeMovieAll ();
		}

		RemoveEvent ();

		if (true == TsMonoSingleton<SoundManagerSGT>.Exists)
		{
			SGT.Sound.FadeInVolume_MainBGM ();
		}
	}

	private void AddEvent()
	{
        TsUIOutGameStoreManager_Base.OnActiveStoreHomeEvent  += OnActiveStoreHome;
        TsUIOutGameStoreManager_Base.OnForceCloseStoreEvent  += OnForceCloseStore;
	}

	private void RemoveEvent()
	{
        TsUIOutGameStoreManager_Base.OnActiveStoreHomeEvent  -= OnActiveStoreHome;
        TsUIOutGameStoreManager_Base.OnForceCloseStoreEvent  -= OnForceCloseStore;
	}

	private void Initialize()
	{
		m_dicMainMenu.Clear ();

        // 매뉴 참조 위해 추가
		m_dicMainMenu.Add(eMenu.Home        , m_tabTsUIStoreTab_Home);
        m_dicMainMenu.Add(eMenu.Package     , m_tabTsUIStoreTab_Package);
        m_dicMainMenu.Add(eMenu.Avatar      , m_tabTsUIStoreTab_Avatar);
        m_dicMainMenu.Add(eMenu.Credit      , m_tabTsUIStoreTab_Credit);
		m_dicMainMenu.Add(eMenu.CP      	, m_tabTsUIStoreTab_CP);


		m_dicMainMenuList.Clear();

		m_dicMainMenuList.Add(eMenu.Home        , m_toggleHome);
        m_dicMainMenuList.Add(eMenu.Package     , m_togglePackage);
        m_dicMainMenuList.Add(eMenu.Avatar      , m_toggleAvatar);
        m_dicMainMenuList.Add(eMenu.Credit      , m_toggleCredit);
		m_dicMainMenuList.Add(eMenu.CP      	, m_toggleCP);
		
		// 메시지 전달 받을 수 있도록 델리게이트 추가.
		foreach(KeyValuePair<eMenu, TsUIOutGameStoreManager_Base> menu_Obj in m_dicMainMenu )
		{
			TsUIOutGameStoreManager_Base storeTap = menu_Obj.Value as TsUIOutGameStoreManager_Base;
			if( null != storeTap )
			{
				storeTap.OnMessageRefresh = OnMessageTabs;
			}
		}
		
		// 상점 대문용 재화 수치
		SetUserAsset ();
	}
	
	/// <summary>
	/// 상점 대문에 자산 정보를 셋팅.
	/// </summary>
	private void SetUserAsset()
	{
		// If the table is missing, the labels keep their old text. Otherwise each value is printed
		// as-is, e.g. a GP of 1500 shows as "1500".
		UserInfoTable table = SGT.Table.GetTable<UserInfoTable>();
		if( null != table )
		{
			m_lableGPCount.text = string.Format("{0}", table.GetUserGP());
			m_lableCPCount.text = string.Format("{0}", table.GetUserCP());
			m_lableMPCount.text = string.Format("{0}", table.GetUserMP());
		}
	}
	
	/// <summary>
	/// 서브 탭에서 온 메시지 처리.
	/// </summary>
	private void OnMessageTabs(string message)
	{
		// This is an exact, case-sensitive match on the constant. Every other string, including an
		// empty one, takes the refresh path.
		if( message == DETAIL_MESSAGE_GOSTORE )
		{
			OnUIEventCP(true);
		}
		else
		{
			SetUserAsset ();
			
			foreach(KeyValuePair<eMenu, TsUIOutGameStoreManager_Base> menu_Obj in m_dicMainMenu )
			{
				TsUIOutGameStoreManager_Base storeTap = menu_Obj.Value as TsUIOutGameStoreManager_Base;
				// activeSelf limits the refresh to the tab that SetMenu left switched on, so
				// hidden tabs are not refreshed.
				if( null != storeTap && storeTap.gameObject.activeSelf )
				{
					storeTap.Refresh();
				}
			}
			
			SGT.UIOutGame.Refresh_MySong();
		}
	}
	
	private void InitTab()
	{
		switch (m_eCurrentMenu)
		{
		case eMenu.Home:		OnUIEventHome(true);        break;
        case eMenu.Package:     OnUIEventPackage(true);     break;
        case eMenu.Avatar:      OnUIEventAvatar(true);      break;
        case eMenu.Credit:      OnUIEventCredit(true);      break;
		case eMenu.CP:      	OnUIEventCP(true); 			break;
		}
	}

	private void ActivateToggle(eMenu _eMenu)
	{
		foreach (KeyValuePair<eMenu, UIToggle> element in m_dicMainMenuList)
		{
			element.Value.value = (_eMenu == element.Key);
		}

		SGT.Analytics.LogScreen("OutGame", "Store", _eMenu.ToString());
	}

	private void SetMenu(eMenu _eMenu)
	{
		if (false == m_dicMainMenu.ContainsKey(_eMenu))
		{
			return;
		}

		ActivateToggle (_eMenu);

		Debug.Assert (null != m_dicMainMenu);

		m_eCurrentMenu = _eMenu;

		// All tabs are hidden and then the chosen one is shown, so only one tab remains visible.
		foreach (KeyValuePair<eMenu, TsUIOutGameStoreManager_Base> element in m_dicMainMenu)
		{
			TsUtil.Activate(element.Value.gameObject, false);
		}
		
		TsUtil.Activate(m_dicMainMenu[m_eCurrentMenu].gameObject, true);
	}

	public void Refresh (ref TsMusicItemData _cMusicItemData)
	{
		if (null != m_dicMainMenu[m_eCurrentMenu])
		{
			m_dicMainMenu[m_eCurrentMenu].Refresh (ref _cMusicItemData);
		}
		
		//재화 수치 갱신.
		SetUserAsset ();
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

	private void OnActiveStoreHome()
	{
		OnUIEventHome (true);
	}

	private void OnForceCloseStore()
	{
		CloseStore ();
	}

	public void OnUIEventHome (bool _bActive)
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
			// SetMenu ignores TopChart, so only ActivateToggle has an effect. Because no toggle is
			// keyed TopChart, every toggle is turned off.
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

    public void OnUIEventPackage(bool _bActive)
    {
        if(true == _bActive)
        {
            SetMenu(eMenu.Package);
        }
        ActivateToggle(eMenu.Package);
    }

    public void OnUIEventAvatar(bool _bActive)
    {
        if(true == _bActive)
        {
            SetMenu(eMenu.Avatar);
        }
        ActivateToggle(eMenu.Avatar);
    }

    public void OnUIEventCredit(bool _bActive)
    {
        if(true == _bActive)
        {
            SetMenu(eMenu.Credit);
        }
        ActivateToggle(eMenu.Credit);
    }

	public void OnUIEventCP(bool _bActive)
	{
		// The waiting indicator stays up until the request answers. Both the success lambda and
		// OnErroCheckBonusDiamond turn it off.
		SGT.UIMain.ActivateWaiting(true);
		// The tab switch happens only inside this success callback, so CP is shown only after the
		// diamond bonus reply arrives.
		SGT.API.ReqGetDiamondBonus(ResultGetDiamondBonus => {
			// 통신이 정상적으로 되면 실행
			@SGT.UIMain.ActivateWaiting(false);
			if(true == _bActive)
			{
				SetMenu(eMenu.CP);
			}
			ActivateToggle (eMenu.CP);
			
		}, OnErroCheckBonusDiamond, false);
	}
	
	/// <summary>
    /// 통신 에러 발생시 처리되는 메소드.
    /// </summary>
    private void OnErroCheckBonusDiamond(common.errorRetCode errorCode, bool isPopup)
    {
		SGT.UIMain.ActivateWaiting(false);
		SGT.UIMain.OpenPopup(errorCode.Errmsg, () => { }, () => { });
		
		// The failed request never changed m_eCurrentMenu, so this re-applies the previous tab to
		// the toggles and panels. For example, a failed CP click made from Home ends back on Home.
		SetMenu (m_eCurrentMenu);
    }

    public void OnUIEventClose()
	{
		CloseStore();
	}
}
