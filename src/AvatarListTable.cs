/*
 * Keeps purchase and download data for each avatar, keyed by avatar index, and answers lookups for
 * resource names, values, event points and the avatar tied to a given music index. The table is
 * filled from an SQLite query, from bytes in the layout GetBytesTable writes, or from the server
 * avatar list, which is then saved through SaveTable. All three loaders go through
 * AddAvatarListData, which updates an existing entry in place instead of replacing it. For unknown
 * indices the getters return null, an empty string or zero, and none of them makes a lazy load.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

//=====================================================================================
/// <summary>
/// 서버에서 전송받는 아바타 리스트의 자료구조
/// </summary>
//=====================================================================================
public class AvatarListData
{
    /// <summary>
    /// 아바타의 인덱스
    /// </summary>
    public int iIndex;
    /// <summary>
    /// 구매 타입
    /// </summary>
    public eAvatarPurchaseType avatarPurchaseType;
    /// <summary>
    /// 가격
    /// </summary>
    public int iPrice;
    /// <summary>
    /// 구매타입이 Music 인 경우 그 값이 지정된다.
    /// </summary>
    public int iValue;
    /// <summary>
    /// 구매 타입
    /// </summary>
    public eAvatarPurchaseType avatarPurchaseType2;
    /// <summary>
    /// 가격
    /// </summary>
    public int iPrice2;
	/// <summary>
	/// 다운로드 타입
	/// </summary>
	public eDownloadType downloadType;
	/// <summary>
	/// 에셋 번들 이름
	/// </summary>
	public string strResourceName = string.Empty;
        
    /// <summary>
    /// 이벤트 포인트
    /// </summary>
    public int iEventPoint;


    /// <summary>
    /// 디폴트 생성자
    /// </summary>
    public AvatarListData()
    {

    }   // AvatarListData ()
    /// <summary>
    /// Copies field by field: index, first purchase type, price, value, download type, resource
    /// name and event point. The result is a new object, so later changes to the copy's fields do
    /// not reach the source.
    /// </summary>
    public AvatarListData(AvatarListData _cAvatarListData)
    {
        iIndex              = _cAvatarListData.iIndex;
        avatarPurchaseType  = _cAvatarListData.avatarPurchaseType;
        iPrice              = _cAvatarListData.iPrice;
        iValue              = _cAvatarListData.iValue;

        downloadType        = _cAvatarListData.downloadType;
        strResourceName     = _cAvatarListData.strResourceName;
        iEventPoint         = _cAvatarListData.iEventPoint;
    }   // AvatarListData ()





    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 에셋번들 이름을 가져옵니다.
    /// </summary>
    /// <returns>에셋번들 이름</returns>
    //-------------------------------------------------------------------------------------
    public string GetAssetBundeName()
    {
        // Joins the avatar folder path and strResourceName with a slash. For a resource named "a",
        // the result is the avatar path followed by "/a".
        return string.Format("{0}/{1}", TsPath.GetPathOfAvatar(), strResourceName);
    }   // GetAssetBundeName()
    //-------------------------------------------------------------------------------------
}
//=====================================================================================

//=====================================================================================
/// <summary>
/// 아바타 리스트의 테이블을 가지고 있는 클래스입니다.
/// </summary>
//=====================================================================================
public class AvatarListTable : TsBaseTable
{
    /// <summary>
    /// Keyed by avatar index. The dictionary is handed out directly through DicAvatarListTable, so
    /// callers that change it change this table too.
    /// </summary>
    Dictionary<int, AvatarListData>     m_dicAvatarListTable    = new Dictionary<int, AvatarListData>();

    /// <summary>
    /// 아바타 이름 - 없음
    /// </summary>
    private readonly string                 m_roAvatarName_None             = "avatar_none";



    




    //-------------------------------------------------------------------------------------
    /// <summary>
    /// AvatarListTable()
    /// </summary>
    /// <returns>void</returns>
    //-------------------------------------------------------------------------------------
    public AvatarListTable()
    {
        // This name is passed to LoadDB when GetBytesTable finds the table empty.
        m_strFileName = "AvatarList";
    }   // AvatarListTable()
    //-------------------------------------------------------------------------------------





    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 아바타 리스트 정보
    /// </summary>
    //-------------------------------------------------------------------------------------
    public Dictionary<int, AvatarListData> DicAvatarListTable
    {
        get
        {
            // Returns the live dictionary, not a copy.
            return m_dicAvatarListTable;
        }
    }   // DicAvatarListTable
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
        m_dicAvatarListTable.Clear();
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
        // True once at least one avatar is stored.
        return 0 == m_dicAvatarListTable.Count ? false : true;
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
        AvatarListData				cInfo   = null;
        // A null query returns false. This loader does not clear first, so rows for indices
        // already present update the existing objects through AddAvatarListData.
        if(null == pTable)
        {
            return false;
        }
        
        
        while (pTable.Step())
        {
            cInfo = new AvatarListData();

            cInfo.iIndex				            = GetIntFromSQL(eAvatarListDataType.i_Index.ToString());
            // Enum fields are stored as ints and cast back without a range check, so a number with
            // no named member becomes an unnamed enum value.
            cInfo.avatarPurchaseType                = (eAvatarPurchaseType)GetIntFromSQL(eAvatarListDataType.i_AvatarPurchaseType.ToString());
            cInfo.iPrice					        = GetIntFromSQL(eAvatarListDataType.i_Price.ToString());
            cInfo.iValue					        = GetIntFromSQL(eAvatarListDataType.i_Value.ToString());
            cInfo.downloadType                      = (eDownloadType)GetIntFromSQL(eAvatarListDataType.i_DownloadType.ToString());
            cInfo.strResourceName                   = GetStrFromSQL(eAvatarListDataType.s_ResourceName.ToString());
            cInfo.iEventPoint                       = GetIntFromSQL(eAvatarListDataType.i_EventPoint.ToString());
            
            // Each row goes through AddAvatarListData, which either inserts it or copies its
            // fields into the stored object.
            AddAvatarListData(cInfo.iIndex, cInfo);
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
        m_dicAvatarListTable.Clear();

        
        // The layout is a count, then for each record seven fields in fixed order: index, purchase
        // type as int, price, value, download type as int, resource name and event point.
        // GetBytesTable writes them in the same order.
        int iCount = unitySerializer.DeserializeInt();
        for (int i = 0; i < iCount; i++)
        {
            AvatarListData                 cData                   = new AvatarListData();
            
            cData.iIndex                                        = unitySerializer.DeserializeInt();
            cData.avatarPurchaseType                            = (eAvatarPurchaseType)unitySerializer.DeserializeInt();
            cData.iPrice                                        = unitySerializer.DeserializeInt();
            cData.iValue                                        = unitySerializer.DeserializeInt();
            cData.downloadType                                  = (eDownloadType)unitySerializer.DeserializeInt();
            cData.strResourceName                               = unitySerializer.DeserializeString();
            cData.iEventPoint                                   = unitySerializer.DeserializeInt();
            
            AddAvatarListData(cData.iIndex, cData);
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
        if (m_dicAvatarListTable.Count == 0)
        {
            LoadDB(m_strFileName);
        }


        if (m_dicAvatarListTable.Count == 0)
        {
            return null;
        }


        UnitySerializer             unitySerializer     = new UnitySerializer();



        // The count comes first so LoadBytesTable knows how many seven-field records to read.
        unitySerializer.Serialize(m_dicAvatarListTable.Count);
        foreach (KeyValuePair<int, AvatarListData> kvp in m_dicAvatarListTable)
        {
            unitySerializer.Serialize(kvp.Value.iIndex);
            unitySerializer.Serialize((int)kvp.Value.avatarPurchaseType);
            unitySerializer.Serialize(kvp.Value.iPrice);
            unitySerializer.Serialize(kvp.Value.iValue);
            unitySerializer.Serialize((int)kvp.Value.downloadType);
            unitySerializer.Serialize(kvp.Value.strResourceName);
            unitySerializer.Serialize(kvp.Value.iEventPoint);
        }


        return unitySerializer.ByteArray;
    }   // GetBytesTable ()
    //-------------------------------------------------------------------------------------






    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 서버에서 받은 아바타 리스트로 테이블을 등록합니다.
    /// </summary>
    /// <param name="_avatarListReturn">아바타 리스트 리턴 정보</param>
    /// <returns>정상적이면 true, 아니면 false</returns>
    //-------------------------------------------------------------------------------------
    public bool LoadServerData(main.avatarListReturn _avatarListReturn)
    {
		List<main.avatarListRetDataInfo>	listAvatarListRetDataInfo = null;
		// A null return object or a null Data list returns false without touching the table.
		if(null == _avatarListReturn || null == _avatarListReturn.Data)
		{
			return false;
		};
		listAvatarListRetDataInfo = _avatarListReturn.Data;

		// The table is cleared before rebuilding, so avatars missing from the server list are
		// dropped. Because it starts empty, each AddAvatarListData call below inserts a new entry
		// unless the list repeats an Idx.
		m_dicAvatarListTable.Clear();
		for (int i = 0; i < listAvatarListRetDataInfo.Count; ++i)
		{
			AvatarListData				_cAvatarList = new AvatarListData();
            
			_cAvatarList.iIndex					= listAvatarListRetDataInfo[i].Idx;
			// Buy_type and Down_status numbers are cast straight to their enums, with no range
			// check.
			_cAvatarList.avatarPurchaseType     = (eAvatarPurchaseType)listAvatarListRetDataInfo[i].Buy_type;
			_cAvatarList.iPrice					= listAvatarListRetDataInfo[i].Price;
			_cAvatarList.iValue					= listAvatarListRetDataInfo[i].Value;
            // Of the three loaders, only this one fills the second purchase type and price.
            _cAvatarList.avatarPurchaseType2    = (eAvatarPurchaseType)listAvatarListRetDataInfo[i].Buy_type2;
            _cAvatarList.iPrice2                = listAvatarListRetDataInfo[i].Price2;
			_cAvatarList.downloadType			= (eDownloadType)listAvatarListRetDataInfo[i].Down_status;
			_cAvatarList.strResourceName		= listAvatarListRetDataInfo[i].Resource_name;
			_cAvatarList.iEventPoint			= (int)listAvatarListRetDataInfo[i].Event_point;

			// If Idx repeats, the later entry's fields are copied into the first object. The
			// second purchase type and price keep the first entry's values.
			AddAvatarListData(_cAvatarList.iIndex, _cAvatarList);
		}

		// 테이블을 저장한다.
		SaveTable();
		return true;
    }   // LoadServerData()
    //-------------------------------------------------------------------------------------





    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 아바타 정보를 등록합니다.
    /// </summary>
    /// <param name="_iIndex">아바타 인덱스</param>
    /// <param name="_cAvatarList">아바타 정보</param>
    /// <returns>void</returns>
    //-------------------------------------------------------------------------------------
    private void AddAvatarListData(int _iIndex, AvatarListData _cAvatarList)
    {
		// For a new index, the given object itself is stored. For an existing index, fields are
		// copied into the stored object, so references already held by callers see the new values.
		// iIndex, the second purchase type and the second price are left as they were.
		if(false == m_dicAvatarListTable.ContainsKey(_iIndex))
		{
			m_dicAvatarListTable[_iIndex] = _cAvatarList;
		}
		else
		{
			m_dicAvatarListTable[_iIndex].avatarPurchaseType    = _cAvatarList.avatarPurchaseType;
			m_dicAvatarListTable[_iIndex].iPrice				= _cAvatarList.iPrice;
			m_dicAvatarListTable[_iIndex].iValue				= _cAvatarList.iValue;
			m_dicAvatarListTable[_iIndex].downloadType			= _cAvatarList.downloadType;
			m_dicAvatarListTable[_iIndex].strResourceName		= _cAvatarList.strResourceName;
            m_dicAvatarListTable[_iIndex].iEventPoint			= _cAvatarList.iEventPoint;
		}
    }   // AddAvatarListData()
    //-------------------------------------------------------------------------------------





    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 아바타 정보를 얻어옵니다.
    /// </summary>
    /// <param name="_iIndex">아바타 인덱스</param>
    /// <returns>AvatarListData</returns>
    //-------------------------------------------------------------------------------------
    public AvatarListData GetAvatarListData(int _iIndex)
    {
		// Returns null for an unknown index instead of throwing.
		if(false == m_dicAvatarListTable.ContainsKey(_iIndex))
		{
			return null;
		}
		return m_dicAvatarListTable[_iIndex];
    }   // GetAvatarListData()
    //-------------------------------------------------------------------------------------





    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 테이블을 저장한다.
    /// </summary>
    /// <returns>void</returns>
    //-------------------------------------------------------------------------------------
    public void SaveTable()
    {
        // 자신의 테이블을 저장
        SGT.Data.SaveTable_PlayerPrefs(TsDataManagerSGT.eKey.Key_AvatarListTable);		    
    }   // SaveTable ()
    //-------------------------------------------------------------------------------------





    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 포함 하는지 유무
    /// </summary>
    /// <param name="_iIndex">아바타 인덱스</param>
    /// <returns>포함하면 ture 아니면 false</returns>
    //-------------------------------------------------------------------------------------
    public bool ContainsKey(int _iIndex)
    {
		// An exact key check on the avatar index, with no lazy load.
		return m_dicAvatarListTable.ContainsKey(_iIndex);
    }   // ContainsKey()
    //-------------------------------------------------------------------------------------





    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 빈 아바타 에셋 번들 이름을 가져옵니다.
    /// </summary>
    /// <returns>에셋 번들 이름</returns>
    //-------------------------------------------------------------------------------------
    public string GetEmptyAvatarResourceName()
    {
        // A fixed resource name for the empty avatar, independent of the table's contents.
        return m_roAvatarName_None;
    }   // GetEmptyAvatarResourceName()
    //-------------------------------------------------------------------------------------





    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 아바타 에셋 번들 이름을 가져옵니다.
    /// </summary>
    /// <param name="_iAvatarIndex">아바타 인덱스</param>
    /// <returns>에셋 번들 이름</returns>
    //-------------------------------------------------------------------------------------
    public string GetAvatarResourceName(int _iAvatarIndex)
    {
		// Returns an empty string for an unknown index.
		if(false == m_dicAvatarListTable.ContainsKey(_iAvatarIndex))
		{
			return string.Empty;
		}
		return m_dicAvatarListTable[_iAvatarIndex].strResourceName;
    }   // GetAvatarResourceName()
    //-------------------------------------------------------------------------------------





    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 다운로드 타입을 이용해 다운로드 경로를 얻어옵니다.
    /// </summary>
    /// <param name="_iAvatarIndex">아바타 인덱스</param>
    /// <returns>에샛번들 이름</returns>
    //-------------------------------------------------------------------------------------
    public string GetAvatarResourceNameWithDownloadType(int _iAvatarIndex)
    {
        string                  strAvatarResourceName    = string.Empty;
        if(false == m_dicAvatarListTable.ContainsKey(_iAvatarIndex))
        {
            return strAvatarResourceName;
        }


        // For Default, the result is the plain resource name. For Download, it is the avatar
        // folder path followed by the name twice, as folder and as file: a name "a" gives the
        // avatar path plus "/a/a". Any other download type keeps the empty string.
        switch (m_dicAvatarListTable[_iAvatarIndex].downloadType)
        {
        case eDownloadType.Default:
            {
                strAvatarResourceName = m_dicAvatarListTable[_iAvatarIndex].strResourceName;
            }
            break;
        case eDownloadType.Download:
            {
                // The index was already checked above, so this call returns the same
                // strResourceName.
                string          strAvatarName			= GetAvatarResourceName(_iAvatarIndex);
                string          strFilePath				= string.Format("{0}/{1}", TsPath.GetPathOfAvatar(), strAvatarName);
                strAvatarResourceName					= string.Format("{0}/{1}", strFilePath, strAvatarName);
            }
            break;
        }


        return strAvatarResourceName;
    }   // GetAvatarResourceNameWithDownloadType()
    //-------------------------------------------------------------------------------------





    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 아바타의 value를 가지고 온다.
    /// </summary>
    /// <param name="_iAvatarIndex">아바타 인덱스</param>
    /// <returns>value</returns>
    //-------------------------------------------------------------------------------------
    public int GetValue(int _iAvatarIndex)
    {
		// Returns zero for an unknown index; callers cannot tell this apart from a stored value of
		// 0.
		if(false == m_dicAvatarListTable.ContainsKey(_iAvatarIndex))
		{
			return 0;
		}
		return m_dicAvatarListTable[_iAvatarIndex].iValue;
    }   // GetValue()
    //-------------------------------------------------------------------------------------


    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 아바타의 이벤트 포인트를 가지고 온다.
    /// </summary>
    /// <param name="_iAvatarIndex">아바타 인덱스</param>
    /// <returns>value</returns>
    //-------------------------------------------------------------------------------------
    public int GetEventPoint(int _iAvatarIndex)
    {
        // Returns zero for an unknown index, the same result as an avatar whose event point is 0.
        if (false == m_dicAvatarListTable.ContainsKey(_iAvatarIndex))
        {
            return 0;
        }
        return m_dicAvatarListTable[_iAvatarIndex].iEventPoint;
    }   // GetEventPoint()
    //-------------------------------------------------------------------------------------



  

    //-------------------------------------------------------------------------------------
    /// <summary>
    /// 특정 음악 인덱스를 구매하면 잠금 해제되는 어바타 인덱스 정보를 얻어온다.
    /// </summary>
    /// <param name="_iMusicIndex">음악 인덱스</param>
    /// <returns>AvatarListData</returns>
    //-------------------------------------------------------------------------------------
    public AvatarListData GetMusicIncludeAvatarData(int _iMusicIndex)
    {
        // -1 marks "no match" for the scan below.
        int             iAvatarIndex    = -1;
        foreach(KeyValuePair<int, AvatarListData> kvp in m_dicAvatarListTable)
        {
            // This is a linear scan. Only avatars whose purchase type is IAP or Package are
            // compared by iValue, and when several share a music index, the first one in
            // dictionary enumeration order wins.
            if(kvp.Value.avatarPurchaseType == eAvatarPurchaseType.IAP || kvp.Value.avatarPurchaseType == eAvatarPurchaseType.Package)
            {
                if(kvp.Value.iValue == _iMusicIndex)
                {
                    iAvatarIndex    = kvp.Key;
                    break;
                }
            }
        }

        if(-1 == iAvatarIndex)
        {
            return null;
        }

        // The match is re-read by its key rather than kept from the loop.
        return m_dicAvatarListTable[iAvatarIndex];
    }   // GetMusicIncludeAvatarData()
    //-------------------------------------------------------------------------------------
}
//=====================================================================================
