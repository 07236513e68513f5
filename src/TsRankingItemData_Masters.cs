/// <summary>
/// One row of the Masters ranking: a player ranked by songs cleared with all Perfect+ and with
/// all combo.
/// </summary>
public class TsRankingItemData_Masters : TsRankingItemData
{
	public int m_iCount_AllPerfectPlus	= 0;
	public int m_iCount_AllCombo		= 0;

	public TsRankingItemData_Masters()
	{
	}

	public TsRankingItemData_Masters(int _iRank, rank.getTotalMastersRankRet _cUserRank, ref CountryData _cCountryData, int _iMyRank)
	{
		m_iRank					= _iRank;
		SetCountry(_cCountryData.eCountryType);
		m_bMine					= (_iMyRank == _iRank);
		SetUser(_cUserRank.U_id, _cUserRank.U_nick, _cUserRank.U_avatar);
		SetMedal(_cUserRank.Gold, _cUserRank.Silver, _cUserRank.Bronze);
		m_iCount_AllPerfectPlus	= _cUserRank.All_perfect_plus;
		m_iCount_AllCombo		= _cUserRank.All_combo;
	}

	/// <summary>
	/// The player's own row; the country is the player's.
	/// </summary>
	public void SetInfoMyRank_Masters(rank.getMastersRankRet _cMyRank)
	{
		m_iRank					= _cMyRank.Rank;
		SetCountry(SGT.Global.Country);
		m_bMine					= true;
		SetMedal(_cMyRank.Gold, _cMyRank.Silver, _cMyRank.Bronze);
		m_iCount_AllPerfectPlus	= _cMyRank.All_perfect_plus;
		m_iCount_AllCombo		= _cMyRank.All_combo;
	}
}
