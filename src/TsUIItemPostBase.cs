/*
 * Gives mailbox item views a shared base that shows one icon for the item's type, plus small
 * generic holders that pair two or three values as public fields. SetItemIcon compares the given
 * item type with each icon's type and activates only the icon that matches.
 */
using UnityEngine;

/// <summary>
/// Parameter Base Class
/// </summary>
public class Param<T1, T2>
{
    /// <summary>
    /// Both fields start at their type's default, such as 0 or null, until a caller assigns them.
    /// </summary>
    public T1 paramA = default(T1);
    public T2 paramB = default(T2);
}

/// <summary>
/// Parameter Base Class
/// </summary>
public class Param<T1, T2, T3>
{
    public T1 paramA = default(T1);
    public T2 paramB = default(T2);
    public T2 paramC = default(T2);
}

/// <summary>
/// TsUIItemPostBase
///
/// 우편함 아이템 베이스
/// </summary>
public class TsUIItemPostBase : MonoBehaviour
{
    // 멤버 변수
    // --------------------------------------------------------------------------
    [SerializeField] protected GameObject m_goItemIconGP = null;
    /// <summary>
    /// All eight icon objects must be assigned in the Inspector, since SetItemIcon calls SetActive
    /// on each of them without a null check.
    /// </summary>
    [SerializeField] protected GameObject m_goItemIconCP = null;
    [SerializeField] protected GameObject m_goItemIconMusic = null;
    [SerializeField] protected GameObject m_goItemIconMP = null;
    [SerializeField] protected GameObject m_goItemIconAvatar = null;
    [SerializeField] protected GameObject m_goItemIconCredit = null;
    [SerializeField] protected GameObject m_goItemIconPattern = null;
    [SerializeField] protected GameObject m_goItemIconTitle = null;

    [SerializeField] protected UITexture m_txAvatar = null;

    [SerializeField] protected UITexture m_txMusic = null;
    [SerializeField] protected UITexture m_txPattern = null;

    [SerializeField] protected UITexture m_txTitle = null;
    [SerializeField] protected UILabel m_lbUserTitle = null;

    // 멤버 메서드
    // ----------------------------------------------------------------------------
    /// <summary>
    /// Icon 설정
    /// </summary>
    protected void SetItemIcon(TsUtil.eTypeItem type)
    {
        // Each call sets all eight icons, so whichever icon was shown before is turned off.
        // Example: GP shows only the GP icon, and a type that matches none of the eight hides them
        // all.
        m_goItemIconAvatar.SetActive(TsUtil.eTypeItem.Avatar == type);
        m_goItemIconGP.SetActive(TsUtil.eTypeItem.GP == type);
        m_goItemIconCP.SetActive(TsUtil.eTypeItem.CP == type);
        m_goItemIconMusic.SetActive(TsUtil.eTypeItem.Music == type);
        m_goItemIconMP.SetActive(TsUtil.eTypeItem.MP == type);
        m_goItemIconCredit.SetActive(TsUtil.eTypeItem.CREDIT == type);
        m_goItemIconPattern.SetActive(TsUtil.eTypeItem.PATTERN == type);
        m_goItemIconTitle.SetActive(TsUtil.eTypeItem.TITLE == type);
    }
}
