/*
 * Draws a score and a max combo as rows of per-digit CsNumberControl objects, and shows either the
 * ZH or the EN localized object. Start picks the language object and caches the array lengths. It
 * then passes 99 to every digit except the ones digit, which gets 0. SetScore and SetMaxCombo
 * split a value into decimal digits, with the ones digit at index 0. Each caches the last value it
 * drew, so a repeat call with the same value returns early. SetMaxCombo also accepts -1, which
 * goes through SetZero and SetHide instead of the digit path.
 */
using UnityEngine;
using UnityEngine.UI;

public class CsScoreView : MonoBehaviour {
    public GameObject       m_goLocalize_ZH;
    public GameObject       m_goLocalize_EN;

    /// <summary>
    /// Index 0 holds the ones digit and each next element the next power of ten, so seven entries
    /// show scores up to 9,999,999. SetScore indexes up to [6] directly, so the array needs at
    /// least seven elements even if the inspector resizes it.
    /// </summary>
    public CsNumberControl[] ScoreCon = new CsNumberControl[7];
    /// <summary>
    /// Uses the same digit order as ScoreCon. SetMaxCombo indexes up to [4] directly, so five
    /// elements are needed, and combos up to 99,999 can be shown.
    /// </summary>
    public CsNumberControl[] ComboCon = new CsNumberControl[5];
    int ScoreConLength, ComboConLength;
    /// <summary>
    /// Holds the last value drawn by SetScore. It starts at 0, so a first SetScore(0) returns at
    /// once and relies on Start having already set the ones digit to 0.
    /// </summary>
    int pastScore;
    /// <summary>
    /// Holds the last value passed to SetMaxCombo, including -1. It starts at 0 like pastScore.
    /// </summary>
    int pastMaxCombo;

    // Use this for initialization
    void Start() {

        SetLocalize();
        // These lengths size the zero-case loops in SetScore and SetMaxCombo. Before Start runs
        // they are 0, and those loops touch nothing.
        ScoreConLength = ScoreCon.Length;
        ComboConLength = ComboCon.Length;

        // The loop starts at 1 so every digit above the ones digit gets 99; the ones digit is set
        // to 0 afterwards.
        for(int i = 1; i < ScoreConLength; i++) {
            ScoreCon[i].SetActive(99);
        }
        for(int i = 1; i < ComboConLength; i++) {
            ComboCon[i].SetActive(99);
        }
        ScoreCon[0].SetActive(0);
        ComboCon[0].SetActive(0);
    }
    private void SetLocalize() {
        eLanguage eLanguage = SGT.Global.Language;
        // Only ZH_CHS shows the ZH object; every other language value, including None, shows the
        // EN object.
        switch(eLanguage)
        {
            case eLanguage.ZH_CHS: {

                    TsUtil.Activate(m_goLocalize_ZH, true);
                    TsUtil.Activate(m_goLocalize_EN, false);
                }
                break;

            default: {

                    TsUtil.Activate(m_goLocalize_ZH, false);
                    TsUtil.Activate(m_goLocalize_EN, true);
                }
                break;
        }
    }
    //Score
    public void SetScore(int _iValue) {
        // Skips redrawing when the value is unchanged.
        if( pastScore == _iValue )
            return;
        // Zero passes 99 to every digit and then 0 to the ones digit, resetting the whole row. The
        // other branches write only the digits the value needs and leave higher digits as they
        // were.
        if( 0 == _iValue ) {
            for(int i = 0; i < ScoreConLength; i++) {

                ScoreCon[i].SetActive(99);
            }
            ScoreCon[0].SetActive(0);
        }
        else {
            // Each branch writes digit i as (value % 10^(i+1)) / 10^i and the top digit as value /
            // 10^i. For example, 4321 gives [0]=1, [1]=21/10=2, [2]=321/100=3, [3]=4. Negative
            // values and values of 10,000,000 or more match no branch: nothing is drawn, but
            // pastScore still updates.
            if( _iValue < 10 ) {
                ScoreCon[0].SetActive(_iValue);
            }
            else if( _iValue < 100 ) {
                ScoreCon[0].SetActive(_iValue % 10);
                ScoreCon[1].SetActive(_iValue / 10);
            }
            else if( _iValue < 1000 ) {
                ScoreCon[0].SetActive(_iValue % 10);
                ScoreCon[1].SetActive(_iValue % 100 / 10);
                ScoreCon[2].SetActive(_iValue / 100);
            }
            else if( _iValue < 10000 ) {
                ScoreCon[0].SetActive(_iValue % 10);
                ScoreCon[1].SetActive(_iValue % 100 / 10);
                ScoreCon[2].SetActive(_iValue % 1000 / 100);
                ScoreCon[3].SetActive(_iValue / 1000);
            }
            else if( _iValue < 100000 ) {
                ScoreCon[0].SetActive(_iValue % 10);
                ScoreCon[1].SetActive(_iValue % 100 / 10);
                ScoreCon[2].SetActive(_iValue % 1000 / 100);
                ScoreCon[3].SetActive(_iValue % 10000 / 1000);
                ScoreCon[4].SetActive(_iValue / 10000);
            }
            else if( _iValue < 1000000 ) {
                ScoreCon[0].SetActive(_iValue % 10);
                ScoreCon[1].SetActive(_iValue % 100 / 10);
                ScoreCon[2].SetActive(_iValue % 1000 / 100);
                ScoreCon[3].SetActive(_iValue % 10000 / 1000);
                ScoreCon[4].SetActive(_iValue % 100000 / 10000);
                ScoreCon[5].SetActive(_iValue / 100000);
            }
            else if( _iValue < 10000000 ) {
                ScoreCon[0].SetActive(_iValue % 10);
                ScoreCon[1].SetActive(_iValue % 100 / 10);
                ScoreCon[2].SetActive(_iValue % 1000 / 100);
                ScoreCon[3].SetActive(_iValue % 10000 / 1000);
                ScoreCon[4].SetActive(_iValue % 100000 / 10000);
                ScoreCon[5].SetActive(_iValue % 1000000 / 100000);
                ScoreCon[6].SetActive(_iValue / 1000000);
            }
        }

        pastScore = _iValue;
    }
    //Max combo
    public void SetMaxCombo(int _iValue) {
        // -1 is handled before the cache check, so it always applies. It stores -1, so a following
        // call with 0 is not skipped.
        if (_iValue == -1)
        {
            ComboCon[0].SetZero();
            ComboCon[1].SetHide();
            ComboCon[2].SetHide();
            ComboCon[3].SetHide();
            ComboCon[4].SetHide();
            pastMaxCombo = _iValue;
            return;
        }
        if ( pastMaxCombo == _iValue )
            return;
        // Follows the same digit scheme as SetScore; for example, 250 gives [0]=0, [1]=50/10=5,
        // [2]=2. Values of 100,000 or more, or below -1, match no branch and only update
        // pastMaxCombo.
        if ( 0 == _iValue ) {
            for(int i = 0; i < ComboConLength; i++) {
                ComboCon[i].SetActive(99);
            }
            ComboCon[0].SetActive(0);
        }
        else {
            if ( _iValue < 10 ) {
                ComboCon[0].SetActive(_iValue);
            }
            else if ( _iValue < 100 ) {
                ComboCon[0].SetActive(_iValue % 10);
                ComboCon[1].SetActive(_iValue / 10);
            }
            else if ( _iValue < 1000 ) {
                ComboCon[0].SetActive(_iValue % 10);
                ComboCon[1].SetActive(_iValue % 100 / 10);
                ComboCon[2].SetActive(_iValue / 100);
            }
            else if ( _iValue < 10000 ) {
                ComboCon[0].SetActive(_iValue % 10);
                ComboCon[1].SetActive(_iValue % 100 / 10);
                ComboCon[2].SetActive(_iValue % 1000 / 100);
                ComboCon[3].SetActive(_iValue / 1000);
            }
            else if ( _iValue < 100000 ) {
                ComboCon[0].SetActive(_iValue % 10);
                ComboCon[1].SetActive(_iValue % 100 / 10);
                ComboCon[2].SetActive(_iValue % 1000 / 100);
                ComboCon[3].SetActive(_iValue % 10000 / 1000);
                ComboCon[4].SetActive(_iValue / 10000);
            }
        }

        pastMaxCombo = _iValue;
    }
}
