/*
 * While enabled, refreshes a label every 0.5 s with the time left until the next credit, or with a
 * max-credit message when no time remains. OnEnable starts the repeating update and OnDisable
 * cancels it.
 */
using UnityEngine;

//-------------------------------------------------------------------------------------------------
// Credit 툴팁 Controller
public class TsUIOutGameToastCreditController : MonoBehaviour
{
    //---------------------------------------------------------------------
    // Public Member Variables

    public UILabel m_labelNextCreditTime;             // Next Credit 시간
    
    //---------------------------------------------------------------------
    // Private Member Variables

    System.TimeSpan m_tsNextCreditTimeSpan;

    //---------------------------------------------------------------------
    // Commands
    #region Commands
    #endregion Commands

    //---------------------------------------------------------------------
    // Built-in function
    #region Built-in function
    void Start()
	{

	}
	
	void OnEnable()
	{
        CheckNextCreditTime();
    }
	
	void OnDisable()
	{
        CancelInvoke("ShowNextCreditTime");
    }
    #endregion Built-in function

    //---------------------------------------------------------------------
    // Private Member Functions

    // 다음크레딧 남은 시간 확인
    private void CheckNextCreditTime()
    {
        CancelInvoke("ShowNextCreditTime");
        // Cancelling first keeps repeated enables from stacking two repeats; a delay of 0 fills
        // the label immediately.
        InvokeRepeating("ShowNextCreditTime", 0.0f, 0.5f);
    }

    // 다음크레딧 남은 시간
    private void ShowNextCreditTime()
    {
        m_tsNextCreditTimeSpan = SGT.Credit.GetNextCreditTimeSpan();

        Debug.Assert(null != m_labelNextCreditTime);

        string strText = string.Empty;
        // For example, 1 h 5 m 30 s fills the format with 1, 5 and 30. Hours excludes whole days,
        // so 25 hours shows as 1. Zero or negative time shows the MaxCredit message.
        if (0 < m_tsNextCreditTimeSpan.TotalSeconds)
        {
            //Credit 생성 시간(hh:mm:ss)
            strText = string.Format(TsUtil.GetSystemString(eSystemStringType.OutGame_4000089), m_tsNextCreditTimeSpan.Hours, m_tsNextCreditTimeSpan.Minutes, m_tsNextCreditTimeSpan.Seconds);
        }
        else
        {
            //Credit 최대치
            strText = string.Format(TsUtil.GetSystemString(eSystemStringType.OutGame_4000090), SGT.Credit.MaxCredit);
        }
        m_labelNextCreditTime.text = strText;
    }
}
