/*
 * Formats five profile counters as grouped integers into their labels and records in m_isPlayed
 * whether any of them is nonzero, which subclasses use for styling. The response overload and
 * ClearData both go through the five-value SetInfo, so they share the same formatting and flag
 * logic.
 */
using UnityEngine;

////////////////////////////////////////////////////////////////////
/// <summary>
/// '획득정보' 하위 탭의 '플레이 정보' 탭을 관리합니다.
/// (1) 싱글/멀티 Best Score
///  (2) 싱글/멀티 플레이횟수
///  (3) 멀티 대전횟수
/// </summary>
////////////////////////////////////////////////////////////////////

public class TsUIPlayInfo : TsUIItemBase<user.getProfileMusicRetDataInfo>
{
    [SerializeField] protected UILabel m_lbSingleBestScore = null;
    [SerializeField] protected UILabel m_lbSinglePlayCount = null;
    [SerializeField] protected UILabel m_lbMultiBestScore = null;
    [SerializeField] protected UILabel m_lbMultiPlayCount = null;
    [SerializeField] protected UILabel m_lbMultiMediateCount = null;

    protected bool m_isPlayed;

    public override void SetInfo(user.getProfileMusicRetDataInfo info)
    {
        SetInfo(info.Single_score, info.Single_cnt, info.Multi_score, info.Multi_cnt, info.Master_cnt);
    }

    public void ClearData()
    {
        SetInfo(0L, 0L, 0L, 0L, 0L);
    }

    public void SetInfo(long singleScore, long singleCount, long multiScore, long multiCount, long masterCount)
    {
        // N0 adds group separators and no decimals, for example 1234567 becomes "1,234,567" under
        // a culture that uses commas.
        m_lbSingleBestScore.text = string.Format("{0:N0}", singleScore);
        m_lbSinglePlayCount.text = string.Format("{0:N0}", singleCount);

        m_lbMultiBestScore.text = string.Format("{0:N0}", multiScore);
        m_lbMultiPlayCount.text = string.Format("{0:N0}", multiCount);

        m_lbMultiMediateCount.text = string.Format("{0:N0}", masterCount);

        // OR-ing the values is nonzero if any one of them is nonzero, negatives included. For
        // example, 0,3,0,0,0 gives 3, so the flag is true, while ClearData gives false.
        m_isPlayed = (singleScore | singleCount | multiScore | multiScore | multiCount | masterCount) != 0;
    }
}
