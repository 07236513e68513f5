using UnityEngine;

/// <summary>
/// One row of a song's ranking popup, also used for the player's own row: rank, flag, name and
/// score. Rows alternate their background by list index and the top three are highlighted.
/// </summary>
public class TsUIMySongRankingItemController : MonoBehaviour
{
	public UILabel		m_labelRank;
	public UISprite		m_spriteCountryFlag;
	public UILabel		m_labelIDOrNickname;
	public UILabel		m_labelScore;

	public GameObject	m_goMine;
	public GameObject	m_goRankHighLight;
	public GameObject	m_goLineBG_Odd;
	public GameObject	m_goLineBG_Even;

	//-----------------------------------------------
	/// <summary>
	/// A null rank (no record of the player's own) leaves the labels as they were; the popup hides
	/// the row in that case.
	/// </summary>
	public void Init(int _iIndex, MusicRank _cMusicRank, bool _bMine)
	{
		TsUtil.Activate(m_goMine, _bMine);
		if (null == _cMusicRank) return;

		m_labelRank.text = string.Format("[b]{0}[/b]", TsUtil.GetRankWithSuffix(_cMusicRank.iRank));
		m_spriteCountryFlag.spriteName = _cMusicRank.eCountryType.ToString();

		// The nickname wins over the user ID.
		string strName = string.IsNullOrEmpty(_cMusicRank.strNickname) ? _cMusicRank.strUserID : _cMusicRank.strNickname;
		m_labelIDOrNickname.text = string.Format("[b]{0}[/b]", strName);
		m_labelScore.text = string.Format("[b]{0:N0}[/b]", _cMusicRank.iScore);
	}

	//-----------------------------------------------
	public void SetRankHighLight(bool _bHighLight)
	{
		TsUtil.Activate(m_goRankHighLight, _bHighLight);
	}

	//-----------------------------------------------
	public void SetLineBG(int _iIndex)
	{
		// Index 0 is the first row and counts as odd.
		bool bEven = (1 == _iIndex % 2);
		TsUtil.Activate(m_goLineBG_Odd, !bEven);
		TsUtil.Activate(m_goLineBG_Even, bEven);
	}
}
