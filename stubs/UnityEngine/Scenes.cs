// Stand-in for the Unity engine's scene manager. Loading a scene (not additive) destroys the root
// objects not kept by DontDestroyOnLoad, then brings up the scene's own objects from its content file
// (SceneContent); unloading one destroys the roots made while it was active. Loads take effect at the
// end of the frame; one whose allowSceneActivation is off waits at progress 0.9. Build indexes are
// given in the order scene names are first seen. Stand-in only:
//   SceneManager.SetFolder(string path)  the folder of the game's scene content files.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal int m_iIndex;
		public int buildIndex { get { return m_iIndex; } }
		public string name { get { return m_iIndex < 0 ? null : SceneManager.s_lstNames[m_iIndex]; } }
	}

	public static class SceneManager
	{
		internal static readonly List<string> s_lstNames = new List<string> { "" };
		internal static readonly List<int> s_lstLoaded = new List<int> { 0 };
		internal static int s_iActive;
		static readonly List<(int, LoadSceneMode, AsyncOperation)> s_lstPending = new List<(int, LoadSceneMode, AsyncOperation)>();

		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		/// <summary>Stand-in only: the folder of the game's scene content (SceneContent).</summary>
		public static void SetFolder(string path) { SceneContent.SetFolder(path); }

		static int Index(string name)
		{
			int i = s_lstNames.IndexOf(name);
			if (i < 0) { s_lstNames.Add(name); i = s_lstNames.Count - 1; }
			return i;
		}

		public static Scene GetActiveScene() { return new Scene { m_iIndex = s_iActive }; }
		public static Scene GetSceneByName(string name)
		{
			int i = s_lstNames.IndexOf(name);
			return new Scene { m_iIndex = s_lstLoaded.Contains(i) ? i : -1 };
		}
		public static bool SetActiveScene(Scene scene)
		{
			if (!s_lstLoaded.Contains(scene.m_iIndex)) return false;
			s_iActive = scene.m_iIndex;
			return true;
		}

		public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			AsyncOperation op = new AsyncOperation { m_bDone = false };
			s_lstPending.Add((Index(sceneName), mode, op));
			return op;
		}

		public static bool UnloadScene(int sceneBuildIndex)
		{
			if (!s_lstLoaded.Contains(sceneBuildIndex) || s_lstLoaded.Count == 1) return false;
			foreach (GameObject go in GameObject.s_lstAll.ToArray())
				if (go.transform.parent == null && !go.m_bKeep && go.m_iScene == sceneBuildIndex) go.DestroyNow();
			s_lstLoaded.Remove(sceneBuildIndex);
			if (s_iActive == sceneBuildIndex) s_iActive = s_lstLoaded[0];
			return true;
		}

		internal static void Reset() { s_lstPending.Clear(); }

		internal static void RunPending()
		{
			while (s_lstPending.Count > 0)
			{
				(int i, LoadSceneMode mode, AsyncOperation op) = s_lstPending[0];
				if (!op.allowSceneActivation) { op.m_fProgress = 0.9f; return; }
				s_lstPending.RemoveAt(0);
				if (mode == LoadSceneMode.Single)
				{
					foreach (GameObject go in GameObject.s_lstAll.ToArray())
						if (go.transform.parent == null && !go.m_bKeep) go.DestroyNow();
					s_lstLoaded.Clear();
					s_iActive = i;
				}
				if (!s_lstLoaded.Contains(i)) s_lstLoaded.Add(i);
				SceneContent.BuildScene(s_lstNames[i]);
				op.m_bDone = true;
				try { sceneLoaded?.Invoke(new Scene { m_iIndex = i }, mode); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}
	}
}
