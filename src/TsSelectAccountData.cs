using UnityEngine;

/// <summary>
/// TsSelectAccountData.
/// </summary>
public class TsSelectAccountData
{
	/// <summary> 국가 국기. </summary>
	public eCountry		m_eCountryFlag;

	/// <summary> 유저 음원 개수. </summary>
	public int			m_iUserMusicCount;

	/// <summary> 유저 메달 획득 개수. </summary>
	public int			m_iUserMedalCount_Gold;
	public int			m_iUserMedalCount_Silver;
	public int			m_iUserMedalCount_Bronze;

	/// <summary> 유저 아이디. </summary>
	public string		m_strUserID = string.Empty;

	/// <summary>
	/// All counts start at zero and the country at the enum's default member until the manager
	/// fills them from a login reply.
	/// </summary>
	public TsSelectAccountData()
	{
	}
}
