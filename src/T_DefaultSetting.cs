/*
 * Keeps the game's default settings as one encrypted record under index 0, filled from a SQLite
 * query, from a byte blob or from the server's default-setting reply. Every load path goes through
 * AddDefaultSettingData, which overwrites any record with the same index and then re-keys the
 * obscured fields. Only the server path also saves the table through PlayerPrefs. GetBytesTable
 * writes fields in the exact order LoadBytesTable reads them, so the two must change together. The
 * getters read only key 0 and fall back to fixed defaults when it is missing, so they can be
 * called before any load.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


/// <summary>
/// One settings record; each field is an anti-cheat obscured type, so the value is held encrypted
/// in memory and converted implicitly when assigned or read.
/// </summary>
public class DefaultSettingData
{
    public ObscuredInt iIndex;
    public ObscuredFloat fADRate;
    public ObscuredInt iADSkipCount;
    public ObscuredFloat fChallengeMissionRate;
    public ObscuredFloat fChallengeMissionRewardRate;
    public ObscuredInt iChallengeMissionSeedValue;
    public ObscuredInt iChallengeMissionUpRankLimit;
    public ObscuredInt iChallengeMissionDownRankLimit;
    public ObscuredString strChampionsTourTextureName;
    public ObscuredString strEventTextureName;
    public ObscuredString strPrevEventURL;
    public ObscuredString strTourIntroMovieURL;
    public ObscuredString strTourBGMovieURL;
    public ObscuredString strEventmodeBGMovieURL;
    public ObscuredInt iSubtractGP;	//뺄90%당 게임포인트 지급비율.100이면 90%를 뺀 수치만큼 지급. 80이면 90%다 뺀수치 * 0.8. 오버플로우는 90%로 겨정됨.
    public ObscuredString strUpdateURL_Andriod; //안드로이드 업데이트 url
    public ObscuredString strUpdateURL_iOS; //ios 업데이트 url
}

public class DefaultSettingTable : TsBaseTable
{
    /// <summary>
    /// new int() is 0, so the getters, RandomizeCryptoKeyAll and LoadServerData all use key 0; rows
    /// loaded from SQL or bytes with any other iIndex are stored but never returned by the getters.
    /// </summary>
    readonly int m_roDefaultIndex = new int();

    Dictionary<int, DefaultSettingData> m_dicDefaultSettingTable = new Dictionary<int, DefaultSettingData>();
    /// <summary>
    /// Returns the live dictionary itself, so changes made by callers affect the table directly.
    /// </summary>
    public Dictionary<int, DefaultSettingData> DicDefaultSettingTable { get { return m_dicDefaultSettingTable; } }

    public DefaultSettingTable()
    {
        m_strFileName = "DefaultSetting";
    }

    public override void Initialize()
    {
        m_dicDefaultSettingTable.Clear();
    }

    /// <summary>
    /// Counts as loaded with at least one record of any index; a table holding only a non-zero
    /// index reports loaded while every getter still returns its default.
    /// </summary>
    public override bool IsLoadTable()
    {
        return (0 != m_dicDefaultSettingTable.Count) ? true : false;
    }


    public override bool IsLocalOnlyLoadTable()
    {
        return true;
    }

    /// <summary>
    /// Reads every row into a record keyed by its i_Index column. The dictionary is not cleared
    /// first, so rows add to or overwrite what is already held. A null query returns false;
    /// otherwise the result is true even for zero rows.
    /// </summary>
    public override bool? LoadDBTable(SQLiteQuery pTable, string strTableName)
    {
        if (pTable == null) return false;
        while (pTable.Step())
        {
            var pData = new DefaultSettingData();
            pData.iIndex = GetIntFromSQL(eDefaultSettingDataType.i_Index.ToString());
            pData.fADRate = GetFloatFromSQL(eDefaultSettingDataType.f_ADRate.ToString());
            pData.iADSkipCount = GetIntFromSQL(eDefaultSettingDataType.i_ADSkipCount.ToString());
            pData.fChallengeMissionRate = GetFloatFromSQL(eDefaultSettingDataType.f_ChallengeMissionRate.ToString());
            pData.fChallengeMissionRewardRate = GetFloatFromSQL(eDefaultSettingDataType.f_ChallengeMissionRewardRate.ToString());
            pData.iChallengeMissionSeedValue = GetIntFromSQL(eDefaultSettingDataType.i_ChallengeMissionSeedValue.ToString());
            pData.iChallengeMissionUpRankLimit = GetIntFromSQL(eDefaultSettingDataType.i_ChallengeMissionUpRankLimit.ToString());
            pData.iChallengeMissionDownRankLimit = GetIntFromSQL(eDefaultSettingDataType.i_ChallengeMissionDownRankLimit.ToString());
            pData.strChampionsTourTextureName = GetStrFromSQL(eDefaultSettingDataType.s_ChampionsTourTextureName.ToString());
            pData.strEventTextureName = GetStrFromSQL(eDefaultSettingDataType.s_EventTextureName.ToString());
            pData.strPrevEventURL = GetStrFromSQL(eDefaultSettingDataType.s_PrevEventURL.ToString());

            // The literal "empty" in the data marks a blank URL and becomes string.Empty; the
            // three movie URLs below follow the same rule.
            if (pData.strPrevEventURL.Equals("empty"))
                pData.strPrevEventURL = string.Empty;

            pData.strTourIntroMovieURL = GetStrFromSQL(eDefaultSettingDataType.s_TourIntroMovieURL.ToString());

            if (pData.strTourIntroMovieURL.Equals("empty"))
                pData.strTourIntroMovieURL = string.Empty;

            pData.strTourBGMovieURL = GetStrFromSQL(eDefaultSettingDataType.s_TourBGMovieURL.ToString());

            if (pData.strTourBGMovieURL.Equals("empty"))
                pData.strTourBGMovieURL = string.Empty;

            pData.strEventmodeBGMovieURL = GetStrFromSQL(eDefaultSettingDataType.s_EventmodeBGMovieURL.ToString());

            if (pData.strEventmodeBGMovieURL.Equals("empty"))
                pData.strEventmodeBGMovieURL = string.Empty;

            pData.iSubtractGP = GetIntFromSQL(eDefaultSettingDataType.i_SubtractGP.ToString());
            pData.strUpdateURL_Andriod = GetStrFromSQL(eDefaultSettingDataType.s_UpdateURL_Andriod.ToString());
            pData.strUpdateURL_iOS = GetStrFromSQL(eDefaultSettingDataType.s_UpdateURL_iOS.ToString());

            AddDefaultSettingData(pData.iIndex, pData);
        }

        return true;
    }

    /// <summary>
    /// Expects an int count followed by that many records in GetBytesTable's field order. A null or
    /// zero-length array returns false and leaves the current table untouched; otherwise the table
    /// is cleared before reading.
    /// </summary>
    public override bool? LoadBytesTable(byte[] arrBytes)
    {
        if (arrBytes == null)
            return false;

        if (arrBytes.Length <= 0)
            return false;

        var pSerial = new UnitySerializer(arrBytes);

        m_dicDefaultSettingTable.Clear();
        var iDefaultSettingDataSize = pSerial.DeserializeInt();
        for (int i = 0; i < iDefaultSettingDataSize; i++)
        {
            var pData = new DefaultSettingData();
            pData.iIndex = pSerial.DeserializeInt();
            pData.fADRate = pSerial.DeserializeFloat();
            pData.iADSkipCount = pSerial.DeserializeInt();
            pData.fChallengeMissionRate = pSerial.DeserializeFloat();
            pData.fChallengeMissionRewardRate = pSerial.DeserializeFloat();
            pData.iChallengeMissionSeedValue = pSerial.DeserializeInt();
            pData.iChallengeMissionUpRankLimit = pSerial.DeserializeInt();
            pData.iChallengeMissionDownRankLimit = pSerial.DeserializeInt();
            pData.strChampionsTourTextureName = pSerial.DeserializeString();
            pData.strEventTextureName = pSerial.DeserializeString();
            pData.strPrevEventURL = pSerial.DeserializeString();

            // Same "empty" mapping as LoadDBTable, so both load paths yield identical records.
            if (pData.strPrevEventURL.Equals("empty"))
                pData.strPrevEventURL = string.Empty;

            pData.strTourIntroMovieURL = pSerial.DeserializeString();

            if (pData.strTourIntroMovieURL.Equals("empty"))
                pData.strTourIntroMovieURL = string.Empty;
            
            pData.strTourBGMovieURL = pSerial.DeserializeString();

            if (pData.strTourBGMovieURL.Equals("empty"))
                pData.strTourBGMovieURL = string.Empty;

            pData.strEventmodeBGMovieURL = pSerial.DeserializeString();

            if (pData.strEventmodeBGMovieURL.Equals("empty"))
                pData.strEventmodeBGMovieURL = string.Empty;

            pData.iSubtractGP = pSerial.DeserializeInt();
            pData.strUpdateURL_Andriod = pSerial.DeserializeString();
            pData.strUpdateURL_iOS = pSerial.DeserializeString();

            AddDefaultSettingData(pData.iIndex, pData);
        }

        return true;
    }

    /// <summary>
    /// When nothing is loaded it first tries LoadDB with the table's file name; if the table is
    /// still empty it returns null rather than a blob with a count of zero.
    /// </summary>
    public override byte[] GetBytesTable()
    {
        if (m_dicDefaultSettingTable.Count == 0)
            LoadDB(m_strFileName);

        if (m_dicDefaultSettingTable.Count == 0)
            return null;

        var pSerial = new UnitySerializer();
        // The count comes first because LoadBytesTable uses it as its loop bound.
        pSerial.Serialize(m_dicDefaultSettingTable.Count);

        foreach (var kvp in m_dicDefaultSettingTable)
        {
            // Each cast unwraps an obscured value to its plain type so the matching Serialize
            // overload is picked; the order of these calls is the blob format.
            pSerial.Serialize((int)kvp.Value.iIndex);
            pSerial.Serialize((float)kvp.Value.fADRate);
            pSerial.Serialize((int)kvp.Value.iADSkipCount);
            pSerial.Serialize((float)kvp.Value.fChallengeMissionRate);
            pSerial.Serialize((float)kvp.Value.fChallengeMissionRewardRate);
            pSerial.Serialize((int)kvp.Value.iChallengeMissionSeedValue);
            pSerial.Serialize((int)kvp.Value.iChallengeMissionUpRankLimit);
            pSerial.Serialize((int)kvp.Value.iChallengeMissionDownRankLimit);
            pSerial.Serialize((string)kvp.Value.strChampionsTourTextureName);
            pSerial.Serialize((string)kvp.Value.strEventTextureName);
            pSerial.Serialize((string)kvp.Value.strPrevEventURL);
            pSerial.Serialize((string)kvp.Value.strTourIntroMovieURL);
            pSerial.Serialize((string)kvp.Value.strTourBGMovieURL);
            pSerial.Serialize((string)kvp.Value.strEventmodeBGMovieURL);
            pSerial.Serialize((int)kvp.Value.iSubtractGP);
            pSerial.Serialize((string)kvp.Value.strUpdateURL_Andriod);
            pSerial.Serialize((string)kvp.Value.strUpdateURL_iOS);
        }

        return pSerial.ByteArray;
    }

    /// <summary>
    /// Replaces the whole table with a single record at index 0 built from the server reply, then
    /// saves it. A null reply returns false and changes nothing.
    /// </summary>
    public bool LoadServerData(main.getDefaultSettingRetDataInfo _cDefault_setting)
    {
        if (_cDefault_setting == null)
            return false;

        // The current update URLs must be read before Clear, because afterwards the getters return
        // string.Empty. They serve as fallbacks when the reply leaves a URL empty. Example: an
        // Android URL is stored and the reply's field is null, so the stored URL is kept.
        var strDefaultAndroidUpdateURL = GetUpdateURL_Andriod();
        var strDefaultIosUpdateURL = GetUpdateURL_iOS();

        m_dicDefaultSettingTable.Clear();

        var pData = new DefaultSettingData();
        pData.iIndex = m_roDefaultIndex;
        pData.fADRate = (float)(_cDefault_setting.Ad_probability);
        pData.iADSkipCount = _cDefault_setting.Ad_count;
        pData.fChallengeMissionRate = (float)(_cDefault_setting.Challenge_mission);
        pData.fChallengeMissionRewardRate = (float)(_cDefault_setting.Reward_rate);
        pData.iChallengeMissionSeedValue = (int)(_cDefault_setting.Seed_value);
        pData.iChallengeMissionUpRankLimit = (int)(_cDefault_setting.Rank_up_limit);
        pData.iChallengeMissionDownRankLimit = (int)(_cDefault_setting.Rank_down_limit);
        pData.strChampionsTourTextureName = _cDefault_setting.Tour_btn_name;
        pData.strEventTextureName = _cDefault_setting.Event_btn_name;
        // Null or empty URLs from the server become string.Empty, the same value the "empty"
        // marker yields in the other load paths.
        pData.strPrevEventURL = (string.IsNullOrEmpty(_cDefault_setting.Event_rank_url)) ? string.Empty : _cDefault_setting.Event_rank_url;
        pData.strTourIntroMovieURL = (string.IsNullOrEmpty(_cDefault_setting.Tour_intro_movie)) ? string.Empty : _cDefault_setting.Tour_intro_movie;
        pData.strTourBGMovieURL = (string.IsNullOrEmpty(_cDefault_setting.Tour_bg_movie)) ? string.Empty : _cDefault_setting.Tour_bg_movie;
        pData.strEventmodeBGMovieURL = (string.IsNullOrEmpty(_cDefault_setting.Event_bg_movie)) ? string.Empty : _cDefault_setting.Event_bg_movie;
        pData.iSubtractGP = (int)_cDefault_setting.Subtract_gp;
        pData.strUpdateURL_Andriod = (string.IsNullOrEmpty(_cDefault_setting.Update_url_android)) ? strDefaultAndroidUpdateURL : _cDefault_setting.Update_url_android;
        pData.strUpdateURL_iOS = (string.IsNullOrEmpty(_cDefault_setting.Update_url_ios)) ? strDefaultIosUpdateURL : _cDefault_setting.Update_url_ios;

        AddDefaultSettingData(pData.iIndex, pData);

        // Only this load path saves; the SQL and byte loads leave storage as it is.
        SaveTable();

        return true;
    }

    void SaveTable()
    {
        SGT.Data.SaveTable_PlayerPrefs(TsDataManagerSGT.eKey.Key_DefaultSettingTable);
    }

    /// <summary>
    /// Indexer assignment, so a duplicate index replaces the earlier record; afterwards the key-0
    /// record, if present, gets fresh crypto keys.
    /// </summary>
    private void AddDefaultSettingData(int _iIndex, DefaultSettingData _cDefaultSetting)
    {
        m_dicDefaultSettingTable[_iIndex] = _cDefaultSetting;
        RandomizeCryptoKeyAll();
    }

    /// <summary>
    /// The numeric getters share one pattern: if key 0 exists, re-key the obscured fields and
    /// return the stored value, otherwise return a fixed default. Here the default is 0.
    /// </summary>
    public float GetADRate()
    {
        if (m_dicDefaultSettingTable.ContainsKey(m_roDefaultIndex))
        {
            RandomizeCryptoKeyAll();
            return m_dicDefaultSettingTable[m_roDefaultIndex].fADRate;
        }
        return 0.0f;
    }

    /// <summary>
    /// invalid value = 0
    /// </summary>
    public int GetADSkipCount()
    {
        if (m_dicDefaultSettingTable.ContainsKey(m_roDefaultIndex))
        {
            RandomizeCryptoKeyAll();
            return m_dicDefaultSettingTable[m_roDefaultIndex].iADSkipCount;
        }
        return 0;
    }

    /// <summary>
    /// Falls back to 1.0 when no record is loaded.
    /// </summary>
    public float GetChallengeMissionRate()
    {
        if (m_dicDefaultSettingTable.ContainsKey(m_roDefaultIndex))
        {
            RandomizeCryptoKeyAll();
            return m_dicDefaultSettingTable[m_roDefaultIndex].fChallengeMissionRate;
        }
        return 1.0f;
    }

    /// <summary>
    /// Falls back to 1.1 when no record is loaded.
    /// </summary>
    public float GetChallengeMissionRewardRate()
    {
        if (m_dicDefaultSettingTable.ContainsKey(m_roDefaultIndex))
        {
            RandomizeCryptoKeyAll();
            return m_dicDefaultSettingTable[m_roDefaultIndex].fChallengeMissionRewardRate;
        }
        return 1.1f;
    }

    /// <summary>
    /// Falls back to 4000 when no record is loaded.
    /// </summary>
    public int GetChallengeMissionSeedValue()
    {
        if (m_dicDefaultSettingTable.ContainsKey(m_roDefaultIndex))
        {
            RandomizeCryptoKeyAll();
            return m_dicDefaultSettingTable[m_roDefaultIndex].iChallengeMissionSeedValue;
        }
        return 4000;
    }
			
	/// <summary>
	/// Falls back to 10 when no record is loaded.
	/// </summary>
	public int GetChallengeMission_UpRankLimit()
	{
		if( m_dicDefaultSettingTable.ContainsKey(m_roDefaultIndex) )
		{
			RandomizeCryptoKeyAll();
			return m_dicDefaultSettingTable[m_roDefaultIndex].iChallengeMissionUpRankLimit;
		}
		return 10;
	}

	/// <summary>
	/// Falls back to 90 when no record is loaded.
	/// </summary>
	public int GetChallengeMission_DownRankLimit()
	{
		if( m_dicDefaultSettingTable.ContainsKey(m_roDefaultIndex) )
		{
			RandomizeCryptoKeyAll();
			return m_dicDefaultSettingTable[m_roDefaultIndex].iChallengeMissionDownRankLimit;
		}
		return 90;
	}

    /// <summary>
    /// Returns the stored name, or "texture_champions_tour_off" when no record exists;
    /// GetEventTextureName works the same with "texture_event_off".
    /// </summary>
    public string GetChampionsTourTextureName()
    {
        if (m_dicDefaultSettingTable.ContainsKey(m_roDefaultIndex))
        {
            RandomizeCryptoKeyAll();
            return m_dicDefaultSettingTable[m_roDefaultIndex].strChampionsTourTextureName;
        }

        return "texture_champions_tour_off";
    }

    public string GetEventTextureName()
    {
        if (m_dicDefaultSettingTable.ContainsKey(m_roDefaultIndex))
        {
            RandomizeCryptoKeyAll();
            return m_dicDefaultSettingTable[m_roDefaultIndex].strEventTextureName;
        }

        return "texture_event_off";
    }

    /// <summary>
    /// The URL getters return the stored value without re-keying, and string.Empty when no record
    /// exists; a stored "empty" marker has already become string.Empty at load.
    /// </summary>
    public string GetPrevEventURL()
    {
        if (m_dicDefaultSettingTable.ContainsKey(m_roDefaultIndex))
        {
            return m_dicDefaultSettingTable[m_roDefaultIndex].strPrevEventURL;
        }

        return string.Empty;
    }

    public string GetTourIntroMovieURL()
    {
        if (m_dicDefaultSettingTable.ContainsKey(m_roDefaultIndex))
        {
            return m_dicDefaultSettingTable[m_roDefaultIndex].strTourIntroMovieURL;
        }

        return string.Empty;
    }

    public string GetTourBGMovieURL()
    {
        if (m_dicDefaultSettingTable.ContainsKey(m_roDefaultIndex))
        {
            return m_dicDefaultSettingTable[m_roDefaultIndex].strTourBGMovieURL;
        }

        return string.Empty;
    }

    public string GetEventmodeBGMovieURL()
    {
        if (m_dicDefaultSettingTable.ContainsKey(m_roDefaultIndex))
        {
            return m_dicDefaultSettingTable[m_roDefaultIndex].strEventmodeBGMovieURL;
        }

        return string.Empty;
    }

    /// <summary>
    /// Falls back to 100 when no record is loaded.
    /// </summary>
    public int GetSubtractGP()
    {
        if (m_dicDefaultSettingTable.ContainsKey(m_roDefaultIndex))
        {
            RandomizeCryptoKeyAll();
            return m_dicDefaultSettingTable[m_roDefaultIndex].iSubtractGP;
        }
        return 100;
    }

    /// <summary>
    /// Returns string.Empty when no record exists; LoadServerData relies on this when it takes
    /// these values as fallbacks.
    /// </summary>
    public string GetUpdateURL_Andriod()
    {
        if (m_dicDefaultSettingTable.ContainsKey(m_roDefaultIndex))
        {
            return m_dicDefaultSettingTable[m_roDefaultIndex].strUpdateURL_Andriod;
        }

        return string.Empty;
    }

    public string GetUpdateURL_iOS()
    {
        if (m_dicDefaultSettingTable.ContainsKey(m_roDefaultIndex))
        {
            return m_dicDefaultSettingTable[m_roDefaultIndex].strUpdateURL_iOS;
        }

        return string.Empty;
    }

    /// <summary>
    /// Gives every obscured field of the key-0 record a new random crypto key while keeping the
    /// decoded values; records under other indexes are not touched. Runs after each insert and on
    /// every numeric or texture-name read that finds a record.
    /// </summary>
    void RandomizeCryptoKeyAll()
    {
        if (!m_dicDefaultSettingTable.ContainsKey(m_roDefaultIndex))
            return;

        m_dicDefaultSettingTable[m_roDefaultIndex].iIndex.RandomizeCryptoKey();
        m_dicDefaultSettingTable[m_roDefaultIndex].fADRate.RandomizeCryptoKey();
        m_dicDefaultSettingTable[m_roDefaultIndex].iADSkipCount.RandomizeCryptoKey();
        m_dicDefaultSettingTable[m_roDefaultIndex].fChallengeMissionRate.RandomizeCryptoKey();
        m_dicDefaultSettingTable[m_roDefaultIndex].fChallengeMissionRewardRate.RandomizeCryptoKey();
        m_dicDefaultSettingTable[m_roDefaultIndex].iChallengeMissionSeedValue.RandomizeCryptoKey();
        m_dicDefaultSettingTable[m_roDefaultIndex].iChallengeMissionUpRankLimit.RandomizeCryptoKey();
        m_dicDefaultSettingTable[m_roDefaultIndex].iChallengeMissionDownRankLimit.RandomizeCryptoKey();
        m_dicDefaultSettingTable[m_roDefaultIndex].strChampionsTourTextureName.RandomizeCryptoKey();
        m_dicDefaultSettingTable[m_roDefaultIndex].strEventTextureName.RandomizeCryptoKey();
        m_dicDefaultSettingTable[m_roDefaultIndex].strPrevEventURL.RandomizeCryptoKey();
        m_dicDefaultSettingTable[m_roDefaultIndex].strTourIntroMovieURL.RandomizeCryptoKey();
        m_dicDefaultSettingTable[m_roDefaultIndex].strTourBGMovieURL.RandomizeCryptoKey();
        m_dicDefaultSettingTable[m_roDefaultIndex].strEventmodeBGMovieURL.RandomizeCryptoKey();
        m_dicDefaultSettingTable[m_roDefaultIndex].iSubtractGP.RandomizeCryptoKey();
        m_dicDefaultSettingTable[m_roDefaultIndex].strUpdateURL_Andriod.RandomizeCryptoKey();
        m_dicDefaultSettingTable[m_roDefaultIndex].strUpdateURL_iOS.RandomizeCryptoKey();
    }

}
