using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// List view over an NGUI scroll view. Rows are copies of m_pfItem kept under the m_scItemList grid,
/// one per data row, and the owner fills each through OnUpdateItem(index, item). The owner sets
/// OnGetItemCount and OnUpdateItem, then calls Init; Refresh lays the rows out again after the data
/// changed. The scroll view's drag notifications are passed on through onDragStarted, onDragFinished
/// and onStoppedMoving, which owners use to page in more rows at the end of a drag.
/// </summary>
public class CUIListView : MonoBehaviour
{
	public GameObject m_pfItem = null;
	public UIGrid m_scItemList = null;
	[SerializeField] UIScrollView m_scrollView = null;

	public UIScrollView.OnDragNotification onDragStarted;
	public UIScrollView.OnDragNotification onDragFinished;
	public UIScrollView.OnDragNotification onStoppedMoving;

	public Func<int> OnGetItemCount { get; set; }
	public Action<int, GameObject> OnUpdateItem { get; set; }
	/// <summary>
	/// Called with the index of the top shown row when a drag of the scroll view ends.
	/// </summary>
	public Action<int> OnUpdateScrollViewDragging { get; set; }
	public Action OnRefreshEnd { get; set; }
	/// <summary>
	/// When set, row objects beyond the row count are destroyed; otherwise they are hidden and reused.
	/// </summary>
	public bool Truncate { get; set; }

	public UIScrollView ScrollView { get { return m_scrollView; } }
	public UIPanel Panel { get { return m_scrollView.panel; } }

	List<CListViewItem> m_listItem = new List<CListViewItem>();
	bool m_bInitialized = false;

	/// <summary>
	/// Hooks the scroll view's notifications once, lays the rows out and scrolls back to the start.
	/// </summary>
	public void Init()
	{
		if (false == m_bInitialized && null != m_scrollView)
		{
			m_scrollView.onDragStarted += delegate { if (null != onDragStarted) onDragStarted(); };
			m_scrollView.onDragFinished += delegate
			{
				if (null != OnUpdateScrollViewDragging) OnUpdateScrollViewDragging(GetTopIndex());
				if (null != onDragFinished) onDragFinished();
			};
			m_scrollView.onStoppedMoving += delegate { if (null != onStoppedMoving) onStoppedMoving(); };
			m_bInitialized = true;
		}

		Refresh();

		if (null != m_scrollView)
		{
			m_scrollView.ResetPosition();
		}
	}

	public void Refresh()
	{
		Reset();

		if (null != OnRefreshEnd)
		{
			OnRefreshEnd();
		}
	}

	/// <summary>
	/// Lays the rows out again at the current position: row objects are added up to the row count and
	/// each visible one is filled through OnUpdateItem; the rest are hidden, or destroyed with Truncate.
	/// </summary>
	public void Reset()
	{
		int iCount = (null == OnGetItemCount) ? 0 : OnGetItemCount();
		Transform trParent = (null != m_scItemList) ? m_scItemList.transform : transform;

		while (m_listItem.Count < iCount && null != m_pfItem)
		{
			m_listItem.Add(new CListViewItem { m_GameObject = Instantiate(m_pfItem, trParent) });
		}

		if (Truncate && iCount < m_listItem.Count)
		{
			for (int i = iCount; i < m_listItem.Count; ++i)
			{
				Destroy(m_listItem[i].m_GameObject);
			}
			m_listItem.RemoveRange(iCount, m_listItem.Count - iCount);
		}

		for (int i = 0; i < m_listItem.Count; ++i)
		{
			CListViewItem cItem = m_listItem[i];
			cItem.m_Index = i;
			cItem.m_GameObject.SetActive(i < iCount);

			if (i < iCount && null != OnUpdateItem)
			{
				OnUpdateItem(i, cItem.m_GameObject);
			}
		}

		if (null != m_scItemList)
		{
			m_scItemList.Reposition();
		}
	}

	/// <summary>
	/// Scrolls the row to the top (or left) edge of the panel as far as the content allows; the index is
	/// clamped to the rows there are. onFinished runs once the move is done.
	/// </summary>
	public void SetFocus(int _iIndex, Action _onFinished = null)
	{
		int iCount = (null == OnGetItemCount) ? 0 : OnGetItemCount();
		GameObject goItem = GetItem(Mathf.Clamp(_iIndex, 0, Mathf.Max(0, iCount - 1)));

		if (null != goItem && null != m_scrollView)
		{
			Vector4 vClip = Panel.finalClipRegion;
			Vector3 vPos = m_scrollView.transform.InverseTransformPoint(goItem.transform.position);
			float fX = m_scrollView.canMoveHorizontally ? vClip.x - vClip.z * 0.5f - vPos.x : 0f;
			float fY = m_scrollView.canMoveVertically ? vClip.y + vClip.w * 0.5f - vPos.y : 0f;

			m_scrollView.MoveRelative(new Vector3(fX, fY, 0f));
			m_scrollView.RestrictWithinBounds(true);
		}

		if (null != _onFinished)
		{
			_onFinished();
		}
	}

	/// <summary>
	/// Returns the shown row object for the data index, or null when no row shows it.
	/// </summary>
	public GameObject GetItem(int _iIndex)
	{
		CListViewItem cItem = m_listItem.Find(x => x.m_Index == _iIndex && x.m_GameObject.activeSelf);
		return (null == cItem) ? null : cItem.m_GameObject;
	}

	/// <summary>
	/// Index of the first shown row inside the panel's clip region, 0 when none is.
	/// </summary>
	int GetTopIndex()
	{
		Vector4 vClip = Panel.finalClipRegion;

		for (int i = 0; i < m_listItem.Count; ++i)
		{
			Vector3 vPos = m_scrollView.transform.InverseTransformPoint(m_listItem[i].m_GameObject.transform.position);
			if (m_listItem[i].m_GameObject.activeSelf
			&& Mathf.Abs(vPos.x - vClip.x) <= vClip.z * 0.5f
			&& Mathf.Abs(vPos.y - vClip.y) <= vClip.w * 0.5f)
			{
				return i;
			}
		}

		return 0;
	}

	/// <summary>
	/// Visits every row object, hidden ones included.
	/// </summary>
	public void GetAllObject(Action<GameObject> _onItem)
	{
		for (int i = 0; i < m_listItem.Count; ++i)
		{
			_onItem(m_listItem[i].m_GameObject);
		}
	}
}
