using UnityEngine;

/// <summary>
/// The out-game menu bar over the main panel: the tabs (My Songs, Ranking, Collection, MultiPlay),
/// the player bar and the buttons for the store, mailbox, more games, blog and Champions Tour. A
/// tab or panel whose screen reads a server answer from SGT.API when it opens sends that request
/// first and opens on the answer.
/// </summary>
public class TsUIOutGameBaseManager : MonoBehaviour
{
	public enum eMenu
	{
		Main,
		MySongs,
		Ranking,
		Collection,
		MultiPlay,
		ChampionsTour,
	}

	[SerializeField] UIToggle m_toggleMySongs = null;
	[SerializeField] UIToggle m_toggleRanking = null;
	[SerializeField] UIToggle m_toggleCollection = null;
	[SerializeField] UIToggle m_toggleMultiPlay = null;
	[SerializeField] TsUIOutGameMyInfomationController m_cMyInfomationController = null;

	eMenu m_eCurrentMenu = eMenu.Main;

	/// <summary>
	/// A tab goes back to the main menu with the back key through OnActiveMainEvent; the event is
	/// static, so it is removed again in OnDisable.
	/// </summary>
	void OnEnable()
	{
		TsUIOutGameMainManager_Base.OnActiveMainEvent += OnActiveMain;
	}

	void OnDisable()
	{
		TsUIOutGameMainManager_Base.OnActiveMainEvent -= OnActiveMain;
	}

	void OnActiveMain()
	{
		SetMenu(eMenu.Main);
	}

	public eMenu GetCurrentTapMenu()
	{
		return m_eCurrentMenu;
	}

	/// <summary>
	/// When the main panel comes up, the tab kept in SGT.Global opens again (for example MultiPlay
	/// after leaving a room); other panels leave the tabs as they are.
	/// </summary>
	public void ChangeMenu(ePanelOutGame _ePanel)
	{
		if (ePanelOutGame.Main != _ePanel)
		{
			return;
		}

		switch (SGT.Global.eCurrentOutGameMenu)
		{
			case eMenu.MySongs:		OnUIEventToggleMySongs(true);		break;
			case eMenu.Ranking:		OnUIEventToggleRanking(true);		break;
			case eMenu.Collection:	OnUIEventToggleCollection(true);	break;
			case eMenu.MultiPlay:	OnUIEventToggleMultiPlay(true);		break;
			default:				SetMenu(eMenu.Main);				break;
		}
	}

	/// <summary>
	/// SGT.Global is set before the panel opens, since the panels read it when they are enabled.
	/// </summary>
	void SetMenu(eMenu _eMenu)
	{
		m_eCurrentMenu = _eMenu;
		ActivateToggle(_eMenu);

		SGT.UIOutGame.SetMainMenu(_eMenu);
	}

	void ActivateToggle(eMenu _eMenu)
	{
		SGT.Global.eCurrentOutGameMenu = _eMenu;

		m_toggleMySongs.value = (eMenu.MySongs == _eMenu);
		m_toggleRanking.value = (eMenu.Ranking == _eMenu);
		m_toggleCollection.value = (eMenu.Collection == _eMenu);
		m_toggleMultiPlay.value = (eMenu.MultiPlay == _eMenu);
	}

	public void ForceRefresh()
	{
		RefreshMyInfomation();
	}

	public void RefreshMyInfomation()
	{
		m_cMyInfomationController.Refresh();
	}

	/// <summary>
	/// The store home reads SGT.API.NewStoreListReturn and StoreNoticeReturn when it opens, so both
	/// are fetched first. Offline the store stays shut.
	/// </summary>
	public void TryOpenStore()
	{
		if (SGT.Global.UseOfflineMode)
		{
			return;
		}

		SGT.UIMain.ActivateWaiting(true);
		SGT.API.ReqNewStoreList(r => SGT.API.ReqStoreNotice(a => OnRecvPanel(ePanelOutGame.Store), OnError, true), OnError, true);
	}

	/// <summary>
	/// Closes the store into the My Songs tab, which then opens the song chosen in the store.
	/// </summary>
	public void MoveStoreToSelectMusic()
	{
		OnUIEventToggleMySongs(true);

		SGT.UIOutGame.MoveStoreToMainSelectMusic();
	}

	#region UI Event

	public void OnUIEventToggleMySongs(bool _bActive)
	{
		if (_bActive)
		{
			SetMenu(eMenu.MySongs);
		}
	}

	public void OnUIEventToggleCollection(bool _bActive)
	{
		if (_bActive)
		{
			SetMenu(eMenu.Collection);
		}
	}

	/// <summary>
	/// The ranking tab shows SGT.API.GetRankMainReturn.
	/// </summary>
	public void OnUIEventToggleRanking(bool _bActive)
	{
		if (_bActive)
		{
			SGT.UIMain.ActivateWaiting(true);
			SGT.API.ReqGetRankMain(a => OnRecvMenu(eMenu.Ranking), OnError, true);
		}
	}

	/// <summary>
	/// The MultiPlay tab shows the channels of SGT.API.GetServerListReturn.
	/// </summary>
	public void OnUIEventToggleMultiPlay(bool _bActive)
	{
		if (_bActive)
		{
			SGT.UIMain.ActivateWaiting(true);
			SGT.API.ReqGetServerList(a => OnRecvMenu(eMenu.MultiPlay), OnError, true);
		}
	}

	public void OnUIEventChampionsTour()
	{
		SGT.UIOutGame.m_cUIOutGameMainManager.m_TsUIOutGameMainManager_Main.OnUIEventChampionsTour();
	}

	/// <summary>
	/// The mailbox lists SGT.API.PostReturn.
	/// </summary>
	public void OnUIEventOpenPost()
	{
		SGT.UIMain.ActivateWaiting(true);
		SGT.API.ReqPostGetPost(a => OnRecvPanel(ePanelOutGame.PostBox), OnError, true);
	}

	/// <summary>
	/// The more-games page lists SGT.API.MoreGamesReturn.
	/// </summary>
	public void OnUIEventMoreGames()
	{
		SGT.UIMain.ActivateWaiting(true);
		SGT.API.ReqMoreGames(a => OnRecvPanel(ePanelOutGame.MoreGames), OnError, true);
	}

	public void OnUIEventBlog()
	{
		Application.OpenURL(SGT.UIOutGame.m_cUIOutGameMainManager.BlogURL);
	}

	#endregion

	void OnRecvMenu(eMenu _eMenu)
	{
		SGT.UIMain.ActivateWaiting(false);
		SetMenu(_eMenu);
	}

	void OnRecvPanel(ePanelOutGame _ePanel)
	{
		SGT.UIMain.ActivateWaiting(false);
		SGT.UIOutGame.ActivatePanel(_ePanel, true);
	}

	/// <summary>
	/// The shown tab stays; the toggles and SGT.Global go back to it.
	/// </summary>
	void OnError(common.errorRetCode _errorRetCode, bool _bUseOpenPopup)
	{
		SGT.UIMain.ActivateWaiting(false);
		SGT.UIMain.OnErrorCommon(_errorRetCode, _bUseOpenPopup);

		ActivateToggle(m_eCurrentMenu);
	}
}
