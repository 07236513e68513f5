using UnityEngine;

public static class TsMath
{
	/// <summary>
	/// Where _fValue lies between _fMin (0) and _fMax (1), clamped to that range.
	/// </summary>
	public static float Percent(float _fMin, float _fMax, float _fValue)
	{
		return Mathf.Clamp01((_fValue - _fMin) / (_fMax - _fMin));
	}
}
