/// <summary>
/// Local notifications (LocalPushTable). A console has none to schedule; the manager only lives
/// with the others of the Main scene.
/// </summary>
public class TsLocalPushManagerSGT : TsMonoSingleton<TsLocalPushManagerSGT>
{
	public override void OnInitialize()
	{
		SetDontDestroy();
	}

	public override void OnFinalize()
	{
	}
}
