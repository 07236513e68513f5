/*
 * Shows medal icons and counts for five medal types held in parallel arrays, where slot k holds
 * type k + 1. SetInfo by type fills the count in that type's fixed slot, SetInfo by index sets any
 * slot's sprite and count, and the Show overloads toggle visibility and alpha.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UIMedalController : MonoBehaviour
{
    public enum MedalType
    {
        None = 0,
        PerfectPlus = 1,
        AllCombo,
        Gold,
        Sliver,
        Bronze
    }


    #region Instance Member
    [SerializeField]
    private GameObject[] m_medal;
    [SerializeField]
    private UILabel[] m_medalCount;
    #endregion

    #region Member
    /// <summary>
    /// Sprite-name overrides keyed by medal type value, checked before the built-in names.
    /// </summary>
    private Dictionary<int, string> m_dicMedalSpName = new Dictionary<int, string>();
    #endregion


    public void SetInfo(MedalType type, int getCount)
    {
        // All medals are shown before the type is checked, so even None leaves every medal
        // visible.
        Show(true);
        // Example: Gold (3) gives index 2; None gives -1 and returns without setting a count.
        int index = (int)type - 1;
        if(index < 0 || index > m_medalCount.Length - 1)
            return;
        switch (type)
        {
            case MedalType.PerfectPlus:
                m_medalCount[0].text = getCount.ToString("N0");
                break;
            case MedalType.AllCombo:
                m_medalCount[1].text = getCount.ToString("N0");
                break;
            case MedalType.Gold:
                m_medalCount[2].text = getCount.ToString("N0");
                break;
            case MedalType.Sliver:
                m_medalCount[3].text = getCount.ToString("N0");
                break;
            case MedalType.Bronze:
                m_medalCount[4].text = getCount.ToString("N0");
                break;
        }
    }

    public void Show(int index, bool show, float alpha = 1.0f, bool showText = true)
    {
        if (index < 0 || index >= m_medal.Length || index >= m_medalCount.Length)
            return;
        // Toggles the medal's parent, so everything under that parent goes with it, and sets alpha
        // on the parent's widget if it has one.
        m_medal[index].transform.parent.gameObject.SetActive(show);
        m_medalCount[index].gameObject.SetActive(showText);
        UIWidget uw = m_medal[index].transform.parent.GetComponent<UIWidget>();
        if (null != uw) uw.alpha = alpha;
    }

    public void SetInfo(int index, MedalType type, int getCount)
    {
        if (index < 0 || index >= m_medal.Length || index >= m_medalCount.Length)
            return;
        UISprite c = m_medal[index].GetComponent<UISprite>();
        if(null != c)
        {
            c.spriteName = GetMedalSpriteName(type);
        }
        m_medalCount[index].text = getCount.ToString("N0");
    }

    public string GetMedalSpriteName(MedalType type)
    {
        string sn = string.Empty;
        if (m_dicMedalSpName.Count > 0 && m_dicMedalSpName.TryGetValue((int)type, out sn))
            return sn;

        switch (type)
        {
            case MedalType.PerfectPlus:
                return "icon_Medal_All Perfectplus";
            case MedalType.AllCombo:
                return "icon_Medal_All combo";
            case MedalType.Gold:
                return "icon_Medal_Gold";
            case MedalType.Sliver:
                return "icon_Medal_Silver";
            case MedalType.Bronze:
                return "icon_Medal_Bronze";
        }
        // None, or any value outside the five types, yields an empty sprite name.
        return string.Empty;
    }

    public void Show(bool show)
    {
        // Assumes both arrays hold at least five entries.
        for(int i=0; i<5; i++)
        {
            m_medal[i].SetActive(show);
            m_medalCount[i].gameObject.SetActive(show);
        }
    }

    public void SetMedals(List<short> medals)
    {
        // Position i maps to type i + 1; entries past the fifth give types outside the enum, which
        // SetInfo skips after showing all medals.
        for(int i=0; i<medals.Count; i++)
        {
            SetInfo((MedalType)(i + 1), medals[i]);
        }
    }
}
