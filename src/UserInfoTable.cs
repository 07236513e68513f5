/*
 * Keeps the single local user's profile (IDs, country, names, avatar, point balances, level,
 * medals, ranks, title) in a dictionary and fills it from three sources: SQLite rows through
 * LoadDBTable, a byte array through LoadBytesTable, which GetBytesTable writes back, and server
 * responses after login or point changes. Initialize must run first, since it empties the
 * dictionary and subscribes OnUpdateCredit to the credit manager's event. Most accessors and
 * mutators work only on the entry under the constant index 0, and mutators then call SaveTable to
 * persist the whole table under one PlayerPrefs key. The server point updates also raise
 * OnUpdateAllPointEvent, and renewal flags kept by the data manager decide whether a login
 * response may overwrite a locally changed avatar, GP or title.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using user;

/// <summary>
/// Table of user records, keyed by the record's index; every single-user accessor below reads or
/// writes only the entry under m_roUserIndex.
/// </summary>
public class UserInfoTable : TsBaseTable
{
	// UserInfo 는 현재 사용자가 1명이기 때문에 Index를 따로 두지 않고, 상수로 설정해서 구분 짓는다
	private readonly int m_roUserIndex = 0;
	
#region Member Variable
	/// <summary>
	/// Keyed by iIndex, so the load paths can store records under other keys too, but only key 0 is
	/// ever read or changed after loading.
	/// </summary>
	Dictionary<int, UserInfoData> m_dicUserInfoTable = new Dictionary<int, UserInfoData>();        // 사용자정보 저장용 딕셔너리
	/// <summary>
	/// Placeholder text: LoadDBTable turns an ID, nickname or name that equals it exactly into an
	/// empty string; LoadBytesTable does no such mapping.
	/// </summary>
	private readonly string m_roNoname = "noname";
#endregion

	/// <summary>
	/// The file name is what GetBytesTable passes to LoadDB when the table is still empty.
	/// </summary>
	public UserInfoTable()	{		m_strFileName = "UserInfo";	}

#region UserInfo Data
	/// <summary>
	/// 프로퍼티
	/// </summary>
	public Dictionary<int, UserInfoData> DicUserInfoTable	{		get { return m_dicUserInfoTable;		}	}		// 사용자정보 딕셔너리
#endregion
	
#region Event
	/// <summary>
	/// Subscribers receive the live dictionary entry, not a copy, so any change they make to it
	/// changes the table.
	/// </summary>
	public delegate void OnUpdateAllPointDelegate(UserInfoData _cUserInfoData);
	/// <summary>
	/// Static, so the event is shared by all instances; it fires only from the three server point
	/// updates, after the new values have been saved.
	/// </summary>
	public static event OnUpdateAllPointDelegate OnUpdateAllPointEvent;
	
	private void AddEvent()
	{
		// Routes credit changes from the credit manager into OnUpdateCredit, which stores and
		// saves them without raising OnUpdateAllPointEvent.
		TsCreditManagerSGT.OnUpdateCreditEvent += new TsCreditManagerSGT.OnUpdateCreditDelegate(OnUpdateCredit);
	}
	private void RemoveEvent()
	{
		// Unsubscribes only while the credit manager singleton exists.
		if (TsMonoSingleton<TsCreditManagerSGT>.Exists)
		{
			TsCreditManagerSGT.OnUpdateCreditEvent -= new TsCreditManagerSGT.OnUpdateCreditDelegate(OnUpdateCredit);
		}
	}
#endregion

#region Initialize
	public override void Initialize()
	{
		// Emptying first means IsLoadTable reports false until some load path adds a record again.
		m_dicUserInfoTable.Clear();
		AddEvent();
	}
#endregion
	
#region Load and Save
	/// <summary>
	/// The table counts as loaded when it holds at least one record under any key, not only under
	/// index 0.
	/// </summary>
	public override bool IsLoadTable()	
	{	
		// 테이블 로드 여부
		if (0 == m_dicUserInfoTable.Count)	
			return false;
		
		return true;	
	}
	public override bool IsLocalOnlyLoadTable()	{	return true;				}		// 서버 관련 데이터는 PlayerPrefs에 저장되지 않는다

	/// <summary>
	/// 씬 변경시 로딩
	/// </summary>
	/// <param name="pTable"></param>
	/// <param name="strTableName"></param>
	/// <returns></returns>
	public override bool? LoadDBTable(SQLiteQuery pTable, string strTableName)
	{
		// The nullable return type allows null, but this method only ever returns true or false.
		if (null == pTable)
			return false;
		
		// Each Step moves to the next row, and the Get*FromSQL helpers read that row by column
		// name, which comes from the enum member's ToString, so renaming a member changes the
		// column being read. The dictionary is not cleared here, so rows overwrite records with
		// the same index and other records stay.
		while (pTable.Step())
		{
			UserInfoData cData = new UserInfoData();
			
			cData.iIndex = GetIntFromSQL(eUserInfoDataType.i_Index.ToString());
			cData.iUserSeq = GetIntFromSQL(eUserInfoDataType.i_UserSeq.ToString());
			cData.strUserID = GetStrFromSQL(eUserInfoDataType.s_UserID.ToString());
			if (cData.strUserID.Equals(m_roNoname))
			{
				cData.strUserID = string.Empty;
			}
			// Country and join type are stored here as enum names in text, while the byte format
			// below stores them as ints.
			cData.eCountrySymbol = TsUtil.StringToEnum<eCountry>(GetStrFromSQL(eUserInfoDataType.s_CountrySymbol_2.ToString()));
			cData.strUserNickname = GetStrFromSQL(eUserInfoDataType.s_UserNickname.ToString());
			if (cData.strUserNickname.Equals(m_roNoname))
			{
				cData.strUserNickname = string.Empty;
			}
			cData.strUserName = GetStrFromSQL(eUserInfoDataType.s_UserName.ToString());
			if (cData.strUserName.Equals(m_roNoname))
			{
				cData.strUserName = string.Empty;
			}
			cData.iAvatarIndex = GetIntFromSQL(eUserInfoDataType.i_AvatarIndex.ToString());
			cData.iUserGP = GetIntFromSQL(eUserInfoDataType.i_UserGP.ToString());
			cData.iUserCP = GetIntFromSQL(eUserInfoDataType.i_UserCP.ToString());
			cData.iUserMP = GetIntFromSQL(eUserInfoDataType.i_UserMP.ToString());
			cData.iUserCredit = GetIntFromSQL(eUserInfoDataType.i_UserCredit.ToString());
			cData.iUserExp = GetIntFromSQL(eUserInfoDataType.i_UserExp.ToString());
			cData.iUserLevel = GetIntFromSQL(eUserInfoDataType.i_UserLevel.ToString());
			cData.joinType = TsUtil.StringToEnum<eJoinType>(GetStrFromSQL(eUserInfoDataType.s_JoinType.ToString()));
			cData.iAchievementIndex = GetIntFromSQL(eUserInfoDataType.i_AchievementIndex.ToString());
			cData.iGoldMedal = GetIntFromSQL(eUserInfoDataType.i_GoldMedal.ToString());
			cData.iSilverMedal = GetIntFromSQL(eUserInfoDataType.i_SilverMedal.ToString());
			cData.iBronzeMedal = GetIntFromSQL(eUserInfoDataType.i_BronzeMedal.ToString());
			cData.iMyLocalRank = GetIntFromSQL(eUserInfoDataType.i_MyLocalRank.ToString());
			cData.iMyIndividualRank = GetIntFromSQL(eUserInfoDataType.i_MyIndividualRank.ToString());
			
			cData.iTitleIndex = GetIntFromSQL(eUserInfoDataType.i_TitleIndex.ToString());
			
			// Indexer assignment, so if two rows share an index the later row wins and no
			// exception is thrown.
			AddUserInfoData(cData.iIndex, cData);
		}
		
		return true;
	}
	
#region ByteArray
	public override bool? LoadBytesTable(byte [] arrBytes)			//	ByteArray
	{
		// Null or empty input returns false before the Clear below, so the existing records stay
		// untouched.
		if (null == arrBytes)
			return false;
		if (arrBytes.Length <= 0)
			return false;

		// The serializer reads values in sequence, so the order here must match GetBytesTable
		// exactly: a record count, then 21 values per record.
		UnitySerializer cSerializer = new UnitySerializer(arrBytes);

		// Unlike LoadDBTable, the byte array replaces the whole table; a count of zero leaves it
		// empty and still returns true.
		m_dicUserInfoTable.Clear();
		int iCount = cSerializer.DeserializeInt();

		for (int i = 0; i < iCount; i++)
		{
			UserInfoData cData = new UserInfoData();
			cData.iIndex = cSerializer.DeserializeInt();
			cData.iUserSeq = cSerializer.DeserializeInt();
			cData.strUserID = cSerializer.DeserializeString();
			// Enum values are read back from their int form, matching the casts in GetBytesTable.
			cData.eCountrySymbol = (eCountry)cSerializer.DeserializeInt();
			cData.strUserNickname = cSerializer.DeserializeString();
			cData.strUserName = cSerializer.DeserializeString();
			cData.iAvatarIndex = cSerializer.DeserializeInt();
			cData.iUserGP = cSerializer.DeserializeInt();
			cData.iUserCP = cSerializer.DeserializeInt();
			cData.iUserMP = cSerializer.DeserializeInt();
			cData.iUserCredit = cSerializer.DeserializeInt();
			cData.iUserExp = cSerializer.DeserializeInt();
			cData.iUserLevel = cSerializer.DeserializeInt();
			cData.joinType = (eJoinType)cSerializer.DeserializeInt();
			cData.iAchievementIndex = cSerializer.DeserializeInt();
			cData.iGoldMedal = cSerializer.DeserializeInt();
			cData.iSilverMedal = cSerializer.DeserializeInt();
			cData.iBronzeMedal = cSerializer.DeserializeInt();
			cData.iMyLocalRank = cSerializer.DeserializeInt();
			cData.iMyIndividualRank = cSerializer.DeserializeInt();
			cData.iTitleIndex = cSerializer.DeserializeInt();

			AddUserInfoData(cData.iIndex, cData);
		}

		return true;
	}
	
	/// <summary>
	/// If the table is empty, it first tries to load it from the database file named in the
	/// constructor; if it is still empty, it returns null rather than an empty array.
	/// </summary>
	public override byte [] GetBytesTable()
	{
		if (m_dicUserInfoTable.Count == 0)
		{
			LoadDB(m_strFileName);
		}
		
		if (m_dicUserInfoTable.Count == 0)
		{
			return null;
		}
		
		// Layout example: one record gives the int 1 followed by the 21 values in the order below,
		// which is the order LoadBytesTable reads.
		UnitySerializer cSeralizer = new UnitySerializer();
		
		// Dictionary 의 Count
		cSeralizer.Serialize(m_dicUserInfoTable.Count);
		
		// Data Count
		foreach (KeyValuePair<int, UserInfoData> pair in m_dicUserInfoTable)
		{
			cSeralizer.Serialize(pair.Value.iIndex);
			cSeralizer.Serialize(pair.Value.iUserSeq);
			cSeralizer.Serialize(pair.Value.strUserID);
			cSeralizer.Serialize((int)pair.Value.eCountrySymbol);
			cSeralizer.Serialize(pair.Value.strUserNickname);
			cSeralizer.Serialize(pair.Value.strUserName);
			// The explicit int casts hand each numeric field to the serializer as a plain int, the
			// same type LoadBytesTable reads back with DeserializeInt.
			cSeralizer.Serialize((int)pair.Value.iAvatarIndex);
			cSeralizer.Serialize((int)pair.Value.iUserGP);
			cSeralizer.Serialize((int)pair.Value.iUserCP);
			cSeralizer.Serialize((int)pair.Value.iUserMP);
			cSeralizer.Serialize((int)pair.Value.iUserCredit);
			cSeralizer.Serialize((int)pair.Value.iUserExp);
			cSeralizer.Serialize((int)pair.Value.iUserLevel);
			cSeralizer.Serialize((int)pair.Value.joinType);
			cSeralizer.Serialize((int)pair.Value.iAchievementIndex);
			cSeralizer.Serialize((int)pair.Value.iGoldMedal);
			cSeralizer.Serialize((int)pair.Value.iSilverMedal);
			cSeralizer.Serialize((int)pair.Value.iBronzeMedal);
			cSeralizer.Serialize((int)pair.Value.iMyLocalRank);
			cSeralizer.Serialize((int)pair.Value.iMyIndividualRank);
			cSeralizer.Serialize((int)pair.Value.iTitleIndex);
		}
		
		return cSeralizer.ByteArray;
	}
#endregion
	
	/// <summary>
	/// 서버결과 수신 후 저장
	/// </summary>
	public bool LoadServerData(userLoginReturn _userLoginReturn)
	{
		// Any missing part of the response returns false and leaves the table, global country and
		// saved country unchanged.
		if (null == _userLoginReturn || null == _userLoginReturn.Data)
		{
			return false;
		}
		
		userData userData = _userLoginReturn.Data.User;
		if (null == userData)
		{
			return false;
		}
		
		Debug.LogFormat("[cUserData] {0}",userData);
		
		UserInfoData cUserInfoData = new UserInfoData();
		// Server data always goes under the single-user index 0, whatever index a loaded record
		// had.
		cUserInfoData.iIndex = m_roUserIndex;
		cUserInfoData.iUserSeq = userData.U_seq;
		cUserInfoData.strUserID = userData.U_id;
		// Upper-casing the server's country text lets lower-case input match the enum names; the
		// country is then pushed to the global setting and saved as the selected country before
		// the table itself is merged.
		cUserInfoData.eCountrySymbol = TsUtil.StringToEnum<eCountry>(userData.U_country.ToUpper());
		SetCountryToGlobal(cUserInfoData.eCountrySymbol);
		SGT.Data.Save_SelectedCountry(cUserInfoData.eCountrySymbol);
		cUserInfoData.strUserNickname = userData.U_nick;
		cUserInfoData.strUserName = userData.U_name;
		cUserInfoData.iAvatarIndex = (int)userData.U_avatar;
		cUserInfoData.iUserGP = (int)userData.U_gold;
		cUserInfoData.iUserCP = (int)userData.U_cp;
		cUserInfoData.iUserMP = (int)userData.U_mp;
		cUserInfoData.iUserCredit = (int)userData.U_credit;
		cUserInfoData.iUserExp = (int)userData.U_exp;
		cUserInfoData.iUserLevel = userData.U_level;
		cUserInfoData.joinType = (eJoinType)userData.U_join_type;
		// Achievement and medals are set here, but AddUserInfoData_Server copies them only when no
		// record exists yet.
		cUserInfoData.iAchievementIndex = (int)userData.Achievement;
		cUserInfoData.iGoldMedal = userData.Gold;
		cUserInfoData.iSilverMedal = userData.Silver;
		cUserInfoData.iBronzeMedal = userData.Bronze;
		// The login data carries no ranks, so both are set to 0 and the merge copies these zeros
		// over any local ranks.
		cUserInfoData.iMyLocalRank = 0;
		cUserInfoData.iMyIndividualRank = 0;
		cUserInfoData.iTitleIndex = (int)userData.U_title;
		
		// Merges into an existing record instead of replacing it, so renewal flags can keep local
		// avatar, GP and title; the table is saved afterwards.
		AddUserInfoData_Server(cUserInfoData.iIndex, cUserInfoData);
		SaveTable();
		
		return true;
	}
	
	/// <summary>
	/// 포인트 갱신
	/// </summary>
	/// <param name="_getAllPointReturn"></param>
	/// <returns></returns>
	public bool UpdateServerData_AllPoint(getAllPointReturn _getAllPointReturn)
	{
		if (null == _getAllPointReturn || null == _getAllPointReturn.Data)
		{
			return false;
		}
		getAllPointRetDataInfo cAllPointRetDataInfo = _getAllPointReturn.Data;
		if (null == cAllPointRetDataInfo)
		{
			return false;
		}
		
		// With no user record, nothing is changed or saved, no event fires and the result is
		// false.
		if (m_dicUserInfoTable.ContainsKey(m_roUserIndex))
		{
			// Gold, CP, MP and credit all take the server's values, replacing any local changes,
			// even when the GP renewal flag is set.
			m_dicUserInfoTable[m_roUserIndex].iUserGP = (int)cAllPointRetDataInfo.U_gold;
			m_dicUserInfoTable[m_roUserIndex].iUserCP = (int)cAllPointRetDataInfo.U_cp;
			m_dicUserInfoTable[m_roUserIndex].iUserMP = (int)cAllPointRetDataInfo.U_mp;
			m_dicUserInfoTable[m_roUserIndex].iUserCredit = (int)cAllPointRetDataInfo.U_credit;

			SaveTable();
			
			if (null != OnUpdateAllPointEvent)
			{
				OnUpdateAllPointEvent(m_dicUserInfoTable[m_roUserIndex]);
			}
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Overload for a credit-use response; it applies the same four balances, saves, then raises
	/// the event in the same order.
	/// </summary>
	public bool UpdateServerData_AllPoint(useCreditReturn _useCreditReturn)
	{
		if (null == _useCreditReturn || null == _useCreditReturn.Data)
		{
			return false;
		}
		useCreditRetDataInfo cUseCreditReturnDataInfo = _useCreditReturn.Data;
		if (null == cUseCreditReturnDataInfo)
		{
			return false;
		}
		
		if (m_dicUserInfoTable.ContainsKey(m_roUserIndex))
		{
			m_dicUserInfoTable[m_roUserIndex].iUserGP = (int)cUseCreditReturnDataInfo.U_gold;
			m_dicUserInfoTable[m_roUserIndex].iUserCP = (int)cUseCreditReturnDataInfo.U_cp;
			m_dicUserInfoTable[m_roUserIndex].iUserMP = (int)cUseCreditReturnDataInfo.U_mp;
			m_dicUserInfoTable[m_roUserIndex].iUserCredit = (int)cUseCreditReturnDataInfo.U_credit;
			
			SaveTable();
			
			if (null != OnUpdateAllPointEvent)
			{
				OnUpdateAllPointEvent(m_dicUserInfoTable[m_roUserIndex]);
			}
			
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// The music purchase response updates gold, CP and MP only, and leaves credit as it is.
	/// </summary>
	public bool UpdateServerData_BuyMusic(buyMusicReturn _buyMusicReturn)
	{
		if (null == _buyMusicReturn || null == _buyMusicReturn.Data)
		{
			return false;
		}
		buyMusicRetDataInfo cBuyMusicReturnDataInfo = _buyMusicReturn.Data;
		if (null == cBuyMusicReturnDataInfo)
		{
			return false;
		}
		
		if (m_dicUserInfoTable.ContainsKey(m_roUserIndex))
		{
			m_dicUserInfoTable[m_roUserIndex].iUserGP = (int)cBuyMusicReturnDataInfo.U_gold;
			m_dicUserInfoTable[m_roUserIndex].iUserCP = (int)cBuyMusicReturnDataInfo.U_cp;
			m_dicUserInfoTable[m_roUserIndex].iUserMP = (int)cBuyMusicReturnDataInfo.U_mp;
			
			SaveTable();

			if (null != OnUpdateAllPointEvent)
			{
				OnUpdateAllPointEvent(m_dicUserInfoTable[m_roUserIndex]);
			}
			
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Called by the credit manager's event; it does nothing when no user record exists.
	/// </summary>
	private void OnUpdateCredit(int _iCredit)
	{
		if (m_dicUserInfoTable.ContainsKey(m_roUserIndex))
		{
			m_dicUserInfoTable[m_roUserIndex].iUserCredit = _iCredit;
			SaveTable();
		}
	}
	
	/// <summary>
	/// country가 변경되면 global에도 저장
	/// </summary>
	/// <param name="_eCountry"></param>
	void SetCountryToGlobal(eCountry _eCountry)
	{
		// Only LoadServerData calls this; SetUserCountry changes the record without touching the
		// global country.
		SGT.Global.Country = _eCountry;
	}

	void SaveTable()
	{
		// Each call saves the whole table under the user info key, so every setter costs a full
		// save.
		SGT.Data.SaveTable_PlayerPrefs(TsDataManagerSGT.eKey.Key_UserInfoTable);
	}
#endregion
	
	/// <summary>
	/// 사용자정보 데이터 추가
	/// </summary>
	/// <param name="_iIndex"></param>
	/// <param name="_cUserInfo"></param>
	private void AddUserInfoData(int _iIndex, UserInfoData _cUserInfo)
	{
		// Indexer assignment adds a new record or replaces one with the same index, with no
		// duplicate-key exception.
		m_dicUserInfoTable[_iIndex] = _cUserInfo;
	}
	
	/// <summary>
	/// 서버로부터 사용자정보 데이터 추가
	/// </summary>
	/// <param name="_iIndex"></param>
	/// <param name="_cUserInfo"></param>
	private void AddUserInfoData_Server(int _iIndex, UserInfoData _cUserInfo)
	{
		// An existing record is updated in place; iIndex, achievement index and the three medal
		// counts are not copied, so they keep their local values.
		if (m_dicUserInfoTable.ContainsKey(_iIndex))
		{
			m_dicUserInfoTable[_iIndex].iUserSeq = _cUserInfo.iUserSeq;
			m_dicUserInfoTable[_iIndex].strUserID = _cUserInfo.strUserID;
			m_dicUserInfoTable[_iIndex].eCountrySymbol = _cUserInfo.eCountrySymbol;
			m_dicUserInfoTable[_iIndex].strUserNickname = _cUserInfo.strUserNickname;
			m_dicUserInfoTable[_iIndex].strUserName = _cUserInfo.strUserName;
			// Renewal - Avatar(강제변경 - true)
			if (false == SGT.Data.Load_Renewal(TsDataManagerSGT.eKey.Key_Renewal_AvatarIndex))
			{
				// A renewal flag set to true keeps the local value. UpdateAvatar_Local sets the
				// avatar flag to true, and SetUserGP sets the GP flag to false, so the next login
				// overwrites GP again.
				m_dicUserInfoTable[_iIndex].iAvatarIndex = _cUserInfo.iAvatarIndex;
			}

			// Renewal - Point GP(강제변경)
			if (false == SGT.Data.Load_Renewal(TsDataManagerSGT.eKey.Key_Renewal_UserGP))
			{
				m_dicUserInfoTable[_iIndex].iUserGP = _cUserInfo.iUserGP;
			}
			
			// Renewal.관리인 타이틀(강제변경 - false)
			if (false == SGT.Data.Load_Renewal(TsDataManagerSGT.eKey.Key_Renewal_TitleIndex))
			{
				m_dicUserInfoTable[_iIndex].iTitleIndex = _cUserInfo.iTitleIndex;
			}

			// Cookie는 서버의 값을 로드한다
			m_dicUserInfoTable[_iIndex].iUserCP = _cUserInfo.iUserCP;
			m_dicUserInfoTable[_iIndex].iUserMP = _cUserInfo.iUserMP;
			m_dicUserInfoTable[_iIndex].iUserCredit = _cUserInfo.iUserCredit;
			m_dicUserInfoTable[_iIndex].iUserExp = _cUserInfo.iUserExp;
			m_dicUserInfoTable[_iIndex].iUserLevel = _cUserInfo.iUserLevel;
			m_dicUserInfoTable[_iIndex].joinType = _cUserInfo.joinType;
			// Both ranks come from LoadServerData as 0, so a login resets them.
			m_dicUserInfoTable[_iIndex].iMyLocalRank = _cUserInfo.iMyLocalRank;
			m_dicUserInfoTable[_iIndex].iMyIndividualRank = _cUserInfo.iMyIndividualRank;
		}
		else
		{
			// With no record yet, the server record is stored as given, medals and achievement
			// included.
			m_dicUserInfoTable[_iIndex] = _cUserInfo;
		}
	}
	
	/// <summary>
	/// 닉네임 변경시 테이블에 저장
	/// </summary>
	/// <param name="_strNickName"></param>
	public void UpdateNickname(string _strNickName)
	{
		// SaveTable below runs even when no user record exists and the nickname was not stored.
		if (m_dicUserInfoTable.ContainsKey(m_roUserIndex))
		{
			m_dicUserInfoTable[m_roUserIndex].strUserNickname = _strNickName;
		}
		
		SaveTable();
	}

	/// <summary>
	/// Unlike UpdateAvatar_Local, this leaves the avatar renewal flag as it is, so a later login
	/// may still replace the value.
	/// </summary>
	public bool UpdateAvatar_Server(int _iAvatarIndex)
	{
		if (m_dicUserInfoTable.ContainsKey(m_roUserIndex))
		{
			// Each accessor calls RandomizeCryptoKey on a field just before it reads or writes it.
			m_dicUserInfoTable[m_roUserIndex].iAvatarIndex.RandomizeCryptoKey();
			m_dicUserInfoTable[m_roUserIndex].iAvatarIndex = _iAvatarIndex;

			SaveTable();

			return true;
		}
		return false;
	}

	public bool UpdateAvatar_Local(int _iAvatarIndex)
	{
		if (m_dicUserInfoTable.ContainsKey(m_roUserIndex))
		{
			m_dicUserInfoTable[m_roUserIndex].iAvatarIndex.RandomizeCryptoKey();
			m_dicUserInfoTable[m_roUserIndex].iAvatarIndex = _iAvatarIndex;

			SaveTable();
			// Setting the avatar renewal flag after saving makes AddUserInfoData_Server keep this
			// local avatar on the next login.
			SGT.Data.Save_Renewal(TsDataManagerSGT.eKey.Key_Renewal_AvatarIndex,true);

			return true;
		}
		return false;
	}

	public int GetAvatarIndex()
	{
		if (m_dicUserInfoTable.ContainsKey(m_roUserIndex))
		{
			m_dicUserInfoTable[m_roUserIndex].iAvatarIndex.RandomizeCryptoKey();
			return m_dicUserInfoTable[m_roUserIndex].iAvatarIndex;
		}
		// Defaults when no user record exists: avatar 1 here, title 0, points 0 and ranks -1.
		return 1;
	}

	public bool UpdateTitle_Server(int _iTitleIndex)
	{
		if (m_dicUserInfoTable.ContainsKey(m_roUserIndex))
		{
			m_dicUserInfoTable[m_roUserIndex].iTitleIndex.RandomizeCryptoKey();
			m_dicUserInfoTable[m_roUserIndex].iTitleIndex = _iTitleIndex;

			SaveTable();

			return true;
		}
		return false;
	}

	public int GetTitleIndex()
	{
		if (m_dicUserInfoTable.ContainsKey(m_roUserIndex))
		{
			m_dicUserInfoTable[m_roUserIndex].iTitleIndex.RandomizeCryptoKey();
			return m_dicUserInfoTable[m_roUserIndex].iTitleIndex;
		}
		return 0;
	}
	
	public UserInfoData GetUserInfoData()
	{
		if (m_dicUserInfoTable.ContainsKey(m_roUserIndex))
		{
			// Randomizes the keys of all numeric fields and then returns the live record, not a
			// copy; callers that change it change the table without a save.
			RandomizeCryptoKeyAll();
			return m_dicUserInfoTable[m_roUserIndex];
		}
		return null;
	}

	/// <summary>
	/// Changes only the stored record and saves it; the global country set at login is left as it
	/// was.
	/// </summary>
	public bool SetUserCountry(eCountry _eCountry)
	{
		if (m_dicUserInfoTable.ContainsKey(m_roUserIndex))
		{
			m_dicUserInfoTable[m_roUserIndex].eCountrySymbol = _eCountry;
			SaveTable();
			return true;
		}
		return false;
	}
	
	// 유저 GP
	public int GetUserGP()
	{
		if (m_dicUserInfoTable.ContainsKey(m_roUserIndex))
		{
			m_dicUserInfoTable[m_roUserIndex].iUserGP.RandomizeCryptoKey();
			return m_dicUserInfoTable[m_roUserIndex].iUserGP;
		}
		return 0;
	}
	public bool SetUserGP(int _iGP)
	{
		if (m_dicUserInfoTable.ContainsKey(m_roUserIndex))
		{
			m_dicUserInfoTable[m_roUserIndex].iUserGP.RandomizeCryptoKey();
			// Writing GP directly also sets the GP renewal flag to false, so the next login's GP
			// replaces this value.
			m_dicUserInfoTable[m_roUserIndex].iUserGP = _iGP;
			// Renewal - Point GP(강제변경)
			SGT.Data.Save_Renewal(TsDataManagerSGT.eKey.Key_Renewal_UserGP,false);
			SaveTable();
			return true;
		}
		return false;
	}
	
	// 유저 CP
	public int GetUserCP()
	{
		if (m_dicUserInfoTable.ContainsKey(m_roUserIndex))
		{
			m_dicUserInfoTable[m_roUserIndex].iUserCP.RandomizeCryptoKey();
			return m_dicUserInfoTable[m_roUserIndex].iUserCP;
		}
		return 0;
	}
	public bool SetUserCP(int _iCP)
	{
		if (m_dicUserInfoTable.ContainsKey(m_roUserIndex))
		{
			m_dicUserInfoTable[m_roUserIndex].iUserCP.RandomizeCryptoKey();
			m_dicUserInfoTable[m_roUserIndex].iUserCP = _iCP;
			SaveTable();
			return true;
		}
		return false;
	}
	
	// 유저 MP
	public int GetUserMP()
	{
		if (m_dicUserInfoTable.ContainsKey(m_roUserIndex))
		{
			m_dicUserInfoTable[m_roUserIndex].iUserMP.RandomizeCryptoKey();
			return m_dicUserInfoTable[m_roUserIndex].iUserMP;
		}
		return 0;
	}
	public bool SetUserMP(int _iMP)
	{
		if (m_dicUserInfoTable.ContainsKey(m_roUserIndex))
		{
			m_dicUserInfoTable[m_roUserIndex].iUserMP.RandomizeCryptoKey();
			m_dicUserInfoTable[m_roUserIndex].iUserMP = _iMP;
			SaveTable();
			return true;
		}
		return false;
	}
	
	public bool AddUserMP(int _iAddMP)
	{
		if (m_dicUserInfoTable.ContainsKey(m_roUserIndex))
		{
			m_dicUserInfoTable[m_roUserIndex].iUserMP.RandomizeCryptoKey();
			// No bounds are applied: MP 5 with an input of -8 gives -3.
			m_dicUserInfoTable[m_roUserIndex].iUserMP += _iAddMP;
			SaveTable();
			return true;
		}
		return false;
	}
	
	// 유저 Credit
	public int GetUserCredit()
	{
		if (m_dicUserInfoTable.ContainsKey(m_roUserIndex))
		{
			m_dicUserInfoTable[m_roUserIndex].iUserMP.RandomizeCryptoKey();
			return m_dicUserInfoTable[m_roUserIndex].iUserCredit;
		}
		return 0;
	}
	public bool SetUserCredit(int _iCredit)
	{
		if (m_dicUserInfoTable.ContainsKey(m_roUserIndex))
		{
			m_dicUserInfoTable[m_roUserIndex].iUserCredit.RandomizeCryptoKey();
			m_dicUserInfoTable[m_roUserIndex].iUserCredit = _iCredit;
			SaveTable();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Both ranks are written together and saved once.
	/// </summary>
	public bool SetMyRank(int _iMyLocalRank, int _iMyIndividualRank)
	{
		if (m_dicUserInfoTable.ContainsKey(m_roUserIndex))
		{
			m_dicUserInfoTable[m_roUserIndex].iMyLocalRank.RandomizeCryptoKey();
			m_dicUserInfoTable[m_roUserIndex].iMyIndividualRank.RandomizeCryptoKey();
			m_dicUserInfoTable[m_roUserIndex].iMyLocalRank = _iMyLocalRank;
			m_dicUserInfoTable[m_roUserIndex].iMyIndividualRank = _iMyIndividualRank;
			SaveTable();
			return true;
		}
		return false;
	}
	
	public int GetMyLocalRank()
	{
		if (m_dicUserInfoTable.ContainsKey(m_roUserIndex))
		{
			m_dicUserInfoTable[m_roUserIndex].iMyLocalRank.RandomizeCryptoKey();
			return m_dicUserInfoTable[m_roUserIndex].iMyLocalRank;
		}
		// -1 marks a missing user record, which is distinct from the 0 that a login writes.
		return -1;
	}
	
	public int GetMyIndividualRank()
	{
		if (m_dicUserInfoTable.ContainsKey(m_roUserIndex))
		{
			m_dicUserInfoTable[m_roUserIndex].iMyIndividualRank.RandomizeCryptoKey();
			return m_dicUserInfoTable[m_roUserIndex].iMyIndividualRank;
		}
		return -1;
	}
	
	//게임 결과 갱신
	public bool AdditiveUserGP(int _iGainGP)
	{
		if (m_dicUserInfoTable.ContainsKey(m_roUserIndex))
		{
			m_dicUserInfoTable[m_roUserIndex].iUserGP.RandomizeCryptoKey();
			// Adds game rewards without touching the GP renewal flag, so a later login keeps or
			// overwrites this GP according to the flag's current state.
			m_dicUserInfoTable[m_roUserIndex].iUserGP += _iGainGP;
			SaveTable();
			return true;
		}
		return false;
	}
	
	public bool BuyMusicForGP_withOffline(int _iCostGP)
	{
		if (m_dicUserInfoTable.ContainsKey(m_roUserIndex))
		{
			m_dicUserInfoTable[m_roUserIndex].iUserGP.RandomizeCryptoKey();
			// The cost is subtracted with no balance check: GP 100 with a cost of 150 gives -50,
			// saved and returned as true.
			m_dicUserInfoTable[m_roUserIndex].iUserGP -= _iCostGP;
			SaveTable();
			
			return true;
		}
		return false;
	}
	
	//업적
	public bool SetCompleteAchievementIndex(int _iAchievementIndex)
	{
		if (m_dicUserInfoTable.ContainsKey(m_roUserIndex))
		{
			m_dicUserInfoTable[m_roUserIndex].iAchievementIndex.RandomizeCryptoKey();
			// Replaces the stored achievement index instead of adding to it; only the latest value
			// is kept.
			m_dicUserInfoTable[m_roUserIndex].iAchievementIndex = _iAchievementIndex;
			SaveTable();
			return true;
		}
		return false;
	}

	/// <summary>
	/// 사용자정보 암호화 키 전체 갱신
	/// </summary>
	private void RandomizeCryptoKeyAll()
	{
		// With no user record, there is nothing to refresh.
		if (false == m_dicUserInfoTable.ContainsKey(m_roUserIndex))
		{
			return;
		}

		// Covers the fourteen numeric profile fields; iIndex, iUserSeq, the strings and the enums
		// are not included.
		m_dicUserInfoTable[m_roUserIndex].iAvatarIndex.RandomizeCryptoKey();
		m_dicUserInfoTable[m_roUserIndex].iUserGP.RandomizeCryptoKey();
		m_dicUserInfoTable[m_roUserIndex].iUserCP.RandomizeCryptoKey();
		m_dicUserInfoTable[m_roUserIndex].iUserMP.RandomizeCryptoKey();
		m_dicUserInfoTable[m_roUserIndex].iUserCredit.RandomizeCryptoKey();
		m_dicUserInfoTable[m_roUserIndex].iUserExp.RandomizeCryptoKey();
		m_dicUserInfoTable[m_roUserIndex].iUserLevel.RandomizeCryptoKey();
		m_dicUserInfoTable[m_roUserIndex].iAchievementIndex.RandomizeCryptoKey();
		m_dicUserInfoTable[m_roUserIndex].iGoldMedal.RandomizeCryptoKey();
		m_dicUserInfoTable[m_roUserIndex].iSilverMedal.RandomizeCryptoKey();
		m_dicUserInfoTable[m_roUserIndex].iBronzeMedal.RandomizeCryptoKey();
		m_dicUserInfoTable[m_roUserIndex].iMyLocalRank.RandomizeCryptoKey();
		m_dicUserInfoTable[m_roUserIndex].iMyIndividualRank.RandomizeCryptoKey();
		m_dicUserInfoTable[m_roUserIndex].iTitleIndex.RandomizeCryptoKey();
	}
}
