/*
 * Shared tour helpers that turn Unix timestamps into DateTime values or ticks, route out-of-game
 * menu choices to the UI, parse comma-separated music indices, guard display strings, map season
 * mode strings, look up per-difficulty scores, build jacket image load paths and decide what the
 * store must do for a track. Most methods are stateless. MoveMenu, GetLoadPath and IsRequireStore
 * read shared state through SGT, so those systems and tables must be loaded first. GetDisPlayName
 * and GetCountry both pass their input through GetSaftyString, which logs on empty input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using tour;

/// <summary>
/// @brief Togwanar 관련 유틸 함수 모음
/// </summary>
public class TourUtils
{

    #region 상수
    public const string DIFFICULTY_BASIC = "difficulty1";
    public const string DIFFICULTY_PRO = "difficulty2";
    public const string DIFFICULTY_LEGEND = "difficulty3";
    public const string DIFFICULTY_EXTRA = "difficulty4";

    #endregion

    #region 멤버 함수
    // unix long to Local Time for Ticks
    public static long ToZoneTimeTicks(long unixStempTime)
    {
        return Community.CsharpSqlite.Sqlite3.ToCSharpTime(unixStempTime).Ticks;
    }

    // unix long to Local Time for DateTime
    public static System.DateTime ToZoneTimeDateTime(long unixStempTime)
    {
        return Community.CsharpSqlite.Sqlite3.ToCSharpTime(unixStempTime);
    }

    // unix long to UTC Time for Ticks
    public static long ToUTCTimeTicks(long unixStempTime, int UTCGap)
    {
        // The hour offset is added after conversion, so UTCGap 9 gives a result nine hours later
        // than ToZoneTimeDateTime, and a negative gap moves it earlier; Ticks counts
        // 100-nanosecond units.
        return Community.CsharpSqlite.Sqlite3.ToCSharpTime(unixStempTime).AddHours(UTCGap).Ticks;
    }

    // unix long to UTC Time for DateTime
    public static System.DateTime ToUTCTimeDateTime(long unixStempTime, int UTCGap)
    {
        return Community.CsharpSqlite.Sqlite3.ToCSharpTime(unixStempTime).AddHours(UTCGap);
    }

    // ePanelOutGame -> CallBack
    public static void MoveMenu(ePanelOutGame panelOutGameMenu)
    {
        // Menu values without a case here are ignored and nothing opens.
        switch (panelOutGameMenu)
        {
            case ePanelOutGame.Store: SGT.UIOutGame.OpenStore(TsUIOutGameStoreManager2.eMenu.Home); break;
            case ePanelOutGame.MoreGames: SGT.UIOutGame.OpenMoreGames(); break;
            case ePanelOutGame.Settings: SGT.UIOutGame.OpenPanelSettings(); break;
            case ePanelOutGame.Ranking: SGT.UIOutGame.OpenRanking(); break;
        }
    }

    /// <summary>
    /// string으로 돼어 있는 음악인덱스를 ,로 분리해서 int리스트 담아 준다.
    /// </summary>
    /// <param name="muiscList"> value,value... </param>
    public static List<int> GetMusicList(string muiscList)
    {

        List<int> listMusic = new List<int>();
        // Null or empty input yields an empty list rather than null, so callers can iterate the
        // result without checks.
        if (null == muiscList || muiscList.Length < 1)
        {
            return listMusic;
        }
        string[] musics = muiscList.Split(',');

        for (int i = 0; i < musics.Length; ++i)
        {
            int music = -1;
            // Entries that fail to parse are dropped silently: "3,,abc, 7" gives [3, 7], because
            // the empty entry and "abc" fail while TryParse accepts surrounding spaces.
            if (int.TryParse(musics[i], out music) == false)
            {
                continue;
            }
            listMusic.Add(music);
        }

        return listMusic;
    }

    // string ePanelOutGameMenu -> CallBack
    public static void MoveMenu(string _strPanelOutGameMenu)
    {
        // The string must match an ePanelOutGame member name after TsUtil.StringToEnum converts
        // it; only then does the enum overload open a menu.
        MoveMenu(TsUtil.StringToEnum<ePanelOutGame>(_strPanelOutGameMenu));
    }

    // Rule Error 방지, 최대한 string String.Empty, null로 처리가 되면 안됨.
    public static string GetSaftyString(string str)
    {
        // Null and empty input are both reported and both come back as String.Empty, so callers
        // never receive null from here.
        if (String.IsNullOrEmpty(str))
        {
            Debug.LogError("[Error] GetSaftyString Error");
            return String.Empty;
        }
        return str;
    }

    public static string GetDisPlayName(string strId, string strNikcName)
    {
        // The ID is used only when the nickname is null or empty; a nickname of spaces is returned
        // unchanged.
        if (string.IsNullOrEmpty(strNikcName))
        {
            return GetSaftyString(strId);
        }
        return strNikcName;
    }

    public static eCountry GetCountry(string strContry)
    {
        // Upper-casing lets lowercase country codes match the enum, and null input becomes an
        // empty string first, so ToUpper cannot throw.
        return TsUtil.StringToEnum<eCountry>(GetSaftyString(strContry).ToUpper());
    }

    public enum eTourSeasonCategory
    {
        NONE,       /// @brief 에러
        PREVIOUS,   /// @brief 이전 Season
        CURRENT,   /// @brief 현재 Season
        NEXT,       /// @brief 다음  Season

        /// <summary>
        /// These aliases share NONE's value 0, so they compare equal to NONE and to each other and
        /// cannot be told apart at runtime.
        /// </summary>
        NoTour = NONE,  /// @brief no tour running
        WaitTs = NONE,
    }

    public static eTourSeasonCategory GetSeasonCategory(string mode)
    {
        // Matching ignores case through ToUpper. PREV and REAL both map to CURRENT, and anything
        // else maps to NONE. A null mode throws.
        switch (mode.ToUpper())
        {
            case "PREV":
            case "REAL": 
                return eTourSeasonCategory.CURRENT;
            case "NEXT":
                return eTourSeasonCategory.NEXT;
            default:
                return eTourSeasonCategory.NONE;
        }
    }

    /// <summary>
    /// difficulty 에 해당하는 랭크가 없다면 null을 리턴
    /// </summary>
    public static trackMyScore GetDifficultyRank(Dictionary<int, trackRank> dicDailyMusicList, int musicIdx, string difficulty)
    {
        trackRank trackRank;
        trackMyScore trackMyScore;
        // Both lookups must succeed: a missing track, or a track with no score under this
        // difficulty key, yields null, so callers must check before use.
        if (dicDailyMusicList.TryGetValue(musicIdx, out trackRank) && trackRank.My_score.TryGetValue(difficulty, out trackMyScore))
        {
            return trackMyScore;
        }
        return null;
    }

    // 로컬 어셋 번들 && 리소스 폴더의 경로 얻어오기 위해 사용.
    public static string GetLoadPath(TsMusicItemData _cMusicItemData, bool wideImg = true)
    {
        // wideImg chooses the wide jacket asset type over the plain one; each non-empty result has
        // the form "bundle/asset", built by TsPath.
        if (_cMusicItemData == null)
            return string.Empty;

        string strAssetName = string.Empty;
        string strBundleName = string.Empty;

        // Tracks flagged as Resource skip the global load-type check.
        if (_cMusicItemData.m_eMusicLoadType == eMusicLoadType.Resource)
        {
            strAssetName = TsPath.GetAssetName(eAssetBundleType.music, wideImg ? TsMusicAssetType.image_Music_Jacket_Jie : TsMusicAssetType.image_Music_Jacket, _cMusicItemData.m_strMusicName);
            strBundleName = TsPath.GetBundleName(eAssetBundleType.music, wideImg ? TsMusicAssetType.image_Music_Jacket_Jie : TsMusicAssetType.image_Music_Jacket, _cMusicItemData.m_strMusicName);
            return string.Format("{0}/{1}", strBundleName, strAssetName);
        }

        // 인터페이스에서 가져오는것이기 때문에 이미 다운 되었다는 보장하에 딱 현재 설정되어 있는 것만 가져와서 로딩한다.
        switch (SGT.Global.ResourceLoadType)
        {
            case eResourceLoadType.Local_Resource:
                {
                    strAssetName = TsPath.GetAssetName(eAssetBundleType.music, wideImg ? TsMusicAssetType.image_Music_Jacket_Jie : TsMusicAssetType.image_Music_Jacket, _cMusicItemData.m_strMusicName);
                    strBundleName = TsPath.GetBundleName(eAssetBundleType.music, wideImg ? TsMusicAssetType.image_Music_Jacket_Jie : TsMusicAssetType.image_Music_Jacket, _cMusicItemData.m_strMusicName);
                    return string.Format("{0}/{1}", strBundleName, strAssetName);
                }
            case eResourceLoadType.Local_AssetBundle:
            case eResourceLoadType.Server_AssetBundle:
                {
                    strAssetName = TsPath.GetAssetName(eAssetBundleType.music, wideImg ? TsMusicAssetType.image_Music_Jacket_Jie : TsMusicAssetType.image_Music_Jacket, _cMusicItemData.m_strMusicName);
                    strBundleName = TsPath.GetBundleName(eAssetBundleType.music, wideImg ? TsMusicAssetType.image_Music_Jacket_Jie : TsMusicAssetType.image_Music_Jacket, _cMusicItemData.m_strMusicName);
                    return string.Format("{0}/{1}", strBundleName, strAssetName);
                }
        }

        return string.Empty;
    }


    /// <summary>
    /// Runs only through StartCoroutine. The callback fires after the delay in scaled time, and
    /// never fires if the owning behaviour stops its coroutines first.
    /// </summary>
    public static IEnumerator Wait(float time, System.Action callBack)
    {
        yield return new WaitForSeconds(time);
        if (null != callBack)
            callBack();
    }

    public enum eStoreRequreType
    {
        Error,
        RegAdAndDownload,
        Download,
        Update,
        Play,
    }

    /// <summary>
    /// 스토어에서 필요한 타입을 구합니다.
    /// </summary>
    public static eStoreRequreType IsRequireStore(int iMusicIndex)
    {
        MusicTable cMusicTable = SGT.Table.GetTable<MusicTable>();
        UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();

        // Unity's Debug.Assert only logs, so execution continues past a failed assert.
        Debug.Assert(null != cMusicTable);
        Debug.Assert(null != cUserMusicTable);

        MusicData cMusicData = cMusicTable.GetMusicData(iMusicIndex);
        if (cMusicData == null)
            return eStoreRequreType.Error;

        UserMusicData cUserMusicData;
        // Only tracks in the user's music table reach the switch; any other track, and any buy
        // type not listed below, ends at RegAdAndDownload.
        if (cUserMusicTable.DicUserMusicTable.TryGetValue(iMusicIndex, out cUserMusicData))
        {
            switch (cMusicData.goodsBuyType)
            {
                case eGoodsBuyType.Default:
                    {
                        return eStoreRequreType.Play;
                    }
                case eGoodsBuyType.Free:
                case eGoodsBuyType.GP:
                case eGoodsBuyType.CP:
                case eGoodsBuyType.Package:
                case eGoodsBuyType.AD_GP:
                case eGoodsBuyType.AD_CP:
                case eGoodsBuyType.CP_Package:
                case eGoodsBuyType.AD_CP_Package:
                    {
                        // Resource-type tracks count as present without a file check. For the
                        // others the files must exist: then CheckNeedUpdate picks Play or Update,
                        // and missing files give Download.
                        if (cMusicData.musicLoadType == eMusicLoadType.Resource || SGT.File.ExistsMusicAllType(ref cMusicData, false, false))
                        {
                            if (TsUtil.CheckNeedUpdate(ref cMusicData) == false)
                            {
                                return eStoreRequreType.Play;
                            }
                            else
                            {
                                return eStoreRequreType.Update;
                            }
                        }
                        else
                        {
                            return eStoreRequreType.Download;
                        }
                    }
            }
        }

        return eStoreRequreType.RegAdAndDownload;
    }
    #endregion
}
