/*
 * Stores one player's record for a single song: grades, scores, combo grades and play counts in
 * four numbered slots, with a parallel Multi set, plus purchase, download and favourite state. All
 * fields are public and mutable, and callers read and write them directly. The copy constructor
 * builds a separate instance from an existing one, so that instance can be changed without
 * touching the source.
 */
#region using

using System.Xml.Serialization;

#endregion

/// <summary>
/// 選択した Music の情報.
/// </summary>
public class UserMusicData
{
    public int iUserMusicIndex;
    /// <summary>
    /// Completion grades start at None, but the combo-grade fields below have no initializer, so
    /// they start at their enum's zero value.
    /// </summary>
    public eGrade eMusicCompleteGrade_1 = eGrade.None;
    public eGrade eMusicCompleteGrade_2 = eGrade.None;
    public eGrade eMusicCompleteGrade_3 = eGrade.None;
    public eGrade eMusicCompleteGrade_4 = eGrade.None;
    /// <summary>
    /// Suffixes 1 to 4 are parallel slots. The same suffix on the score, completion grade, combo
    /// grade and play count fields refers to the same slot.
    /// </summary>
    public int iMusicScore_1;
    public int iMusicScore_2;
    public int iMusicScore_3;
    public int iMusicScore_4;
    public eComboGrade eMusicComboGrade_1;
    public eComboGrade eMusicComboGrade_2;
    public eComboGrade eMusicComboGrade_3;
    public eComboGrade eMusicComboGrade_4;
    public int iPlayCount_1;
    public int iPlayCount_2;
    public int iPlayCount_3;
    public int iPlayCount_4;
    /// <summary>
    /// The Multi fields mirror the four single slots. They are stored and copied separately, so
    /// updating one set leaves the other unchanged.
    /// </summary>
    public int iMultiMusicScore_1;
    public int iMultiMusicScore_2;
    public int iMultiMusicScore_3;
    public int iMultiMusicScore_4;
    public eComboGrade eMultiMusicComboGrade_1;
    public eComboGrade eMultiMusicComboGrade_2;
    public eComboGrade eMultiMusicComboGrade_3;
    public eComboGrade eMultiMusicComboGrade_4;
    public int iMultiPlayCount_1;
    public int iMultiPlayCount_2;
    public int iMultiPlayCount_3;
    public int iMultiPlayCount_4;

    public ePurchaseType purchaseType = ePurchaseType.None;
    public bool bIsHaveExtra;

    /// <summary>
    /// The expiration time is kept as a string that defaults to "0", not as a parsed date.
    /// </summary>
    public string strExpirationTime = "0";    //ﾁｹｯﾄ時は有効期限が入る

    public bool bLocalBuyMusic;   //ダウンロード完了フラグ(5分後まで使用)
    public int iDownloadIndex;  //ダウンロード用ID
    /// <summary>
    /// Defaults to 9999 rather than 0, so an unset purchase index is distinct from index 0.
    /// </summary>
    public int iBuyTimeIndex = 9999;    //購入日
    public bool bFavorite;  //お気に入りマーク有無
    public bool bHasMusicFile;

    /// <summary>
    /// Declared explicitly because adding the copy constructor removes the implicit parameterless
    /// one.
    /// </summary>
    public UserMusicData()
    {
    }

    /// <summary>
    /// Copies field by field. Enum, int and bool values are copied, and the string is shared, which
    /// is harmless because strings are immutable. A null argument throws NullReferenceException on
    /// the first access.
    /// </summary>
    public UserMusicData(UserMusicData _cUserMusicData)
    {
        this.iUserMusicIndex = _cUserMusicData.iUserMusicIndex;
        this.iMusicScore_1 = _cUserMusicData.iMusicScore_1;
        this.iMusicScore_2 = _cUserMusicData.iMusicScore_2;
        this.iMusicScore_3 = _cUserMusicData.iMusicScore_3;
        this.iMusicScore_4 = _cUserMusicData.iMusicScore_4;
        this.eMusicCompleteGrade_1 = _cUserMusicData.eMusicCompleteGrade_1;
        this.eMusicCompleteGrade_2 = _cUserMusicData.eMusicCompleteGrade_2;
        this.eMusicCompleteGrade_3 = _cUserMusicData.eMusicCompleteGrade_3;
        this.eMusicCompleteGrade_4 = _cUserMusicData.eMusicCompleteGrade_4;
        this.eMusicComboGrade_1 = _cUserMusicData.eMusicComboGrade_1;
        this.eMusicComboGrade_2 = _cUserMusicData.eMusicComboGrade_2;
        this.eMusicComboGrade_3 = _cUserMusicData.eMusicComboGrade_3;
        this.eMusicComboGrade_4 = _cUserMusicData.eMusicComboGrade_4;
        this.iPlayCount_1 = _cUserMusicData.iPlayCount_1;
        this.iPlayCount_2 = _cUserMusicData.iPlayCount_2;
        this.iPlayCount_3 = _cUserMusicData.iPlayCount_3;
        this.iPlayCount_4 = _cUserMusicData.iPlayCount_4;

        this.iMultiMusicScore_1 = _cUserMusicData.iMultiMusicScore_1;
        this.iMultiMusicScore_2 = _cUserMusicData.iMultiMusicScore_2;
        this.iMultiMusicScore_3 = _cUserMusicData.iMultiMusicScore_3;
        this.iMultiMusicScore_4 = _cUserMusicData.iMultiMusicScore_4;
        this.eMultiMusicComboGrade_1 = _cUserMusicData.eMultiMusicComboGrade_1;
        this.eMultiMusicComboGrade_2 = _cUserMusicData.eMultiMusicComboGrade_2;
        this.eMultiMusicComboGrade_3 = _cUserMusicData.eMultiMusicComboGrade_3;
        this.eMultiMusicComboGrade_4 = _cUserMusicData.eMultiMusicComboGrade_4;
        this.iMultiPlayCount_1 = _cUserMusicData.iMultiPlayCount_1;
        this.iMultiPlayCount_2 = _cUserMusicData.iMultiPlayCount_2;
        this.iMultiPlayCount_3 = _cUserMusicData.iMultiPlayCount_3;
        this.iMultiPlayCount_4 = _cUserMusicData.iMultiPlayCount_4;

        this.purchaseType = _cUserMusicData.purchaseType;
        this.bIsHaveExtra = _cUserMusicData.bIsHaveExtra;
        this.strExpirationTime = _cUserMusicData.strExpirationTime;
        this.bLocalBuyMusic = _cUserMusicData.bLocalBuyMusic;
        this.iDownloadIndex = _cUserMusicData.iDownloadIndex;
        this.bFavorite = _cUserMusicData.bFavorite;
        bHasMusicFile = _cUserMusicData.bHasMusicFile;
    }
}
