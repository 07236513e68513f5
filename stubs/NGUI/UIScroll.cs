// Stand-in for the NGUI widget kit: UIScrollView, UIDragScrollView, UIGrid, UICenterOnChild.
// Positions are worked out in local space (positions and scales, no rotation); springs and momentum move at once.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Moves its content by moving its transform against its panel's clip offset.</summary>
[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public Vector2 customMovement = new Vector2(1f, 0f);
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
	public OnDragNotification onDragStarted;
	public OnDragNotification onDragFinished;
	public OnDragNotification onStoppedMoving;
	[NonSerialized] public UICenterOnChild centerOnChild;
	[NonSerialized] UIPanel mPanel;
	[NonSerialized] bool mPressed, mDragStarted, mStopPending;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) { mPanel = GetComponent<UIPanel>(); if (mPanel == null) mPanel = gameObject.AddComponent<UIPanel>(); }
			return mPanel;
		}
	}
	public bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f); } }
	public bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f); } }
	/// <summary>Bounds of the content's widgets in the scroll view's space.</summary>
	public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

	public void MoveRelative(Vector3 relative)
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(p.x + relative.x, p.y + relative.y, p.z + relative.z);
		Vector2 co = panel.clipOffset;
		panel.clipOffset = new Vector2(co.x - relative.x, co.y - relative.y);
	}

	/// <summary>Scrolls so that the content pivot's corner is in view.</summary>
	public void ResetPosition()
	{
		Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
		SetDragAmount(pv.x, 1f - pv.y, false);
	}

	/// <summary>Scrolls to a 0..1 position of the content along each axis (0 = left/top).</summary>
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		Bounds b = bounds;
		if (b.min.x == b.max.x || b.min.y == b.max.y) return;
		Vector4 clip = panel.finalClipRegion;
		float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
		float ox = Mathf.Lerp(b.min.x + hx, b.max.x - hx, x);
		float oy = Mathf.Lerp(b.max.y - hy, b.min.y + hy, y);
		if (!updateScrollbars)
		{
			Vector3 pos = transform.localPosition;
			if (canMoveHorizontally) pos.x += clip.x - ox;
			if (canMoveVertically) pos.y += clip.y - oy;
			transform.localPosition = pos;
		}
		if (canMoveHorizontally) clip.x = ox;
		if (canMoveVertically) clip.y = oy;
		Vector4 cr = panel.baseClipRegion;
		panel.clipOffset = new Vector2(clip.x - cr.x, clip.y - cr.y);
	}

	public bool RestrictWithinBounds(bool instant)
	{
		Bounds b = bounds;
		Vector3 c = panel.CalculateConstrainOffset(b.min, b.max);
		if (c.x * c.x + c.y * c.y <= 0.1f) return false;
		MoveRelative(c);
		return true;
	}

	/// <summary>A press on the content starts (true) or ends (false) a drag.</summary>
	public void Press(bool pressed)
	{
		if (!enabled || !gameObject.activeInHierarchy) return;
		if (pressed) { mPressed = true; mDragStarted = false; return; }
		if (!mPressed) return;
		mPressed = false;
		bool dragged = mDragStarted;
		mDragStarted = false;
		if (dragged && onDragFinished != null) onDragFinished();
		if (centerOnChild != null && centerOnChild.enabled) centerOnChild.Recenter();
		mStopPending = true;
	}

	/// <summary>Moves the content by UICamera.currentTouch.delta along the allowed axes while pressed.</summary>
	public void Drag()
	{
		if (!mPressed || !enabled || UICamera.currentTouch == null) return;
		if (!mDragStarted) { mDragStarted = true; if (onDragStarted != null) onDragStarted(); }
		Vector2 d = UICamera.currentTouch.delta;
		if (movement == Movement.Horizontal) d.y = 0f;
		else if (movement == Movement.Vertical) d.x = 0f;
		else if (movement == Movement.Custom) d = new Vector2(d.x * customMovement.x, d.y * customMovement.y);
		MoveRelative(new Vector3(d.x, d.y, 0f));
	}

	void Update()
	{
		if (!mStopPending) return;
		mStopPending = false;
		if (onStoppedMoving != null) onStoppedMoving();
	}
}

/// <summary>Passes presses and drags on an item to its scroll view.</summary>
public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	protected virtual void OnPress(bool pressed)
	{
		if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(transform);
		if (scrollView != null && enabled && gameObject.activeInHierarchy) scrollView.Press(pressed);
	}

	protected virtual void OnDrag(Vector2 delta)
	{
		if (scrollView != null && enabled && gameObject.activeInHierarchy) scrollView.Drag();
	}
}

/// <summary>Lays its children out in cells, sorted as set, on Start and when repositionNow is set.</summary>
public class UIGrid : MonoBehaviour
{
	public delegate void OnReposition();
	public enum Arrangement { Horizontal, Vertical, CellSnap }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;
	public OnReposition onReposition;
	public Comparison<Transform> onCustomSort;
	[NonSerialized] bool mReposition;

	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	/// <summary>The children (active ones only when hideInactive), in the grid's sort order.</summary>
	public List<Transform> GetChildList()
	{
		Transform t = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform c = t.GetChild(i);
			if (!hideInactive || (c != null && c.gameObject.activeSelf)) list.Add(c);
		}
		if (sorting == Sorting.Alphabetic) list.Sort(SortByName);
		else if (sorting == Sorting.Horizontal) list.Sort(SortHorizontal);
		else if (sorting == Sorting.Vertical) list.Sort(SortVertical);
		else if (sorting == Sorting.Custom && onCustomSort != null) list.Sort(onCustomSort);
		return list;
	}

	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList();
		return index >= 0 && index < list.Count ? list[index] : null;
	}

	public static int SortByName(Transform a, Transform b) { return string.Compare(a.name, b.name); }
	public static int SortHorizontal(Transform a, Transform b) { return a.localPosition.x.CompareTo(b.localPosition.x); }
	public static int SortVertical(Transform a, Transform b) { return b.localPosition.y.CompareTo(a.localPosition.y); }

	protected virtual void Start() { Reposition(); }
	protected virtual void Update() { if (mReposition) Reposition(); }

	/// <summary>Places the listed children cell by cell (x right, y down), wrapping after maxPerLine, then shifts for the pivot.</summary>
	public virtual void Reposition()
	{
		mReposition = false;
		List<Transform> list = GetChildList();
		int x = 0, y = 0, maxX = 0, maxY = 0;
		foreach (Transform t in list)
		{
			Vector3 pos = t.localPosition;
			if (arrangement == Arrangement.CellSnap)
			{
				if (cellWidth > 0f) pos.x = Mathf.RoundToInt(pos.x / cellWidth) * cellWidth;
				if (cellHeight > 0f) pos.y = Mathf.RoundToInt(pos.y / cellHeight) * cellHeight;
			}
			else pos = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, pos.z) : new Vector3(cellWidth * y, -cellHeight * x, pos.z);
			t.localPosition = pos;
			maxX = Mathf.Max(maxX, x);
			maxY = Mathf.Max(maxY, y);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
		if (pivot != UIWidget.Pivot.TopLeft && arrangement != Arrangement.CellSnap)
		{
			Vector2 po = NGUIMath.GetPivotOffset(pivot);
			int cols = arrangement == Arrangement.Horizontal ? maxX : maxY, rows = arrangement == Arrangement.Horizontal ? maxY : maxX;
			float fx = Mathf.Lerp(0f, cols * cellWidth, po.x), fy = Mathf.Lerp(-rows * cellHeight, 0f, po.y);
			foreach (Transform t in list)
			{
				Vector3 pos = t.localPosition;
				t.localPosition = new Vector3(pos.x - fx, pos.y - fy, pos.z);
			}
		}
		if (onReposition != null) onReposition();
	}
}

/// <summary>
/// Snaps the scroll view so the child nearest the panel's centre (or a given one) is centred, then reports
/// it through onCenter. Without a scroll view above it nothing moves, but the child is still taken as centred.
/// </summary>
public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public OnCenterCallback onCenter;
	public Action onFinished;
	[NonSerialized] UIScrollView mScrollView;
	[NonSerialized] GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	void Start() { Recenter(); }
	void OnEnable() { if (mScrollView != null) { mScrollView.centerOnChild = this; Recenter(); } }
	void OnDisable() { if (mScrollView != null && mScrollView.centerOnChild == this) mScrollView.centerOnChild = null; }

	void FindScrollView()
	{
		if (mScrollView != null) return;
		mScrollView = NGUITools.FindInParents<UIScrollView>(transform);
		if (mScrollView != null) mScrollView.centerOnChild = this;
	}

	/// <summary>The panel's centre in the scroll view's space (the own origin without one).</summary>
	Vector2 Center() { if (mScrollView == null) return Vector2.zero; Vector4 cr = mScrollView.panel.finalClipRegion; return new Vector2(cr.x, cr.y); }
	Transform Space() { return mScrollView != null ? mScrollView.transform : transform; }

	/// <summary>Centres the active child closest to the panel's centre.</summary>
	public void Recenter()
	{
		FindScrollView();
		Transform trans = transform, space = Space(), closest = null;
		Vector2 center = Center();
		float best = float.MaxValue;
		for (int i = 0; i < trans.childCount; ++i)
		{
			Transform t = trans.GetChild(i);
			if (t == null || !t.gameObject.activeInHierarchy) continue;
			Vector3 p = NGUIMath.LocalToAncestor(t, Vector3.zero, space);
			float d = (p.x - center.x) * (p.x - center.x) + (p.y - center.y) * (p.y - center.y);
			if (d < best) { best = d; closest = t; }
		}
		CenterOn(closest, center);
	}

	public void CenterOn(Transform target)
	{
		FindScrollView();
		CenterOn(target, Center());
	}

	void CenterOn(Transform target, Vector2 center)
	{
		if (target == null) { mCenteredObject = null; return; }
		if (mScrollView != null)
		{
			Vector3 p = NGUIMath.LocalToAncestor(target, Vector3.zero, mScrollView.transform);
			float ox = mScrollView.canMoveHorizontally ? p.x - center.x : 0f, oy = mScrollView.canMoveVertically ? p.y - center.y : 0f;
			mScrollView.MoveRelative(new Vector3(-ox, -oy, 0f));
		}
		mCenteredObject = target.gameObject;
		if (onCenter != null) onCenter(mCenteredObject);
		if (onFinished != null) onFinished();
	}
}
