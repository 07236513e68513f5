/// <summary>
/// One row of the event mode ranking.
/// </summary>
public class TsEventRankingItemData
{
	/// <summary>
	/// The arguments are what the event ranking popup passes; no row reads the server row, the
	/// country or the player's rank yet, so none is kept.
	/// </summary>
	public TsEventRankingItemData(eventMode.getEventRankRetDataInfo _cEventRankRetDataInfo, ref CountryTable _cCountryTable, long _lMyRank)
	{
	}
}
