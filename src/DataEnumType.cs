/*
 * Declares the shared enumerations and delegate types that name scenes, UI panels, sounds,
 * effects, purchases, grades, rankings, network states and the fields of table rows. Members
 * without explicit values number on from the previous one in declaration order, so inserting or
 * removing a member renumbers every later one. Many enums reserve None (0 or -1) for unset and end
 * in Max, which equals the member count only where values run from 0 without gaps. Aliases share
 * an earlier member's value, so they compare equal to it and add nothing to any count. The
 * delegates carry download, version check, purchase, restore and login results back to their
 * callers.
 */
using UnityEngine;
using System;

#region System

public enum eDownloadType
{
    Default,
    Download
}

/// <summary>
/// The table stores Default (0) and Download (1). Success is a state no row holds. Every other name
/// is a caller's spelling for a song that ships with the client and loads from StreamingAssets
/// (Server too: BattleResult uses it where CsResultScene uses DEFAULT).
/// </summary>
public enum eMusicLoadType
{
    //Local
    Default,
    //Fetched from the server (the name Server below is Default)
    Download,

    /// <summary>
    /// Success takes 2, the value after Download. The aliases below cannot move it because each is
    /// pinned to Default.
    /// </summary>
    Success,

    /// <summary>
    /// Each alias below equals 0, so Enum.Parse of any of these names gives Default. ToString on 0
    /// may print any of these names rather than Default, so compare values, not strings.
    /// </summary>
    None = Default,
    Local = Default,
    Local_Resource = Default,
    Resource = Default,
    Asset = Default,
    StreamingAssets = Default,
    Stream = Default,
    FILESYSTEM = Default,
    Native = Default,
    Mobile = Default,
    MidiMusic = Default,
    SINGLE = Default,
    e_Client = Default,
    WithTheGame = Default,
    DEFAULT = Default,
    Server = Default,
}

/// <summary>
/// InApplication loads without asset bundles at all; Local_Resource still reads the StreamingAssets
/// bundles.
/// </summary>
public enum eResourceLoadType
{
    Local_Resource,
    Local_AssetBundle,
    Server_AssetBundle,
    InApplication,

    /// <summary>
    /// Resourecs shares value 0 with Local_Resource, so a switch cannot list both as case labels,
    /// and comparisons treat them as one case.
    /// </summary>
    Resourecs = Local_Resource,
}

/// <summary>
/// Max is 5, the number of members before it including None, so it can size an array indexed by
/// scene type.
/// </summary>
public enum eSceneType
{
    None,
    Main,
    Title,
    OutGame,
    InGame,

    Max
}

/// <summary>
/// Values run from None (0) through BattleResult (13), with Max at 14; inserting a scene shifts
/// every later value, including any value already stored as an integer.
/// </summary>
public enum eScene
{
    None = 0,

    // Game Scene Start
    Main,
    Splash,
    SelectMode,
    SelectAccount,
    Title,
    SelectCountry,
    Patch,
    OutGame,
    Tour,
    InGame,
    Result,
    MultiPlay,
    BattleResult,
    // Game Scene End

    Max
}

/// <summary>
/// Each panel enum starts at None = 0 and ends in Max, here 6, so Max can size a per-panel array
/// with slot 0 unused.
/// </summary>
public enum ePanelMain
{
    None = 0,

    Loading,
    Background,
    Intro,

    Waiting,
    MessageBox,

    Max,
}

public enum ePanelPatch
{
    None = 0,

    Loading,
    Background,

    Max,
}

/// <summary>
/// Max is 23; the blank lines and group comments add no gaps to the numbering.
/// </summary>
public enum ePanelOutGame
{
    None = 0,

    //Back
    Background,
    Base,

    //Main
    Main,

    //구간
    Ranking,
    Store,
    MoreGames,
    Settings,
    Popup,
    EditMySongs,

    ChampionsTour,
    MultiPlay,
    Collection,
    PostBox,
    MySongs,
    EventMode,

    Collection_PlayInfo,
    Collection_Title,
    Collection_Special,
    Collection_Avatar,

    Featured,

    MusicList,
    Character,
    Max
}

/// <summary>
/// ePanelTour and ePanelMatch share Background 1, Base 2, Intro 3 and Main 4, then Tour and Match
/// are both 5 and Popup is 6 in each.
/// </summary>
public enum ePanelTour
{
    None = 0,

    Background,
    Base,

    Intro,

    Main,
    Tour,

    Popup,

    Max,
}

public enum ePanelMatch
{
    None = 0,

    Background,
    Base,

    Intro,

    Main,

    Match,

    Popup,

    Max,
}

/// <summary>
/// The language fields s_EN to s_DE (2 to 12) follow eLanguage's order, so a language's field is
/// its eLanguage value plus 2, for example KO 1 to s_KO 3.
/// </summary>
public enum eSystemStringDataType
{
    i_StringID = 0,
    s_Category,
    s_EN,
    s_KO,
    s_ID,
    s_JA,
    // Android
    s_ZH_CHS,
    s_ZH_CHT,
    s_PT,
    s_ES,
    s_AR_XA,
    s_RU,
    s_DE,
}

public enum eOS
{
    None = 0,
    Android,
    iOS,
    PC,

    Max,
}

/// <summary>
/// None is -1 so that EN can be 0; the languages run 0 to 10, Max is 11, the language count, and
/// NONE is a second name for -1.
/// </summary>
public enum eLanguage
{
    None = -1,
    EN,
    KO,
    ID,
    JA,

    // Android
    ZH_CHS,
    ZH_CHT,
    PT,
    ES,
    AR_XA,
    RU,
    DE,

    Max,

    NONE = None,
}

/// <summary>
/// Max (8) counts None, so an array sized by Max has an unused slot 0.
/// </summary>
public enum eSoundType
{
    None = 0,
    SoundMainBGM,
    SoundSubBGM,
    SoundEffect,
    SoundEffect_Key,
    SoundEffect_Miss,
    SoundGameMusic, // 음악 재생용
    SoundUI,

    Max,
}

/// <summary>
/// Each name starts with an eSoundType member name (SoundEffect or SoundMainBGM) followed by a
/// resource name; Max is 19.
/// </summary>
public enum eSoundID
{
    None,

    SoundEffect_obj_select,
    SoundEffect_song_select_narr,
    SoundEffect_single_narr,
    SoundEffect_result_cleared_narr,
    SoundEffect_result_newrecord,
    SoundEffect_cancel_back,

    SoundEffect_game_over,

    SoundEffect_game_start,

    SoundEffect_blast_effect_1,

    SoundEffect_new_record,

    SoundEffect_item_fail,

    SoundEffect_reward_popup,

    SoundEffect_btn_common,

    SoundEffect_outgame_flip,

    SoundMainBGM_bgm_title_narr,

    // Background Music
	SoundMainBGM_BGM_Main_Electronic,

    //tour
    SoundMainBGM_bgm_touring,
    SoundMainBGM_TWC_main_bgm_re,

    Max,
}

/// <summary>
/// Fields of one sound row, numbered from 0 in declaration order.
/// </summary>
public enum eSoundDataType
{
    s_SoundID = 0,
    s_ResourcePath,
    f_DelayTime,
    s_Loop,
    s_MutePlayMode,
    s_MuteSimulationModeX1,
    s_MuteSimulationModeX2,
    s_MuteSimulationModeX4,
}

/// <summary>
/// Only None (0) and Max (1) are declared, so an array sized by Max holds just the None slot.
/// </summary>
public enum eCommonSound
{
    None,

    Max,
}

/// <summary>
/// MAX is 3, counting None.
/// </summary>
public enum eEffect
{
    None = 0,

    Fx_track_fx,

    Fx_Touch_Glow,

    MAX
}

public enum eEffectSoundPlayType
{
    OneShotOfObject,
    OneShotOfPos,
    Loop,
}

public enum eEffectSoundStopType
{
    LoopStop,
}

public enum eEffectPlayType
{
    None,
    CommonTrans, 
    CommonTransDummy,
    CommonObject,
    CommonObjectDelay,
    Data,
}

public enum eEffectStopType
{
    None,

    Type,
    Name,

    NameOfLoop,

    Common,

    Ref,

    Ani,
}

/// <summary>
/// The position offsets X, Y and Z sit at 6, 7 and 8, three consecutive fields.
/// </summary>
public enum eEffectDataType
{
    s_EffectType = 0,
    s_ResourcePath,
    f_PlayFrame,
    f_DelayFrame,
    b_FollowObject,
    b_FollowRotation,
    f_PositionOffsetX,
    f_PositionOffsetY,
    f_PositionOffsetZ,
    s_DummyPath,
}

/// <summary>
/// Ids are grouped by thousands (1001, 2001 to 2003, 3001), so Max takes the value after MaxCredit,
/// 3002, and is not a count of ids.
/// </summary>
public enum eLocalPushID
{
    None = 0,

    //Retention (기획서에 없음)
    ComeBackGame = 1001,

    //Daily Reward (기획서에 없음)
    Morning = 2001,
    Afternoon = 2002,
    Evening = 2003,

    //Credit Full (Event)
    MaxCredit = 3001,

    Max,
}

/// <summary>
/// Values 1 to 3 match the thousands digit of the eLocalPushID groups: 1 for ComeBackGame, 2 for
/// the three daily ids, 3 for MaxCredit.
/// </summary>
public enum eLocalPushRegisterType
{
    None = 0,

    //IntervalTime (Retention)
    IntervalTime = 1,

    //SpecificTime (DailyReward)
    SpecificTime = 2,

    //MaxCredit (Event)
    Event_MaxCredit = 3,

    Max,
}

/// <summary>
/// i_TimeForSeconds is 2, and the message fields at 3 to 5 run KO, EN, JA, unlike eLanguage's EN,
/// KO, JA order.
/// </summary>
public enum eLocalPushDataType
{
    i_LocalPushID = 0,
    s_LocalPushRegisterType,

    i_TimeForSeconds,

    s_JsonMessage_KO,
    s_JsonMessage_EN,
    s_JsonMessage_JA,

    i_Active,
}

/// <summary>
/// Each value is its key count, so (int)eNoteKey.Key_5 is 5; default(eNoteKey) is 0, which has no
/// name.
/// </summary>
public enum eNoteKey
{
    Key_4 = 4,
    Key_5 = 5,
    Key_6 = 6,
}

/// <summary>
/// BASIC to EXTRA are 1 to 4, matching by number the _1 to _4 suffixes of the per-difficulty fields
/// in eMusicDataType and eUserMusicDataType; Normal is 1.
/// </summary>
public enum eDifficulty
{
    None = 0,
    BASIC,
    PRO,
    LEGEND,
    EXTRA,

    Normal = BASIC,
}

//Grade 구분은 _grade 변수가 -1 이있다. 1이 SSS가 아니다.
// SSS = S
public enum eGrade
{
    None = -1,
    S = 0,
    A = 1,
    B = 2,
    C = 3,
    D = 4,
    /// <summary>
    /// Lower is better: S is 0 and F is 5, so a better grade compares as less.
    /// </summary>
    F = 5,
}

public enum eComboGrade
{
    None = 0,

    AllCombo,
    AllPerfectPlus,
}

/// <summary>
/// Each value equals its multiplier (X2 is 2); Max is 5, one past X4, not a count, since no member
/// is 0.
/// </summary>
public enum eNoteSpeed
{
    X1 = 1,
    X2 = 2,
    X3 = 3,
    X4 = 4,

    Max,
}

/// <summary>
/// Values jump from TopCharts (2) to Genre (99) and Package (100), so this is not a dense range and
/// cannot size an array.
/// </summary>
public enum eStoreType
{
    None = -1,

    RecentReleases = 0,
    NewMusic,
    TopCharts,

    Genre = 99,
    
    Package = 100,
}

/// <summary>
/// eGenreType and ePackageType declare the same names with the same values, so an int cast between
/// them keeps the name.
/// </summary>
public enum eGenreType
{
    None = -1,
    NativeAD = 0,
    Album,
    Scene,
    Web,
}

public enum ePackageType
{
    None = -1,
    NativeAD = 0,
    Album,
    Scene,
    Web,
}

/// <summary>
/// TOTAL is 0 here but 4 in eRankingType, while BASIC to LEGEND are 1 to 3 in both; an int cast
/// between the two maps TOTAL to eRankingType.None.
/// </summary>
public enum eMusicRankType
{
    TOTAL = 0,
    BASIC,
    PRO,
    LEGEND,
}

/// <summary>
/// This layout holds four review points as fields 1 to 4 of one row; eMusicReviewPointDataType
/// holds one point per row in field 1.
/// </summary>
public enum eMusicReviewPointType
{
    i_MusicIndex = 0,
    i_ReviewPoint_1,
    i_ReviewPoint_2,
    i_ReviewPoint_3,
    i_ReviewPoint_4,
}

public enum eMusicReviewPointDataType
{
    i_MusicIndex = 0,
    i_ReviewPoint,
}

/// <summary>
/// Each key has an ascending (odd) and descending (even) member: for key k from 0 to 3 (Download,
/// Title, Difficulty, Grade), ascending is 2k+1 and descending 2k+2; Max is 9.
/// </summary>
public enum eMusicSortType
{
    None = 0,

    Download_AscendingOrder,
    Download_DescendingOrder,

    Title_AscendingOrder,
    Title_DescendingOrder,

    Difficulty_AscendingOrder,
    Difficulty_DescendingOrder,

    Grade_AscendingOrder,
    Grade_DescendingOrder,

    Max,

    // Download sorts by the buy time, i.e. by date.
    Date = Download_AscendingOrder,
}

public enum eMusicCacheType
{
    All = 0,

    Album,

    Music,

    AlbumInfo,

    MusicInfo,
}


public enum ePlayType
{
    None = 0,
    TrackPlay,   //게임시작
    GameOver,
    GameClear
}

/// <summary>
/// Names are lowercase, so a case-sensitive Enum.Parse only succeeds on lowercase strings such as
/// "midi".
/// </summary>
public enum eNoteFileType
{
    midi = 0,
    xml,
}

public enum eMusicTrackType
{

    /// <summary>
    /// one_track is 1 and two_track is 2, so each value is the track count and 0 has no name.
    /// </summary>
    one_track = 1,
    two_track,
}

/// <summary>
/// None is -1, so Limit, the first real kind, is 0. Limit is an ad rental, Infinite a GP buy and
/// Purchased an in-app buy, so "at least GP" is Infinite and a qualified (rented) purchase is Limit.
/// </summary>
public enum ePurchaseType
{
    None = -1,

    Limit = 0,

    Infinite,

    Purchased,

    UnPurchase = None,
    QualifiedPurchase = Limit,
    GP = Infinite,
}

#region Not Use DB

/// <summary>
/// Medal totals sit at 9 to 11, after the codes and the full names in four languages.
/// </summary>
public enum eCountryDataType
{
    s_CountryType = 0,
    s_CountryType_Alpha3,
    i_CountryNumeric,
    s_UseCountry,
    s_Independent,
    s_CountryFullName_CN,
    s_CountryFullName_EN,
    s_CountryFullName_KR,
    s_CountryFullName_ID,
    i_TotalCount_GoldMedal,
    i_TotalCount_SilverMedal,
    i_TotalCount_BronzeMedal,
}

/// <summary>
/// Codes follow the member list, not alphabetical order, so a code's value is its position after
/// NONE (AF is 1), and inserting a code renumbers every later one.
/// </summary>
public enum eCountry
{
    NONE = 0,
    AF,
    AX,
    AL,
    DZ,
    AS,
    AD,
    AO,
    AI,
    AQ,
    AG,
    AR,
    AM,
    AW,
    AU,
    AT,
    AZ,
    BS,
    BH,
    BD,
    BB,
    BY,
    BE,
    BZ,
    BJ,
    BM,
    BT,
    BO,
    BQ,
    BA,
    BW,
    BV,
    BR,
    IO,
    BN,
    BG,
    BF,
    BI,
    CV,
    KH,
    CM,
    CA,
    KY,
    CF,
    TD,
    CL,
    CN,
    CX,
    CC,
    CO,
    KM,
    CG,
    CD,
    CK,
    CR,
    CI,
    HR,
    CU,
    CW,
    CY,
    CZ,
    DK,
    DJ,
    DM,
    DO,
    EC,
    EG,
    SV,
    GQ,
    ER,
    EE,
    ET,
    FK,
    FO,
    FJ,
    FI,
    FR,
    GF,
    PF,
    TF,
    GA,
    GM,
    GE,
    DE,
    GH,
    GI,
    GR,
    GL,
    GD,
    GP,
    GU,
    GT,
    GG,
    GN,
    GW,
    GY,
    HT,
    HM,
    VA,
    HN,
    HK,
    HU,
    IS,
    IN,
    ID,
    IR,
    IQ,
    IE,
    IM,
    IL,
    IT,
    JM,
    JP,
    JE,
    JO,
    KZ,
    KE,
    KI,
    KP,
    KR,
    KW,
    KG,
    LA,
    LV,
    LB,
    LS,
    LR,
    LY,
    LI,
    LT,
    LU,
    MO,
    MK,
    MG,
    MW,
    MY,
    MV,
    ML,
    MT,
    MH,
    MQ,
    MR,
    MU,
    YT,
    MX,
    FM,
    MD,
    MC,
    MN,
    ME,
    MS,
    MA,
    MZ,
    MM,
    NA,
    NR,
    NP,
    NL,
    NC,
    NZ,
    NI,
    NE,
    NG,
    NU,
    NF,
    MP,
    NO,
    OM,
    PK,
    PW,
    PS,
    PA,
    PG,
    PY,
    PE,
    PH,
    PN,
    PL,
    PT,
    PR,
    QA,
    RE,
    RO,
    RU,
    RW,
    BL,
    SH,
    KN,
    LC,
    MF,
    PM,
    VC,
    WS,
    SM,
    ST,
    SA,
    SN,
    RS,
    SC,
    SL,
    SG,
    SX,
    SK,
    SI,
    SB,
    SO,
    ZA,
    GS,
    SS,
    ES,
    LK,
    SD,
    SR,
    SJ,
    SZ,
    SE,
    CH,
    SY,
    TW,
    TJ,
    TZ,
    TH,
    TL,
    TG,
    TK,
    TO,
    TT,
    TN,
    TR,
    TM,
    TC,
    TV,
    UG,
    UA,
    AE,
    GB,
    UM,
    US,
    UY,
    UZ,
    VU,
    VE,
    VN,
    VG,
    VI,
    WF,
    EH,
    YE,
    ZM,
    ZW,
    GO,

    Max,
}

#endregion

#region DB Table

/// <summary>
/// A row holds only the music index at field 0; eStoreListDataType has the same one-field layout.
/// </summary>
public enum eMusicListDataType
{
    i_MusicIndex = 0,
}

/// <summary>
/// The two update URL fields come last, at 15 and 16.
/// </summary>
public enum eDefaultSettingDataType
{
    i_Index = 0,
    f_ADRate,
    i_ADSkipCount,
    f_ChallengeMissionRate,
    f_ChallengeMissionRewardRate,
    i_ChallengeMissionSeedValue,
    i_ChallengeMissionUpRankLimit,
    i_ChallengeMissionDownRankLimit,
    s_ChampionsTourTextureName,
    s_EventTextureName,
    s_PrevEventURL,
    s_TourIntroMovieURL,
    s_TourBGMovieURL,
    s_EventmodeBGMovieURL,
    i_SubtractGP,
    s_UpdateURL_Andriod,
    s_UpdateURL_iOS
}

/// <summary>
/// Fields run 0 to 43; the difficulty fields sit at 3 to 6, so the field for eDifficulty value d is
/// d + 2, for example LEGEND 3 at i_Difficulty_3 (5).
/// </summary>
public enum eMusicDataType
{
    i_MusicIndex = 0,
    i_AlbumIndex,
    i_Genre,
    i_Difficulty_1,
    i_Difficulty_2,
    i_Difficulty_3,
    i_Difficulty_4,
    i_PurchaseLinkType,
    i_UseCreditCount,
    s_GoodsBuyType,
    i_MusicLoadType,
    i_BuyAD,
    f_Price,
    i_IsExtra,
    i_ExtraBuyType_1,
    i_ExtraPrice_1,
    i_ExtraBuyType_2,
    i_ExtraPrice_2,
    i_MusicVersion,
    f_BPM,
    s_CDNPath,
    s_BGAPath,
    i_UseMovie,
    i_MovieTiming,
    s_MusicTrackType,
    s_NoteFileType,
    i_NewStatus,
    i_UpdateTime,
    i_BGAOpacity,
    i_ProductID,
    s_ProductType,
    s_ProductName,
    s_StoreName,
    s_IAPID,
    f_IAPPrice,
    f_PrevIAPPrice,
    s_UIIAPPrice,
    s_UIPrevIAPPrice,
    s_UICurrency,
    s_Image,
    s_Thumbnail,
    s_MainDescription,
    i_ExistsMusicFile,
    i_ExistsBGAFile
}

public enum eMusicInfoDataType
{
    i_MusicIndex = 0,
    s_MusicTitle,
    s_Artist,
    s_SongWriter,
    s_Lyricist,
    s_MusicDescription
}

/// <summary>
/// eAlbumInfoDataType shares field 0, the album index, and puts its text fields after it.
/// </summary>
public enum eAlbumDataType
{
    i_AlbumIndex = 0,
    s_Country,
    s_DateIssue,
    s_CDNPath,
    s_CDNAlbumImagePath
}

public enum eAlbumInfoDataType
{
    i_AlbumIndex = 0,
    s_AlbumTitle,
    s_Company,
    s_AlbumArtist
}

public enum eAvatarListDataType
{
    i_Index = 0,
    i_AvatarPurchaseType,
    i_Price,
    i_Value,
    i_DownloadType,
    s_ResourceName,
    i_EventPoint
}

/// <summary>
/// Free 0 through MP 6 have no gaps. GP is 1 as in eGoodsBuyType, but CP is 2 here and 3 there, so
/// the two enums cannot be cast into each other.
/// </summary>
public enum eAvatarPurchaseType
{
    Free,
    GP,
    CP,
    IAP,
    Package,
    NotForSale,
    MP,
}


/// <summary>
/// After three leading fields, each ranked entry takes five fields (rank, user id, nickname,
/// country, score), so entry n's rank is at 3 + 5(n-1): 3, 8, 13.
/// </summary>
public enum eMusicRankDataType
{
    i_MusicIndex = 0,
    i_Rank_mine,
    i_Score_mine,
    i_Rank_1,
    s_UserID_1,
    s_Nickname_1,
    s_Country_1,
    i_Score_1,
    i_Rank_2,
    s_UserID_2,
    s_Nickname_2,
    s_Country_2,
    i_Score_2,
    i_Rank_3,
    s_UserID_3,
    s_Nickname_3,
    s_Country_3,
    i_Score_3
}

/// <summary>
/// Each ranked entry takes six fields, the avatar index being the extra one, so entry n's rank is
/// at 1 + 6(n-1): 1, 7, 13.
/// </summary>
public enum eChallengeMissionListDataType
{
    i_MusicIndex = 0,
    i_Rank_1,
    s_UserID_1,
    s_Nickname_1,
    i_AvatarIndex_1,
    s_Country_1,
    i_Score_1,
    i_Rank_2,
    s_UserID_2,
    s_Nickname_2,
    i_AvatarIndex_2,
    s_Country_2,
    i_Score_2,
    i_Rank_3,
    s_UserID_3,
    s_Nickname_3,
    i_AvatarIndex_3,
    s_Country_3,
    i_Score_3
}

public enum eStoreListDataType
{
    i_MusicIndex = 0,
}

public enum eScoreDataType
{
    i_Index = 0,
    i_MusicIndex,
    i_MusicScore,
    i_MusicCompleteGrade,
    i_MusicComboGrade,
    i_PlayCount,
    i_Difficulty,
    f_Multiple,
    i_GainGP,
    i_CompleteAchievementIndex,
    i_GamePlayType,
    s_PlayDatetime,
    i_MissionClear,
    i_IsCredit
}

public enum eFavoriteDataType
{
    i_MusicIndex = 0,
    i_Favorite,
}

public enum eBadWordsDataType
{
    s_BadWord = 0
}

/// <summary>
/// Single starts at 1, so 0 is not a member.
/// </summary>
public enum eBuyType
{
    Single = 1,

    Album,

    RegMusic
}

public enum eNoticeDataType
{
    i_Index = 0,
    s_NoticeName,
    s_LocationURL,
    s_ImageURL,
    i_Activate
}

public enum eUserInfoDataType
{
    i_Index = 0,
    i_UserSeq,
    s_UserID,
    s_CountrySymbol_2,
    s_UserNickname,
    s_UserName,
    i_AvatarIndex,
    i_UserGP,
    i_UserCP,
    i_UserMP,
    i_UserCredit,
    i_UserExp,
    i_UserLevel,
    s_JoinType,
    i_AchievementIndex,
    i_GoldMedal,
    i_SilverMedal,
    i_BronzeMedal,
    i_MyLocalRank,
    i_MyIndividualRank,
    i_TitleIndex
}

/// <summary>
/// Seven blocks of four per-difficulty fields start at 1, so block b (0-based) for difficulty d (1
/// to 4) is at 1 + 4b + (d-1); PlayCount (b 3) for PRO (d 2) is 14, i_PlayCount_2, and
/// i_PurchaseType follows at 29.
/// </summary>
public enum eUserMusicDataType
{
    i_MusicIndex = 0,
    i_MusicScore_1,
    i_MusicScore_2,
    i_MusicScore_3,
    i_MusicScore_4,
    i_MusicCompleteGrade_1,
    i_MusicCompleteGrade_2,
    i_MusicCompleteGrade_3,
    i_MusicCompleteGrade_4,
    i_MusicComboGrade_1,
    i_MusicComboGrade_2,
    i_MusicComboGrade_3,
    i_MusicComboGrade_4,
    i_PlayCount_1,
    i_PlayCount_2,
    i_PlayCount_3,
    i_PlayCount_4,
    i_MultiMusicScore_1,
    i_MultiMusicScore_2,
    i_MultiMusicScore_3,
    i_MultiMusicScore_4,
    i_MultiMusicComboGrade_1,
    i_MultiMusicComboGrade_2,
    i_MultiMusicComboGrade_3,
    i_MultiMusicComboGrade_4,
    i_MultiPlayCount_1,
    i_MultiPlayCount_2,
    i_MultiPlayCount_3,
    i_MultiPlayCount_4,
    i_PurchaseType,
    i_IsHaveExtra,
    s_ExpirationTime,
    i_LocalBuyMusic,
    i_BuyTimeIndex,
    i_DownloadIndex,
    i_Favorite,
    i_HasMusicFile
}
#endregion

#endregion

#region User
/// <summary>
/// None 0, GP 1 and CP 2 run in order, then MP jumps to 6 and Credit is 7; 3 to 5 are not members.
/// </summary>
public enum eExtraBuyType
{
    None = 0,

    GP,

    CP,

    MP = 6,

    Credit = 7
}

public enum eAchievement
{
    None = 0,

    GoldSilverBronze,

    Gold,

    Silver,

    Bronze,

}
#endregion

#region Character

/// <summary>
/// Each Locked_ member is its base member plus 4 (Eve 1, Locked_Eve 5), and Max is 9.
/// </summary>
public enum eCharacter
{
    None = 0,

    Eve,
    Lena,
    BigBang,

    Character_4,

    //Event
    Locked_Eve,
    Locked_Lena,
    Locked_BigBang,
    Locked_Character_4,

    Max
}

/// <summary>
/// Guest to PmangPlus have the same values (0 to 3) as in eJoinType, which adds None and ZenvaLor.
/// </summary>
public enum eJoinType99
{
    Guest = 0,
    BBM,
    Facebook,
    PmangPlus
}

/// <summary>
/// None (-1) means no account yet; Guest is the server's join type 0.
/// </summary>
public enum eJoinType
{
    None = -1,
    Guest = 0,
    BBM,
    Facebook,
    PmangPlus,
    /// <summary>
    /// ZenvaLor is 4, a value eJoinType99 does not have.
    /// </summary>
    ZenvaLor,
}

/// <summary>
/// Miss is -1 so Good can be 0; values rise with better judgements up to PerfectPlus 2.
/// </summary>
public enum eDecision
{
    Miss = -1,
    Good = 0,
    Perfect = 1,
    PerfectPlus = 2
}

/// <summary>
/// TOTAL comes last here (4), after the difficulties that match eDifficulty by value.
/// </summary>
public enum eRankingType
{
    None = 0,

    BASIC,
    PRO,
    LEGEND,
    TOTAL
}

/// <summary>
/// The values are fixed codes with gaps (0 to 9 without 2, then 1000 and 9999, and -1 for unset), so
/// they must be compared by value, not used as indexes.
/// </summary>
public enum eGoodsBuyType
{
    Free = 0, //무료
    GP = 1, //GP
    CP = 3, //CP

    Package = 4, //패키지
    AD_GP = 5, //광고
    AD_CP = 6, //광고

    CP_Package = 7, //패키지
    AD_CP_Package = 8, //광고

    Default = 1000, //기본

    NotForSale = 9999, //판매금지

    None = -1, // unset
    eGoodsBuyType_Ticket = 9,
    FREE = Free,
    // An unset buy type of a song that ships with the client (MusicTable).
    OriginPrice = Default,
}

public enum eAchievementReward
{
    None = 0,

    Music,

    GP
}

public enum eGLOW_TYPE
{
    RED = 0,

    BLUE,

    GREEN
}

public enum eScrollLockType
{
    None = 0,

    Horizontal,

    Vertical
}

/// <summary>
/// Single is 0 here but 1 in eBuyType.
/// </summary>
public enum eProductType
{
    Single = 0,

    Package,
}

#endregion

#region System String

/// <summary>
/// Keys of the system string table, named Category_Key. TsUILocalize treats STL_BEGIN and STL_END as
/// exclusive bounds, so an unset field (STL_BEGIN, 0) leaves its widget as it is.
/// </summary>
public enum eSystemStringType
{
    STL_BEGIN = 0,

    /// <summary>
    /// Unity stores a serialized enum field as its integer, so inserting or removing a key here
    /// shifts every later key a widget has already saved.
    /// </summary>
    System_Language,

    Common_AVATAR,
    Common_CP,
    Common_CREDIT,
    Common_CancelDownload_with_AdNotAvailable,
    Common_Cancel_Play_with_UserCanceled,
    Common_DifferentAccount_RestartGame,
    Common_Exit,
    Common_GP,
    Common_MP,
    Common_MUSIC,
    Common_PACKAGE,
    Common_PATTERN,
    Common_RetryChangeAccount,
    Common_RetryGetConflictedID,
    Common_TITLE,

    Network_9000012,
    Network_CanNotUse_Nickname,
    Network_Check_Network_Common,
    Network_Confirm_Change_Nickname,
    Network_Detect_Conflicted_ID,
    Network_Need_Patch,
    Network_Recommend_Login_GameCenter,
    Network_Recommend_Login_PlayGame,

    Store_5000019,
    Store_5000021,
    Store_5000022,
    Store_5000024,
    Store_5000025,
    Store_Already_Purchased_Items,
    Store_Check_Purchase_History,
    Store_Download_LowDiskCapacity,
    Store_Lack_GP,
    Store_No_Purchase_History,
    Store_Purchase_Complete,
    Store_Purchase_Failed,
    Store_Purchase_Restoration_Completed,
    Store_Purchase_Restoration_Failed,

    OutGame_4000049,
    OutGame_4000050,
    OutGame_4000054,
    OutGame_4000055,
    OutGame_4000078,
    OutGame_4000084,
    OutGame_4000085,
    OutGame_4000089,
    OutGame_4000090,
    OutGame_4000092,
    OutGame_4000093,
    OutGame_4000095,
    OutGame_4000096,
    OutGame_4000097,
    OutGame_4000098,
    OutGame_4000102,
    OutGame_4000103,
    OutGame_4000104,
    OutGame_4000105,
    OutGame_4000106,
    OutGame_4000107,
    OutGame_Download_AD,
    OutGame_Download_Failed,
    OutGame_Downloaded,
    OutGame_Downloading,
    OutGame_No_channels_selected,
    OutGame_POST_POPUP_NOTIFY_DELETE,
    OutGame_POST_POPUP_NOTIFY_RECEIVE,
    OutGame_POST_POPUP_WARNING_ALLDELETE,
    OutGame_POST_POPUP_WARNING_ONEDELETE,
    OutGame_POST_REMAIN_DAY,
    OutGame_POST_REMAIN_EXPIRED,
    OutGame_POST_REMAIN_HOUR,
    OutGame_POST_REMAIN_MINUTE,
    OutGame_POST_REMAIN_NOLIMIT,
    OutGame_POST_REMAIN_SECOND,
    OutGame_Ranking_Individual_Description,
    OutGame_Ranking_Local_Description,
    OutGame_Ranking_Masters_Description,
    OutGame_Ranking_Nation_Description,

    InGame_6000018,
    InGame_6000019,
    InGame_6000020,

    Tour_CODE_Main_DayEnd,
    Tour_CODE_Main_DayRemain,
    Tour_CODE_Main_DayStart,
    Tour_CODE_Main_DayWait,
    Tour_POPUP_Data_NOTOUR,
    Tour_POPUP_Data_SendError1,
    Tour_POPUP_Data_SendError2,
    Tour_POPUP_Rule_Desc,
    Tour_POPUP_Rule_Title,

    MULTIPLAY_POPUP_EXITROOM,
    MULTIPLAY_POPUP_INCORRECTPASS,
    MULTIPLAY_POPUP_QUICKJOINFAIL,
    MULTIPLAY_POPUP_UPDATEMUSIC,
    MULTIPLAY_POPUP_WAITROOMRESPONSE,

    Migration_China_12000005,
    Migration_China_12000006,

    ZenvaLor_13000001,
    ZenvaLor_13000002,
    ZenvaLor_13000003,
    ZenvaLor_13000004,
    ZenvaLor_13000018,
    ZenvaLor_13000019,
    ZenvaLor_13000025,
    ZenvaLor_13000033,
    ZenvaLor_13000044,
    ZenvaLor_13000045,
    ZenvaLor_13000049,
    ZenvaLor_13000065,
    ZenvaLor_13000066,
    ZenvaLor_13000094,
    ZenvaLor_13000112,
    ZenvaLor_13000113,
    ZenvaLor_13000114,
    ZenvaLor_13000115,
    ZenvaLor_13000205,
    ZenvaLor_13000206,
    ZenvaLor_13000210,
    ZenvaLor_13000222,
    ZenvaLor_13000224,
    ZenvaLor_13000225,
    ZenvaLor_13000250,

    /// <summary>
    /// STL_END takes the value after the last key, so a new key must be declared above it to stay
    /// inside the bounds.
    /// </summary>
    STL_END,
}

#endregion

#region Network

public enum eTableLoadType
{
    Server = 0,
    Local,
}

/// <summary>
/// State of one pending API request.
/// </summary>
public enum eAPIState
{
    /// <summary>
    /// None is 0 and so is the value of an unset field.
    /// </summary>
    None = 0,
    OnRecv,
    OnError,
}

/// <summary>
/// Server error codes; 0 is no error, as in the answers' Error.Code.
/// </summary>
public enum eErrorCode
{
    /// <summary>
    /// Other server codes can still be held by casting an int, though ToString prints them as
    /// numbers.
    /// </summary>
    None = 0,
    TimeOut,
}

/// <summary>
/// InProgress is 0, so default(TsDownloadEvents) reads as in progress.
/// </summary>
public enum TsDownloadEvents
{
    InProgress = 0,
    Succeeded,
    Failed,
    Completed,
    Error,
}

/// <summary>
/// Asset kinds of one song for TsPath and TsCacheFileManager.
/// </summary>
public enum TsMusicAssetType
{
    None = 0,
    PlayData,
    PreListening,
    BGA,
    Image,
    WideImage,
    image_Music_Jacket,
    image_Music_Jacket_Jie,
    AssetBundleInitializer,
}

#endregion

#region InGame

/// <summary>
/// Index into PLAYER_DATA.judgementCount. Slot 0 counts the top judgement (perfect plus); GREAT,
/// GOOD and DISAPPOINT count perfect, good and miss. P, G and B name the same slots.
/// </summary>
public enum eJudgement
{
    GREAT = 1,
    GOOD,
    DISAPPOINT,

    P = GREAT,
    G = GOOD,
    B = DISAPPOINT,
}

/// <summary>
/// Values of PLAYER_DATA.grade, in the order of eGrade (0 is the best, 5 a play with no medal).
/// </summary>
public enum GRADES_TABLE
{
    Gold_Medal = 0,
    Silver_Medal,
    Silver_Medal2,
    Bronze_Medal,
    Bronze_Medal2,
    Notmember,
}

/// <summary>
/// Impact strengths rise from light (0) to heavy (2).
/// </summary>
public enum eiOSHapticType
{
    TriggerImpactLight = 0,
    TriggerImpactMedium,
    TriggerImpactHeavy,
}

#endregion

#region MultiPlay

/// <summary>
/// Channel numbers as the server list sends them.
/// </summary>
public enum eMultiPlayChannel
{
    /// <summary>
    /// Channel_n has value n, so a channel number casts directly; 0 is not a member.
    /// </summary>
    Channel_1 = 1,
    Channel_2,
    Channel_3,
    Channel_4,
    Channel_5,
    Channel_6,
}

/// <summary>
/// Flg of a channel in the server list.
/// </summary>
public enum eMultiPlayChannelState
{
    Service = 0,
    Maintenance,
}

#endregion

#region Store

/// <summary>
/// Unknown is 0, so an unassigned result reads as Unknown, not as a failure.
/// </summary>
public enum TsPurchaseResult
{
    Unknown = 0,
    EffectuateSucceeded,
    EffectuateFailed,
}

/// <summary>
/// MusicData.iPurchaseLinkType; None (0) is a song the store does not sell.
/// </summary>
public enum TsUIMainMusicShowType
{
    None = 0,
}

#endregion

#region Analytics

public enum TsLatencyMeasureSteps
{
    EndGameServerLoginTime = 0,
    StartMainScreenTime,
}

#endregion

#region Delegate

/// <summary>
/// Reports a download state from TsDownloadEvents together with an int progress.
/// </summary>
public delegate void FileDownloadCallback(TsDownloadEvents callbackEvent, int progress);
public delegate void VersionCheckCallback(bool isLatest);
/// <summary>
/// Pairs a purchase outcome with the product id it refers to.
/// </summary>
public delegate void EventHandlerPurchaseMusic(TsPurchaseResult resultStatus, string productId);
public delegate void EventHandlerRestorePurchases(bool isSuccess);
public delegate void EventHandlerLogIn(bool isSuccess, user.userLoginRetDataInfo logInRetDataInfo);

#endregion
