/*
 * Keeps the player's per-song records in one dictionary keyed by music index. Each record holds
 * best scores, complete grades, combo grades and play counts for four difficulty slots in single
 * and multi play, plus purchase, expiration, download-order, favorite and file-present fields. The
 * table is filled from one of three sources: SQLite rows, a byte blob that mirrors GetBytesTable,
 * or the server login reply, which replaces every entry. Game results and the purchase and
 * registration paths then change entries in place, and most of them end with SaveTable so the
 * change is persisted through the data manager. Read helpers map an eDifficulty to slot 1 to 4 and
 * total medals, play counts and download order across all entries, while every load path
 * recomputes file presence through the shared MusicTable lookup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Derives from TsBaseTable and overrides its initialize, load-check and load/save hooks;
/// m_strFileName, GetIntFromSQL, GetStrFromSQL and LoadDB used below are inherited, not declared
/// here.
/// </summary>
public class UserMusicTable : TsBaseTable
{
	#region Variables
	/// <summary>
	/// Fetched on first use by HasMusicFile and refetched by both CheckHasAllMusicFile variants;
	/// used to look up static song data by music index.
	/// </summary>
	private MusicTable						m_cMusicTable;
	/// <summary>
	/// Scratch slot overwritten by each HasMusicFile call and passed by ref to the file check; no
	/// other member reads it between calls.
	/// </summary>
	private MusicData						m_cMusicData;

	/// <summary>
	/// Entries are objects changed in place through the indexer, so anyone holding an entry from
	/// DicUserMusicTable or GetUserMusicData sees later updates and can change the table without
	/// SaveTable being called.
	/// </summary>
	private Dictionary<int, UserMusicData>	m_dicUserMusicTable = new Dictionary<int, UserMusicData>();
	/// <summary>
	/// Accumulator shared by both public ComputeMyMedals overloads; each call zeroes its counters
	/// first, so totals never carry over between calls.
	/// </summary>
	private TotalMedals						m_cTotalMedals = new TotalMedals();
	#endregion

	public UserMusicTable()
	{
		// File name passed to the inherited LoadDB when GetBytesTable finds the table empty.
		m_strFileName = "UserMusic";
	}

	public Dictionary<int, UserMusicData> DicUserMusicTable
	{
		// Hands out the live dictionary, not a copy; inserting through it skips AddUserMusicData's
		// merge rules and every SaveTable call.
		get { return m_dicUserMusicTable; }
	}

	public override void Initialize()
	{
		if (m_dicUserMusicTable != null)
		{
			// Clear keeps the same dictionary instance, so references already taken from
			// DicUserMusicTable stay valid and see the empty table.
			m_dicUserMusicTable.Clear();
		}
	}

	public override bool IsLoadTable()
	{
		// Reports loaded as soon as one entry exists; a player with no song records reads as not
		// loaded.
		return false == (0 == m_dicUserMusicTable.Count);
	}

	public override bool IsLocalOnlyLoadTable ()
	{
		// Always true, marking this table as loaded only from local sources for the base loading
		// logic.
		return true;
	}

	// 파일로부터 Load
	public override bool? LoadDBTable(SQLiteQuery pTable, string strTableName)
	{
		// A null query returns false. Otherwise every remaining row is read and merged into the
		// current dictionary without clearing it first, so a row whose index already exists goes
		// through AddUserMusicData's repeat branch instead of replacing the entry. Returns true
		// once all rows are consumed.
		if (pTable == null)
		{
			return false;
		}

		while (pTable.Step())
		{
			UserMusicData pMusicData = new UserMusicData();

			// Column names are the eUserMusicDataType member names, so renaming an enum member
			// changes which SQLite column is read.
			pMusicData.iUserMusicIndex		= GetIntFromSQL(eUserMusicDataType.i_MusicIndex.ToString());
			pMusicData.iMusicScore_1		= GetIntFromSQL(eUserMusicDataType.i_MusicScore_1.ToString());
			pMusicData.iMusicScore_2		= GetIntFromSQL(eUserMusicDataType.i_MusicScore_2.ToString());
			pMusicData.iMusicScore_3		= GetIntFromSQL(eUserMusicDataType.i_MusicScore_3.ToString());
			pMusicData.iMusicScore_4		= GetIntFromSQL(eUserMusicDataType.i_MusicScore_4.ToString());

			// Grades are cast straight from stored integers, so the enum numbering must stay the
			// same as when the rows were written.
			pMusicData.eMusicCompleteGrade_1 = (eGrade)GetIntFromSQL(eUserMusicDataType.i_MusicCompleteGrade_1.ToString());
			pMusicData.eMusicCompleteGrade_2 = (eGrade)GetIntFromSQL(eUserMusicDataType.i_MusicCompleteGrade_2.ToString());
			pMusicData.eMusicCompleteGrade_3 = (eGrade)GetIntFromSQL(eUserMusicDataType.i_MusicCompleteGrade_3.ToString());
			pMusicData.eMusicCompleteGrade_4 = (eGrade)GetIntFromSQL(eUserMusicDataType.i_MusicCompleteGrade_4.ToString());
			pMusicData.eMusicComboGrade_1	= (eComboGrade)GetIntFromSQL(eUserMusicDataType.i_MusicComboGrade_1.ToString());
			pMusicData.eMusicComboGrade_2	= (eComboGrade)GetIntFromSQL(eUserMusicDataType.i_MusicComboGrade_2.ToString());
			pMusicData.eMusicComboGrade_3	= (eComboGrade)GetIntFromSQL(eUserMusicDataType.i_MusicComboGrade_3.ToString());
			pMusicData.eMusicComboGrade_4	= (eComboGrade)GetIntFromSQL(eUserMusicDataType.i_MusicComboGrade_4.ToString());
			pMusicData.iPlayCount_1			= GetIntFromSQL(eUserMusicDataType.i_PlayCount_1.ToString());
			pMusicData.iPlayCount_2			= GetIntFromSQL(eUserMusicDataType.i_PlayCount_2.ToString());
			pMusicData.iPlayCount_3			= GetIntFromSQL(eUserMusicDataType.i_PlayCount_3.ToString());
			pMusicData.iPlayCount_4			= GetIntFromSQL(eUserMusicDataType.i_PlayCount_4.ToString());
			
			pMusicData.iMultiMusicScore_1		= GetIntFromSQL(eUserMusicDataType.i_MultiMusicScore_1.ToString());
			pMusicData.iMultiMusicScore_2		= GetIntFromSQL(eUserMusicDataType.i_MultiMusicScore_2.ToString());
			pMusicData.iMultiMusicScore_3		= GetIntFromSQL(eUserMusicDataType.i_MultiMusicScore_3.ToString());
			pMusicData.iMultiMusicScore_4		= GetIntFromSQL(eUserMusicDataType.i_MultiMusicScore_4.ToString());

			pMusicData.eMultiMusicComboGrade_1		= (eComboGrade)GetIntFromSQL(eUserMusicDataType.i_MultiMusicComboGrade_1.ToString());
			pMusicData.eMultiMusicComboGrade_2		= (eComboGrade)GetIntFromSQL(eUserMusicDataType.i_MultiMusicComboGrade_2.ToString());
			pMusicData.eMultiMusicComboGrade_3		= (eComboGrade)GetIntFromSQL(eUserMusicDataType.i_MultiMusicComboGrade_3.ToString());
			pMusicData.eMultiMusicComboGrade_4		= (eComboGrade)GetIntFromSQL(eUserMusicDataType.i_MultiMusicComboGrade_4.ToString());
			pMusicData.iMultiPlayCount_1				= GetIntFromSQL(eUserMusicDataType.i_MultiPlayCount_1.ToString());
			pMusicData.iMultiPlayCount_2				= GetIntFromSQL(eUserMusicDataType.i_MultiPlayCount_2.ToString());
			pMusicData.iMultiPlayCount_3				= GetIntFromSQL(eUserMusicDataType.i_MultiPlayCount_3.ToString());
			pMusicData.iMultiPlayCount_4				= GetIntFromSQL(eUserMusicDataType.i_MultiPlayCount_4.ToString());

			pMusicData.purchaseType = (ePurchaseType)GetIntFromSQL(eUserMusicDataType.i_PurchaseType.ToString());
			// Integer columns become flags by treating 0 as false and any other value, such as 1
			// or -1, as true.
			pMusicData.bIsHaveExtra = (0 == GetIntFromSQL(eUserMusicDataType.i_IsHaveExtra.ToString())) ? false : true;
			pMusicData.strExpirationTime = GetStrFromSQL(eUserMusicDataType.s_ExpirationTime.ToString());
			pMusicData.bLocalBuyMusic = (0 == GetIntFromSQL(eUserMusicDataType.i_LocalBuyMusic.ToString())) ? false : true;
			pMusicData.iBuyTimeIndex = GetIntFromSQL(eUserMusicDataType.i_BuyTimeIndex.ToString());
			pMusicData.iDownloadIndex = GetIntFromSQL(eUserMusicDataType.i_DownloadIndex.ToString());
			pMusicData.bFavorite = (0 == GetIntFromSQL(eUserMusicDataType.i_Favorite.ToString())) ? false : true;
			pMusicData.bHasMusicFile = (0 == GetIntFromSQL(eUserMusicDataType.i_HasMusicFile.ToString())) ? false : true;
			// The stored column value is replaced by a live check through HasMusicFile, so what
			// was saved never decides the loaded flag.
			pMusicData.bHasMusicFile = HasMusicFile(pMusicData.iUserMusicIndex);

			// Keyed by the row's own music index; see AddUserMusicData for what happens when an
			// index repeats.
			AddUserMusicData(pMusicData.iUserMusicIndex, pMusicData);
		}

		return true;
	}

	// Bytes로 구성된 데이터로부터 Load
	public override bool? LoadBytesTable(byte[] arrBytes)
	{
		// Null or empty input returns false and leaves the current entries untouched; any other
		// input clears the table before reading.
		if (arrBytes == null)
		{
			return false;
		}
		if (arrBytes.Length <= 0)
		{
			return false;
		}

		// The blob must be laid out exactly as GetBytesTable writes it: an int count, then for
		// each entry 32 ints, 4 bools and 1 string in the fixed order below. Reading one field out
		// of order shifts every later value.
		UnitySerializer pSerializer = new UnitySerializer(arrBytes);

		m_dicUserMusicTable.Clear();

		// A count of 0 or below skips the loop and leaves an empty table, which IsLoadTable then
		// reports as not loaded, though this method still returns true.
		int iMusicCount = pSerializer.DeserializeInt();

		for (int i = 0; i < iMusicCount; i++)
		{
			UserMusicData pMusicData = new UserMusicData();

			pMusicData.iUserMusicIndex = pSerializer.DeserializeInt();
			pMusicData.iMusicScore_1 = pSerializer.DeserializeInt();
			pMusicData.iMusicScore_2 = pSerializer.DeserializeInt();
			pMusicData.iMusicScore_3 = pSerializer.DeserializeInt();
			pMusicData.iMusicScore_4 = pSerializer.DeserializeInt();

			pMusicData.eMusicCompleteGrade_1 = (eGrade)pSerializer.DeserializeInt();
			pMusicData.eMusicCompleteGrade_2 = (eGrade)pSerializer.DeserializeInt();
			pMusicData.eMusicCompleteGrade_3 = (eGrade)pSerializer.DeserializeInt();
			pMusicData.eMusicCompleteGrade_4 = (eGrade)pSerializer.DeserializeInt();
			pMusicData.eMusicComboGrade_1	= (eComboGrade)pSerializer.DeserializeInt();
			pMusicData.eMusicComboGrade_2	= (eComboGrade)pSerializer.DeserializeInt();
			pMusicData.eMusicComboGrade_3	= (eComboGrade)pSerializer.DeserializeInt();
			pMusicData.eMusicComboGrade_4	= (eComboGrade)pSerializer.DeserializeInt();
			pMusicData.iPlayCount_1			= pSerializer.DeserializeInt();
			pMusicData.iPlayCount_2			= pSerializer.DeserializeInt();
			pMusicData.iPlayCount_3			= pSerializer.DeserializeInt();
			pMusicData.iPlayCount_4			= pSerializer.DeserializeInt();
			
			pMusicData.iMultiMusicScore_1 = pSerializer.DeserializeInt();
			pMusicData.iMultiMusicScore_2 = pSerializer.DeserializeInt();
			pMusicData.iMultiMusicScore_3 = pSerializer.DeserializeInt();
			pMusicData.iMultiMusicScore_4 = pSerializer.DeserializeInt();

			pMusicData.eMultiMusicComboGrade_1	= (eComboGrade)pSerializer.DeserializeInt();
			pMusicData.eMultiMusicComboGrade_2	= (eComboGrade)pSerializer.DeserializeInt();
			pMusicData.eMultiMusicComboGrade_3	= (eComboGrade)pSerializer.DeserializeInt();
			pMusicData.eMultiMusicComboGrade_4	= (eComboGrade)pSerializer.DeserializeInt();
			pMusicData.iMultiPlayCount_1		= pSerializer.DeserializeInt();
			pMusicData.iMultiPlayCount_2		= pSerializer.DeserializeInt();
			pMusicData.iMultiPlayCount_3		= pSerializer.DeserializeInt();
			pMusicData.iMultiPlayCount_4		= pSerializer.DeserializeInt();

			pMusicData.purchaseType = (ePurchaseType)pSerializer.DeserializeInt();
			// Bools, strings and ints each have their own deserializer call; the type read at each
			// position has to match what GetBytesTable wrote there.
			pMusicData.bIsHaveExtra = pSerializer.DeserializeBool();
			pMusicData.strExpirationTime = pSerializer.DeserializeString();
			pMusicData.bLocalBuyMusic = pSerializer.DeserializeBool();
			pMusicData.iBuyTimeIndex = pSerializer.DeserializeInt();
			pMusicData.iDownloadIndex = pSerializer.DeserializeInt();
			pMusicData.bFavorite = pSerializer.DeserializeBool();
			pMusicData.bHasMusicFile = pSerializer.DeserializeBool();
			// As in LoadDBTable, the serialized file flag is discarded in favour of a live
			// HasMusicFile check.
			pMusicData.bHasMusicFile = HasMusicFile(pMusicData.iUserMusicIndex);

			// The table was cleared above, so the repeat branch of AddUserMusicData only runs if
			// the blob itself holds the same index twice.
			AddUserMusicData(pMusicData.iUserMusicIndex, pMusicData);
		}

		return true;
	}

	// 바이트로 변환
	public override byte[] GetBytesTable()
	{
		// An empty table first asks the inherited LoadDB to fill it from "UserMusic"; if it is
		// still empty the method returns null instead of a blob with a zero count.
		if (m_dicUserMusicTable.Count == 0)
		{
			LoadDB(m_strFileName);
		}

		if (m_dicUserMusicTable.Count == 0)
		{
			return null;
		}

		// The write order here is the format LoadBytesTable reads back; add, remove or reorder
		// fields in both methods together.
		UnitySerializer pSerializer = new UnitySerializer();

		// Written first so the reader knows how many records follow; it equals the number of
		// entries iterated below.
		pSerializer.Serialize(m_dicUserMusicTable.Count);

		foreach (KeyValuePair<int, UserMusicData> kvp in m_dicUserMusicTable)
		{
			pSerializer.Serialize(kvp.Value.iUserMusicIndex);
			pSerializer.Serialize(kvp.Value.iMusicScore_1);
			pSerializer.Serialize(kvp.Value.iMusicScore_2);
			pSerializer.Serialize(kvp.Value.iMusicScore_3);
			pSerializer.Serialize(kvp.Value.iMusicScore_4);

			// Enums are written as their int values, so changing an enum's numbers changes the
			// meaning of blobs saved earlier.
			pSerializer.Serialize((int)kvp.Value.eMusicCompleteGrade_1);
			pSerializer.Serialize((int)kvp.Value.eMusicCompleteGrade_2);
			pSerializer.Serialize((int)kvp.Value.eMusicCompleteGrade_3);
			pSerializer.Serialize((int)kvp.Value.eMusicCompleteGrade_4);
			pSerializer.Serialize((int)kvp.Value.eMusicComboGrade_1);
			pSerializer.Serialize((int)kvp.Value.eMusicComboGrade_2);
			pSerializer.Serialize((int)kvp.Value.eMusicComboGrade_3);
			pSerializer.Serialize((int)kvp.Value.eMusicComboGrade_4);
			pSerializer.Serialize(kvp.Value.iPlayCount_1);
			pSerializer.Serialize(kvp.Value.iPlayCount_2);
			pSerializer.Serialize(kvp.Value.iPlayCount_3);
			pSerializer.Serialize(kvp.Value.iPlayCount_4);
			
			pSerializer.Serialize(kvp.Value.iMultiMusicScore_1);
			pSerializer.Serialize(kvp.Value.iMultiMusicScore_2);
			pSerializer.Serialize(kvp.Value.iMultiMusicScore_3);
			pSerializer.Serialize(kvp.Value.iMultiMusicScore_4);

			pSerializer.Serialize((int)kvp.Value.eMultiMusicComboGrade_1);
			pSerializer.Serialize((int)kvp.Value.eMultiMusicComboGrade_2);
			pSerializer.Serialize((int)kvp.Value.eMultiMusicComboGrade_3);
			pSerializer.Serialize((int)kvp.Value.eMultiMusicComboGrade_4);
			pSerializer.Serialize(kvp.Value.iMultiPlayCount_1);
			pSerializer.Serialize(kvp.Value.iMultiPlayCount_2);
			pSerializer.Serialize(kvp.Value.iMultiPlayCount_3);
			pSerializer.Serialize(kvp.Value.iMultiPlayCount_4);

			pSerializer.Serialize((int)kvp.Value.purchaseType);
			// Written like every other field, although both loaders overwrite it with a live check
			// when reading it back.
			pSerializer.Serialize(kvp.Value.bIsHaveExtra);
			pSerializer.Serialize(kvp.Value.strExpirationTime);
			pSerializer.Serialize(kvp.Value.bLocalBuyMusic);
			pSerializer.Serialize(kvp.Value.iBuyTimeIndex);
			pSerializer.Serialize(kvp.Value.iDownloadIndex);
			pSerializer.Serialize(kvp.Value.bFavorite);
			pSerializer.Serialize(kvp.Value.bHasMusicFile);
		}

		return pSerializer.ByteArray;
	}

	/// <summary>
	/// 로그인 한 뒤, 서버로부터 받은 곡점수, 보너스 곡정보를 등록한다
	/// </summary>
	/// <param name="_userLoginReturn"> 서버에게 리턴 받은 유저 정보 </param>
	/// <returns></returns>
	public bool LoadServerData(user.userLoginReturn _userLoginReturn)
	{
		// Any null link in the reply chain returns false with the table untouched. Otherwise the
		// table is rebuilt from the server's score dictionary, favorites may be applied from the
		// bookmark list, and the result is saved.
		if (_userLoginReturn == null || _userLoginReturn.Data == null || _userLoginReturn.Data.Score == null)
		{
			return false;
		}

		// 서버와 싱크 맞춘다.
		int iBuyTimeIndex = 1;
		// Buy-time order is handed out as 1, 2, 3 and so on in the order the server dictionary
		// enumerates; three songs get 1, 2 and 3, and no server field is read for it.
		Dictionary<int, user.userScore> userScoreList = _userLoginReturn.Data.Score;
		if (userScoreList != null)
		{
			// 서버가 곡 데이터를 가지고 있을 수 도 있으니,
			// 기존 데이터 클리어
			m_dicUserMusicTable.Clear();

			// Each server entry becomes a fresh UserMusicData, so local fields of earlier entries,
			// such as the local-buy flag, download index and favorites, do not survive unless set
			// again below.
			foreach (var item in userScoreList)
			{
				var pMusicData = new UserMusicData();

				pMusicData.iUserMusicIndex			= item.Key;
				pMusicData.iMusicScore_1			= (int)item.Value.Score1;
				pMusicData.iMusicScore_2			= (int)item.Value.Score2;
				pMusicData.iMusicScore_3			= (int)item.Value.Score3;
				pMusicData.iMusicScore_4			= (int)item.Value.Score4;

				// Grades and combo grades are cast straight from the server's numbers, so server
				// and client enum numbering must agree.
				pMusicData.eMusicCompleteGrade_1	= (eGrade)item.Value.Grade1;
				pMusicData.eMusicCompleteGrade_2	= (eGrade)item.Value.Grade2;
				pMusicData.eMusicCompleteGrade_3	= (eGrade)item.Value.Grade3;
				pMusicData.eMusicCompleteGrade_4	= (eGrade)item.Value.Grade4;
				pMusicData.eMusicComboGrade_1		= (eComboGrade)item.Value.Combo_grade1;
				pMusicData.eMusicComboGrade_2		= (eComboGrade)item.Value.Combo_grade2;
				pMusicData.eMusicComboGrade_3		= (eComboGrade)item.Value.Combo_grade3;        
				pMusicData.eMusicComboGrade_4		= (eComboGrade)item.Value.Combo_grade4;
				pMusicData.iPlayCount_1				= (int)item.Value.Play_cnt1;
				pMusicData.iPlayCount_2				= (int)item.Value.Play_cnt2;
				pMusicData.iPlayCount_3				= (int)item.Value.Play_cnt3;
				pMusicData.iPlayCount_4				= (int)item.Value.Play_cnt4;
			
				pMusicData.iMultiMusicScore_1		= (int)item.Value.Multi_score1;
				pMusicData.iMultiMusicScore_2		= (int)item.Value.Multi_score2;
				pMusicData.iMultiMusicScore_3		= (int)item.Value.Multi_score3;
				pMusicData.iMultiMusicScore_4		= (int)item.Value.Multi_score4;

				pMusicData.eMultiMusicComboGrade_1	= (eComboGrade)item.Value.Multi_combo_grade1;
				pMusicData.eMultiMusicComboGrade_2	= (eComboGrade)item.Value.Multi_combo_grade2;
				pMusicData.eMultiMusicComboGrade_3	= (eComboGrade)item.Value.Multi_combo_grade3;
				pMusicData.eMultiMusicComboGrade_4	= (eComboGrade)item.Value.Multi_combo_grade4;
				pMusicData.iMultiPlayCount_1		= (int)item.Value.Multi_play_cnt1;
				pMusicData.iMultiPlayCount_2		= (int)item.Value.Multi_play_cnt2;
				pMusicData.iMultiPlayCount_3		= (int)item.Value.Multi_play_cnt3;
                pMusicData.iMultiPlayCount_4		= (int)item.Value.Multi_play_cnt4;

				pMusicData.purchaseType				= (ePurchaseType)item.Value.Purchase_type;
				pMusicData.bIsHaveExtra				= (0 == item.Value.Is_extra) ? false : true;
				// Server-sourced entries get the expiration string "0" and are never marked as
				// locally bought; iDownloadIndex is not assigned here.
				pMusicData.strExpirationTime		= "0";
				pMusicData.bLocalBuyMusic			= false;	// 로컬 구입곡 아님
				
				pMusicData.iBuyTimeIndex			= iBuyTimeIndex++;
				pMusicData.bFavorite				= false;
				// File presence comes from the local MusicTable and file check, not from the
				// reply.
				pMusicData.bHasMusicFile			= HasMusicFile(pMusicData.iUserMusicIndex);

				// Add cannot hit a duplicate key here because the table was just cleared and the
				// server's dictionary keys are unique.
				m_dicUserMusicTable.Add(pMusicData.iUserMusicIndex, pMusicData);
			}
		}

		// Bookmarks are applied only when SGT.Data.Load_Renewal reports false for
		// Key_Renewal_Favorite; otherwise every server entry keeps the bFavorite false set above.
		if (!SGT.Data.Load_Renewal(TsDataManagerSGT.eKey.Key_Renewal_Favorite))
		{
			List<int> bookmarkList = _userLoginReturn.Data.Bookmark;
			if (bookmarkList != null)
			{
				int iMusicID = 0;
				for (int i=0; i<bookmarkList.Count; ++i)
				{
					iMusicID = bookmarkList[i];
					
					// Bookmarked IDs with no score entry are skipped rather than creating new
					// entries.
					if (m_dicUserMusicTable.ContainsKey(iMusicID) == true)
					{
						m_dicUserMusicTable[iMusicID].bFavorite = true;
					}
				}
			}
		}

		// Saved whether or not the favorites step ran.
		SaveTable();

		return true;
	}

	/// <summary>
	/// Returns false when the music index has no MusicTable data; otherwise the result of
	/// SGT.File.ExistsMusicAllType with both trailing flags false. The MusicTable reference is
	/// fetched once and kept in m_cMusicTable.
	/// </summary>
	private bool HasMusicFile(int _iUserMusicIndex)
	{
		if (m_cMusicTable == null)
		{
			m_cMusicTable = SGT.Table.GetTable<MusicTable>();
		}

		m_cMusicData = m_cMusicTable.GetMusicData(_iUserMusicIndex);
		if (m_cMusicData == null)
		{
			return false;
		}

		return SGT.File.ExistsMusicAllType(ref m_cMusicData, false, false);
	}
	
	/// <summary>
	/// Refetches the MusicTable, then recomputes bHasMusicFile for every entry in one pass. Only a
	/// field of each existing entry changes, so the dictionary can be enumerated while doing it.
	/// Nothing is saved.
	/// </summary>
	public void CheckHasAllMusicFile()
	{
		m_cMusicTable = SGT.Table.GetTable<MusicTable>();
		
		foreach (KeyValuePair<int, UserMusicData> kvp in m_dicUserMusicTable)
		{
			kvp.Value.bHasMusicFile = HasMusicFile(kvp.Key);
		}
	}
	
	/// <summary>
	/// Same recomputation spread over frames: a Unity coroutine that yields null resumes on the
	/// next frame, so each entry costs one frame. Adding or removing entries before it finishes
	/// makes the dictionary enumerator throw on its next MoveNext.
	/// </summary>
	public IEnumerator CheckHasAllMusicFileCoroutine()
	{
		m_cMusicTable = SGT.Table.GetTable<MusicTable>();
		
		foreach (KeyValuePair<int, UserMusicData> kvp in m_dicUserMusicTable)
		{
			kvp.Value.bHasMusicFile = HasMusicFile(kvp.Key);
			
			yield return null;
		}
	}
	
	/// <summary>
	/// 곡 데이터를 추가한다
	/// </summary>
	private void AddUserMusicData(int _iMusicIndex, UserMusicData _cUserMusic)
	{
		// A new index stores the given object as is. A repeated index keeps the existing scores,
		// grades and flags and only takes the new purchase type, a fresh expiration from
		// TsUtil.GetNextExpirationTime and the next download index, which moves the song to the
		// newest download position.
		if (m_dicUserMusicTable.ContainsKey(_iMusicIndex) == false)
		{
			m_dicUserMusicTable[_iMusicIndex] = _cUserMusic;
		}
		else
		{
			m_dicUserMusicTable[_iMusicIndex].purchaseType = _cUserMusic.purchaseType;
			m_dicUserMusicTable[_iMusicIndex].strExpirationTime = TsUtil.GetNextExpirationTime();
			m_dicUserMusicTable[_iMusicIndex].iDownloadIndex = GetLastUsableDownloadIndex();
		}
	}

	/// <summary>
	/// 해당 곡 넘버에 해당하는 유저 데이터 반환. null일 수 있으니 체크할 것
	/// </summary>
	public UserMusicData GetUserMusicData(int _iMusicIndex)
	{
		// Returns null for an unknown index; a returned object is the live entry, so edits to it
		// change the table.
		UserMusicData pUserMusicData = null;

		if (m_dicUserMusicTable.ContainsKey(_iMusicIndex) == true)
		{
			pUserMusicData = m_dicUserMusicTable[_iMusicIndex];
		}

		return pUserMusicData;
	}

	/// <summary>
	/// 로컬로 구입한(= 내자산) 곡 데이터의 리스트를 반환(deep copy)
	/// </summary>
	public List<UserMusicData> GetLocalBuyMusicDataList()
	{
		// Only entries with bLocalBuyMusic set are copied through the UserMusicData copy
		// constructor; an empty table or no local buys gives an empty list, not null.
		var list = new List<UserMusicData>();

		foreach (KeyValuePair<int, UserMusicData> item in m_dicUserMusicTable)
		{
			if (item.Value.bLocalBuyMusic)
			{
				// deep copy
				list.Add(new UserMusicData(item.Value));
			}
		}

		return list;
	}

	/// <summary>
	/// 서버에서 받아온 데이터로 곡 데이터를 갱신
	/// </summary>
	private void AddUserMusicData_Server(int _iMusicIndex, UserMusicData _cUserMusic)
	{
		// For an existing index, only the fields assigned below are copied onto the stored object,
		// and every other field keeps its previous value. An unknown index stores the given object
		// itself.
		if (m_dicUserMusicTable.ContainsKey(_iMusicIndex) == true)
		{
			m_dicUserMusicTable[_iMusicIndex].iUserMusicIndex			= _iMusicIndex;		// (서버 DB에 없는 컬럼)
			m_dicUserMusicTable[_iMusicIndex].iMusicScore_1				= _cUserMusic.iMusicScore_1;
			m_dicUserMusicTable[_iMusicIndex].iMusicScore_2				= _cUserMusic.iMusicScore_2;
			m_dicUserMusicTable[_iMusicIndex].iMusicScore_3				= _cUserMusic.iMusicScore_3;
			m_dicUserMusicTable[_iMusicIndex].iMusicScore_4				= _cUserMusic.iMusicScore_4;

			m_dicUserMusicTable[_iMusicIndex].eMusicCompleteGrade_1		= _cUserMusic.eMusicCompleteGrade_1;
			m_dicUserMusicTable[_iMusicIndex].eMusicCompleteGrade_2		= _cUserMusic.eMusicCompleteGrade_2;
			m_dicUserMusicTable[_iMusicIndex].eMusicCompleteGrade_3		= _cUserMusic.eMusicCompleteGrade_3;
			m_dicUserMusicTable[_iMusicIndex].eMusicCompleteGrade_4		= _cUserMusic.eMusicCompleteGrade_4;
			m_dicUserMusicTable[_iMusicIndex].eMusicComboGrade_1		= _cUserMusic.eMusicComboGrade_1;
			m_dicUserMusicTable[_iMusicIndex].eMusicComboGrade_2		= _cUserMusic.eMusicComboGrade_2;
			m_dicUserMusicTable[_iMusicIndex].eMusicComboGrade_3		= _cUserMusic.eMusicComboGrade_3;
			m_dicUserMusicTable[_iMusicIndex].eMusicComboGrade_4		= _cUserMusic.eMusicComboGrade_4;
			m_dicUserMusicTable[_iMusicIndex].purchaseType				= _cUserMusic.purchaseType;							//  구매_상점(무제한), 광고(대여), null(구매안함), IAP(구매)
			m_dicUserMusicTable[_iMusicIndex].bIsHaveExtra				= _cUserMusic.bIsHaveExtra;
			m_dicUserMusicTable[_iMusicIndex].strExpirationTime			= _cUserMusic.strExpirationTime;
			m_dicUserMusicTable[_iMusicIndex].iPlayCount_1				= _cUserMusic.iPlayCount_1;
			m_dicUserMusicTable[_iMusicIndex].iPlayCount_2				= _cUserMusic.iPlayCount_2;
			m_dicUserMusicTable[_iMusicIndex].iPlayCount_3				= _cUserMusic.iPlayCount_3;
		}
		else
		{
			m_dicUserMusicTable[_iMusicIndex] = _cUserMusic;
		}
	}

	/// <summary>
	/// (offline default item) 로컬에서 구매한 곡이 한개라도 있는지 유무
	/// </summary>
	public bool HasLocalBuyMusic()
	{
		// Scans the whole table without stopping at the first match; the result is true if any
		// entry has bLocalBuyMusic set.
		bool bHasLocalBuyMusic = false;

		Dictionary<int, UserMusicData>.Enumerator enumerator = m_dicUserMusicTable.GetEnumerator();

		while (enumerator.MoveNext())
		{
			if (enumerator.Current.Value.bLocalBuyMusic == true)
			{
				bHasLocalBuyMusic = true;
			}
		}

		SaveTable();

		return bHasLocalBuyMusic;
	}

	/// <summary>
	/// (offline default item) 로컬 구매한 곡의 ON(설치)/OFF(삭제)
	/// </summary>
	public void ActivateLocalBuyMusic(int _iMusicIndex, bool _bActive)
	{
		// An unknown index is ignored. The change is not saved here, so it persists only when a
		// later call runs SaveTable.
		if (m_dicUserMusicTable.ContainsKey(_iMusicIndex) == false)
		{
			return;
		}

		m_dicUserMusicTable[_iMusicIndex].bLocalBuyMusic = _bActive;
	}

	/// <summary>
	/// (offline default item) 해당 테이블 데이터 바이너리로 변환 후 저장
	/// </summary>
	public void SaveTable()
	{
		// Persists the table under Key_UserMusicTable through the data manager. Methods that edit
		// the dictionary without calling this leave their change in memory only.
		SGT.Data.SaveTable_PlayerPrefs(TsDataManagerSGT.eKey.Key_UserMusicTable);
	}

	/// <summary>
	/// 게임 시작에 사용할 곡 정보를 초기화
	/// </summary>
	public bool UpdateScore_GameClear(int _iMusicIndex, eDifficulty _eDifficulty, int _iMusicScore, eGrade _eCompleteGrade, eComboGrade _eComboGrade)
	{
		// For a known song only the played difficulty's slot changes: the score is kept if higher,
		// the complete grade follows the rule below, and the combo grade is kept if its enum value
		// is higher. An unknown song gets a fresh entry with empty slots and the played slot
		// filled in. Both paths save and return true, except that EXTRA returns false without
		// saving when the entry has no extra flag.
		if (m_dicUserMusicTable.ContainsKey(_iMusicIndex))
		{
			// 기존 데이터 갱신
			switch (_eDifficulty)
			{
				case eDifficulty.BASIC:
				{
					// Best score only rises: with 800 stored, a new 750 leaves 800 and a new 900
					// replaces it.
					if (m_dicUserMusicTable[_iMusicIndex].iMusicScore_1 < _iMusicScore)
						m_dicUserMusicTable[_iMusicIndex].iMusicScore_1 = _iMusicScore;

					// An empty grade (None) takes any result. Otherwise a non-None grade replaces
					// the stored one only if its enum value is smaller; with a stored value of 3,
					// a new value of 1 replaces it and a new value of 4 keeps 3. A None result
					// never overwrites a real grade.
					if (m_dicUserMusicTable[_iMusicIndex].eMusicCompleteGrade_1 == eGrade.None)
					{
						m_dicUserMusicTable[_iMusicIndex].eMusicCompleteGrade_1 = _eCompleteGrade;
					}
					else if (_eCompleteGrade != eGrade.None && _eCompleteGrade < m_dicUserMusicTable[_iMusicIndex].eMusicCompleteGrade_1)
						m_dicUserMusicTable[_iMusicIndex].eMusicCompleteGrade_1 = _eCompleteGrade;

					// Combo grade only rises by enum value, the opposite direction from the
					// complete grade above.
					if (m_dicUserMusicTable[_iMusicIndex].eMusicComboGrade_1 < _eComboGrade)
						m_dicUserMusicTable[_iMusicIndex].eMusicComboGrade_1 = _eComboGrade;
				}
				break;
				case eDifficulty.PRO:
				{
					if (m_dicUserMusicTable[_iMusicIndex].iMusicScore_2 < _iMusicScore)
						m_dicUserMusicTable[_iMusicIndex].iMusicScore_2 = _iMusicScore;

					if (m_dicUserMusicTable[_iMusicIndex].eMusicCompleteGrade_2 == eGrade.None)
					{
						m_dicUserMusicTable[_iMusicIndex].eMusicCompleteGrade_2 = _eCompleteGrade;
					}
					else if (_eCompleteGrade != eGrade.None && _eCompleteGrade < m_dicUserMusicTable[_iMusicIndex].eMusicCompleteGrade_2)
						m_dicUserMusicTable[_iMusicIndex].eMusicCompleteGrade_2 = _eCompleteGrade;

					if (m_dicUserMusicTable[_iMusicIndex].eMusicComboGrade_2 < _eComboGrade)
						m_dicUserMusicTable[_iMusicIndex].eMusicComboGrade_2 = _eComboGrade;
				}
				break;
				case eDifficulty.LEGEND:
				{
					if (m_dicUserMusicTable[_iMusicIndex].iMusicScore_3 < _iMusicScore)
						m_dicUserMusicTable[_iMusicIndex].iMusicScore_3 = _iMusicScore;

					if (m_dicUserMusicTable[_iMusicIndex].eMusicCompleteGrade_3 == eGrade.None)
					{
						m_dicUserMusicTable[_iMusicIndex].eMusicCompleteGrade_3 = _eCompleteGrade;
					}
					else if (_eCompleteGrade != eGrade.None && _eCompleteGrade < m_dicUserMusicTable[_iMusicIndex].eMusicCompleteGrade_3)
						m_dicUserMusicTable[_iMusicIndex].eMusicCompleteGrade_3 = _eCompleteGrade;

					if (m_dicUserMusicTable[_iMusicIndex].eMusicComboGrade_3 < _eComboGrade)
						m_dicUserMusicTable[_iMusicIndex].eMusicComboGrade_3 = _eComboGrade;
				}
				break;
				case eDifficulty.EXTRA:
				{
					// A song without the extra flag returns false before any slot changes or any
					// save.
					if(m_dicUserMusicTable[_iMusicIndex].bIsHaveExtra == false)
						return false;

					if (m_dicUserMusicTable[_iMusicIndex].iMusicScore_4 < _iMusicScore)
						m_dicUserMusicTable[_iMusicIndex].iMusicScore_4 = _iMusicScore;

					if (m_dicUserMusicTable[_iMusicIndex].eMusicCompleteGrade_4 == eGrade.None)
					{
						m_dicUserMusicTable[_iMusicIndex].eMusicCompleteGrade_4 = _eCompleteGrade;
					}
					else if (_eCompleteGrade != eGrade.None && _eCompleteGrade < m_dicUserMusicTable[_iMusicIndex].eMusicCompleteGrade_4)
						m_dicUserMusicTable[_iMusicIndex].eMusicCompleteGrade_4 = _eCompleteGrade;

					if (m_dicUserMusicTable[_iMusicIndex].eMusicComboGrade_4 < _eComboGrade)
						m_dicUserMusicTable[_iMusicIndex].eMusicComboGrade_4 = _eComboGrade;
				}
				break;
			}
		}
		else
		{
			// New entries start with every score and play count at 0, grades None, purchase None,
			// expiration "0" and the next free download index, so the played song also becomes the
			// newest download position.
			UserMusicData pUserMusicData = new UserMusicData();

			// 새 데이터 등록
			pUserMusicData.iUserMusicIndex = _iMusicIndex;
			pUserMusicData.iMusicScore_1 = 0;
			pUserMusicData.iMusicScore_2 = 0;
			pUserMusicData.iMusicScore_3 = 0;
			pUserMusicData.iMusicScore_4 = 0;

			pUserMusicData.eMusicCompleteGrade_1 = eGrade.None;
			pUserMusicData.eMusicCompleteGrade_2 = eGrade.None;
			pUserMusicData.eMusicCompleteGrade_3 = eGrade.None;
			pUserMusicData.eMusicCompleteGrade_4 = eGrade.None;
			pUserMusicData.eMusicComboGrade_1 = eComboGrade.None;
			pUserMusicData.eMusicComboGrade_2 = eComboGrade.None;
			pUserMusicData.eMusicComboGrade_3 = eComboGrade.None;
			pUserMusicData.eMusicComboGrade_4 = eComboGrade.None;
			pUserMusicData.iPlayCount_1 = 0;
			pUserMusicData.iPlayCount_2 = 0;
			pUserMusicData.iPlayCount_3 = 0;
			pUserMusicData.iPlayCount_4 = 0;

			pUserMusicData.iMultiMusicScore_1 = 0;
			pUserMusicData.iMultiMusicScore_2 = 0;
			pUserMusicData.iMultiMusicScore_3 = 0;
			pUserMusicData.iMultiMusicScore_4 = 0;

			pUserMusicData.eMultiMusicComboGrade_1 = eComboGrade.None;
			pUserMusicData.eMultiMusicComboGrade_2 = eComboGrade.None;
			pUserMusicData.eMultiMusicComboGrade_3 = eComboGrade.None;
			pUserMusicData.eMultiMusicComboGrade_4 = eComboGrade.None;
			pUserMusicData.iMultiPlayCount_1 = 0;
			pUserMusicData.iMultiPlayCount_2 = 0;
			pUserMusicData.iMultiPlayCount_3 = 0;
			pUserMusicData.iMultiPlayCount_4 = 0;

			pUserMusicData.purchaseType = ePurchaseType.None;
			pUserMusicData.bIsHaveExtra = false;
			pUserMusicData.strExpirationTime = "0";
			pUserMusicData.bLocalBuyMusic = false;
			pUserMusicData.iDownloadIndex = GetLastUsableDownloadIndex();
			pUserMusicData.bFavorite = false;
			pUserMusicData.bHasMusicFile = false;

			// Only the played slot receives the result; there is no stored value to compare
			// against yet.
			switch (_eDifficulty)
			{
				case eDifficulty.BASIC:
				{
					pUserMusicData.iMusicScore_1 = _iMusicScore;
					pUserMusicData.eMusicCompleteGrade_1 = _eCompleteGrade;
					pUserMusicData.eMusicComboGrade_1 = _eComboGrade;
				}
				break;
				case eDifficulty.PRO:
				{
					pUserMusicData.iMusicScore_2 = _iMusicScore;
					pUserMusicData.eMusicCompleteGrade_2 = _eCompleteGrade;
					pUserMusicData.eMusicComboGrade_2 = _eComboGrade;
				}
				break;
				case eDifficulty.LEGEND:
				{
					pUserMusicData.iMusicScore_3 = _iMusicScore;
					pUserMusicData.eMusicCompleteGrade_3 = _eCompleteGrade;
					pUserMusicData.eMusicComboGrade_3 = _eComboGrade;
				}
				break;
				case eDifficulty.EXTRA:
				{
					if (pUserMusicData.bIsHaveExtra == false)
						return false;

					pUserMusicData.iMusicScore_4 = _iMusicScore;
					pUserMusicData.eMusicCompleteGrade_4 = _eCompleteGrade;
					pUserMusicData.eMusicComboGrade_4 = _eComboGrade;
				}
				break;
			}

			// Inserted only after the switch, so an early return leaves the table unchanged.
			m_dicUserMusicTable[_iMusicIndex] = pUserMusicData;
		}

		SaveTable();

		return true;
	}

	/// <summary>
	/// (offline default item) 인앱으로 로컬 패키지 구매 and 갱신 필요없는 곡 처리
	/// </summary>
	/// <param name="_iMusicIndex">뮤직 인덱스</param>
	public void BuyMusicForGP_withOffline(int _iMusicIndex)
	{
		// Marks the song as locally bought with purchase type Limit and moves it to the next
		// download index. No expiration is set, so an existing entry keeps its old one and a new
		// entry keeps whatever UserMusicData starts with.
		UserMusicData cData = new UserMusicData();

		cData.iUserMusicIndex = _iMusicIndex;
		cData.bLocalBuyMusic = true;
		cData.purchaseType = ePurchaseType.Limit;
		cData.iDownloadIndex = GetLastUsableDownloadIndex();

		// 기존 또는 신규 데이터 등록
		if (m_dicUserMusicTable.ContainsKey(cData.iUserMusicIndex) == false)
		{
			m_dicUserMusicTable[cData.iUserMusicIndex] = cData;
		}
		else
		{
			// Existing entries keep their scores and grades; only the fields assigned in the
			// template above are copied across.
			m_dicUserMusicTable[cData.iUserMusicIndex].purchaseType = cData.purchaseType;
			m_dicUserMusicTable[cData.iUserMusicIndex].bLocalBuyMusic = cData.bLocalBuyMusic;
			m_dicUserMusicTable[cData.iUserMusicIndex].iDownloadIndex = cData.iDownloadIndex;
		}

		SaveTable();
	}

	/// <summary>
	/// 광고를 시청하여 로컬 패키지 구매 곡 처리
	/// </summary>
	public void BuyMusicForAD(int _iMusicIndex)
	{
		// Same as the Limit local purchase, but it also stamps a new expiration from
		// TsUtil.GetNextExpirationTime on both new and existing entries.
		UserMusicData cData = new UserMusicData();

		cData.iUserMusicIndex = _iMusicIndex;
		cData.purchaseType = ePurchaseType.Limit;
		cData.bLocalBuyMusic = true;
		cData.strExpirationTime = TsUtil.GetNextExpirationTime();
		// Computed before insertion, so a new song gets one more than the current maximum: entries
		// at 2 and 5 give 6. An existing song's own index counts toward that maximum.
		cData.iDownloadIndex = GetLastUsableDownloadIndex();

		// 기존 또는 신규 데이터 등록
		if (m_dicUserMusicTable.ContainsKey(cData.iUserMusicIndex) == false)
		{
			m_dicUserMusicTable[cData.iUserMusicIndex] = cData;
		}
		else
		{
			m_dicUserMusicTable[cData.iUserMusicIndex].purchaseType = cData.purchaseType;
			m_dicUserMusicTable[cData.iUserMusicIndex].bLocalBuyMusic = cData.bLocalBuyMusic;
			m_dicUserMusicTable[cData.iUserMusicIndex].strExpirationTime = cData.strExpirationTime;
			m_dicUserMusicTable[cData.iUserMusicIndex].iDownloadIndex = cData.iDownloadIndex;
		}

		SaveTable();
	}

	/// <summary>
	/// (offline default item) 인앱으로 곡 자체 구매
	/// </summary>
	/// <param name="_iMusicIndex">뮤직 인덱스</param>
	public void BuyMusicForGP(int _iMusicIndex)
	{
		// Purchase type Infinite, not locally bought, with a fresh expiration and the next
		// download index; existing entries keep their scores and grades.
		UserMusicData cData = new UserMusicData();

		cData.iUserMusicIndex = _iMusicIndex;
		cData.bLocalBuyMusic = false;
		cData.purchaseType = ePurchaseType.Infinite;
		cData.strExpirationTime = TsUtil.GetNextExpirationTime();
		cData.iDownloadIndex = GetLastUsableDownloadIndex();

		// 기존 또는 신규 데이터 등록
		if (m_dicUserMusicTable.ContainsKey(cData.iUserMusicIndex) == false)
		{
			m_dicUserMusicTable[cData.iUserMusicIndex] = cData;
		}
		else
		{
			m_dicUserMusicTable[cData.iUserMusicIndex].purchaseType = cData.purchaseType;
			m_dicUserMusicTable[cData.iUserMusicIndex].bLocalBuyMusic = cData.bLocalBuyMusic;
			m_dicUserMusicTable[cData.iUserMusicIndex].strExpirationTime = cData.strExpirationTime;
			m_dicUserMusicTable[cData.iUserMusicIndex].iDownloadIndex = cData.iDownloadIndex;
		}

		SaveTable();
	}

	/// <summary>
	/// (offline default item) Axis_75000에 의한 무제한 구매
	/// </summary>
	/// <param name="_iMusicIndex">뮤직 인덱스</param>
	public void BuyMusicForCP(int _iMusicIndex)
	{
		// Marks the song Purchased and not locally bought and logs its index. On existing entries
		// it leaves the download index and expiration unchanged, unlike the other buy paths.
		UserMusicData cData = new UserMusicData();

		cData.iUserMusicIndex = _iMusicIndex;
		cData.bLocalBuyMusic = false;
		cData.purchaseType = ePurchaseType.Purchased;
		Debug.LogFormat("[cData.iUserMusicIndex] {0}", cData.iUserMusicIndex);

		// 기존 또는 신규 데이터 등록
		if (m_dicUserMusicTable.ContainsKey(cData.iUserMusicIndex) == false)
		{
			m_dicUserMusicTable[cData.iUserMusicIndex] = cData;
		}
		else
		{
			m_dicUserMusicTable[cData.iUserMusicIndex].purchaseType = cData.purchaseType;
			m_dicUserMusicTable[cData.iUserMusicIndex].bLocalBuyMusic = cData.bLocalBuyMusic;
		}

		SaveTable();
	}

	/// <summary>
	/// Register songs to play Using IAP
	/// </summary>
	public void RegMusicForIAP(int _iMusicIndex)
	{
		// Same registration as BuyMusicForCP: Purchased, not local, other fields of an existing
		// entry left alone, then saved.
		UserMusicData cData = new UserMusicData();

		cData.iUserMusicIndex = _iMusicIndex;
		cData.bLocalBuyMusic = false;
		cData.purchaseType = ePurchaseType.Purchased;

		Debug.LogFormat("[cData.iUserMusicIndex] {0}", cData.iUserMusicIndex);

		// 기존 또는 신규 데이터 등록
		if (m_dicUserMusicTable.ContainsKey(cData.iUserMusicIndex) == false)
		{
			m_dicUserMusicTable[cData.iUserMusicIndex] = cData;
		}
		else
		{
			m_dicUserMusicTable[cData.iUserMusicIndex].purchaseType = cData.purchaseType;
			m_dicUserMusicTable[cData.iUserMusicIndex].bLocalBuyMusic = cData.bLocalBuyMusic;
		}

		SaveTable();
	}

	/// <summary>
	/// Register songs to play Using IAP
	/// (ps-scope) '인앱으로 구입한 곡' 로컬에 등록
	/// </summary>
	public void RegMusicForIAP(user.userPurchaseReturn _userPurchaseReturn)
	{
		// A null reply only logs and returns. Otherwise each song in the reply's music list is
		// registered as Purchased and not local, and one save covers the whole batch.
		if (_userPurchaseReturn == null)
		{
			Debug.LogFormat("[_userPurchaseReturn is null]");
			return;
		}

		UserMusicData cData;

		for (int i=0; i<_userPurchaseReturn.Data.Music_data.Count; ++i)
		{
			cData = new UserMusicData();
			cData.iUserMusicIndex = _userPurchaseReturn.Data.Music_data[i].Music_idx;
			cData.bLocalBuyMusic = false;
			cData.purchaseType = ePurchaseType.Purchased;
			
			Debug.LogFormat("[cData.iUserMusicIndex] {0}", cData.iUserMusicIndex);
			
			// 기존 또는 신규 데이터 등록
			if (m_dicUserMusicTable.ContainsKey(cData.iUserMusicIndex) == false)
			{
				m_dicUserMusicTable[cData.iUserMusicIndex] = cData;
			}
			else
			{
				m_dicUserMusicTable[cData.iUserMusicIndex].purchaseType = cData.purchaseType;
				m_dicUserMusicTable[cData.iUserMusicIndex].bLocalBuyMusic = cData.bLocalBuyMusic;
			}
		}

		SaveTable();
	}

	/// <summary>
	/// Register songs to play Using IAP
	/// (ps-scope) '인앱으로 구입한 곡' 로컬에 등록
	/// </summary>
	public void RegMusicForIAP(main.newStoreListRetDataInfo _newStoreListRetDataInfo)
	{
		// Same per-song registration driven by the store list; an empty list still triggers a
		// save.
		if (_newStoreListRetDataInfo == null)
		{
			Debug.LogFormat("[_newStoreListRetDataInfo is null]");
			return;
		}
		
		UserMusicData cData;
		
		for (short i=0; i<_newStoreListRetDataInfo.Store_list.Count; ++i)
		{
			cData = new UserMusicData();
			cData.iUserMusicIndex = _newStoreListRetDataInfo.Store_list[i].Music_idx;
			cData.bLocalBuyMusic = false;
			cData.purchaseType = ePurchaseType.Purchased;
			
			Debug.LogFormat("[cData.iUserMusicIndex] {0}", cData.iUserMusicIndex);
			
			// 기존 또는 신규 데이터 등록
			if (m_dicUserMusicTable.ContainsKey(cData.iUserMusicIndex) == false)
			{
				m_dicUserMusicTable[cData.iUserMusicIndex] = cData;
			}
			else
			{
				m_dicUserMusicTable[cData.iUserMusicIndex].purchaseType = cData.purchaseType;
				m_dicUserMusicTable[cData.iUserMusicIndex].bLocalBuyMusic = cData.bLocalBuyMusic;
			}
		}
		
		SaveTable();
	}

	/// <summary>
	/// Register songs that have been downloaded
	/// (ps-scope) '게임재화로 구입한 곡'을 로컬에 등록
	/// </summary>
	public void RegMusicForGameAsset(user.buyPackageReturn _buyPackageReturn)
	{
		// Songs from this reply are registered exactly like the in-app paths, as Purchased and not
		// local; the music index is cast to int from the reply's field.
		if (_buyPackageReturn == null)
		{
			Debug.LogFormat("[_buyPackageReturn is null]");
			return;
		}
		
		UserMusicData cData;
		
		for (int i=0; i<_buyPackageReturn.Data.Music_data.Count; ++i)
		{
			cData = new UserMusicData();
			cData.iUserMusicIndex = (int)_buyPackageReturn.Data.Music_data[i].Music_idx;
			cData.bLocalBuyMusic = false;
			cData.purchaseType = ePurchaseType.Purchased;
			
			Debug.LogFormat("[cData.iUserMusicIndex] {0}", cData.iUserMusicIndex);
			
			// 기존 또는 신규 데이터 등록
			if (m_dicUserMusicTable.ContainsKey(cData.iUserMusicIndex) == false)
			{
				m_dicUserMusicTable[cData.iUserMusicIndex] = cData;
			}
			else
			{
				m_dicUserMusicTable[cData.iUserMusicIndex].purchaseType = cData.purchaseType;
				m_dicUserMusicTable[cData.iUserMusicIndex].bLocalBuyMusic = cData.bLocalBuyMusic;
			}
		}
		
		SaveTable();
	}

	/// <summary>
	/// (offline default item) 기간 갱신
	/// </summary>
	/// <param name="_iMusicIndex">뮤직 인덱스</param>
	public void RenewalExpirationTime(int _iMusicIndex)
	{
		// An unknown index does nothing and saves nothing; a known one gets a new expiration from
		// TsUtil.GetNextExpirationTime.
		if (m_dicUserMusicTable.ContainsKey(_iMusicIndex) == true)
		{
			m_dicUserMusicTable[_iMusicIndex].strExpirationTime = TsUtil.GetNextExpirationTime();
			SaveTable();
		}
	}

	/// <summary>
	/// (offline default item) 보상으로 얻은 영구 기간 연장
	/// </summary>
	/// <param name="_iMusicIndex">뮤직 인덱스</param>
	public void BuyMusicForAchievement(int _iMusicIndex)
	{
		// Purchase type Infinite and locally bought, moved to the next download index; an existing
		// entry takes the four template fields copied below.
		UserMusicData cData = new UserMusicData();

		cData.iUserMusicIndex = _iMusicIndex;
		cData.bLocalBuyMusic = true;
		cData.purchaseType = ePurchaseType.Infinite;
		cData.iDownloadIndex = GetLastUsableDownloadIndex();

		// 기존 또는 신규 데이터 등록
		if (m_dicUserMusicTable.ContainsKey(cData.iUserMusicIndex) == false)
		{
			m_dicUserMusicTable[cData.iUserMusicIndex] = cData;
		}
		else
		{
			m_dicUserMusicTable[cData.iUserMusicIndex].purchaseType = cData.purchaseType;
			m_dicUserMusicTable[cData.iUserMusicIndex].bLocalBuyMusic = cData.bLocalBuyMusic;
			m_dicUserMusicTable[cData.iUserMusicIndex].strExpirationTime = cData.strExpirationTime;
			m_dicUserMusicTable[cData.iUserMusicIndex].iDownloadIndex = cData.iDownloadIndex;
		}
		SaveTable();

		// After the table is saved, also sets the Key_Renewal_BuyMusic flag to true in the data
		// manager.
		SGT.Data.Save_Renewal(TsDataManagerSGT.eKey.Key_Renewal_BuyMusic, true);
	}

	/// <summary>
	/// (offline default item) 다운로드만 한 곡 다운로드 순서 기록
	/// </summary>
	public void RemarkDownloadIndex(int _iMusicIndex)
	{
		// An unknown song gets a minimal entry with only index, expiration and download index set;
		// a known song gets a new expiration and moves to the next download index.
		if (m_dicUserMusicTable.ContainsKey(_iMusicIndex) == false)
		{
			UserMusicData pUserMusicData = new UserMusicData();
			
			// 새 데이터 등록
			pUserMusicData.iUserMusicIndex = _iMusicIndex;
			pUserMusicData.strExpirationTime = TsUtil.GetNextExpirationTime();
			pUserMusicData.iDownloadIndex = GetLastUsableDownloadIndex();
			m_dicUserMusicTable[_iMusicIndex] = pUserMusicData;
		}
		else
		{
			m_dicUserMusicTable[_iMusicIndex].strExpirationTime = TsUtil.GetNextExpirationTime();
			m_dicUserMusicTable[_iMusicIndex].iDownloadIndex = GetLastUsableDownloadIndex();
		}
		
		// File presence is checked with local variables rather than the cached fields, then pushed
		// to both this table and the MusicTable so the two agree. Without a MusicTable the stored
		// file flag is left as it was.
		MusicTable cMusicTable = SGT.Table.GetTable<MusicTable>();
		if (cMusicTable != null)
		{
			bool bHasMusicFile = false;
			MusicData cMusicData = cMusicTable.GetMusicData(_iMusicIndex);
			if (cMusicData != null)
			{
				bHasMusicFile = SGT.File.ExistsMusicAllType(ref cMusicData, false, false);
			}
			
			ConfirmHasMusicFile(_iMusicIndex, bHasMusicFile);
			
			cMusicTable.ConfirmMusicFile(_iMusicIndex, bHasMusicFile);
		}
		
		// Saved in every case, including when the MusicTable was unavailable.
		SaveTable();
	}

	/// <summary>
	/// (offline default item) 파일 보유 여부 체크
	/// </summary>
	public void ConfirmHasMusicFile(int _iMusicIndex, bool _bHasMusicFile)
	{
		// An unknown index is ignored, and nothing is saved here; RemarkDownloadIndex saves right
		// after calling this.
		if (m_dicUserMusicTable.ContainsKey(_iMusicIndex))
		{
			m_dicUserMusicTable[_iMusicIndex].bHasMusicFile = _bHasMusicFile;
		}
	}

	/// <summary>
	/// 해당 곡의 최고 점수를 반환
	/// </summary>
	public int GetBestScore(int _iMusicIndex, eDifficulty _eDifficulty)
	{
		// Unknown songs and difficulty values outside the four cases both give 0, the same as a
		// song never scored.
		var pUserMusicData = GetUserMusicData(_iMusicIndex);
		if (pUserMusicData == null)
		{
			return 0;
		}

		int iBestScore = 0;

		// BASIC, PRO, LEGEND and EXTRA map to slots 1 to 4 here and in every other per-difficulty
		// method of this table.
		switch (_eDifficulty)
		{
			case eDifficulty.BASIC:
			{
				iBestScore = pUserMusicData.iMusicScore_1;
			}
			break;
			case eDifficulty.PRO:
			{
				iBestScore = pUserMusicData.iMusicScore_2;
			}
			break;
			case eDifficulty.LEGEND:
			{
				iBestScore = pUserMusicData.iMusicScore_3;
			}
			break;
			case eDifficulty.EXTRA:
			{
				iBestScore = pUserMusicData.iMusicScore_4;
			}
			break;
		}

		return iBestScore;
	}

	/// <summary>
	/// Multi-play counterpart of GetBestScore, reading the iMultiMusicScore slots with the same
	/// difficulty-to-slot mapping and the same 0 fallback.
	/// </summary>
	public int GetMultiBestScore(int _iMusicIndex, eDifficulty _eDifficulty)
	{
		var pUserMusicData = GetUserMusicData(_iMusicIndex);
		if (pUserMusicData == null)
		{
			return 0;
		}

		int iBestScore = 0;

		switch (_eDifficulty)
		{
			case eDifficulty.BASIC:
			{
				iBestScore = pUserMusicData.iMultiMusicScore_1;
			}
			break;
			case eDifficulty.PRO:
			{
				iBestScore = pUserMusicData.iMultiMusicScore_2;
			}
			break;
			case eDifficulty.LEGEND:
			{
				iBestScore = pUserMusicData.iMultiMusicScore_3;
			}
			break;
			case eDifficulty.EXTRA:
			{
				iBestScore = pUserMusicData.iMultiMusicScore_4;
			}
			break;
		}

		return iBestScore;
	}

	/// <summary>
	/// Stores the multi-play score only when it is strictly higher than the stored one, and saves
	/// only then; an unknown song returns false instead of creating an entry.
	/// </summary>
	public bool CompareAndSaveMultiBestScore(int _iMusicIndex, eDifficulty _eDifficulty, int _iBestScore)
	{
		if (m_dicUserMusicTable.ContainsKey(_iMusicIndex) == false)
		{
			return false;
		}

		int iBestScore = GetMultiBestScore(_iMusicIndex, _eDifficulty);
		// With 900 stored, a new 900 returns false and a new 950 is stored and returns true.
		if (_iBestScore <= iBestScore)
		{
			return false;
		}

		switch (_eDifficulty)
		{
			case eDifficulty.BASIC:
			{
				m_dicUserMusicTable[_iMusicIndex].iMultiMusicScore_1 = _iBestScore;
			}
			break;
			case eDifficulty.PRO:
			{
				m_dicUserMusicTable[_iMusicIndex].iMultiMusicScore_2 = _iBestScore;
			}
			break;
			case eDifficulty.LEGEND:
			{
				m_dicUserMusicTable[_iMusicIndex].iMultiMusicScore_3 = _iBestScore;
			}
			break;
			case eDifficulty.EXTRA:
			{
				m_dicUserMusicTable[_iMusicIndex].iMultiMusicScore_4 = _iBestScore;
			}
			break;
		}

		SaveTable();

		return true;
	}

	/// <summary>
	/// 해당 곡의 저장된 최고 점수와 비교하고 더 높을 경우 최고 점수로 설정(메달이나 마일리지를 주어야 할 때 주의해서 사용!!)
	/// </summary>
	public bool CompareAndSaveBestScore(int _iMusicIndex, eDifficulty _eDifficulty, int _iBestScore)
	{
		// Unknown songs and scores not strictly higher than the stored best return false without
		// saving; only the played slot is written.
		if (m_dicUserMusicTable.ContainsKey(_iMusicIndex) == false)
		{
			return false;
		}

		int iBestScore = GetBestScore(_iMusicIndex, _eDifficulty);
		if (_iBestScore <= iBestScore)
		{
			return false;
		}

		switch (_eDifficulty)
		{
			case eDifficulty.BASIC:
			{
				m_dicUserMusicTable[_iMusicIndex].iMusicScore_1 = _iBestScore;
			}
			break;
			case eDifficulty.PRO:
			{
				m_dicUserMusicTable[_iMusicIndex].iMusicScore_2 = _iBestScore;
			}
			break;
			case eDifficulty.LEGEND:
			{
				m_dicUserMusicTable[_iMusicIndex].iMusicScore_3 = _iBestScore;
			}
			break;
			case eDifficulty.EXTRA:
			{
				m_dicUserMusicTable[_iMusicIndex].iMusicScore_4 = _iBestScore;
			}
			break;
		}

		SaveTable();

		return true;
	}

	public bool ContainsKey(int _iMusicIndex)
	{
		// Equivalent to GetUserMusicData returning non-null.
		return m_dicUserMusicTable.ContainsKey(_iMusicIndex);
	}

	/// <summary>
	/// 모든 곡의 메달 통계를 낸다.
	/// </summary>
	public TotalMedals ComputeMyMedals()
	{
		// Counters reset first because the accumulator object is shared across calls.
		m_cTotalMedals.iTotal_AllMedals = 0;
		m_cTotalMedals.iTotal_AllPerfectPlus = 0;
		m_cTotalMedals.iTotal_AllCombo = 0;
		m_cTotalMedals.iTotal_Gold = 0;
		m_cTotalMedals.iTotal_Silver = 0;
		m_cTotalMedals.iTotal_Bronze = 0;

		Dictionary<int, UserMusicData>.Enumerator enumerator = m_dicUserMusicTable.GetEnumerator();
		while (enumerator.MoveNext())
		{
			// Each of the four slots is graded on its own: S gives gold, A or B silver, C or D
			// bronze, and any other value such as None adds nothing.
			switch (enumerator.Current.Value.eMusicCompleteGrade_1)
			{
				case eGrade.S:
					m_cTotalMedals.iTotal_Gold += 1;
					break;
				case eGrade.A: case eGrade.B:
					m_cTotalMedals.iTotal_Silver += 1;
					break;
				case eGrade.C: case eGrade.D:
					m_cTotalMedals.iTotal_Bronze += 1;
					break;
			}

			switch (enumerator.Current.Value.eMusicCompleteGrade_2)
			{
				case eGrade.S:
					m_cTotalMedals.iTotal_Gold += 1;
					break;
				case eGrade.A:
				case eGrade.B:
					m_cTotalMedals.iTotal_Silver += 1;
					break;
				case eGrade.C:
				case eGrade.D:
					m_cTotalMedals.iTotal_Bronze += 1;
					break;
			}

			switch (enumerator.Current.Value.eMusicCompleteGrade_3)
			{
				case eGrade.S:
					m_cTotalMedals.iTotal_Gold += 1;
					break;
				case eGrade.A:
				case eGrade.B:
					m_cTotalMedals.iTotal_Silver += 1;
					break;
				case eGrade.C:
				case eGrade.D:
					m_cTotalMedals.iTotal_Bronze += 1;
					break;
			}

			switch (enumerator.Current.Value.eMusicCompleteGrade_4)
			{
				case eGrade.S:
					m_cTotalMedals.iTotal_Gold += 1;
					break;
				case eGrade.A: case eGrade.B:
					m_cTotalMedals.iTotal_Silver += 1;
					break;
				case eGrade.C:
				case eGrade.D:
					m_cTotalMedals.iTotal_Bronze += 1;
					break;
			}

			// Combo medals are counted in addition to the grade medal, so one chart with S and
			// AllCombo adds one gold and one all-combo.
			switch (enumerator.Current.Value.eMusicComboGrade_1)
			{
				case eComboGrade.AllCombo:		m_cTotalMedals.iTotal_AllCombo+=1; break;
				case eComboGrade.AllPerfectPlus:m_cTotalMedals.iTotal_AllPerfectPlus+=1; break;
			}

			switch (enumerator.Current.Value.eMusicComboGrade_2)
			{
				case eComboGrade.AllCombo: m_cTotalMedals.iTotal_AllCombo+=1; break;
				case eComboGrade.AllPerfectPlus: m_cTotalMedals.iTotal_AllPerfectPlus+=1; break;

			}

			switch (enumerator.Current.Value.eMusicComboGrade_3)
			{
				case eComboGrade.AllCombo:	m_cTotalMedals.iTotal_AllCombo+=1; break;
				case eComboGrade.AllPerfectPlus: m_cTotalMedals.iTotal_AllPerfectPlus+=1; break;

			}

			switch(enumerator.Current.Value.eMusicComboGrade_4)
			{
				case eComboGrade.AllCombo:	m_cTotalMedals.iTotal_AllCombo+=1; break;
				case eComboGrade.AllPerfectPlus: m_cTotalMedals.iTotal_AllPerfectPlus+=1; break;
			}
		}

		// The overall total here counts only gold, silver and bronze; combo medals stay in their
		// own counters. With 2 gold, 1 silver and 3 all-combo it is 3.
		m_cTotalMedals.iTotal_AllMedals = m_cTotalMedals.iTotal_Gold + m_cTotalMedals.iTotal_Silver + m_cTotalMedals.iTotal_Bronze;

		return m_cTotalMedals;
	}

	/// <summary>
	/// Same per-slot tally through the private helper, but the total also includes the combo
	/// counters. With checkComboGrade true, a slot with a combo medal counts only that medal, so S
	/// plus AllCombo adds 1 all-combo and no gold; with false, only the grade medal counts.
	/// </summary>
	public TotalMedals ComputeMyMedals(bool checkComboGrade)
	{
		m_cTotalMedals.iTotal_AllMedals = 0;
		m_cTotalMedals.iTotal_AllPerfectPlus = 0;
		m_cTotalMedals.iTotal_AllCombo = 0;
		m_cTotalMedals.iTotal_Gold = 0;
		m_cTotalMedals.iTotal_Silver = 0;
		m_cTotalMedals.iTotal_Bronze = 0;

		Dictionary<int, UserMusicData>.Enumerator enumerator = m_dicUserMusicTable.GetEnumerator();
		while (enumerator.MoveNext()) {

			ComputeMyMedals(ref m_cTotalMedals, enumerator.Current.Value.eMusicCompleteGrade_1, enumerator.Current.Value.eMusicComboGrade_1, checkComboGrade);
			ComputeMyMedals(ref m_cTotalMedals, enumerator.Current.Value.eMusicCompleteGrade_2, enumerator.Current.Value.eMusicComboGrade_2, checkComboGrade);
			ComputeMyMedals(ref m_cTotalMedals, enumerator.Current.Value.eMusicCompleteGrade_3, enumerator.Current.Value.eMusicComboGrade_3, checkComboGrade);
			ComputeMyMedals(ref m_cTotalMedals, enumerator.Current.Value.eMusicCompleteGrade_4, enumerator.Current.Value.eMusicComboGrade_4, checkComboGrade);
		}

		// The helper counts at most one medal per slot, so this total equals the number of slots
		// that earned any medal.
		m_cTotalMedals.iTotal_AllMedals = m_cTotalMedals.iTotal_AllPerfectPlus + m_cTotalMedals.iTotal_AllCombo + m_cTotalMedals.iTotal_Gold + m_cTotalMedals.iTotal_Silver + m_cTotalMedals.iTotal_Bronze;

		return m_cTotalMedals;
	}

	/// <summary>
	/// Counts at most one medal for the slot. A combo medal wins when checkComboGrade is true and
	/// the slot has AllPerfectPlus or AllCombo; any other combo value falls through to the grade
	/// mapping.
	/// </summary>
	private void ComputeMyMedals(ref TotalMedals totalMedals, eGrade grade, eComboGrade comboGrade, bool checkComboGrade)
	{
		// 콤보 등급의 경우, edit scope에서 선택된 곡컨트롤러의 것으로 적용 
		if (checkComboGrade) {
			switch (comboGrade)
			{
				case eComboGrade.AllPerfectPlus:	totalMedals.iTotal_AllPerfectPlus++; return;
				case eComboGrade.AllCombo:			totalMedals.iTotal_AllCombo++; return;
			}
		}
		switch (grade)
		{
			case eGrade.S:
				totalMedals.iTotal_Gold += 1;
				break;
			case eGrade.A:
			case eGrade.B:
				totalMedals.iTotal_Silver += 1;
				break;
			case eGrade.C:
			case eGrade.D:
				totalMedals.iTotal_Bronze += 1;
				break;
		}
	}

	/// <summary>
	/// 모든 곡을 플레이한 횟수의 총합을 구한다
	/// </summary>
	/// <returns>모든 곡을 플레이한 총합 횟수</returns>
	public int CalcAllMusicPlayCount()
	{
		// Sums only the four single-play counts of every entry; multi-play counts are not
		// included. An empty table gives 0.
		int iTotalPlayCount = 0;

		Dictionary<int, UserMusicData>.Enumerator enumerator = m_dicUserMusicTable.GetEnumerator();
		while (enumerator.MoveNext())
		{
			iTotalPlayCount += enumerator.Current.Value.iPlayCount_1;
			iTotalPlayCount += enumerator.Current.Value.iPlayCount_2;
			iTotalPlayCount += enumerator.Current.Value.iPlayCount_3;
			iTotalPlayCount += enumerator.Current.Value.iPlayCount_4;
		}

		return iTotalPlayCount;
	}

	/// <summary>
	/// 가장 마지막으로 다운로드 받은 순서를 반환
	/// </summary>
	public int GetLastUsableDownloadIndex()
	{
		// Returns one more than the highest iDownloadIndex in the table, so an empty table gives 1
		// and indices 3, 7 and 5 give 8. Callers take this value before inserting, so each
		// assignment becomes the new maximum.
		int iLastIndex = 0;

		Dictionary<int, UserMusicData>.Enumerator enumerator = m_dicUserMusicTable.GetEnumerator();
		while (enumerator.MoveNext())
		{
			if (iLastIndex < enumerator.Current.Value.iDownloadIndex)
				iLastIndex = enumerator.Current.Value.iDownloadIndex;
		}

		iLastIndex++;

		return iLastIndex;
	}

	/// <summary>
	/// IAP(구매)한 곡의 개수 반환
	/// 인앱 복원 체크에 사용
	/// </summary>
	public int GetIAPSongCount()
	{
		// Counts only entries whose purchase type is Purchased; Limit and Infinite entries are not
		// included.
		int iIAPSongCount = 0;

		foreach (KeyValuePair<int, UserMusicData> kvp in m_dicUserMusicTable)
		{
			if (kvp.Value.purchaseType == ePurchaseType.Purchased)
			{
				iIAPSongCount++;
			}
		}

		return iIAPSongCount;
	}

	/// <summary>
	/// 테이블에 등록된 곡 수 반환
	/// </summary>
	public int GetAllSongCount()
	{
		// Counts every entry, including ones created only by downloads or game results without any
		// purchase.
		return m_dicUserMusicTable.Count;
	}

	/// <summary>
	/// 뮤직 아이디 와 난이도로 CompleteGrade를 반환
	/// </summary>
	public eGrade GetCompleteGrade(int _iMUsicID,eDifficulty _eDifficulty)
	{
		// Unknown songs and difficulties outside the four cases return None.
		eGrade iGrade = eGrade.None;

		if(!m_dicUserMusicTable.ContainsKey(_iMUsicID))
			return iGrade;

		switch (_eDifficulty)
		{
			case eDifficulty.BASIC:
			{
				iGrade = m_dicUserMusicTable[_iMUsicID].eMusicCompleteGrade_1;
			}
			break;
			case eDifficulty.PRO:
			{
				iGrade = m_dicUserMusicTable[_iMUsicID].eMusicCompleteGrade_2;
			}
			break;
			case eDifficulty.LEGEND:
			{
				iGrade = m_dicUserMusicTable[_iMUsicID].eMusicCompleteGrade_3;
			}
			break;
			case eDifficulty.EXTRA:
			{
				iGrade = m_dicUserMusicTable[_iMUsicID].eMusicCompleteGrade_4;
			}
			break;
		}

		return iGrade;
	}

	/// <summary>
	/// An unknown song returns false without creating an entry; a known one is saved immediately.
	/// </summary>
	public bool UpdateFavorite(int _iMusicID, bool _bActive)
	{
		if (m_dicUserMusicTable.ContainsKey(_iMusicID) == true)
		{
			m_dicUserMusicTable[_iMusicID].bFavorite = _bActive;
			SaveTable();
			return true;
		}

		return false;
	}

	public bool IsHaveExtra(int _iMusicID)
	{
		// Unknown songs read as having no extra chart.
		if (m_dicUserMusicTable.ContainsKey(_iMusicID))
			return m_dicUserMusicTable[_iMusicID].bIsHaveExtra;

		return false;
	}


	/// <summary>
	/// Changes the flag in memory only, with no SaveTable call, so it persists with the next method
	/// that saves. An unknown song only logs a warning.
	/// </summary>
	public void UpdateHaveExtra(int _iMusicID, bool _bIsHaveExtra)
	{
		if (m_dicUserMusicTable.ContainsKey(_iMusicID))
		{
			m_dicUserMusicTable[_iMusicID].bIsHaveExtra = _bIsHaveExtra;
		}
		else
		{
			Debug.LogWarningFormat("[m_dicUserMusicTable] not contatins MusicID : {0}", _iMusicID);
		}
	}
	
	public ePurchaseType GetPurchaseType(int _iMusicID)
	{
		// Unknown songs report ePurchaseType.None, the same as a known song never bought.
		if (m_dicUserMusicTable.ContainsKey(_iMusicID))
		{
			return m_dicUserMusicTable[_iMusicID].purchaseType;
		}
		
		return ePurchaseType.None;
	}

	public int GetBuyTimeIndex(int _iMusicID)
	{
		// Returns 0 for unknown songs; other values come from LoadServerData's counter or from
		// loaded data.
		if (m_dicUserMusicTable.ContainsKey(_iMusicID))
		{
			return m_dicUserMusicTable[_iMusicID].iBuyTimeIndex;
		}
		
		return 0;
	}
}
