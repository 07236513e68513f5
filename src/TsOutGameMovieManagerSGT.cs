/*
 * Manages one out-of-game movie screen as a singleton. Loading a URL starts the media player,
 * shows the screen object and marks the movie active. Stopping runs the stored stop callback once,
 * stops the player, deletes its video texture and hides the screen. A separate mode sends the
 * movie camera into a 1280x720 temporary render texture and turns off the collider and movie
 * controller; releasing the texture, which also happens whenever the component is disabled, turns
 * them back on. OnInitialize subscribes to TsMovieController's static stop event and OnFinalize
 * unsubscribes, so a stop raised there routes into StopMovie.
 */
using UnityEngine;
using System;
using System.Collections;

//--------------------------------------------------------------------
// class	TsOutGameMovieManager
//
// Out Game MovieManager
//--------------------------------------------------------------------

public class TsOutGameMovieManagerSGT : TsMonoSingleton<TsOutGameMovieManagerSGT> {

#region private field.
	[SerializeField] private Camera m_movieCamera = null;
	[SerializeField] private BoxCollider m_collider = null;
	[SerializeField] private TsMovieController m_movieController = null;
	private bool m_bActiveMovie;
	private Action m_onStop;
#endregion

#region public field.
	public GameObject m_goScreen;
	public MediaPlayerCtrl m_cMediaPlayerCtrl;
#endregion

#region public method.
	public RenderTexture TargetTexture { get; private set; }
	//--------------------------------------------------------------------
	// public method.
	public void TargetTextureMode() {
		// The texture is created only once, and repeated calls reuse it until ReleaseRenderTexture
		// clears the property.
		if (null == TargetTexture) {
			TargetTexture = RenderTexture.GetTemporary(1280, 720, 24, RenderTextureFormat.Default);
		}

		m_movieCamera.targetTexture = TargetTexture;
		// While the camera renders into the texture, the collider and movie controller stay off;
		// ReleaseRenderTexture is what re-enables both.
		m_collider.enabled = false;
		m_movieController.enabled = false;
	}

	//--------------------------------------------------------------------
	public void ReleaseRenderTexture() {
		// This also runs from OnDisable, so disabling the component returns the texture and
		// restores the camera, collider and controller.
		RenderTexture.ReleaseTemporary(TargetTexture);
		TargetTexture = null;

		m_movieCamera.targetTexture = null;
		m_collider.enabled = true;
		m_movieController.enabled = true;
	}

	//--------------------------------------------------------------------
	public void LoadMovieURL(string _strURL, MediaPlayerCtrl.VideoReady OnReady, MediaPlayerCtrl.VideoFirstFrameReady OnFirestFrame, Action _onStop = null) {
		Debug.Assert(null != m_goScreen);
		Debug.Assert(null != m_cMediaPlayerCtrl);

		// Any earlier stop callback is replaced here without being invoked.
		m_onStop = _onStop;
		m_cMediaPlayerCtrl.Load(_strURL);
		m_cMediaPlayerCtrl.OnReady = OnReady;
		m_cMediaPlayerCtrl.OnVideoFirstFrameReady = OnFirestFrame;
		TsUtil.Activate(m_goScreen, true);
		m_bActiveMovie = true;
	}

	//--------------------------------------------------------------------
	public override void OnInitialize() {
		Debug.Log(this.ToString() + " # OnInitialize");
		AddEvent();
	}

	//--------------------------------------------------------------------
	public override void OnFinalize() {
		Debug.Log(this.ToString() + " # OnFinalize");
		RemoveEvent();
	}

	//--------------------------------------------------------------------
	public bool IsActiveMovie() {
		return m_bActiveMovie;
	}

	//--------------------------------------------------------------------
	public void LoadMovieURL(string _strURL, Action _onStop = null) {
		Debug.Assert(null != m_goScreen);
		Debug.Assert(null != m_cMediaPlayerCtrl);

		m_onStop = _onStop;
		m_cMediaPlayerCtrl.Load(_strURL);
		TsUtil.Activate(m_goScreen, true);
		m_bActiveMovie = true;
	}

	//--------------------------------------------------------------------
	public void StopMovie() {
		Debug.Assert(null != m_goScreen);
		Debug.Assert(null != m_cMediaPlayerCtrl);

		// The callback is cleared after it runs, so a second StopMovie call does not invoke it
		// again.
		if (null != m_onStop) {
			m_onStop();
			m_onStop = null;
		}

		m_cMediaPlayerCtrl.Stop();
		m_cMediaPlayerCtrl.DeleteVideoTexture();
		TsUtil.Activate(m_goScreen, false);
		m_bActiveMovie = false;
	}
#endregion // public method.

#region private method.
//--------------------------------------------------------------------
// private method.
	private void OnDisable() {
		ReleaseRenderTexture();
	}

	//--------------------------------------------------------------------
	private void AddEvent() {
		// This subscribes to a static event, so the event keeps a reference to this instance until
		// RemoveEvent runs in OnFinalize.
		TsMovieController.OnStopMovieEvent += new TsMovieController.OnStopMovieDelegate(OnStopMovie);
	}

	//--------------------------------------------------------------------
	private void RemoveEvent() {
		// Removal works with a fresh delegate because delegate equality compares the target and
		// the method.
		TsMovieController.OnStopMovieEvent -= new TsMovieController.OnStopMovieDelegate(OnStopMovie);
	}

	//--------------------------------------------------------------------
	private void OnStopMovie() {
		StopMovie();
	}

	//--------------------------------------------------------------------
	private void Initialize() {
		TsUtil.Activate(m_goScreen, false);
		m_bActiveMovie = false;
	}

	//--------------------------------------------------------------------
	private IEnumerator LoadMovieURLCoroutine(string _strURL) {
		m_cMediaPlayerCtrl.Load(_strURL);
		yield return null;
		TsUtil.Activate(m_goScreen, true);
		yield return null;
	}

	//--------------------------------------------------------------------
	private IEnumerator StopMovieCoroutine() {
		m_cMediaPlayerCtrl.Stop();
		yield return null;
		TsUtil.Activate(m_goScreen, false);
	}
#endregion // private method.
}
