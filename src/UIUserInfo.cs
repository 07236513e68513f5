using UnityEngine;

/// <summary>
/// The local player's profile box in the multiplay lobby and wait room: avatar, flag, nickname (or
/// ID when no nickname is set), title, MP and credits, all read from the user info table.
/// </summary>
public class UIUserInfo : MonoBehaviour
{
	[SerializeField] UITexture	m_textureAvatar = null;
	[SerializeField] UISprite	m_spriteCountryFlag = null;
	[SerializeField] UILabel	m_labelNickname = null;
	[SerializeField] UILabel	m_labelTitle = null;
	[SerializeField] UILabel	m_labelMP = null;
	[SerializeField] UILabel	m_labelCredit = null;

	private AssetLoader m_assetLoader = new AssetLoader();

	/// <summary>
	/// Without the user info table or its row the box keeps what it showed.
	/// </summary>
	public void SetMyData()
	{
		UserInfoTable cUserInfoTable = SGT.Table.GetTable<UserInfoTable>();
		if (null == cUserInfoTable) return;

		UserInfoData cUserInfoData = cUserInfoTable.GetUserInfoData();
		if (null == cUserInfoData) return;

		string strName = string.IsNullOrEmpty(cUserInfoData.strUserNickname) ? cUserInfoData.strUserID : cUserInfoData.strUserNickname;
		m_labelNickname.text = string.Format("[b]{0}[/b]", strName);
		m_spriteCountryFlag.spriteName = cUserInfoData.eCountrySymbol.ToString();
		m_labelMP.text = string.Format("{0:N0}", cUserInfoTable.GetUserMP());
		m_labelCredit.text = string.Format("{0:N0}", cUserInfoTable.GetUserCredit());

		TitleListTable cTitleListTable = SGT.Table.GetTable<TitleListTable>();
		TitleListData cTitleListData = (null == cTitleListTable) ? null : cTitleListTable.GetTitleListData(cUserInfoTable.GetTitleIndex());
		m_labelTitle.text = (null == cTitleListData) ? string.Empty : cTitleListData.GetTitle();

		TsUtil.Activate(m_textureAvatar.gameObject, false);
		m_assetLoader.SetAvatar(true, cUserInfoTable.GetAvatarIndex(), (string path, Texture texture) =>
		{
			if (null == texture) return;

			m_textureAvatar.mainTexture = texture;
			TsUtil.Activate(m_textureAvatar.gameObject, true);
		});
	}
}
