/*
 * Plays live in one dictionary keyed by their index. LoadDBTable fills it from SQLite rows, while
 * LoadBytesTable and GetBytesTable read and write it as a count followed by fixed-order records.
 * The three UpdateScore methods pass through AddScoreData, which picks an index one above the
 * highest key, stamps the entry, stores it and saves the whole table through
 * SGT.Data.SaveTable_PlayerPrefs. ClearPlayData empties the dictionary and saves it the same way.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Journal of the plays not yet sent to the server, keyed by a running index. Every play adds one
/// entry and the table is saved at once; TsDataManagerSGT uploads the entries and then calls
/// ClearPlayData.
/// </summary>
public class ScoreDataTable : TsBaseTable
{
	/// <summary>
	/// Keyed by iIndex: both loaders assign by key, so a later record with an index that is already
	/// present replaces the earlier one.
	/// </summary>
	private Dictionary<int, ScoreData> m_dicScoreDataTable = new Dictionary<int, ScoreData>();

	public ScoreDataTable()
	{
		m_strFileName = "ScoreData";
	}

	/// <summary>
	/// Hands out the live dictionary itself, so changes made by callers become part of the journal
	/// and are written by the next save.
	/// </summary>
	public Dictionary<int, ScoreData> DicScoreDataTable { get { return m_dicScoreDataTable; } }

	public override void Initialize()
	{
		m_dicScoreDataTable.Clear();
	}

	public override bool IsLoadTable()
	{
		// An empty journal reports as not loaded, which is the same state as before any load.
		return (0 != m_dicScoreDataTable.Count);
	}

	public override bool IsLocalOnlyLoadTable()
	{
		return true;
	}

	public override bool? LoadDBTable(SQLiteQuery pTable, string strTableName)
	{
		if (null == pTable)
		{
			return false;
		}

		// Unlike LoadBytesTable, this loop does not clear the dictionary first, so rows merge into
		// the entries already held.
		while (pTable.Step())
		{
			ScoreData cData = new ScoreData();
			cData.iIndex					= GetIntFromSQL(eScoreDataType.i_Index.ToString());
			cData.iMusicIndex				= GetIntFromSQL(eScoreDataType.i_MusicIndex.ToString());
			cData.iMusicScore				= GetIntFromSQL(eScoreDataType.i_MusicScore.ToString());
			cData.eMusicCompleteGrade		= (eGrade)GetIntFromSQL(eScoreDataType.i_MusicCompleteGrade.ToString());
			cData.eMusicComboGrade			= (eComboGrade)GetIntFromSQL(eScoreDataType.i_MusicComboGrade.ToString());
			cData.iPlayCount				= GetIntFromSQL(eScoreDataType.i_PlayCount.ToString());
			cData.eDifficultyType			= (eDifficulty)GetIntFromSQL(eScoreDataType.i_Difficulty.ToString());
			cData.fMultiple					= GetFloatFromSQL(eScoreDataType.f_Multiple.ToString());
			cData.iGainGP					= GetIntFromSQL(eScoreDataType.i_GainGP.ToString());
			cData.iCompleteAchievementIndex	= GetIntFromSQL(eScoreDataType.i_CompleteAchievementIndex.ToString());
			cData.eGamePlayType				= (ePlayType)GetIntFromSQL(eScoreDataType.i_GamePlayType.ToString());
			cData.strPlayDatetime			= GetStrFromSQL(eScoreDataType.s_PlayDatetime.ToString());
			cData.iMissionClear				= GetIntFromSQL(eScoreDataType.i_MissionClear.ToString());
			cData.iIsCredit					= GetIntFromSQL(eScoreDataType.i_IsCredit.ToString());

			m_dicScoreDataTable[cData.iIndex] = cData;
		}

		return true;
	}

	/// <summary>
	/// The read order must match GetBytesTable field for field.
	/// </summary>
	public override bool? LoadBytesTable(byte[] arrBytes)
	{
		if (null == arrBytes || 0 >= arrBytes.Length)
		{
			return false;
		}

		UnitySerializer cSerializer = new UnitySerializer(arrBytes);
		// Clearing comes after the null and empty check, so a missing blob leaves the current
		// entries untouched.
		m_dicScoreDataTable.Clear();

		// A stored count of 0 leaves the table empty and still returns true.
		int iCount = cSerializer.DeserializeInt();
		for (int i = 0; i < iCount; ++i)
		{
			ScoreData cData = new ScoreData();
			cData.iIndex					= cSerializer.DeserializeInt();
			cData.iMusicIndex				= cSerializer.DeserializeInt();
			cData.iMusicScore				= cSerializer.DeserializeInt();
			cData.eMusicCompleteGrade		= (eGrade)cSerializer.DeserializeInt();
			cData.eMusicComboGrade			= (eComboGrade)cSerializer.DeserializeInt();
			cData.iPlayCount				= cSerializer.DeserializeInt();
			cData.eDifficultyType			= (eDifficulty)cSerializer.DeserializeInt();
			cData.fMultiple					= cSerializer.DeserializeFloat();
			cData.iGainGP					= cSerializer.DeserializeInt();
			cData.iCompleteAchievementIndex	= cSerializer.DeserializeInt();
			cData.eGamePlayType				= (ePlayType)cSerializer.DeserializeInt();
			cData.strPlayDatetime			= cSerializer.DeserializeString();
			cData.iMissionClear				= cSerializer.DeserializeInt();
			cData.iIsCredit					= cSerializer.DeserializeInt();

			m_dicScoreDataTable[cData.iIndex] = cData;
		}

		return true;
	}

	public override byte[] GetBytesTable()
	{
		// No fallback to the table file here: an emptied journal must be saved empty.
		if (0 == m_dicScoreDataTable.Count)
		{
			return null;
		}

		UnitySerializer cSerializer = new UnitySerializer();
		// The count goes first so LoadBytesTable knows how many records follow.
		cSerializer.Serialize(m_dicScoreDataTable.Count);
		foreach (KeyValuePair<int, ScoreData> kvp in m_dicScoreDataTable)
		{
			cSerializer.Serialize(kvp.Value.iIndex);
			cSerializer.Serialize(kvp.Value.iMusicIndex);
			// Casting the obscured score, multiple and GP to plain int or float writes their
			// decrypted values into the bytes.
			cSerializer.Serialize((int)kvp.Value.iMusicScore);
			cSerializer.Serialize((int)kvp.Value.eMusicCompleteGrade);
			cSerializer.Serialize((int)kvp.Value.eMusicComboGrade);
			cSerializer.Serialize(kvp.Value.iPlayCount);
			cSerializer.Serialize((int)kvp.Value.eDifficultyType);
			cSerializer.Serialize((float)kvp.Value.fMultiple);
			cSerializer.Serialize((int)kvp.Value.iGainGP);
			cSerializer.Serialize(kvp.Value.iCompleteAchievementIndex);
			cSerializer.Serialize((int)kvp.Value.eGamePlayType);
			cSerializer.Serialize(kvp.Value.strPlayDatetime);
			cSerializer.Serialize(kvp.Value.iMissionClear);
			cSerializer.Serialize(kvp.Value.iIsCredit);
		}

		return cSerializer.ByteArray;
	}

	private void SaveTable()
	{
		SGT.Data.SaveTable_PlayerPrefs(TsDataManagerSGT.eKey.Key_ScoreDataTable);
	}

	/// <summary>
	/// Adds one play with the next free index and the current time, then saves the table.
	/// </summary>
	private bool AddScoreData(int _iMusicIndex, eDifficulty _eDifficulty, ePlayType _ePlayType, int _iMusicScore, eGrade _eCompleteGrade, eComboGrade _eComboGrade, int _iGainGP, int _iMissionClear, int _iUseCredit, float _fMultiple)
	{
		// The index becomes one above the largest key. For keys {0, 3, 7} it runs 0→1, 1→4, 4→8,
		// giving 8. An empty table gives 0, and gaps below the maximum are never reused.
		int iIndex = 0;
		foreach (int iKey in m_dicScoreDataTable.Keys)
		{
			if (iIndex <= iKey)
			{
				iIndex = iKey + 1;
			}
		}

		ScoreData cData = new ScoreData();
		cData.iIndex				= iIndex;
		cData.iMusicIndex			= _iMusicIndex;
		cData.iMusicScore			= _iMusicScore;
		cData.eMusicCompleteGrade	= _eCompleteGrade;
		cData.eMusicComboGrade		= _eComboGrade;
		// Each entry stands for a single play, so the count is always 1.
		cData.iPlayCount			= 1;
		cData.eDifficultyType		= _eDifficulty;
		cData.fMultiple				= _fMultiple;
		cData.iGainGP				= _iGainGP;
		cData.eGamePlayType			= _ePlayType;
		// Uses the device's local time as text with a 24-hour clock.
		cData.strPlayDatetime		= System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		cData.iMissionClear			= _iMissionClear;
		cData.iIsCredit				= _iUseCredit;

		// If the user table or its data is missing, iCompleteAchievementIndex stays at the int
		// default of 0.
		UserInfoTable cUserInfoTable = SGT.Table.GetTable<UserInfoTable>();
		UserInfoData cUserInfoData = (null != cUserInfoTable) ? cUserInfoTable.GetUserInfoData() : null;
		if (null != cUserInfoData)
		{
			cData.iCompleteAchievementIndex = cUserInfoData.iAchievementIndex;
		}

		// The new index is above every key, so this never overwrites an existing play.
		m_dicScoreDataTable[iIndex] = cData;
		// The whole table is saved after every play, so the entry persists even if the app stops
		// before the upload.
		SaveTable();

		return true;
	}

	public bool UpdateScore_TrackPlay(int _iMusicIndex, eDifficulty _eDifficulty)
	{
		// TrackPlay and GameOver entries carry a zero score, multiple and GP, and no grade, combo
		// grade, mission or credit value.
		return AddScoreData(_iMusicIndex, _eDifficulty, ePlayType.TrackPlay, 0, eGrade.None, eComboGrade.None, 0, 0, 0, 0f);
	}

	public bool UpdateScore_GameOver(int _iMusicIndex, eDifficulty _eDifficulty)
	{
		return AddScoreData(_iMusicIndex, _eDifficulty, ePlayType.GameOver, 0, eGrade.None, eComboGrade.None, 0, 0, 0, 0f);
	}

	public bool UpdateScore_GameClear(int _iMusicIndex, eDifficulty _eDifficulty, int _iMusicScore, eGrade _eCompleteGrade, eComboGrade _eComboGrade, int _iGainGP, int _iMissionClear, int _iUseCredit, float _fMultiple)
	{
		// Only a clear records the result values passed in.
		return AddScoreData(_iMusicIndex, _eDifficulty, ePlayType.GameClear, _iMusicScore, _eCompleteGrade, _eComboGrade, _iGainGP, _iMissionClear, _iUseCredit, _fMultiple);
	}

	/// <summary>
	/// Drops every play after an upload and saves the empty table.
	/// </summary>
	public bool ClearPlayData()
	{
		// Clearing and then saving also empties the stored copy, since GetBytesTable returns null
		// for an empty table.
		m_dicScoreDataTable.Clear();
		SaveTable();

		return true;
	}
}
