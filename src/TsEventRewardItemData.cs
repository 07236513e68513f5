/// <summary>
/// One row of the event mode rewards: a reward for event points or one for a rank.
/// </summary>
public class TsEventRewardItemData
{
	/// <summary>
	/// The argument is what the event rewards popup passes; no row reads the reward yet, so it is
	/// not kept.
	/// </summary>
	public TsEventRewardItemData(eventMode.eventRewardListData _cEventRewardListData)
	{
	}

	public TsEventRewardItemData(eventMode.eventRankRewardListData _cEventRankRewardListData)
	{
	}
}
