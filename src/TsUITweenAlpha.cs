using System.Collections;
using UnityEngine;

/// <summary>
/// Fades the alpha of the widget or panel on this object (or below it) from m_fFrom to m_fTo over
/// m_fTime seconds.
/// </summary>
public class TsUITweenAlpha : MonoBehaviour
{
	[SerializeField] protected float m_fFrom = 1f;
	[SerializeField] protected float m_fTo = 0f;
	public float m_fTime = 1f;

	UIRect m_rect = null;

	float Alpha
	{
		set
		{
			if (null == m_rect)
			{
				m_rect = GetComponentInChildren<UIRect>(true);
			}

			if (null != m_rect)
			{
				m_rect.alpha = value;
			}
		}
	}

	/// <summary>
	/// Stops a running fade and puts the alpha back at the start value.
	/// </summary>
	public void InitTweenAlpha()
	{
		StopAllCoroutines();
		Alpha = m_fFrom;
	}

	public void StartTweenAlpha()
	{
		InitTweenAlpha();
		StartCoroutine(CoTween(false));
	}

	/// <summary>
	/// Once: from m_fFrom to m_fTo, then it stays at m_fTo. Ping-pong: there and back every
	/// 2 * m_fTime seconds until InitTweenAlpha or the object is hidden.
	/// </summary>
	protected IEnumerator CoTween(bool _bPingPong)
	{
		for (float fAccum = 0f; _bPingPong || fAccum < m_fTime; fAccum += Time.deltaTime)
		{
			float fTime = _bPingPong ? m_fTime - Mathf.Abs(Mathf.Repeat(fAccum, m_fTime * 2f) - m_fTime) : fAccum;
			Alpha = Mathf.Lerp(m_fFrom, m_fTo, (0f < m_fTime) ? fTime / m_fTime : 1f);
			yield return null;
		}

		Alpha = m_fTo;
	}
}
