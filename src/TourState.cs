/*
 * Static helpers that classify a tour's open state from server and tour timestamps, format rank
 * numbers with a placeholder for unranked values, and choose a user's display name.
 */
using System;
using UnityEngine;

public class TourState
{
    public enum eStateOpen
    {
        NONE,
        OPEN,    // 열렸다
        CLOSED,  // 닫혔다
        READY,    // 준비 ㅣ 시작전
        LOCKED   // 클러스 사용 불가
    }

    public static eStateOpen GetState(long svrTime,
                                      long prvTourEndTime,
                                      long tourStartTime,
                                      long tourExpireTime)
    {
        // With previous end 100, start 200 and expire 300: server 150 gives READY, 100 or less
        // gives LOCKED, 200 through 300 gives OPEN (both ends inclusive), and 301 gives CLOSED.
        if (svrTime < tourStartTime)
        {
            if (svrTime > prvTourEndTime)
                return eStateOpen.READY;
            else
                return eStateOpen.LOCKED;
        }
        else if (svrTime > tourExpireTime)
        {
            return eStateOpen.CLOSED;
        }
        else if (svrTime >= tourStartTime)
        {
            return eStateOpen.OPEN;
        }

        return eStateOpen.NONE;
    }

    public static string GetRank(string format, long rank, string emptyStr = "-")
    {
        // Zero and negative ranks count as unranked, so format "#{0}" gives "#3" for rank 3 and
        // "-" for rank 0.
        if (rank <= 0)
            return emptyStr;

        return string.Format(format, rank);
    }

    public static string GetRank(string format, int rank, string emptyStr = "-")
    {
        if (rank <= 0)
            return emptyStr;

        return string.Format(format, rank);
    }

    /// <summary>
    /// 닉네임이 비어 있으면 유저ID 리턴
    /// </summary>
    public static String GetNickName(UserInfoData cUserInfoData)
    {
        return String.IsNullOrEmpty(cUserInfoData.strUserNickname) ? cUserInfoData.strUserID : cUserInfoData.strUserNickname;
    }
}
