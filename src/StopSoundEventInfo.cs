/*
 * Holds one sound stop request: its stop type and target object.
 */
using UnityEngine;

public class StopSoundEventInfo
{
	public eEffectSoundStopType m_eStopType;
	public GameObject m_pTarget;
}
