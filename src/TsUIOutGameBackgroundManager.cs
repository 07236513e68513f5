/*
 * Moves an out-of-game background vertically from a tween value and stops this component's
 * coroutines when disabled.
 */
using UnityEngine;

// 겜중에 보이는 아웃겜 배경 매니저
public class TsUIOutGameBackgroundManager : MonoBehaviour
{
    // Tween Background
    public Transform m_trTweenBackground;
    public float m_fMaxPosition = 350.0f;

    private void OnEnable()
    {
        Initialize();
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    // 초기화
    private void Initialize()
    {
    }

    // 배경 연출 Tween
    public void OnTweenBackground(float _fValue)
    {
        // Only y changes, as value × m_fMaxPosition × 0.5, so a value of 1 with the default 350
        // gives 175.
        m_trTweenBackground.localPosition = new Vector3(m_trTweenBackground.localPosition.x, _fValue * m_fMaxPosition * 0.5f, m_trTweenBackground.localPosition.z);
    }
}
