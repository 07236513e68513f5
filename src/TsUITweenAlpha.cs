using System.Collections;
using UnityEngine;

/// <summary>
/// Fades a widget's alpha from m_fFrom to m_fTo over m_fTime seconds.
/// </summary>
public class TsUITweenAlpha : MonoBehaviour
{
	[SerializeField] protected UIWidget m_widget = null;
	[SerializeField] protected float m_fFrom = 1f;
	[SerializeField] protected float m_fTo = 0f;
	public float m_fTime = 1f;

	/// <summary>
	/// Stops a running fade and puts the widget back at the start alpha.
	/// </summary>
	public void InitTweenAlpha()
	{
		StopAllCoroutines();
		m_widget.alpha = m_fFrom;
	}

	public void StartTweenAlpha()
	{
		InitTweenAlpha();
		StartCoroutine(CoTween(false));
	}

	/// <summary>
	/// Once: from to to, then stops at to. Ping-pong: from to to and back each 2 * m_fTime, until
	/// InitTweenAlpha or the object is hidden.
	/// </summary>
	protected IEnumerator CoTween(bool _bPingPong)
	{
		for (float fAccum = 0f; _bPingPong || fAccum < m_fTime; fAccum += Time.deltaTime)
		{
			float fTime = _bPingPong ? m_fTime - Mathf.Abs(Mathf.Repeat(fAccum, m_fTime * 2f) - m_fTime) : fAccum;
			m_widget.alpha = Mathf.Lerp(m_fFrom, m_fTo, (0f < m_fTime) ? fTime / m_fTime : 1f);
			yield return null;
		}

		m_widget.alpha = m_fTo;
	}
}
