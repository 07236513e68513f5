/*
 * Plain container for one song's catalog, purchase, media and store fields, with defaults set by
 * field initializers and no behavior of its own.
 */
using UnityEngine;


public class MusicData
{
	public int     iMusicIndex      = 0;
	public int     iAlbumIndex      = 0;
	public int     iGenre           = 0;
	public int     iDifficulty_1    = 0;
	public int     iDifficulty_2    = 0;
	public int     iDifficulty_3    = 0;
	public int     iDifficulty_4    = 0;
	public int     iUseCreditCount  = 0;
	public eGoodsBuyType goodsBuyType; 
	public eMusicLoadType musicLoadType;
	public bool    bBuyAD           = false;
	public float   fPrice           = 0;
	public bool    bIsExtra         = false;
	public eExtraBuyType extraBuyType_1;
	public int     iExtraPrice_1    = 0;
	public eExtraBuyType extraBuyType_2;
	public int     iExtraPrice_2    = 0;
	public int     iMusicVersion    = 0;
	public float   fBPM             = 0;
	public int     iPurchaseLinkType = 1;
	/// <summary>
	/// This is the only enum field with an explicit default; goodsBuyType, musicLoadType, the extra
	/// buy types, noteFileType and productType start at their enum's zero value.
	/// </summary>
	public eMusicTrackType musicTrackType = eMusicTrackType.one_track; 
	/// <summary>
	/// strCDNPath, strBGAPath and strBGAName have no initializer and start null, unlike the store
	/// and description strings below that start as "none" or "0".
	/// </summary>
	public string  strCDNPath;
	public string  strBGAPath;
	public bool    bUseMovie        = false;
	public int     iMovieTiming     = 0;
	public eNoteFileType noteFileType;
	public bool    bNewStatus       = false;
	public int     iUpdateTime      = 0;
	public int     iBGAOpacity      = 150;
	public string  strBGAName;
	public bool    bExistsMusicFile = false;
	public bool    bExistsBGAFile   = false;
	public int     iProductID       = 0;
	public eProductType productType;
	public string  strProductName   = "none";
	public string  strStoreName     = "none";
	public string  strIAPID         = "none";
	public float   fIAPPrice        = 0;
	public float   fPrevIAPPrice    = 0;
	public string  strUIIAPPrice    = "0";
	public string  strUIPrevIAPPrice= "0";
	public string  strUICurrency    = "0";
	public string  strImage         = "none";
	public string  strThumbnail     = "none";
	public string  strMainDescription = "none";
	public bool    bMySongNewStatus = false;
}
