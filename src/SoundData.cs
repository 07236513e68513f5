using UnityEngine;

/// <summary>
/// One sound of SoundTable. cResource is loaded from strResourcePath on first use and kept.
/// </summary>
public class SoundData
{
	public string		strResourcePath		= string.Empty;
	public float		fDelayTime;
	public bool			bLoop;
	public AudioClip	cResource			= null;
}
