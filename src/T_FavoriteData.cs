/*
 * Tracks a favorite flag for each song, keyed by music index, loaded from SQLite or a byte blob
 * and written back as a blob. UpdateFavorite replaces a song's record and saves the table through
 * PlayerPrefs. ClearFavoriteData empties the table in memory and deletes the stored key. Every
 * insert goes through AddFavoriteData, which re-keys that record's obscured fields.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class FavoriteData
{
    //음악 index
    public ObscuredInt iMusicIndex;
    //0 : favorite 아님. 1 : favorite
    public ObscuredInt iFavorite;
}

public class FavoriteDataTable : TsBaseTable
{
    Dictionary<int, FavoriteData> m_dicFavoriteDataTable = new Dictionary<int, FavoriteData>();

    public Dictionary<int, FavoriteData> DicFavoriteDataTable { get { return m_dicFavoriteDataTable; } }

    public FavoriteDataTable()
    {
        m_strFileName = "FavoriteData";
    }

    public override void Initialize()
    {
        m_dicFavoriteDataTable.Clear();
    }

    public override bool IsLoadTable()
    {
        return (0 != m_dicFavoriteDataTable.Count) ? true : false;
    }

    public override bool IsLocalOnlyLoadTable()
    {
        return true;
    }

    /// <summary>
    /// Rows are added without clearing first; a repeated music index keeps the last row read.
    /// </summary>
    public override bool? LoadDBTable(SQLiteQuery pTable, string strTableName)
    {
        if (pTable == null)
            return false;

        while (pTable.Step())
        {
            var pData = new FavoriteData();
            pData.iMusicIndex = GetIntFromSQL(eFavoriteDataType.i_MusicIndex.ToString());
            pData.iFavorite = GetIntFromSQL(eFavoriteDataType.i_Favorite.ToString());

            AddFavoriteData(pData.iMusicIndex, pData);
        }
        return true;
    }

    /// <summary>
    /// The format is an int count followed by pairs of music index and flag, matching
    /// GetBytesTable. Null or empty input returns false without touching the table; otherwise the
    /// table is cleared first.
    /// </summary>
    public override bool? LoadBytesTable(byte[] arrBytes)
    {
        if (arrBytes == null)
            return false;

        if (arrBytes.Length <= 0)
            return false;

        var pSerial = new UnitySerializer(arrBytes);

        m_dicFavoriteDataTable.Clear();
        var iFavoriteDataSize = pSerial.DeserializeInt();

        for (int i = 0; i < iFavoriteDataSize; i++)
        {
            var pData = new FavoriteData();
            pData.iMusicIndex = pSerial.DeserializeInt();
            pData.iFavorite = pSerial.DeserializeInt();

            AddFavoriteData(pData.iMusicIndex, pData);
        }

        return true;
    }

    /// <summary>
    /// Tries LoadDB when empty and returns null if still nothing is loaded; the two ints per song
    /// must stay in the order LoadBytesTable reads them.
    /// </summary>
    public override byte[] GetBytesTable()
    {
        if (m_dicFavoriteDataTable.Count == 0)
            LoadDB(m_strFileName);

        if (m_dicFavoriteDataTable.Count == 0)
            return null;

        var pSerial = new UnitySerializer();
        pSerial.Serialize(m_dicFavoriteDataTable.Count);

        foreach (var kvp in m_dicFavoriteDataTable)
        {
            pSerial.Serialize((int)kvp.Value.iMusicIndex);
            pSerial.Serialize((int)kvp.Value.iFavorite);
        }

        return pSerial.ByteArray;
    }

    /// <summary>
    /// Indexer assignment, so an existing entry for the song is replaced, and only that song's
    /// record is re-keyed.
    /// </summary>
    void AddFavoriteData(int _iMusicIndex, FavoriteData _cFavoriteData)
    {
        m_dicFavoriteDataTable[_iMusicIndex] = _cFavoriteData;
        RandomizeCryptoKeyAll(_iMusicIndex);
    }

    public FavoriteData GetFavoriteData(int _iMusicIndex)
    {
        if (!m_dicFavoriteDataTable.ContainsKey(_iMusicIndex))
            return null;

        return m_dicFavoriteDataTable[_iMusicIndex];
    }

    void SaveTable()
    {
        SGT.Data.SaveTable_PlayerPrefs(TsDataManagerSGT.eKey.Key_FavoriteDataTable);
    }

    /// <summary>
    /// Maps true to 1 and false to 0 before storing.
    /// </summary>
    public bool UpdateFavorite(int _iMusicIndex, bool _bFavorite)
    {
        int iFavoriteData = (!_bFavorite) ? 0 : 1;
        return UpdateFavorite(_iMusicIndex, iFavoriteData);
    }

    /// <summary>
    /// Always builds a fresh record, saves the whole table and returns true; the int is stored as
    /// given, without checking that it is 0 or 1.
    /// </summary>
    public bool UpdateFavorite(int _iMusicIndex, int _iFavorite)
    {
        var pData = new FavoriteData();
        pData.iMusicIndex = _iMusicIndex;
        pData.iFavorite = _iFavorite;

        AddFavoriteData(pData.iMusicIndex, pData);

        SaveTable();

        return true;
    }

    public bool ContainsKey(int _iMusicIndex)
    {
        return m_dicFavoriteDataTable.ContainsKey(_iMusicIndex);
    }

    /// <summary>
    /// Removes both the in-memory table and the saved PlayerPrefs key, then flushes with Save;
    /// always returns true.
    /// </summary>
    public bool ClearFavoriteData()
    {
        m_dicFavoriteDataTable.Clear();
        EncryptedPlayerPrefs.DeleteKey(TsDataManagerSGT.eKey.Key_FavoriteDataTable.ToString());
        EncryptedPlayerPrefs.Save();
        
        return true;
    }

    /// <summary>
    /// Re-keys only the record for the given song, and does nothing when that song is absent.
    /// </summary>
    void RandomizeCryptoKeyAll(int _iMusicIndex)
    {
        if (!m_dicFavoriteDataTable.ContainsKey(_iMusicIndex))
            return;

        m_dicFavoriteDataTable[_iMusicIndex].iMusicIndex.RandomizeCryptoKey();
        m_dicFavoriteDataTable[_iMusicIndex].iFavorite.RandomizeCryptoKey();
    }
}
