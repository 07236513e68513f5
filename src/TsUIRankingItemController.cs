using UnityEngine;

/// <summary>
/// Ranking row kept by the nation ranking popup for the player's own country. The popup holds the
/// reference only; the row's content comes with the scene.
/// </summary>
public class TsUIRankingItemController : MonoBehaviour
{
}
