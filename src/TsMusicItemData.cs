using UnityEngine;

/// <summary>
/// One song as the lists, the store, the popups and the in-game loader see it: the catalogue row
/// (MusicData), its texts (MusicInfoData), its player-rated difficulty (MusicReviewPoint) and the
/// player's own state of the song (UserMusicData), plus the state of the list cell showing it.
/// </summary>
public class TsMusicItemData
{
	/// <summary>
	/// Kind of list cell.
	/// </summary>
	public enum eType
	{
		Music,
		Login,
		GoToStore,
		Event_1,
		Footer,
	}

	/// <summary>
	/// Action button of a song cell.
	/// </summary>
	public enum eButtonType
	{
		None,
		Playable,
		Play,
		Free,
		Download,
		Downloaded,
		Update,
		Buy_GP,
		Buy_CP,
		NeedGoods_GP,
		NeedGoods_CP,
		RequiredLevel,
	}

	public eType					m_eType				= eType.Music;
	public eButtonType				m_eButtonType		= eButtonType.Playable;

	public int						m_iMusicIndex		= 0;
	public string					m_strMusicName		= string.Empty;
	public string					m_strMusicPath		= string.Empty;
	public string					m_strThumbnail		= string.Empty;
	public string					m_strBGAName		= string.Empty;

	public string					m_strTitle			= string.Empty;
	public string					m_strMusician		= string.Empty;
	public string					m_strDescription	= string.Empty;

	public int						m_iDifficulty_1		= 0;
	public int						m_iDifficulty_2		= 0;
	public int						m_iDifficulty_3		= 0;
	public int						m_iDifficulty_4		= 0;
	public int						m_iUserDifficulty_1	= 0;
	public int						m_iUserDifficulty_2	= 0;
	public int						m_iUserDifficulty_3	= 0;
	public int						m_iUserDifficulty_4	= 0;
	public int						m_iAvgDifficulty	= 0;
	public int						m_iStarCount		= 0;
	public eDifficulty				m_eDifficulty		= eDifficulty.BASIC;
	public float					m_fNoteSpeed		= 1f;

	public eGoodsBuyType			m_eGoodsBuyType		= eGoodsBuyType.Free;
	public float					m_fPrice			= 0f;
	public bool						m_bBuyAD			= false;
	public int						m_requireCredit		= 0;
	public bool						bIsExtra			= false;
	public bool						bIsHaveExtra		= false;
	public eExtraBuyType			extraBuyType_1		= eExtraBuyType.None;
	public int						iExtraPrice_1		= 0;
	public eExtraBuyType			extraBuyType_2		= eExtraBuyType.None;
	public int						iExtraPrice_2		= 0;

	public int						m_iProductID		= 0;
	public eProductType				m_eProductType		= eProductType.Single;
	public string					m_strProductName	= string.Empty;
	public string					m_strStoreName		= string.Empty;
	public string					m_strIAPID			= string.Empty;
	public float					m_fIAPPrice			= 0f;
	public string					m_strUICurrency		= string.Empty;

	public eMusicLoadType			m_eMusicLoadType	= eMusicLoadType.Default;
	public eNoteFileType			m_eNoteFileType		= eNoteFileType.midi;
	public eMusicTrackType			m_eMusicTrackType	= eMusicTrackType.one_track;
	public int						m_iMusicVersion		= 0;
	public bool						m_bUseMovie			= false;
	public int						m_iMovieTiming		= 0;
	public int						m_iBGAOpacity		= 150;
	public bool						m_bHasMusicFile		= false;
	public bool						m_bIsHaveBGAFile	= false;
	public bool						m_bNeedUpdate		= false;

	public bool						m_bNewStatus		= false;
	public bool						m_bMySongNewStatus	= false;
	public int						m_iUpdateTime		= 0;
	public int						m_iBuyTimeIndex		= 9999;
	public int						m_iDownloadIndex	= 0;
	public bool						m_bFavorite			= false;
	public bool						m_bIsMySong			= false;
	public bool						m_bSelected			= false;
	public bool						m_activeSelect		= false;
	public eCharacter				m_eCharacter		= eCharacter.None;

//===============================================================
	#region Constructors
//===============================================================
	public TsMusicItemData()
	{}

	/// <summary>
	/// A list cell that shows no song (store link, footer).
	/// </summary>
	public TsMusicItemData(eType _eType)
	{
		m_eType			= _eType;
		m_eButtonType	= eButtonType.None;
	}

	/// <summary>
	/// A list cell that is not built from the tables (login, store link, placeholder songs).
	/// </summary>
	public TsMusicItemData(eType _eType, int _iIndex, eButtonType _eButtonType, string _strMusicPath, string _strThumbnail, string _strTitle, string _strMusician, int _iDifficulty, int _iStarCount, float _fPrice)
	{
		m_eType			= _eType;
		m_iMusicIndex	= _iIndex;
		m_eButtonType	= _eButtonType;
		m_strMusicPath	= _strMusicPath;
		m_strThumbnail	= _strThumbnail;
		m_strTitle		= _strTitle;
		m_strMusician	= _strMusician;
		m_iDifficulty_1	= _iDifficulty;
		m_iStarCount	= _iStarCount;
		m_fPrice		= _fPrice;
	}

	/// <summary>
	/// The ref parameters are only read.
	/// </summary>
	public TsMusicItemData(ref MusicData _cMusicData, ref MusicInfoData _cMusicInfoData)
	{
		SetMusicData(ref _cMusicData, ref _cMusicInfoData);
		CheckNeedUpdate();
	}

	/// <summary>
	/// _bHasBGAFile tells whether the song's BGA is on the device.
	/// </summary>
	public TsMusicItemData(ref MusicData _cMusicData, ref MusicInfoData _cMusicInfoData, bool _bHasBGAFile)
	{
		SetMusicData(ref _cMusicData, ref _cMusicInfoData);
		m_bIsHaveBGAFile	= _bHasBGAFile;
		CheckNeedUpdate();
	}

	public TsMusicItemData(ref MusicData _cMusicData, ref MusicInfoData _cMusicInfoData, ref MusicReviewPoint _cMusicReviewPoint)
	{
		SetMusicData(ref _cMusicData, ref _cMusicInfoData);
		SetMusicReviewPoint(ref _cMusicReviewPoint);
		CheckNeedUpdate();
	}

	/// <summary>
	/// A song the player owns; the player's state of it comes from _cUserMusicData.
	/// </summary>
	public TsMusicItemData(ref MusicData _cMusicData, ref MusicInfoData _cMusicInfoData, ref MusicReviewPoint _cMusicReviewPoint, UserMusicData _cUserMusicData)
	{
		SetMusicData(ref _cMusicData, ref _cMusicInfoData);
		SetMusicReviewPoint(ref _cMusicReviewPoint);
		if (null != _cUserMusicData)
		{
			m_bIsMySong			= true;
			m_bHasMusicFile		= _cUserMusicData.bHasMusicFile;
			m_bFavorite			= _cUserMusicData.bFavorite;
			m_iBuyTimeIndex		= _cUserMusicData.iBuyTimeIndex;
			m_iDownloadIndex	= _cUserMusicData.iDownloadIndex;
			bIsHaveExtra		= _cUserMusicData.bIsHaveExtra;
		}
		CheckNeedUpdate();
	}

	/// <summary>
	/// A song ordered by its download index alone.
	/// </summary>
	public TsMusicItemData(ref MusicData _cMusicData, ref MusicInfoData _cMusicInfoData, ref MusicReviewPoint _cMusicReviewPoint, int _iDownloadIndex)
	{
		SetMusicData(ref _cMusicData, ref _cMusicInfoData);
		SetMusicReviewPoint(ref _cMusicReviewPoint);
		m_iDownloadIndex	= _iDownloadIndex;
		CheckNeedUpdate();
	}
	#endregion

	private void SetMusicData(ref MusicData _cMusicData, ref MusicInfoData _cMusicInfoData)
	{
		m_eType				= eType.Music;
		m_eButtonType		= eButtonType.Playable;

		m_iMusicIndex		= _cMusicData.iMusicIndex;
		SetMusicPath(ref _cMusicData);
		m_strThumbnail		= _cMusicData.strCDNPath;

		if (null != _cMusicInfoData)
		{
			m_strTitle			= _cMusicInfoData.strMusicTitle;
			m_strMusician		= _cMusicInfoData.strArtist;
			m_strDescription	= _cMusicInfoData.strMusicDescription;
		}

		m_iDifficulty_1		= _cMusicData.iDifficulty_1;
		m_iDifficulty_2		= _cMusicData.iDifficulty_2;
		m_iDifficulty_3		= _cMusicData.iDifficulty_3;
		m_iDifficulty_4		= _cMusicData.iDifficulty_4;
		// Integer division, at least 1, as in TsStoreMusicItemData.
		m_iAvgDifficulty	= Mathf.Max(1, (m_iDifficulty_1 + m_iDifficulty_2 + m_iDifficulty_3) / 3);

		m_eGoodsBuyType		= _cMusicData.goodsBuyType;
		m_fPrice			= _cMusicData.fPrice;
		m_bBuyAD			= _cMusicData.bBuyAD;
		m_requireCredit		= _cMusicData.iUseCreditCount;
		bIsExtra			= _cMusicData.bIsExtra;
		extraBuyType_1		= _cMusicData.extraBuyType_1;
		iExtraPrice_1		= _cMusicData.iExtraPrice_1;
		extraBuyType_2		= _cMusicData.extraBuyType_2;
		iExtraPrice_2		= _cMusicData.iExtraPrice_2;

		m_iProductID		= _cMusicData.iProductID;
		m_eProductType		= _cMusicData.productType;
		m_strProductName	= _cMusicData.strProductName;
		m_strStoreName		= _cMusicData.strStoreName;
		m_strIAPID			= _cMusicData.strIAPID;
		m_fIAPPrice			= _cMusicData.fIAPPrice;
		m_strUICurrency		= _cMusicData.strUICurrency;

		m_eMusicLoadType	= _cMusicData.musicLoadType;
		m_eNoteFileType		= _cMusicData.noteFileType;
		m_eMusicTrackType	= _cMusicData.musicTrackType;
		m_iMusicVersion		= _cMusicData.iMusicVersion;
		m_bUseMovie			= _cMusicData.bUseMovie;
		m_iMovieTiming		= _cMusicData.iMovieTiming;
		m_iBGAOpacity		= _cMusicData.iBGAOpacity;
		m_bHasMusicFile		= _cMusicData.bExistsMusicFile;
		m_bIsHaveBGAFile	= _cMusicData.bExistsBGAFile;

		m_bNewStatus		= _cMusicData.bNewStatus;
		m_bMySongNewStatus	= _cMusicData.bMySongNewStatus;
		m_iUpdateTime		= _cMusicData.iUpdateTime;
	}

	private void SetMusicReviewPoint(ref MusicReviewPoint _cMusicReviewPoint)
	{
		if (null == _cMusicReviewPoint)
		{
			return;
		}

		m_iUserDifficulty_1	= _cMusicReviewPoint.iReviewPoint_1;
		m_iUserDifficulty_2	= _cMusicReviewPoint.iReviewPoint_2;
		m_iUserDifficulty_3	= _cMusicReviewPoint.iReviewPoint_3;
		m_iUserDifficulty_4	= _cMusicReviewPoint.iReviewPoint_4;
	}

	/// <summary>
	/// The song's bundle name is its CDN folder name; its Resources folder is music/name.
	/// </summary>
	public void SetMusicPath(ref MusicData _cMusicData)
	{
		m_strMusicName	= (null == _cMusicData.strCDNPath) ? string.Empty : _cMusicData.strCDNPath;
		m_strMusicPath	= string.Format("{0}/{1}", TsPath.GetPathOfMusic(), m_strMusicName);
		m_strBGAName	= (null == _cMusicData.strBGAName) ? string.Empty : _cMusicData.strBGAName;
	}

	/// <summary>
	/// Path of the song's movie below the asset bundle folder, e.g. "music/abc/_bga_abc.mp4".
	/// </summary>
	public string GetBGAPath()
	{
		return TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.BGA, m_strMusicName);
	}

	/// <summary>
	/// A downloaded song needs an update when the version saved with its files is older than the
	/// catalogue's.
	/// </summary>
	public void CheckNeedUpdate()
	{
		m_bNeedUpdate = false;
		if (true == m_bHasMusicFile && eMusicLoadType.Download == m_eMusicLoadType && false == string.IsNullOrEmpty(m_strMusicName))
		{
			m_bNeedUpdate = (SGT.File.LoadMusicVersion(m_strMusicName) < m_iMusicVersion);
		}
	}

	/// <summary>
	/// True when the price is shown in GP (gold) rather than CP.
	/// </summary>
	public bool IsDisplayGold()
	{
		switch (m_eGoodsBuyType)
		{
			case eGoodsBuyType.GP:
			case eGoodsBuyType.AD_GP:
				return true;
		}
		return false;
	}
}
