/*
 * Extends TsMusicItemData with a store type and a store button state. The inherited fields are
 * filled either from four table records or from explicit arguments. The table constructor copies
 * indices, enum types, thumbnail, title, artist, difficulties, price, update time and the new
 * flag. It also derives an average difficulty and raises it to at least 1. The argument
 * constructor sets the store type and store button type directly and leaves the table-only fields
 * at their defaults.
 */
using UnityEngine;

public class TsStoreMusicItemData : TsMusicItemData
{
	public enum eStoreType
	{
		None			= 0,
		Free			= 1,
		Buy_GP			= 2,
		Buy_CP			= 3,
		Download		= 4,
		Downloaded		= 5,
		Max				= 6
	}
		
	public enum eStoreButtonType
	{
		None			= 0,
		Free			= 1,
		Buy_GP			= 2,
		Buy_CP			= 3,
		Download		= 4,
		Downloaded		= 5,
		Max				= 6
	}

	
	public eStoreType m_eStoreType = eStoreType.None;
	/// <summary>
	/// Defaults to Free, while m_eStoreType defaults to None.
	/// </summary>
	public eStoreButtonType m_eStoreButtonType = eStoreButtonType.Free;
	
//===============================================================
	#region Constructors
//===============================================================
	public TsStoreMusicItemData()
	{}

	public TsStoreMusicItemData(ref MusicData _cMusicData, ref MusicInfoData _cMusicInfoData, ref AlbumData _cAlbumData, ref AlbumInfoData _cAlbumInfoData)
	{
		m_eType					= eType.Music;
		
		m_iMusicIndex			= _cMusicData.iMusicIndex;

		m_eNoteFileType			= _cMusicData.noteFileType;
		m_eMusicTrackType		= _cMusicData.musicTrackType;
		
		m_eGoodsBuyType			= _cMusicData.goodsBuyType;
		// The table constructor always marks the item Playable and sets no store button type, so
		// m_eStoreButtonType keeps its Free default.
		m_eButtonType			= eButtonType.Playable;
		
		SetMusicPath(ref _cMusicData);
		
		
		m_strThumbnail          = _cAlbumData.strCDNPath;
		m_strTitle              = _cMusicInfoData.strMusicTitle;
		m_strMusician           = _cMusicInfoData.strArtist;
		m_iDifficulty_1         = _cMusicData.iDifficulty_1;
		m_iDifficulty_2         = _cMusicData.iDifficulty_2;
		m_iDifficulty_3         = _cMusicData.iDifficulty_3;
		// Integer division truncates: difficulties 2, 3 and 3 give 8 / 3 = 2. Results below 1,
		// such as all zeros, are raised to 1 just below.
		m_iAvgDifficulty        = (m_iDifficulty_1 + m_iDifficulty_2 + m_iDifficulty_3) / 3;
		m_iStarCount			= 0;

		if (1 > m_iAvgDifficulty)
		{
			m_iAvgDifficulty = 1;
		}

		m_fPrice				= _cMusicData.fIAPPrice;
		m_iUpdateTime			= _cMusicData.iUpdateTime;
		m_bNewStatus			= _cMusicData.bNewStatus;
	}

	/// <summary>
	/// Only m_iDifficulty_1 is set from Difficult. The other difficulties and the average keep
	/// their inherited values, and m_eType is not assigned.
	/// </summary>
	public TsStoreMusicItemData(eStoreType _eType, int index, eStoreButtonType buttonType, string musicPath, string thumbnail, string title, string musician, int Difficult, int starCount, float price)
	{
		m_eStoreType = _eType;
		m_iMusicIndex = index;
		m_eStoreButtonType = buttonType;
		m_strMusicPath = musicPath;
		m_strThumbnail = thumbnail;
		m_strTitle = title;
		m_strMusician = musician;
		m_iDifficulty_1 = Difficult;
		m_iStarCount = starCount;
		m_fPrice = price;
	}
#endregion

	

}
