/*
 * Caches music rankings as a two-level map: a rank-type name such as TOTAL, BASIC, PRO or LEGEND
 * selects a table, and a music index within it selects the player's own rank plus a list of top
 * ranks. LoadDBTable, LoadBytesTable and the dictionary overload of AddMusicRankData create tables
 * whole. AddServerData then writes single entries into them through the other overload, which
 * drops entries whose table does not exist yet. GetBytesTable and LoadBytesTable share a nested
 * count-prefixed byte layout, and SaveTable hands the table to SGT.Data.SaveTable_PlayerPrefs
 * under the rank key.
 */
using UnityEngine;
using System.Collections.Generic;

public class MusicRankTable : TsBaseTable
{
	/// <summary>
	/// The outer key is a table name and the inner key a music index; each inner dictionary is
	/// replaced as a unit when a table is loaded.
	/// </summary>
	private Dictionary<string, Dictionary<int, MusicRankData>> m_dicMusicRankList = new Dictionary<string, Dictionary<int, MusicRankData>>();

	/// <summary>
	/// LoadDB receives this name in GetBytesTable and in the enum overload of GetMusicRankData.
	/// </summary>
	public MusicRankTable()
	{
		m_strFileName = "MusicRank";
	}

	public override void Initialize()
	{
		m_dicMusicRankList.Clear();
	}

	public override bool IsLoadTable()
	{
		// True once any table name exists, even if every inner dictionary is empty.
		return (0 == m_dicMusicRankList.Count) ? false : true;
	}

	public override bool? LoadDBTable(SQLiteQuery pTable, string strTableName)
	{
		if (pTable == null)
		{
			return false;
		}

		// Collects all rows of this query into one new table, which at the end replaces whatever
		// was stored under strTableName. A repeated music index keeps the last row.
		Dictionary<int, MusicRankData> dicMusicRankData = new Dictionary<int, MusicRankData>();


		while (pTable.Step())
		{
			MusicRankData cMusicRankData = new MusicRankData();

			cMusicRankData.iMusicIndex = GetIntFromSQL(eMusicRankDataType.i_MusicIndex.ToString());

			// Each row carries the player's own rank and score and exactly three top-rank slots;
			// musicRankType and iLowRank are not set here.
			cMusicRankData.cMyMusicRank.iRank  = GetIntFromSQL(eMusicRankDataType.i_Rank_mine.ToString());
			cMusicRankData.cMyMusicRank.iScore = GetIntFromSQL(eMusicRankDataType.i_Score_mine.ToString());

			MusicRank musicRank_1 = new MusicRank();
			musicRank_1.iRank        = GetIntFromSQL(eMusicRankDataType.i_Rank_1.ToString());
			musicRank_1.strUserID    = GetStrFromSQL(eMusicRankDataType.s_UserID_1.ToString());
			musicRank_1.strNickname  = GetStrFromSQL(eMusicRankDataType.s_Nickname_1.ToString());
			// The country column is converted with TsUtil.StringToEnum as read, without the
			// upper-casing applied to server data.
			musicRank_1.eCountryType = TsUtil.StringToEnum<eCountry>( GetStrFromSQL(eMusicRankDataType.s_Country_1.ToString()) ) ;
			musicRank_1.iScore       = GetIntFromSQL(eMusicRankDataType.i_Score_1.ToString());
			cMusicRankData.listMusicRank.Add(musicRank_1);

			MusicRank musicRank_2 = new MusicRank();
			musicRank_2.iRank        = GetIntFromSQL(eMusicRankDataType.i_Rank_2.ToString());
			musicRank_2.strUserID    = GetStrFromSQL(eMusicRankDataType.s_UserID_2.ToString());
			musicRank_2.strNickname  = GetStrFromSQL(eMusicRankDataType.s_Nickname_2.ToString());
			musicRank_2.eCountryType = TsUtil.StringToEnum<eCountry>( GetStrFromSQL(eMusicRankDataType.s_Country_2.ToString()) );
			musicRank_2.iScore       = GetIntFromSQL(eMusicRankDataType.i_Score_2.ToString());
			cMusicRankData.listMusicRank.Add(musicRank_2);

			MusicRank musicRank_3 = new MusicRank();
			musicRank_3.iRank        = GetIntFromSQL(eMusicRankDataType.i_Rank_3.ToString());
			musicRank_3.strUserID    = GetStrFromSQL(eMusicRankDataType.s_UserID_3.ToString());
			musicRank_3.strNickname  = GetStrFromSQL(eMusicRankDataType.s_Nickname_3.ToString());
			musicRank_3.eCountryType = TsUtil.StringToEnum<eCountry>( GetStrFromSQL(eMusicRankDataType.s_Country_3.ToString()) );
			musicRank_3.iScore       = GetIntFromSQL(eMusicRankDataType.i_Score_3.ToString());
			cMusicRankData.listMusicRank.Add(musicRank_3);

			CreateDummyRankData();

			dicMusicRankData[cMusicRankData.iMusicIndex] = cMusicRankData;
		}

		AddMusicRankData(strTableName, dicMusicRankData);

		return true;
	}

	/// <summary>
	/// For every entry of the response, builds four records, one per rank type, and pairs each with
	/// a fixed slot of My_rank_list: slot 0 with Total_rank_list for TOTAL, 1 with Rank_list1 for
	/// BASIC, 2 with Rank_list2 for PRO, and 3 with Rank_list3 for LEGEND. Records are written only
	/// into tables that already exist, and the method does not call SaveTable. Null entries are
	/// logged and skipped.
	/// </summary>
	public bool AddServerData( rank.getTotalMusicRankReturn _getTotalMusicRankReturn )
	{
		if( _getTotalMusicRankReturn == null )
		{
			return false;
		}

		List<rank.getTotalMusicRankRetDataInfo> rankList = _getTotalMusicRankReturn.Data;
		
		if( rankList == null )
		{
			return false;
		}
		
		for( int i=0; i < rankList.Count; i++ )
		{
			if( rankList[i] == null )
			{
				Debug.LogFormat("[Key] Index {0}'s Value is null", i);
				continue;
			}
			
			// total
			{
				MusicRankData cMusicRankData = new MusicRankData();

				cMusicRankData.iMusicIndex = rankList[i].Music_idx;

				// When the player's slot is missing, the rank type's own list is ignored even if
				// present, and three zeroed placeholder ranks are used instead. Example: a
				// My_rank_list with 2 entries fills TOTAL and BASIC from the server, while PRO and
				// LEGEND get zeroed own ranks and placeholders.
				if( rankList[i].My_rank_list != null && 0 < rankList[i].My_rank_list.Count )
				{
					if( rankList[i].My_rank_list[0].Grade != null )
					{
						// A null Grade falls back to the block's own rank type. A non-null Grade
						// is converted by name and can name a type other than the table the record
						// is stored in.
						cMusicRankData.cMyMusicRank.musicRankType  = TsUtil.StringToEnum<eMusicRankType>(rankList[i].My_rank_list[0].Grade);
					}
					else
					{
						cMusicRankData.cMyMusicRank.musicRankType  = eMusicRankType.TOTAL;
					}
					
					cMusicRankData.cMyMusicRank.iRank          = rankList[i].My_rank_list[0].Rank;
					cMusicRankData.cMyMusicRank.iScore         = rankList[i].My_rank_list[0].Score;
					cMusicRankData.cMyMusicRank.iLowRank       = rankList[i].My_rank_list[0].Lowrank;

					// The server list is copied whole, so its length sets the number of top ranks,
					// which can differ from three; a null list gives the three placeholders.
					if( rankList[i].Total_rank_list != null )
					{
						for(int k=0;k < rankList[i].Total_rank_list.Count;k++)
						{
							MusicRank musicRank = new MusicRank();

							musicRank.iRank        = rankList[i].Total_rank_list[k].Rank;
							musicRank.strUserID    = rankList[i].Total_rank_list[k].Id;
							musicRank.strNickname  = rankList[i].Total_rank_list[k].Nick;
							// Country codes are upper-cased before conversion to eCountry, because
							// enum names are matched by exact string. A null Country becomes
							// NONE.
							musicRank.eCountryType = (rankList[i].Total_rank_list[k].Country != null) ? TsUtil.StringToEnum<eCountry>( rankList[i].Total_rank_list[k].Country.ToUpper() ) : eCountry.NONE;
							musicRank.iScore       = rankList[i].Total_rank_list[k].Score;

							cMusicRankData.listMusicRank.Add(musicRank);
						}
					}
					else 
					{
						// Three zeroed placeholders with empty id and nickname and country NONE
						// stand in for a missing list, matching the three slots a database row
						// provides.
						for(int k=0;k < 3;k++)
						{
							MusicRank musicRank = new MusicRank();
							
							musicRank.iRank        = 0;
							musicRank.strUserID    = string.Empty;
							musicRank.strNickname  = string.Empty;
							musicRank.eCountryType = eCountry.NONE;
							musicRank.iScore       = 0;

							cMusicRankData.listMusicRank.Add(musicRank);
						}
					}
				}
				else
				{
					cMusicRankData.cMyMusicRank.musicRankType  = eMusicRankType.TOTAL;
					cMusicRankData.cMyMusicRank.iRank          = 0;
					cMusicRankData.cMyMusicRank.iScore         = 0;
					cMusicRankData.cMyMusicRank.iLowRank       = 0;

					for(int k=0;k < 3;k++)
					{
						MusicRank musicRank = new MusicRank();
						
						musicRank.iRank        = 0;
						musicRank.strUserID    = string.Empty;
						musicRank.strNickname  = string.Empty;
						musicRank.eCountryType = eCountry.NONE;
						musicRank.iScore       = 0;
						
						cMusicRankData.listMusicRank.Add(musicRank);
					}
				}
				// Goes through the per-entry overload, so if no TOTAL table has been loaded yet
				// this record is silently dropped.
				AddMusicRankData(eMusicRankType.TOTAL.ToString(), cMusicRankData.iMusicIndex, cMusicRankData);
			}

			// basic
			{
				MusicRankData cMusicRankData = new MusicRankData();
				
				cMusicRankData.iMusicIndex = rankList[i].Music_idx;

				// Same structure as the TOTAL block, reading slot 1 of My_rank_list and
				// Rank_list1, with BASIC as the fallback type.
				if( rankList[i] != null && rankList[i].My_rank_list != null && 1 < rankList[i].My_rank_list.Count )
				{
					if( rankList[i].My_rank_list[1].Grade != null )
					{
						cMusicRankData.cMyMusicRank.musicRankType  = TsUtil.StringToEnum<eMusicRankType>(rankList[i].My_rank_list[1].Grade);
					}
					else
					{
						cMusicRankData.cMyMusicRank.musicRankType  = eMusicRankType.BASIC;
					}

					cMusicRankData.cMyMusicRank.iRank          = rankList[i].My_rank_list[1].Rank;
					cMusicRankData.cMyMusicRank.iScore         = rankList[i].My_rank_list[1].Score;
					cMusicRankData.cMyMusicRank.iLowRank       = rankList[i].My_rank_list[1].Lowrank;

					if( rankList[i].Rank_list1 != null )
					{
						for(int k=0;k < rankList[i].Rank_list1.Count;k++)
						{
							MusicRank musicRank = new MusicRank();

							musicRank.iRank        = rankList[i].Rank_list1[k].Rank;
							musicRank.strUserID    = rankList[i].Rank_list1[k].Id;
							musicRank.strNickname  = rankList[i].Rank_list1[k].Nick;
							musicRank.eCountryType = (rankList[i].Rank_list1[k].Country != null) ? TsUtil.StringToEnum<eCountry>( rankList[i].Rank_list1[k].Country.ToUpper() ) : eCountry.NONE;
							musicRank.iScore       = rankList[i].Rank_list1[k].Score;

							cMusicRankData.listMusicRank.Add(musicRank);
						}
					}
					else 
					{
						for(int k=0;k < 3;k++)
						{
							MusicRank musicRank = new MusicRank();
							
							musicRank.iRank        = 0;
							musicRank.strUserID    = string.Empty;
							musicRank.strNickname  = string.Empty;
							musicRank.eCountryType = eCountry.NONE;
							musicRank.iScore       = 0;

							cMusicRankData.listMusicRank.Add(musicRank);
						}
					}
				}
				else
				{
					cMusicRankData.cMyMusicRank.musicRankType  = eMusicRankType.BASIC;
					cMusicRankData.cMyMusicRank.iRank          = 0;
					cMusicRankData.cMyMusicRank.iScore         = 0;
					cMusicRankData.cMyMusicRank.iLowRank       = 0;

					for(int k=0;k < 3;k++)
					{
						MusicRank musicRank = new MusicRank();
						
						musicRank.iRank        = 0;
						musicRank.strUserID    = string.Empty;
						musicRank.strNickname  = string.Empty;
						musicRank.eCountryType = eCountry.NONE;
						musicRank.iScore       = 0;
						
						cMusicRankData.listMusicRank.Add(musicRank);
					}
				}
				AddMusicRankData(eMusicRankType.BASIC.ToString(), cMusicRankData.iMusicIndex,cMusicRankData);
			}

			// pro
			{
				MusicRankData cMusicRankData = new MusicRankData();
				
				cMusicRankData.iMusicIndex = rankList[i].Music_idx;

				// Slot 2 and Rank_list2 feed the PRO table.
				if( rankList[i] != null && rankList[i].My_rank_list != null && 2 < rankList[i].My_rank_list.Count )
				{
					if( rankList[i].My_rank_list[2].Grade != null )
					{
						cMusicRankData.cMyMusicRank.musicRankType  = TsUtil.StringToEnum<eMusicRankType>(rankList[i].My_rank_list[2].Grade);
					}
					else
					{
						cMusicRankData.cMyMusicRank.musicRankType  = eMusicRankType.PRO;
					}

					cMusicRankData.cMyMusicRank.iRank          = rankList[i].My_rank_list[2].Rank;
					cMusicRankData.cMyMusicRank.iScore         = rankList[i].My_rank_list[2].Score;
					cMusicRankData.cMyMusicRank.iLowRank       = rankList[i].My_rank_list[2].Lowrank;
					
					if( rankList[i].Rank_list2 != null )
					{
						for(int k=0;k < rankList[i].Rank_list2.Count;k++)
						{
							MusicRank musicRank = new MusicRank();

							musicRank.iRank        = rankList[i].Rank_list2[k].Rank;
							musicRank.strUserID    = rankList[i].Rank_list2[k].Id;
							musicRank.strNickname  = rankList[i].Rank_list2[k].Nick;
							musicRank.eCountryType = (rankList[i].Rank_list2[k].Country != null) ? TsUtil.StringToEnum<eCountry>( rankList[i].Rank_list2[k].Country.ToUpper() ) : eCountry.NONE;
							musicRank.iScore       = rankList[i].Rank_list2[k].Score;
							
							cMusicRankData.listMusicRank.Add(musicRank);
						}
					}
					else 
					{
						for(int k=0;k < 3;k++)
						{
							MusicRank musicRank = new MusicRank();
							
							musicRank.iRank        = 0;
							musicRank.strUserID    = string.Empty;
							musicRank.strNickname  = string.Empty;
							musicRank.eCountryType = eCountry.NONE;
							musicRank.iScore       = 0;
							
							cMusicRankData.listMusicRank.Add(musicRank);
						}
					}
				}
				else 
				{
					cMusicRankData.cMyMusicRank.musicRankType  = eMusicRankType.PRO;
					cMusicRankData.cMyMusicRank.iRank          = 0;
					cMusicRankData.cMyMusicRank.iScore         = 0;
					cMusicRankData.cMyMusicRank.iLowRank       = 0;
					
					for(int k=0;k < 3;k++)
					{
						MusicRank musicRank = new MusicRank();
						
						musicRank.iRank        = 0;
						musicRank.strUserID    = string.Empty;
						musicRank.strNickname  = string.Empty;
						musicRank.eCountryType = eCountry.NONE;
						musicRank.iScore       = 0;
						
						cMusicRankData.listMusicRank.Add(musicRank);
					}
				}
				AddMusicRankData(eMusicRankType.PRO.ToString(), cMusicRankData.iMusicIndex, cMusicRankData);
			}

			// legend
			{
				MusicRankData cMusicRankData = new MusicRankData();
				
				cMusicRankData.iMusicIndex = rankList[i].Music_idx;

				// Slot 3 and Rank_list3 feed the LEGEND table; a My_rank_list of three or fewer
				// entries leaves this record zeroed.
				if( rankList[i] != null && rankList[i].My_rank_list != null && 3 < rankList[i].My_rank_list.Count )
				{
					if( rankList[i].My_rank_list[3].Grade != null  )
					{
						cMusicRankData.cMyMusicRank.musicRankType  = TsUtil.StringToEnum<eMusicRankType>(rankList[i].My_rank_list[3].Grade);
					}
					else
					{
						cMusicRankData.cMyMusicRank.musicRankType  = eMusicRankType.LEGEND;
					}

					cMusicRankData.cMyMusicRank.iRank          = rankList[i].My_rank_list[3].Rank;
					cMusicRankData.cMyMusicRank.iScore         = rankList[i].My_rank_list[3].Score;
					cMusicRankData.cMyMusicRank.iLowRank       = rankList[i].My_rank_list[3].Lowrank;

					if( rankList[i].Rank_list3 != null )
					{
						for(int k=0;k < rankList[i].Rank_list3.Count;k++)
						{
							MusicRank musicRank = new MusicRank();

							musicRank.iRank        = rankList[i].Rank_list3[k].Rank;
							musicRank.strUserID    = rankList[i].Rank_list3[k].Id;
							musicRank.strNickname  = rankList[i].Rank_list3[k].Nick;
							musicRank.eCountryType = (rankList[i].Rank_list3[k].Country != null) ? TsUtil.StringToEnum<eCountry>( rankList[i].Rank_list3[k].Country.ToUpper() ) : eCountry.NONE;
							musicRank.iScore       = rankList[i].Rank_list3[k].Score;
							
							cMusicRankData.listMusicRank.Add(musicRank);
						}
					}
					else
					{
						for(int k=0;k < 3;k++)
						{
							MusicRank musicRank = new MusicRank();
							
							musicRank.iRank        = 0;
							musicRank.strUserID    = string.Empty;
							musicRank.strNickname  = string.Empty;
							musicRank.eCountryType = eCountry.NONE;
							musicRank.iScore       = 0;
							
							cMusicRankData.listMusicRank.Add(musicRank);
						}
					}
				}
				else 
				{
					cMusicRankData.cMyMusicRank.musicRankType  = eMusicRankType.LEGEND;
					cMusicRankData.cMyMusicRank.iRank          = 0;
					cMusicRankData.cMyMusicRank.iScore         = 0;
					cMusicRankData.cMyMusicRank.iLowRank       = 0;
					
					for(int k=0;k < 3;k++)
					{
						MusicRank musicRank = new MusicRank();
						
						musicRank.iRank        = 0;
						musicRank.strUserID    = string.Empty;
						musicRank.strNickname  = string.Empty;
						musicRank.eCountryType = eCountry.NONE;
						musicRank.iScore       = 0;
						
						cMusicRankData.listMusicRank.Add(musicRank);
					}
				}
				AddMusicRankData(eMusicRankType.LEGEND.ToString(), cMusicRankData.iMusicIndex, cMusicRankData);
			}
		}
		
		return true;
	}

	public bool LoadServerData(user.userLoginReturn _userLoginReturn)
	{
		return false;
	}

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

		UnitySerializer serializer = new UnitySerializer(arrBytes);
		
		m_dicMusicRankList.Clear();

		// Rebuilds every table from the layout GetBytesTable writes: a table count, then for each
		// table a record count. Each record holds the music index, own rank, own score and a
		// top-rank count, followed by each top rank's rank, user id, nickname, country as int and
		// score.
		int iCount = serializer.DeserializeInt();
		eMusicRankType eRank = eMusicRankType.TOTAL;

		for (int i=0; i < iCount; ++i)
		{
			// The layout stores no table names, so a table's position picks its name through the
			// enum: the first table becomes (eMusicRankType)0, the second (eMusicRankType)1, and
			// so on, whatever name it was written under.
			eRank = (eMusicRankType)i;
			Dictionary<int, MusicRankData> dicMusicRankData = new Dictionary<int, MusicRankData>();

			int iMusicRankCount = serializer.DeserializeInt();


			for (int j=0; j < iMusicRankCount; ++j)
			{

				MusicRankData cMusicRankData = new MusicRankData();
				cMusicRankData.iMusicIndex = serializer.DeserializeInt();
				cMusicRankData.cMyMusicRank.iRank = serializer.DeserializeInt();
				// Own musicRankType and iLowRank are not in the layout and are not restored.
				cMusicRankData.cMyMusicRank.iScore = serializer.DeserializeInt();

				int iMusicRankListSize = serializer.DeserializeInt();

				for (int k=0; k < iMusicRankListSize; ++k)
				{
					MusicRank musicRank = new MusicRank();
					musicRank.iRank = serializer.DeserializeInt();
					musicRank.strUserID = serializer.DeserializeString();
					musicRank.strNickname = serializer.DeserializeString();
					musicRank.eCountryType = (eCountry)serializer.DeserializeInt();
					musicRank.iScore = serializer.DeserializeInt();
					cMusicRankData.listMusicRank.Add(musicRank);
				}

				dicMusicRankData[cMusicRankData.iMusicIndex] = cMusicRankData;
			}
			AddMusicRankData(eRank.ToString(),dicMusicRankData);
		}

		return true;
	}

	public override byte[] GetBytesTable()
	{
		// An empty cache triggers LoadDB first; if it is still empty, the method returns null
		// instead of a blob.
		if (m_dicMusicRankList.Count == 0)
			LoadDB(m_strFileName);

		if (m_dicMusicRankList.Count == 0)
			return null;

		UnitySerializer serializer = new UnitySerializer();

		serializer.Serialize(m_dicMusicRankList.Count);
		// Tables are written in the dictionary's enumeration order, and that order is what
		// LoadBytesTable maps back to rank types by position.
		foreach (KeyValuePair<string, Dictionary<int, MusicRankData>> kvp in m_dicMusicRankList)
		{

			serializer.Serialize(kvp.Value.Count);
			foreach (KeyValuePair<int, MusicRankData> data in kvp.Value)
			{

				serializer.Serialize(data.Value.iMusicIndex);
				serializer.Serialize(data.Value.cMyMusicRank.iRank);
				serializer.Serialize(data.Value.cMyMusicRank.iScore);

				serializer.Serialize(data.Value.listMusicRank.Count);

				for (int i=0; i < data.Value.listMusicRank.Count; ++i)
				{
					serializer.Serialize(data.Value.listMusicRank[i].iRank);
					serializer.Serialize(data.Value.listMusicRank[i].strUserID);
					serializer.Serialize(data.Value.listMusicRank[i].strNickname);
					serializer.Serialize((int)(data.Value.listMusicRank[i].eCountryType));
					serializer.Serialize(data.Value.listMusicRank[i].iScore);
				}
			}
		}

		return serializer.ByteArray;
	}

	/// <summary>
	/// Replaces the whole table for the name, creating it if absent. This is the only place in this
	/// class where a table name is added.
	/// </summary>
	public void AddMusicRankData(string _strTableName, Dictionary<int, MusicRankData> _dicMusicRankData)
	{
		m_dicMusicRankList[_strTableName] = _dicMusicRankData;

	}

	/// <summary>
	/// Does nothing when the named table is missing; otherwise inserts or overwrites the record for
	/// the music index.
	/// </summary>
	public void AddMusicRankData(string _strTableName, int _iMusicIndex, MusicRankData _cMusicRankData)
	{
		if (!m_dicMusicRankList.ContainsKey(_strTableName))
			return;

		m_dicMusicRankList[_strTableName][_iMusicIndex] = _cMusicRankData;
	}

	private void CreateDummyRankData()
	{
	}

	/// <summary>
	/// Not called from inside this class, so callers persist changes, such as those from
	/// AddServerData, by calling it themselves.
	/// </summary>
	public void SaveTable()
	{
		SGT.Data.SaveTable_PlayerPrefs( TsDataManagerSGT.eKey.Key_MusicRankTable );
	}

	/// <summary>
	/// On a missing table, logs an error and returns false, leaving the out dictionary null.
	/// </summary>
	public bool GetMusicRankData(string _strTableName, out Dictionary<int, MusicRankData> _dicMusicRankData)
	{
		if( !m_dicMusicRankList.TryGetValue(_strTableName, out _dicMusicRankData) )
		{
			Debug.LogError(_strTableName + " is null");
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// Logs and returns null for a missing table, but returns null silently for a missing music
	/// index.
	/// </summary>
	public MusicRankData GetMusicRankData(int _iMusicIndex, string _strTableName = "")
	{
		Dictionary<int, MusicRankData> dicMusicRankData;

		if (!m_dicMusicRankList.TryGetValue(_strTableName, out dicMusicRankData))
		{
			Debug.LogError(_strTableName + " is null");
			return null;
		}

		if( dicMusicRankData.ContainsKey(_iMusicIndex) )
		{
			return dicMusicRankData[_iMusicIndex];
		}

		return null;
	}

	/// <summary>
	/// Looks up the table by the rank type's enum name. The error logged for a missing table names
	/// the file, not the rank type.
	/// </summary>
	public bool ContainsKey(eMusicRankType _eMusicRankType, int _iMusicIndex)
	{
		Dictionary<int, MusicRankData> dicMusicRankData;

		if (!m_dicMusicRankList.TryGetValue(_eMusicRankType.ToString(), out dicMusicRankData))
		{
			Debug.LogError(m_strFileName + " is null");
			return false;
		}

		return dicMusicRankData.ContainsKey(_iMusicIndex);
	}

	/// <summary>
	/// Unlike the other lookups, tries LoadDB first when nothing is cached. It then logs an error
	/// for either a missing table or a missing music index before returning null.
	/// </summary>
	public MusicRankData GetMusicRankData(eMusicRankType _eMusicRankType, int _iMusicIndex)
	{
		if( !IsLoadTable() )
		{
			LoadDB(m_strFileName);
		}

		// Matches the keys AddServerData uses, which also come from ToString of the rank type.
		string strRankString = _eMusicRankType.ToString();
	
		Dictionary<int, MusicRankData> dicMusicRankData;

		if (!m_dicMusicRankList.TryGetValue(strRankString, out dicMusicRankData))
		{
			Debug.LogError(strRankString + " is null");
			return null;
		}

		if (!dicMusicRankData.ContainsKey(_iMusicIndex))
		{
			Debug.LogError("\"" + strRankString + "\" Table has not contains" + " \t'" + _iMusicIndex + "' field");
			return null;
		}


		return dicMusicRankData[_iMusicIndex];
	}

}
