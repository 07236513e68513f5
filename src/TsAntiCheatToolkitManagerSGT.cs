/// <summary>
/// Owner of the anti-cheat toolkit (obscured values, detectors); the obscured types work without it,
/// so it only lives with the other managers of the Main scene.
/// </summary>
public class TsAntiCheatToolkitManagerSGT : TsMonoSingleton<TsAntiCheatToolkitManagerSGT>
{
	public override void OnInitialize()
	{
		SetDontDestroy();
	}

	public override void OnFinalize()
	{
	}
}
