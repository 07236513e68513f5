/*
 * Holds one sound play request: type, sound, target, volume, point.
 */
using UnityEngine;

public class PlaySoundEventInfo
{
	public eEffectSoundPlayType m_ePlayType;
	public eSoundID m_eSoundID;
	public GameObject m_pTarget;
	public float m_fVolume;
	public Vector3 m_v3Point;
}
