// Stand-in for the NGUI widget kit: widgets (UIRect, UIWidget, UIBasicSprite, UISprite, UITexture, UILabel), UIAtlas, UIPanel, NGUIText, NGUIMath.
// Widgets keep their state (text, colour, alpha, size, pivot, sprite, texture); nothing is drawn.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>Base of widgets and panels: anything with an alpha.</summary>
public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	public delegate void OnPostFillCallback(UIWidget widget, int bufferOffset, List<Vector3> verts, List<Vector2> uvs, List<Color> cols);

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected Material mMat;
	public OnPostFillCallback onPostFill;
	[NonSerialized] public bool mChanged = true;

	public Color color { get { return mColor; } set { mColor = value; MarkAsChanged(); } }
	public override float alpha { get { return mColor.a; } set { mColor.a = value; MarkAsChanged(); } }
	public virtual int minWidth { get { return 2; } }
	public virtual int minHeight { get { return 2; } }
	public int width { get { return mWidth; } set { SetDimensions(value, mHeight); } }
	public int height { get { return mHeight; } set { SetDimensions(mWidth, value); } }
	public Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(mPivot); } }

	/// <summary>Changing the pivot moves the transform so the widget keeps its place.</summary>
	public Pivot pivot
	{
		get { return mPivot; }
		// The shift is the pivot change times the local size and the object's own scale, which
		// ignores rotation and parent scales. NGUI instead moves the world position by the change
		// of the world-space bottom-left corner, then rounds x and y.
		set
		{
			if (mPivot == value) return;
			Vector2 before = pivotOffset;
			mPivot = value;
			Vector2 after = pivotOffset;
			Transform t = transform;
			Vector3 s = t.localScale, p = t.localPosition;
			t.localPosition = new Vector3(Mathf.RoundToInt(p.x + (after.x - before.x) * mWidth * s.x), Mathf.RoundToInt(p.y + (after.y - before.y) * mHeight * s.y), p.z);
			MarkAsChanged();
		}
	}

	/// <summary>Local rectangle as (left, bottom, right, top), placed by the pivot.</summary>
	public virtual Vector4 drawingDimensions
	{
		get
		{
			Vector2 po = pivotOffset;
			float x0 = -po.x * mWidth, y0 = -po.y * mHeight;
			return new Vector4(x0, y0, x0 + mWidth, y0 + mHeight);
		}
	}

	public virtual Material material { get { return mMat; } set { mMat = value; MarkAsChanged(); } }

	public virtual Texture mainTexture
	{
		get { Material m = material; return m != null ? m.mainTexture : null; }
		set { throw new NotImplementedException(GetType() + " has no mainTexture setter"); }
	}

	public void SetDimensions(int w, int h)
	{
		mWidth = Mathf.Max(w, minWidth);
		mHeight = Mathf.Max(h, minHeight);
		MarkAsChanged();
	}

	public virtual void MakePixelPerfect()
	{
		// Only the position is rounded here. NGUI's UIWidget.MakePixelPerfect also resets the
		// local scale to the sign of x and y and to 1 on z.
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.RoundToInt(p.x), Mathf.RoundToInt(p.y), Mathf.RoundToInt(p.z));
	}

	public void SetDirty() { MarkAsChanged(); }
	public virtual void MarkAsChanged() { mChanged = true; }

	/// <summary>Would fill the geometry buffers; nothing is drawn here.</summary>
	public virtual void OnFill(List<Vector3> verts, List<Vector2> uvs, List<Color> cols) { }
}

public abstract class UIBasicSprite : UIWidget
{
	public enum Flip { Nothing, Horizontally, Vertically, Both }

	[SerializeField] protected Flip mFlip = Flip.Nothing;
	[SerializeField] protected float mFillAmount = 1f;
	[SerializeField] protected bool mInvert;
	protected static Vector2[] mTempPos = new Vector2[4];
	protected static Vector2[] mTempUVs = new Vector2[4];

	public Flip flip { get { return mFlip; } set { mFlip = value; MarkAsChanged(); } }
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp(value, 0f, 1f); MarkAsChanged(); } }
	protected Color drawingColor { get { return mColor; } }
}

[Serializable]
public class UISpriteData
{
	public string name = "Sprite";
	public int x, y, width, height;
}

/// <summary>A sprite sheet: a material and the named rectangles on its texture.</summary>
public class UIAtlas : MonoBehaviour
{
	[SerializeField] Material material;
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();

	public Material spriteMaterial { get { return material; } set { material = value; } }
	public Texture texture { get { return material != null ? material.mainTexture : null; } }
	public List<UISpriteData> spriteList { get { return mSprites; } set { mSprites = value ?? new List<UISpriteData>(); } }

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		foreach (UISpriteData s in mSprites) if (s != null && s.name == name) return s;
		return null;
	}

	public BetterList<string> GetListOfSprites()
	{
		BetterList<string> list = new BetterList<string>();
		foreach (UISpriteData s in mSprites) if (s != null) list.Add(s.name);
		return list;
	}
}

public class UISprite : UIBasicSprite
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;
	[NonSerialized] protected UISpriteData mSprite;

	public UIAtlas atlas { get { return mAtlas; } set { if (mAtlas != value) { mAtlas = value; mSprite = null; MarkAsChanged(); } } }
	public string spriteName { get { return mSpriteName; } set { if (mSpriteName != value) { mSpriteName = value; mSprite = null; MarkAsChanged(); } } }
	public override Material material { get { return mAtlas != null ? mAtlas.spriteMaterial : mMat; } set { base.material = value; } }
	public override Texture mainTexture { get { return mAtlas != null ? mAtlas.texture : null; } set { base.mainTexture = value; } }

	public UISpriteData GetAtlasSprite()
	{
		if (mSprite == null && mAtlas != null) mSprite = mAtlas.GetSprite(mSpriteName);
		return mSprite;
	}

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		// The sprite rectangle is used as it is. NGUI adds the sprite's padding, multiplies by the
		// pixel size, rounds odd sizes up to even, and does not resize bordered sprites that are
		// sliced or tiled.
		UISpriteData sp = GetAtlasSprite();
		if (sp != null) SetDimensions(sp.width, sp.height);
	}
}

public class UITexture : UIBasicSprite
{
	[SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);
	[SerializeField] Texture mTexture;

	public override Texture mainTexture
	{
		get { if (mTexture != null) return mTexture; return mMat != null ? mMat.mainTexture : null; }
		set { mTexture = value; MarkAsChanged(); }
	}
	public Rect uvRect { get { return mRect; } set { mRect = value; MarkAsChanged(); } }

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		Texture tex = mainTexture;
		// The scaled size is used as it is. NGUI rounds odd results up to even and leaves tiled
		// textures unsized.
		if (tex != null) SetDimensions(Mathf.RoundToInt(tex.width * mRect.width), Mathf.RoundToInt(tex.height * mRect.height));
	}
}

/// <summary>
/// A text widget. Text is measured with a fixed advance (half the font size for ASCII, the full size
/// otherwise, one font size a line), wrapped at the width unless the overflow is ResizeFreely.
/// </summary>
public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
	[SerializeField] bool mEncoding = true;

	public string text { get { return mText; } set { if (mText != value) { mText = value ?? ""; ProcessText(); } } }
	public Overflow overflowMethod { get { return mOverflow; } set { if (mOverflow != value) { mOverflow = value; ProcessText(); } } }
	public Vector2 printedSize { get { Vector2 size; Layout(out size); return size; } }

	struct Glyph { public int line; public float x0, x1; public string url; }

	List<Glyph> Layout(out Vector2 size)
	{
		List<Glyph> list = new List<Glyph>();
		string s = mText ?? "", url = null;
		bool wrap = mOverflow != Overflow.ResizeFreely;
		float x = 0f, maxX = 0f;
		int line = 0;
		for (int i = 0; i < s.Length; ++i)
		{
			char c = s[i];
			if (c == '[' && mEncoding)
			{
				int len = NGUIText.ParseSymbol(s, i, ref url);
				if (len > 0) { i += len - 1; continue; }
			}
			if (c == '\n') { ++line; x = 0f; continue; }
			if (c == '\r') continue;
			float adv = (c < 0x80 ? 0.5f : 1f) * mFontSize;
			if (wrap && x > 0f && x + adv > mWidth) { ++line; x = 0f; }
			list.Add(new Glyph { line = line, x0 = x, x1 = x + adv, url = url });
			x += adv;
			if (x > maxX) maxX = x;
		}
		float h = s.Length == 0 ? 0f : (line + 1) * mFontSize;
		if (mOverflow == Overflow.ClampContent || mOverflow == Overflow.ShrinkContent) h = Mathf.Min(h, mHeight);
		size = new Vector2(maxX, h);
		return list;
	}

	void ProcessText()
	{
		Vector2 size;
		Layout(out size);
		if (mOverflow == Overflow.ResizeFreely) { mWidth = Mathf.Max(Mathf.RoundToInt(size.x), minWidth); mHeight = Mathf.Max(Mathf.RoundToInt(size.y), minHeight); }
		else if (mOverflow == Overflow.ResizeHeight) mHeight = Mathf.Max(Mathf.RoundToInt(size.y), minHeight);
		MarkAsChanged();
	}

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		ProcessText();
	}

	/// <summary>The [url=...] link under a world position, or null.</summary>
	public string GetUrlAtPosition(Vector3 worldPos)
	{
		Vector3 p = NGUIMath.WorldToLocal(transform, worldPos);
		Vector4 d = drawingDimensions;
		Vector2 size;
		List<Glyph> glyphs = Layout(out size);
		int line = Mathf.FloorToInt((d.w - p.y) / mFontSize);
		float x = p.x - d.x - (d.z - d.x - size.x) * pivotOffset.x;
		foreach (Glyph g in glyphs) if (g.line == line && g.x0 <= x && x < g.x1) return g.url;
		return null;
	}
}

/// <summary>A clipping area; scroll views move its clip offset.</summary>
public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	[SerializeField] Vector2 mClipOffset = Vector2.zero;

	/// <summary>
	/// The value is stored unchecked. NGUI clamps a panel's alpha to 0..1 and marks its widgets for
	/// rebuild.
	/// </summary>
	public override float alpha { get { return mAlpha; } set { mAlpha = value; } }
	public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }
	public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }
	/// <summary>Clip region in local space: (centre x, centre y, width, height), offset included.</summary>
	public Vector4 finalClipRegion { get { return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w); } }

	/// <summary>Offset that brings the local rectangle min..max inside the clip region.</summary>
	public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
	{
		Vector4 cr = finalClipRegion;
		float hx = cr.z * 0.5f, hy = cr.w * 0.5f;
		return NGUIMath.ConstrainRect(min, max, new Vector2(cr.x - hx, cr.y - hy), new Vector2(cr.x + hx, cr.y + hy));
	}
}

public static class NGUIText
{
	public enum Alignment { Left = 1, Center, Right }

	static readonly Regex mSymbol = new Regex(@"\G\[(?:[0-9a-fA-F]{6}(?:[0-9a-fA-F]{2})?|-|/?[bisuc]|/?su[bp]|url=([^\]]*)|/url)\]");

	/// <summary>Length of the markup tag at index (0 if none); [url=...] and [/url] set and clear the url.</summary>
	public static int ParseSymbol(string text, int index, ref string url)
	{
		Match m = mSymbol.Match(text, index);
		if (!m.Success) return 0;
		if (m.Groups[1].Success) url = m.Groups[1].Value;
		else if (m.Value == "[/url]") url = null;
		return m.Length;
	}
}

public static class NGUIMath
{
	/// <summary>Pixel rectangle to 0..1 texture coordinates (y flipped to the bottom).</summary>
	public static Rect ConvertToTexCoords(Rect rect, int width, int height)
	{
		Rect final = rect;
		if (width != 0f && height != 0f)
		{
			final.x = rect.x / width;
			final.y = 1f - (rect.y + rect.height) / height;
			final.width = rect.width / width;
			final.height = rect.height / height;
		}
		return final;
	}

	public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
	{
		int i = (int)pv;
		return new Vector2(i % 3 * 0.5f, 1f - i / 3 * 0.5f);
	}

	public static Vector2 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
	{
		float cx = maxRect.x - minRect.x, cy = maxRect.y - minRect.y;
		float ax = maxArea.x - minArea.x, ay = maxArea.y - minArea.y;
		if (cx > ax) { float d = cx - ax; minArea.x -= d; maxArea.x += d; }
		if (cy > ay) { float d = cy - ay; minArea.y -= d; maxArea.y += d; }
		float ox = 0f, oy = 0f;
		if (minRect.x < minArea.x) ox += minArea.x - minRect.x;
		if (maxRect.x > maxArea.x) ox -= maxRect.x - maxArea.x;
		if (minRect.y < minArea.y) oy += minArea.y - minRect.y;
		if (maxRect.y > maxArea.y) oy -= maxRect.y - maxArea.y;
		return new Vector2(ox, oy);
	}

	/// <summary>A point of t's local space in the space of an ancestor (the world when null); positions and scales, no rotation.</summary>
	public static Vector3 LocalToAncestor(Transform t, Vector3 p, Transform ancestor)
	{
		for (; t != null && t != ancestor; t = t.parent)
		{
			Vector3 s = t.localScale, o = t.localPosition;
			p = new Vector3(o.x + p.x * s.x, o.y + p.y * s.y, o.z + p.z * s.z);
		}
		return p;
	}

	public static Vector3 WorldToLocal(Transform t, Vector3 p)
	{
		List<Transform> chain = new List<Transform>();
		for (; t != null; t = t.parent) chain.Add(t);
		for (int i = chain.Count - 1; i >= 0; --i)
		{
			Vector3 s = chain[i].localScale, o = chain[i].localPosition;
			// Each transform's position and scale are undone from the root down, with no rotation,
			// and a zero scale axis yields 0. Transform.InverseTransformPoint, unlike this, also
			// undoes rotation.
			p = new Vector3(s.x != 0f ? (p.x - o.x) / s.x : 0f, s.y != 0f ? (p.y - o.y) / s.y : 0f, s.z != 0f ? (p.z - o.z) / s.z : 0f);
		}
		return p;
	}

	/// <summary>Bounds of the active widgets under content, in relativeTo's space.</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
	{
		bool any = false;
		Vector3 mn = Vector3.zero, mx = Vector3.zero;
		foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>())
		{
			if (w == null || !w.enabled || !w.gameObject.activeInHierarchy) continue;
			Vector4 d = w.drawingDimensions;
			// NGUI maps each widget's world corners through relativeTo.InverseTransformPoint, so
			// rotation counts there. Here, if relativeTo is not an ancestor, the walk runs on up
			// to world space.
			Vector3 a = LocalToAncestor(w.transform, new Vector3(d.x, d.y, 0f), relativeTo);
			Vector3 b = LocalToAncestor(w.transform, new Vector3(d.z, d.w, 0f), relativeTo);
			Vector3 lo = new Vector3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z));
			Vector3 hi = new Vector3(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y), Mathf.Max(a.z, b.z));
			if (!any) { mn = lo; mx = hi; any = true; }
			else { mn = new Vector3(Mathf.Min(mn.x, lo.x), Mathf.Min(mn.y, lo.y), Mathf.Min(mn.z, lo.z)); mx = new Vector3(Mathf.Max(mx.x, hi.x), Mathf.Max(mx.y, hi.y), Mathf.Max(mx.z, hi.z)); }
		}
		Bounds bounds = new Bounds();
		bounds.SetMinMax(mn, mx);
		return bounds;
	}
}
