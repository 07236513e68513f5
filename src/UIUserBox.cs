using UnityEngine;
using System;

/// <summary>
/// One player slot of the multiplay wait room: avatar, flag, level, nickname, title, the room
/// master and ready marks, a kick button for the room master and the latest chat bubble. An empty
/// slot (after Init) shows only its empty state and has UserSeq 0.
/// </summary>
public class UIUserBox : MonoBehaviour
{
	public const string MSG_KICK = "kick";
	public const string MSG_PROFILE = "profile";

	[SerializeField] GameObject	m_goEmpty = null;
	[SerializeField] GameObject	m_goUser = null;
	[SerializeField] UITexture	m_textureAvatar = null;
	[SerializeField] UISprite	m_spriteCountryFlag = null;
	[SerializeField] UILabel	m_labelLevel = null;
	[SerializeField] UILabel	m_labelNickname = null;
	[SerializeField] UILabel	m_labelTitle = null;
	[SerializeField] GameObject	m_goRoomMaster = null;
	[SerializeField] GameObject	m_goReady = null;
	[SerializeField] GameObject	m_goKick = null;
	[SerializeField] GameObject	m_goChat = null;
	[SerializeField] UILabel	m_labelChat = null;
	[SerializeField] float		m_fChatTime = 3f;

	private int m_iIndex = -1;

	public AssetLoader AssetLoader { get; set; }

	/// <summary> Sequence number of the slot's user, 0 for an empty slot. </summary>
	public long UserSeq { get; private set; }

	/// <summary> Called with MSG_KICK or MSG_PROFILE and the index given to SetRoomUserBox. </summary>
	public Action<string, int> OnMessageDelegate { get; set; }

	public void Init()
	{
		CancelInvoke("HideChat");

		m_iIndex = -1;
		UserSeq = 0;

		TsUtil.Activate(m_goEmpty, true);
		TsUtil.Activate(m_goUser, false);
		TsUtil.Activate(m_goRoomMaster, false);
		TsUtil.Activate(m_goReady, false);
		TsUtil.Activate(m_goKick, false);
		HideChat();
	}

	/// <summary>
	/// _bIsLeader tells whether the local player leads the room: only then is the kick button shown,
	/// and never on the room master's own slot.
	/// </summary>
	public void SetRoomUserBox(int _iIndex, int _iLevel, string _strNickname, int _iPosition, int _iAvatarIndex, bool _bIsRoomMaster, bool _bIsLeader, bool _bIsRoomReady, eCountry _eCountry, int _iTitleIndex, int _iUserSeq)
	{
		m_iIndex = _iIndex;
		UserSeq = _iUserSeq;

		TsUtil.Activate(m_goEmpty, false);
		TsUtil.Activate(m_goUser, true);

		m_labelLevel.text = string.Format("Lv.{0}", _iLevel);
		m_labelNickname.text = string.Format("[b]{0}[/b]", _strNickname);
		m_spriteCountryFlag.spriteName = _eCountry.ToString();
		SetTitle(_iTitleIndex);

		TsUtil.Activate(m_goRoomMaster, _bIsRoomMaster);
		TsUtil.Activate(m_goReady, !_bIsRoomMaster && _bIsRoomReady);
		TsUtil.Activate(m_goKick, _bIsLeader && !_bIsRoomMaster);

		SetAvatar(_iAvatarIndex);
	}

	/// <summary>
	/// Shows the message in the slot's bubble for m_fChatTime seconds; a newer message restarts it.
	/// </summary>
	public void SetChat(string _strChat)
	{
		CancelInvoke("HideChat");

		m_labelChat.text = _strChat;
		TsUtil.Activate(m_goChat, true);
		Invoke("HideChat", m_fChatTime);
	}

	void HideChat()
	{
		TsUtil.Activate(m_goChat, false);
	}

	void SetTitle(int _iTitleIndex)
	{
		TitleListTable cTitleListTable = SGT.Table.GetTable<TitleListTable>();
		TitleListData cTitleListData = (null == cTitleListTable) ? null : cTitleListTable.GetTitleListData(_iTitleIndex);
		m_labelTitle.text = (null == cTitleListData) ? string.Empty : cTitleListData.GetTitle();
	}

	void SetAvatar(int _iAvatarIndex)
	{
		TsUtil.Activate(m_textureAvatar.gameObject, false);
		if (null == AssetLoader)
			return;

		long lUserSeq = UserSeq;
		AssetLoader.SetAvatar(false, _iAvatarIndex, (string path, Texture texture) =>
		{
			// A slot taken by someone else meanwhile keeps its own avatar.
			if (lUserSeq != UserSeq || null == texture)
				return;

			m_textureAvatar.mainTexture = texture;
			TsUtil.Activate(m_textureAvatar.gameObject, true);
		});
	}

	#region UIEventMessage

	public void OnUIEventKick()
	{
		if (null != OnMessageDelegate) OnMessageDelegate(MSG_KICK, m_iIndex);
	}

	public void OnUIEventProfile()
	{
		if (null != OnMessageDelegate) OnMessageDelegate(MSG_PROFILE, m_iIndex);
	}

	#endregion UIEventMessage
}
