/*
 * Shows one difficulty's result badge: a combo badge if there is one, otherwise a gold, silver or
 * bronze medal for the grade, or the disabled look when there is no grade.
 */
using UnityEngine;

public class TsUIMusicItemResultController : MonoBehaviour 
{
	public GameObject						m_goEnable;
	public GameObject						m_goDisable;
	public GameObject						m_goGold;
	public GameObject						m_goSilver;
	public GameObject						m_goBronze;
	public GameObject						m_goAllCombo;
	public GameObject						m_goAllPerfectPlus;
	
	
	private void Start() 
	{
	}

	private void OnEnable() 
	{
	}
	
	
	
	public void SetResult(  eGrade _eGrade, eComboGrade _eComboGrade)
	{
		SetGrade(_eGrade, _eComboGrade);
	}
	
	private void ActivateEnable(bool _bActive)
	{
		TsUtil.Activate(m_goEnable, _bActive);
		TsUtil.Activate(m_goDisable, !_bActive);
	}
	
	private void SetGrade(eGrade _eGrade, eComboGrade _eComboGrade)
	{
		// Every badge is cleared and the enabled look is set first, so each call fully replaces
		// the previous result.
		TsUtil.Activate(m_goAllPerfectPlus, false);
		TsUtil.Activate(m_goAllCombo, false);

		TsUtil.Activate(m_goGold, false);
		TsUtil.Activate(m_goSilver, false);
		TsUtil.Activate(m_goBronze, false);

		ActivateEnable(true);

		// The combo grade wins: AllCombo with grade S shows only the combo badge and returns
		// before the medal switch.
		switch (_eComboGrade)
		{
		case eComboGrade.AllCombo: 			TsUtil.Activate(m_goAllCombo, true); 		return;
		case eComboGrade.AllPerfectPlus: 	TsUtil.Activate(m_goAllPerfectPlus, true); 	return;
		}

            switch (_eGrade)
            {
                case eGrade.S: TsUtil.Activate(m_goGold, true); break;
                case eGrade.A:
                case eGrade.B: TsUtil.Activate(m_goSilver, true); break;
                case eGrade.C:
                case eGrade.D: TsUtil.Activate(m_goBronze, true); break;
                // None, or any grade not listed, switches the widget to its disabled look.
                default: ActivateEnable(false); break;
            }
        }
}
