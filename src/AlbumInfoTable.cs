/*
 * Keeps album text per language in memory, as a dictionary from a table name to a dictionary from
 * album index to AlbumInfoData. Tables are filled in three ways: from an SQLite query, one name
 * per call; from a byte array in the layout GetBytesTable writes, one block per language; or from
 * the server album map, English only, which is then saved through SaveTable. The getters call
 * LoadDB while no table name exists at all, and the eLanguage getter falls back to the EN table.
 * Loading from bytes or from the server clears every language first, while LoadDBTable and
 * AddAlbumInfoData replace only the named table.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//=====================================================================================
/// <summary>
/// 앨범정보의 자료구조입니다.
/// </summary>
//=====================================================================================
public class AlbumInfoData
{
    /// <summary>
    /// 앨범 Index
    /// </summary>
    public int iAlbumIndex;
    /// <summary>
    /// 앨범 제목
    /// </summary>
    public string strAlbumTitle;
    /// <summary>
    /// 회사
    /// </summary>
    public string strCompany;
    /// <summary>
    /// 앨범 아티스트
    /// </summary>
    public string strAlbumArtist;
}
//=====================================================================================

//=====================================================================================
/// <summary>
/// 앨범정보의 테이블을 가지고 있는 클래스입니다.
/// </summary>
//=====================================================================================
public class AlbumInfoTable : TsBaseTable
{
    /// <summary>
    /// The outer key is a table name: the caller's name in LoadDBTable, or an eLanguage name when
    /// loading from bytes or from the server. The inner key is the album index. Whether this outer
    /// dictionary is empty is what IsLoadTable and GetBytesTable test before deciding to call
    /// LoadDB.
    /// </summary>
    Dictionary<string, Dictionary<int, AlbumInfoData>> m_dicAlbumInfoTable = new Dictionary<string, Dictionary<int, AlbumInfoData>>();



    //-------------------------------------------------------------------------------------
    /// <summary>
    /// AlbumInfoTable()
    /// </summary>
    /// <returns>void</returns>
    //-------------------------------------------------------------------------------------
    public AlbumInfoTable()
    {
        // This name is passed to LoadDB by the lazy loads in GetBytesTable and in the
        // GetAlbumInfoData overloads.
        m_strFileName = "AlbumInfo";
    }   // AlbumInfoTable()
    //-------------------------------------------------------------------------------------





    //-------------------------------------------------------------------------------------
    /// <summary>
    /// Initialize()
    /// </summary>
    /// <returns>void</returns>
    //-------------------------------------------------------------------------------------
    public override void Initialize()
    {
        // Drops every language table at once, so IsLoadTable reports false afterwards and the next
        // getter call goes through LoadDB again.
        m_dicAlbumInfoTable.Clear();
    }   // Initialize ()
    //-------------------------------------------------------------------------------------
    




    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 로드한 테이블이 있는지 여부
    /// </summary>
    /// <returns>bool</returns>
    //-------------------------------------------------------------------------------------	
    public override bool IsLoadTable()
    {
        // True once any table name is present, even if that table holds no albums. A query that
        // returned no rows still stores an empty inner dictionary, and that counts as loaded.
        return 0 == m_dicAlbumInfoTable.Count ? false : true;
    }   // IsLoadTable()
    //-------------------------------------------------------------------------------------





    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 자신의 디비테이블을 로드합니다. 로드후에는 인메모리 테이블로 생성되기 때문에 LoadTableCSV는 사용하지 않습니다.
    /// </summary>
    /// <param name="pTable">SQLiteQuery</param>
    /// <param name="strTableName">테이블명</param>
    /// <returns>bool</returns>
    //-------------------------------------------------------------------------------------
    public override bool? LoadDBTable(SQLiteQuery pTable, string strTableName)
    {		
        // A null query returns false and leaves every stored table as it was.
        if (null == pTable)
        {
            return false;
        }

        
        // Rows are gathered into a fresh dictionary that is stored only after the loop. The named
        // table is therefore replaced as a whole, not merged with what was there before.
        Dictionary<int, AlbumInfoData>      dicAlbumInfoData    = new Dictionary<int, AlbumInfoData>();
        while (pTable.Step())
        {
            AlbumInfoData		cInfo = new AlbumInfoData();

            cInfo.iAlbumIndex       = GetIntFromSQL(eAlbumInfoDataType.i_AlbumIndex.ToString());
            cInfo.strAlbumTitle     = GetStrFromSQL(eAlbumInfoDataType.s_AlbumTitle.ToString());
            cInfo.strCompany        = GetStrFromSQL(eAlbumInfoDataType.s_Company.ToString());
            cInfo.strAlbumArtist    = GetStrFromSQL(eAlbumInfoDataType.s_AlbumArtist.ToString());

            // Indexer assignment means a later row with the same album index overwrites the
            // earlier one instead of throwing.
            dicAlbumInfoData[cInfo.iAlbumIndex] = cInfo;
        }

        // Stores under strTableName and leaves other names untouched. With no rows, an empty table
        // is stored under that name.
        AddAlbumInfoData(strTableName, dicAlbumInfoData);

        return true;
    }   // LoadDBTable()
    //-------------------------------------------------------------------------------------





    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 파일 바이트(루아 디비)로 테이블을 등록합니다.
    /// </summary>
    /// <param name="arrBytes">루아 디비 바이트</param>
    /// <returns>bool</returns>
    //-------------------------------------------------------------------------------------
    public override bool? LoadBytesTable(byte[] arrBytes)
    {
        // Null or zero-length input returns false before m_dicAlbumInfoTable is cleared, so the
        // current tables survive a bad call.
        if (null == arrBytes)
        {
            return false;
        }

        if (arrBytes.Length <= 0)
        {
            return false;
        }


        UnitySerializer unitySerializer = new UnitySerializer(arrBytes);
        //=========================================================================================
        m_dicAlbumInfoTable.Clear();

        
        // 언어별 수만큼 읽는다.
        int iLanguageCount = unitySerializer.DeserializeInt();

        // The bytes carry no language names. Block i is stored under the name of (eLanguage)i, so
        // the blocks must appear in enum-value order starting at zero. For example, the third
        // block (i = 2) goes under the member whose value is 2; a value with no named member turns
        // into its digits, such as "2".
        eLanguage eLang = eLanguage.None;
        for (int i = 0; i < iLanguageCount; i++)
        {
            eLang   = (eLanguage)i;

            Dictionary<int, AlbumInfoData>              dicAlbumInfo        = new Dictionary<int, AlbumInfoData>();
            // This is the record count for the current language block, read before its records.
            // Each record is an int followed by three strings, in the order GetBytesTable writes
            // them.
            int                                         iCount              = unitySerializer.DeserializeInt();
            for (int j = 0; j < iCount; j++)
            {
                AlbumInfoData                 cAlbumInfoData    = new AlbumInfoData();
                cAlbumInfoData.iAlbumIndex                  = unitySerializer.DeserializeInt();
                cAlbumInfoData.strAlbumTitle                = unitySerializer.DeserializeString();
                cAlbumInfoData.strCompany                   = unitySerializer.DeserializeString();
                cAlbumInfoData.strAlbumArtist               = unitySerializer.DeserializeString();

                // A repeated index within one block keeps the last record read.
                dicAlbumInfo[cAlbumInfoData.iAlbumIndex] = cAlbumInfoData;
            }
            
            AddAlbumInfoData(eLang.ToString(), dicAlbumInfo);
        }
        //=========================================================================================
        return true;
    }   // LoadBytesTable()
    //-------------------------------------------------------------------------------------





    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 테이블 바이트를 얻어옵니다.
    /// </summary>
    /// <returns>테이블 바이트</returns>
    //-------------------------------------------------------------------------------------
    public override byte[] GetBytesTable()
    {
        // When nothing is in memory, LoadDB is tried once. If the table is still empty afterwards,
        // the method gives up and returns null.
        if (m_dicAlbumInfoTable.Count == 0)
        {
            LoadDB(m_strFileName);
        }


        if (m_dicAlbumInfoTable.Count == 0)
        {
            return null;
        }


        UnitySerializer             unitySerializer     = new UnitySerializer();


        // The layout is the language count, then for each language its record count and, for each
        // record, index, title, company and artist. Language names are not written, so
        // LoadBytesTable rebuilds them only from block position.
        unitySerializer.Serialize(m_dicAlbumInfoTable.Count);
        foreach (KeyValuePair<string, Dictionary<int, AlbumInfoData>> kvpLanguage in m_dicAlbumInfoTable)
        {
            unitySerializer.Serialize(kvpLanguage.Value.Count);
            foreach (KeyValuePair<int, AlbumInfoData> kvpAlbumInfo in kvpLanguage.Value)
            {
                unitySerializer.Serialize(kvpAlbumInfo.Value.iAlbumIndex);
                unitySerializer.Serialize(kvpAlbumInfo.Value.strAlbumTitle);
                unitySerializer.Serialize(kvpAlbumInfo.Value.strCompany);
                unitySerializer.Serialize(kvpAlbumInfo.Value.strAlbumArtist);
            }
        }

        return unitySerializer.ByteArray;
    }   // GetBytesTable ()
    //-------------------------------------------------------------------------------------





    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 서버에서 받은 앨범정보로 테이블을 등록합니다.
    /// </summary>
    /// <param name="_dicAlbumInfo">서버 앨범정보</param>
    /// <returns>정상적이면 true, 아니면 false</returns>
    //-------------------------------------------------------------------------------------
    public bool LoadServerData(Dictionary<int, music.getAlbumInfoListRetDataInfo> _dicAlbumInfo)
    {
        // A null map returns false and keeps the existing tables. Any other input clears all
        // languages, even when no album turns out to have English text.
        if (null == _dicAlbumInfo)
        {
            return false;
        }


    
        m_dicAlbumInfoTable.Clear();


        // 영어 언어로 강제 처리
        string                                          strLanguage         = eLanguage.EN.ToString().ToLower();


        // Albums are collected into a new dictionary and stored once, after the loop.
        Dictionary<int, AlbumInfoData>      dicAlbumInfoData    = new Dictionary<int, AlbumInfoData>();


        foreach (KeyValuePair<int, music.getAlbumInfoListRetDataInfo> kvpServerAlbumInfo in _dicAlbumInfo)
        {
            // The server's per-album language map is looked up with the lowercased enum name.
            // Albums without that key are skipped with a warning rather than stored with empty
            // text.
            if(kvpServerAlbumInfo.Value.Language.ContainsKey(strLanguage))
            {
                // 국가코드 소문자로 변경 요청 ko, en, ch, jp
                AlbumInfoData             cAlbumInfo      = new AlbumInfoData();


                // The album index comes from the outer map key, not from the language record.
                cAlbumInfo.iAlbumIndex = kvpServerAlbumInfo.Key;
                cAlbumInfo.strAlbumTitle = kvpServerAlbumInfo.Value.Language[strLanguage].Album_title;
                cAlbumInfo.strCompany = kvpServerAlbumInfo.Value.Language[strLanguage].Company;
                cAlbumInfo.strAlbumArtist = kvpServerAlbumInfo.Value.Language[strLanguage].Album_artist;

                

                dicAlbumInfoData[cAlbumInfo.iAlbumIndex] = cAlbumInfo;
            }
            else
            {
                Debug.LogWarningFormat("[AlbumIndex] {0}: Has not ContainsKey ({1})", kvpServerAlbumInfo.Key, strLanguage);
            }
        }

        // EN's name lowercased to "en" and upper-cased again gives "EN", the same text
        // eLanguage.EN.ToString() yields. That lets the eLanguage getter and its EN fallback find
        // this table.
        AddAlbumInfoData(strLanguage.ToUpper(), dicAlbumInfoData);
        
        
        // Saving runs after the in-memory table is replaced, whatever number of albums was kept,
        // including none.
        SaveTable();


        return true;
    }   // LoadServerData()
    //-------------------------------------------------------------------------------------





    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 테이블을 저장한다.
    /// </summary>
    /// <returns>void</returns>
    //-------------------------------------------------------------------------------------
    private void SaveTable()
    {
        // 자신의 테이블을 저장
        SGT.Data.SaveTable_PlayerPrefs(TsDataManagerSGT.eKey.Key_AlbumInfoTable);		    
    }   // SaveTable ()
    //-------------------------------------------------------------------------------------





    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 앨범정보를 등록합니다.
    /// </summary>
    /// <param name="_strTableName">테이블명</param>
    /// <param name="_dicAlbumInfoData">앨범정보</param>
    /// <returns>void</returns>
    //-------------------------------------------------------------------------------------
    public void AddAlbumInfoData(string _strTableName, Dictionary<int, AlbumInfoData> _dicAlbumInfoData)
    {
        // Replaces any table already under that name. The caller's dictionary object itself is
        // kept, so later changes to it show through this table.
        m_dicAlbumInfoTable[_strTableName] = _dicAlbumInfoData;
    }   // AddAlbumInfoData()
    //-------------------------------------------------------------------------------------





    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 앨범 정보를 얻어옵니다.
    /// </summary>
    /// <param name="_strTableName">테이블명</param>
    /// <param name="_dicAlbumInfoData">앨범정보</param>
    /// <returns>bool</returns>
    //-------------------------------------------------------------------------------------
    public bool GetAlbumInfoData(string _strTableName, out Dictionary<int, AlbumInfoData> _dicAlbumInfoData)
    {
        // The lazy load runs only while no table name exists at all. A single missing language
        // does not trigger it.
        if (false == IsLoadTable())
        {
            LoadDB(m_strFileName);
        }


        // On a miss, TryGetValue leaves the out dictionary null, and an error is logged before
        // returning false.
        if (false == m_dicAlbumInfoTable.TryGetValue(_strTableName, out _dicAlbumInfoData))
        {
            Debug.LogError(_strTableName + " is null");
            return false;
        }


        return true;
    }   // GetAlbumInfoData()
    //-------------------------------------------------------------------------------------





    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 앨범 정보를 얻어옵니다.
    /// </summary>
    /// <param name="_iIndex">테이블 인덱스</param>
    /// <param name="_strTableName">테이블명</param>
    /// <returns>AlbumInfoData</returns>
    //-------------------------------------------------------------------------------------
    public AlbumInfoData GetAlbumInfoData(int _iIndex, string _strTableName = "")
    {
        // Same lazy load rule as the other getters: LoadDB runs only when no table name is stored.
        if (false == IsLoadTable())
        {
            LoadDB(m_strFileName);
        }


        Dictionary<int, AlbumInfoData>      dicAlbumInfoData    = null;

        // The given name is tried exactly as passed. Unlike the eLanguage overload, there is no
        // fallback here, and a missing name logs an error and returns null.
        if (false == m_dicAlbumInfoTable.TryGetValue(_strTableName, out dicAlbumInfoData))
        {
            Debug.LogError(_strTableName + " is null");
            return null;
        }


        // A missing album index inside an existing table returns null without logging.
        if (dicAlbumInfoData.ContainsKey(_iIndex))
        {
            return dicAlbumInfoData[_iIndex];
        }


        return null;
    }   // GetAlbumInfoData()
    //-------------------------------------------------------------------------------------




    
    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 존재 유무
    /// </summary>
    /// <param name="_eLanguage">언어 종류</param>
    /// <param name="_iIndex">앨범 인덱스</param>
    /// <returns>bool</returns>
    //-------------------------------------------------------------------------------------
    public bool ContainsKey(eLanguage _eLanguage, int _iIndex)
    {
        Dictionary<int, AlbumInfoData>      dicAlbumInfoData    = null;


        // This method makes no lazy load. On an unloaded table every query logs an error, naming
        // m_strFileName rather than the language, and returns false.
        if (false == m_dicAlbumInfoTable.TryGetValue(_eLanguage.ToString(), out dicAlbumInfoData))
        {
            Debug.LogError(m_strFileName + " is null");
            return false;
        }

        return dicAlbumInfoData.ContainsKey(_iIndex);
    }   // ContainsKey()
    //-------------------------------------------------------------------------------------





    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 앨범 정보를 얻어옵니다.
    /// </summary>
    /// <param name="_eLanguage">언어 종류</param>
    /// <param name="_iIndex">테이블 인덱스</param>
    /// <returns>AlbumInfoData</returns>
    //-------------------------------------------------------------------------------------
    public AlbumInfoData GetAlbumInfoData(eLanguage _eLanguage, int _iIndex)
    {
        if (false == IsLoadTable())
        {
            LoadDB(m_strFileName);
        }


        string                              strLanguage         = _eLanguage.ToString();
        Dictionary<int, AlbumInfoData>      dicAlbumInfoData    = null;

        // A missing language table is replaced by the EN table. strLanguage is switched to EN so
        // the later warning names the table actually searched. The result is null only when
        // neither table exists.
        if (false == m_dicAlbumInfoTable.TryGetValue(strLanguage, out dicAlbumInfoData))
        {
            Debug.LogWarning(strLanguage + " is null");

            strLanguage = eLanguage.EN.ToString();
            if (false == m_dicAlbumInfoTable.TryGetValue(strLanguage, out dicAlbumInfoData))
            {
                Debug.LogWarning(strLanguage + " is null");
                return null;
            }
        }


        // An index missing from the chosen table returns null. The EN fallback applies only to a
        // missing table, not to a missing album inside an existing language table.
        if (false == dicAlbumInfoData.ContainsKey(_iIndex))
        {
            Debug.LogWarning("\"" + strLanguage + "\" Table has not contains \t'" + _iIndex.ToString() + "' field");
            return null;
        }


        return dicAlbumInfoData[_iIndex];
    }   // GetAlbumInfoData()
    //-------------------------------------------------------------------------------------
}
//=====================================================================================
