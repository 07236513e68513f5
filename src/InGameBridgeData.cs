/*
 * Carries data set up before a game into play: play mode, clear result, and whether a credit was
 * used in single play, the last kept as an obscured bool.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 인게임 시작 전에 사용되었던 데이터
/// </summary>
public class InGameBridgeData
{
    public enum ePlayMode
    {
        SINGLE = 0,
        TOUR,
        MULTIPLAY
    }

    public enum eGameClearType
    {
        Clear = 0,
        GameOVer,
        NONE = 100,
    }

    public ePlayMode MODE { get; set; }
    public eGameClearType GameClearType { get; set; }

    //크레딧 사용 유무 - 싱글에서만 사용
    ObscuredBool    m_bUseCredit_InGame_Single = false;
    public ObscuredBool    UseCredit_InGame_Single
    {
        get { return m_bUseCredit_InGame_Single; }
        set
        {
            m_bUseCredit_InGame_Single = value;
            // Each assignment is followed by RandomizeCryptoKey, so the stored form changes even
            // when the same value is set again.
            m_bUseCredit_InGame_Single.RandomizeCryptoKey();
        }
    }
}
