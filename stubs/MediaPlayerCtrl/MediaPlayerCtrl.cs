// Stands in for Easy Movie Texture's MediaPlayerCtrl: a component that "plays" a video file over
// its duration while frames run, firing OnReady, OnVideoFirstFrameReady and OnEnd. No picture is
// decoded. The duration comes from the MP4 'mvhd' box; a file without one is timed by its size at
// 1 Mbit/s (125 bytes a millisecond).
using System;
using System.IO;
using System.Text;
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
	public enum MEDIAPLAYER_STATE
	{
		NOT_READY,
		READY,
		ERROR,
	}

	public delegate void VideoReady();
	public delegate void VideoFirstFrameReady();
	public delegate void VideoEnd();

	public VideoReady OnReady;
	public VideoFirstFrameReady OnVideoFirstFrameReady;
	public VideoEnd OnEnd;

	public bool m_bLoop = false;
	public bool m_bAutoPlay = true;

	protected MEDIAPLAYER_STATE m_CurrentState = MEDIAPLAYER_STATE.NOT_READY;
	/// <summary>The path or URL given to the last Load; null when nothing is loaded.</summary>
	protected string m_strFileName;
	protected int m_iDuration;
	protected float m_fPosition;
	protected bool m_bPlaying;
	protected bool m_bPausedByApplication;

	WWW m_cWWW;
	int m_iLoadFrame;
	int m_iPlayFrame;
	bool m_bFirstFrameSent;

	/// <summary>
	/// Starts loading: an http(s) URL is fetched, "file://" and absolute paths are read from disk,
	/// any other path is under Application.streamingAssetsPath. The state turns READY (or ERROR)
	/// on a later frame.
	/// </summary>
	public virtual void Load(string strFileName)
	{
		UnLoad();
		m_strFileName = strFileName;
		m_iLoadFrame = Time.frameCount;
		if (strFileName != null && (strFileName.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || strFileName.StartsWith("https://", StringComparison.OrdinalIgnoreCase)))
		{
			m_cWWW = new WWW(strFileName);
		}
	}

	public virtual void Play()
	{
		if (m_CurrentState != MEDIAPLAYER_STATE.READY || m_bPlaying)
		{
			return;
		}
		if (m_fPosition * 1000f >= m_iDuration)
		{
			m_fPosition = 0f;
		}
		m_bPlaying = true;
		m_iPlayFrame = Time.frameCount;
	}

	public virtual void Pause()
	{
		m_bPlaying = false;
	}

	public virtual void Stop()
	{
		m_bPlaying = false;
		m_fPosition = 0f;
	}

	public virtual void SeekTo(int iSeek)
	{
		m_fPosition = Mathf.Clamp(iSeek, 0, m_iDuration) / 1000f;
	}

	public MEDIAPLAYER_STATE GetCurrentState()
	{
		return m_CurrentState;
	}

	/// <summary>Milliseconds; 0 until READY.</summary>
	public int GetDuration()
	{
		return m_CurrentState == MEDIAPLAYER_STATE.READY ? m_iDuration : 0;
	}

	public virtual void UnLoad()
	{
		if (m_cWWW != null)
		{
			m_cWWW.Dispose();
			m_cWWW = null;
		}
		m_strFileName = null;
		m_CurrentState = MEDIAPLAYER_STATE.NOT_READY;
		m_iDuration = 0;
		m_fPosition = 0f;
		m_bPlaying = false;
		m_bPausedByApplication = false;
		m_bFirstFrameSent = false;
	}

	/// <summary>The video texture is not made here, so there is nothing to release.</summary>
	public void DeleteVideoTexture()
	{
	}

	/// <summary>
	/// Playback pauses while the application is paused and resumes after.
	/// </summary>
	protected virtual void OnApplicationPause(bool bPause)
	{
		if (bPause && m_bPlaying)
		{
			Pause();
			m_bPausedByApplication = true;
		}
		else if (!bPause && m_bPausedByApplication)
		{
			m_bPausedByApplication = false;
			Play();
		}
	}

	protected virtual void OnDestroy()
	{
		UnLoad();
	}

	protected virtual void Update()
	{
		if (m_strFileName != null && m_CurrentState == MEDIAPLAYER_STATE.NOT_READY)
		{
			CheckLoaded();
			return;
		}
		if (!m_bPlaying || Time.frameCount <= m_iPlayFrame)
		{
			return;
		}
		if (!m_bFirstFrameSent)
		{
			m_bFirstFrameSent = true;
			OnVideoFirstFrameReady?.Invoke();
			return;
		}
		m_fPosition += Time.deltaTime;
		if (m_fPosition * 1000f < m_iDuration)
		{
			return;
		}
		if (m_bLoop && m_iDuration > 0)
		{
			m_fPosition %= m_iDuration / 1000f;
			return;
		}
		m_fPosition = m_iDuration / 1000f;
		m_bPlaying = false;
		OnEnd?.Invoke();
	}

	void CheckLoaded()
	{
		int iDuration = -1;
		if (m_cWWW != null)
		{
			if (!m_cWWW.isDone)
			{
				return;
			}
			if (m_cWWW.error == null)
			{
				iDuration = ReadDuration(new MemoryStream(m_cWWW.bytes));
			}
			m_cWWW = null;
		}
		else
		{
			if (Time.frameCount <= m_iLoadFrame)
			{
				return;
			}
			string path = FilePath(m_strFileName);
			if (path != null && File.Exists(path))
			{
				using (FileStream fs = File.OpenRead(path))
				{
					iDuration = ReadDuration(fs);
				}
			}
		}
		if (iDuration < 0)
		{
			Debug.LogError("MediaPlayerCtrl: cannot load " + m_strFileName);
			m_CurrentState = MEDIAPLAYER_STATE.ERROR;
			return;
		}
		m_iDuration = iDuration;
		m_CurrentState = MEDIAPLAYER_STATE.READY;
		OnReady?.Invoke();
		if (m_bAutoPlay)
		{
			Play();
		}
	}

	static string FilePath(string name)
	{
		if (string.IsNullOrEmpty(name))
		{
			return null;
		}
		if (name.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
		{
			name = Uri.UnescapeDataString(name.Substring(7));
			return name.Length > 2 && name[0] == '/' && name[2] == ':' ? name.Substring(1) : name;
		}
		if (Path.IsPathRooted(name) || Application.streamingAssetsPath == null)
		{
			return name;
		}
		return Path.Combine(Application.streamingAssetsPath, name);
	}

	/// <summary>
	/// Milliseconds from the 'mvhd' box inside the top-level 'moov' box; without one, the length
	/// at 125 bytes a millisecond.
	/// </summary>
	static int ReadDuration(Stream s)
	{
		long ms = -1;
		try
		{
			ms = MovieHeaderDuration(s);
		}
		catch (EndOfStreamException)
		{
		}
		return (int)Math.Min(int.MaxValue, ms >= 0 ? ms : s.Length / 125);
	}

	static long MovieHeaderDuration(Stream s)
	{
		long end = s.Length;
		long pos = 0;
		while (pos + 8 <= end)
		{
			s.Position = pos;
			long size = ReadUInt(s, 4);
			string type = Encoding.ASCII.GetString(ReadBytes(s, 4));
			long header = 8;
			if (size == 1)
			{
				size = ReadUInt(s, 8);
				header = 16;
			}
			else if (size == 0)
			{
				size = end - pos;
			}
			if (size < header)
			{
				return -1;
			}
			if (type == "moov")
			{
				end = pos + size;
				pos += header;
				continue;
			}
			if (type == "mvhd")
			{
				int version = s.ReadByte();
				ReadBytes(s, 3);
				ReadBytes(s, version == 1 ? 16 : 8);
				long timescale = ReadUInt(s, 4);
				long duration = ReadUInt(s, version == 1 ? 8 : 4);
				return timescale > 0 ? duration * 1000 / timescale : -1;
			}
			pos += size;
		}
		return -1;
	}

	static byte[] ReadBytes(Stream s, int n)
	{
		byte[] arr = new byte[n];
		s.ReadExactly(arr, 0, n);
		return arr;
	}

	static long ReadUInt(Stream s, int n)
	{
		long v = 0;
		foreach (byte b in ReadBytes(s, n))
		{
			v = (v << 8) | b;
		}
		return v;
	}
}
