/*
 * Holds a tour's track list with its summed score and finds tracks by music index.
 */
using System.Collections.Generic;

/// <summary>
/// TotalScore is recomputed in the setter from the assigned list.
/// </summary>
public class TsTourTracks
{
    public int m_trackIdx = 0;
    List<TsMusicItemData_Tour> m_list = new List<TsMusicItemData_Tour>();
    public long TotalScore { get; private set; }

    public List<TsMusicItemData_Tour> DailyMuiscList
    {
        get
        {
            return m_list;
        }
        set
        {
            // The total is computed only here, so tracks added or changed afterwards are not
            // counted until a list is assigned again; a null or empty list gives 0.
            m_list = value;
            this.TotalScore = 0;

            if (null != m_list && m_list.Count > 0)
            {
                for (int i = 0; i < m_list.Count; i++)
                {
                    this.TotalScore += m_list[i].GetTotalScore();
                }
            }
        }
    }

    public TsMusicItemData_Tour Find(int musicIdx)
    {
        // Returns the first track with this music index, or null.
        int index = m_list.FindIndex(x => x.m_iMusicIndex == musicIdx);
        if (index >= 0)
            return m_list[index];
        return null;
    }
}
