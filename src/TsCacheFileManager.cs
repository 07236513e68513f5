/*
 * Keeps a local cache of downloaded asset bundles under one root directory. It builds a save path
 * and a download URL for each bundle type and music asset type, checks for files and their sizes,
 * deletes cached files and folders, and downloads with WWW coroutines. Progress and completion go
 * to callbacks kept in a table keyed by the URL's file name. A version check stores its callback
 * and the local manifest path in fields, downloads the remote manifest to a "_temp" sibling, and
 * compares the two texts when the completion event arrives. Music and general checks share one
 * slot; initializer checks have their own. All paths start with the root directory, which is empty
 * until Start (or ClearCache) runs Initialize.
 */
using UnityEngine;
using AssetBundles;
using UnityEngine.UI;

using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

using System.Collections;
using System.Collections.Generic;

using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// All state lives in this one instance: the root path, the two version-check slots and the
/// callback table. Any method that builds a path before Start has run gets a path that starts with
/// "/" and has no root.
/// </summary>
public class TsCacheFileManager : TsMonoSingleton<TsCacheFileManager>
{
	#region Public (Field)

	#endregion

	#region Public (Method)
	public TsCacheFileManager() : base() {}

	//--------------------------------------------
	public override void OnInitialize()
	{
	}

	//--------------------------------------------
	public override void OnFinalize()
	{
	}
	#endregion

	#region Private (Field)
	private const string SubFolder = "music";

	/// <summary>
	/// Load types of the music table that the cache checks; a local song ships with the client.
	/// </summary>
	static class tsmusic_load_type
	{
		/// <summary>
		/// The MusicData overloads compare against this constant, while the TsMusicItemData
		/// overloads compare against eMusicLoadType.Local directly; both test the same value.
		/// </summary>
		public const eMusicLoadType TSMUSIC_LOAD_TYPE_LOCAL = eMusicLoadType.Local;
	}

	/// <summary>
	/// Every save path, URL-derived file path and CreateDirectory call puts this in front. Until it
	/// is set, string.Format("{0}/{1}...") gives paths such as "/sub/file.ext".
	/// </summary>
	private string rootCacheDirectory = string.Empty;

	/// <summary>
	/// One slot is shared by CheckLatest and CheckLatestInMusic. Starting a second check before the
	/// first answers overwrites both this callback and the file path, so only the newest caller
	/// gets an answer.
	/// </summary>
	private VersionCheckCallback versionCheckInProgress;
	/// <summary>
	/// Full local path of the cached manifest being checked. The remote copy is downloaded to this
	/// path plus "_temp".
	/// </summary>
	private string versionCheckFileInProgress;
	/// <summary>
	/// This is a separate slot, so an initializer check can be pending at the same time as a music
	/// or general check without either overwriting the other.
	/// </summary>
	private VersionCheckCallback versionCheckInProgress_Initializer;
	private string versionCheckFileInProgress_Initializer;

	/// <summary>
	/// Keyed by Path.GetFileName of the URL, not the full URL. Two downloads whose URLs end in the
	/// same file name cannot run together. The second is dropped, and its callback never fires
	/// until CallbackDownloadDone removes the first entry.
	/// </summary>
	private Dictionary<string, FileDownloadCallback> callbacks = new Dictionary<string, FileDownloadCallback>();
	#endregion

	#region Private (Method)
	/// <summary>
	/// The root path is set only here, when Unity calls Start. Code that runs earlier sees an empty
	/// rootCacheDirectory unless ClearCache re-runs Initialize.
	/// </summary>
	private void Start() 
	{
		this.SetDontDestroy();
		this.Initialize();
	}

	//--------------------------------------------
	private void Initialize()
	{
		// DeleteFile and DeleteMusic call TsPath.GetPathOfAssetBundles again directly instead of
		// reading this field.
		this.rootCacheDirectory = TsPath.GetPathOfAssetBundles();
	}

	//--------------------------------------------
	public bool ExistsDirectory(string _strPath)
	{
		return Directory.Exists(_strPath);
	}

	//--------------------------------------------
	public bool ExistsFile(string _strBundleName, eAssetBundleType _eAssetBundleType, TsMusicAssetType _eMusicAssetType = TsMusicAssetType.None)
	{
		// Bundle types that GetPathOfSaveFile does not map give an empty path. File.Exists("") is
		// false, so the && stops before GetFileSize, and the result is false.
		string strPath = GetPathOfSaveFile(_strBundleName, _eAssetBundleType, _eMusicAssetType);
		// A zero-length file counts as missing, so an empty write leaves the bundle reported as
		// absent.
		return ((File.Exists(strPath) && (GetFileSize(_strBundleName, _eAssetBundleType, _eMusicAssetType) > 0)) ? true : false);
	}

	//--------------------------------------------
	public bool ExistsMusic(string _strBundleName, TsMusicAssetType _eMusicAssetType)
	{
		string strPath = GetPathOfSaveFile_Music(_strBundleName, _eMusicAssetType);
		return ((File.Exists(strPath) && (GetFileSize_Music(_strBundleName, _eMusicAssetType) > 0)) ? true : false);
	}

	//--------------------------------------------
	public bool ExistsMusicAllType(string _strBundleName, bool _bUseBGA = false)
	{
		// This ANDs the per-type checks. For example, if play data, preview and both images are
		// present but BGA is missing, the result is true when _bUseBGA is false and false when it
		// is true.
		bool bExists = true;
		bExists &= ExistsMusic(_strBundleName, TsMusicAssetType.PlayData);
		bExists &= ExistsMusic(_strBundleName, TsMusicAssetType.PreListening);
		if (_bUseBGA) 
		{
			bExists &= ExistsMusic(_strBundleName, TsMusicAssetType.BGA);
		}
		bExists &= ExistsMusic(_strBundleName, TsMusicAssetType.Image);
		bExists &= ExistsMusic(_strBundleName, TsMusicAssetType.WideImage);
		return bExists;
	}

	//--------------------------------------------
	public bool ExistsMusicAllType(ref MusicData _cMusicData)
	{
		// A local-type song returns true without touching the disk. Otherwise the song's
		// strCDNPath is the bundle name and its own bUseMovie flag decides the BGA check.
		if (_cMusicData.musicLoadType == tsmusic_load_type.TSMUSIC_LOAD_TYPE_LOCAL) 
		{
			return true;
		}
		else 
		{
			return ExistsMusicAllType(_cMusicData.strCDNPath, _cMusicData.bUseMovie);
		}
	}

	//--------------------------------------------
	public bool ExistsMusicAllType(ref MusicData _cMusicData, bool _bUseMovie, bool _bCheckDefaultType = false)
	{
		// Passing _bCheckDefaultType as true forces the disk check even for local songs.
		// _bUseMovie replaces the record's bUseMovie flag.
		if (((_bCheckDefaultType == false) && (_cMusicData.musicLoadType == tsmusic_load_type.TSMUSIC_LOAD_TYPE_LOCAL))) 
		{
			return true;
		}
		else 
		{
			return ExistsMusicAllType(_cMusicData.strCDNPath, _bUseMovie);
		}
	}

	//--------------------------------------------
	public bool ExistsMusicPlayData(ref MusicData _cMusicData, bool _bUseMovie = false, bool _bCheckDefaultType = false)
	{
		// Only the play data file is checked, so a song with a missing preview or images still
		// returns true here.
		if (((_bCheckDefaultType == false) && (_cMusicData.musicLoadType == tsmusic_load_type.TSMUSIC_LOAD_TYPE_LOCAL))) 
		{
			return true;
		}
		else 
		{
			return ExistsMusic(_cMusicData.strCDNPath, TsMusicAssetType.PlayData);
		}
	}


	//--------------------------------------------
	public bool ExistsMusicAllType(ref TsMusicItemData _cMusicItemData)
	{
		// TsMusicItemData uses m_strMusicName as the bundle name, where MusicData uses strCDNPath.
		if (_cMusicItemData.m_eMusicLoadType == eMusicLoadType.Local) 
		{
			return true;
		}
		else 
		{
			return ExistsMusicAllType(_cMusicItemData.m_strMusicName, _cMusicItemData.m_bUseMovie);
		}
	}

	//--------------------------------------------
	public bool ExistsMusicAllType(ref TsMusicItemData _cMusicItemData, bool _bUseMovie)
	{
		if ((_cMusicItemData.m_eMusicLoadType == eMusicLoadType.Local)) 
		{
			return true;
		}
		else 
		{
			return ExistsMusicAllType(_cMusicItemData.m_strMusicName, _bUseMovie);
		}
	}

	//--------------------------------------------
	public bool ExistsMusicAnyOne(string _strBundleName, bool _bUseMovie = false)
	{
		// This ORs the per-type checks and returns true if at least one asset file is on disk. For
		// example, a song with only its preview file present gives true.
		bool bExists = false;
		bExists |= ExistsMusic(_strBundleName, TsMusicAssetType.PlayData);
		bExists |= ExistsMusic(_strBundleName, TsMusicAssetType.PreListening);
		if (_bUseMovie) 
		{
			bExists |= ExistsMusic(_strBundleName, TsMusicAssetType.BGA);
		}
		bExists |= ExistsMusic(_strBundleName, TsMusicAssetType.Image);
		bExists |= ExistsMusic(_strBundleName, TsMusicAssetType.WideImage);
		return bExists;
	}

	//--------------------------------------------
	public bool ExistsMusicAnyOne(ref MusicData _cMusicData)
	{
		if (_cMusicData.musicLoadType == tsmusic_load_type.TSMUSIC_LOAD_TYPE_LOCAL) 
		{
			return true;
		}
		else 
		{
			return ExistsMusicAnyOne(_cMusicData.strCDNPath, _cMusicData.bUseMovie);
		}
	}

	//--------------------------------------------
	public bool ExistsMusicAnyOne(ref TsMusicItemData _cMusicItemData)
	{
		if (_cMusicItemData.m_eMusicLoadType == eMusicLoadType.Local) 
		{
			return true;
		}
		else 
		{
			return ExistsMusicAnyOne(_cMusicItemData.m_strMusicName, _cMusicItemData.m_bUseMovie);
		}
	}

	//--------------------------------------------
	public long GetFileSize(string bundleName, eAssetBundleType _eAssetBundleType, TsMusicAssetType assetType)
	{
		// A missing file gives 0 instead of throwing. An empty path (an unmapped bundle type)
		// would make the FileInfo constructor throw, but ExistsFile only gets here after
		// File.Exists succeeds.
		string strPath = GetPathOfSaveFile(bundleName, _eAssetBundleType, assetType);
		FileInfo file = new FileInfo(strPath);
		return ((file != null && file.Exists) ? file.Length : 0);
	}

	//--------------------------------------------
	public long GetFileSize_Music(string bundleName, TsMusicAssetType assetType)
	{
		string strPath = GetPathOfSaveFile_Music(bundleName, assetType);
		FileInfo file = new FileInfo(strPath);
		return ((file != null && file.Exists) ? file.Length : 0);
	}

	//--------------------------------------------
	public string GetAssetBundleDownloadURL(string bundleName, eAssetBundleType _eAssetBundleType, TsMusicAssetType assetType)
	{
		// Returns the URL of the bundle itself; the isManifest flag is false, so no ".manifest"
		// suffix is added.
		return this.GetAssetUrl(bundleName, _eAssetBundleType, assetType, false);
	}

	//--------------------------------------------
	public bool ExistsInitializer(string bundleName, TsMusicAssetType assetType)
	{
		// Initializer files sit directly in the root directory, and the asset type plays no part
		// in the path.
		string strPath = GetSaveFilePathInitializer(bundleName, assetType);

		Debug.LogWarningFormat("[strPath] {0} [Exists] {1}", strPath, TsFileUtil.ExistsFile(strPath));
		return TsFileUtil.ExistsFile(strPath);
	}

	//--------------------------------------------
	public IEnumerator CopyLocalInitializer(string bundleName, TsMusicAssetType assetType)
	{
		// The first yield puts the copy off by one frame.
		yield return null;

		// For bundle "x", the relative path is "{m_strAssetBundles}/x/x" inside StreamingAssets.
		string strRelativePath = string.Format("{0}/{1}/{2}", TsPath.m_strAssetBundles, bundleName, bundleName);
		string strSourcePath = TsPath.GetPathOfLocalStreamingAssets(strRelativePath);
		string strDestPath = GetSaveFilePathInitializer(bundleName, assetType);

		// WWW reads the StreamingAssets copy. On some platforms that copy sits inside the app
		// package and cannot be opened with File APIs.
		WWW www = new WWW(strSourcePath);
		yield return www;
		Debug.LogWarning("File size in bytes: " + www.bytesDownloaded);

		// The bytes land at the root-level path that ExistsInitializer checks, so a later
		// ExistsInitializer call returns true.
		TsFileUtil.WriteFile(strDestPath, www.bytes);
		yield return null;
	}

	//--------------------------------------------
	public IEnumerator CopyLocalInitializer_Manifest(string bundleName, TsMusicAssetType assetType)
	{
		yield return null;

		// Same copy as CopyLocalInitializer, with ".manifest" appended to both the source path and
		// the destination name.
		string strRelativePath = string.Format("{0}/{1}/{2}.manifest", TsPath.m_strAssetBundles, bundleName, bundleName);
		string strSourcePath = TsPath.GetPathOfLocalStreamingAssets(strRelativePath);
		string strDestPath = GetSaveFilePathInitializer(string.Format("{0}.manifest", bundleName), assetType);

		WWW www = new WWW(strSourcePath);
		yield return www;
		Debug.LogWarning("File size in bytes: " + www.bytesDownloaded);
		
		TsFileUtil.WriteFile(strDestPath, www.bytes);
		yield return null;
	}

	//--------------------------------------------
	public void CheckLatest(VersionCheckCallback callback, string bundleName, eAssetBundleType _eAssetBundleType, TsMusicAssetType _eAssetType = TsMusicAssetType.None)
	{
		// The callback must be stored first. DownloadAssetBundleTempManifest invokes it
		// synchronously with false when no local manifest exists, and would hit a null delegate
		// otherwise.
		this.versionCheckInProgress = callback;
		
		this.DownloadAssetBundleTempManifest(OnDownloadTempManifest, bundleName, _eAssetBundleType, _eAssetType, 0);			
	}

	//--------------------------------------------
	public void CheckLatestInMusic(VersionCheckCallback callback, string bundleName, TsMusicAssetType assetType)
	{
		this.versionCheckInProgress = callback;

		this.DownloadAssetBundleTempManifestInMusic(OnDownloadTempManifest, bundleName, assetType, 0);
	}

	//--------------------------------------------
	public void CheckLatestInitializer(VersionCheckCallback callback, string bundleName, TsMusicAssetType assetType)
	{
		this.versionCheckInProgress_Initializer = callback;

		// Uses the initializer slot and handler, so it does not disturb a pending CheckLatest.
		this.DownloadAssetBundleTempManifestInitializer(OnDownloadTempManifest_Initializer, bundleName, assetType, 0);
	}

	//--------------------------------------------
	public void DownloadAssetBundle(FileDownloadCallback callback, string bundleName, eAssetBundleType _eAssetBundleType, TsMusicAssetType assetType = TsMusicAssetType.None, float delay = 0f)
	{
		// The destination folder comes from TsPath.GetBundlePath. Download appends the URL's last
		// segment as the file name.
		string strUrl = this.GetAssetUrl(bundleName, _eAssetBundleType, assetType, false);
		string strPath = TsPath.GetBundlePath(_eAssetBundleType, bundleName);
		this.Download(callback, strUrl, strPath, bundleName, delay);
	}

	//--------------------------------------------
	public void DownloadAssetBundleInMusic(FileDownloadCallback callback, string bundleName, TsMusicAssetType assetType, float delay = 0f)
	{
		string strUrl = this.GetAssetUrl(bundleName, eAssetBundleType.music, assetType, false);
		string strPath = TsPath.GetBundlePath(eAssetBundleType.music, bundleName);
		this.Download(callback, strUrl, strPath, bundleName, delay);
	}

	//--------------------------------------------
	public void DownloadAssetBundleInitializer(FileDownloadCallback callback, string bundleName, TsMusicAssetType assetType, float delay)
	{
		// An empty destination makes CreateDirectory return the root, so the file is saved at
		// "{root}/{file name of url}".
		string strUrl = this.GetAssetUrlInitializer(bundleName, assetType, false);
		string strPath = string.Empty;
		this.Download(callback, strUrl, strPath, bundleName, delay);
	}

	//--------------------------------------------
	public void DeleteFile(string bundleName, eAssetBundleType _eAssetBundleType)
	{
		// ClearDirectory also deletes the folder itself. A folder that does not exist makes
		// DirectoryInfo.GetFiles throw DirectoryNotFoundException.
		string subFolder = TsPath.GetBundlePath(_eAssetBundleType, bundleName);
		string path = TsUtil.Format( "{0}/{1}/", TsPath.GetPathOfAssetBundles(), subFolder);
		this.ClearDirectory( path );		
	}

	public void DeleteMusic(string bundleName)
	{
		string subFolder = TsPath.GetBundlePath(eAssetBundleType.music, bundleName);
		string path = TsUtil.Format("{0}/{1}/", TsPath.GetPathOfAssetBundles(), subFolder);
		this.ClearDirectory (path);
	}

	//--------------------------------------------
	public void DeleteMusicBGA(string _strBundleName)
	{
		// Removes only the BGA file inside the song's music folder; the other asset files stay.
		// The name is m_strPrefix_BGA plus the bundle name.
		string strPath = this.GetPathOfSaveFile_MusicBGA(_strBundleName);
		TsFileUtil.DeletePath(strPath);
	}

	public void DeleteBGA(string _strBGAName)
	{
		string strPath = this.GetPathOfSaveFile_BGA(_strBGAName);
		TsFileUtil.DeletePath(strPath);
	}

	//--------------------------------------------
	public void DeleteBGAAfterConfirm(TsMusicItemData _cMusicItemData)
	{
		// Deletes only when the BGA name contains the music name. With BGA "song_bga" and music
		// "song", the file is deleted; with music "other", it is kept. A null m_strBGAName throws
		// NullReferenceException here.
		if(_cMusicItemData.m_strBGAName.Contains(_cMusicItemData.m_strMusicName) == false)
		{
			return;
		}

		this.DeleteBGA(_cMusicItemData.m_strBGAName);
	}

	//--------------------------------------------
	public void DeleteBGAAfterConfirm(MusicData _cMusicData)
	{
		// Same rule for MusicData, matching strBGAName against strCDNPath.
		if(_cMusicData.strBGAName.Contains(_cMusicData.strCDNPath) == false)
		{
			return;
		}

		this.DeleteBGA(_cMusicData.strBGAName);
	}

	//--------------------------------------------
	public void DeleteMovie(string _strMovieName)
	{
		// Movie files are stored with the BGA extension, in the folder GetBundlePath gives for the
		// movie type.
		string strPath = this.GetPathOfSaveFile_Movie(_strMovieName);
		TsFileUtil.DeletePath(strPath);
	}

	//--------------------------------------------
	// 게임을 종료할 때 호출해야 한다
	// 캐시 버전은 Application.version 으로 결정되는 디렉토리의 자원만 삭제한다 
	public void ClearCache()
	{	
		// Reinitializes when Start has not run yet, so clearing works even before the component
		// has started.
		if (string.IsNullOrEmpty(rootCacheDirectory)) {
			Initialize ();
		}
		if (ExistsDirectory(rootCacheDirectory) == false)
		{
			Debug.LogFormat("Does not exist: {0}\n", rootCacheDirectory);
			return;
		}

		// These counts are only logged. ClearDirectory removes the root folder itself too, and the
		// next CreateDirectory recreates it.
		string[] entries				= Directory.GetFiles(rootCacheDirectory);
		string[] directories   	= Directory.GetDirectories(rootCacheDirectory);
		Debug.LogFormat("#assets ClearCache Directories( {0} ), Files( {1} )", directories.Length, entries.Length);
		this.ClearDirectory( rootCacheDirectory );
	}

	public void SaveMusicVersion( string _strBundleName, int _iMusicVersion = 1 )
	{
		// CreateDirectory makes sure the song folder exists before the version file is written
		// into it.
		string subFolder = TsPath.GetBundlePath(eAssetBundleType.music, _strBundleName);
		string directory = this.CreateDirectory(subFolder);

		Debug.LogFormat("[SaveMusicVersion] {0}", directory);
		TsFileUtil.WriteMusicVersion(directory, _iMusicVersion);
	}
		
	public int LoadMusicVersion( string _strBundleName )
	{
		string subFolder = TsPath.GetBundlePath(eAssetBundleType.music, _strBundleName);
		// Even a read creates the song folder if it is missing. The value returned for a folder
		// with no version file depends on TsFileUtil.ReadMusicVersion.
		string directory = this.CreateDirectory(subFolder);
		return TsFileUtil.ReadMusicVersion(directory);
	}

	//--------------------------------------------
	// directory 에는 music_bundle_최신버전 가 한 번 더 생성된다
	// /사용할 캐시 버전/directory/directory/파일저장 패턴
	// 예 ) /Library/Caches/Tycoon/0.0.0.0/music/music_bundle/music_bundle 
	public void Download(FileDownloadCallback callback, string url, string destDirectory = "", string bundleName = "", float delay = 0 )
	{
		// For URL ".../x.manifest" and destDirectory "d", the file is saved at
		// "{root}/d/x.manifest". With an empty destDirectory, it is saved at "{root}/x.manifest".
		string saveFilePath = CreateDirectory(destDirectory) + '/' + Path.GetFileName(url);
		DownloadLowLevel(callback, url, saveFilePath, delay);
	}

	//--------------------------------------------
	void DownloadLowLevel(FileDownloadCallback callback, string url, string saveFilePath, float delay = 0 )
	{
		string filename = Path.GetFileName(url);
		// A request whose file name is already pending returns silently, and its callback is never
		// registered or called.
		if (callbacks.ContainsKey(filename)) return;
		// The entry must exist before the coroutine starts, because ShowProgress and
		// CallbackDownloadDone both look it up by file name.
		callbacks.Add(filename, callback);

		StartCoroutine(DownloadWWWWithProgress(url, saveFilePath, delay));
	}

	//------------------------------------------
	private string GetPathOfSaveFile(string bundleName, eAssetBundleType _eAssetBundleType, TsMusicAssetType assetType)
	{
		// Bundle types not listed give an empty string. Callers then treat the file as missing.
		string strResult = string.Empty;
		switch (_eAssetBundleType) 
		{
		case eAssetBundleType.music		: strResult = GetPathOfSaveFile_Music(bundleName, assetType);	break;
		case eAssetBundleType.bga			: strResult = GetPathOfSaveFile_BGA(bundleName);			break;
		case eAssetBundleType.avatar	: strResult = GetPathOfSaveFile_Avatar(bundleName);		break;
		case eAssetBundleType.movie		: strResult = GetPathOfSaveFile_Movie(bundleName);		break;
		default : break;
		}	

		return strResult;
	}

	//------------------------------------------
	private string GetPathOfSaveFile_Music(string bundleName, TsMusicAssetType assetType)
	{
		// Play data keeps the plain name and the asset-bundle extension. Other types prefix the
		// name from TsPath.GetPrefixInMusic, and BGA switches to the BGA extension.
		string strBundle = bundleName;
		string strExt = TsPath.m_strExt_AssetBundle;
		switch (assetType) {
		case TsMusicAssetType.PlayData 		: break;
		case TsMusicAssetType.PreListening	: 	strBundle = TsPath.GetPrefixInMusic(TsMusicAssetType.PreListening) + bundleName; strExt = TsPath.m_strExt_AssetBundle;		break;
		case TsMusicAssetType.BGA						:  	strBundle = TsPath.GetPrefixInMusic(TsMusicAssetType.BGA) + bundleName; 				strExt = TsPath.m_strExt_BGA; 	break;
		case TsMusicAssetType.Image					:  	strBundle = TsPath.GetPrefixInMusic(TsMusicAssetType.Image) + bundleName; 			strExt = TsPath.m_strExt_AssetBundle; 	break;
		case TsMusicAssetType.WideImage		: 	strBundle = TsPath.GetPrefixInMusic(TsMusicAssetType.WideImage) + bundleName; 	strExt = TsPath.m_strExt_AssetBundle; 	break;
		default : break;
		}

		// The folder is derived from the plain bundle name, so every asset type of one song shares
		// a folder. For example, a preview of "song" goes to "{root}/{folder}/{prefix}song.{ext}".
		string subFolder = TsPath.GetBundlePath(eAssetBundleType.music, bundleName);
		return string.Format("{0}/{1}/{2}.{3}", rootCacheDirectory, subFolder, strBundle, strExt);
	}

	//------------------------------------------
	private string GetPathOfSaveFile_Avatar(string bundleName)
	{
		string strBundle = bundleName;
		string strExt = TsPath.m_strExt_AssetBundle;

		string subFolder = TsPath.GetBundlePath(eAssetBundleType.avatar, bundleName);
		return string.Format("{0}/{1}/{2}.{3}", rootCacheDirectory, subFolder, strBundle, strExt);
	}

	//------------------------------------------
	private string GetPathOfSaveFile_MusicBGA(string _strBundleName)
	{
		// Uses TsPath.m_strPrefix_BGA directly rather than GetPrefixInMusic.
		string strBundle = string.Format("{0}{1}", TsPath.m_strPrefix_BGA, _strBundleName);
		string strExt = TsPath.m_strExt_BGA;

		string subFolder = TsPath.GetBundlePath(eAssetBundleType.music, _strBundleName);
		return string.Format("{0}/{1}/{2}.{3}", rootCacheDirectory, subFolder, strBundle, strExt);
	}

	//------------------------------------------
	private string GetPathOfSaveFile_BGA(string _strBGAName)
	{
		string strBundle = _strBGAName;
		string strExt = TsPath.m_strExt_BGA;

		string subFolder = TsPath.GetBundlePath(eAssetBundleType.bga, _strBGAName);
		return string.Format("{0}/{1}/{2}.{3}", rootCacheDirectory, subFolder, strBundle, strExt);
	}

	//------------------------------------------
	private string GetPathOfSaveFile_Movie(string _strMovieName)
	{
		string strBundle = _strMovieName;
		string strExt = TsPath.m_strExt_BGA;

		string subFolder = TsPath.GetBundlePath(eAssetBundleType.movie, _strMovieName);
		return string.Format("{0}/{1}/{2}.{3}", rootCacheDirectory, subFolder, strBundle, strExt);
	}

	//------------------------------------------
	private string GetSaveFilePathInitializer(string bundleName, TsMusicAssetType assetType)
	{
		// The asset type is ignored, and every initializer file is stored flat in the root
		// directory.
		return string.Format("{0}/{1}", rootCacheDirectory, bundleName);
	}

	//------------------------------------------
	private string GetAssetUrl(string bundleName, eAssetBundleType _eAssetBundleType, TsMusicAssetType assetType, bool isManifest)
	{		
		string strBundle = bundleName;
		// When isManifest is set, ".manifest" is appended. The URL is the platform base URL, "/",
		// then the remote name that TsPath.GetBundleName builds from the type, asset type and
		// name.
		string strExt = isManifest ? ".manifest" : "";
		
		string strBundlePath = TsPath.GetBundleName(_eAssetBundleType, assetType, bundleName);
		string strUrl = string.Format("{0}/{1}{2}", TsPath.GetURL_AssetBundlesWithPlatform(), strBundlePath, strExt );
		return strUrl;
	}

	//------------------------------------------
	private string GetAssetUrlInitializer(string bundleName, TsMusicAssetType assetType, bool isManifest)
	{		
		string strBundle = bundleName;
		switch (assetType) {
		case TsMusicAssetType.PlayData 		: break;
		case TsMusicAssetType.PreListening	: 	strBundle = TsPath.GetPrefixInMusic(TsMusicAssetType.PreListening) + bundleName; 		break;
		case TsMusicAssetType.Image					:  	strBundle = TsPath.GetPrefixInMusic(TsMusicAssetType.Image) + bundleName; 			break;
		case TsMusicAssetType.WideImage		: 	strBundle = TsPath.GetPrefixInMusic(TsMusicAssetType.WideImage) + bundleName; 	break;
		default : break;
		}
		string strExt = isManifest ? ".manifest" : "";

		// The URL is built from bundleName as passed, giving "{base}/{bundleName}" or
		// "{base}/{bundleName}.manifest".
		string strBundlePath = bundleName;
		string strUrl = string.Format("{0}/{1}{2}", TsPath.GetURL_AssetBundlesWithPlatform(), strBundlePath, strExt );
		return strUrl;
	}

	//------------------------------------------
	public void DownloadAssetBundleManifestInMusic(FileDownloadCallback callback, string bundleName, eAssetBundleType _eAssetBundleType, TsMusicAssetType assetType, float delay)
	{
		// Takes any bundle type: CallbackDownloadDone passes avatar as well as music. The manifest
		// is saved beside the bundle in the same folder.
		string strUrl = GetAssetUrl(bundleName, _eAssetBundleType, assetType, true);
		string strPath = TsPath.GetBundlePath(_eAssetBundleType, bundleName);
		Download(callback, strUrl, strPath, bundleName, delay);
	}

	//---------------------------------------------
	public void DownloadAssetBundleManifestInitializer(FileDownloadCallback callback, string bundleName, TsMusicAssetType assetType, float delay)
	{
		string strUrl = GetAssetUrlInitializer(bundleName, assetType, true);
		string strPath = string.Empty;
		Download(callback, strUrl, strPath, bundleName, delay);
	}

	//------------------------------------------
	public void DownloadAssetBundleTempManifest(FileDownloadCallback callback, string bundleName, eAssetBundleType _eAssetBundleType, TsMusicAssetType assetType, float delay)
	{	
		string url = GetAssetUrl(bundleName, _eAssetBundleType, assetType, true);
		string path = TsPath.GetBundlePath(_eAssetBundleType, bundleName);
		// Local manifest path, for example "{root}/{folder}/x.manifest". The remote copy is
		// downloaded to the same path with "_temp" appended.
		this.versionCheckFileInProgress = CreateDirectory(path) + '/' + Path.GetFileName(url);

		// 기존에 파일이 없으면 호출 생략...
		if ( System.IO.File.Exists(this.versionCheckFileInProgress) == false )
		{
			// No local manifest means there is nothing to compare. The check answers false at
			// once, before this method returns, and no download is started.
			this.versionCheckInProgress(false);

			this.versionCheckInProgress = null;
			this.versionCheckFileInProgress = null;
		}
		else {
			string tempPath = this.versionCheckFileInProgress + "_temp";

			// The download is keyed by the manifest's file name. A plain manifest download of the
			// same bundle that is still pending causes this request to be dropped.
			DownloadLowLevel(callback, url, tempPath, delay );
		}
	}

	//------------------------------------------
	public void DownloadAssetBundleTempManifestInMusic(FileDownloadCallback callback, string bundleName, TsMusicAssetType assetType, float delay)
	{	
		string url = GetAssetUrl(bundleName, eAssetBundleType.music, assetType, true);
		string path = TsPath.GetBundlePath(eAssetBundleType.music, bundleName);
		this.versionCheckFileInProgress = CreateDirectory(path) + '/' + Path.GetFileName(url);

		// 기존에 파일이 없으면 호출 생략...
		if ( System.IO.File.Exists(this.versionCheckFileInProgress) == false )
		{		
			this.versionCheckInProgress(false);

			this.versionCheckInProgress = null;
			this.versionCheckFileInProgress = null;
		}
		else 
		{
			string tempPath = this.versionCheckFileInProgress + "_temp";

			DownloadLowLevel(callback, url, tempPath, delay);
		}
	}

	//---------------------------------------------
	public void DownloadAssetBundleTempManifestInitializer(FileDownloadCallback callback, string bundleName, TsMusicAssetType assetType, float delay)
	{
		string url = GetAssetUrlInitializer(bundleName, assetType, true);
		string path = string.Empty;
		// An empty path resolves to the root, so initializer manifests are compared at
		// "{root}/{file}.manifest".
		this.versionCheckFileInProgress_Initializer = CreateDirectory(path) + '/' + Path.GetFileName(url);
		
		// 기존에 파일이 없으면 호출 생략...
		if ( System.IO.File.Exists(this.versionCheckFileInProgress_Initializer) == false )
		{
			this.versionCheckInProgress_Initializer(false);

			this.versionCheckInProgress_Initializer = null;
			this.versionCheckFileInProgress_Initializer = null;
		}
		else {
			string tempPath = this.versionCheckFileInProgress_Initializer + "_temp";			
			DownloadLowLevel(callback, url, tempPath, delay );
		}
	}



	//--------------------------------------------
	public long GetAvailableDiskMemory_MB()
	{
		// Returns the free space reported by SimpleDiskUtils. The other disk checks here treat the
		// value as megabytes.
		return SimpleDiskUtils.DiskUtils.CheckAvailableSpace(true);
	}

	public int GetFileSize_MB(int _iFileCount = 1)
	{
		// A fixed estimate of 9 MB per song, so 3 songs give 27.
		int iMusicSize 					= 9; // 미리듣기(1.5*5)MB + 악보(2)MB
		int iMusicTotalSize 		= iMusicSize * _iFileCount;
		Debug.LogFormat("[iMusicTotalSize] {0}", iMusicTotalSize);
		return iMusicTotalSize;
	}

	public int GetFileSizeWithoutBGA_MB(int _iFileCount = 1)
	{
		// A fixed 3 MB per song, so 4 songs give 12.
		int iMusicSize 					= 3;
		int iMusicTotalSize 		= iMusicSize * _iFileCount;
		Debug.LogFormat("[iMusicTotalSize] {0}", iMusicTotalSize);
		return iMusicTotalSize;
	}

	public bool IsAvailableDiskMemory(int _iFileCount = 1)
	{
		int iAvailableSpace = SimpleDiskUtils.DiskUtils.CheckAvailableSpace(true);
		// Assumes 10 MB per file. With 5 files and 45 MB free, 50 > 45, so the result is false.
		int iFileSize					= 10 * _iFileCount;
		Debug.LogFormat("[iAvailableSpace_MB] {0}", iAvailableSpace);
		return ((iFileSize <= iAvailableSpace) ? true : false);
	}

	public bool IsAvailableDiskMemory_Bytes(long _lFileSize)
	{
		int iAvailableSpace = SimpleDiskUtils.DiskUtils.CheckAvailableSpace(true);
		// Bytes become MB by dividing by 1,000,000 with integer division, which truncates.
		// 2,500,000 bytes gives 2, and anything under 1,000,000 gives 0.
		int iFileSize				= (int)(_lFileSize / (1000 * 1000));
		Debug.LogFormat("[iAvailableSpace_MB] {0} [iFileSize_MB] {1}", iAvailableSpace, iFileSize);
		return ((iFileSize <= iAvailableSpace) ? true : false);
	}

	//------------------------------------------
	private string CreateDirectory(string directory)
	{
		TsUtil.Format("[CreateDirectory] {0}", directory);

		// A non-empty name becomes "{root}/{name}", created if missing. Directory.CreateDirectory
		// also builds any missing parent folders. An empty name makes sure the root itself exists
		// and returns it.
		if (string.IsNullOrEmpty(directory) == false)
		{
			string path = rootCacheDirectory + '/' + directory;
			if (Directory.Exists(path) == false)
				Directory.CreateDirectory(path);

			return path;
		}

		if (Directory.Exists(rootCacheDirectory) == false)
			Directory.CreateDirectory(rootCacheDirectory);
		
		return rootCacheDirectory;
	}

	//-------------------------------------------
	IEnumerator ShowProgress(WWW www) 
	{
		// Polls every 0.1 s while the request runs. It looks the callback up again on each tick,
		// so progress stops once CallbackDownloadDone has removed the entry.
		string filename = Path.GetFileName(www.url);
		while (!www.isDone) 
		{
			yield return new WaitForSeconds(0.1f);
			
			if (callbacks.ContainsKey(filename)) 
			{					
				FileDownloadCallback cb = callbacks[filename];
				// WWW progress runs from 0 to 1, so 0.37 is reported as 37.
				cb ((TsDownloadEvents) TsDownloadEvents.InProgress, (int) (www.progress * 100));
			}
		}		
	}

	//------------------------------------------
	IEnumerator DownloadWWWWithProgress(string url, string saveFilePath, float delay) 
	{
		yield return new WaitForSeconds(delay);

		WWW www = new WWW(url);
		// Progress reporting runs as a parallel coroutine, started before this one waits on the
		// request.
		StartCoroutine(ShowProgress(www));
		yield return www;

		// Failures go through the same "name true|false" message that native code uses. That
		// message fires Error with progress 0 and removes the table entry.
		if (string.IsNullOrEmpty(www.error) == false)
		{
			Debug.LogFormat("Download failed {0} : {1}\n", url, www.error);
			// Messages are split on spaces, so file names must not contain a space. Otherwise the
			// name and flag are misread and the table lookup fails.
			CallbackDownloadDone(Path.GetFileName(url) + " false");
			yield break;
		}

		// The file is written before Completed is reported, so a handler can read it straight
		// away. The version checks rely on this.
		TsFileUtil.WriteFile(saveFilePath, www.bytes);
		Debug.LogFormat("Successfully Downloaded at {0} \n", saveFilePath);

		CallbackDownloadDone(Path.GetFileName(url) + " true"); //성공..
	}

	//------------------------------------------
	IEnumerator DownloadWWW(string url, string saveFilePath) 
	{
		WWW www = new WWW(url);
		yield return www;
		while (!www.isDone)
		{
			Debug.Log(www.progress);
			yield return null;
		}
		TsFileUtil.WriteFile(saveFilePath, www.bytes);
		Debug.LogFormat("Successfully Downloaded at {0} \n", saveFilePath);

		CallbackDownloadDone(Path.GetFileName(url) + " true"); //성공..
	}

	//------------------------------------------
	string GetFullPath (string subDirectory, string fileName)
	{
		// With an empty subDirectory, this gives "{root}/file"; otherwise it gives
		// "{root}/sub/file".
		if (string.IsNullOrEmpty (subDirectory))
			return rootCacheDirectory + '/' + fileName;
		else
			return rootCacheDirectory + '/' + subDirectory + '/' + fileName;
	}

	//------------------------------------------
	string GetAssetBundlePlatformName ()
	{
		string platform = Utility.GetPlatformName ();
		return platform;
	}

	//-------------------------------------------
	public void PrintDirectoryInfo()
	{
		// Logs the system language, then lists the persistent data path and the cache's Music
		// folder.
		Debug.LogFormat("systemLanguage {0} \n", Application.systemLanguage);

		LogDirectoryInfo(Application.persistentDataPath);
		LogDirectoryInfo(rootCacheDirectory + "/Music");
	}	

	//------------------------------------------
	public static void LogDirectoryInfo(string path)
	{
		// Lists only the immediate folders and files, without recursing. A missing path logs
		// nothing.
		if (!System.IO.Directory.Exists(path))
			return;
		
		System.Text.StringBuilder sb	= new System.Text.StringBuilder(2048);
		string[] entries								= Directory.GetFiles(path);
		string[] directories   				= Directory.GetDirectories(path);
		sb.Append(string.Format("path {0} : Directories({1}), Files( {2} ) \n", path, directories.Length, entries.Length));
		foreach (string dirname in directories)
			sb.AppendLine(dirname);		
		foreach (string filename in entries)
			sb.AppendLine(filename);		
		Debug.Log (sb.ToString());		
	}

	//------------------------------------------
	// 캐시 관련 디렉토리 정리
	private void ClearDirectory(string directoryPath)
	{		
		// Works depth-first: files first, then each subfolder is emptied recursively before it is
		// deleted. DirectoryInfo.Delete() without the recursive flag throws IOException on a
		// folder that is not empty. A missing path throws DirectoryNotFoundException.
		DirectoryInfo directory = new DirectoryInfo (directoryPath);
		foreach (FileInfo file in directory.GetFiles())
		{	
			file.Delete ();
		}
		foreach (DirectoryInfo subDir in directory.GetDirectories())
		{	
			ClearDirectory (subDir.FullName);
			subDir.Delete();
		}
		// 경로까지 모두 삭제한다
		directory.Delete();		
	}

	//-------------------------------------------
	public void CallFromNative(string message)
	{
		Debug.Log("CallFromNative" + message);
	}

	//-------------------------------------------
	public void CallbackDownloadDone(string message)
	{
		Debug.LogFormat("CallbackDownloadDone - {0}  from Native\n", message);
		// The message is "{file name} true" or "{file name} false". Any flag other than "true"
		// counts as failure.
		string[] values = message.Split(new char[] {' '});
		string filename = values[0];
		bool success = values[1] == "true";
		
		// The indexer throws KeyNotFoundException if no download with this file name is pending.
		FileDownloadCallback d = callbacks[filename];
		d ((TsDownloadEvents) (success ? TsDownloadEvents.Completed : TsDownloadEvents.Error), (success ? 100 : 0));
		// The entry is removed only after the callback returns. If the callback starts another
		// download with the same file name, DownloadLowLevel drops it because the name is still
		// registered.
		callbacks.Remove(filename);		

		// The flag is true for a successful download whose name lacks ".manifest", meaning a
		// bundle. That triggers fetching its manifest. A finished manifest, or a failure, ends the
		// chain here.
		bool isDownloadedManifest = success && !filename.Contains(".manifest");		
		if (isDownloadedManifest)
		{			
			// 몇몇 asset 은 manifest 를 내려 받지 않아도 되므로 예외처리
			if (filename.Equals(AssetBundles.Utility.GetPlatformName()))
			{				
				// The platform-named bundle uses the initializer URL and is stored at the root.
				DownloadAssetBundleManifestInitializer(OnDownloadManifest, filename, TsMusicAssetType.AssetBundleInitializer, 0);
			}
			else if (filename.StartsWith("avatar_"))
			{
				// Avatar bundles keep their full file name as the bundle name.
				DownloadAssetBundleManifestInMusic(OnDownloadManifest, filename, eAssetBundleType.avatar, TsMusicAssetType.None, 0);
			}			
			else if (filename.StartsWith("_pre_")) 
			{				
				// Strips the five-character "_pre_" prefix, so "_pre_song" becomes "song".
				// GetAssetUrl then rebuilds the remote name from the PreListening type.
				filename = filename.Substring(5);
				DownloadAssetBundleManifestInMusic(OnDownloadManifest, filename, eAssetBundleType.music, TsMusicAssetType.PreListening, 0);
			} 
			else if (filename.StartsWith("_bga_")) 
			{		
			} 
			else if (filename.StartsWith("_img_")) 
			{
				// Strips "_img_" (five characters) before rebuilding the URL from the Image type.
				filename = filename.Substring(5);
				DownloadAssetBundleManifestInMusic(OnDownloadManifest, filename, eAssetBundleType.music, TsMusicAssetType.Image, 0);
				
			} 
			else if (filename.StartsWith("_wideimg_")) 
			{
				// Strips "_wideimg_" (nine characters), so "_wideimg_song" becomes "song".
				filename = filename.Substring(9);
				DownloadAssetBundleManifestInMusic(OnDownloadManifest, filename, eAssetBundleType.music, TsMusicAssetType.WideImage, 0);
			} 
			else 
			{					
				// Any other name is treated as a song's play data bundle.
				DownloadAssetBundleManifestInMusic(OnDownloadManifest, filename, eAssetBundleType.music, TsMusicAssetType.PlayData, 0);
			}			
		}
	}

	//-------------------------------------------
	public void CallbackProgress(string message)
	{
		Debug.LogFormat("CallbackProgress - {0}  from Native\n", message);

		string[] values = message.Split(new char[] {' '});
		string filename = values[0];
		// int.Parse throws FormatException on a non-numeric progress field. The callback must
		// still be registered, or the lookup throws.
		int progress = int.Parse(values[1]);
		
		FileDownloadCallback d = callbacks[filename];
		d ((TsDownloadEvents) TsDownloadEvents.InProgress, progress);
	}

	//------------------------------------------
	void OnDownloadManifest(TsDownloadEvents callbackEvent, int progress)
	{
		// Only logs. Manifests fetched after a bundle download report to no caller.
		Debug.LogFormat("TsCacheFileManager Download Event( {0} ), progress ( {1} )", callbackEvent, progress);
	}

	//------------------------------------------
	void OnDownloadTempManifest(TsDownloadEvents callbackEvent, int progress)
	{
		// A cleared slot means the check already answered, so any late events are ignored.
		if(this.versionCheckInProgress == null)
			return;
		if(string.IsNullOrEmpty(this.versionCheckFileInProgress))
			return;

		// The check answers once the download ends: a failed download counts as out of date, and a
		// completed one compares the "_temp" copy. Progress events fall through without clearing
		// the slot.
		if (callbackEvent == TsDownloadEvents.Error)
		{
			this.versionCheckInProgress (false);

			this.versionCheckInProgress = null;
			this.versionCheckFileInProgress = null;
		}
		else if (callbackEvent == TsDownloadEvents.Completed && File.Exists(this.versionCheckFileInProgress) && File.Exists(this.versionCheckFileInProgress + "_temp"))
		{
			string filetext1 = File.ReadAllText (this.versionCheckFileInProgress);
			string filetext2 = File.ReadAllText (this.versionCheckFileInProgress + "_temp");

			// Whole-text equality: any byte of difference between the cached and remote manifest
			// reports the bundle as not latest.
			bool latest = (filetext1 == filetext2);
			this.versionCheckInProgress (latest);

			this.versionCheckInProgress = null;
			this.versionCheckFileInProgress = null;
		}
	}

	//------------------------------------------
	void OnDownloadTempManifest_Initializer(TsDownloadEvents callbackEvent, int progress)
	{
		// The same flow as OnDownloadTempManifest, using the initializer slot. The comparison
		// result is also logged.
		if(this.versionCheckInProgress_Initializer == null)
			return;
		if(string.IsNullOrEmpty(this.versionCheckFileInProgress_Initializer))
			return;

		if (callbackEvent == TsDownloadEvents.Error)
		{
			this.versionCheckInProgress_Initializer (false);

			this.versionCheckInProgress_Initializer = null;
			this.versionCheckFileInProgress_Initializer = null;
		}
		else if (callbackEvent == TsDownloadEvents.Completed && File.Exists(this.versionCheckFileInProgress_Initializer) && File.Exists(this.versionCheckFileInProgress_Initializer + "_temp"))
		{
			string filetext1 = File.ReadAllText (this.versionCheckFileInProgress_Initializer);
			string filetext2 = File.ReadAllText (this.versionCheckFileInProgress_Initializer + "_temp");

			bool latest = (filetext1 == filetext2);
			Debug.LogFormat("[isLatest] {0}", latest);
			this.versionCheckInProgress_Initializer (latest);

			this.versionCheckInProgress_Initializer = null;
			this.versionCheckFileInProgress_Initializer = null;
		}
	}

	//--------------------------------------------
	public static string Md5Sum(byte[] bytes)
	{
		// Now that we have a byte array we can ask the CSP to hash it
		MD5 md5 = new MD5CryptoServiceProvider();
		// Each byte becomes lowercase hex padded to two digits, so 0x0a gives "0a". Sixteen bytes
		// give 32 characters, so the final PadLeft leaves the string unchanged.
		byte[] result = md5.ComputeHash(bytes);

		string filemd5 = string.Empty;
		for (int i=0; i<result.Length; i++)
		{
			filemd5 += Convert.ToString(result[i], 16).PadLeft(2, '0');
		}
		return filemd5.PadLeft(32, '0');	

	}

	//---------------------------------------------------------------------------------
	public static string GetSHA1ToBuff(byte[] pBuff)
	{
		SHA1 pSHA1 = new SHA1CryptoServiceProvider();                
		// BitConverter produces "AB-CD-..."; removing the dashes leaves 40 uppercase hex
		// characters.
		return BitConverter.ToString(pSHA1.ComputeHash(pBuff)).Replace("-",string.Empty);
	} 
	#endregion
}

/// <summary>
/// Plain data holder pairing an AudioClip with note strings and a count. Nothing in it keeps
/// noteCount equal to noteStrings.Length.
/// </summary>
public class MusicContent
{
	public AudioClip clip;
	public string[] noteStrings;
	public int noteCount;
}
