/// <summary>
/// One row of the event mode rewards: a reward for event points or one for a rank.
/// </summary>
public class TsEventRewardItemData
{
	public eventMode.eventRewardListData		m_cEventRewardListData		= null;
	public eventMode.eventRankRewardListData	m_cEventRankRewardListData	= null;

	public TsEventRewardItemData(eventMode.eventRewardListData _cEventRewardListData)
	{
		m_cEventRewardListData = _cEventRewardListData;
	}

	public TsEventRewardItemData(eventMode.eventRankRewardListData _cEventRankRewardListData)
	{
		m_cEventRankRewardListData = _cEventRankRewardListData;
	}
}
