/*
 * Holds per-country data keyed by eCountry: ISO codes, localized full names, a use flag and gold,
 * silver and bronze medal totals. Rows come from the local DB, from a serialized byte array, or as
 * medal updates from a server ranking reply. Each of these paths ends with ComputeRanking, which
 * gives every used country a 1-based position in m_iIndex. GetRandomCountryData supplies countries
 * for fabricated challenge records, and GetCountryName picks a full name by language.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

using ICSharpCode.SharpZipLib.Zip;

public class CountryData
{
	/// <summary>
	/// Also used as the dictionary key in CountryTable.
	/// </summary>
	public eCountry			eCountryType					= eCountry.NONE;
	public int				iTotalCount_GoldMedal			= 0;
	public int				iTotalCount_SilverMedal			= 0;
	public int				iTotalCount_BronzeMedal			= 0;
	/// <summary>
	/// Position assigned by ComputeRanking, starting at 1. It stays -1 until a ranking includes
	/// this country, and countries with bUseCountry false keep whatever value they had.
	/// </summary>
	public int				m_iIndex						= -1;

	public string			strCountryType_Alpha3			= string.Empty;
	public int				iCountryNumeric					= -1;
	/// <summary>
	/// Only an exact "N" in the DB makes this false; "Y", an empty value or anything else leaves it
	/// true.
	/// </summary>
	public bool				bUseCountry						= true;
	public bool				bIndependent					= true;
	public string			strCountryFullName_CN			= string.Empty;
	public string			strCountryFullName_EN			= string.Empty;
	public string			strCountryFullName_KR			= string.Empty;
	public string			strCountryFullName_ID			= string.Empty;
}

public class CountryTable : TsBaseTable
{
	private Dictionary<eCountry, CountryData>	m_dicCountryTable		= new Dictionary<eCountry, CountryData>();
	
	public CountryTable()
	{
		m_strFileName = "Country";
	}

	public Dictionary<eCountry, CountryData>	DicCountryTable { get { return m_dicCountryTable; } }
	
	public override void				Initialize()
	{
		m_dicCountryTable.Clear();
	}

	public override bool				IsLoadTable()
	{
		if (0 == m_dicCountryTable.Count)
			return false;

		return true;
	}

	public override bool				IsLocalOnlyLoadTable()
	{
		return true;
	}

	/// <summary>
	/// Adds each row whose use flag is set and skips rows marked "N" entirely. It does not clear
	/// first, so a reload overwrites matching countries and keeps the others. Ranks are recomputed
	/// at the end.
	/// </summary>
	public override bool?				LoadDBTable(SQLiteQuery pTable, string strTableName)
	{
		if (null == pTable)
		{
			return false;
		}

		while (pTable.Step())
		{
			CountryData		cCountryData						= new CountryData();
			cCountryData.eCountryType							= TsUtil.StringToEnum<eCountry>(GetStrFromSQL(eCountryDataType.s_CountryType.ToString()));

			#region ISO 다국어 3.2(SGT-799) 추가분
			cCountryData.strCountryType_Alpha3					= GetStrFromSQL(eCountryDataType.s_CountryType_Alpha3.ToString());
			cCountryData.iCountryNumeric						= GetIntFromSQL(eCountryDataType.i_CountryNumeric.ToString());
			cCountryData.bUseCountry							= ("N" != GetStrFromSQL(eCountryDataType.s_UseCountry.ToString()));
			cCountryData.bIndependent							= ("N" != GetStrFromSQL(eCountryDataType.s_Independent.ToString()));
			cCountryData.strCountryFullName_CN					= GetStrFromSQL(eCountryDataType.s_CountryFullName_CN.ToString());
			cCountryData.strCountryFullName_EN					= GetStrFromSQL(eCountryDataType.s_CountryFullName_EN.ToString());
			cCountryData.strCountryFullName_KR					= GetStrFromSQL(eCountryDataType.s_CountryFullName_KR.ToString());
			cCountryData.strCountryFullName_ID					= GetStrFromSQL(eCountryDataType.s_CountryFullName_ID.ToString());
			#endregion

			cCountryData.iTotalCount_GoldMedal					= GetIntFromSQL(eCountryDataType.i_TotalCount_GoldMedal.ToString());
			cCountryData.iTotalCount_SilverMedal				= GetIntFromSQL(eCountryDataType.i_TotalCount_SilverMedal.ToString());
			cCountryData.iTotalCount_BronzeMedal				= GetIntFromSQL(eCountryDataType.i_TotalCount_BronzeMedal.ToString());
			
			if (true == cCountryData.bUseCountry)
			{
				AddCountryData(cCountryData.eCountryType, cCountryData);
			}
		}
		
		ComputeRanking();

		return true;	
	}

	/// <summary>
	/// Clears before reading and stores every record as read, including any with the use flag off,
	/// then recomputes ranks. Null or empty input returns false and leaves the table unchanged.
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

		UnitySerializer			cUnitySerializer					= new UnitySerializer(arrBytes);
		m_dicCountryTable.Clear();

		// Layout: a count, then per country the enum as int, Alpha-3 code, numeric code, two
		// flags, CN, EN, KR and ID names, and the three medal counts. This must match
		// GetBytesTable field for field.
		int							iTableCount						= cUnitySerializer.DeserializeInt();
		for (int i = 0; i < iTableCount; ++i)
		{
			CountryData		cCountryData		= new CountryData();
			cCountryData.eCountryType			= (eCountry)cUnitySerializer.DeserializeInt();

			#region ISO 다국어 3.2(SGT-799) 추가분
			cCountryData.strCountryType_Alpha3	= cUnitySerializer.DeserializeString();
			cCountryData.iCountryNumeric		= cUnitySerializer.DeserializeInt();
			cCountryData.bUseCountry			= cUnitySerializer.DeserializeBool();
			cCountryData.bIndependent			= cUnitySerializer.DeserializeBool();
			cCountryData.strCountryFullName_CN	= cUnitySerializer.DeserializeString();
			cCountryData.strCountryFullName_EN	= cUnitySerializer.DeserializeString();
			cCountryData.strCountryFullName_KR	= cUnitySerializer.DeserializeString();
			cCountryData.strCountryFullName_ID	= cUnitySerializer.DeserializeString();
			#endregion

			cCountryData.iTotalCount_GoldMedal	= cUnitySerializer.DeserializeInt();
			cCountryData.iTotalCount_SilverMedal	= cUnitySerializer.DeserializeInt();
			cCountryData.iTotalCount_BronzeMedal	= cUnitySerializer.DeserializeInt();

			AddCountryData(cCountryData.eCountryType, cCountryData);
		}

		ComputeRanking();

		return true;
	}

	/// <summary>
	/// Loads from the DB when empty and returns null if it is still empty. Records are written in
	/// the dictionary's enumeration order.
	/// </summary>
	public override byte[]				GetBytesTable()
	{
		if (0 == m_dicCountryTable.Count)
			LoadDB(m_strFileName);

		if (0 == m_dicCountryTable.Count)
			return null;

		UnitySerializer		cUnitySerializer		= new UnitySerializer();

		cUnitySerializer.Serialize(m_dicCountryTable.Count);

		foreach (KeyValuePair<eCountry, CountryData> tData in m_dicCountryTable)
		{
			cUnitySerializer.Serialize((int)tData.Value.eCountryType);

			#region ISO 다국어 3.2(SGT-799) 추가분
			cUnitySerializer.Serialize(tData.Value.strCountryType_Alpha3);
			cUnitySerializer.Serialize(tData.Value.iCountryNumeric);
			cUnitySerializer.Serialize(tData.Value.bUseCountry);
			cUnitySerializer.Serialize(tData.Value.bIndependent);
			cUnitySerializer.Serialize(tData.Value.strCountryFullName_CN);
			cUnitySerializer.Serialize(tData.Value.strCountryFullName_EN);
			cUnitySerializer.Serialize(tData.Value.strCountryFullName_KR);
			cUnitySerializer.Serialize(tData.Value.strCountryFullName_ID);
			#endregion

			cUnitySerializer.Serialize(tData.Value.iTotalCount_GoldMedal);
			cUnitySerializer.Serialize(tData.Value.iTotalCount_SilverMedal);
			cUnitySerializer.Serialize(tData.Value.iTotalCount_BronzeMedal);
		}

		return cUnitySerializer.ByteArray;
	}

	/// <summary>
	/// Merges medal counts from the server reply. Known countries only get their three counts
	/// overwritten, and unknown ones are added with the raw server string as their EN, KR and ID
	/// names. Returns false only for a null reply or null Data.
	/// </summary>
	public bool				LoadServerData(rank.getCountryRankReturn _getCountryRankReturn)
	{
		if (null == _getCountryRankReturn)
			return false;

		if (null == _getCountryRankReturn.Data)
			return false;

        var country_list = _getCountryRankReturn.Data;
		eCountry			eCountryType	= eCountry.NONE;
		for (int i = 0; i < _getCountryRankReturn.Data.Count; ++i)
		{
			// Upper-cased before parsing, so a lower-case server code parses the same as its
			// upper-case form. Anything that yields NONE is skipped.
			eCountryType	= TsUtil.StringToEnum<eCountry>(country_list[i].Country.ToUpper());
			if (eCountryType == eCountry.NONE) continue;

			if (true == m_dicCountryTable.ContainsKey(eCountryType))
			{
				m_dicCountryTable[eCountryType].iTotalCount_GoldMedal = country_list[i].Gold;
				m_dicCountryTable[eCountryType].iTotalCount_SilverMedal = country_list[i].Silver;
				m_dicCountryTable[eCountryType].iTotalCount_BronzeMedal = country_list[i].Bronze;
			}
			else
			{
				CountryData cCountryData			= new CountryData();
				cCountryData.eCountryType			= eCountryType;

				#region ISO 다국어 3.2(SGT-799) 추가분
				// The CN name stays empty for these records, so GetCountryName with its default
				// ZH_CHS language returns "" for a country first seen in a server reply.
				cCountryData.strCountryType_Alpha3	= string.Empty;
				cCountryData.iCountryNumeric		= -1;
				cCountryData.bUseCountry			= true;
				cCountryData.strCountryFullName_EN	= country_list[i].Country;
				cCountryData.strCountryFullName_KR	= country_list[i].Country;
				cCountryData.strCountryFullName_ID	= country_list[i].Country;
				#endregion

				cCountryData.iTotalCount_GoldMedal	= country_list[i].Gold;
				cCountryData.iTotalCount_SilverMedal	= country_list[i].Silver;
				cCountryData.iTotalCount_BronzeMedal	= country_list[i].Bronze;
				AddCountryData(cCountryData.eCountryType, cCountryData);
			}
		}

		ComputeRanking();

		return true;
	}

	private void				SaveTable()
	{
	}

	/// <summary>
	/// Overwrites any existing entry for the key. Every caller here passes the record's own
	/// eCountryType as the key.
	/// </summary>
	public void				AddCountryData(eCountry _eCountryType, CountryData _cCountry)
	{
		m_dicCountryTable[_eCountryType] = _cCountry;
	}

	/// <summary>
	/// Collects the countries with bUseCountry set, sorts them with TsSortCountryList.SortByMedal,
	/// and writes each one's 1-based sorted position to m_iIndex. With three used countries, they
	/// get 1, 2 and 3 in sorted order. It has to run after any change to medal counts for the
	/// positions to match.
	/// </summary>
	public void				ComputeRanking()
	{
		List<CountryData> listCountry		= new List<CountryData>();

		var enumerator = m_dicCountryTable.GetEnumerator();
		while (enumerator.MoveNext())
		{
			if (true == enumerator.Current.Value.bUseCountry)
				listCountry.Add(enumerator.Current.Value);
		}

		listCountry.Sort(TsSortCountryList.SortByMedal);
		for (int i = 0; i < listCountry.Count; ++i)
		{
			if (true == m_dicCountryTable.ContainsKey(listCountry[i].eCountryType))
				m_dicCountryTable[listCountry[i].eCountryType].m_iIndex = i + 1;
		}
	}

	public CountryData			GetCountryData(eCountry _eCountryType)
	{
		if (false == m_dicCountryTable.ContainsKey(_eCountryType))
			return null;

		return m_dicCountryTable[_eCountryType];
	}

	/// <summary>
	/// Copies the keys to an array, picks one at random and returns that record's eCountryType. The
	/// choice ignores bUseCountry and medal counts, and each pick is logged.
	/// </summary>
	public eCountry				GetRandomCountryData()
	{
		if (null == m_dicCountryTable)
			return eCountry.GO;

		while (true)
		{
			eCountry[]		arrTableKey		= new eCountry[m_dicCountryTable.Keys.Count];
			m_dicCountryTable.Keys.CopyTo(arrTableKey, 0);

			int				iRandomIndex	= TsUtil.RandomRangeForContainerIndex(0, arrTableKey.Length);
			
			if (true == m_dicCountryTable.ContainsKey(arrTableKey[iRandomIndex]))
			{
				Debug.LogFormat("[Random CountryType] {0}", m_dicCountryTable[arrTableKey[iRandomIndex]].eCountryType);
				return m_dicCountryTable[arrTableKey[iRandomIndex]].eCountryType;
			}
		}
	}

	#region ISO 다국어 3.2(SGT-799) 추가분
	/// <summary>
	/// Returns "" for a country not in the table. Any language other than the four handled falls
	/// back to the CN name.
	/// </summary>
	public string				GetCountryName(eCountry _eCountryType, eLanguage _eLanguage = eLanguage.ZH_CHS)
	{
		if (false == m_dicCountryTable.ContainsKey(_eCountryType))
			return string.Empty;

		switch (_eLanguage)
		{
		case eLanguage.ZH_CHS:	return m_dicCountryTable[_eCountryType].strCountryFullName_CN;
		case eLanguage.EN:		return m_dicCountryTable[_eCountryType].strCountryFullName_EN;
		case eLanguage.KO:		return m_dicCountryTable[_eCountryType].strCountryFullName_KR;
		case eLanguage.ID:		return m_dicCountryTable[_eCountryType].strCountryFullName_ID;
		}

		return m_dicCountryTable[_eCountryType].strCountryFullName_CN;
	}
	#endregion
}
