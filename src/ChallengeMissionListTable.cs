/*
 * Caches challenge mission rank records per difficulty name and music index, filled from an SQLite
 * table, from a serialized byte array or from a server reply. LoadDBTable and LoadBytesTable each
 * build a whole inner dictionary per difficulty and pass it to the dictionary overload of
 * AddChallengeMissionListData. LoadServerData builds a single music entry, passes it to the
 * single-entry overload, then saves the table. The getters call LoadDB themselves when nothing is
 * cached yet. GetRandomChallengeMissionData hands out a copy of a random record and removes it,
 * while GetRandomChallengeMissionData_Default fabricates a record instead.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

using ICSharpCode.SharpZipLib.Zip;

public class ChallengeMissionListTable : TsBaseTable
{
	/// <summary>
	/// The outer key is a difficulty name: an eDifficulty.ToString() value, or the table name
	/// passed to LoadDBTable. The inner key is the music index. An empty outer dictionary is what
	/// IsLoadTable reads as not loaded.
	/// </summary>
	private Dictionary<string, Dictionary<int, ChallengeMissionListData>>		m_dicChallengeMissionListList = new Dictionary<string, Dictionary<int, ChallengeMissionListData>>();
	
	/// <summary>
	/// The lazy LoadDB calls in this class pass this name back in.
	/// </summary>
	public ChallengeMissionListTable()
	{
		m_strFileName = "ChallengeMissionList";
	}
	
	/// <summary>
	/// Drops every difficulty, so the next getter call finds the table unloaded and calls LoadDB
	/// again.
	/// </summary>
	public override void				Initialize()
	{
		m_dicChallengeMissionListList.Clear();
	}

	/// <summary>
	/// Loaded means at least one difficulty key exists, even if its inner dictionary or its rank
	/// lists are empty.
	/// </summary>
	public override bool				IsLoadTable()
	{
		if (0 == m_dicChallengeMissionListList.Count)
			return false;

		return true;
	}

	/// <summary>
	/// Reads every row as one music entry with exactly three rank records, taken from the _1, _2
	/// and _3 columns. It then replaces the whole inner dictionary stored under strTableName. A
	/// null query returns false and leaves the cache untouched.
	/// </summary>
	public override bool?				LoadDBTable(SQLiteQuery pTable, string strTableName)
	{
		if (null == pTable)
		{
			return false;
		}

		Dictionary<int, ChallengeMissionListData>		dicChallengeMissionListData = new Dictionary<int, ChallengeMissionListData>();

		while (pTable.Step())
		{
			ChallengeMissionListData		cChallengeMissionListData	= new ChallengeMissionListData();
			// The music index becomes the inner key, so a later row with the same index replaces
			// the earlier one.
			cChallengeMissionListData.iMusicIndex						= GetIntFromSQL(eChallengeMissionListDataType.i_MusicIndex.ToString());

			// Rank 1.
			ChallengeMissionData	cChallengeMissionData	= new ChallengeMissionData();
			cChallengeMissionData.iRank						= GetIntFromSQL(eChallengeMissionListDataType.i_Rank_1.ToString());
			cChallengeMissionData.strUserID					= GetStrFromSQL(eChallengeMissionListDataType.s_UserID_1.ToString());
			cChallengeMissionData.strNickname				= GetStrFromSQL(eChallengeMissionListDataType.s_Nickname_1.ToString());
			cChallengeMissionData.iAvatarIndex				= GetIntFromSQL(eChallengeMissionListDataType.i_AvatarIndex_1.ToString());
			// The DB stores the country as text, which is parsed to eCountry here, whereas the
			// byte format stores it as an int.
			cChallengeMissionData.eCountryType				= TsUtil.StringToEnum<eCountry>(GetStrFromSQL(eChallengeMissionListDataType.s_Country_1.ToString()));
			cChallengeMissionData.iScore					= GetIntFromSQL(eChallengeMissionListDataType.i_Score_1.ToString());
			cChallengeMissionListData.listChallengeMissionList.Add(cChallengeMissionData);

			// Rank 2.
			cChallengeMissionData				= new ChallengeMissionData();
			cChallengeMissionData.iRank			= GetIntFromSQL(eChallengeMissionListDataType.i_Rank_2.ToString());
			cChallengeMissionData.strUserID		= GetStrFromSQL(eChallengeMissionListDataType.s_UserID_2.ToString());
			cChallengeMissionData.strNickname	= GetStrFromSQL(eChallengeMissionListDataType.s_Nickname_2.ToString());
			cChallengeMissionData.iAvatarIndex	= GetIntFromSQL(eChallengeMissionListDataType.i_AvatarIndex_2.ToString());
			cChallengeMissionData.eCountryType	= TsUtil.StringToEnum<eCountry>(GetStrFromSQL(eChallengeMissionListDataType.s_Country_2.ToString()));
			cChallengeMissionData.iScore		= GetIntFromSQL(eChallengeMissionListDataType.i_Score_2.ToString());
			cChallengeMissionListData.listChallengeMissionList.Add(cChallengeMissionData);

			// Rank 3.
			cChallengeMissionData				= new ChallengeMissionData();
			cChallengeMissionData.iRank			= GetIntFromSQL(eChallengeMissionListDataType.i_Rank_3.ToString());
			cChallengeMissionData.strUserID		= GetStrFromSQL(eChallengeMissionListDataType.s_UserID_3.ToString());
			cChallengeMissionData.strNickname	= GetStrFromSQL(eChallengeMissionListDataType.s_Nickname_3.ToString());
			cChallengeMissionData.iAvatarIndex	= GetIntFromSQL(eChallengeMissionListDataType.i_AvatarIndex_3.ToString());
			cChallengeMissionData.eCountryType	= TsUtil.StringToEnum<eCountry>(GetStrFromSQL(eChallengeMissionListDataType.s_Country_3.ToString()));
			cChallengeMissionData.iScore		= GetIntFromSQL(eChallengeMissionListDataType.i_Score_3.ToString());
			cChallengeMissionListData.listChallengeMissionList.Add(cChallengeMissionData);

			CreateDummyRankData();

			dicChallengeMissionListData[cChallengeMissionListData.iMusicIndex]	= cChallengeMissionListData;
		}

		// Assigned after the loop, so a query with no rows still registers strTableName with an
		// empty dictionary and makes IsLoadTable true.
		AddChallengeMissionListData(strTableName, dicChallengeMissionListData);

		return true;
	}

	/// <summary>
	/// Clears the cache first, so the bytes replace all data rather than merging with it. Null or
	/// empty input returns false and leaves the cache as it was.
	/// </summary>
	public override bool?				LoadBytesTable(byte[] arrBytes)
	{
		if (null == arrBytes)
		{
			return false;
		}

		if (0 >= arrBytes.Length)
		{
			return false;
		}

		UnitySerializer			cUnitySerializer		= new UnitySerializer(arrBytes);
		m_dicChallengeMissionListList.Clear();

		// Layout: the difficulty count, then per difficulty an entry count, then per entry the
		// music index, a rank count and that many records of rank, user ID, nickname, avatar,
		// country as int and score. This must match GetBytesTable field for field.
		int		iChallengeMissionListDifficulty		= cUnitySerializer.DeserializeInt();
		eDifficulty	eLoadDifficulty					= eDifficulty.BASIC;
        for (int j = 0; j < iChallengeMissionListDifficulty; ++j)
		{
			// No difficulty name is read from the bytes. Block j (counting from 0) is filed under
			// the eDifficulty whose value is j + 1, so the third block goes under value 3.
			eLoadDifficulty								= (eDifficulty)(j + 1);
			Dictionary<int, ChallengeMissionListData> dicChallengeMissionListData		= new Dictionary<int, ChallengeMissionListData>();
			int iChallengeMissionListData				= cUnitySerializer.DeserializeInt();
            for (int i = 0; i < iChallengeMissionListData; ++i)
			{
				ChallengeMissionListData cChallengeMissionListData = new ChallengeMissionListData();
				cChallengeMissionListData.iMusicIndex	= cUnitySerializer.DeserializeInt();

                int iMissionListData = cUnitySerializer.DeserializeInt();
                for (int k = 0; k < iMissionListData; ++k)
				{
					ChallengeMissionData cChallengeMissionData = new ChallengeMissionData();
					cChallengeMissionData.iRank			= cUnitySerializer.DeserializeInt();
					cChallengeMissionData.strUserID		= cUnitySerializer.DeserializeString();
					cChallengeMissionData.strNickname	= cUnitySerializer.DeserializeString();
					cChallengeMissionData.iAvatarIndex	= cUnitySerializer.DeserializeInt();
					cChallengeMissionData.eCountryType	= (eCountry)cUnitySerializer.DeserializeInt();
					cChallengeMissionData.iScore		= cUnitySerializer.DeserializeInt();
					cChallengeMissionListData.listChallengeMissionList.Add(cChallengeMissionData);
				}

				dicChallengeMissionListData[cChallengeMissionListData.iMusicIndex]	= cChallengeMissionListData;
			}

			AddChallengeMissionListData(eLoadDifficulty.ToString(), dicChallengeMissionListData);
		}

		return true;
	}

	/// <summary>
	/// Loads from the DB first if the cache is empty, and returns null if it is still empty
	/// afterwards. Difficulty blocks are written in the dictionary's enumeration order, which is
	/// the order LoadBytesTable maps to eDifficulty values.
	/// </summary>
	public override byte[]				GetBytesTable()
	{
		if (0 == m_dicChallengeMissionListList.Count)
			LoadDB(m_strFileName);

		if (0 == m_dicChallengeMissionListList.Count)
			return null;

		UnitySerializer		cUnitySerializer	= new UnitySerializer();

		cUnitySerializer.Serialize(m_dicChallengeMissionListList.Count);
		foreach (KeyValuePair<string, Dictionary<int, ChallengeMissionListData>> tDiff in m_dicChallengeMissionListList)
		{
			cUnitySerializer.Serialize(tDiff.Value.Count);
			foreach (KeyValuePair<int, ChallengeMissionListData> tList in tDiff.Value)
			{
				cUnitySerializer.Serialize(tList.Value.iMusicIndex);
				cUnitySerializer.Serialize(tList.Value.listChallengeMissionList.Count);

				for (int j = 0; j < tList.Value.listChallengeMissionList.Count; ++j)
				{
					cUnitySerializer.Serialize(tList.Value.listChallengeMissionList[j].iRank);
					cUnitySerializer.Serialize(tList.Value.listChallengeMissionList[j].strUserID);
					// A null nickname is written as an empty string, so after a round trip it
					// comes back as "" rather than null.
					cUnitySerializer.Serialize(false == string.IsNullOrEmpty(tList.Value.listChallengeMissionList[j].strNickname)
												? tList.Value.listChallengeMissionList[j].strNickname : string.Empty);
					cUnitySerializer.Serialize(tList.Value.listChallengeMissionList[j].iAvatarIndex);
					cUnitySerializer.Serialize((int)tList.Value.listChallengeMissionList[j].eCountryType);
					cUnitySerializer.Serialize(tList.Value.listChallengeMissionList[j].iScore);
				}
			}
		}

		return cUnitySerializer.ByteArray;
	}

	/// <summary>
	/// Only adds or replaces a music entry inside a difficulty that is already present. If
	/// _strTableName has no inner dictionary yet, the entry is dropped without any notice.
	/// </summary>
	public void				AddChallengeMissionListData(string _strTableName, ChallengeMissionListData _cChallengeMissionListData)
	{
		if (true == m_dicChallengeMissionListList.ContainsKey(_strTableName))
			m_dicChallengeMissionListList[_strTableName][_cChallengeMissionListData.iMusicIndex]	= _cChallengeMissionListData;
	}

	/// <summary>
	/// Replaces the whole inner dictionary for _strTableName and keeps a reference to the caller's
	/// dictionary.
	/// </summary>
	public void				AddChallengeMissionListData(string _strTableName, Dictionary<int, ChallengeMissionListData> _dicChallengeMissionListData)
	{
		m_dicChallengeMissionListList[_strTableName]	= _dicChallengeMissionListData;
	}

	/// <summary>
	/// Returns false only for a null reply or null Data. An empty Mission_list still stores an
	/// entry with an empty rank list, which ContainsChallengeMissionData then reports as false.
	/// </summary>
	public bool				LoadServerData(user.challengeMissionListReturn _challengeMissionListReturn)
	{
		if (null == _challengeMissionListReturn ||
			null == _challengeMissionListReturn.Data)
			return false;

		ChallengeMissionListData	cChallengeMissionListData	= new ChallengeMissionListData();
		cChallengeMissionListData.iMusicIndex					= _challengeMissionListReturn.Data.Music_idx;
		// The server's integer difficulty is cast straight to eDifficulty, and its name becomes
		// the outer key.
		eDifficulty					eMusicDifficulty			= (eDifficulty)_challengeMissionListReturn.Data.Difficulty;

		Dictionary<int, user.getTotalMusicRankList> dicTotalMusicRankInfo	= _challengeMissionListReturn.Data.Mission_list;
		if (null == dicTotalMusicRankInfo ||
			0 >= dicTotalMusicRankInfo.Count)
		{
		}
		else
		{
			foreach (KeyValuePair<int, user.getTotalMusicRankList> tTotalMusicRankInfo in dicTotalMusicRankInfo)
			{
				ChallengeMissionData	cChallengeMissionData	= new ChallengeMissionData();
				cChallengeMissionData.iRank						= tTotalMusicRankInfo.Value.Rank;
				cChallengeMissionData.strUserID					= tTotalMusicRankInfo.Value.Id;
				cChallengeMissionData.strNickname				= tTotalMusicRankInfo.Value.Nick;
				cChallengeMissionData.iAvatarIndex				= tTotalMusicRankInfo.Value.U_avatar;
				if (false == string.IsNullOrEmpty(tTotalMusicRankInfo.Value.Country))
					cChallengeMissionData.eCountryType			= TsUtil.StringToEnum<eCountry>(tTotalMusicRankInfo.Value.Country.ToUpper());
				else	// 국가 코드가 없는 경우 App의 국가 값으로 지정
					cChallengeMissionData.eCountryType			= eCountry.GO;
				cChallengeMissionData.iScore					= tTotalMusicRankInfo.Value.Score;
				cChallengeMissionListData.listChallengeMissionList.Add(cChallengeMissionData);
			}
		}

		// Goes through the single-entry overload, so nothing is stored when that difficulty was
		// never loaded. SaveTable still runs and true is still returned in that case.
		AddChallengeMissionListData(eMusicDifficulty.ToString(), cChallengeMissionListData);
		SaveTable();

		return true;
	}

	private void			CreateDummyRankData()
	{
	}

	/// <summary>
	/// Asks SGT.Data to persist this table under Key_ChallengeMissionListTable.
	/// </summary>
	public void					SaveTable()
	{
		SGT.Data.SaveTable_PlayerPrefs(TsDataManagerSGT.eKey.Key_ChallengeMissionListTable);
	}

	/// <summary>
	/// For a missing difficulty, the out dictionary is null, an error is logged and false is
	/// returned.
	/// </summary>
	public bool					GetChallengeMissionListData(string _strTableName, out Dictionary<int, ChallengeMissionListData> _dicChallengeMissionListData)
	{
		if (false == IsLoadTable())
			LoadDB(m_strFileName);

		if (false == m_dicChallengeMissionListList.TryGetValue(_strTableName, out _dicChallengeMissionListData))
		{
			Debug.LogError(_strTableName + " is null");
			return false;
		}

		return true;
	}
	
	/// <summary>
	/// Returns null both when the difficulty is missing, with an error log, and when the music
	/// index is absent, without one.
	/// </summary>
	public ChallengeMissionListData			GetChallengeMissionListData(int _iMusicIndex, string _strTableName = "")
	{
		if (false == IsLoadTable())
			LoadDB(m_strFileName);

		Dictionary<int, ChallengeMissionListData>		dicChallengeMissionListData;
		if (false == m_dicChallengeMissionListList.TryGetValue(_strTableName, out dicChallengeMissionListData))
		{
			Debug.LogError(_strTableName + " is null");
			return null;
		}

		if (true == dicChallengeMissionListData.ContainsKey(_iMusicIndex))
			return dicChallengeMissionListData[_iMusicIndex];

		return null;
	}

	/// <summary>
	/// Unlike the getters, this does not load the table when it is empty. An unknown difficulty
	/// logs an error and returns false.
	/// </summary>
	public bool								ContainsKey(eDifficulty _eDifficulty, int _iMusicIndex)
	{
		Dictionary<int, ChallengeMissionListData>		dicChallengeMissionListData;
		if (false == m_dicChallengeMissionListList.TryGetValue(_eDifficulty.ToString(), out dicChallengeMissionListData))
		{
			Debug.LogError(m_strFileName + " is null");
			return false;
		}

		return dicChallengeMissionListData.ContainsKey(_iMusicIndex);
	}

	/// <summary>
	/// Same lookup as the string overload but keyed by the enum's name. Missing data is logged at
	/// normal level rather than as an error.
	/// </summary>
	public ChallengeMissionListData		GetChallengeMissionListData(eDifficulty _eDifficulty, int _iMusicIndex)
	{
		if (false == IsLoadTable())
			LoadDB(m_strFileName);

		string			strDifficulty		= _eDifficulty.ToString();
		Dictionary<int, ChallengeMissionListData>		dicChallengeMissionListData;
		if (false == m_dicChallengeMissionListList.TryGetValue(strDifficulty, out dicChallengeMissionListData))
		{
			Debug.Log(strDifficulty + " is null");
			return null;
		}

		if (false == dicChallengeMissionListData.ContainsKey(_iMusicIndex))
		{
			Debug.Log("\"" + strDifficulty + "\" Table has not contains \t'" + _iMusicIndex.ToString() + "' field");
			return null;
		}

		return dicChallengeMissionListData[_iMusicIndex];
	}

	/// <summary>
	/// True only when the entry exists and still holds at least one rank record. It neither loads
	/// the table nor logs. Because GetRandomChallengeMissionData removes records, this can turn
	/// false after enough draws.
	/// </summary>
	public bool				ContainsChallengeMissionData(eDifficulty _eDifficulty, int _iMusicIndex)
	{
		string			strDifficulty	= _eDifficulty.ToString();
		Dictionary<int, ChallengeMissionListData>		dicChallengeMissionListData;
		if (false == m_dicChallengeMissionListList.TryGetValue(strDifficulty, out dicChallengeMissionListData))
			return false;

		if (false == dicChallengeMissionListData.ContainsKey(_iMusicIndex))
			return false;

		if (0 < dicChallengeMissionListData[_iMusicIndex].listChallengeMissionList.Count)
			return true;

		return false;
	}

	/// <summary>
	/// Returns null when the entry is missing or its list is null or empty. Otherwise it copies the
	/// chosen record into a new object and removes the original from the cached list. With three
	/// records, the first three calls return different records and the fourth returns null. The
	/// removal is not saved.
	/// </summary>
	public ChallengeMissionData			GetRandomChallengeMissionData(eDifficulty _eDifficulty, int _iMusicIndex)
	{
		ChallengeMissionListData		cChallengeMissionListData	= GetChallengeMissionListData(_eDifficulty, _iMusicIndex);
		if (null == cChallengeMissionListData)
			return null;

		if (null == cChallengeMissionListData.listChallengeMissionList)
			return null;

		if (0 >= cChallengeMissionListData.listChallengeMissionList.Count)
			return null;

		// Used directly as a list index, so it must fall in 0 to Count - 1.
		int						iRandomIndex				= TsUtil.RandomRangeForContainerIndex(0, cChallengeMissionListData.listChallengeMissionList.Count);
		ChallengeMissionData	cChallengeMissionData		= new ChallengeMissionData();
		cChallengeMissionData.iRank							= cChallengeMissionListData.listChallengeMissionList[iRandomIndex].iRank;
		cChallengeMissionData.strUserID						= cChallengeMissionListData.listChallengeMissionList[iRandomIndex].strUserID;
		cChallengeMissionData.strNickname					= cChallengeMissionListData.listChallengeMissionList[iRandomIndex].strNickname;
		cChallengeMissionData.iAvatarIndex					= cChallengeMissionListData.listChallengeMissionList[iRandomIndex].iAvatarIndex;
		cChallengeMissionData.eCountryType					= cChallengeMissionListData.listChallengeMissionList[iRandomIndex].eCountryType;
		cChallengeMissionData.iScore						= cChallengeMissionListData.listChallengeMissionList[iRandomIndex].iScore;

		// 삭제
		cChallengeMissionListData.listChallengeMissionList.RemoveAt(iRandomIndex);
		
		return cChallengeMissionData;
	}

	/// <summary>
	/// Fabricates a rank record scaled by difficulty. With a difficulty value of 2,
	/// _iMusicDifficulty 5 and the default seed 4000, the limit is 2 * 5 * 4000 = 40000. The rank
	/// is drawn from 1 to 40000, and the score is 40000 plus a draw from 0 to 4000.
	/// </summary>
	public ChallengeMissionData		GetRandomChallengeMissionData_Default(eDifficulty _eDifficulty, int _iMusicDifficulty, int _iMusicIndex)
	{
		// Fallback seed, kept when no DefaultSettingTable is available.
		int			iChallengeMissionSeedValue		= 4000;
		DefaultSettingTable			cDefaultSettingTable	= SGT.Table.GetTable<DefaultSettingTable>();
		if (null != cDefaultSettingTable)
			iChallengeMissionSeedValue		= cDefaultSettingTable.GetChallengeMissionSeedValue();

		int		RankMaxDummyLimit						= (int)(_eDifficulty) * _iMusicDifficulty * iChallengeMissionSeedValue;
		ChallengeMissionData			cChallengeMissionData	= new ChallengeMissionData();
		cChallengeMissionData.iRank						= TsUtil.RandomRange(1, RankMaxDummyLimit);
		// Two random numbers drawn for the range 10000 to 100000, joined as text.
		cChallengeMissionData.strUserID					= string.Format("{0}{1}", TsUtil.RandomRangeForContainerIndex(10000, 100000), TsUtil.RandomRangeForContainerIndex(10000, 100000));
		cChallengeMissionData.strNickname				= string.Empty;
		cChallengeMissionData.iAvatarIndex				= TsUtil.RandomRangeForContainerIndex(1, 12);
		CountryTable				cCountryTable		= SGT.Table.GetTable<CountryTable>();
		// Picks from the countries currently loaded in CountryTable.
		cChallengeMissionData.eCountryType				= cCountryTable.GetRandomCountryData();
		cChallengeMissionData.iScore					= RankMaxDummyLimit + TsUtil.RandomRange(0, RankMaxDummyLimit / 10);

		return cChallengeMissionData;
	}
}
