using System.Collections.Generic;

/// <summary>
/// One special collection entry: a song unlocked by collecting its parts, and the items the parts
/// can be exchanged for.
/// </summary>
public class TsDataSpecial
{
	public int								m_specialIdx;
	public int								m_musicIdx;
	public int								m_myPartsCount;
	public int								m_requirePartsCount;
	public string							m_getTime	= string.Empty;
	public List<main.getCollectionItem>		m_items		= new List<main.getCollectionItem>();
}
