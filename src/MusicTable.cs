/*
 * Holds the song catalogue as a dictionary keyed by music index and fills it from one of three
 * sources: rows of a local SQLite table, a byte blob written by GetBytesTable, or the server's
 * music list. GetBytesTable and LoadBytesTable must write and read the same fields in the same
 * order and types. strBGAName is never stored; GetBGAName rebuilds it on every load.
 * LoadServerData replaces the whole table, keeps the file-existence flags of songs it already
 * knew, and persists the result through SaveTable. The Check methods then probe local storage and
 * set bExistsMusicFile and bExistsBGAFile per song, and each all-song pass runs at most once until
 * Initialize resets its flag.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class MusicTable : TsBaseTable
{
	/// <summary>
	/// Set once CheckAllMusicFile or CheckAllMusicFileCoroutine finishes a full pass; while it is
	/// true, both return at once. Only Initialize clears it.
	/// </summary>
	private bool m_bInitialize_CheckMusicFile = false;
	/// <summary>
	/// Set once CheckAllBGAFile or CheckAllBGAFileCoroutine finishes a full pass; while it is true,
	/// both return at once. Only Initialize clears it.
	/// </summary>
	private bool m_bInitialize_CheckBGAFile = false;
	/// <summary>
	/// Keyed by iMusicIndex. AddMusicData overwrites on a duplicate index, so the last row or entry
	/// with a given index wins.
	/// </summary>
	private Dictionary<int, MusicData> m_dicMusicTable = new Dictionary<int, MusicData>();


	public MusicTable() { m_strFileName = "Music"; }

	public Dictionary<int, MusicData> DicMusicTable { get { return m_dicMusicTable; } }


	/// <summary>
	/// Empties the table and re-arms both all-song check passes, so the next CheckAll call probes
	/// every song again.
	/// </summary>
	public override void Initialize()
	{
		m_dicMusicTable.Clear();
		m_bInitialize_CheckMusicFile = false;
		m_bInitialize_CheckBGAFile = false;
	}

	/// <summary>
	/// A table with zero songs counts as not loaded, so an empty source looks the same as no load
	/// at all.
	/// </summary>
	public override bool IsLoadTable()
	{
		if (0 < m_dicMusicTable.Count)
		{
			return true;
		}

		return false;
	}

	public override bool IsLocalOnlyLoadTable()
	{
		return true;
	}

	/// <summary>
	/// Adds one MusicData per row stepped from pTable without clearing the table first. Songs
	/// already present stay unless a row carries the same music index. Each column is requested by
	/// the name of the matching eMusicDataType member, so renaming a member changes which column is
	/// read. Returns false only for a null query.
	/// </summary>
	public override bool? LoadDBTable(SQLiteQuery pTable, string strTableName)
	{
		if (pTable == null)
		{
			return false;
		}

		while (pTable.Step())
		{
			MusicData cMusic = new MusicData();
			cMusic.iMusicIndex 				= GetIntFromSQL((eMusicDataType.i_MusicIndex.ToString())) 					;
			cMusic.iAlbumIndex 				= GetIntFromSQL((eMusicDataType.i_AlbumIndex.ToString())) 					;
			cMusic.iGenre 					= GetIntFromSQL((eMusicDataType.i_Genre.ToString())) 						;
			cMusic.iDifficulty_1			= GetIntFromSQL((eMusicDataType.i_Difficulty_1.ToString())) 				;
			cMusic.iDifficulty_2			= GetIntFromSQL((eMusicDataType.i_Difficulty_2.ToString())) 				;
			cMusic.iDifficulty_3			= GetIntFromSQL((eMusicDataType.i_Difficulty_3.ToString())) 				;
			cMusic.iDifficulty_4			= GetIntFromSQL((eMusicDataType.i_Difficulty_4.ToString())) 				;
			cMusic.iPurchaseLinkType 		= GetIntFromSQL((eMusicDataType.i_PurchaseLinkType.ToString())) 			;
			cMusic.iUseCreditCount 			= GetIntFromSQL((eMusicDataType.i_UseCreditCount.ToString())) 				;
			// Enum columns stored as text are parsed by name here, while GetBytesTable writes the
			// same enums as integers.
			cMusic.goodsBuyType 			= TsUtil.StringToEnum<eGoodsBuyType>(GetStrFromSQL((eMusicDataType.s_GoodsBuyType.ToString())));
			cMusic.musicLoadType 			= (eMusicLoadType)GetIntFromSQL((eMusicDataType.i_MusicLoadType.ToString()));
			// Integer flag columns map 0 to false and any other value to true.
			cMusic.bBuyAD 					= (GetIntFromSQL((eMusicDataType.i_BuyAD.ToString())) == 0) ? false : true	;
			cMusic.fPrice					= GetFloatFromSQL((eMusicDataType.f_Price.ToString())) 						;
			cMusic.bIsExtra 				= (GetIntFromSQL((eMusicDataType.i_IsExtra.ToString())) == 0) ? false : true	;
			cMusic.extraBuyType_1 			= (eExtraBuyType)GetIntFromSQL((eMusicDataType.i_ExtraBuyType_1.ToString()));
			cMusic.iExtraPrice_1 			= GetIntFromSQL((eMusicDataType.i_ExtraPrice_1.ToString())) 				;
			cMusic.extraBuyType_2 			= (eExtraBuyType)GetIntFromSQL((eMusicDataType.i_ExtraBuyType_2.ToString()));
			cMusic.iExtraPrice_2 			= GetIntFromSQL((eMusicDataType.i_ExtraPrice_2.ToString())) 				;
			cMusic.iMusicVersion 			= GetIntFromSQL((eMusicDataType.i_MusicVersion.ToString())) 				;

			cMusic.fBPM						= GetFloatFromSQL((eMusicDataType.f_BPM.ToString())) 						;
			cMusic.strCDNPath				= GetStrFromSQL((eMusicDataType.s_CDNPath.ToString())) 						;
			cMusic.strBGAPath				= GetStrFromSQL((eMusicDataType.s_BGAPath.ToString())) 						;

			cMusic.bUseMovie				= (GetIntFromSQL((eMusicDataType.i_UseMovie.ToString())) == 0) ? false : true;
			cMusic.iMovieTiming				= GetIntFromSQL((eMusicDataType.i_MovieTiming.ToString())) 						;
			cMusic.musicTrackType 			= TsUtil.StringToEnum<eMusicTrackType>(GetStrFromSQL((eMusicDataType.s_MusicTrackType.ToString())));
			cMusic.noteFileType 			= TsUtil.StringToEnum<eNoteFileType>(GetStrFromSQL((eMusicDataType.s_NoteFileType.ToString())));

			cMusic.bNewStatus				= (GetIntFromSQL((eMusicDataType.i_NewStatus.ToString())) == 0) ? false : true	;
			cMusic.iUpdateTime				= GetIntFromSQL((eMusicDataType.i_UpdateTime.ToString())) 						;
			cMusic.iBGAOpacity				= GetIntFromSQL((eMusicDataType.i_BGAOpacity.ToString())) 						;
			// Derived after strCDNPath, strBGAPath and bUseMovie are set, since GetBGAName depends
			// on all three.
			cMusic.strBGAName				= GetBGAName(cMusic.strCDNPath, cMusic.strBGAPath, cMusic.bUseMovie);

			cMusic.iProductID				= GetIntFromSQL((eMusicDataType.i_ProductID.ToString())) 						;
			cMusic.productType 				= TsUtil.StringToEnum<eProductType>(GetStrFromSQL((eMusicDataType.s_ProductType.ToString())));
			cMusic.strProductName			= GetStrFromSQL((eMusicDataType.s_ProductName.ToString())) 						;
			cMusic.strStoreName				= GetStrFromSQL((eMusicDataType.s_StoreName.ToString())) 						;
			cMusic.strIAPID					= GetStrFromSQL((eMusicDataType.s_IAPID.ToString())) 							;
			cMusic.fIAPPrice				= GetFloatFromSQL((eMusicDataType.f_IAPPrice.ToString())) 						;
			cMusic.fPrevIAPPrice			= GetFloatFromSQL((eMusicDataType.f_PrevIAPPrice.ToString()))					;
			cMusic.strUIIAPPrice			= GetStrFromSQL((eMusicDataType.s_UIIAPPrice.ToString())) 						;
			cMusic.strUIPrevIAPPrice		= GetStrFromSQL((eMusicDataType.s_UIPrevIAPPrice.ToString())) 					;
			cMusic.strUICurrency			= GetStrFromSQL((eMusicDataType.s_UICurrency.ToString())) 						;
			cMusic.strImage					= GetStrFromSQL((eMusicDataType.s_Image.ToString())) 							;
			cMusic.strThumbnail				= GetStrFromSQL((eMusicDataType.s_Thumbnail.ToString())) 						;
			cMusic.strMainDescription		= GetStrFromSQL((eMusicDataType.s_MainDescription.ToString())) 					;

			AddMusicData(cMusic.iMusicIndex, cMusic);
		}

		return true;
	}

	/// <summary>
	/// Reads the blob produced by GetBytesTable: a song count, then each song's fields in exactly
	/// the order GetBytesTable writes them. Adding, removing or reordering a field on one side only
	/// shifts every later read. A null or empty array returns false without touching the table.
	/// Otherwise the table is cleared first, so the blob fully replaces it.
	/// </summary>
	public override bool? LoadBytesTable(byte[] arrBytes)
	{
		if (arrBytes == null)
		{
			return false;
		}

		if (arrBytes.Length <= 0)
		{
			return false;
		}

		UnitySerializer pSerializer = new UnitySerializer(arrBytes);

		m_dicMusicTable.Clear();

		// A count of zero leaves the table empty and still returns true, after which IsLoadTable
		// reports false.
		int iCount = pSerializer.DeserializeInt();
		for (int k = 0; k < iCount; k++)
		{
			MusicData cMusic = new MusicData();
			cMusic.iMusicIndex 		= pSerializer.DeserializeInt()	;
			cMusic.iAlbumIndex 		= pSerializer.DeserializeInt()	;
			cMusic.iGenre 			= pSerializer.DeserializeInt()	;
			cMusic.iDifficulty_1	= pSerializer.DeserializeInt()	;
			cMusic.iDifficulty_2	= pSerializer.DeserializeInt()	;
			cMusic.iDifficulty_3	= pSerializer.DeserializeInt()	;
			cMusic.iDifficulty_4	= pSerializer.DeserializeInt()	;
			cMusic.iPurchaseLinkType= pSerializer.DeserializeInt()	;
			cMusic.iUseCreditCount 	= pSerializer.DeserializeInt()	;
			cMusic.goodsBuyType 	= (eGoodsBuyType)pSerializer.DeserializeInt();
			cMusic.musicLoadType 	= (eMusicLoadType)pSerializer.DeserializeInt();
			cMusic.bBuyAD 			= pSerializer.DeserializeBool()	;
			cMusic.fPrice			= pSerializer.DeserializeFloat();
			cMusic.bIsExtra 		= pSerializer.DeserializeBool()	;
			cMusic.extraBuyType_1 	= (eExtraBuyType)pSerializer.DeserializeInt();
			cMusic.iExtraPrice_1 	= pSerializer.DeserializeInt()	;
			cMusic.extraBuyType_2 	= (eExtraBuyType)pSerializer.DeserializeInt();
			cMusic.iExtraPrice_2 	= pSerializer.DeserializeInt()	;
			cMusic.iMusicVersion 	= pSerializer.DeserializeInt()	;

			cMusic.fBPM				= pSerializer.DeserializeFloat();
			cMusic.strCDNPath		= pSerializer.DeserializeString();
			cMusic.strBGAPath		= pSerializer.DeserializeString();
			cMusic.bUseMovie		= pSerializer.DeserializeBool();
			cMusic.iMovieTiming		= pSerializer.DeserializeInt();
			cMusic.musicTrackType 	= (eMusicTrackType)pSerializer.DeserializeInt();
			cMusic.noteFileType 	= (eNoteFileType)pSerializer.DeserializeInt();

			cMusic.bNewStatus 		= pSerializer.DeserializeBool()	;
			cMusic.iUpdateTime		= pSerializer.DeserializeInt()	;
			cMusic.iBGAOpacity		= pSerializer.DeserializeInt()	;
			// strBGAName is not in the blob; it is rebuilt here from the three fields just read.
			cMusic.strBGAName		= GetBGAName(cMusic.strCDNPath, cMusic.strBGAPath, cMusic.bUseMovie);

			cMusic.iProductID 		= pSerializer.DeserializeInt()	;
			cMusic.productType 		= (eProductType)pSerializer.DeserializeInt();
			cMusic.strProductName 	= pSerializer.DeserializeString();
			cMusic.strStoreName 	= pSerializer.DeserializeString();
			cMusic.strIAPID 		= pSerializer.DeserializeString();
			cMusic.fIAPPrice 		= pSerializer.DeserializeFloat();
			cMusic.fPrevIAPPrice	= pSerializer.DeserializeFloat();
			cMusic.strUIIAPPrice 	= pSerializer.DeserializeString();
			cMusic.strUIPrevIAPPrice= pSerializer.DeserializeString();
			cMusic.strUICurrency	= pSerializer.DeserializeString();
			cMusic.strImage 		= pSerializer.DeserializeString();
			cMusic.strThumbnail 	= pSerializer.DeserializeString();
			cMusic.strMainDescription = pSerializer.DeserializeString();

			AddMusicData(cMusic.iMusicIndex, cMusic);
		}

		return true;
	}

	/// <summary>
	/// Serializes the whole table for LoadBytesTable. If the table is empty, it first tries LoadDB
	/// with the table's file name, and it returns null if that still yields no songs.
	/// bExistsMusicFile, bExistsBGAFile, bMySongNewStatus and strBGAName are not part of the
	/// layout.
	/// </summary>
	public override byte[] GetBytesTable()
	{
		if (m_dicMusicTable.Count == 0)
		{
			LoadDB(m_strFileName);
		}

		if (m_dicMusicTable.Count == 0)
		{
			return null;
		}

		UnitySerializer pSerializer = new UnitySerializer();

		// The count leads so the reader knows how many records follow.
		pSerializer.Serialize(m_dicMusicTable.Count);

		foreach (KeyValuePair<int, MusicData> kvp in m_dicMusicTable)
		{
			pSerializer.Serialize(kvp.Value.iMusicIndex)	;
			pSerializer.Serialize(kvp.Value.iAlbumIndex)	;
			pSerializer.Serialize(kvp.Value.iGenre)			;
			pSerializer.Serialize(kvp.Value.iDifficulty_1)	;
			pSerializer.Serialize(kvp.Value.iDifficulty_2)	;
			pSerializer.Serialize(kvp.Value.iDifficulty_3)	;
			pSerializer.Serialize(kvp.Value.iDifficulty_4)	;
			pSerializer.Serialize(kvp.Value.iPurchaseLinkType);
			pSerializer.Serialize(kvp.Value.iUseCreditCount);
			pSerializer.Serialize((int)kvp.Value.goodsBuyType);
			pSerializer.Serialize((int)kvp.Value.musicLoadType);
			pSerializer.Serialize(kvp.Value.bBuyAD);
			pSerializer.Serialize(kvp.Value.fPrice);
			pSerializer.Serialize(kvp.Value.bIsExtra);
			pSerializer.Serialize((int)kvp.Value.extraBuyType_1);
			pSerializer.Serialize(kvp.Value.iExtraPrice_1);
			pSerializer.Serialize((int)kvp.Value.extraBuyType_2);
			pSerializer.Serialize(kvp.Value.iExtraPrice_2);
			pSerializer.Serialize(kvp.Value.iMusicVersion);

			pSerializer.Serialize(kvp.Value.fBPM);
			pSerializer.Serialize(kvp.Value.strCDNPath);
			pSerializer.Serialize(kvp.Value.strBGAPath);
			pSerializer.Serialize(kvp.Value.bUseMovie);
			pSerializer.Serialize(kvp.Value.iMovieTiming);
			pSerializer.Serialize((int)kvp.Value.musicTrackType);
			pSerializer.Serialize((int)kvp.Value.noteFileType);

			pSerializer.Serialize(kvp.Value.bNewStatus);
			pSerializer.Serialize(kvp.Value.iUpdateTime);
			pSerializer.Serialize(kvp.Value.iBGAOpacity);

			pSerializer.Serialize(kvp.Value.iProductID);
			pSerializer.Serialize((int)kvp.Value.productType);
			pSerializer.Serialize(kvp.Value.strProductName);
			pSerializer.Serialize(kvp.Value.strStoreName);
			pSerializer.Serialize(kvp.Value.strIAPID);
			pSerializer.Serialize(kvp.Value.fIAPPrice);
			pSerializer.Serialize(kvp.Value.fPrevIAPPrice);
			pSerializer.Serialize(kvp.Value.strUIIAPPrice);
			pSerializer.Serialize(kvp.Value.strUIPrevIAPPrice);
			pSerializer.Serialize(kvp.Value.strUICurrency);
			pSerializer.Serialize(kvp.Value.strImage);
			pSerializer.Serialize(kvp.Value.strThumbnail);
			pSerializer.Serialize(kvp.Value.strMainDescription);
		}
		
		return pSerializer.ByteArray;
	}


	/// <summary>
	/// Rebuilds the table from the server list, then saves it once with SaveTable. A null list
	/// returns false and leaves the table as it was. An empty list clears the table, saves it and
	/// still returns true.
	/// </summary>
	public bool LoadServerData(List<music.getMusicListRetDataInfo> _listgetMusicListRetDataInfo)
	{
		if (_listgetMusicListRetDataInfo == null)
		{
			return false;
		}

		// A shallow copy taken before clearing. It is used below to carry each surviving song's
		// file-existence flags over to its new entry.
		Dictionary<int, MusicData> pOldMusicTable = new Dictionary<int, MusicData>(m_dicMusicTable);

		m_dicMusicTable.Clear();

		music.getMusicListRetDataInfo cMusicRetData = null;
		for (int k = 0; k < _listgetMusicListRetDataInfo.Count; k++)
		{
			cMusicRetData = _listgetMusicListRetDataInfo[k];

			MusicData cMusic = new MusicData();
			cMusic.iMusicIndex 		= cMusicRetData.Music_idx		;
			cMusic.iAlbumIndex 		= cMusicRetData.Album_idx		;
			cMusic.iGenre 			= cMusicRetData.Genre_idx		;
			cMusic.iDifficulty_1	= cMusicRetData.Difficulty1		;
			cMusic.iDifficulty_2	= cMusicRetData.Difficulty2		;
			cMusic.iDifficulty_3	= cMusicRetData.Difficulty3		;
			cMusic.iDifficulty_4	= cMusicRetData.Difficulty4		;
			cMusic.iPurchaseLinkType= cMusicRetData.Purchaselink_type;
			cMusic.iUseCreditCount 	= cMusicRetData.Credit_cnt		;
			// A Buy_type of 0 defers to Free_type: Free_type 0 gives OriginPrice and 1 gives Free,
			// while any other Free_type leaves 0 and casts it as is. For example, Buy_type 0 with
			// Free_type 1 yields eGoodsBuyType.Free, and Buy_type 3 is used directly whatever
			// Free_type is.
			int iGoodsBuyType = cMusicRetData.Buy_type;
			if (iGoodsBuyType == 0)
			{
				switch (cMusicRetData.Free_type)
				{
					case 0:	iGoodsBuyType = (int)eGoodsBuyType.OriginPrice;	break;
					case 1:	iGoodsBuyType = (int)eGoodsBuyType.Free;	break;
				}
			}
			cMusic.goodsBuyType 	= (eGoodsBuyType)iGoodsBuyType;
			// The same Free_type value that can choose the buy type above also sets the load type.
			cMusic.musicLoadType 	= (eMusicLoadType)cMusicRetData.Free_type;
			cMusic.bBuyAD 			= (cMusicRetData.Buy_ad == 0) ? false : true;
			cMusic.fPrice			= (float)cMusicRetData.Price;
			cMusic.bIsExtra 		= (cMusicRetData.Is_extra == 0) ? false : true;
			cMusic.extraBuyType_1 	= (eExtraBuyType)cMusicRetData.Extra_buy_type1;
			cMusic.iExtraPrice_1 	= (int)cMusicRetData.Extra_price1;
			cMusic.extraBuyType_2  	= (eExtraBuyType)cMusicRetData.Extra_buy_type2;
			cMusic.iExtraPrice_2  	= (int)cMusicRetData.Extra_price2;
			cMusic.iMusicVersion 	= cMusicRetData.Music_ver		;

			cMusic.fBPM				= (float)cMusicRetData.Bpm		;
			cMusic.strCDNPath		= cMusicRetData.Cdn_dir			;
			// A null BGA path becomes empty, so GetBGAName treats it as unset.
			cMusic.strBGAPath		= (cMusicRetData.Bga_path != null) ? cMusicRetData.Bga_path : string.Empty;
			cMusic.bUseMovie		= (cMusicRetData.Use_movie == 0) ? false : true;
			cMusic.iMovieTiming		= cMusicRetData.Movie_timing	;
			cMusic.musicTrackType 	= (eMusicTrackType)cMusicRetData.Track_type;
			cMusic.noteFileType 	= (eNoteFileType)cMusicRetData.File_type;


			cMusic.bNewStatus 		= (cMusicRetData.New_status == 0) ? false : true;
			cMusic.iUpdateTime		= cMusicRetData.Update_time		;
			cMusic.iBGAOpacity		= cMusicRetData.Bg_opacity		;
			cMusic.strBGAName		= GetBGAName(cMusic.strCDNPath, cMusic.strBGAPath, cMusic.bUseMovie);

			// Only these two flags carry over from the earlier entry with the same index. A song
			// new to the list keeps the values a fresh MusicData has.
			if (pOldMusicTable.ContainsKey(cMusic.iMusicIndex))
			{
				cMusic.bExistsMusicFile = pOldMusicTable[cMusic.iMusicIndex].bExistsMusicFile;
				cMusic.bExistsBGAFile 	= pOldMusicTable[cMusic.iMusicIndex].bExistsBGAFile;
			}

			// Product fields come from the Music_product_aos block. A null or empty string falls
			// back to "none", or to "0" for the two display prices.
			if (cMusicRetData.Music_product_aos != null)
			{
				cMusic.iProductID 		= cMusicRetData.Music_product_aos.Product_id;
				cMusic.productType 		= (eProductType)cMusicRetData.Music_product_aos.Product_type;
				cMusic.strProductName 	= (!string.IsNullOrEmpty(cMusicRetData.Music_product_aos.Product_name)) 	? cMusicRetData.Music_product_aos.Product_name : "none"		;
				cMusic.strStoreName 	= (!string.IsNullOrEmpty(cMusicRetData.Music_product_aos.Store_name)) 	? cMusicRetData.Music_product_aos.Store_name   : "none"		;
				cMusic.strIAPID 		= (!string.IsNullOrEmpty(cMusicRetData.Music_product_aos.IapID)) 		? cMusicRetData.Music_product_aos.IapID 	   : "none"		;
				cMusic.fIAPPrice 		= (float)cMusicRetData.Music_product_aos.Price;
				cMusic.fPrevIAPPrice 	= (float)cMusicRetData.Music_product_aos.Prev_price;
				cMusic.strUIIAPPrice 	= (!string.IsNullOrEmpty(cMusicRetData.Music_product_aos.Price_str)) 		? cMusicRetData.Music_product_aos.Price_str 	: "0"			;
				cMusic.strUIPrevIAPPrice= (!string.IsNullOrEmpty(cMusicRetData.Music_product_aos.Prev_price_str)) 	? cMusicRetData.Music_product_aos.Prev_price_str: "0"			;
				cMusic.strUICurrency 	= (!string.IsNullOrEmpty(cMusicRetData.Music_product_aos.Currency)) 		? cMusicRetData.Music_product_aos.Currency 		: "none"		;
				cMusic.strImage 		= (!string.IsNullOrEmpty(cMusicRetData.Music_product_aos.Image)) 		? cMusicRetData.Music_product_aos.Image 		: "none"		;
				cMusic.strThumbnail 	= (!string.IsNullOrEmpty(cMusicRetData.Music_product_aos.Thumbnail)) 	? cMusicRetData.Music_product_aos.Thumbnail 	: "none"		;
				cMusic.strMainDescription= (!string.IsNullOrEmpty(cMusicRetData.Music_product_aos.Main_desc)) 	? cMusicRetData.Music_product_aos.Main_desc 	: "none"		;
			}
			else
			{
				// Without a product block, every product field gets a fixed placeholder, with the
				// Single product type and USD as display currency.
				cMusic.iProductID 		= 0;
				cMusic.productType 		= eProductType.Single	;
				cMusic.strProductName 	= "none";
				cMusic.strStoreName 	= "none";
				cMusic.strIAPID 		= "none";
				cMusic.fIAPPrice 		= 0;
				cMusic.fPrevIAPPrice 	= 0;
				cMusic.strUIIAPPrice 	= "0";
				cMusic.strUIPrevIAPPrice= "0";
				cMusic.strUICurrency 	= "USD";
				cMusic.strImage 		= "none";
				cMusic.strThumbnail 	= "none";
				cMusic.strMainDescription = "none";
			}

			AddMusicData(cMusic.iMusicIndex, cMusic);

		}

		SaveTable();
		return true;
	}

	/// <summary>
	/// Picks the background name. For a movie song, a non-empty strBGAPath is used as is, and an
	/// empty one becomes the BGA prefix followed by the CDN path. Every non-movie song gets
	/// TsPath.m_strCommonBGAName. For example, a movie song with CDN path "abc" and an empty BGA
	/// path gets the BGA prefix plus "abc".
	/// </summary>
	private string GetBGAName(string _strCDNPath, string _strBGAPath, bool _bUseMovie)
	{
		string strBGAName = _strBGAPath;

		if (true == _bUseMovie)
		{
			if (string.IsNullOrEmpty(strBGAName) == true)
			{
				strBGAName = string.Format("{0}{1}", TsPath.GetPrefixInMusic(TsMusicAssetType.BGA), _strCDNPath);
			}
		}
		else
		{
			strBGAName = string.Format("{0}", TsPath.m_strCommonBGAName);
		}

		return strBGAName;
	}

	private void SaveTable()
	{
		SGT.Data.SaveTable_PlayerPrefs(TsDataManagerSGT.eKey.Key_MusicTable);
	}

	/// <summary>
	/// Inserts or replaces by index; assigning through the indexer does not throw on a duplicate
	/// key.
	/// </summary>
	public void AddMusicData(int _iMusicIndex, MusicData _cMusic)
	{
		m_dicMusicTable[_iMusicIndex] = _cMusic;
	}

	/// <summary>
	/// Returns null for an unknown index, so callers must check before using the result.
	/// </summary>
	public MusicData GetMusicData(int _iMusicIndex)
	{
		if (m_dicMusicTable.ContainsKey(_iMusicIndex) == false)
		{
			return null;
		}

		return m_dicMusicTable[_iMusicIndex];
	}

	/// <summary>
	/// Returns 0 for an unknown index, the same as a song whose credit count is 0.
	/// </summary>
	public int GetUseCreditCount(int _iMusicIndex)
	{
		if (m_dicMusicTable.ContainsKey(_iMusicIndex) == false)
		{
			return 0;
		}
		
		return m_dicMusicTable[_iMusicIndex].iUseCreditCount;
	}

	/// <summary>
	/// Stops at the first song with bMySongNewStatus set. That is the flag toggled by
	/// ActivateMySongNewStatus, not the server-loaded bNewStatus.
	/// </summary>
	public bool HasNewStatus()
	{
		var iter_MusicData = m_dicMusicTable.GetEnumerator();
		
		while (iter_MusicData.MoveNext())
		{
			if (iter_MusicData.Current.Value.bMySongNewStatus == true)
			{
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Sets the flag and saves the whole table immediately. An unknown index only logs a warning
	/// and saves nothing.
	/// </summary>
	public void ActivateMySongNewStatus(int _iMusicIndex, bool _bActive = true)
	{
		if (m_dicMusicTable.ContainsKey(_iMusicIndex) == false)
		{
			Debug.LogWarningFormat("not contains");
			return;
		}
		
		m_dicMusicTable[_iMusicIndex].bMySongNewStatus = _bActive;
		SaveTable();
	}

	/// <summary>
	/// A song counts as having the extra pattern when its fourth difficulty is nonzero.
	/// </summary>
	public bool IsHaveExtraPattern(int _iMusicIndex)
	{
		if (m_dicMusicTable.ContainsKey(_iMusicIndex) == false)
		{
			return false;
		}

		return (m_dicMusicTable[_iMusicIndex].iDifficulty_4 == 0) ? false : true;
	}

	/// <summary>
	/// Unknown indices return eGoodsBuyType.Default.
	/// </summary>
	public eGoodsBuyType GetGoodsBuyType(int _iMusicIndex)
	{
		if (m_dicMusicTable.ContainsKey(_iMusicIndex) == false)
		{
			return eGoodsBuyType.Default;
		}
		
		return m_dicMusicTable[_iMusicIndex].goodsBuyType;
	}

	/// <summary>
	/// Reports the flag last set by a check or by ConfirmMusicFile; it does not probe storage
	/// itself. Unknown indices give false.
	/// </summary>
	public bool HasMusicFile(int _iMusicIndex)
	{
		if (m_dicMusicTable.ContainsKey(_iMusicIndex) == false)
		{
			return false;
		}

		return m_dicMusicTable[_iMusicIndex].bExistsMusicFile;
	}

	public bool HasBGAFile(int _iMusicIndex)
	{
		if (m_dicMusicTable.ContainsKey(_iMusicIndex) == false)
		{
			return false;
		}
		
		return m_dicMusicTable[_iMusicIndex].bExistsBGAFile;
	}

	public void ConfirmMusicFile(int _iMusicIndex, bool _bExists)
	{
		if (m_dicMusicTable.ContainsKey(_iMusicIndex) == false)
		{
			return;
		}

		m_dicMusicTable[_iMusicIndex].bExistsMusicFile = _bExists;
	}

	/// <summary>
	/// Only movie songs take the flag. For songs on the common BGA the call has no effect, so their
	/// flag changes only through the BGA checks.
	/// </summary>
	public void ConfirmBGAFile(int _iMusicIndex, bool _bExists)
	{
		if (m_dicMusicTable.ContainsKey(_iMusicIndex) == false)
		{
			return;
		}

		if (m_dicMusicTable[_iMusicIndex].bUseMovie)
		{
			m_dicMusicTable[_iMusicIndex].bExistsBGAFile = _bExists;
		}
	}

	/// <summary>
	/// Synchronous pass over every song. Local songs are marked present without probing, and others
	/// are checked through ExistsMusicPlayData. It runs only while m_bInitialize_CheckMusicFile is
	/// false and sets it afterwards, so later calls do nothing until Initialize.
	/// </summary>
	public void CheckAllMusicFile()
	{
		if (m_bInitialize_CheckMusicFile == true)
		{
			return;
		}

		int iMusicIndex = 0;
		MusicData cMusicData = null;

		foreach (KeyValuePair<int, MusicData> kvp in m_dicMusicTable)
		{
			iMusicIndex = kvp.Value.iMusicIndex;
			cMusicData = kvp.Value;

			if (cMusicData == null)
			{
				continue;
			}

			if (cMusicData.musicLoadType == eMusicLoadType.Local)
			{
				kvp.Value.bExistsMusicFile = true	;
			}
			else if (SGT.File.ExistsMusicPlayData(ref cMusicData) == true)
			{
				kvp.Value.bExistsMusicFile = true	;
			}
			else
			{
				kvp.Value.bExistsMusicFile = false	;
			}
		}

		m_bInitialize_CheckMusicFile = true;
	}

	/// <summary>
	/// Coroutine form of the music pass. It hands each song to CheckMusicFileCoroutine, so under
	/// Unity each song takes at least one frame. The done flag is set only after the loop ends, so
	/// a pass stopped early runs again in full next time. The table must not change while this
	/// runs, since the foreach enumerator throws once its dictionary is modified.
	/// </summary>
	public System.Collections.IEnumerator CheckAllMusicFileCoroutine()
	{
		if (m_bInitialize_CheckMusicFile == true)
		{
			yield break;
		}
		
		int iMusicIndex = 0;
		MusicData cMusicData = null;

		foreach (KeyValuePair<int, MusicData> kvp in m_dicMusicTable)
		{
			iMusicIndex = kvp.Value.iMusicIndex;
			cMusicData = kvp.Value;
			
			if (cMusicData == null)	continue;

			yield return CheckMusicFileCoroutine(iMusicIndex);
		}

		m_bInitialize_CheckMusicFile = true;
	}

	/// <summary>
	/// Unlike CheckAllMusicFile, this checks a non-local song with ExistsMusicAllType. When that
	/// fails but ExistsMusicAnyOne still finds some of the song's files, those files are deleted
	/// and the song is marked missing.
	/// </summary>
	public System.Collections.IEnumerator CheckMusicFileCoroutine(int _iMusicIndex)
	{
		if (m_dicMusicTable.ContainsKey(_iMusicIndex) == false)
		{
			yield break;
		}

		MusicData cMusicData = m_dicMusicTable[_iMusicIndex];
		if (cMusicData == null)
		{
			yield break;
		}

		if (cMusicData.musicLoadType == eMusicLoadType.Local)
		{
			m_dicMusicTable[_iMusicIndex].bExistsMusicFile = true	;
		}
		else if (SGT.File.ExistsMusicAllType(ref cMusicData) == true)
		{
			m_dicMusicTable[_iMusicIndex].bExistsMusicFile = true	;
		}
		else if (SGT.File.ExistsMusicAnyOne(cMusicData.strCDNPath) == true)
		{
			// Both the deleting path and the final else leave the song marked missing; only this
			// one removes files first.
			SGT.File.DeleteMusic(cMusicData.strCDNPath);
			m_dicMusicTable[_iMusicIndex].bExistsMusicFile = false	;
		}
		else
		{
			m_dicMusicTable[_iMusicIndex].bExistsMusicFile = false	;
		}

		// Yields one frame after the check, so a pass over many songs is spread across frames.
		yield return null;
	}

	/// <summary>
	/// Movie songs are checked against their own file under the music bundle type, using
	/// strCDNPath. Every other song checks the shared common BGA under the bga bundle type. Outside
	/// offline mode the file must both exist and pass IsValidDownloadFile; offline, existence alone
	/// is enough.
	/// </summary>
	public void CheckBGAFile(int _iMusicIndex)
	{
		if (m_dicMusicTable.ContainsKey(_iMusicIndex) == false)
		{
			return;
		}

		MusicData cMusicData = m_dicMusicTable[_iMusicIndex];
		if (cMusicData == null)
		{
			return;
		}

		bool bExistsBGAFile = false;
		if (m_dicMusicTable[_iMusicIndex].bUseMovie)
		{
			bExistsBGAFile = SGT.File.ExistsFile(m_dicMusicTable[_iMusicIndex].strCDNPath, eAssetBundleType.music, TsMusicAssetType.BGA);
			if (SGT.Global.UseOfflineMode == false)
			{
				// With &=, the stored result is true only if both the existence check and the
				// validity check succeed.
				bExistsBGAFile &= TsUtil.IsValidDownloadFile(m_dicMusicTable[_iMusicIndex].strCDNPath, eAssetBundleType.music, TsMusicAssetType.BGA);
			}
			m_dicMusicTable[_iMusicIndex].bExistsBGAFile = bExistsBGAFile;
		}
		else
		{
			bExistsBGAFile = SGT.File.ExistsFile(TsPath.m_strCommonBGAName, eAssetBundleType.bga, TsMusicAssetType.BGA);
			if (SGT.Global.UseOfflineMode == false)
			{
				bExistsBGAFile &= TsUtil.IsValidDownloadFile(TsPath.m_strCommonBGAName, eAssetBundleType.bga, TsMusicAssetType.BGA);
			}
			m_dicMusicTable[_iMusicIndex].bExistsBGAFile = bExistsBGAFile;
		}
	}

	/// <summary>
	/// Runs CheckBGAFile for every song once, then sets m_bInitialize_CheckBGAFile, so repeat calls
	/// return at once until Initialize.
	/// </summary>
	public void CheckAllBGAFile()
	{
		if (m_bInitialize_CheckBGAFile == true)
		{
			return;
		}
		
		int iMusicIndex = 0;
		MusicData cMusicData = null;
		
		foreach (KeyValuePair<int, MusicData> kvp in m_dicMusicTable)
		{
			iMusicIndex = kvp.Value.iMusicIndex;
			cMusicData = kvp.Value;
			
			if (cMusicData == null)	continue;

			CheckBGAFile(cMusicData.iMusicIndex);
		}
		
		m_bInitialize_CheckBGAFile = true;
	}

	/// <summary>
	/// Same checks and results as CheckBGAFile, followed by a one-frame yield.
	/// </summary>
	public System.Collections.IEnumerator CheckBGAFileCoroutine(int _iMusicIndex)
	{
		if (m_dicMusicTable.ContainsKey(_iMusicIndex) == false)
		{
			yield break;
		}
		
		MusicData cMusicData = m_dicMusicTable[_iMusicIndex];
		if (cMusicData == null)
		{
			yield break;
		}
		
		bool bExistsBGAFile = false;
		if (m_dicMusicTable[_iMusicIndex].bUseMovie)
		{
			bExistsBGAFile = SGT.File.ExistsFile(m_dicMusicTable[_iMusicIndex].strCDNPath, eAssetBundleType.music, TsMusicAssetType.BGA);
			if (SGT.Global.UseOfflineMode == false)
			{
				bExistsBGAFile &= TsUtil.IsValidDownloadFile(m_dicMusicTable[_iMusicIndex].strCDNPath, eAssetBundleType.music, TsMusicAssetType.BGA);
			}
			m_dicMusicTable[_iMusicIndex].bExistsBGAFile = bExistsBGAFile;
		}
		else
		{
			bExistsBGAFile = SGT.File.ExistsFile(TsPath.m_strCommonBGAName, eAssetBundleType.bga, TsMusicAssetType.BGA);
			if (SGT.Global.UseOfflineMode == false)
			{
				bExistsBGAFile &= TsUtil.IsValidDownloadFile(TsPath.m_strCommonBGAName, eAssetBundleType.bga, TsMusicAssetType.BGA);
			}
			m_dicMusicTable[_iMusicIndex].bExistsBGAFile = bExistsBGAFile;
		}
		
		yield return null;
	}

	/// <summary>
	/// Coroutine pass over all songs through CheckBGAFileCoroutine. As with the music pass, the
	/// done flag is set only if the loop completes, and the table must stay unchanged while it
	/// runs.
	/// </summary>
	public System.Collections.IEnumerator CheckAllBGAFileCoroutine()
	{
		if (m_bInitialize_CheckBGAFile == true)
		{
			yield break;
		}
		
		int iMusicIndex = 0;
		MusicData cMusicData = null;
		
		foreach (KeyValuePair<int, MusicData> kvp in m_dicMusicTable)
		{
			iMusicIndex = kvp.Value.iMusicIndex;
			cMusicData = kvp.Value;
			
			if (cMusicData == null)	continue;
			
			yield return CheckBGAFileCoroutine(iMusicIndex);
		}
		
		m_bInitialize_CheckBGAFile = true;
	}
}
