/// <summary>
/// One row of the friend list.
/// </summary>
public class TsFriendItemData
{
	public int		m_iIndex;
	public string	m_strThumbnail;
	public string	m_strNickname;
	public bool		m_bSelected;

	public TsFriendItemData(int _iIndex, string _strThumbnail, string _strNickname, bool _bSelected)
	{
		m_iIndex		= _iIndex;
		m_strThumbnail	= _strThumbnail;
		m_strNickname	= _strNickname;
		m_bSelected		= _bSelected;
	}
}
