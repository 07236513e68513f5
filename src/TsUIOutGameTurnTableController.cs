/*
 * Animates the character turntable and its cover art. SetTurnTable stores the character and
 * restarts the sequence: spinning stops, and after 0.1 seconds the tween object's rotation is
 * reset and its TweenOut iTween event plays. TweenIn swaps the cover to the stored character and
 * plays TweenIn from a 90 degree start. PlayTurnTable switches the rotation tweens back on after
 * 0.2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TsUIOutGameTurnTableController : MonoBehaviour
{
    #region [Serialize Field]
    public GameObject m_goTween;
    public UISprite m_spriteCover;
    public TweenRotation m_tweenRotation_TurnTable;
    public TweenRotation m_tweenRotation_Cover;
    #endregion
    #region [Private Member Variable]
    /// <summary>
    /// The character used by ChangeCover; only SetTurnTable sets it.
    /// </summary>
    eCharacter m_eStoredCharacter;
    #endregion
    

    #region [Mono]
    void Start()
    {
    }
    void OnEnable()
    {
    }
    void OnDisable()
    {
        StopAllCoroutines();
    }
    #endregion

    
    void Initialize()
    {
    }

    public void SetTurnTable(eCharacter _eCharacter)
    {
        m_eStoredCharacter = _eCharacter;

        StartTweenTurnTable();
    }
    void StartTweenTurnTable()
    {
        // Also cancels a pending TweenOut or DelayedPlayTurnTable, so a quick reselection does not
        // resume spinning partway through the switch.
        StopAllCoroutines();

        StartCoroutine(TweenOut());
    }
    public IEnumerator TweenOut()
    {
        StopTurnTable();

        yield return new WaitForSeconds(0.1f);

        Debug.Assert(null != m_tweenRotation_TurnTable);

        // Both events are stopped before the rotation reset, so a running tween does not overwrite
        // it.
        iTweenEvent.GetEvent(m_goTween, "TweenIn").Stop();
        iTweenEvent.GetEvent(m_goTween, "TweenOut").Stop();

        m_goTween.transform.localRotation = Quaternion.identity;

        iTweenEvent.GetEvent(m_goTween, "TweenOut").Play();
    }
    public void TweenIn()
    {
        ChangeCover();

        Debug.Assert(null != m_tweenRotation_TurnTable);

        iTweenEvent.GetEvent(m_goTween, "TweenOut").Stop();
        iTweenEvent.GetEvent(m_goTween, "TweenIn").Stop();

        // TweenIn starts from a quarter turn about Z.
        m_goTween.transform.localRotation = Quaternion.Euler(0, 0, 90);
        
        

        iTweenEvent.GetEvent(m_goTween, "TweenIn").Play();
    }

    /// <summary>
    /// 커버 이미지 변경
    /// </summary>
    void ChangeCover()
    {
        // A character and its locked variant share one cover. A character not listed leaves the
        // suffix empty.
        Debug.Assert(null != m_spriteCover);

        string strSelectCharacter = string.Empty;

        switch (m_eStoredCharacter)
        {
            case eCharacter.Eve:
            case eCharacter.Locked_Eve:
                strSelectCharacter = "001";
                break;

            case eCharacter.Lena:
            case eCharacter.Locked_Lena:
                strSelectCharacter = "002";
                break;

            case eCharacter.BigBang:
            case eCharacter.Locked_BigBang:
                strSelectCharacter = "004";
                break;

            case eCharacter.Character_4:
            case eCharacter.Locked_Character_4:
                strSelectCharacter = "003";
                break;
        }

        m_spriteCover.spriteName = string.Format("turntable_cover_{0}", strSelectCharacter);
    }
    
    public void PlayTurnTable()
    {
        StartCoroutine(DelayedPlayTurnTable(0.2f));
    }
    IEnumerator DelayedPlayTurnTable(float _fDelay)
    {
        yield return new WaitForSeconds(_fDelay);

        Debug.Assert(null != m_tweenRotation_TurnTable);
        Debug.Assert(null != m_tweenRotation_Cover);

        // Enabling the TweenRotation components resumes the spin, and StopTurnTable disables them.
        m_tweenRotation_TurnTable.enabled = true;

        m_tweenRotation_Cover.enabled = true;
    }
    public void StopTurnTable()
    {
        Debug.Assert(null != m_tweenRotation_TurnTable);
        Debug.Assert(null != m_tweenRotation_Cover);

        m_tweenRotation_TurnTable.enabled = false;

        m_tweenRotation_Cover.enabled = false;
    }
}
