/*
 * Builds the folder names, file paths, local URLs and CDN addresses the game uses to find tables,
 * resources and asset bundles. Most methods either return a fixed relative folder name or join a
 * Unity base path (data, streaming assets or persistent data) with a fixed subfolder, and the
 * larger helpers call the smaller ones. Bundle naming runs through GetPrefixInMusic, GetAssetName,
 * GetBundlePath and GetBundleName, which together turn a bundle type, a music asset type and a
 * file name into a bundle-relative path with an extension. The avatar and title lookups read a
 * table through the table manager singleton and return an empty string while that manager does not
 * exist.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Holds no instance state: a static class can only have static members, and the string fields are
/// readonly, so their values are fixed once the class is initialized.
/// </summary>
public static class TsPath
{
    #region SolarSystem

    #region 公開

    //===== [ResourcesTable] =====
    public static readonly string m_strResourcesTable = "ResourcesTable.json";

    //===== [BundleInclude] =====
    public static readonly string m_strBundleIncludeTable = "BundleIncludeTable.json";

    //===== [번들, 바이너리] =====
    public static readonly string m_strAssetBundles = "AssetBundles";

    //===== [번들배치파일] =====
    public static readonly string m_strMusic = "music";
    /// <summary>
    /// Folder names under the local asset bundle root; the music one is also the folder that
    /// music-type bundle paths start with in GetBundlePath.
    /// </summary>
    public static readonly string m_strFeatured = "featured";

    //===== [프리픽스] =====
    public static readonly string m_strPrefix_Image = "_img_";
    /// <summary>
    /// Wide images get their own prefix so that a song's image and wide image can sit in the same
    /// per-song bundle folder under different names.
    /// </summary>
    public static readonly string m_strPrefix_WideImage = "_wideimg_";
    /// <summary>
    /// Chosen by GetPrefixInMusic for the PreListening asset type.
    /// </summary>
    public static readonly string m_strPrefix_PreListening = "_pre_";
    /// <summary>
    /// The BGA prefix is the only one paired with the mp4 extension in GetBundleName; every other
    /// music asset type ends in the bundle extension.
    /// </summary>
    public static readonly string m_strPrefix_BGA = "_bga_";

    //===== [확장자] =====
    public static readonly string m_strExt_AssetBundle = "ab";
    /// <summary>
    /// Used by GetBundleName for BGA-type music assets instead of the bundle extension, and by
    /// GetPathOfMovie and GetCommonBGAPath for their file names.
    /// </summary>
    public static readonly string m_strExt_BGA = "mp4";

    //===== [글로벌] =====
    public static readonly string m_strCommonBGAName = "_bga_common_equalizer";

    #endregion

    //===========================================================================
    /// <summary>
    /// Path의 Assets 경로를 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfAssets() => Application.dataPath;

    //===========================================================================
    /// <summary>
    /// Resources 경로를 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfResources()
    {
        // Joins with a forward slash, so the result is the data path followed by "/Resources".
        return string.Format("{0}/{1}", GetPathOfAssets(), "Resources");
    }

    //===========================================================================
    /// <summary>
    /// Resources AssetBundle 경로를 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfLocalAssetBundle()
    {
        // The folder name contains a space, which stays in the returned path as built here.
        return string.Format("{0}/{1}", GetPathOfAssets(), "Resources AssetBundle");
    }

    //===========================================================================
    /// <summary>
    /// Local AssetBundle 경로 및 파일명을 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfLocalAssetBundle(string strFileName)
    {
        // Appends the file name to the folder above, e.g. "x.ab" gives "<data path>/Resources
        // AssetBundle/x.ab".
        return string.Format("{0}/{1}", GetPathOfLocalAssetBundle(), strFileName);
    }

    //===========================================================================
    /// <summary>
    /// TapSonic 폴더의 Table 경로를 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfTable()
    {
        // Three-level path: the data path, a fixed product folder, then "Table".
        return string.Format("{0}/{1}/{2}", GetPathOfAssets(), "TapSonic", "Table");
    }

    //===========================================================================
    /// <summary>
    /// 썸네일 폴더 경로를 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfThumbnail()
    {
        // Unlike the getters above, this one and the folder getters that follow return a bare
        // relative name with no base path; the format call passes the literal through unchanged.
        return string.Format("{0}", "thumbnail");
    }

    //===========================================================================
    /// <summary>
    /// 음악 폴더 경로를 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfMusic()
    {
        return string.Format("{0}", "music");
    }

    //===========================================================================
    /// <summary>
    /// BGA 폴더 경로를 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfBGA()
    {
        // Also the folder that GetCommonBGAPath builds the common BGA file path in.
        return string.Format("{0}", "bga");
    }

    //===========================================================================
    /// <summary>
    /// 앨범 폴더 경로를 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfAlbum()
    {
        return string.Format("{0}", "album");
    }

    //===========================================================================
    /// <summary>
    /// 패키지 폴더 경로를 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfPackage()
    {
        return string.Format("{0}", "package");
    }

    //===========================================================================
    /// <summary>
    /// 장르 폴더 경로를 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfGenre()
    {
        return string.Format("{0}", "genre");
    }

    //===========================================================================
    /// <summary>
    /// 다른 앱 폴더를 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfMoreGames()
    {
        return string.Format("{0}", "moregames");
    }

    //===========================================================================
    /// <summary>
    /// 이펙트 경로를 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfFx()
    {
        return string.Format("{0}", "Fx");
    }

    //===========================================================================
    /// <summary>
    /// 공지 경로를 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfNotice()
    {
        return string.Format("{0}", "notice");
    }

    //===========================================================================
    /// <summary>
    /// 아바타 경로를 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfAvatar()
    {
        // Used as the folder prefix for default-download avatars and for the empty-avatar fallback
        // in GetPathOfAvatarResourceName.
        return string.Format("{0}", "avatar");
    }

    //===========================================================================
    /// <summary>
    /// 타이틀 경로를 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfTitle()
    {
        // Used as the folder prefix for default-download titles in GetPathOfTitleResourceName.
        return string.Format("{0}", "title");
    }

    //===========================================================================
    /// <summary>
    /// 컬렉션 경로를 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfCollection()
    {
        return string.Format("{0}", "collection");
    }

    //===========================================================================
    /// <summary>
    /// 상점 경로를 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfStore()
    {
        return string.Format("{0}", "store");
    }

    //===========================================================================
    /// <summary>
    /// Texture 경로를 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfTexture()
    {
        // GetPathOfTexturePath_Resources puts texture names under this folder.
        return string.Format("{0}", "texture");
    }

    //===========================================================================
    /// <summary>
    /// 이벤트 모드 경로를 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfEventMode()
    {
        return string.Format("{0}", "eventmode");
    }

    //===========================================================================
    /// <summary>
    /// 무비 경로를 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfMovie(string _strMovieName = "")
    {
        // Null and empty both give the bare folder; otherwise the name gets the BGA extension,
        // e.g. "intro" gives "movie/intro.mp4".
        if (string.IsNullOrEmpty(_strMovieName) == true)
            return string.Format("{0}", "movie");
        else
            return string.Format("{0}/{1}.{2}", "movie", _strMovieName, m_strExt_BGA);
    }

    //===========================================================================
    /// <summary>
    /// 국기 이미지 경로를 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfCountryFlag(eCountry _eCountry = eCountry.NONE)
    {
        // NONE, which is also the default argument, returns only the folder name.
        if (_eCountry == eCountry.NONE)
            return string.Format("{0}", "countryflag");
        // The enum value's name becomes the last segment; a value not defined in eCountry would
        // turn into its number instead.
        return string.Format("{0}/{1}", "countryflag", _eCountry.ToString());
    }

    #region StreamingAssets

    //===========================================================================
    /// <summary>
    /// Path의 StreamingAssets 경로를 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfStreamingAssets() => Application.streamingAssetsPath;

    //===========================================================================
    /// <summary>
    /// Local StreamingAssets 경로를 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfLocalStreamingAssets(string _strRelativePath = "")
    {
        string strResult = string.Empty;

        strResult = TsUtil.Format("{0}{1}{2}/{3}", "jar:file://", GetPathOfAssets(), "!/assets", _strRelativePath);

        return strResult;
    }

    #region Json

    //===========================================================================
    /// <summary>
    /// Json 파일폴더 경로를 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfJson()
    {
        // The folder name is case sensitive where the file system is, so "JSons" must match the
        // folder on disk exactly.
        return string.Format("{0}/JSons", GetPathOfStreamingAssets());
    }

    //===========================================================================
    /// <summary>
    /// Json 파일 풀 경로를 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfJson(string strFileName)
    {
        // Example: passing "ResourcesTable.json" gives "<streaming assets
        // path>/JSons/ResourcesTable.json".
        return string.Format("{0}/{1}", GetPathOfJson(), strFileName);
    }

    #endregion Json

    #endregion StreamingAssets

    #region PersistentDataPath

    //===========================================================================
    /// <summary>
    /// PersistentDataPath 경로를 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfPersistentDataPath() => Application.persistentDataPath;

    //===========================================================================
    /// <summary>
    /// 플랫폼별 Documents 파일 경로를 구한다.
    /// </summary>
    //===========================================================================
    public static string PathForDocumentsFile(string filename)
    {
        // Each platform builds a documents location from a different Unity path, so the three
        // branches produce different folder layouts.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Drops the last five characters of the data path, e.g. "/x/App.app/Data" becomes
            // "/x/App.app"; a data path shorter than five characters would make Substring throw.
            string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
            // Cuts back to the parent folder, so "/x/App.app" becomes "/x", and "Documents" is
            // then put beside that folder rather than inside it.
            path = path.Substring(0, path.LastIndexOf('/'));
            // Path.Combine returns the file name alone if it is rooted, and otherwise joins with
            // the platform separator.
            return Path.Combine(Path.Combine(path, "Documents"), filename);
        }

        else if (Application.platform == RuntimePlatform.Android)
        {
            // Starts from the persistent data path rather than the data path used on the other
            // platforms.
            string path = Application.persistentDataPath;
            // LastIndexOf returns -1 when there is no '/', and Substring(0, -1) would throw, so
            // this branch needs a path with at least one slash.
            path = path.Substring(0, path.LastIndexOf('/'));
            // Example: "/a/b/c" is cut to "/a/b" and becomes "/a/b/files/<filename>".
            return Path.Combine(Path.Combine(path, "files"), filename);
        }

        else
        {
            // Other platforms, including the editor, go one level above the data path, e.g.
            // "/proj/Assets" gives "/proj/<filename>".
            string path = Application.dataPath;
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(path, filename);
        }
    }

    //===========================================================================
    /// <summary>
    /// User 데이터 저장 경로를 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfUserData()
    {
        // Persistent data path plus "/UserData".
        return string.Format("{0}/{1}", GetPathOfPersistentDataPath(), "UserData");
    }

    //===========================================================================
    /// <summary>
    /// PersistentDataPath의 AssetBundles 경로를 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfAssetBundles() => TsUtil.Format("{0}/{1}", GetPathOfPersistentDataPath(), m_strAssetBundles);

    //===========================================================================
    /// <summary>
    /// PersistentDataPath의 AssetBundles 경로를 구한다.(Local Loading)
    /// </summary>
    //===========================================================================
    public static string GetPathOfLocalAssetBundles()
    {
        string strResult = string.Empty;

        strResult = TsUtil.Format("{0}{1}/{2}", "file://", GetPathOfPersistentDataPath(), m_strAssetBundles);

        return strResult;
    }

    //===========================================================================
    /// <summary>
    /// PersistentDataPath의 Music Bundle 경로를 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfLocalAssetBundlesWithMusic() => TsUtil.Format("{0}/{1}", GetPathOfLocalAssetBundles(), m_strMusic);

    //===========================================================================
    /// <summary>
    /// PersistentDataPath의 Feature Bundle 경로를 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfLocalAssetBundlesWithFeatured() => TsUtil.Format("{0}/{1}", GetPathOfLocalAssetBundles(), m_strFeatured);

    //===========================================================================
    /// <summary>
    /// PersistentDataPath의 리소스 데이터 저장 경로를 구한다.
    /// </summary>
    //===========================================================================
    public static string GetPathOfResurceData()
    {
        // Joins the persistent data path with the folder name exactly as spelled here.
        return string.Format("{0}/{1}", GetPathOfPersistentDataPath(), "ResurceData");
    }

    #endregion PersistentDataPath

    #region URL

    //===========================================================================
    /// <summary>
    /// CDN 경로
    /// </summary>
    //===========================================================================
    public static string GetURL_CDN() => SGT.Router.CDNServer;

    //===========================================================================
    /// <summary>
    /// CND 리소스 경로
    /// </summary>
    //===========================================================================
    public static string GetURL_Resource(string _strPath)
    {
        // CDN root, a slash, then the relative path; a path that already starts with '/' gives a
        // double slash.
        return string.Format("{0}/{1}", GetURL_CDN(), _strPath);
    }

    //===========================================================================
    /// <summary>
    /// CND Package 경로
    /// </summary>
    //===========================================================================
    public static string GetURL_Package()
    {
        // Returns the CDN root unchanged, with no subfolder.
        return string.Format("{0}", GetURL_CDN());
    }

    //===========================================================================
    /// <summary>
    /// CND Bundle 경로 루트
    /// </summary>
    //===========================================================================
    public static string GetURL_AssetBundles() => string.Format("{0}/{1}", GetURL_CDN(), m_strAssetBundles);

    //===========================================================================
    /// <summary>
    /// CND Bundle 경로
    /// </summary>
    //===========================================================================
    public static string GetURL_AssetBundlesWithPlatform() => string.Format("{0}/{1}", GetURL_AssetBundles(), AssetBundles.Utility.GetPlatformName());

    //===========================================================================
    /// <summary>
    /// CND Bundle 경로 초기화 파일
    /// </summary>
    //===========================================================================
    public static string GetURL_AssetBundlesInitializer() => string.Format("{0}/{1}/{2}", GetURL_AssetBundles(), AssetBundles.Utility.GetPlatformName(), AssetBundles.Utility.GetPlatformName());

    #endregion URL

    //===========================================================================
    //===========================================================================
    public static string GetPrefixInMusic(TsMusicAssetType _eTsMusicAssetType)
    {
        // Stays empty for any asset type without a case below, such as None, so no prefix is
        // added.
        string strResult = string.Empty;

        switch (_eTsMusicAssetType)
        {
            // Each case maps one music asset type to its prefix field, which GetAssetName then
            // puts in front of the base name.
            case TsMusicAssetType.PreListening: strResult = m_strPrefix_PreListening; break;
            case TsMusicAssetType.BGA: strResult = m_strPrefix_BGA; break;
            case TsMusicAssetType.Image: strResult = m_strPrefix_Image; break;
            case TsMusicAssetType.WideImage: strResult = m_strPrefix_WideImage; break;
        }

        return strResult;
    }

    //===========================================================================
    //===========================================================================
    public static string GetAssetName(eAssetBundleType _eAssetBundleType, TsMusicAssetType _eTsMusicAssetType, string _strTypicalName)
    {
        string strResult = string.Empty;

        switch (_eAssetBundleType)
        {
            // Only music bundles get a prefix, e.g. Image with "song" gives "_img_song".
            case eAssetBundleType.music: strResult = TsUtil.Format("{0}{1}", GetPrefixInMusic(_eTsMusicAssetType), _strTypicalName); break;
            case eAssetBundleType.bga: strResult = _strTypicalName; break;
            case eAssetBundleType.avatar: strResult = _strTypicalName; break;
            case eAssetBundleType.title: strResult = _strTypicalName; break;
            case eAssetBundleType.movie: strResult = _strTypicalName; break;
            case eAssetBundleType.featured: strResult = _strTypicalName; break;
            // Every other bundle type, including those listed above, returns the name unchanged,
            // so the music asset type argument only matters for music.
            default: strResult = _strTypicalName; break;
        }

        return strResult;
    }

    //===========================================================================
    //===========================================================================
    public static string GetBundlePath(eAssetBundleType _eAssetBundleType, string _strTypicalName)
    {
        // Keeps only the text before the first dot, e.g. "song.png" gives "song" and "a.b.c" gives
        // "a"; an empty string gives an empty name and null throws.
        string strAssetname = _strTypicalName.Split('.')[0];
        string strResult = string.Empty;

        switch (_eAssetBundleType)
        {
            // Music bundles get a per-song subfolder, e.g. "music/song"; every other type uses the
            // enum name as the folder.
            case eAssetBundleType.music: strResult = TsUtil.Format("{0}/{1}", _eAssetBundleType.ToString(), strAssetname); break;
            case eAssetBundleType.bga: strResult = _eAssetBundleType.ToString(); break;
            case eAssetBundleType.avatar: strResult = _eAssetBundleType.ToString(); break;
            case eAssetBundleType.movie: strResult = _eAssetBundleType.ToString(); break;
            default: strResult = _eAssetBundleType.ToString(); break;
        }

        return strResult;
    }

    //===========================================================================
    //===========================================================================
    public static string GetBundleName(eAssetBundleType _eAssetBundleType, TsMusicAssetType _eTsMusicAssetType, string _strTypicalName)
    {
        // The extension is removed before both naming steps, so the same base name feeds the
        // prefix and the folder.
        string strAssetname = _strTypicalName.Split('.')[0];
        // Adds the music prefix, if any, to the extension-free name.
        string strTypicalName = GetAssetName(_eAssetBundleType, _eTsMusicAssetType, strAssetname);
        string strExt = string.Empty;

        // The default case being written first does not matter; C# matches case labels regardless
        // of order.
        switch (_eTsMusicAssetType)
        {
            default: strExt = m_strExt_AssetBundle; break;
            // BGA assets keep the video extension instead of the bundle extension.
            case TsMusicAssetType.BGA: strExt = m_strExt_BGA; break;
        }

        // Trace: music, Image, "song.png" gives "music/song/_img_song.ab"; music, BGA, "song"
        // gives "music/song/_bga_song.mp4"; avatar, None, "hero.png" gives "avatar/hero.ab".
        return TsUtil.Format("{0}/{1}.{2}", GetBundlePath(_eAssetBundleType, strAssetname), strTypicalName, strExt);
    }

    //===========================================================================
    //===========================================================================
    public static string GetPathOfAvatarResourceName(int _iAvatarIndex)
    {
        string strResult = string.Empty;

        // Without the table manager singleton the method returns an empty string and reads no
        // table.
        if (TsMonoSingleton<TsTableManagerSGT>.Exists == true)
        {
            AvatarListTable refAvatarListTable = SGT.Table.GetTable<AvatarListTable>();
            if (refAvatarListTable != null)
            {
                // A missing row leaves the result empty, so the fallback below supplies the
                // empty-avatar name.
                AvatarListData refAvatarListData = refAvatarListTable.GetAvatarListData(_iAvatarIndex);
                if (refAvatarListData != null)
                {
                    switch (refAvatarListData.downloadType)
                    {
                        // Default avatars are read from the avatar folder by their resource name.
                        case eDownloadType.Default: strResult = string.Format("{0}/{1}", GetPathOfAvatar(), refAvatarListTable.GetAvatarResourceName(_iAvatarIndex)); break;
                        case eDownloadType.Download:
                            {
                                // GetAssetName returns avatar names unchanged, so the bundle name
                                // is "avatar/<name without extension>.ab".
                                string strAssetname = TsPath.GetAssetName(eAssetBundleType.avatar, TsMusicAssetType.None, refAvatarListTable.GetAvatarResourceName(_iAvatarIndex));
                                string strAssetBundleName = TsPath.GetBundleName(eAssetBundleType.avatar, TsMusicAssetType.None, strAssetname);
                                strResult = strAssetBundleName;
                            }
                            break;
                    }
                }

                // Also covers a download type with no case above, or a resource name that made the
                // result empty.
                if (string.IsNullOrEmpty(strResult) == true)
                    strResult = string.Format("{0}/{1}", GetPathOfAvatar(), refAvatarListTable.GetEmptyAvatarResourceName());
            }
        }
        return strResult;
    }

    //===========================================================================
    //===========================================================================
    public static string GetPathOfTexturePath_Resources(string _strTextureName)
    {
        return string.Format("{0}/{1}", GetPathOfTexture(), _strTextureName);
    }

    //===========================================================================
    //===========================================================================
    public static string GetPathOfTitleResourceName(int _iTitleIndex)
    {
        string strResult = string.Empty;

        // Same guard as the avatar lookup: no manager means an empty result.
        if (TsMonoSingleton<TsTableManagerSGT>.Exists == true)
        {
            TitleListTable refTitleListTable = SGT.Table.GetTable<TitleListTable>();
            if (refTitleListTable != null)
            {
                // A missing title row leaves the result empty and goes to the fallback below.
                TitleListData refTitleListData = refTitleListTable.GetTitleListData(_iTitleIndex);
                if (refTitleListData != null)
                {
                    switch (refTitleListData.downloadType)
                    {
                        // Default titles are read from the title folder by their resource name.
                        case eDownloadType.Default: strResult = string.Format("{0}/{1}", GetPathOfTitle(), refTitleListTable.GetTitleResourceName(_iTitleIndex)); break;
                        case eDownloadType.Download:
                            {
                                // Title names pass through GetAssetName unchanged, giving a bundle
                                // name of "title/<name without extension>.ab".
                                string strAssetname = TsPath.GetAssetName(eAssetBundleType.title, TsMusicAssetType.None, refTitleListTable.GetTitleResourceName(_iTitleIndex));
                                string strAssetBundleName = TsPath.GetBundleName(eAssetBundleType.title, TsMusicAssetType.None, strAssetname);
                                strResult = strAssetBundleName;
                            }
                            break;
                    }
                }

                // Falls back to the table's empty-title resource name when no row matched or its
                // download type had no case.
                if (string.IsNullOrEmpty(strResult) == true)
                    strResult = string.Format("{0}/{1}", GetPathOfAvatar(), refTitleListTable.GetEmptyTitleResourceName());
            }
        }

        return strResult;
    }

    //===========================================================================
    //===========================================================================
    public static string GetCommonBGAPath()
    {
        // Gives "bga/_bga_common_equalizer.mp4", the relative path of the shared BGA video.
        return string.Format("{0}/{1}.{2}", GetPathOfBGA(), m_strCommonBGAName, m_strExt_BGA);
    }

    #endregion SolarSystem
}
