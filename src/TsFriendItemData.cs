/// <summary>
/// One row of the friend list.
/// </summary>
public class TsFriendItemData
{
	public string	m_strNickname;

	/// <summary>
	/// The row shows the nickname only; the index, thumbnail and selection the friend list passes
	/// are not kept.
	/// </summary>
	public TsFriendItemData(int _iIndex, string _strThumbnail, string _strNickname, bool _bSelected)
	{
		m_strNickname	= _strNickname;
	}
}
