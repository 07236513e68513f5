using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One avatar the player owns.
/// </summary>
public class UserAvatarData
{
	public ObscuredInt iIndex;
}
