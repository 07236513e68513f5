using UnityEngine;
using System;

/// <summary>
/// Countdown used as a cool-down (chat send, ready toggle, difficulty change). While it runs IsWait
/// is true and the optional label shows the seconds left; at zero it stops and calls the action
/// given to SetTime. Time only runs while the timer's object is active.
/// </summary>
public class UITimer : MonoBehaviour
{
	public UILabel		m_labelTime;

	private float		m_fRemainTime = 0f;
	private Action		m_onEnd = null;

	public bool IsWait { get; private set; }

	/// <summary>
	/// Stops a running countdown without calling its action.
	/// </summary>
	public void Init()
	{
		IsWait = false;
		m_fRemainTime = 0f;
		m_onEnd = null;
		SetLabel();
	}

	/// <summary>
	/// Starts over with the new time and action; a countdown already running is replaced.
	/// </summary>
	public void SetTime(float _fSeconds, Action _onEnd)
	{
		m_fRemainTime = _fSeconds;
		m_onEnd = _onEnd;
		IsWait = true;
		SetLabel();
	}

	void Update()
	{
		if (false == IsWait)
			return;

		m_fRemainTime -= Time.deltaTime;
		if (0f < m_fRemainTime)
		{
			SetLabel();
			return;
		}

		// Cleared before the call, so the action may start the timer again.
		Action onEnd = m_onEnd;
		Init();
		if (null != onEnd)
		{
			onEnd();
		}
	}

	void SetLabel()
	{
		if (null == m_labelTime)
			return;

		// Whole seconds rounded up, empty when stopped: 4.2 s left shows "5".
		m_labelTime.text = IsWait ? Mathf.CeilToInt(m_fRemainTime).ToString() : string.Empty;
	}
}
