using UnityEngine;

/// <summary>
/// One of the three top-country blocks of the Ranking tab: flag, country name, medal counts and
/// medal score. InitNationRank shows the empty block used until the rank data arrives.
/// </summary>
public class TsUINationRankingController : MonoBehaviour
{
	public GameObject	m_goMine;
	public UISprite		m_spriteCountryFlag;
	public UILabel		m_labelCountryName;
	public UILabel		m_labelCount_Gold;
	public UILabel		m_labelCount_Silver;
	public UILabel		m_labelCount_Bronze;
	public UILabel		m_labelCount_MedalScore;

	//-----------------------------------------------
	public void InitNationRank()
	{
		TsUtil.Activate(m_goMine, false);
		m_spriteCountryFlag.spriteName = eCountry.NONE.ToString();
		m_labelCountryName.text = string.Empty;
		SetCounts(0, 0, 0, 0);
	}

	//-----------------------------------------------
	public void SetNationRankingInfomation(TsRankingItemData _cRankingItemData)
	{
		if (null == _cRankingItemData) return;

		// The player's own country is marked.
		TsUtil.Activate(m_goMine, _cRankingItemData.m_bMine);
		m_spriteCountryFlag.spriteName = string.Format("{0}", _cRankingItemData.m_strCountryFlag);
		m_labelCountryName.text = string.Format("[b]{0}[/b]", _cRankingItemData.m_strCountryName);
		SetCounts(_cRankingItemData.m_iCount_Gold, _cRankingItemData.m_iCount_Silver, _cRankingItemData.m_iCount_Bronze, _cRankingItemData.m_iMedalScore);
	}

	//-----------------------------------------------
	private void SetCounts(int _iGold, int _iSilver, int _iBronze, int _iMedalScore)
	{
		m_labelCount_Gold.text = string.Format("[b]{0:N0}[/b]", _iGold);
		m_labelCount_Silver.text = string.Format("[b]{0:N0}[/b]", _iSilver);
		m_labelCount_Bronze.text = string.Format("[b]{0:N0}[/b]", _iBronze);
		m_labelCount_MedalScore.text = string.Format("[b]{0:N0}[/b]", _iMedalScore);
	}
}
