using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssetBundles;
using System.Security.Cryptography;

public class TsCacheFileManager2: MonoBehaviour
{    
    /// <summary>
    /// Set in the constructor, so it refers to the most recently constructed component.
    /// </summary>
    public static TsCacheFileManager2 Instance;

    const string SubFolder = "Music";

    // the directory where we store all our cached files
    string rootCacheDirectory;

    [SerializeField]
    string assetBundleBaseUrl;

    /// <summary>
    /// Pending download callbacks keyed by file name, which is the URL's last segment. Downloads of
    /// the same file share one multicast delegate, whose members run in the order they were queued.
    /// </summary>
    Dictionary<string, FileDownloadCallback> callbacks = new Dictionary<string, FileDownloadCallback>();

	public TsCacheFileManager2()
	{
		Instance = this;
	}

	void Awake()
	{
		// Keeps the component across scene loads, so pending callbacks and incoming messages still
		// find it.
		DontDestroyOnLoad(this);
        rootCacheDirectory = Application.persistentDataPath;
	}

	#region CacheOnMusicFolder
	/// <summary>
	/// Checks the path that GetSaveFilePathMusic builds. For a given bundle and type, this is the
	/// same path that Download writes to.
	/// </summary>
	public bool ExistsMusic(string bundleName, TsMusicAssetType assetType)
	{
		string path = GetSaveFilePathMusic(bundleName, assetType);
		if (File.Exists(path))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only one version check is tracked. A second CheckLatestInMusic before the first resolves
	/// replaces the stored callback and file.
	/// </summary>
	VersionCheckCallback versionCheckInProgress;
	string versionCheckFileInProgress;

	/// <summary>
	/// The callback gets true only when a fresh manifest download has text identical to the cached
	/// one. See DownloadAssetBundleTempManifestInMusic and OnDownloadTempManifest.
	/// </summary>
	public void CheckLatestInMusic(VersionCheckCallback callback, string bundleName, TsMusicAssetType assetType)
	{
		versionCheckInProgress = callback;
		DownloadAssetBundleTempManifestInMusic(OnDownloadTempManifest, bundleName, assetType, 0);
	}

	public void DownloadAssetBundleInMusic(FileDownloadCallback callback, string bundleName, TsMusicAssetType assetType, float delay)
	{
		string assetUrl = GetMusicAssetUrl(bundleName, assetType, false);
		Download (callback, assetUrl, SubFolder, bundleName, delay);
	}

	public void DeleteMusic(string bundleName)
	{
		// Bundle files live in a folder named after the bundle, as built in GetSaveFilePathMusic,
		// so that folder is the one cleared.
		string directory = rootCacheDirectory + "/" + SubFolder + "/" + bundleName;
		// Removes the folder's contents but keeps the folder. DirectoryInfo.GetFiles throws
		// DirectoryNotFoundException if the folder does not exist.
		ClearDirectory(directory);
	}

	/// <summary>
	/// Empties the whole persistentDataPath, not just the Music folder. It first logs how many
	/// top-level entries the folder held.
	/// </summary>
	public void ClearCache()
	{
		string[] cachedFiles = Directory.GetFiles(rootCacheDirectory);
		string[] subDirs = Directory.GetDirectories(rootCacheDirectory);
		Debug.LogFormat("#assets ClearCache Directories( {0} ), Files( {1} )", subDirs.Length, cachedFiles.Length);
		ClearDirectory(rootCacheDirectory);
	}
	#endregion CacheOnMusicFolder

	public void Download(FileDownloadCallback callback, string url, 
        string destDirectory = "", string bundleName = "", float delay = 0)
	{
        // Creates rootCacheDirectory/destDirectory/bundleName if needed and names the file after
        // the URL's last segment. For example, "Music" and "b1" with a URL ending "b1/b1.manifest"
        // give root/Music/b1/b1.manifest.
        string destPath = CreateDirectory(destDirectory + "/" + bundleName) + "/" + Path.GetFileName(url);
        DownloadLowLevel(callback, url, destPath, delay);
	}
		
	void DownloadLowLevel(FileDownloadCallback callback, string url, string saveFilePath, float delay = 0)
    {
        Debug.LogFormat("TsCacheFileManager Trying to download delayed({0}): {1}\n{2}\n", delay, url, saveFilePath);

        // save the callback with its unique key first; a second download of the same file queues
        // its callback behind the first one's
        string key = Path.GetFileName(url);
        FileDownloadCallback pending;
        callbacks[key] = callbacks.TryGetValue(key, out pending) ? pending + callback : callback;


        // On other platforms the coroutine itself calls CallbackDownloadDone, and ShowProgress
        // supplies progress.
        if (Application.platform == RuntimePlatform.Android) 
        {
            TsAndroidPlugins.Instance.Download(url, saveFilePath, delay);
        } 
        else if (Application.platform == RuntimePlatform.IPhonePlayer) 
        {
            TsIOSPlugins.DownloadFile (url, saveFilePath, delay);
        } 
        else 
        {
            StartCoroutine(DownloadWWWWithProgress(url, saveFilePath, delay));
        }
    }

    string GetSaveFilePathMusic(string bundleName, TsMusicAssetType assetType)
	{
		string saveFilePath = bundleName;
		switch (assetType) 
		{
		case TsMusicAssetType.PlayData:
			break;
		case TsMusicAssetType.PreListening:
			saveFilePath = TsPath.GetPrefixInMusic (TsMusicAssetType.PreListening) + bundleName;
			break;
		case TsMusicAssetType.Image:
			saveFilePath = TsPath.GetPrefixInMusic (TsMusicAssetType.Image) + bundleName;
			break;
		}
		return rootCacheDirectory + "/" + SubFolder + "/" + bundleName + "/" + saveFilePath;
	}

	/// <summary>
	/// Builds base/&lt;platform&gt;/Music/&lt;bundle&gt;/&lt;asset&gt;, adding ".manifest" when
	/// asked. The asset is named as in GetSaveFilePathMusic, so the URL's last segment matches both
	/// the cached file name and the callback key.
	/// </summary>
	string GetMusicAssetUrl(string bundleName, TsMusicAssetType assetType, bool isManifest)
	{
		string assetName = bundleName;
		switch (assetType) 
		{
		case TsMusicAssetType.PlayData:
			break;
		case TsMusicAssetType.PreListening:
			assetName = TsPath.GetPrefixInMusic (TsMusicAssetType.PreListening) + bundleName;
			break;
		case TsMusicAssetType.Image:
			assetName = TsPath.GetPrefixInMusic (TsMusicAssetType.Image) + bundleName;
			break;
		}
		string extensionMainfest = isManifest ? ".manifest" : string.Empty;
		string assetUrl = assetBundleBaseUrl + "/" + GetAssetBundlePlatformName() + "/" + SubFolder + "/" 
			+ bundleName + "/" + assetName + extensionMainfest;
		return assetUrl;
	}

	public void DownloadAssetBundleManifestInMusic(FileDownloadCallback callback, string bundleName, 
		TsMusicAssetType assetType, float delay)
	{
		string assetUrl = GetMusicAssetUrl(bundleName, assetType, true);
		// Saved where Download puts it, Music/<bundle>/<asset>.manifest. This is the file a later
		// version check compares against.
		Instance.Download (callback, assetUrl, SubFolder, bundleName, delay);
	}

	public void DownloadAssetBundleTempManifestInMusic(FileDownloadCallback callback, string bundleName, 
		TsMusicAssetType assetType, float delay)
	{
		string assetUrl = GetMusicAssetUrl(bundleName, assetType, true);

		// Uses the same folder that Download builds from SubFolder and the bundle name, so this
		// points at the manifest saved by DownloadAssetBundleManifestInMusic.
		versionCheckFileInProgress = CreateDirectory ("Music/" + bundleName) + "/" + Path.GetFileName (assetUrl);
		// With no cached manifest there is nothing to compare, so the check resolves false at once
		// and nothing is downloaded.
		if (!File.Exists (versionCheckFileInProgress)) 
		{
			versionCheckInProgress (false);
			versionCheckInProgress = null;
			versionCheckFileInProgress = null;
			return;
		}

		// The fresh copy goes to a sibling file with "_temp" appended. The callback key stays the
		// manifest's file name, which contains ".manifest", so completion does not chain another
		// manifest download.
		string tempManifestUrl = versionCheckFileInProgress + "_temp";
		DownloadLowLevel (callback, assetUrl, tempManifestUrl, delay);
	}

	public long GetAvailableDiskMemoryInMegaBytes() {
		long availableDiskMemoryInMegaBytes = 0;
		if (Application.platform == RuntimePlatform.Android) 
		{
			availableDiskMemoryInMegaBytes = TsAndroidPlugins.Instance.GetAvailableDiskMemoryInMegaBytes();
		} 
		else if (Application.platform == RuntimePlatform.IPhonePlayer) 
		{
			availableDiskMemoryInMegaBytes = TsIOSPlugins.GetAvailableDiskMemoryInMegaBytes();
		} 
		else 
		{
			// Fixed value on platforms without a native query.
			availableDiskMemoryInMegaBytes = 1000; // in PC
		}
		return availableDiskMemoryInMegaBytes;
	}
	// private methods

	string CreateDirectory(string directory)
	{
		// An empty argument yields the root itself. Otherwise the folder is created along with any
		// missing parents, as Directory.CreateDirectory does.
		if (!String.IsNullOrEmpty(directory)) {
			string FolderPath = rootCacheDirectory + "/" + directory;
			if (!Directory.Exists (FolderPath)) {
				Directory.CreateDirectory (FolderPath);
			}
			return FolderPath;
		}
		
		return rootCacheDirectory;
	}

	///WWW	
	IEnumerator ShowProgress(WWW www)
	{   
		// Callbacks are keyed by file name, so the URL is reduced to its last segment to find
		// them.
		string filename = Path.GetFileName (www.url); // get only the file name
		while (!www.isDone){
			yield return new WaitForSeconds(0.1f);
			if (callbacks.ContainsKey(filename)) {
				FileDownloadCallback callback = callbacks[filename];
				callback (TsDownloadEvents.InProgress, (int)(www.progress * 100f));
			}
		}
	}

	IEnumerator DownloadWWWWithProgress(string url, string saveFilePath, float delay)
	{
        // wait for seconds
        yield return new WaitForSeconds(delay);
        
        // download the file
        WWW www = new WWW(url);
        // Progress polling runs as its own coroutine alongside the wait below.
        StartCoroutine(ShowProgress(www));
    
		yield return www;

		// On error nothing is written, and the queued callback gets Failed.
		if (!String.IsNullOrEmpty(www.error))
		{
			Debug.LogFormat("Download failed for {0}: {1}\n", url, www.error);
			CallbackDownloadDone (Path.GetFileName(url) + " false");
			yield break;
		}

		// The file is written before success is reported, so callbacks such as
		// OnDownloadTempManifest can read it. Any existing file at that path is replaced.
		File.WriteAllBytes(saveFilePath, www.bytes);
		Debug.LogFormat("Successfully Downloaded at {0} \n", saveFilePath);

		CallbackDownloadDone (Path.GetFileName(url) + " true");
	}

	/// <summary>
	/// A variant with no delay and no progress callbacks. Once the request ends, it writes the
	/// bytes and reports success through CallbackDownloadDone.
	/// </summary>
	IEnumerator DownloadWWW(string url, string saveFilePath)
	{
		WWW www = new WWW(url);
		yield return www;
		while(!www.isDone)
		{
			Debug.Log(www.progress);
			yield return null;
		}
		
		// cache the file
		// download complete
		File.WriteAllBytes(saveFilePath, www.bytes);
		Debug.LogFormat("Successfully Downloaded at {0} \n", saveFilePath);

		CallbackDownloadDone (Path.GetFileName(url) + " true");
	}

	///End WWW


	///file access
	string GetFullPath(string subDirectory, string fileName)
	{
		// A null or empty subdirectory places the file directly under the root.
		if (String.IsNullOrEmpty(subDirectory)) 
		{
			return rootCacheDirectory + "/" + fileName;
		}
		return rootCacheDirectory + "/" + subDirectory + "/" + fileName;		
	}

	string GetAssetBundlePlatformName()
	{
		// Supplies the platform segment of asset URLs.
		string platformName = Utility.GetPlatformName();
		return platformName;
	}

	public void PrintDirectoryInfo()
	{
		// Logs the persistent data root and then its Music folder.
		LogDirectoryInfo (Application.persistentDataPath);
		LogDirectoryInfo (rootCacheDirectory + "/" + "Music");
	}

	public static void LogDirectoryInfo(string path)
	{
		// A missing path is skipped silently. Only the immediate entries are listed, not nested
		// ones.
		if (!Directory.Exists (path)) {
			return;
		}
		StringBuilder sb = new StringBuilder(2048);
		string[] cachedFiles = Directory.GetFiles(path);
		string[] subDirs = Directory.GetDirectories(path);
		sb.Append( string.Format("path {0} : Directories({1}), Files( {2} ) \n", 
			path, subDirs.Length, cachedFiles.Length));
		foreach (string dir in subDirs) {
			sb.AppendLine (dir);
		}
		foreach (string file in cachedFiles) {
			sb.AppendLine (file);
		}
		Debug.Log (sb.ToString ());
	}

	/// <summary>
	/// Works depth-first: each subdirectory is emptied before its own Delete, because
	/// DirectoryInfo.Delete without recursion fails on a non-empty folder. The top directory itself
	/// is kept.
	/// </summary>
	void ClearDirectory(string directoryPath)
	{
		DirectoryInfo dir = new DirectoryInfo(directoryPath);
		// go delete this current directory's children
		foreach (var file in dir.GetFiles ())
			file.Delete ();
		// go delete this current directory's subdirectories
		foreach (var subdir in dir.GetDirectories ()) {
			ClearDirectory (subdir.FullName);
			subdir.Delete ();
		}
	}

	//////////////////// MESSAGES FROM NATIVE PLUGIN  /////////////////////
	//	the name of the method inside Unity is "CallFromNative". It has one string argument
	public void CallFromNative(string message)
	{
		Debug.Log ("CallFromNative" + message);
	}

	#region DownloadCallbacks
	//	the name of the method inside Unity is "CallbackDownloadDone". It has one argument file name + " true" or " false"
	public void CallbackDownloadDone(string message)
	{
		Debug.LogFormat ("CallbackDownloadDone - {0}  from Native\n", message);
		// Expects "name true" or "name false". For example, "b1.manifest true" gives fileName
		// "b1.manifest" and success.
		string[] temp = message.Split (' ');
        string fileName = temp[0];
        bool isSccuess = temp [1] == "true";

		// The first waiting callback is taken before it is removed, so each caller sees Completed
		// or Failed exactly once. An unknown name throws KeyNotFoundException.
		FileDownloadCallback callback = (FileDownloadCallback)callbacks [fileName].GetInvocationList () [0];
		callback (isSccuess ? TsDownloadEvents.Completed : TsDownloadEvents.Failed, isSccuess ? 100 : 0);
		callbacks [fileName] -= callback;
		if (callbacks [fileName] == null)
			callbacks.Remove (fileName);

		// A successful file without ".manifest" in its name is treated as a bundle, and its
		// PlayData manifest is fetched using the file name as the bundle name. For example, "b1
		// true" requests base/<platform>/Music/b1/b1.manifest.
		bool isDownloadingBundleManifest = isSccuess && !fileName.Contains(".manifest");
		if (isDownloadingBundleManifest) 
		{
			DownloadAssetBundleManifestInMusic(OnDownloadManifest, fileName, TsMusicAssetType.PlayData, 0);
		}
	}

	// the name of the method inside Unity is "CallbackProgress". It has one argument file name + " " + progress percent
    public void CallbackProgress(string message)
    {
        Debug.LogFormat ("CallbackProgress - {0}  from Native\n", message);
        // Expects "name percent", such as "b1 37". The whole multicast delegate fires, so every
        // caller queued on the file gets the progress. int.Parse throws on a non-integer.
        string[] temp = message.Split (' ');
        string fileName = temp[0];
        int progressValue = int.Parse(temp [1]);
        
        FileDownloadCallback callback = callbacks [fileName];
        callback (TsDownloadEvents.InProgress, progressValue);
    }

	///Download callback
	void OnDownloadManifest(TsDownloadEvents callbackEvent, int progress)
	{
		Debug.LogFormat("TsCacheFileManager Download Event( {0} ), progress ( {1} )", callbackEvent, progress);
	}

	void OnDownloadTempManifest(TsDownloadEvents callbackEvent, int progress)
	{
		// Runs for every event. Only completion or failure resolves the check; on failure the
		// files are not read and the check reports not-latest.
		if (callbackEvent != TsDownloadEvents.Completed && callbackEvent != TsDownloadEvents.Failed)
			return;
		Debug.Assert (versionCheckInProgress != null);
		bool isLatest = false;
		if (callbackEvent == TsDownloadEvents.Completed)
		{
			string existManifesContents = File.ReadAllText (versionCheckFileInProgress);
			string tempManifestContents = File.ReadAllText (versionCheckFileInProgress + "_temp");

			// Compares the two manifests as exact strings; any difference counts as not latest.
			isLatest = existManifesContents == tempManifestContents;
		}
		versionCheckInProgress (isLatest);
		versionCheckInProgress = null;
		versionCheckFileInProgress = null;
	}

	/// <summary>
	/// Hex-encodes the MD5 hash as two lowercase digits per byte; for example, byte 10 gives "0a".
	/// The 16 hash bytes always give exactly 32 characters.
	/// </summary>
	static public string Md5Sum(byte[] bytes) {
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
		byte[] hash = md5.ComputeHash(bytes);
		string post_hash= "";
		for(int i=0;i<hash.Length;i++) {
			post_hash += Convert.ToString(hash[i],16).PadLeft(2,'0');
		}
		return post_hash.PadLeft(32,'0');
	}

	/// <summary>
	/// Returns the SHA-1 hash as 40 uppercase hex digits. BitConverter joins the bytes with dashes,
	/// which are stripped.
	/// </summary>
	public static string GetSHA1ToBuff( byte[] pBuff ){
		SHA1 sha1 = new SHA1CryptoServiceProvider();
		byte[] retVal = sha1.ComputeHash( pBuff );
		return BitConverter.ToString( retVal ).Replace("-","");
	}
	#endregion	DownloadCallbacks
}
