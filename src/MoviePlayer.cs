using UnityEngine;

/// <summary>
/// Movie player of the lobby and popups; only its state list is used now: TsVideoController reports
/// each step of a clip with it to the screens that show videos.
/// </summary>
public class MoviePlayer : MonoBehaviour
{
	public enum eCurrentState
	{
		BGAMode,
		NoBGAMode,
		RealStart,
		Ready,
		End,
		Click,
		BGAOnMode,
		BGAOffMode,
	}
}
