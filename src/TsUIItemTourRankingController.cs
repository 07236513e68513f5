/*
 * Shows one ranking row: rank with optional suffix and top-three marks, country flag, nickname,
 * score, avatar, medal counts and rank change. The long SetInfo formats the rank and sets the
 * marks, then passes on to the string overload. That overload shows the object and fills only the
 * widgets that are assigned, and clicks are relayed through DelegateMessage.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TsUIItemTourRankingController : MonoBehaviour
{
    [SerializeField]
    private UISprite m_spFlag = null;
    [SerializeField]
    private UITexture m_txtureAvatar = null;
    [SerializeField]
    private UILabel m_lbRanking = null;
    [SerializeField]
    private UILabel m_lbNickName = null;
    [SerializeField]
    private UILabel m_lbTotalScore = null;
    [SerializeField]
    private UILabel m_lbPlayCount = null;
    [SerializeField]
    private UIMedalController m_uiMedalController = null;
    [SerializeField]
    private UILabel m_uiVarianceUp = null;
    [SerializeField]
    private UILabel m_uiVarianceDown = null;
    [SerializeField]
    private UILabel m_uiVarianceEqual = null;
    [SerializeField]
    private GameObject[] m_mark = null;
    
    public Action<int, string> DelegateMessage { get; set; }
    public int Index { get; set; }

    /// <summary>
    /// Path of the avatar now shown; SetAvatar hands back the previous one.
    /// </summary>
    private string m_strPath = string.Empty;

    /// <summary>
    /// int 형에 suffix 붙친 형식
    /// </summary>
    public void SetInfo(long rank, eCountry contry, string nickName, bool suffix = false, int medalPoint = -1)
    {
        // Without a suffix the number is shown as is, e.g. 12 becomes "12".
        string rankText = rank.ToString();
        if(suffix)
            rankText = TsUtil.GetRankWithSuffix(rank);
        SetMark(rank);
        SetInfo(rankText, contry, nickName, medalPoint);
    }

    /// <summary>
    /// string 형에 suffix 붙힌 형식으로 확인
    /// </summary>
    public void SetInfo(string rank, eCountry country, string nickName, int medalPoint = -1)
    {
        // Activates the row, undoing Disable.
        gameObject.SetActive(true);
        if(null != m_lbRanking)
            m_lbRanking.text = rank;
        if(null != m_spFlag)
            m_spFlag.spriteName = country.ToString();
        if(null != m_lbNickName)
            m_lbNickName.text = nickName;
        // A medalPoint below 0 shows "-"; otherwise N0 grouping applies, e.g. 12345 becomes
        // "12,345" under an en-US culture.
        if(null != m_lbTotalScore)
            m_lbTotalScore.text = medalPoint >= 0 ? medalPoint.ToString("N0") : "-";
    }

    public void SetMark(long rank)
    {
        // With fewer than three marks nothing changes. Ranks 1–3 show their mark and hide the
        // label; any other rank, including 0 or a negative one, shows the label only.
        if (null == m_mark) return;
        if (m_mark.Length < 3) return;
        m_mark[0].SetActive(rank == 1);
        m_mark[1].SetActive(rank == 2);
        m_mark[2].SetActive(rank == 3);
        if (null != m_lbRanking)
            m_lbRanking.gameObject.SetActive(rank < 1 || rank > 3);
    }

    public string SetAvatar(string path, Texture txtAvatar)
    {
        string oldPath = m_strPath;
        m_strPath = path;
        // Returns the old path, which is empty on the first call.
        m_txtureAvatar.mainTexture = txtAvatar;
        return oldPath;
    }

    public void SetMedals(List<short> medals)
    {
        // A null list clears all five medal counts; otherwise entry i goes to medal type i + 1, so
        // medals[0] goes to PerfectPlus.
        if (null == medals) MedalClear();
        else
        {
            for(int i=0; i<medals.Count; i++)
            {
                m_uiMedalController.SetInfo((UIMedalController.MedalType)(i + 1), medals[i]);
            }
        }
    }

    public void MedalClear()
    {
        for(int i=0; i<5; i++)
        {
            m_uiMedalController.SetInfo((UIMedalController.MedalType)(i + 1), 0);
        }
    }

    public void Disable()
    {
        gameObject.SetActive(false);
    }

    public void SetVariance(int variance)
    {
        if (null == m_uiVarianceUp || null == m_uiVarianceDown || null == m_uiVarianceEqual)
            return;

        // Exactly one label is shown: up for a positive value, down for a negative one with the
        // sign dropped (-3 shows "3"), and equal for 0. All three labels must be assigned, or
        // nothing changes.
        m_uiVarianceUp.gameObject.SetActive(variance > 0);
        m_uiVarianceDown.gameObject.SetActive(variance < 0);
        m_uiVarianceEqual.gameObject.SetActive(variance == 0);

        if (variance > 0)
            m_uiVarianceUp.text = variance.ToString();
        else if (variance < 0)
            m_uiVarianceDown.text = (variance * -1).ToString();
        else m_uiVarianceEqual.text = variance.ToString();
    }

    #region NGUI EVENT
    public void OnMessageClick(GameObject obj)
    {
        // Passes 0 as the index and the clicked object's name as the message.
        if(null != DelegateMessage)
            DelegateMessage(0, obj.name);
    }
    #endregion

}
