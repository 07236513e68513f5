/*
 * Plain data for one store genre entry: index, banner name, titles, pricing fields and an optional
 * server record. GetGenreBannerURL joins the banner name onto the genre path. The constructor that
 * takes a server record marks the entry as an Album genre and copies the image URL, title and
 * subtitle from it. The other constructors leave m_eGenreType at None, which rows treat as empty.
 */
using UnityEngine;


public class TsStoreGenreItemData
{
	public eGenreType m_eGenreType = eGenreType.None;

	public int m_iIndex = 0;
	public int m_iAlbumIndex = 0;
	public eGoodsBuyType m_eGoodsBuyType = eGoodsBuyType.None;
	/// <summary>
	/// Defaults to the literal "empty" rather than an empty string, so GetGenreBannerURL ends in
	/// "/empty" when no banner is set.
	/// </summary>
	public string m_strBannerURL = "empty";
	public string m_strAlbum = "empty";
	public string m_strCompany = string.Empty;
	public string m_strMusician = string.Empty;
	public bool m_bNewStatus = false;
	public int m_iDiscount = 0;
	public float m_fPrice;
	public string m_strLocationURL;

	public main.newStoreListRetDataInfo m_newStoreListRetDataInfo = null;

	public string m_strTitle = string.Empty;
	public string m_strSubTitle = string.Empty;

//===============================================================
#region Constructors
//===============================================================
	public TsStoreGenreItemData()
	{}
	public TsStoreGenreItemData(int _iIndex)
	{
		m_iIndex = _iIndex;
	}

	public TsStoreGenreItemData(int _iIndex, string albumJacket, string company, string musician, bool isNew)
	{
		m_iIndex = _iIndex;
		m_strBannerURL = albumJacket;
		m_strCompany = company;
		m_strMusician = musician;
		m_bNewStatus = isNew;
	}

	/// <summary>
	/// Reads the record's properties straight away, so a null record throws a
	/// NullReferenceException.
	/// </summary>
	public TsStoreGenreItemData(int _iIndex, main.newStoreListRetDataInfo _storeListRetDataInfo)
	{
		m_iIndex = _iIndex;
		m_eGenreType = eGenreType.Album;

		m_newStoreListRetDataInfo = _storeListRetDataInfo;
		m_strBannerURL = m_newStoreListRetDataInfo.Img_url;
		m_strTitle = m_newStoreListRetDataInfo.Title;
		m_strSubTitle = m_newStoreListRetDataInfo.Sub_title;
	}

#endregion


//===============================================================
#region AlbumData
//===============================================================
	public string GetGenreBannerURL()
	{
		// Example: genre path P and banner b.png give "P/b.png". Nothing is trimmed, so a trailing
		// slash on the path produces a double slash.
		return string.Format("{0}/{1}", TsPath.GetPathOfGenre(), m_strBannerURL);
	}
#endregion
}
