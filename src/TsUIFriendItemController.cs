using UnityEngine;

/// <summary>
/// One row of the friend list; shows the friend's nickname.
/// </summary>
public class TsUIFriendItemController : MonoBehaviour
{
	public UILabel m_labelNickname;

	//-----------------------------------------------
	public void SetInfo(TsFriendItemData _cFriendItemData)
	{
		if (null == _cFriendItemData) return;

		m_labelNickname.text = string.Format("[b]{0}[/b]", _cFriendItemData.m_strNickname);
	}
}
