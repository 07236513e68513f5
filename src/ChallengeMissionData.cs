using UnityEngine;






//=====================================================================================
/// <summary>
/// 도전 미션에서 서버로부터 받아온 데이터
/// </summary>
//=====================================================================================
public class ChallengeMissionData
{
    /// <summary>
    /// 도전 미션 리스트의 순위
    /// </summary>
    public int                                           iRank;
    /// <summary>
    /// 도전 미션 리스트에 표시될 유저의 ID 정보
    /// </summary>
    public string                                       strUserID;
    /// <summary>
    /// 도전 미션 리스트에 표시될 유저의 닉네임 정보
    /// </summary>
    public string                                       strNickname;
    /// <summary>
    /// 도전 미션 리스트에 표시될 유저의 어바타 인덱스 정보
    /// </summary>
    public int                                           iAvatarIndex;
    /// <summary>
    /// 도전 미션 리스트에 표시될 유저의 국가 정보
    /// </summary>
    public eCountry                                    eCountryType;
    /// <summary>
    /// 유저의 스코어 정보
    /// </summary>
    public int                                           iScore;
}
//=====================================================================================
