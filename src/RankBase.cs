/*
 * Fills a rank row's rank label, nickname and flag sprite, whose sprite name is the country enum's
 * name.
 */
using System;
using UnityEngine;

[Serializable]
public class RankBase
{
    [SerializeField]
    private UILabel m_lbRank = null;
    [SerializeField]
    private UISprite m_spFlag = null;
    [SerializeField]
    private UILabel m_lbNick = null;

    public void SetInfo(int rank, eCountry country, string nick)
    {
        m_lbRank.text = rank.ToString();
        m_spFlag.spriteName = country.ToString();
        m_lbNick.text = nick;
    }
}
