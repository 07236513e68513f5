using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// In-game BGA player. The loading scene forwards application pauses itself through
/// DoOnApplicationPause, after pausing the game, so the player does not react to them on its own.
/// DownloadStreamingVideoAndLoad2 fetches a movie URL into the persistent data folder once and
/// loads the local copy; a failed download sets PLAYER_DATA.bgaMovieIs404 and loads nothing.
/// </summary>
public class MediaPlayerCtrl_Ex : MediaPlayerCtrl
{
	protected override void OnApplicationPause(bool bPause)
	{
	}

	public void DoOnApplicationPause(bool bPause)
	{
		base.OnApplicationPause(bPause);
	}

	public IEnumerator DownloadStreamingVideoAndLoad2(string strURL)
	{
		// The file keeps the URL's last segment as its name: ".../12/12.mp4" is saved as "12.mp4".
		string strPath = Path.Combine(Application.persistentDataPath, Path.GetFileName(strURL));

		if (false == File.Exists(strPath))
		{
			WWW www = new WWW(strURL);
			yield return www;

			if (false == string.IsNullOrEmpty(www.error))
			{
				Debug.LogWarning("MediaPlayerCtrl_Ex: download failed " + strURL + " : " + www.error);
				PLAYER_DATA.bgaMovieIs404 = true;
				yield break;
			}

			File.WriteAllBytes(strPath, www.bytes);
		}

		Load(strPath);
	}
}
