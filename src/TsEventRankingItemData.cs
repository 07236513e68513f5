/// <summary>
/// One row of the event mode ranking.
/// </summary>
public class TsEventRankingItemData
{
	public int		m_iRank;
	public bool		m_bMine;
	public eventMode.getEventRankRetDataInfo m_cEventRankRetDataInfo;

	public TsEventRankingItemData(eventMode.getEventRankRetDataInfo _cEventRankRetDataInfo, ref CountryTable _cCountryTable, long _lMyRank)
	{
		m_cEventRankRetDataInfo	= _cEventRankRetDataInfo;
		m_iRank					= _cEventRankRetDataInfo.Rank;
		m_bMine					= (_lMyRank == m_iRank);
	}
}
