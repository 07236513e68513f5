/*
 * Holds a set of banned words and tests text against it. Words come from an SQLite query, from
 * bytes written by GetBytesTable, or one at a time through AddBadWords_Server. The query path and
 * AddBadWords_Server lowercase each word, while the bytes path stores words exactly as read.
 * Contains lowercases its input and reports true when any stored word appears as a substring.
 * LoadServerData changes nothing, and SaveTable has an empty body, so AddBadWords_Server changes
 * only the in-memory set.
 */
using UnityEngine;

using System;
using System.Collections.Generic;


//=====================================================================================
/// <summary>
/// 욕설의 자료구조
/// </summary>
//=====================================================================================
public class BadWordsData
{
    /// <summary>
    /// 욕설
    /// </summary>
    public string strBadWord;



    /// <summary>
    /// 디폴트 생성자
    /// </summary>
    public BadWordsData()
    {

    }   // BadWordsData ()



    /// <summary>
    /// 복사 생성자
    /// </summary>
    public BadWordsData(BadWordsData _cBadWordsData)
    {
        // Strings cannot be changed in place, so sharing the reference is enough for an
        // independent copy.
        strBadWord      = _cBadWordsData.strBadWord;
    }   // BadWordsData ()
}
//=====================================================================================


//=====================================================================================
/// <summary>
/// 욕설의 테이블을 가지고 있는 클래스입니다.
/// </summary>
//=====================================================================================
public class BadWordsTable : TsBaseTable
{
    /// <summary>
    /// The key is the word itself, the same text as the entry's strBadWord. The dictionary works as
    /// a set, and the value adds only that same string.
    /// </summary>
    Dictionary<string, BadWordsData>    m_dicBadWordsTable      = new Dictionary<string, BadWordsData>();

    TotalMedals                         m_cTotalMedals          = new TotalMedals();





    //-------------------------------------------------------------------------------------
    /// <summary>
    /// BadWordsTable()
    /// </summary>
    /// <returns>void</returns>
    //-------------------------------------------------------------------------------------
    public BadWordsTable()
    {
        // This name is passed to LoadDB when GetBytesTable finds the table empty.
        m_strFileName = "BadWords";
    }   // BadWordsTable()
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
        m_dicBadWordsTable.Clear();
    }   // Initialize ()
    //-------------------------------------------------------------------------------------





    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 욕설(BadWords) 정보
    /// </summary>
    //-------------------------------------------------------------------------------------
    public Dictionary<string, BadWordsData> DicBadWordsTable
    {
        get
        {
            // Returns the live dictionary, not a copy; adding keys through it skips the
            // lowercasing done by the loaders.
            return m_dicBadWordsTable;
        }
    }   // DicBadWordsTable
    //-------------------------------------------------------------------------------------



    


    //-------------------------------------------------------------------------------------	
    /// <summary>
    /// 로드한 테이블이 있는지 여부
    /// </summary>
    /// <returns>bool</returns>
    //-------------------------------------------------------------------------------------	
    public override bool IsLoadTable()
    {
        // True once at least one word is stored.
        return 0 == m_dicBadWordsTable.Count ? false : true;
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
        BadWordsData                cInfo       = null;
        // A null query returns false. This loader does not clear first, so its words join any
        // already stored.
        if (null == pTable)
        {
            return false;
        }
        
        
        while (pTable.Step())
        {
            cInfo = new BadWordsData();

            cInfo.strBadWord                 = GetStrFromSQL(eBadWordsDataType.s_BadWord.ToString());
            // The word is lowercased before being used as a key. Contains also lowercases its
            // input, so matching ignores case for words loaded this way.
            cInfo.strBadWord                 = cInfo.strBadWord.ToLower();

            // A word already present, including one differing only in case from the original row,
            // is ignored.
            AddBadWordsData(cInfo.strBadWord, cInfo);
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
        // Null or empty bytes return false before the clear, so current words are kept.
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
        m_dicBadWordsTable.Clear();

        
        // The layout is a count followed by one string per word. Words are added exactly as read,
        // with no lowercasing at this step.
        int iCount = unitySerializer.DeserializeInt();
        for (int i = 0; i < iCount; i++)
        {
            BadWordsData                 cData                   = new BadWordsData();
            
            cData.strBadWord                                    = unitySerializer.DeserializeString();

            AddBadWordsData(cData.strBadWord, cData);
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
        // LoadDB is tried once when the set is empty; if it is still empty afterwards, the method
        // returns null.
        if (m_dicBadWordsTable.Count == 0)
        {
            LoadDB(m_strFileName);
        }


        if (m_dicBadWordsTable.Count == 0)
        {
            return null;
        }


        UnitySerializer             unitySerializer     = new UnitySerializer();



        // Writes the count and then each word in dictionary order, matching what LoadBytesTable
        // reads.
        unitySerializer.Serialize(m_dicBadWordsTable.Count);
        foreach (KeyValuePair<string, BadWordsData> kvp in m_dicBadWordsTable)
        {
            unitySerializer.Serialize(kvp.Value.strBadWord);
        }


        return unitySerializer.ByteArray;
    }   // GetBytesTable ()
    //-------------------------------------------------------------------------------------






    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 서버 데이터로 테이블을 등록합니다. 욕설 테이블은 서버 데이터를 사용하지 않습니다.
    /// </summary>
    /// <param name="_userLoginReturn">유저 로그인 리턴 정보</param>
    /// <returns>항상 true</returns>
    //-------------------------------------------------------------------------------------
    public bool LoadServerData(user.userLoginReturn _userLoginReturn)
    {
        // Accepts the login data, changes nothing and returns true.
        return true;
    }   // LoadServerData()
    //-------------------------------------------------------------------------------------





    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 욕설 정보를 등록합니다.
    /// </summary>
    /// <param name="_strBadWord">욕설</param>
    /// <param name="_cBadWords">욕설 정보</param>
    /// <returns>void</returns>
    //-------------------------------------------------------------------------------------
    private void AddBadWordsData(string _strBadWord, BadWordsData _cBadWords)
    {
        // The first entry for a word is kept. A duplicate is ignored rather than replacing it, so
        // loading the same word twice is harmless.
        if (false == m_dicBadWordsTable.ContainsKey(_strBadWord))
        {
            m_dicBadWordsTable[_strBadWord] = _cBadWords;
        }
    }   // AddBadWordsData()
    //-------------------------------------------------------------------------------------





    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 욕설 정보를 얻어옵니다.
    /// </summary>
    /// <param name="_strBadWord">욕설</param>
    /// <returns>욕설 정보</returns>
    //-------------------------------------------------------------------------------------
    public BadWordsData GetBadWordsData(string _strBadWord)
    {
        // Returns null for a word that is not an exact key.
        if (false == m_dicBadWordsTable.ContainsKey(_strBadWord))
        {
            return null;
        }
        return m_dicBadWordsTable[_strBadWord];
    }   // GetBadWordsData()
    //-------------------------------------------------------------------------------------





    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 테이블을 저장한다.
    /// </summary>
    /// <returns>void</returns>
    //-------------------------------------------------------------------------------------
    public void SaveTable()
    {
    }   // SaveTable ()
    //-------------------------------------------------------------------------------------





    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 포함 하는지 유무
    /// </summary>
    /// <param name="_strBadWord">욕설</param>
    /// <returns>포함하면 ture 아니면 false</returns>
    //-------------------------------------------------------------------------------------
    public bool ContainsKey(string _strBadWord)
    {
        // This is an exact key match only. With lowercased keys, "ABC" is not found even when
        // "abc" is stored, unlike in Contains, which lowercases its input.
        return m_dicBadWordsTable.ContainsKey(_strBadWord);
    }   // ContainsKey()
    //-------------------------------------------------------------------------------------





    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 서버로 욕설을 추가한다.
    /// </summary>
    /// <param name="_strBadWord">욕설</param>
    /// <returns>void</returns>
    //-------------------------------------------------------------------------------------
    public void AddBadWords_Server(string _strBadWord)
    {
        BadWordsData                cData   = new BadWordsData();
        // Lowercased like the query path; the argument must not be null, since ToLower is called
        // on it directly.
        cData.strBadWord     = _strBadWord.ToLower();

        AddBadWordsData(cData.strBadWord, cData);

        // SaveTable has an empty body, so the word is not persisted here.
        SaveTable();
    }   // AddBadWords_Server()
    //-------------------------------------------------------------------------------------






    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 포함 하는지 유무
    /// </summary>
    /// <param name="_strValue"> 검색할 문장</param>
    /// <returns>bool</returns>
    //-------------------------------------------------------------------------------------
    public bool Contains(string _strValue)
    {
        // Null or empty text counts as containing a bad word, so callers that reject on true also
        // reject blank input.
        if(string.IsNullOrEmpty(_strValue))
        {
            return true;
        }


        // Substring test, not whole-word matching: with "ab" stored, "xAbY" lowercases to "xaby"
        // and matches. The cost grows with the number of stored words, since each one is checked
        // until the first hit.
        string          strValue    = _strValue.ToLower();
        foreach(KeyValuePair<string, BadWordsData> kvp in m_dicBadWordsTable)
        {
            if(strValue.Contains(kvp.Key))
            {
                return true;
            }
        }
        return false;
    }   // Contains()
    //-------------------------------------------------------------------------------------
}
//=====================================================================================
