/*
 * Wraps one MediaPlayerCtrl and its camera as a video slot. LoadMovieURL activates the object,
 * stores one state callback and hooks the player's ready, first-frame and end events, which it
 * reports as MoviePlayer states; the ready event also starts playback. Awake fills in a missing
 * camera or player from children, turns auto-play off and sizes the box collider from the player's
 * scale. SetRenderTexture points the camera at a temporary texture of m_textureSize, and OnDisable
 * stops the player and returns that texture. Stop, pause, resume, replay and seek forward to the
 * player, and stop also deactivates the object.
 */
using UnityEngine;
using System.Collections;
using System;

public class TsVideoController : MonoBehaviour
{
    [SerializeField]
    private Camera m_camera;
    [SerializeField]
    private MediaPlayerCtrl m_mediaPlayerCtrl;
    [SerializeField]
    private Texture m_defaultTexture;
    [SerializeField]
    private Vector2 m_textureSize = new Vector2( 1280, 720 );

    public Action<MoviePlayer.eCurrentState> OnMessage;
    
	private BoxCollider m_boxCollider;

    public RenderTexture TargetTexture{ get; private set; }
    public Texture DefaultTexture { get { return m_defaultTexture; } }
    public Camera MyCamera { get { return m_camera; } }
	/// <summary>
	/// This is true only when the player reports ERROR, so a clip that is still loading reads as
	/// not failed.
	/// </summary>
	public bool LoadFaied{ get{ return m_mediaPlayerCtrl.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.ERROR; } }
	public bool Loop { get { return m_mediaPlayerCtrl.m_bLoop; } set { m_mediaPlayerCtrl.m_bLoop = value; } }

	void Awake(){
        Init();
		CalcCameraSize ();
    }

	public void CalcCameraSize(){
	}

    private void Init(){
        // The true argument lets the lookup find components on inactive children as well.
        if (m_camera == null){
            m_camera = GetComponentInChildren<Camera >(true);
        }

        if ( m_mediaPlayerCtrl == null )
        {
            m_mediaPlayerCtrl = GetComponentInChildren<MediaPlayerCtrl>( true );
        }

        if ( m_mediaPlayerCtrl != null )
        {
            // Auto-play is forced off so that playback starts from OnReady, once the player
            // reports that it is ready.
            m_mediaPlayerCtrl.m_bAutoPlay = false;
			m_boxCollider = GetComponent<BoxCollider> ();
			if (m_boxCollider != null)
				m_boxCollider.size = m_mediaPlayerCtrl.transform.localScale;
        }
    }

    void OnDisable()
    {
        m_mediaPlayerCtrl.Stop();
        // The texture is detached from the camera before it is released, so the camera never
        // renders into a released texture; TargetTexture is cleared afterwards.
        m_camera.targetTexture = null;

        if (TargetTexture != null){
            RenderTexture.ReleaseTemporary(TargetTexture);
            TargetTexture = null;
        }
    }

    public void SetRenderTexture()
    {
        // Init is repeated because Awake runs only after the object has been active, and the slot
        // may still be inactive at this point.
        Init();

        if (TargetTexture == null)
        {
            // The size is cast to int, which drops any fraction; the default gives a 1280x720
            // texture with a 24-bit depth buffer.
            TargetTexture = RenderTexture.GetTemporary((int)m_textureSize.x, (int)m_textureSize.y, 24, RenderTextureFormat.Default);
        }

        m_camera.targetTexture = TargetTexture;
    }

    public void LoadMovieURL( string _strURL, Action<MoviePlayer.eCurrentState> cbState )
	{
		// The object is activated first because StartCoroutine below needs an active GameObject.
		this.gameObject.SetActive (true);
        // This replaces any callback registered earlier, including one set through the manager's
        // RegisterMessageCallBack.
        OnMessage = cbState;

		m_mediaPlayerCtrl.Load(_strURL);
        m_mediaPlayerCtrl.OnReady = new MediaPlayerCtrl.VideoReady(OnReady);
        m_mediaPlayerCtrl.OnVideoFirstFrameReady = new MediaPlayerCtrl.VideoFirstFrameReady(OnFirstFrame);
        m_mediaPlayerCtrl.OnEnd = new MediaPlayerCtrl.VideoEnd(OnEnd);

		// Wait polls once per frame until the player leaves NOT_READY, then hides the object and
		// reports NoBGAMode if loading ended in ERROR.
		StartCoroutine(Wait());
    }

    private IEnumerator Wait()
    {
		// Any state other than NOT_READY ends the wait, but only ERROR leads to hiding the object.
		while (m_mediaPlayerCtrl.GetCurrentState () == MediaPlayerCtrl.MEDIAPLAYER_STATE.NOT_READY)
		{
			yield return null;
		}
		if( m_mediaPlayerCtrl.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.ERROR )
		{
			this.gameObject.SetActive( false );
			BGAMode (false);
		}
	}

    public void RePlay()
    {
		if ( m_mediaPlayerCtrl != null )
        {
			// The object is reactivated before Play because StopMovie deactivates it.
			this.gameObject.SetActive( true );
            m_mediaPlayerCtrl.Play();
        }
    }

	public void StopMovie(bool clear)
    {
        if ( m_mediaPlayerCtrl != null )
        {
            m_mediaPlayerCtrl.Stop();
			m_mediaPlayerCtrl.DeleteVideoTexture ();
        }
		// Deactivating triggers OnDisable, which stops the player again, clears the camera target
		// and returns the render texture.
		this.gameObject.SetActive( false );
    }

	public void PauseMovie()
	{
        if ( m_mediaPlayerCtrl != null )
        {
            m_mediaPlayerCtrl.Pause();

        }
	}

	public void ResumeMovie()
	{
        if ( m_mediaPlayerCtrl != null )
        {
            m_mediaPlayerCtrl.Play();

        }
	}

	public void SeekTo(int seek)
	{
		m_mediaPlayerCtrl.SeekTo (seek);
	}

    void OnReady()
    {
		if ( OnMessage != null )
		{
        	OnMessage( MoviePlayer.eCurrentState.Ready );
		}

        // Playback starts only after the listener has received Ready, so it sees Ready before
        // RealStart.
        m_mediaPlayerCtrl.Play();
    }

    void OnFirstFrame()
    {
		if ( OnMessage != null )
		{
        	OnMessage( MoviePlayer.eCurrentState.RealStart );
		}
	}

    void OnEnd()
    {
		if ( OnMessage != null )
		{
			OnMessage( MoviePlayer.eCurrentState.End );
		}
    }

    void OnClick()
    {
		if ( OnMessage != null )
		{
			OnMessage( MoviePlayer.eCurrentState.Click );
		}
    }

	public void BGAMode(bool on)
	{
		if ( OnMessage != null )
		{
			// Passing true reports BGAMode and passing false reports NoBGAMode.
			OnMessage( on ? MoviePlayer.eCurrentState.BGAMode : MoviePlayer.eCurrentState.NoBGAMode );
		}
	}
}
