/// <summary>
/// Comparison helpers for ranking rows in the Comparison&lt;T&gt; shape, so they can be passed to
/// List.Sort.
/// </summary>
public class TsSortRankingList
{
	/// <summary>
	/// Ascending rank; rows without a rank (below 1) go last.
	/// </summary>
	public static int SortByRanking(TsRankingItemData _lhs, TsRankingItemData _rhs)
	{
		if (null == _lhs || null == _rhs)
		{
			return 0;
		}

		bool bRankedLhs = (0 < _lhs.m_iRank);
		bool bRankedRhs = (0 < _rhs.m_iRank);
		if (bRankedLhs != bRankedRhs)
		{
			return bRankedLhs ? -1 : 1;
		}

		return _lhs.m_iRank.CompareTo(_rhs.m_iRank);
	}
}
