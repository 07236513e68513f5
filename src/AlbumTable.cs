/*
 * Keeps one AlbumData record per album index in a single dictionary. It is filled from an SQLite
 * query, from a byte array in the layout GetBytesTable writes, or from the server album list,
 * which is then saved through SaveTable. GetBytesTable calls LoadDB when the table is empty.
 * GetAlbumData makes no lazy load and expects the index to be present.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//=====================================================================================
/// <summary>
/// 앨범의 자료구조
/// </summary>
//=====================================================================================
public class AlbumData
{
    /// <summary>
    /// 앨범 인덱스
    /// </summary>
    public int iAlbumIndex;
    /// <summary>
    /// 국가
    /// </summary>
    public string strCountry;
    /// <summary>
    /// 발매날짜
    /// </summary>
    public string strDateIssue;
    /// <summary>
    /// CDN 경로
    /// </summary>
    public string strCDNPath;
    /// <summary>
    /// 앨범 이미지 경로
    /// </summary>
    public string strCDNAlbumImagePath;
}
//=====================================================================================
/// <summary>
/// 앨범의 테이블을 가지고 있는 클래스입니다.
/// </summary>
//=====================================================================================
public class AlbumTable : TsBaseTable
{
    /// <summary>
    /// Keyed by album index. Every loader adds a record under its own iAlbumIndex, so each key
    /// matches the iAlbumIndex of the record it holds.
    /// </summary>
    Dictionary<int, AlbumData>  m_dicAlbumTable = new Dictionary<int, AlbumData>();



    //-------------------------------------------------------------------------------------
    /// <summary>
    /// AlbumTable()
    /// </summary>
    /// <returns>void</returns>
    //-------------------------------------------------------------------------------------
    public AlbumTable()
    {
        // This name is passed to LoadDB when GetBytesTable finds the table empty.
        m_strFileName = "Album";
    }   // AlbumTable()
    //-------------------------------------------------------------------------------------





    //-------------------------------------------------------------------------------------
    /// <summary>
    /// Initialize()
    /// </summary>
    /// <returns>void</returns>
    //-------------------------------------------------------------------------------------
    public override void Initialize()
    {
        // Clearing makes IsLoadTable false and makes GetBytesTable try LoadDB again.
        m_dicAlbumTable.Clear();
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
        // True once at least one album is stored.
        return 0 == m_dicAlbumTable.Count ? false : true;
    }   // IsLoadTable()
    //-------------------------------------------------------------------------------------
    


    
    
    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 로컬 수동으로 값을 등록합니다.
    /// </summary>
    /// <returns>bool</returns>
    //-------------------------------------------------------------------------------------
    public override bool IsLocalOnlyLoadTable()
    {
        // Reports true unconditionally for this table.
        return true;
    }   // IsLocalOnlyLoadTable()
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
        // A null query returns false without touching the table. Unlike the bytes and server
        // loaders, this one does not clear first, so its rows merge with albums already stored.
        AlbumData				cInfo   = null;
        if(null == pTable)
        {
            return false;
        }
        
        
        while (pTable.Step())
        {
            cInfo = new AlbumData();

            cInfo.iAlbumIndex               = GetIntFromSQL(eAlbumDataType.i_AlbumIndex.ToString());
            cInfo.strCountry                = GetStrFromSQL(eAlbumDataType.s_Country.ToString());
            cInfo.strDateIssue              = GetStrFromSQL(eAlbumDataType.s_DateIssue.ToString());
            cInfo.strCDNPath                = GetStrFromSQL(eAlbumDataType.s_CDNPath.ToString());
            cInfo.strCDNAlbumImagePath      = GetStrFromSQL(eAlbumDataType.s_CDNAlbumImagePath.ToString());
            
            // A repeated index replaces the earlier record, from this query or from an earlier
            // load.
            AddAlbumData(cInfo.iAlbumIndex, cInfo);
        }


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
        // Null or empty bytes return false before the clear, so current data is kept.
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
        m_dicAlbumTable.Clear();

        
        // The layout is a record count, then for each record an int index and four strings:
        // country, issue date, CDN path and image path, in the order GetBytesTable writes them.
        // Reading any field out of that order shifts every later value.
        int iCount = unitySerializer.DeserializeInt();
        for (int i = 0; i < iCount; i++)
        {
            AlbumData                 cData                   = new AlbumData();
            
            cData.iAlbumIndex                                   = unitySerializer.DeserializeInt();
            cData.strCountry                                    = unitySerializer.DeserializeString();
            cData.strDateIssue                                  = unitySerializer.DeserializeString();
            cData.strCDNPath                                    = unitySerializer.DeserializeString();
            cData.strCDNAlbumImagePath                          = unitySerializer.DeserializeString();

            AddAlbumData(cData.iAlbumIndex, cData);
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
        // LoadDB is tried once when the table is empty; if it is still empty afterwards, the
        // method returns null.
        if (m_dicAlbumTable.Count == 0)
        {
            LoadDB(m_strFileName);
        }


        if (m_dicAlbumTable.Count == 0)
        {
            return null;
        }


        UnitySerializer             unitySerializer     = new UnitySerializer();



        // Writing the count first lets LoadBytesTable know how many five-field records follow.
        unitySerializer.Serialize(m_dicAlbumTable.Count);
        foreach (KeyValuePair<int, AlbumData> kvp in m_dicAlbumTable)
        {
            unitySerializer.Serialize(kvp.Value.iAlbumIndex);
            unitySerializer.Serialize(kvp.Value.strCountry);
            unitySerializer.Serialize(kvp.Value.strDateIssue);
            unitySerializer.Serialize(kvp.Value.strCDNPath);
            unitySerializer.Serialize(kvp.Value.strCDNAlbumImagePath);
        }


        return unitySerializer.ByteArray;
    }   // GetBytesTable ()
    //-------------------------------------------------------------------------------------






    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 서버에서 받은 앨범 리스트로 테이블을 등록합니다.
    /// </summary>
    /// <param name="_listgetAlbumListRetDataInfo">서버 앨범 리스트</param>
    /// <returns>정상적이면 true, 아니면 false</returns>
    //-------------------------------------------------------------------------------------
    public bool LoadServerData(List<music.getAlbumListRetDataInfo> _listgetAlbumListRetDataInfo)
    {
        // A null list returns false and keeps the table. Otherwise the table is cleared and
        // rebuilt, so albums missing from the list disappear before saving.
        if (null == _listgetAlbumListRetDataInfo)
        {
            return false;
        }


        m_dicAlbumTable.Clear();


        for (int i = 0; i < _listgetAlbumListRetDataInfo.Count; ++i)
        {
            AlbumData               cTable          = new AlbumData();
            
            // Maps server fields one to one: Album_idx, Country, Date_issue, Cdn_dir and
            // Album_img.
            cTable.iAlbumIndex              = _listgetAlbumListRetDataInfo[i].Album_idx;
            cTable.strCountry               = _listgetAlbumListRetDataInfo[i].Country;
            cTable.strDateIssue             = _listgetAlbumListRetDataInfo[i].Date_issue;
            cTable.strCDNPath               = _listgetAlbumListRetDataInfo[i].Cdn_dir;
            cTable.strCDNAlbumImagePath     = _listgetAlbumListRetDataInfo[i].Album_img;
            

            // If the list repeats an Album_idx, the last entry wins.
            AddAlbumData(cTable.iAlbumIndex, cTable);
        }

        // 테이블을 저장한다.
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
        SGT.Data.SaveTable_PlayerPrefs(TsDataManagerSGT.eKey.Key_AlbumTable);
    }   // SaveTable ()
    //-------------------------------------------------------------------------------------





    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 앨범 정보를 등록합니다.
    /// </summary>
    /// <param name="_iAlbumIndex">앨범 인덱스</param>
    /// <param name="_cAlbum">앨범</param>
    /// <returns>void</returns>
    //-------------------------------------------------------------------------------------
    public void AddAlbumData(int _iAlbumIndex, AlbumData _cAlbum)
    {
        // Indexer assignment adds a new album or replaces an existing one without throwing.
        m_dicAlbumTable[_iAlbumIndex]    = _cAlbum;
    }   // AddAlbumData()
    //-------------------------------------------------------------------------------------

    



    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 앨범 정보를 얻어옵니다.
    /// </summary>
    /// <param name="_iAlbumIndex">앨범 인덱스</param>
    /// <returns>AlbumData</returns>
    //-------------------------------------------------------------------------------------
    public AlbumData GetAlbumData(int _iAlbumIndex)
    {
        bool bContains = true;

        // The assert only reports when the key is absent; execution still reaches the indexer,
        // which throws KeyNotFoundException for a missing index rather than returning null.
        Debug.Assert(bContains == m_dicAlbumTable.ContainsKey(_iAlbumIndex));
        return m_dicAlbumTable[_iAlbumIndex];
    }   // GetAlbumData()
    //-------------------------------------------------------------------------------------
}
//=====================================================================================
