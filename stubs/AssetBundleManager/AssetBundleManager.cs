// Stands in for Unity's AssetBundleManager sample as customised by the game (namespace
// AssetBundles): bundles fetched through WWW (a bundle file is a zip of named assets), cached by
// name, and load operations that run as coroutines. Bundle URLs by eLoadURLType:
//   Local            local URL + "/" + bundle name (the initializer is local URL + "/" + platform)
//   Server           server URL + "/" + platform + "/" + bundle name
//   StreamingAssets  "file://" + streamingAssetsPath + "/AssetBundles/" + platform + "/" + bundle name
// The initializer (manifest) bundle is named after the platform and holds an asset named
// AssetBundleManifest; dependencies between bundles are not modelled.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace AssetBundles
{
	public enum eLoadURLType
	{
		Local,
		Server,
		StreamingAssets,
	}

	public static class Utility
	{
		public static string GetPlatformName()
		{
			switch (Application.platform)
			{
				case RuntimePlatform.Android: return "Android";
				case RuntimePlatform.IPhonePlayer: return "iOS";
				case RuntimePlatform.WindowsPlayer: case RuntimePlatform.WindowsEditor: return "Windows";
				case RuntimePlatform.OSXPlayer: case RuntimePlatform.OSXEditor: return "OSX";
				default: return "Linux";
			}
		}
	}

	/// <summary>
	/// Loads one asset from one bundle; as an IEnumerator it keeps a coroutine waiting until done.
	/// </summary>
	public class AssetBundleLoadAssetOperation : IEnumerator
	{
		readonly string m_strBundleName;
		readonly string m_strAssetName;
		readonly Type m_tType;
		readonly Action<Object> m_onLoaded;
		AssetBundleRequest m_cRequest;
		Object m_cAsset;
		bool m_bDone;

		internal AssetBundleLoadAssetOperation(string bundleName, string assetName, Type type, Action<Object> onLoaded)
		{
			m_strBundleName = bundleName;
			m_strAssetName = assetName;
			m_tType = type;
			m_onLoaded = onLoaded;
		}

		public object Current { get { return null; } }
		public void Reset() { }

		public bool MoveNext()
		{
			if (m_bDone)
			{
				return false;
			}
			if (m_cRequest == null)
			{
				string error;
				AssetBundle bundle = AssetBundleManager.Poll(m_strBundleName, out error);
				if (bundle == null && error == null)
				{
					return true;
				}
				if (bundle == null)
				{
					Debug.LogError(error);
					m_bDone = true;
					return false;
				}
				m_cRequest = bundle.LoadAssetAsync(m_strAssetName, m_tType);
			}
			if (!m_cRequest.isDone)
			{
				return true;
			}
			m_cAsset = m_cRequest.asset;
			m_bDone = true;
			m_onLoaded?.Invoke(m_cAsset);
			return false;
		}

		public T GetAsset<T>() where T : Object
		{
			return m_cAsset as T;
		}
	}

	public static class AssetBundleManager
	{
		static string s_strLocalURL;
		static string s_strServerURL;
		static readonly Dictionary<string, AssetBundle> s_dicLoaded = new Dictionary<string, AssetBundle>();
		static readonly Dictionary<string, WWW> s_dicDownloading = new Dictionary<string, WWW>();
		static readonly Dictionary<string, string> s_dicErrors = new Dictionary<string, string>();

		/// <summary>The AssetBundleManifest asset of the initializer bundle; null until Initialize has loaded it.</summary>
		public static Object AssetBundleManifestObject { get; private set; }

		public static void SetSourceLocalAssetBundleURL(string url) { s_strLocalURL = url; }
		public static void SetSourceAssetBundleURL(string url) { s_strServerURL = url; }
		public static string GetSourceAssetBundleURL() { return s_strServerURL; }

		static string Slash(string url)
		{
			return url == null ? "" : url.EndsWith("/") ? url : url + "/";
		}

		static string BaseURL(eLoadURLType type)
		{
			switch (type)
			{
				case eLoadURLType.Server: return Slash(s_strServerURL) + Utility.GetPlatformName() + "/";
				case eLoadURLType.StreamingAssets: return "file://" + Application.streamingAssetsPath + "/AssetBundles/" + Utility.GetPlatformName() + "/";
				default: return Slash(s_strLocalURL);
			}
		}

		/// <summary>
		/// Loads the initializer bundle and its manifest; the operation ends when it is loaded or failed.
		/// </summary>
		public static AssetBundleLoadAssetOperation Initialize(eLoadURLType type)
		{
			string name = Utility.GetPlatformName();
			Begin(name, false, type, 0);
			return new AssetBundleLoadAssetOperation(name, "AssetBundleManifest", typeof(Object), o => AssetBundleManifestObject = o);
		}

		/// <summary>
		/// Starts the bundle's download unless it is loaded or on its way; with isCaching it goes
		/// through WWW.LoadFromCacheOrDownload with the version.
		/// </summary>
		public static AssetBundleLoadAssetOperation LoadAssetAsync(string assetBundleName, string assetName, Type type, bool isCaching, eLoadURLType loadURLType, int version)
		{
			Begin(assetBundleName, isCaching, loadURLType, version);
			return new AssetBundleLoadAssetOperation(assetBundleName, assetName, type, null);
		}

		static void Begin(string name, bool isCaching, eLoadURLType type, int version)
		{
			AssetBundle loaded;
			if ((s_dicLoaded.TryGetValue(name, out loaded) && loaded != null) || s_dicDownloading.ContainsKey(name))
			{
				return;
			}
			s_dicLoaded.Remove(name);
			s_dicErrors.Remove(name);
			string url = BaseURL(type) + name;
			s_dicDownloading[name] = isCaching ? WWW.LoadFromCacheOrDownload(url, version) : new WWW(url);
		}

		/// <summary>
		/// The loaded bundle; null with a null error while it is still loading.
		/// </summary>
		internal static AssetBundle Poll(string name, out string error)
		{
			AssetBundle bundle;
			WWW www;
			if (s_dicDownloading.TryGetValue(name, out www) && www.isDone)
			{
				s_dicDownloading.Remove(name);
				bundle = www.error == null ? www.assetBundle : null;
				if (bundle != null)
				{
					s_dicLoaded[name] = bundle;
				}
				else
				{
					s_dicErrors[name] = string.Format("Failed downloading bundle {0} from {1}: {2}", name, www.url, www.error ?? "not a valid AssetBundle");
				}
			}
			s_dicLoaded.TryGetValue(name, out bundle);
			if (bundle == null && !s_dicDownloading.ContainsKey(name))
			{
				s_dicErrors.TryGetValue(name, out error);
				error ??= "AssetBundle " + name + " is not loaded";
				return null;
			}
			error = null;
			return bundle;
		}

		/// <summary>
		/// Unloads the bundle (its loaded assets stay) and forgets it, so the next load fetches it again.
		/// </summary>
		public static void ForceUnloadAssetBundle(string assetBundleName)
		{
			AssetBundle bundle;
			if (s_dicLoaded.TryGetValue(assetBundleName, out bundle))
			{
				s_dicLoaded.Remove(assetBundleName);
				bundle.Unload(false);
			}
			WWW www;
			if (s_dicDownloading.TryGetValue(assetBundleName, out www))
			{
				s_dicDownloading.Remove(assetBundleName);
				www.Dispose();
			}
			s_dicErrors.Remove(assetBundleName);
		}
	}
}
