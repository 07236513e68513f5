using UnityEngine;

/// <summary>
/// Blurred snapshot of the screen shown behind the multiplay and tour popups. Drawing is not done
/// here; the popup managers only keep the reference.
/// </summary>
public class TSSuperBlurShot : MonoBehaviour
{
}
