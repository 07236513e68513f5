using UnityEngine;

/// <summary>
/// The background of a settings toggle.
/// </summary>
public class TsUIToggleBackgroundController : MonoBehaviour
{
}
