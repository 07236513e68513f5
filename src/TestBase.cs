/*
 * Unity component whose public methods drive the membership login and the music cache manager for
 * one serialized bundle name, logging each result to the console. Start logs the device
 * identifier. Login reports back through LogInCallback. CheckLatestFileVersion reports back
 * through OnVersionCheckCallback, which starts a PlayData download of the bundle only when the
 * cached copy is not the latest. Download progress then arrives in OnDownloadEvent.
 */
using UnityEngine;

public class TestBase : MonoBehaviour
{
	private void Start()
	{
		Debug.LogFormat("deviceUniqueIdentifier({0}) \n", new object[]
		{
			SystemInfo.deviceUniqueIdentifier
		});
	}

	public void Login()
	{
		// Region code "US" is passed along with the callback, and the login result arrives later
		// in LogInCallback.
		TsMonoSingleton<TsPPMembershipManager>.Instance.Login(new EventHandlerLogIn(this.LogInCallback), "US");
	}

	public void LogOutWithGooglePlay()
	{
	}

	private void LogInCallback(bool isSuccess, object userLoginRetDataInfo)
	{
		Debug.LogFormat("TestBase.LogInCallback {0} isGuestLogin({1}) ", new object[]
		{
			isSuccess,
			TsMonoSingleton<TsPPMembershipManager>.Instance.ppIsGuestLogin
		});
	}

	public void RequestRewardedVideo()
	{
	}

	public void LogCacheDirectory()
	{
		TsCacheFileManager2.Instance.PrintDirectoryInfo();
	}

	public void CheckLatestFileVersion()
	{
		TsCacheFileManager2.Instance.CheckLatestInMusic(new VersionCheckCallback(this.OnVersionCheckCallback), this.testMusicBundle, TsMusicAssetType.PlayData);
	}

	public void DownloadAssetBundle()
	{
		// Unconditional version of the download that OnVersionCheckCallback starts; the trailing
		// 0f is passed as it stands.
		TsCacheFileManager2.Instance.DownloadAssetBundleInMusic(new FileDownloadCallback(this.OnDownloadEvent), this.testMusicBundle, TsMusicAssetType.PlayData, 0f);
	}

	public void ClearCacheDirectory()
	{
		TsCacheFileManager2.Instance.ClearCache();
	}

	public void DeleteMusic()
	{
		TsCacheFileManager2.Instance.DeleteMusic(this.testMusicBundle);
	}

	public void GetAvaiableCacheSize()
	{
		Debug.LogFormat("spaceFree: {0} MB \n", new object[]
		{
			TsCacheFileManager2.Instance.GetAvailableDiskMemoryInMegaBytes()
		});
	}

	private void OnVersionCheckCallback(bool isLatest)
	{
		Debug.LogFormat("TestDownloadFiles OnVersionCheckCallback  IsLatest( {0} )", new object[]
		{
			isLatest
		});
		// The download runs only when the check reports that the cached bundle is not the latest;
		// otherwise the call ends after the log line.
		if (!isLatest)
		{
			TsCacheFileManager2.Instance.DownloadAssetBundleInMusic(new FileDownloadCallback(this.OnDownloadEvent), this.testMusicBundle, TsMusicAssetType.PlayData, 0f);
		}
	}

	private void OnDownloadEvent(TsDownloadEvents callbackEvent, int progress)
	{
		Debug.LogFormat("TestDownloadFiles Download Event( {0} ), progress ( {1} )", new object[]
		{
			callbackEvent,
			progress
		});
	}

	/// <summary>
	/// Bundle name set in the Inspector and shared by the version check, the download and the
	/// delete calls.
	/// </summary>
	[SerializeField]
	private string testMusicBundle;
}
