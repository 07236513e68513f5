/// <summary>
/// One player title from the server's title list.
/// </summary>
public class TitleListData
{
	public int				iIndex;
	public eDownloadType	downloadType;
	public string			strResourceName	= string.Empty;
	public int				iEventPoint;
	public string			strTitle		= string.Empty;

	/// <summary>
	/// 타이틀 이름
	/// </summary>
	public string GetTitle()
	{
		return strTitle;
	}
}
