using UnityEngine;

using System.Collections.Generic;


//=====================================================================================
/// <summary>
/// 도전 미션에서 서버로부터 받아온 데이터 리스트
/// </summary>
//=====================================================================================
public class ChallengeMissionListData
{
    /// <summary>
    /// 어떤 음악에 대한 정보인지 음악 인덱스가 들어간다
    /// </summary>
    public int                                                  iMusicIndex;
    /// <summary>
    /// 도전 미션에서 서버로부터 받아온 데이터 리스트 들
    /// </summary>
    public List<ChallengeMissionData>       listChallengeMissionList = new List<ChallengeMissionData>();
}
//=====================================================================================
