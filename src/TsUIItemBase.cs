using System;
using UnityEngine;

/// <summary>
/// Base of a list row bound to one data item. The owner sets Index and OnMesssage, then SetInfo;
/// EnableContent fades the row's content widget in, DisableContent sets its alpha at once.
/// </summary>
public abstract class TsUIItemBase<T> : MonoBehaviour
{
	[SerializeField] protected UIWidget m_widget = null;
	protected TweenAlpha m_twAlpha = null;

	public int Index { get; set; }

	/// <summary>
	/// Raised with (Index, message, extra); owners tell the row's actions apart by the message.
	/// </summary>
	public Action<int, string, string> OnMesssage { get; set; }

	public virtual void SetInfo(T info)
	{
	}

	public virtual void SetTexture(string name, Texture texture)
	{
	}

	public virtual void OnClickMessage()
	{
		if (null != OnMesssage)
		{
			OnMesssage(Index, string.Empty, string.Empty);
		}
	}

	public virtual void EnableContent(float from = 0f, float to = 1f, float duration = 1f)
	{
		if (null == m_widget)
		{
			return;
		}

		if (null == m_twAlpha)
		{
			m_twAlpha = m_widget.gameObject.AddComponent<TweenAlpha>();
		}

		m_twAlpha.from = from;
		m_twAlpha.to = to;
		m_twAlpha.duration = duration;
		m_twAlpha.PlayWithReset(true);
	}

	/// <summary>
	/// Stops a running fade and leaves the content at the given alpha.
	/// </summary>
	public virtual void DisableContent(float alpha = 0f)
	{
		if (null != m_twAlpha)
		{
			m_twAlpha.enabled = false;
		}

		if (null != m_widget)
		{
			m_widget.alpha = alpha;
		}
	}
}
