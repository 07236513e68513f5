/*
 * Fills the player's own tour summary: the rank row through the ranking controller, and the medal
 * point label and medal counts through the medal controller.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMyTourInfo : MonoBehaviour
{
    [SerializeField]
    private TsUIItemTourRankingController m_uiRankController = null;
    [SerializeField]
    private UIMedalController m_uiMedalContoller = null;
    [SerializeField]
    private UILabel m_lbMedalPoint = null;
    [SerializeField]
    private UILabel m_lbRank = null;
    

    public void SetInfo(int rank, eCountry country, string nickName, long medalPoint)
    {
        // Uses the rank controller's numeric overload with no suffix and the default medalPoint of
        // -1, so its score label shows "-" and the points go to this component's own label.
        m_uiRankController.SetInfo(rank, country, nickName);
        m_lbMedalPoint.text = medalPoint.ToString("N0");
    }

    public void SetInfo(string rank, eCountry country, string nickName, long medalPoint)
    {
        // The rank string is shown as given, and no top-three marks are set.
        m_uiRankController.SetInfo(rank, country, nickName);
        m_lbMedalPoint.text = medalPoint.ToString("N0");
    }

    public void SetMadals(int perfectPlus, int allCombo, int gold, int sliver, int bronze)
    {
        // Each count goes to its type's fixed slot; every call also makes all medals visible.
        m_uiMedalContoller.SetInfo(UIMedalController.MedalType.PerfectPlus, perfectPlus);
        m_uiMedalContoller.SetInfo(UIMedalController.MedalType.AllCombo, allCombo);
        m_uiMedalContoller.SetInfo(UIMedalController.MedalType.Gold, gold);
        m_uiMedalContoller.SetInfo(UIMedalController.MedalType.Sliver, sliver);
        m_uiMedalContoller.SetInfo(UIMedalController.MedalType.Bronze, bronze);
    }

    public void SetMadals(int index, UIMedalController.MedalType type, int score)
    {
        m_uiMedalContoller.SetInfo(index, type, score);
    }

    public void SetMadalsShow(int index, bool show, float alpha = 1.0f, bool showText = true)
    {
        m_uiMedalContoller.Show(index, show, alpha, showText);
    }

    public void SetMadals(List<short> medals)
    {
        // Position i maps to type i + 1, so the list must follow the order PerfectPlus, AllCombo,
        // Gold, Sliver, Bronze.
        for(int i=0; i<medals.Count; i++)
        {
            m_uiMedalContoller.SetInfo((UIMedalController.MedalType)(i+1), medals[i]);
        }
    }

    public void ClearMedal()
    {
        // Sets all five counts to 0, so the medals stay visible and show "0".
        for(int i=0; i<5; i++)
        {
            m_uiMedalContoller.SetInfo((UIMedalController.MedalType)(i+1), 0);
        }
    }
}
