using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// iOS native helpers, done in managed code like TsAndroidPlugins: the download runs on
/// TsCacheFileManager2, which receives its result.
/// </summary>
public static class TsIOSPlugins
{
	public static void DownloadFile(string _strURL, string _strSavePath, float _fDelay)
	{
		TsCacheFileManager2.Instance.StartCoroutine(TsAndroidPlugins.CoDownload(_strURL, _strSavePath, _fDelay));
	}

	/// <summary>
	/// Free space of the drive holding Application.persistentDataPath.
	/// </summary>
	public static long GetAvailableDiskMemoryInMegaBytes()
	{
		string strPath = Path.GetFullPath(Application.persistentDataPath);
		DriveInfo cDrive = DriveInfo.GetDrives().Where(d => d.IsReady && strPath.StartsWith(d.RootDirectory.FullName))
			.OrderByDescending(d => d.RootDirectory.FullName.Length).FirstOrDefault();
		return (null == cDrive) ? 0 : cDrive.AvailableFreeSpace / (1024 * 1024);
	}
}
