using UnityEngine;

/// <summary>
/// Sits on the full-screen out-game movie. A tap on the screen, or the end of the clip, asks the
/// movie manager to stop through the static event. The manager disables this component while the
/// movie renders into a texture, and a disabled controller stops nothing.
/// </summary>
public class TsMovieController : MonoBehaviour
{
	public delegate void OnStopMovieDelegate();

	/// <summary>
	/// Static, so subscribers must remove their handler when they go away.
	/// </summary>
	public static event OnStopMovieDelegate OnStopMovieEvent;

	[SerializeField]
	private MediaPlayerCtrl m_mediaPlayerCtrl = null;

	void Awake()
	{
		if (m_mediaPlayerCtrl == null)
		{
			m_mediaPlayerCtrl = GetComponentInChildren<MediaPlayerCtrl>(true);
		}

		if (m_mediaPlayerCtrl != null)
		{
			m_mediaPlayerCtrl.OnEnd = new MediaPlayerCtrl.VideoEnd(OnEnd);
		}
	}

	void OnEnd()
	{
		StopMovie();
	}

	void OnClick()
	{
		StopMovie();
	}

	private void StopMovie()
	{
		if (false == enabled)
			return;

		if (OnStopMovieEvent != null)
		{
			OnStopMovieEvent();
		}
	}
}
