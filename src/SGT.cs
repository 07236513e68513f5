/// <summary>
/// Gives the program one static place to reach its shared managers. Each property reads its type's
/// static Instance member on every access and stores nothing here, so any finding, creating or
/// null-returning that member does happens at the moment of the call. The properties fall into the
/// groups named by the inline comments: core services, UI, data and resource managers.
/// </summary>
public static class SGT
{
    // SGWZ Main
    public static TsMainManagerSGT Main
    {
        // Neither this nor any other property here checks for null or caches the result, so a
        // caller gets exactly what Instance returns at that moment.
        get { return TsMainManagerSGT.Instance; }
    }

    public static TsTimerSGT Timer
    {
        get { return TsTimerSGT.Instance; }
    }

    public static TsSceneManagerSGT Scene
    {
        get { return TsSceneManagerSGT.Instance; }
    }

    public static TsHibernationManagerSGT Hibernation
    {
        get { return TsHibernationManagerSGT.Instance; }
    }

    public static TsAnalyticsManager Analytics
    {
        get { return TsAnalyticsManager.Instance; }
    }

    public static TsAntiCheatToolkitManagerSGT ACTK
    {
        get { return TsAntiCheatToolkitManagerSGT.Instance; }
    }

    public static TsPPMembershipManager PP
    {
        get { return TsPPMembershipManager.Instance; }
    }

    public static TsLocalPushManagerSGT LocalPush
    {
        get { return TsLocalPushManagerSGT.Instance; }
    }

    public static TsNEManagerSGT NE
    {
        get { return TsNEManagerSGT.Instance; }
    }

    /// <summary>
    /// This one comes from the ZenvaLor SDK controller rather than TsMonoSingleton, so the quit and
    /// duplicate rules of the base may not apply.
    /// </summary>
    public static ZenvaLorSDK.ZenvaLorController NE2
    {
        // The type is named with its namespace. The other types are named bare, and this file has
        // no using directives, so they sit in the global namespace.
        get { return ZenvaLorSDK.ZenvaLorController.Instance; }
    }

    public static TsDataManagerSGT Data
    {
        get { return TsDataManagerSGT.Instance; }
    }

    public static TsAssetBundleManagerSGT Bundle
    {
        get { return TsAssetBundleManagerSGT.Instance; }
    }

    public static TsCacheFileManager File
    {
        // Inside this class the simple name File binds to this property rather than
        // System.IO.File, so file system calls written here would need the full type name.
        get { return TsCacheFileManager.Instance; }
    }

    public static TsServerRouterSGT Router
    {
        get { return TsServerRouterSGT.Instance; }
    }

    public static TsNetworkManagerSGT Network
    {
        get { return TsNetworkManagerSGT.Instance; }
    }

    public static TsApiServerSGT API
    {
        get { return TsApiServerSGT.Instance; }
    }

    // SGWZ UI Managers
    public static TsUIMainManagerSGT UIMain
    {
        get { return TsUIMainManagerSGT.Instance; }
    }

    public static TsUITitleManagerSGT UITitle
    {
        get { return TsUITitleManagerSGT.Instance; }
    }

    public static TsUISelectCountryManagerSGT UISelectCountry
    {
        get { return TsUISelectCountryManagerSGT.Instance; }
    }

    public static TsUIPatchManagerSGT UIPatch
    {
        get { return TsUIPatchManagerSGT.Instance; }
    }

    public static TsUIOutGameManagerSGT UIOutGame
    {
        get { return TsUIOutGameManagerSGT.Instance; }
    }

    public static TsUITourManagerSGT UITour
    {
        get { return TsUITourManagerSGT.Instance; }
    }

    // SGWZ Data Managers
    public static TsTableManagerSGT Table
    {
        get { return TsTableManagerSGT.Instance; }
    }

    public static TsGlobalManagerSGT Global
    {
        get { return TsGlobalManagerSGT.Instance; }
    }

    // SGWZ Resource Managers
    public static TsObjectPoolSGT ObjectPool
    {
        get { return TsObjectPoolSGT.Instance; }
    }

    public static SoundManagerSGT Sound
    {
        // These two types lack the Ts prefix but are reached through the same static Instance
        // member as the rest.
        get { return SoundManagerSGT.Instance; }
    }

    public static EffectManagerSGT Effect
    {
        get { return EffectManagerSGT.Instance; }
    }

    public static TsRecentMusicManagerSGT RecentMusic
    {
        get { return TsRecentMusicManagerSGT.Instance; }
    }

    public static TsADDownloadMusicManagerSGT ADDownloadMusic
    {
        get { return TsADDownloadMusicManagerSGT.Instance; }
    }

    public static TsOutGameMovieManagerSGT Movie
    {
        get { return TsOutGameMovieManagerSGT.Instance; }
    }

    public static TsCreditManagerSGT Credit
    {
        // Like every accessor above, it passes the Instance value through unchanged.
        get { return TsCreditManagerSGT.Instance; }
    }
}
