using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Android native helpers, done in managed code: a file download that reports to
/// TsCacheFileManager2.CallbackDownloadDone by file name as the native plugin does, and the free
/// disk space.
/// </summary>
public class TsAndroidPlugins : TsMonoSingleton<TsAndroidPlugins>
{
	public override void OnInitialize()
	{
		SetDontDestroy();
	}

	public override void OnFinalize()
	{
	}

	public void Download(string _strURL, string _strSavePath, float _fDelay)
	{
		StartCoroutine(CoDownload(_strURL, _strSavePath, _fDelay));
	}

	public long GetAvailableDiskMemoryInMegaBytes()
	{
		return TsIOSPlugins.GetAvailableDiskMemoryInMegaBytes();
	}

	internal static IEnumerator CoDownload(string _strURL, string _strSavePath, float _fDelay)
	{
		yield return new WaitForSeconds(_fDelay);

		WWW www = new WWW(_strURL);
		yield return www;

		bool bSuccess = string.IsNullOrEmpty(www.error);
		if (bSuccess)
		{
			File.WriteAllBytes(_strSavePath, www.bytes);
		}

		TsCacheFileManager2.Instance.CallbackDownloadDone(string.Format("{0} {1}", Path.GetFileName(_strURL), bSuccess ? "true" : "false"));
	}
}
