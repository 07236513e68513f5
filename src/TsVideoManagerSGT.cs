/*
 * Keeps an inspector list of video slots keyed by eMovieType and forwards each request to the
 * TsVideoController of the matching entry. OnInitialize names every slot after its type, spaces
 * the slots out along x and deactivates them. A caller picks the display through SetMovieType or
 * GetRenderTexture, then PlayMovie loads a URL with a loop flag and a state callback. Stop, pause,
 * resume, replay, seek and BGA-mode calls act on one type or on all slots, and a type with no
 * entry yields null or no action.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TsVideoManagerSGT : TsMonoSingleton<TsVideoManagerSGT>
{
    [SerializeField]
    private List<MovieContainer> m_movieControllers;


    public enum eCameraDepth
    {
        DirectSet,          // 강제로 수정.
        LastDepthAdd,
        FirstDepthAdd,
    }
    public enum eMovieType
    {
        OutGame_BG = 1 ,
        OutGame_MusicSelectBG,
        OutGaem_MoreGame,
        MultiPlay_MusicSelectBG,
		OutGame_Event,
    }
    public enum eDisplayType
    {
        RenderTexture = 1,
        FullScreen,
        Default,
    }
    [Serializable]
    private class MovieContainer
    {
        public eMovieType m_movieType;
        public TsVideoController m_movieControler = null;
    }

    private MovieContainer GetContainer(eMovieType type)
    {
        // List.Find returns the first entry whose type matches, so if a type appears twice the
        // later entries are never reached; if none matches, it returns null.
        return m_movieControllers.Find(x => x.m_movieType == type);
    }

    public override void OnInitialize()
    {
        int xSeparator = 0;
        for (int i = 0; i < m_movieControllers.Count; i++)
        {
            // Slots are placed at x positions 2048, 2050, 2052 and so on; for example, the third
            // entry sits at 2048 + 4.
            m_movieControllers[i].m_movieControler.transform.localPosition = new Vector3(2048 + xSeparator , 0 , 0);
            m_movieControllers[i].m_movieControler.name = m_movieControllers[i].m_movieType.ToString();
            // Slots start inactive, and LoadMovieURL or RePlay activates them later.
            m_movieControllers[i].m_movieControler.gameObject.SetActive(false);
			m_movieControllers [i].m_movieControler.CalcCameraSize ();
            xSeparator += 2;
        }
    }

    public RenderTexture SetMovieType( eMovieType type, eDisplayType displayType )
    {
        MovieContainer container = GetContainer(type);
        if (container != null)
        {
            // Default, like any other value not listed, changes nothing and only returns the
            // current texture.
            switch (displayType)
            {
                case eDisplayType.RenderTexture:
                    container.m_movieControler.SetRenderTexture();
                    break;

                case eDisplayType.FullScreen:
                    // Full-screen mode places this camera 1 above the highest depth among the
                    // other cameras.
                    SetCameraDepth( container.m_movieControler.MyCamera , eCameraDepth.LastDepthAdd , 1 );
                    break;
            }

            // In FullScreen mode this is whatever texture an earlier SetRenderTexture call left
            // behind, or null if there was none.
            return container.m_movieControler.TargetTexture;
        }
        return null;
    }

    private void SetCameraDepth( Camera camera, eCameraDepth findDepth, float depth = 0 )
    {
		float firstDepth = 0.0f;
		float lastDepth = 0.0f;

        // The first and last depths found here exclude the target camera; LastDepthAdd places the
        // camera relative to the last depth.
        Camera[] cameras = Camera.allCameras ;
		// Camera.allCameras lists only enabled cameras, so disabled ones play no part in the depth
		// search.
		if( cameras == null || cameras.Length < 1 )
		{
			TsUtil.LogError( "[SetCameraDepth] not found camera.." );
			return;
		}
		bool found = false;
		for (int i = 0; i < cameras.Length; ++i )
		{
			if ( cameras[i] == camera ) continue;
			// The first camera that is not the target seeds both values, and later cameras widen
			// the range; if the target is the only camera, both stay 0, so LastDepthAdd with an
			// offset of 1 gives a depth of 1.
			firstDepth = !found ? cameras[i].depth : Mathf.Min( firstDepth, cameras[i].depth );
			lastDepth = !found ? cameras[i].depth : Mathf.Max( lastDepth, cameras[i].depth );
			found = true;
		}

        switch (findDepth)
        {
            case eCameraDepth.DirectSet:
                    camera.depth = depth;
                break;

            case eCameraDepth.FirstDepthAdd:
                    // FirstDepthAdd ignores firstDepth and adds the offset to the camera's current
                    // depth.
                    camera.depth += depth;
                break;

            case eCameraDepth.LastDepthAdd:
                    // For example, other cameras at depths -1 and 3 with an offset of 1 give this
                    // camera a depth of 4.
                    camera.depth = lastDepth + depth;
                break;
        }
    }

    public Texture GetRenderTexture(eMovieType type)
    {
        MovieContainer container = GetContainer(type);
        if (container != null)
        {
            // The render texture is attached before the failure check, so a failed slot still
            // holds its texture while the default texture is returned.
            SetMovieType(type, eDisplayType.RenderTexture);
			// When the player is in ERROR, this falls back to the slot's inspector default
			// texture.
			if ( container.m_movieControler.LoadFaied )
			{
				return GetDefaultTexture(type);
			}
            return container.m_movieControler.TargetTexture;
        }
            return null;
    }

    public Texture GetDefaultTexture(eMovieType type)
    {
        MovieContainer container = GetContainer(type);
        if (container != null)
        {
            return container.m_movieControler.DefaultTexture;
        }

        return null;
    }

	public void PlayMovie(eMovieType type, string url, bool loop , Action< MoviePlayer.eCurrentState > cbState = null)
    {
        MovieContainer container = GetContainer(type);
        if (container != null)
        {
			// Loop is set before loading so the flag is already on the player when the clip
			// starts.
			container.m_movieControler.Loop = loop;
			container.m_movieControler.LoadMovieURL(url, cbState);
        }
    }

    public void RePlay(eMovieType type)
    {
        MovieContainer container = GetContainer(type);
        if (container != null)
        {
            container.m_movieControler.RePlay();
        }
    }

	public void RegisterMessageCallBack(eMovieType type, Action<MoviePlayer.eCurrentState> cbState)
	{
		MovieContainer container = GetContainer(type);
		if (container != null)
		{
			// A later PlayMovie call on this type replaces this callback with its own cbState,
			// even when that is null.
			container.m_movieControler.OnMessage = cbState;
		}
	}

	public void StopMovie(eMovieType type, bool clear = false)
    {
        MovieContainer container = GetContainer(type);
        if (container != null)
        {
			container.m_movieControler.StopMovie(clear);
        }
    }

	public void StopMovieAll( bool clear = false)
    {
        for (int i = 0; i < m_movieControllers.Count; i++)
        {
			// Every slot is stopped and deactivated, whether it was active or not.
			m_movieControllers[i].m_movieControler.StopMovie(clear);
        }
    }

	public void PauseMovieAll()
	{
		for (int i = 0; i < m_movieControllers.Count; ++i )
		{
			// activeSelf checks only the slot's own flag, so slots left inactive by StopMovie are
			// skipped.
			if ( m_movieControllers[i].m_movieControler.gameObject.activeSelf )
			{
				m_movieControllers[i].m_movieControler.PauseMovie();
			}
		}
	}

	public void ResumeMovieAll()
	{
		for (int i = 0; i < m_movieControllers.Count; ++i )
		{
			if ( m_movieControllers[i].m_movieControler.gameObject.activeSelf )
			{
				m_movieControllers[i].m_movieControler.ResumeMovie();
			}
		}
	}

	public void BGAMode(eMovieType type, bool on = true)
	{
        MovieContainer container = GetContainer(type);
        if (container != null)
        {
			if ( !on )
			{
				// Switching BGA off stops the clip and deactivates it first, then reports
				// NoBGAMode to the registered callback.
				StopMovie(type);
			}
			// Passing on as true only reports BGAMode and does not start playback.
			container.m_movieControler.BGAMode( on );
        }
	}

	public void SeekTo(eMovieType type, int seek)
	{
		MovieContainer container = GetContainer(type);
		if (container != null)
		{
			container.m_movieControler.SeekTo( seek );
		}
	}
}
