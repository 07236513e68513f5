using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene flow over eScene: each RunXToY loads scene Y (the Unity scene named after the eScene value),
/// whose objects bring the scene up. One load runs at a time; a move asked for during a load follows
/// it (the last one asked wins). The loading panel stays up in InGame until its data is loaded.
/// </summary>
public class TsSceneManagerSGT : TsMonoSingleton<TsSceneManagerSGT>
{
	/// <summary>
	/// The scene the flow is in: the scene being left while a load runs, the loaded one after it.
	/// </summary>
	private eScene m_eCurrentScene = eScene.Main;
	private eScene m_eLoadedCurrentScene = eScene.Main;
	private bool m_bRunSceneLoading = false;
	private eScene m_eReservedScene = eScene.None;

	public eScene CurrentScene { get { return m_eCurrentScene; } }
	public eScene LoadedCurrentScene { get { return m_eLoadedCurrentScene; } }
	public bool RunSceneLoading { get { return m_bRunSceneLoading; } }

	public override void OnInitialize()
	{
		SetDontDestroy();
		SceneManager.sceneLoaded += OnSceneLoaded;
	}

	public override void OnFinalize()
	{
		SceneManager.sceneLoaded -= OnSceneLoaded;
	}

	/// <summary>
	/// _bCloseRoom also ends the room-server connection (CoreAsync), as when a disconnect leaves
	/// multiplay.
	/// </summary>
	public void MoveScene(eScene _eFrom, eScene _eTo, bool _bCloseRoom)
	{
		Debug.LogFormat("[MoveScene] {0} -> {1}", _eFrom, _eTo);

		if (_bCloseRoom && TsMonoSingleton<CoreAsync>.Exists)
		{
			CoreAsync cCoreAsync = TsMonoSingleton<CoreAsync>.Instance;
			cCoreAsync.closeSocket();
			Destroy(cCoreAsync.gameObject);
		}

		if (m_bRunSceneLoading)
		{
			m_eReservedScene = _eTo;
			return;
		}

		m_bRunSceneLoading = true;
		StartCoroutine(LoadScene(_eFrom, _eTo));
	}

	private IEnumerator LoadScene(eScene _eFrom, eScene _eTo)
	{
		m_eCurrentScene = _eFrom;
		TsMonoSingleton<TsUILoadingManagerSGT>.Instance.ActivateLoading(true);

		// The new scene counts as loaded from the moment its objects wake.
		AsyncOperation cOperation = SceneManager.LoadSceneAsync(_eTo.ToString());
		cOperation.allowSceneActivation = false;
		while (cOperation.progress < 0.9f)
		{
			yield return null;
		}

		m_eLoadedCurrentScene = _eTo;
		cOperation.allowSceneActivation = true;
	}

	/// <summary>
	/// The new scene's objects are awake: the flow is in it before they start, and a move asked for
	/// while it loaded follows.
	/// </summary>
	private void OnSceneLoaded(Scene _cScene, LoadSceneMode _eMode)
	{
		if (false == m_bRunSceneLoading || _cScene.name != m_eLoadedCurrentScene.ToString())
		{
			return;
		}

		TsUILoadingManagerSGT cLoading = TsMonoSingleton<TsUILoadingManagerSGT>.Instance;
		cLoading.OnCompleteLoadScene();
		if (eScene.InGame != m_eLoadedCurrentScene)
		{
			cLoading.ActivateLoading(false);
		}

		m_eCurrentScene = m_eLoadedCurrentScene;
		m_bRunSceneLoading = false;

		if (eScene.None != m_eReservedScene)
		{
			eScene eNext = m_eReservedScene;
			m_eReservedScene = eScene.None;
			MoveScene(m_eCurrentScene, eNext, false);
		}
	}

	/// <summary>
	/// The in-game loader's data (song, pattern) is ready: the loading panel goes away.
	/// </summary>
	public void OnCompleteDataLoad_InGame()
	{
		TsMonoSingleton<TsUILoadingManagerSGT>.Instance.ActivateLoading(false);
	}

	/// <summary>
	/// Goes to _eNext from whatever scene is loaded, unless it is already there or a load is running.
	/// </summary>
	public void RunCurrentToNextSceneIfPossible(eScene _eNext)
	{
		if (m_bRunSceneLoading || _eNext == m_eLoadedCurrentScene)
		{
			return;
		}

		MoveScene(m_eLoadedCurrentScene, _eNext, false);
	}

	/// <summary>
	/// Restarts the flow from Splash after an account change, from any scene; a room connection
	/// belongs to the old account and is closed.
	/// </summary>
	public void ForceRunSplash()				{ MoveScene(m_eLoadedCurrentScene, eScene.Splash, true); }
	public void RunCurrentToSelectMode()		{ MoveScene(m_eLoadedCurrentScene, eScene.SelectMode, false); }

	public void RunSplashToSelectMode()			{ MoveScene(eScene.Splash, eScene.SelectMode, false); }
	public void RunSplashToSelectAccount()		{ MoveScene(eScene.Splash, eScene.SelectAccount, false); }
	public void RunSplashToTitle()				{ MoveScene(eScene.Splash, eScene.Title, false); }
	public void RunSelectModeToTitle()			{ MoveScene(eScene.SelectMode, eScene.Title, false); }
	public void RunSelectModeToSelectAccount()	{ MoveScene(eScene.SelectMode, eScene.SelectAccount, false); }
	public void RunSelectAccountToTitle()		{ MoveScene(eScene.SelectAccount, eScene.Title, false); }
	public void RunTitleToPatch()				{ MoveScene(eScene.Title, eScene.Patch, false); }
	public void RunTitleToSelectCountry()		{ MoveScene(eScene.Title, eScene.SelectCountry, false); }
	public void RunSelectCountryToPatch()		{ MoveScene(eScene.SelectCountry, eScene.Patch, false); }
	public void RunPatchToOutGame()				{ MoveScene(eScene.Patch, eScene.OutGame, false); }
	public void RunOutGameToInGame()			{ MoveScene(eScene.OutGame, eScene.InGame, false); }
	public void RunOutGameToTour()				{ MoveScene(eScene.OutGame, eScene.Tour, false); }
	public void RunOutGameToMultiPlay()			{ MoveScene(eScene.OutGame, eScene.MultiPlay, false); }
	public void RunTourToOutGame()				{ MoveScene(eScene.Tour, eScene.OutGame, false); }
	public void RunTourGameToInGame()			{ MoveScene(eScene.Tour, eScene.InGame, false); }
	public void RunInGameToResult()				{ MoveScene(eScene.InGame, eScene.Result, false); }
	public void RunInGameToOutGame()			{ MoveScene(eScene.InGame, eScene.OutGame, false); }
	public void RunInGameToTour()				{ MoveScene(eScene.InGame, eScene.Tour, false); }
	public void RunResultToInGame()				{ MoveScene(eScene.Result, eScene.InGame, false); }
	public void RunResultToOutGame()			{ MoveScene(eScene.Result, eScene.OutGame, false); }
	public void RunResultToTour()				{ MoveScene(eScene.Result, eScene.Tour, false); }
	public void RunInGameToBattleResult()		{ MoveScene(eScene.InGame, eScene.BattleResult, false); }
	public void RunMultiPlayToOutGame()			{ MoveScene(eScene.MultiPlay, eScene.OutGame, false); }
	public void RunMultiPlayToPatch()			{ MoveScene(eScene.MultiPlay, eScene.Patch, false); }
	public void RunBattleResultToMultiPlay()	{ MoveScene(eScene.BattleResult, eScene.MultiPlay, false); }

	/// <summary>
	/// The song to play is already in SGT.Global.MusicItemData; _strMusicPath ("path/name") is logged.
	/// </summary>
	public void RunMultiPlayToInGame(string _strMusicPath)
	{
		Debug.LogFormat("[RunMultiPlayToInGame] {0}", _strMusicPath);
		MoveScene(eScene.MultiPlay, eScene.InGame, false);
	}
}
