using UnityEngine;

/// <summary>
/// One row of the individual (all players) leaderboard: rank, avatar, flag, name, medal counts and
/// medal score. The viewer's own row is marked and shows the avatar chosen this session.
/// </summary>
public class TsUIRankingItemController_Individual : MonoBehaviour
{
	public GameObject m_goSelected;

	public UILabel m_labelRank;
	public UITexture m_textureAvatar;
	public UISprite m_spriteCountryFlag;
	public UILabel m_labelIDOrNickname;

	public UILabel m_labelCount_Gold;
	public UILabel m_labelCount_Silver;
	public UILabel m_labelCount_Bronze;
	public UILabel m_labelCount_MedalScore;

	private TsRankingItemData m_cRankingItemData = null;
	private AssetLoader m_assetLoader = new AssetLoader();

	//-----------------------------------------------
	public void SetInfo(TsRankingItemData _cRankingItemData)
	{
		// A null item leaves the row showing whatever it displayed before.
		if(null == _cRankingItemData) return;

		m_cRankingItemData = _cRankingItemData;

		m_labelRank.text = string.Format("[b]{0}[/b]", TsUtil.GetRankWithSuffix(_cRankingItemData.m_iRank));
		TsUtil.Activate(m_goSelected, _cRankingItemData.m_bMine);
		m_spriteCountryFlag.spriteName = string.Format("{0}", _cRankingItemData.m_strCountryFlag);

		// The nickname wins over the user ID.
		string strIDOrNickname = string.IsNullOrEmpty(_cRankingItemData.m_strUserNickname) ? _cRankingItemData.m_strUserID : _cRankingItemData.m_strUserNickname;
		m_labelIDOrNickname.text = string.Format("[b]{0}[/b]", strIDOrNickname);

		m_labelCount_Gold.text = string.Format("[b]{0:N0}[/b]", _cRankingItemData.m_iCount_Gold);
		m_labelCount_Silver.text = string.Format("[b]{0:N0}[/b]", _cRankingItemData.m_iCount_Silver);
		m_labelCount_Bronze.text = string.Format("[b]{0:N0}[/b]", _cRankingItemData.m_iCount_Bronze);
		m_labelCount_MedalScore.text = string.Format("[b]{0:N0}[/b]", _cRankingItemData.m_iMedalScore);

		SetAvatar(_cRankingItemData);
	}

	//--------------------------------------------------
	private void SetAvatar(TsRankingItemData _cRankingItemData)
	{
		// Hidden until the texture arrives, so a reused row never shows the previous avatar.
		TsUtil.Activate(m_textureAvatar.gameObject, false);

		// The viewer's own row takes the avatar from local user info, so a change made this session
		// shows up.
		int iAvatarIndex = _cRankingItemData.m_iAvatarIndex;
		UserInfoTable cUserInfoTable = SGT.Table.GetTable<UserInfoTable>();
		if(_cRankingItemData.m_bMine && null != cUserInfoTable)
		{
			iAvatarIndex = cUserInfoTable.GetAvatarIndex();
		}

		m_assetLoader.SetAvatar(_cRankingItemData.m_bMine, iAvatarIndex, (string path, Texture texture) =>
		{
			if(_cRankingItemData != m_cRankingItemData || null == texture) return;

			m_textureAvatar.mainTexture = texture;
			TsUtil.Activate(m_textureAvatar.gameObject, true);
		});
	}
}
