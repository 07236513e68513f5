/*
 * Shows at most one of five medal objects plus a number label for a result. The grade overload
 * reduces combo and letter grades to a MedalType and hands that to the MedalType overload, which
 * switches every medal object on or off. Clear resets the label to 0 and hides all medals.
 */
using UnityEngine;

public class UIMedalControllerBase : MonoBehaviour {
   
    // Medal Type
    public enum MedalType
    {
        /// <summary>
        /// None matches no object, so it hides every medal; it is also the default value of a
        /// MedalType field.
        /// </summary>
        None = 0,
        PerfectPlus,
        AllCombo,
        Gold,
        Sliver,
        Bronze
    }

    [SerializeField]    private GameObject m_goMedalPerpectPlus;
    [SerializeField]    private GameObject m_goMedalAllCombo;
    [SerializeField]    private GameObject m_goMedalGold;
    [SerializeField]    private GameObject m_goMedalSliver;
    [SerializeField]    private GameObject m_goMedalBronze;
    
    [SerializeField]    private UILabel m_lbValue;

    /// <summary>
    /// Each object is set from its own comparison, so at most one ends up active, and unassigned
    /// objects are handed to TsUtil.Activate as they are.
    /// </summary>
    public void SetMedal(MedalType medalType)
    {
        TsUtil.Activate(m_goMedalPerpectPlus, (medalType == MedalType.PerfectPlus));
        TsUtil.Activate(m_goMedalAllCombo, (medalType == MedalType.AllCombo));
        TsUtil.Activate(m_goMedalGold, (medalType == MedalType.Gold));
        TsUtil.Activate(m_goMedalSliver, (medalType == MedalType.Sliver));
        TsUtil.Activate(m_goMedalBronze, (medalType == MedalType.Bronze));
    }

    /// <summary>
    /// Combo grades take priority over the letter grade: grade S with AllCombo shows the AllCombo
    /// medal. Otherwise S gives gold, A or B silver, C or D bronze, and any other grade none.
    /// </summary>
    public void SetMedal(eGrade _eGrade, eComboGrade _eComboGrade)
    {
        switch (_eComboGrade)
        {
        case eComboGrade.AllCombo: SetMedal(MedalType.AllCombo); break;
        case eComboGrade.AllPerfectPlus: SetMedal(MedalType.PerfectPlus); break;
        default:
            switch (_eGrade)
            {
            case eGrade.S: SetMedal(MedalType.Gold); break;

            case eGrade.A:
            case eGrade.B: SetMedal(MedalType.Sliver); break;
            
            case eGrade.C:
            case eGrade.D: SetMedal(MedalType.Bronze); break;
                
            default:    SetMedal(MedalType.None); break;
            }
            break;
        }
    }

    /// <summary>
    /// The label is skipped if unassigned. "N0" gives digit grouping with no decimals, following
    /// the current culture, e.g. 1234567 becomes "1,234,567" under en-US.
    /// </summary>
    public void SetValue(int iValue)
    {
        if (m_lbValue != null)
            m_lbValue.text = iValue.ToString("N0");
	}

	public void Clear()
	{
		SetValue (0);
		SetMedal (MedalType.None);
	}
}
