/// <summary>
/// One row of the local, individual and nation ranking lists: a player (or a country) with its
/// rank, country and medal counts. The medal score weighs a gold 3, a silver 2 and a bronze 1.
/// </summary>
public class TsRankingItemData
{
	public int			m_iRank				= -1;
	public eCountry		m_eCountry			= eCountry.NONE;
	public string		m_strCountryFlag	= string.Empty;
	public string		m_strCountryName	= string.Empty;
	public bool			m_bMine				= false;
	public string		m_strUserID			= string.Empty;
	public string		m_strUserNickname	= string.Empty;
	public int			m_iAvatarIndex		= 0;
	public int			m_iCount_Gold		= 0;
	public int			m_iCount_Silver		= 0;
	public int			m_iCount_Bronze		= 0;
	public int			m_iMedalScore		= 0;

	public TsRankingItemData()
	{
	}

	/// <summary>
	/// A country row with a given rank and display name.
	/// </summary>
	public TsRankingItemData(int _iRank, eCountry _eCountry, string _strCountryName)
	{
		m_iRank				= _iRank;
		SetCountry(_eCountry);
		m_strCountryName	= _strCountryName;
	}

	/// <summary>
	/// A country row from the country table, ranked by its medal totals.
	/// </summary>
	public TsRankingItemData(CountryData _cCountryData, eCountry _eMyCountry)
	{
		m_iRank		= _cCountryData.m_iIndex;
		SetCountry(_cCountryData.eCountryType);
		m_bMine		= (_eMyCountry == _cCountryData.eCountryType);
		SetMedal(_cCountryData.iTotalCount_GoldMedal, _cCountryData.iTotalCount_SilverMedal, _cCountryData.iTotalCount_BronzeMedal);
	}

	/// <summary>
	/// A country row of the server's nation ranking; the rank is the one the country table computed.
	/// </summary>
	public TsRankingItemData(rank.getCountryRankRetDataInfo _cCountryRank, ref CountryData _cCountryData, eCountry _eMyCountry)
	{
		m_iRank		= _cCountryData.m_iIndex;
		SetCountry(_cCountryData.eCountryType);
		m_bMine		= (_eMyCountry == _cCountryData.eCountryType);
		SetMedal(_cCountryRank.Gold, _cCountryRank.Silver, _cCountryRank.Bronze);
	}

	/// <summary>
	/// A player row of one country's ranking.
	/// </summary>
	public TsRankingItemData(int _iRank, eCountry _eCountry, rank.getCountryUserRankRet _cUserRank, ref CountryData _cCountryData, rank.getCountryMyRankRet _cMyRank)
	{
		m_iRank		= _iRank;
		SetCountry(_eCountry);
		m_bMine		= (null != _cMyRank && _cMyRank.Rank == _iRank);
		SetUser(_cUserRank.U_id, _cUserRank.U_nick, _cUserRank.U_avatar);
		SetMedal(_cUserRank.Gold, _cUserRank.Silver, _cUserRank.Bronze);
	}

	/// <summary>
	/// A player row of the worldwide individual ranking.
	/// </summary>
	public TsRankingItemData(int _iRank, rank.getTotalCountryUserRankRet _cUserRank, ref CountryData _cCountryData, int _iMyRank)
	{
		m_iRank		= _iRank;
		SetCountry(_cCountryData.eCountryType);
		m_bMine		= (_iMyRank == _iRank);
		SetUser(_cUserRank.U_id, _cUserRank.U_nick, _cUserRank.U_avatar);
		SetMedal(_cUserRank.Gold, _cUserRank.Silver, _cUserRank.Bronze);
	}

	/// <summary>
	/// The player's own row in a country ranking.
	/// </summary>
	public void SetInfoMyRank(rank.getCountryMyRankRet _cMyRank)
	{
		m_iRank		= _cMyRank.Rank;
		SetCountry(string.IsNullOrEmpty(_cMyRank.U_country) ? SGT.Global.Country : TsUtil.StringToEnum<eCountry>(_cMyRank.U_country.ToUpper()));
		m_bMine		= true;
		SetMedal(_cMyRank.Gold, _cMyRank.Silver, _cMyRank.Bronze);
	}

	/// <summary>
	/// The player's own row in the individual ranking; the country is the player's.
	/// </summary>
	public void SetInfoMyRank(rank.getTotalCountryRankRet _cMyRank)
	{
		m_iRank		= _cMyRank.Rank;
		SetCountry(SGT.Global.Country);
		m_bMine		= true;
		SetMedal(_cMyRank.Gold, _cMyRank.Silver, _cMyRank.Bronze);
	}

	protected void SetCountry(eCountry _eCountry)
	{
		m_eCountry			= _eCountry;
		m_strCountryFlag	= _eCountry.ToString();

		CountryTable cCountryTable = SGT.Table.GetTable<CountryTable>();
		m_strCountryName	= (null == cCountryTable) ? m_strCountryFlag : cCountryTable.GetCountryName(_eCountry, SGT.Global.Language);
	}

	protected void SetUser(string _strUserID, string _strUserNickname, int _iAvatarIndex)
	{
		m_strUserID			= _strUserID;
		m_strUserNickname	= _strUserNickname;
		m_iAvatarIndex		= _iAvatarIndex;
	}

	protected void SetMedal(int _iGold, int _iSilver, int _iBronze)
	{
		m_iCount_Gold		= _iGold;
		m_iCount_Silver		= _iSilver;
		m_iCount_Bronze		= _iBronze;
		m_iMedalScore		= GetMedalScore(_iGold, _iSilver, _iBronze);
	}

	public static int GetMedalScore(int _iGold, int _iSilver, int _iBronze)
	{
		return (_iGold * 3) + (_iSilver * 2) + _iBronze;
	}
}
