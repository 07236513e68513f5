/*
 * Singleton analytics hub that also implements TsAnalyticsInterface and keeps a list of further
 * analytics tools registered through AddTool. LogScreenPop restores the previous screen name as
 * the current one and forwards it to every registered tool. When the application pauses,
 * OnApplicationPause reports the last played music through LogEvent if a name is recorded.
 */
using System.Collections.Generic;

public class TsAnalyticsManager : TsMonoSingleton<TsAnalyticsManager>, TsAnalyticsInterface
{
	private void Start()
	{
		this.Init_FA();
	}

	private void Init_FA()
	{
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		// Only the transition into pause (true) is handled; resuming does nothing.
		if (pauseStatus)
		{
			// Skips the event while no music name is recorded, since the field starts empty.
			if (!string.IsNullOrEmpty(this.lastPlayedMusic))
			{
				this.LogEvent("InGame", "LastPlayed_Muisc", this.lastPlayedMusic);
			}
		}
	}

	public void LogPerformanceTime(TsLatencyMeasureSteps step)
	{
	}

	public void AddTool(TsAnalyticsInterface tool)
	{
		// Duplicates are not checked, so a tool added twice receives every forwarded call twice.
		this.analyticsTools.Add(tool);
	}

	public void LogEvent(string eventCategory, string eventAction, string eventLabel)
	{
	}

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
	}

	public void LogEventTime(string eventCategory, string eventAction, long milliseconds)
	{
	}

	public void LogEventSync(string eventCategory, string deviceModel, long syncValue)
	{
	}

	public void LogEventLabel(string eventCategory, string eventAction, string eventLabel)
	{
	}

	public void LogScreen(string screen)
	{
	}

	public void LogScreen(string scene, string panel, string menu = "")
	{
	}

	public void LogScreenPop()
	{
		UnityEngine.Debug.LogFormat("#Analytics LogScreen({0}) ", new object[]
		{
			this.previousScreen
		});
		// Only currentScreen changes and previousScreen keeps its value, so a second pop reports
		// the same screen again.
		this.currentScreen = this.previousScreen;
		// The using block disposes the enumerator. If a tool's LogScreen adds a tool to this list
		// during the loop, MoveNext throws because the list changed while it was being enumerated.
		using (List<TsAnalyticsInterface>.Enumerator enumerator = this.analyticsTools.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				TsAnalyticsInterface tsAnalyticsInterface = enumerator.Current;
				tsAnalyticsInterface.LogScreen(this.previousScreen);
			}
		}
	}

	public void LogTransaction(TsPPIAPManager.TsProductData _cTsProductData)
	{
	}

	public void LogTransaction(TsMusicItemData _cMusicItemData)
	{
	}

	public void LogTransaction(main.newStoreProduct _cnewStoreProduct)
	{
	}

	public void LogTransaction(string transID, string affiliation, double revenue, double tax, double shipping, string currencyCode = "USD")
	{
	}

	public void LogItem(TsPPIAPManager.TsProductData _cTsProductData)
	{
	}

	public void LogItem(TsMusicItemData _cMusicItemData)
	{
	}

	public void LogItem(main.newStoreProduct _cnewStoreProduct)
	{
	}

	public void LogItem(string transID, string name, string sku, string category, double price, long quantity, string currencyCode = "USD")
	{
	}

	private string currentScreen = string.Empty;

	private string previousScreen = string.Empty;

	/// <summary>
	/// Tools that receive forwarded calls; the list starts empty and grows only through AddTool.
	/// </summary>
	private List<TsAnalyticsInterface> analyticsTools = new List<TsAnalyticsInterface>();

	private string lastPlayedMusic = string.Empty;

	public bool startupTimeUsed;

	private float[] latencyTimeStamps = new float[4];
}
