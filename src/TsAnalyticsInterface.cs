/// <summary>
/// An analytics tool that TsAnalyticsManager passes its logs on to (AddTool).
/// </summary>
public interface TsAnalyticsInterface
{
	void LogScreen(string screen);
}
