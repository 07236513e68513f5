using UnityEngine;

/// <summary>
/// The Edit My Songs panel of the out-game screen; TsUIOutGameManagerSGT shows and hides it as the
/// EditMySongs panel.
/// </summary>
public class TsUIOutGameEditMySongsManager : MonoBehaviour
{
}
