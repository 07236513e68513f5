// Stand-in for the small image-cache helper the membership test screen uses: loads an image URL
// through the engine's WWW and exposes it as a texture once done.
using System;
using UnityEngine;

public class ImageCache : IDisposable
{
	readonly WWW m_cWWW;

	public ImageCache(string url, bool useCache) { m_cWWW = new WWW(url); }

	public bool isDone { get { return m_cWWW.isDone; } }
	public Texture2D texture { get { return m_cWWW.error == null ? m_cWWW.texture : null; } }

	public void Dispose() { m_cWWW.Dispose(); }
}
