/*
 * Runs the out-game main screen: Awake fills a map from menu enum to five sub-menu components,
 * then either plays the looping background movie into m_textureMainBG or registers for movie-state
 * messages and turns BGA mode off. OnMessageMovieState later switches between the movie's render
 * texture and the default texture. SetMenu hides every mapped sub-menu and shows the requested
 * one. ForceRefresh passes refreshes down to the sub-menus. Initialize is guarded by
 * m_bInitialized, so Awake and SetMenu can both call it in either order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TsUIOutGameMainManager : MonoBehaviour
{
	[SerializeField] private UITexture m_textureMainBG;	// 메인 화면 BGA Texture

	// Main Menu Manager
	public TsUIOutGameMainManager_Main m_TsUIOutGameMainManager_Main;
	public TsUIOutGameMainManager_MultiPlay m_TsUIOutGameMainManager_MultiPlay;
	public TsUIOutGameMainManager_MySongs m_TsUIOutGameMainManager_MySong;
	public TsUIOutGameMainManager_Ranking m_TsUIOutGameMainManager_Ranking;
	public TsUIOutGameMainManager_Collection m_TsUIOutGameMainManager_Collection;

	public UIButton m_buttonMoreGames;

	private int m_iServerUptime = 0;

	/// <summary>
	/// Keys are the five menus registered in Initialize; SetMenu and RefreshMySong index it
	/// directly, so those keys must be present first.
	/// </summary>
	private Dictionary<TsUIOutGameBaseManager.eMenu, TsUIOutGameMainManager_Base> m_dicMainMenu = new Dictionary<TsUIOutGameBaseManager.eMenu, TsUIOutGameMainManager_Base>();

	private readonly string m_strBlogURL = "https://studio-blog.example/blog";
	public string BlogURL { get { return m_strBlogURL; } }

	/// <summary>
	/// Set once Initialize has filled m_dicMainMenu; later calls return at once instead of
	/// rebuilding the map.
	/// </summary>
	private bool m_bInitialized = false;

	void Awake()
	{
		Initialize();

		if (SGT.Global.UseOutGameBGA == true)
		{
			TsMonoSingleton<TsVideoManagerSGT>.Instance.PlayMovie(TsVideoManagerSGT.eMovieType.OutGame_BG, "common/outgame/mainback.mp4", true, OnMessageMovieState);
			// The movie renders into a texture owned by the video manager, and the UI texture
			// simply points at it.
			m_textureMainBG.mainTexture = TsMonoSingleton<TsVideoManagerSGT>.Instance.GetRenderTexture(TsVideoManagerSGT.eMovieType.OutGame_BG);
		}
		else
		{
			// Registering the callback means a later BGAMode or NoBGAMode state still reaches
			// OnMessageMovieState, even though no movie is started here.
			TsMonoSingleton<TsVideoManagerSGT>.Instance.RegisterMessageCallBack(TsVideoManagerSGT.eMovieType.OutGame_BG, OnMessageMovieState);
			TsMonoSingleton<TsVideoManagerSGT>.Instance.BGAMode(TsVideoManagerSGT.eMovieType.OutGame_BG, false);
		}
	}

	private void OnMessageMovieState(MoviePlayer.eCurrentState state)
	{
		switch (state)
		{
			// Switching to BGA mode starts the movie through CorCallMovie; states other than the
			// two handled here are ignored.
			case MoviePlayer.eCurrentState.BGAMode:
				StartCoroutine(CorCallMovie());
				break;
			case MoviePlayer.eCurrentState.NoBGAMode:
				m_textureMainBG.mainTexture = TsMonoSingleton<TsVideoManagerSGT>.Instance.GetDefaultTexture(TsVideoManagerSGT.eMovieType.OutGame_BG);
				break;
		}
	}

	private IEnumerator CorCallMovie()
	{
		// Runs on the coroutine's first step, and passes the same callback so later state changes
		// come back to OnMessageMovieState.
		TsMonoSingleton<TsVideoManagerSGT>.Instance.PlayMovie(TsVideoManagerSGT.eMovieType.OutGame_BG, "common/outgame/mainback.mp4", true, OnMessageMovieState);
		m_textureMainBG.mainTexture = TsMonoSingleton<TsVideoManagerSGT>.Instance.GetRenderTexture(TsVideoManagerSGT.eMovieType.OutGame_BG);
		yield return null;
	}

	void OnEnable()
	{
		AddEvent();
		Refresh();
	}

	void OnDisable()
	{
		RemoveEvent();
		CancelInvoke();
	}

	private void AddEvent()
	{		
	}

	private void RemoveEvent()
	{		
	}

	private void Initialize()
	{
		if (m_bInitialized == true)
			return;

		// Dictionary.Add throws on a duplicate key, so the map is cleared before the five entries
		// are added.
		m_dicMainMenu.Clear();
		m_dicMainMenu.Add(TsUIOutGameBaseManager.eMenu.Main, m_TsUIOutGameMainManager_Main);
		m_dicMainMenu.Add(TsUIOutGameBaseManager.eMenu.MySongs, m_TsUIOutGameMainManager_MySong);
		m_dicMainMenu.Add(TsUIOutGameBaseManager.eMenu.Ranking, m_TsUIOutGameMainManager_Ranking);
		m_dicMainMenu.Add(TsUIOutGameBaseManager.eMenu.Collection, m_TsUIOutGameMainManager_Collection);
		m_dicMainMenu.Add(TsUIOutGameBaseManager.eMenu.MultiPlay, m_TsUIOutGameMainManager_MultiPlay);

		m_bInitialized = true;
	}

	private void Refresh()
	{
		
	}

	public void RefreshMyInfomation()
	{
	}

	public void SetMenu(TsUIOutGameBaseManager.eMenu _eMenu)
	{
		Debug.Assert(null != m_dicMainMenu);

		// 최초 실행시 Main 메뉴가 셋팅을 해야하는데 
		// 자동 최적화 테스트 중에 죽는 경우가 발생해서 
		// 비정상 실행 되더라도 최초 강제로 한번 실행하도록 소스 추가
		Initialize();

		// Hides every mapped sub-menu, including the target, and then shows only the target, so
		// exactly one sub-menu is left active. A menu value that is not a key makes the indexer
		// below throw KeyNotFoundException.
		Dictionary<TsUIOutGameBaseManager.eMenu, TsUIOutGameMainManager_Base>.Enumerator e = m_dicMainMenu.GetEnumerator();

		while (e.MoveNext())
		{
			TsUtil.Activate(e.Current.Value.gameObject, false);
		}

		TsUtil.Activate(m_dicMainMenu[_eMenu].gameObject, true);
	}

	public void ForceRefresh()
	{
		// The non-generic IDictionaryEnumerator yields object Key and Value, hence the casts
		// below.
		IDictionaryEnumerator iter = m_dicMainMenu.GetEnumerator();
		while (iter.MoveNext())
		{
			TsUIOutGameMainManager_Base item = (TsUIOutGameMainManager_Base)iter.Value;
			if (item != null)
			{
				// MySongs is refreshed even when hidden; the other sub-menus are refreshed only
				// while their GameObject is activeSelf.
				if ((TsUIOutGameBaseManager.eMenu)iter.Key == TsUIOutGameBaseManager.eMenu.MySongs)
				{
					item.ForceRefresh();
				}
				else
				{
					if (item.gameObject.activeSelf)
						item.ForceRefresh();
				}
			}
		}

		Refresh();
	}

	public void RefreshMySong(ref TsMusicItemData _cMusicItemData)
	{
		// The ref argument is not read; only the MySongs entry is refreshed, and only if it was
		// assigned.
		if (null != m_dicMainMenu[TsUIOutGameBaseManager.eMenu.MySongs])
			m_dicMainMenu[TsUIOutGameBaseManager.eMenu.MySongs].Refresh();
	}

	public void MoveStoreToSelectMusic()
	{
		// Forwards to the MySongs component when the inspector field is set, and does nothing
		// otherwise.
		if (null != m_TsUIOutGameMainManager_MySong)
			m_TsUIOutGameMainManager_MySong.MoveStoreToSelectMusic();
	}	
}	// end of class TsUIOutGameMainManager
