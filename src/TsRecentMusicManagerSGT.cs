/*
 * Holds the recently played music indexes; each GetRecentMusicList call reloads them from saved
 * data, and the singleton survives scene loads.
 */
using System.Collections.Generic;

/// <summary>
/// The recently played songs (music indexes), kept in the saved Key_RecentMusicList.
/// </summary>
public class TsRecentMusicManagerSGT : TsMonoSingleton<TsRecentMusicManagerSGT>
{
    List<int> m_listRecentMusicList = new List<int>();

    public override void OnInitialize()
    {
        SetDontDestroy();
    }

    public override void OnFinalize()
    {
    }

    public List<int> GetRecentMusicList()
    {
        LoadRecentMusicList();
        return m_listRecentMusicList;
    }

    void LoadRecentMusicList()
    {
        // Reset first, so an empty save gives an empty list instead of the previous one.
        m_listRecentMusicList = new List<int>();

        string strLoadRecentMusicList = SGT.Data.Load_RecentMusicList();
        if (string.IsNullOrEmpty(strLoadRecentMusicList))
            return;

        List<int> listLoad = SGT.Global.StringToObject(strLoadRecentMusicList) as List<int>;
        // A saved value that does not convert to a List<int> also leaves the list empty.
        if (null != listLoad) m_listRecentMusicList = listLoad;
    }
}
