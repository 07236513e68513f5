/*
 * Keeps a list of int music indexes in a singleton and persists it through SGT.Data as one string.
 * OnInitialize calls SetDontDestroy and loads the list. Each add or remove then serializes the
 * whole list with SGT.Global.ObjectToString and saves it at once. GetADDownloadMusicList reloads
 * from storage first and returns the live list instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TsADDownloadMusicManagerSGT : TsMonoSingleton<TsADDownloadMusicManagerSGT>
{
    /// <summary>
    /// Replaced by a new instance on every non-empty load, after the old one is cleared. A list
    /// returned earlier by GetADDownloadMusicList is therefore emptied by a later load.
    /// </summary>
    List<int> m_listADDownloadList = new List<int>();

    public override void OnInitialize()
    {
        SetDontDestroy();
        Initialize();
    }

    public override void OnFinalize()
    {
    }
    void Initialize()
    {
        LoadADDownloadMusicList();
    }

    // [AD_Download]
    public void AddADDownloadMusic(int _iIndex)
    {
        Debug.LogFormat("[AddADDownloadMusic] {0}", _iIndex);
        // AddMusic does not check for duplicates, so the same index can be stored more than once.
        AddMusic(_iIndex);
        SaveADDownloadMusicList();
    }

    public bool CheckAndRemoveADDownloadMusic(int _iIndex)
    {
        bool bContains = CheckAndRemoveMusic(_iIndex);
        Debug.LogFormat("[CheckAndRemoveADDownloadMusic] {0} [bContains] {1}", _iIndex, bContains);
        // Saves even when nothing was removed.
        SaveADDownloadMusicList();

        return bContains;
    }

    public List<int> GetADDownloadMusicList()
    {
        // If the stored string is empty, the in-memory list is kept and returned unchanged.
        LoadADDownloadMusicList();
        return m_listADDownloadList;
    }
    // ~[AD_Download]

    // [AD_Download]
    void AddMusic(int _iMusicIndex)
    {
        Debug.Assert(false == (null == m_listADDownloadList));
        m_listADDownloadList.Add(_iMusicIndex);
    }

    bool CheckAndRemoveMusic(int _iMusicIndex)
    {
        Debug.Assert(false == (null == m_listADDownloadList));

        // Removes only the first match, so one call undoes one add of a duplicated index.
        for (int i = 0; i < m_listADDownloadList.Count; i++)
        {
            if (m_listADDownloadList[i] == _iMusicIndex)
            {
                m_listADDownloadList.RemoveAt(i);
                return true;
            }
        }

        return false;
    }

    bool LoadADDownloadMusicList()
    {
        string strLoadADDownloadMusicList = SGT.Data.Load_ADDownloadMusicList();
        if (string.IsNullOrEmpty(strLoadADDownloadMusicList))
            return false;

        if (null != m_listADDownloadList) m_listADDownloadList.Clear();

        // If the stored data does not deserialize to a List<int>, the as cast gives null and the
        // next line falls back to an empty list.
        m_listADDownloadList = SGT.Global.StringToObject(strLoadADDownloadMusicList) as List<int>;

        if (null == m_listADDownloadList) m_listADDownloadList = new List<int>();

        if (0 >= m_listADDownloadList.Count) return false;

        return true;
    }

    bool SaveADDownloadMusicList()
    {
        Debug.Assert(false == (null == m_listADDownloadList));
        string strSaveADDownloadMusicList = SGT.Global.ObjectToString(m_listADDownloadList);

        // When serialization gives null or empty, nothing is saved and storage keeps its previous
        // value.
        if (string.IsNullOrEmpty(strSaveADDownloadMusicList)) 
            return false;

        Debug.Log("strSaveADDownloadMusicList : " + strSaveADDownloadMusicList);
        SGT.Data.Save_ADDownloadMusicList(strSaveADDownloadMusicList);

        return true;
    }
    // ~[AD_Download]

}
