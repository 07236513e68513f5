// Stand-in for the Unity engine's Application, PlayerPrefs, SystemInfo, Debug, Input, Screen and
// device settings. Stand-in only (set by the host or a test):
//   Application.SetPaths(persistentDataPath, dataPath, streamingAssetsPath)  the data paths (no default).
//   Application.platform, internetReachability, systemLanguage, version, unityVersion have setters;
//     platform defaults to WindowsPlayer so Android-only native paths stay untaken.
//   SystemInfo.deviceUniqueIdentifier has a setter (default: derived from the machine and user names).
//   Input.PressKey(KeyCode) and Input.SetTouches(params Touch[]) deliver input for the next Step only.
// PlayerPrefs live in PlayerPrefs.txt under persistentDataPath, written by Save and at quit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40 }
	public enum DeviceType { Desktop = 3 }
	public enum ScreenOrientation { LandscapeLeft = 3, AutoRotation = 5 }
	public enum FullScreenMovieControlMode { CancelOnInput = 2 }
	public enum FullScreenMovieScalingMode { AspectFill = 2 }
	public enum TouchPhase { Began, Moved, Stationary, Ended }
	public enum KeyCode
	{
		Backspace = 8, Escape = 27,
		A = 97, B, C, E = 101, F, M = 109, N, P = 112, Q, S = 115, V = 118, W, X, Z = 122,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow
	}

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Application
	{
		public static string persistentDataPath { get; private set; }
		public static string dataPath { get; private set; }
		public static string streamingAssetsPath { get; private set; }

		/// <summary>Stand-in only: the host names the data folders.</summary>
		public static void SetPaths(string persistentDataPath, string dataPath, string streamingAssetsPath)
		{
			Application.persistentDataPath = Slash(persistentDataPath);
			Application.dataPath = Slash(dataPath);
			Application.streamingAssetsPath = Slash(streamingAssetsPath);
			PlayerPrefs.Reload();
		}
		static string Slash(string p) { return p == null ? null : Path.GetFullPath(p).Replace('\\', '/').TrimEnd('/'); }

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static string version { get; set; } = "1.0";
		public static string unityVersion { get; set; } = "2018.4.36f1";
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>
		/// This only logs the address, where Unity opens it with the system's browser or URL
		/// handler.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		public static void Quit() { EngineLoop.RequestQuit(); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_dic;

		static string File { get { return Application.persistentDataPath == null ? null : Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Reload() { s_dic = null; }
		static Dictionary<string, string> Prefs
		{
			get
			{
				if (s_dic != null) return s_dic;
				s_dic = new Dictionary<string, string>();
				string f = File;
				if (f == null || !System.IO.File.Exists(f)) return s_dic;
				foreach (string line in System.IO.File.ReadAllLines(f, Encoding.UTF8))
				{
					string[] p = line.Split('\t');
					if (p.Length != 3) continue;
					s_dic[Uri.UnescapeDataString(p[1])] = Uri.UnescapeDataString(p[2]);
				}
				return s_dic;
			}
		}

		public static void Save()
		{
			string f = File;
			if (f == null || s_dic == null) return;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> kv in s_dic)
				sb.Append("s\t").Append(Uri.EscapeDataString(kv.Key)).Append('\t').Append(Uri.EscapeDataString(kv.Value)).Append('\n');
			Directory.CreateDirectory(Path.GetDirectoryName(f));
			System.IO.File.WriteAllText(f, sb.ToString(), Encoding.UTF8);
		}

		public static string GetString(string key, string defaultValue = "") { return Prefs.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Prefs[key] = value ?? ""; }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { Prefs.Remove(key); }
		public static void DeleteAll() { Prefs.Clear(); }
	}

	public static class SystemInfo
	{
		static string s_strId;
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (s_strId != null) return s_strId;
				byte[] h = System.Security.Cryptography.SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
				return s_strId = Convert.ToHexString(h).ToLowerInvariant();
			}
			set { s_strId = value; }
		}
		/// <summary>
		/// This is always "PC", while Unity reports the device's model name.
		/// </summary>
		public static string deviceModel { get { return "PC"; } }
		public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
		/// <summary>
		/// This stays Desktop even when platform is set to Android or IPhonePlayer, where Unity
		/// would report Handheld.
		/// </summary>
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
	}

	public static class Debug
	{
		static void Write(string kind, object message)
		{
			Console.Out.WriteLine(kind + (message == null ? "Null" : message.ToString()));
		}
		public static void Log(object message) { Write("", message); }
		/// <summary>
		/// The context object is ignored here. In Unity it links the console message to that object
		/// in the editor.
		/// </summary>
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogWarningFormat(string format, params object[] args) { Write("Warning: ", string.Format(format, args)); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogErrorFormat(string format, params object[] args) { Write("Error: ", string.Format(format, args)); }
		public static void LogException(Exception exception) { Write("Exception: ", exception); }
		public static void Assert(bool condition) { if (!condition) Write("Assertion failed", ""); }
		public static void Assert(bool condition, string message) { if (!condition) Write("Assertion failed: ", message); }
		public static void AssertFormat(bool condition, string format, params object[] args) { if (!condition) Write("Assertion failed: ", string.Format(format, args)); }
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> s_setDown = new HashSet<KeyCode>();
		static Touch[] s_aTouches = new Touch[0];

		/// <summary>Stand-in only: the key reads as pressed down during the next frame.</summary>
		public static void PressKey(KeyCode key) { s_setDown.Add(key); }
		/// <summary>Stand-in only: these touches are current during the next frame.</summary>
		public static void SetTouches(params Touch[] touches) { s_aTouches = touches ?? new Touch[0]; }
		internal static void EndFrame() { s_setDown.Clear(); s_aTouches = new Touch[0]; }

		public static bool GetKeyDown(KeyCode key) { return s_setDown.Contains(key); }
		/// <summary>
		/// A pressed key counts for just the one frame, so GetKey matches GetKeyDown here. In
		/// Unity, GetKey stays true on every frame the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return s_setDown.Contains(key); }
		/// <summary>
		/// This is always false, so no release is ever seen. Unity answers true on the frame the
		/// key is let go.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static int touchCount { get { return s_aTouches.Length; } }
		public static Touch[] touches { get { return (Touch[])s_aTouches.Clone(); } }
		public static Touch GetTouch(int index) { return s_aTouches[index]; }
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1280 by 720 unless set. Unity's width and height are read-only and
		/// report the real window or display size.
		/// </summary>
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
	}

	public static class QualitySettings { public static int vSyncCount { get; set; } }

	public static class Handheld
	{
		/// <summary>
		/// This does nothing, where Unity vibrates a handheld device.
		/// </summary>
		public static void Vibrate() { }
		/// <summary>
		/// This plays nothing and always answers true, where Unity plays the movie on a handheld
		/// device.
		/// </summary>
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) { return true; }
	}

	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		/// <summary>
		/// This draws nothing, where Unity draws the text in the given rectangle during OnGUI.
		/// </summary>
		public static void Label(Rect position, string text) { }
	}
}
