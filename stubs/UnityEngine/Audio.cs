// Stand-in for the Unity engine's audio: AudioClip (length read from a WAV, Ogg Vorbis or MPEG header),
// AudioSource (silent; its play state and `time` follow game time) and AudioListener.
using System;
using System.Text;

namespace UnityEngine
{
	public enum AudioDataLoadState { Unloaded, Loading, Loaded, Failed, Unloading }
	public enum AudioRolloffMode { Linear = 1 }
	public enum AudioType { UNKNOWN = 0, MPEG = 13, OGGVORBIS = 14 }

	public sealed class AudioClip : Object
	{
		float m_fLength;
		AudioDataLoadState m_eState = AudioDataLoadState.Loaded;
		internal WWW m_cSource;

		public float length { get { Resolve(); return m_fLength; } }
		public int frequency { get; private set; } = 44100;
		public int channels { get; private set; } = 2;
		public AudioDataLoadState loadState { get { Resolve(); return m_cSource != null ? AudioDataLoadState.Loading : m_eState; } }

		/// <summary>A clip from file bytes: WAV (RIFF), Ogg Vorbis or MPEG headers give the length.</summary>
		internal static AudioClip FromBytes(string name, byte[] d)
		{
			AudioClip c = new AudioClip { name = name };
			c.Read(d);
			return c;
		}
		void Resolve()
		{
			if (m_cSource == null || !m_cSource.isDone) return;
			WWW w = m_cSource;
			m_cSource = null;
			Read(w.error == null ? w.bytes : null);
		}
		void Read(byte[] d)
		{
			m_eState = AudioDataLoadState.Loaded;
			if (d == null || d.Length == 0) m_eState = AudioDataLoadState.Failed;
			else if (Tag(d, 0, "RIFF") && Tag(d, 8, "WAVE")) Wav(d);
			else if (Tag(d, 0, "OggS")) Ogg(d);
			else Mp3(d);
		}
		static bool Tag(byte[] d, int at, string s) { return d.Length >= at + s.Length && Encoding.ASCII.GetString(d, at, s.Length) == s; }

		void Wav(byte[] d)
		{
			int byteRate = 0;
			for (int at = 12; at + 8 <= d.Length;)
			{
				int size = BitConverter.ToInt32(d, at + 4);
				if (Tag(d, at, "fmt ") && at + 16 <= d.Length)
				{
					channels = BitConverter.ToInt16(d, at + 10);
					frequency = BitConverter.ToInt32(d, at + 12);
					byteRate = BitConverter.ToInt32(d, at + 16);
				}
				else if (Tag(d, at, "data") && byteRate > 0)
				{
					m_fLength = (float)Math.Min(size, d.Length - at - 8) / byteRate;
					return;
				}
				if (size < 0) return;
				at += 8 + size + (size & 1);
			}
		}

		/// <summary>MPEG audio: the length from the first frame's bit rate (constant bit rate assumed).</summary>
		void Mp3(byte[] d)
		{
			int at = Tag(d, 0, "ID3") && d.Length > 10 ? 10 + (d[6] << 21 | d[7] << 14 | d[8] << 7 | d[9]) : 0;
			for (; at + 4 <= d.Length; at++)
			{
				if (d[at] != 0xFF || (d[at + 1] & 0xE6) != 0xE2) continue;
				int ver = d[at + 1] >> 3 & 3, br = d[at + 2] >> 4, sr = d[at + 2] >> 2 & 3;
				if (ver == 1 || br == 0 || br == 15 || sr == 3) continue;
				int kbps = ver == 3 ? new[] { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 }[br]
					: new[] { 0, 8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 144, 160 }[br];
				frequency = new[] { 44100, 48000, 32000 }[sr] >> (ver == 3 ? 0 : ver == 2 ? 1 : 2);
				channels = (d[at + 3] >> 6) == 3 ? 1 : 2;
				m_fLength = (d.Length - at) * 8f / (kbps * 1000f);
				return;
			}
		}

		void Ogg(byte[] d)
		{
			if (d.Length > 28 + 16 && d[28] == 1 && Tag(d, 29, "vorbis"))
			{
				channels = d[39];
				frequency = BitConverter.ToInt32(d, 40);
			}
			for (int at = d.Length - 27; at >= 0; at--)
			{
				if (!Tag(d, at, "OggS")) continue;
				long granule = BitConverter.ToInt64(d, at + 6);
				if (frequency > 0 && granule > 0) m_fLength = (float)granule / frequency;
				return;
			}
		}
	}

	/// <summary>
	/// The clip property setter stops playback first, the same as Unity, where assigning a clip to
	/// a playing source stops it.
	/// </summary>
	public sealed class AudioSource : Behaviour
	{
		AudioClip m_cClip;
		bool m_bPlaying, m_bPaused;
		float m_fOffset, m_fStartTime;

		public AudioSource() { }

		public AudioClip clip { get { return m_cClip; } set { Stop(); m_cClip = value; } }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool playOnAwake { get; set; } = true;
		public float spatialBlend { get; set; }
		public float spread { get; set; }
		public float maxDistance { get; set; } = 500f;
		public AudioRolloffMode rolloffMode { get; set; }

		/// <summary>Playing ends at the clip's end unless looping.</summary>
		public bool isPlaying { get { Settle(); return m_bPlaying; } }

		public float time
		{
			get
			{
				Settle();
				if (!m_bPlaying) return m_fOffset;
				float t = m_fOffset + (Time.time - m_fStartTime) * pitch;
				float len = m_cClip?.length ?? 0f;
				return loop && len > 0f ? t % len : t;
			}
			set { m_fOffset = Math.Max(0f, value); m_fStartTime = Time.time; }
		}

		void Settle()
		{
			if (!m_bPlaying || loop) return;
			float len = m_cClip?.length ?? 0f;
			if (m_fOffset + (Time.time - m_fStartTime) * pitch >= len) { m_bPlaying = false; m_fOffset = 0f; }
		}

		public void Play()
		{
			if (m_cClip == null) return;
			if (m_bPlaying) m_fOffset = 0f;
			m_bPlaying = true;
			m_bPaused = false;
			m_fStartTime = Time.time;
		}
		public void Pause()
		{
			if (!isPlaying) return;
			m_fOffset = time;
			m_bPlaying = false;
			m_bPaused = true;
		}
		public void UnPause()
		{
			if (!m_bPaused) return;
			m_bPaused = false;
			m_bPlaying = true;
			m_fStartTime = Time.time;
		}
		public void Stop() { m_bPlaying = m_bPaused = false; m_fOffset = 0f; }
		/// <summary>
		/// Empty body: Unity plays the clip once over whatever this source is already playing, but
		/// this stub does nothing.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		/// <summary>
		/// Empty body: Unity spawns a temporary source that plays the clip and then destroys
		/// itself, but this stub does nothing.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public sealed class AudioListener : Behaviour { }
}
