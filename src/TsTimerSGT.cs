using UnityEngine;

/// <summary>
/// Game clock: frame time scaled by the game speed (effects follow it), and the conversion of
/// seconds into fixed ticks for TimeEvent.
/// </summary>
public class TsTimerSGT : TsMonoSingleton<TsTimerSGT>
{
	/// <summary>
	/// Length of one fixed tick in seconds (Unity's default fixed step).
	/// </summary>
	private readonly float m_fFixedTickTime = 0.02f;
	private float m_fGameSpeed = 1f;

	public float GameSpeed { get { return m_fGameSpeed; } }
	public float deltaTime { get { return Time.deltaTime * m_fGameSpeed; } }

	public override void OnInitialize()
	{
		SetDontDestroy();
	}

	public override void OnFinalize()
	{
	}

	/// <summary>
	/// Whole ticks in _fSec seconds, rounded to the nearest.
	/// </summary>
	public int GetFixedTickToSec(float _fSec)
	{
		return Mathf.RoundToInt(_fSec / m_fFixedTickTime);
	}
}
