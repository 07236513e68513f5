// Stand-in for the Unity engine's assets: Texture, Texture2D, RenderTexture, Material, Shader,
// TextAsset, Resources, AssetBundle, Caching. Stand-in only:
//   Resources.SetFolder(params string[] paths)  the folders Resources.Load reads ("a/b" is a file
//                                     a/b.<ext>): the game's own, then the data's.
// Asset files become assets by extension or by the type asked for: a TextAsset holds the bytes, a
// texture is blank with the image header's size, an AudioClip takes its length from the header, and
// a ".prefab" is a text file of scene content lines (SceneContent) naming what a prefab holds.
// An AssetBundle is a zip of such named files.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public enum RenderTextureFormat { Default = 7 }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// Only the header's size is read and no pixels are kept. GIF and BMP headers also succeed
		/// here, whereas Unity's LoadImage decodes PNG and JPG only.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			(int w, int h) = AssetFiles.ImageSize(data);
			if (w <= 0) { width = height = 8; return false; }
			width = w; height = h;
			return true;
		}
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		/// <summary>
		/// This always makes a new texture and ignores the depth and format arguments. Unity hands
		/// out pooled textures that ReleaseTemporary gives back to the pool.
		/// </summary>
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) { return new RenderTexture(width, height, depthBuffer); }
		public static void ReleaseTemporary(RenderTexture temp) { }
	}

	public sealed class Shader : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, object> m_dic = new Dictionary<string, object>();
		internal Material() { }
		public Material(Shader shader) { this.shader = shader; name = shader?.name; }
		public Material(Material source) { shader = source.shader; name = source.name; renderQueue = source.renderQueue; foreach (KeyValuePair<string, object> kv in source.m_dic) m_dic[kv.Key] = kv.Value; }
		public Shader shader { get; set; }
		public int renderQueue { get; set; } = -1;
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = Vector2.one;
		T Get<T>(string n, T def) { return m_dic.TryGetValue(n, out object v) && v is T t ? t : def; }
		public void SetColor(string name, Color value) { m_dic[name] = value; }
		public void SetFloat(string name, float value) { m_dic[name] = value; }
		public void SetTexture(string name, Texture value) { m_dic[name] = value; }
		public Texture GetTexture(string name) { return Get<Texture>(name, null); }
	}

	public class TextAsset : Object
	{
		byte[] m_aBytes;
		internal TextAsset(byte[] bytes) { m_aBytes = bytes; }
		public string text { get { return Encoding.UTF8.GetString(m_aBytes).TrimStart('\uFEFF'); } }
		public override string ToString() { return text; }
	}

	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public static class Resources
	{
		static string[] s_arrFolder = new string[0];
		static readonly Dictionary<(string, Type), Object> s_dicCache = new Dictionary<(string, Type), Object>();

		/// <summary>Stand-in only: the folders Resources.Load reads, the first that has the file winning.</summary>
		public static void SetFolder(params string[] paths) { s_arrFolder = paths; s_dicCache.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			(string, Type) key = (path, systemTypeInstance);
			if (s_dicCache.TryGetValue(key, out Object o) && o != null) return o;
			string f = Locate(path, systemTypeInstance);
			if (f == null) return null;
			o = AssetFiles.Make(systemTypeInstance, Path.GetFileNameWithoutExtension(f), File.ReadAllBytes(f), Path.GetExtension(f));
			if (o != null) s_dicCache[key] = o;
			return o;
		}
		/// <summary>
		/// The asset is loaded at once, so it is already set when the request is returned, where
		/// Unity fills it in over later frames.
		/// </summary>
		public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest { asset = Load(path, type) }; }

		static string Locate(string path, Type type)
		{
			if (string.IsNullOrEmpty(path)) return null;
			string any = null;
			foreach (string folder in s_arrFolder)
			{
				string full = Path.Combine(folder, path.Replace('\\', '/'));
				string dir = Path.GetDirectoryName(full), stem = Path.GetFileName(full);
				if (!Directory.Exists(dir)) continue;
				foreach (string f in Directory.GetFiles(dir, stem + ".*"))
				{
					if (Path.GetFileNameWithoutExtension(f) != stem) continue;
					Type t = AssetFiles.ByExtension(Path.GetExtension(f));
					if (type == typeof(Object) || type.IsAssignableFrom(t) || (t == typeof(GameObject) && typeof(Component).IsAssignableFrom(type))) return f;
					if (type == typeof(TextAsset) && any == null) any = f;
				}
			}
			return any;
		}

		public static Object[] FindObjectsOfTypeAll(Type type) { return Object.FindObjects(type, true, false); }
		/// <summary>
		/// This unloads nothing, where Unity frees every asset that nothing references.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
		/// <summary>
		/// This only drops the asset from the lookup cache, so the next Load builds a new object.
		/// Unity frees the asset's memory instead.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (KeyValuePair<(string, Type), Object> kv in new List<KeyValuePair<(string, Type), Object>>(s_dicCache))
				if (ReferenceEquals(kv.Value, assetToUnload)) s_dicCache.Remove(kv.Key);
		}
	}

	public sealed class AssetBundle : Object
	{
		readonly Dictionary<string, byte[]> m_dic = new Dictionary<string, byte[]>();

		AssetBundle() { }

		/// <summary>A bundle from the bytes of a zip file; null, with an error logged, when they are not one.</summary>
		internal static AssetBundle FromBytes(byte[] data, string source)
		{
			try
			{
				AssetBundle b = new AssetBundle { name = source };
				using (ZipArchive z = new ZipArchive(new MemoryStream(data ?? new byte[0]), ZipArchiveMode.Read))
				{
					foreach (ZipArchiveEntry e in z.Entries)
					{
						if (e.FullName.EndsWith("/")) continue;
						using (Stream s = e.Open()) using (MemoryStream m = new MemoryStream()) { s.CopyTo(m); b.m_dic[e.FullName.ToLowerInvariant()] = m.ToArray(); }
					}
				}
				return b;
			}
			catch (InvalidDataException)
			{
				Debug.LogError("The AssetBundle '" + source + "' can't be loaded because it is not a valid AssetBundle.");
				return null;
			}
		}

		public string[] GetAllAssetNames() { return new List<string>(m_dic.Keys).ToArray(); }

		string Entry(string name)
		{
			string n = name.ToLowerInvariant();
			if (m_dic.ContainsKey(n)) return n;
			foreach (string k in m_dic.Keys) if (Path.GetFileNameWithoutExtension(k) == n || Path.GetFileName(k) == n) return k;
			return null;
		}

		public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }
		public Object LoadAsset(string name, Type type)
		{
			string k = Entry(name);
			return k == null ? null : AssetFiles.Make(type, Path.GetFileNameWithoutExtension(k), m_dic[k], Path.GetExtension(k));
		}
		public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object { return LoadAssetAsync(name, typeof(T)); }
		public AssetBundleRequest LoadAssetAsync(string name, Type type) { return new AssetBundleRequest { asset = LoadAsset(name, type) }; }
		/// <summary>
		/// The flag is ignored, and assets already loaded from the bundle stay alive. Unity
		/// destroys them when the flag is true.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { m_dic.Clear(); m_bDead = true; }
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }
		/// <summary>
		/// This deletes nothing yet always reports success. Unity removes the cached AssetBundles
		/// and answers false while the cache is in use.
		/// </summary>
		public static bool CleanCache() { return true; }
	}

	/// <summary>Turns file bytes into assets, by the type asked for or else by the file's extension.</summary>
	internal static class AssetFiles
	{
		internal static Type ByExtension(string ext)
		{
			switch (ext.ToLowerInvariant())
			{
				case ".png": case ".jpg": case ".jpeg": case ".gif": case ".bmp": case ".tga": case ".psd": return typeof(Texture2D);
				case ".wav": case ".ogg": case ".mp3": return typeof(AudioClip);
				case ".prefab": return typeof(GameObject);
				default: return typeof(TextAsset);
			}
		}

		internal static Object Make(Type want, string name, byte[] data, string ext)
		{
			if (want == null || want == typeof(Object)) want = ByExtension(ext);
			Object o = null;
			if (want == typeof(TextAsset)) o = new TextAsset(data);
			else if (want.IsAssignableFrom(typeof(Texture2D))) { Texture2D t = new Texture2D(8, 8); t.LoadImage(data); o = t; }
			else if (want == typeof(AudioClip)) o = AudioClip.FromBytes(name, data);
			else if (want == typeof(GameObject) || typeof(Component).IsAssignableFrom(want))
			{
				GameObject go = Prefab(name, data);
				o = want == typeof(GameObject) ? go : (Object)go.GetComponent(want);
			}
			if (o != null) o.name = name;
			return o;
		}

		static GameObject Prefab(string name, byte[] data)
		{
			GameObject root = new GameObject(name, true);
			SceneContent.Build(root, SceneContent.Parse(Encoding.UTF8.GetString(data)), true, false);
			return root;
		}

		/// <summary>Width and height from a PNG, JPEG, GIF or BMP header; (0, 0) when unknown.</summary>
		internal static (int, int) ImageSize(byte[] d)
		{
			if (d == null || d.Length < 26) return (0, 0);
			if (d[0] == 0x89 && d[1] == 'P') return (BE(d, 16, 4), BE(d, 20, 4));
			if (d[0] == 'G' && d[1] == 'I') return (d[6] | d[7] << 8, d[8] | d[9] << 8);
			if (d[0] == 'B' && d[1] == 'M') return (BitConverter.ToInt32(d, 18), Math.Abs(BitConverter.ToInt32(d, 22)));
			if (d[0] == 0xFF && d[1] == 0xD8)
			{
				for (int at = 2; at + 9 < d.Length;)
				{
					if (d[at] != 0xFF) { at++; continue; }
					int m = d[at + 1];
					if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC) return (BE(d, at + 7, 2), BE(d, at + 5, 2));
					at += 2 + BE(d, at + 2, 2);
				}
			}
			return (0, 0);
		}
		static int BE(byte[] d, int at, int n) { int v = 0; for (int i = 0; i < n; i++) v = v << 8 | d[at + i]; return v; }
	}
}
