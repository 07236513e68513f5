// Stand-in for the Unity engine's WWW and WWWForm: http(s) GET and form POST over HttpClient, and
// file:// reads, done in the background so isDone turns true while frames run, never in the frame
// the request was made. While the device has no network, http(s) requests end with the error a phone
// without network gives. Other schemes (jar:file:// included) end with an error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// WWW posts a form's fields URL-encoded. Each WWW starts its fetch on a worker task when built
	/// and adds itself to a shared pending count that WaitAny waits on. Its results show only once
	/// Done is true.
	/// </summary>
	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_lstFields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { m_lstFields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient s_client = new HttpClient();
		static int s_iPending;
		static readonly AutoResetEvent s_evDone = new AutoResetEvent(false);

		readonly CancellationTokenSource m_cts = new CancellationTokenSource();
		readonly int m_iFrame = Time.frameCount;
		volatile bool m_bFetched;
		byte[] m_aBytes;
		string m_strError;
		long m_lGot, m_lTotal = -1;
		Texture2D m_cTexture;
		AssetBundle m_cBundle;
		bool m_bBundleMade;

		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			Interlocked.Increment(ref s_iPending);
			bool offline = Application.internetReachability == NetworkReachability.NotReachable;
			Task.Run(() => Fetch(form, offline));
		}

		/// <summary>Waits until some request ends, at most the given seconds of real time.</summary>
		internal static void WaitAny(float seconds)
		{
			if (Volatile.Read(ref s_iPending) > 0 && seconds > 0f) s_evDone.WaitOne(TimeSpan.FromSeconds(Math.Min(seconds, 1f)));
		}

		async Task Fetch(WWWForm form, bool offline)
		{
			try
			{
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					string path = Uri.UnescapeDataString(url.Substring(7));
					if (path.Length > 2 && path[0] == '/' && path[2] == ':') path = path.Substring(1);
					m_aBytes = await File.ReadAllBytesAsync(path, m_cts.Token);
					m_lGot = m_lTotal = m_aBytes.Length;
				}
				else if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				{
					if (offline) throw new HttpRequestException("no network");
					HttpRequestMessage req = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
					if (form != null) req.Content = new FormUrlEncodedContent(form.m_lstFields);
					using (HttpResponseMessage res = await s_client.SendAsync(req, HttpCompletionOption.ResponseHeadersRead, m_cts.Token))
					{
						m_lTotal = res.Content.Headers.ContentLength ?? -1;
						using (Stream s = await res.Content.ReadAsStreamAsync(m_cts.Token))
						using (MemoryStream m = new MemoryStream())
						{
							byte[] buf = new byte[65536];
							int n;
							while ((n = await s.ReadAsync(buf, 0, buf.Length, m_cts.Token)) > 0) { m.Write(buf, 0, n); Interlocked.Add(ref m_lGot, n); }
							m_aBytes = m.ToArray();
						}
						if (!res.IsSuccessStatusCode) m_strError = (int)res.StatusCode + " " + res.ReasonPhrase;
					}
				}
				else m_strError = "Unsupported URL";
			}
			catch (Exception e)
			{
				m_strError = e is FileNotFoundException || e is DirectoryNotFoundException ? "Couldn't open file " + url
					: e is HttpRequestException ? "Cannot connect to destination host" : e.Message;
			}
			finally
			{
				m_bFetched = true;
				Interlocked.Decrement(ref s_iPending);
				s_evDone.Set();
			}
		}

		/// <summary>Fetched, and not in the frame the request was made.</summary>
		bool Done { get { return m_bFetched && Time.frameCount > m_iFrame; } }

		public string url { get; private set; }
		public bool isDone { get { return Done; } }
		public override bool keepWaiting { get { return !Done; } }
		public float progress { get { return Done ? 1f : m_lTotal > 0 ? Math.Min(0.99f, (float)Interlocked.Read(ref m_lGot) / m_lTotal) : 0f; } }
		public int bytesDownloaded { get { return (int)Interlocked.Read(ref m_lGot); } }
		public string error { get { return Done ? m_strError : null; } }
		public byte[] bytes { get { return Done && m_aBytes != null ? m_aBytes : new byte[0]; } }
		public string text { get { return Done && m_aBytes != null ? Encoding.UTF8.GetString(m_aBytes).TrimStart('\uFEFF') : ""; } }

		public Texture2D texture
		{
			get
			{
				if (!Done) return null;
				if (m_cTexture == null) { m_cTexture = new Texture2D(8, 8); m_cTexture.LoadImage(m_aBytes); }
				return m_cTexture;
			}
		}

		public AssetBundle assetBundle
		{
			get
			{
				if (!Done || m_strError != null) return null;
				if (!m_bBundleMade) { m_bBundleMade = true; m_cBundle = AssetBundle.FromBytes(m_aBytes, url); }
				return m_cBundle;
			}
		}

		public AudioClip GetAudioClip() { return GetAudioClip(true, false, AudioType.UNKNOWN); }
		/// <summary>
		/// All three arguments are ignored in this stub, unlike Unity, which uses them for the clip
		/// it makes. Here the clip keeps only this request and a name taken from the URL.
		/// </summary>
		public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
		{
			return new AudioClip { name = Path.GetFileNameWithoutExtension(url), m_cSource = this };
		}

		public void Dispose() { if (!Done) m_cts.Cancel(); }

		/// <summary>
		/// This stub ignores the version and caches nothing, so every call starts a new download,
		/// unlike Unity, which keeps downloaded asset bundles in a cache by version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}
}
