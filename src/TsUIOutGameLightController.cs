/*
 * Cycles three groups of UI toggles so that one group at a time is switched on, stepping through
 * group 1, 2 and 3 every 0.2 seconds for as long as the component is enabled. OnEnable starts the
 * looping coroutine and OnDisable stops every coroutine on this behaviour, so each new enable
 * restarts the cycle at group 1. SetLight switches the chosen list on and the other two off
 * through ActivateLight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TsUIOutGameLightController : MonoBehaviour
{
    public enum eLight
    {
        Light_1,
        Light_2,
        Light_3
    }

    public List<UIToggle> m_listToggle_1;
    public List<UIToggle> m_listToggle_2;
    public List<UIToggle> m_listToggle_3;

    void OnEnable()
    {
        TweenLight();
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Any value outside the three named members falls to default and leaves every toggle as it
    /// was.
    /// </summary>
    void SetLight(eLight _eLight)
    {
        switch (_eLight)
        {
            case eLight.Light_1:
                {
                    ActivateLight(ref m_listToggle_1, true);
                    ActivateLight(ref m_listToggle_2, false);
                    ActivateLight(ref m_listToggle_3, false);
                    break;
                }
            case eLight.Light_2:
                {
                    ActivateLight(ref m_listToggle_1, false);
                    ActivateLight(ref m_listToggle_2, true);
                    ActivateLight(ref m_listToggle_3, false);
                    break;
                }
            case eLight.Light_3:
                {
                    ActivateLight(ref m_listToggle_1, false);
                    ActivateLight(ref m_listToggle_2, false);
                    ActivateLight(ref m_listToggle_3, true);
                    break;
                }
            default:
                break;
        }
    }

    void ActivateLight(ref List<UIToggle> _listToggle, bool _bActive)
    {
        // Debug.AssertFormat only logs, so a null list still reaches the loop below.
        Debug.AssertFormat(null != _listToggle, "_listToggle is null");

        for (int i = 0; i < _listToggle.Count; i++)
        {
            _listToggle[i].value = _bActive;
        }
    }

    void TweenLight()
    {
        StartCoroutine(TweenLightCoroutine());
    }

    IEnumerator TweenLightCoroutine()
    {
        // The loop never ends by itself and relies on StopAllCoroutines in OnDisable; one full
        // pass takes 0.6 seconds.
        while (true)
        {
            SetLight(eLight.Light_1);
            yield return new WaitForSeconds(0.2f);
            SetLight(eLight.Light_2);
            yield return new WaitForSeconds(0.2f);
            SetLight(eLight.Light_3);
            yield return new WaitForSeconds(0.2f);
        }
    }
}
