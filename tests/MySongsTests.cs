/*
 * Fakes a game run for the My Songs tab and checks how the tab behaves. The Songs helpers add
 * catalogue rows to the Music and MusicInfo tables. They answer user.userLogin with the account's
 * scores, bookmarks and GP, serve zipped bundles from the fake file server or copy them into the
 * device's persistent folder, and then drive the UI by calling its event handlers directly and
 * reading the list rows. Each test sets up this data first, reaches the menu through ToMenu or
 * Start, acts, and asserts. OnDevice copies from the files that SongFiles serves, so it calls
 * SongFiles before copying.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Songs for a run: catalogue rows, the account's songs, the song's bundles on the file server or the device, and the My Songs tab.</summary>
public static class Songs
{
    /// <summary>
    /// File name prefixes for a song's four bundles. The empty prefix gives the main bundle, e.g.
    /// song101.ab; the others give _pre_song101.ab and so on. SongFiles and OnDevice both loop over
    /// this list, so the server and the device hold the same four bundles.
    /// </summary>
    static readonly string[] s_arrParts = { "", "_pre_", "_img_", "_wideimg_" };

    /// <summary>A catalogue song (Music and its English MusicInfo row); load type 1 downloads its files, movie 1 has its own BGA.</summary>
    public static GameRun Song(this GameRun run, int idx, string name, string title, string buy = "GP", int version = 1, int link = 1, int extra = 0, int movie = 0)
    {
        // The second difficulty is idx % 10, so 101 gives 1. s_CDNPath takes the name, which
        // SongFiles and OnDevice use as the song's folder. The product ID repeats the index.
        run.Rows("Music", $"INSERT INTO Music (i_MusicIndex, i_Difficulty_1, i_Difficulty_2, i_Difficulty_3, i_Difficulty_4, i_PurchaseLinkType, s_GoodsBuyType, i_MusicLoadType, f_Price, i_IsExtra, i_ExtraBuyType_1, i_ExtraPrice_1, i_MusicVersion, s_CDNPath, i_UseMovie, s_MusicTrackType, s_NoteFileType, s_ProductType, i_ProductID) VALUES ({idx}, 1, {idx % 10}, 3, 4, {link}, '{buy}', 1, 100, {extra}, 1, 50, {version}, '{name}', {movie}, 'one_track', 'midi', 'Single', {idx});");
        // The English info row: the title, and an artist built from the index, e.g. "Artist 101".
        return run.Rows("MusicInfo", $"INSERT INTO EN VALUES ({idx}, '{title}', 'Artist {idx}', '', '', '');");
    }

    /// <summary>The account's songs as user.userLogin gives them (Score entries), its bookmarks and GP.</summary>
    public static GameRun Owned(this GameRun run, string scores, string bookmarks = "", int gp = 500)
    {
        // The JSON is joined as text. scores goes inside the Score object's braces and bookmarks
        // inside the Bookmark array, so callers pass comma-joined Score entries and
        // comma-separated indices such as "103". gp becomes U_gold.
        return run.Answer("user.userLogin", @"{ ""Data"": { ""User"": { ""U_seq"": 1001, ""U_id"": ""guest1001"", ""U_name"": ""Guest"", ""U_nick"": ""Gu"", ""U_country"": ""jp"",
            ""U_gold"": " + gp + @", ""U_cp"": 20, ""U_credit"": 5, ""U_level"": 1, ""U_avatar"": 1, ""U_join_type"": 4 }, ""Score"": {" + scores + @"}, ""Bookmark"": [" + bookmarks + "] } }");
    }

    /// <summary>
    /// Builds one JSON property, not a whole object. Score(101, 1) gives "101": { "Music_idx": 101,
    /// "Purchase_type": 1, "Is_extra": 0 }, which only parses inside the braces that Owned adds.
    /// </summary>
    public static string Score(int idx, int purchase, int extra = 0)
    {
        return $@"""{idx}"": {{ ""Music_idx"": {idx}, ""Purchase_type"": {purchase}, ""Is_extra"": {extra} }}";
    }

    /// <summary>A bundle: a zip of named assets.</summary>
    public static byte[] Bundle(string asset)
    {
        // The archive is opened with leaveOpen true, so the stream is still readable after the zip
        // is disposed. Disposing the zip writes the archive's directory, so ToArray after the
        // using block returns a complete zip whose single entry holds 16 zero bytes.
        MemoryStream stream = new MemoryStream();
        using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            using (Stream s = zip.CreateEntry(asset).Open()) s.Write(new byte[16]);
        return stream.ToArray();
    }

    /// <summary>The file server's asset bundle index and the song's files with their manifests.</summary>
    public static GameRun SongFiles(this GameRun run, string name)
    {
        // The platform-level index bundle holds one asset named AssetBundleManifest.
        run.CdnFile("AssetBundles/Windows/Windows", Bundle("AssetBundleManifest"));
        foreach (string part in s_arrParts)
        {
            // For name song101 and part "_pre_", this gives
            // AssetBundles/Windows/music/song101/_pre_song101.ab.
            string path = $"AssetBundles/Windows/music/{name}/{part}{name}.ab";
            // The preview bundle holds a .wav asset and the other three hold .png assets. Each
            // bundle also gets a .manifest file whose text is "v1".
            run.CdnFile(path, Bundle(part + name + (part == "_pre_" ? ".wav" : ".png"))).CdnFile(path + ".manifest", System.Text.Encoding.UTF8.GetBytes("v1"));
        }
        // The BGA video is 64 zero bytes at the same folder level as the bundles.
        return run.CdnFile($"AssetBundles/Windows/music/{name}/_bga_{name}.mp4", new byte[64]);
    }

    /// <summary>The song's files as an earlier download left them on the device (the server serves the same).</summary>
    public static GameRun OnDevice(this GameRun run, string name, int version = 1, bool bga = false)
    {
        // The copies below read from ServerData/cdn under the same relative path that SongFiles
        // gives to CdnFile, so serving the files first is what makes them exist to copy.
        run.SongFiles(name);
        // The device folder leaves out the Windows platform folder that the server path has.
        string dir = Path.Combine(run.Folder, "persistent", "AssetBundles", "music", name);
        Directory.CreateDirectory(dir);
        // Only the four .ab bundles are copied, not their manifests. Copying with overwrite true
        // lets a run reuse a folder.
        foreach (string part in s_arrParts)
            File.Copy(Path.Combine(run.ServerData, "cdn", "AssetBundles", "Windows", "music", name, part + name + ".ab"), Path.Combine(dir, part + name + ".ab"), true);
        // The video is written only when bga is set, so by default the song has no BGA on the
        // device.
        if (bga) File.WriteAllBytes(Path.Combine(dir, "_bga_" + name + ".mp4"), new byte[64]);
        // The version file holds the plain number, e.g. "1". The download test expects it to
        // become the catalogue's version.
        File.WriteAllText(Path.Combine(dir, "version"), version.ToString());
        return run;
    }

    /// <summary>
    /// Builds paths in the same device folder that OnDevice fills.
    /// </summary>
    public static string DevicePath(this GameRun run, string name, string file)
    {
        return Path.Combine(run.Folder, "persistent", "AssetBundles", "music", name, file);
    }

    /// <summary>A registered device at the main menu.</summary>
    public static GameRun ToMenu(this GameRun run)
    {
        run.Start();
        // Fails the test unless the run reaches the OutGame scene.
        Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
        // Advances the run once more after the scene check, before handing it back.
        run.Run(1);
        return run;
    }

    /// <summary>Opens the My Songs tab.</summary>
    public static TsUIOutGameMainManager_MySongs OpenMySongs(this GameRun run)
    {
        // The tab's manager is read from the out-game main manager before the tab is toggled on,
        // and it is returned to the caller.
        TsUIOutGameMainManager_MySongs songs = SGT.UIOutGame.m_cUIOutGameMainManager.m_TsUIOutGameMainManager_MySong;
        // Toggles the tab on through the base manager's handler, the same way as a click.
        GameRun.Find<TsUIOutGameBaseManager>().OnUIEventToggleMySongs(true);
        run.Run(1);
        return songs;
    }

    public static TsUIMusicItemController[] Rows(this CUIListView view)
    {
        return view.m_scItemList.GetComponentsInChildren<TsUIMusicItemController>();
    }

    public static string[] Titles(this CUIListView view)
    {
        // A row whose go-to-store object is active reports "store". Other rows lose their [b],
        // [/b] and [-] tags and then their first 10 characters, which leaves the bare title the
        // tests compare.
        return view.Rows().Select(r => r.m_goTypeGoToStore.activeSelf ? "store" : r.m_labelTitle.text.Replace("[b]", "").Replace("[/b]", "").Replace("[-]", "").Substring(10)).ToArray();
    }

    public static TsUIMusicItemController Row(this CUIListView view, string title)
    {
        // Matches the first row whose label contains the text. First throws if no row matches,
        // which fails the test.
        return view.Rows().First(r => r.m_labelTitle.text.Contains(title));
    }

    /// <summary>Opens the song's select popup from the My Songs list.</summary>
    public static TsUIOutGamePopupManager_SelectMusic OpenSong(this GameRun run, string title)
    {
        // Opens the My Songs tab again each time, then presses Play on the row. The popup is
        // looked up after one more run step.
        run.OpenMySongs().m_listViewMusicList_MySongs.Row(title).OnUIEventPlay();
        run.Run(1);
        return GameRun.Find<TsUIOutGamePopupManager_SelectMusic>();
    }

    public static bool Shown(GameObject go) { return go.activeInHierarchy; }

    public static T Field<T>(object o, string name)
    {
        // Reads an instance field, public or not, by reflection. If the field name is not found,
        // GetField returns null and the call throws.
        return (T)o.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(o);
    }

    /// <summary>The clip the song preview plays.</summary>
    public static AudioClip Preview()
    {
        AudioSource source = Field<AudioSource>(SGT.Sound, "m_asPreListening");
        // Gives null unless the preview source is playing, so callers that poll with ?.name keep
        // waiting until the clip starts.
        return source != null && source.isPlaying ? source.clip : null;
    }

    /// <summary>Whether the video player of that movie type (TsVideoManagerSGT.eMovieType) is shown with a video loaded.</summary>
    public static bool Playing(string movieType)
    {
        // A player counts only if its parent object is named after the movie type and its state is
        // READY.
        return Object.FindObjectsOfType(typeof(MediaPlayerCtrl)).Cast<MediaPlayerCtrl>()
            .Any(p => p.transform.parent.name == movieType && p.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.READY);
    }

    /// <summary>The text of the open Ok / OkCancel popup.</summary>
    public static string PopupText<T>() where T : TsUIOutGamePopupManager_Base
    {
        T popup = GameRun.Find<T>();
        // Returns null when no such popup is open. Otherwise it joins the text of every label
        // under the popup with spaces.
        return popup == null ? null : string.Join(" ", popup.GetComponentsInChildren<UILabel>().Select(l => l.text));
    }
}

/// <summary>My Songs: the owned and favourite lists, sorting, favourites, opening, downloading a song and the store row.</summary>
public class MySongsTests
{
    /// <summary>
    /// Five songs: 101 to 104 are owned with purchase types 0 or 1, 105 is not owned, and 103 is
    /// the only bookmark. 103 is bought with AD_GP and 104 has link type 0.
    /// </summary>
    static GameRun Catalogue()
    {
        return new GameRun().SignInAnswers(registered: true)
            .Song(101, "song101", "Alpha").Song(102, "song102", "Bravo").Song(103, "song103", "Charlie", buy: "AD_GP")
            .Song(104, "song104", "Delta", link: 0).Song(105, "song105", "Echo")
            .Owned(string.Join(",", Songs.Score(103, 0), Songs.Score(101, 1), Songs.Score(102, 0), Songs.Score(104, 1)), "103");
    }

    [Fact]
    public void OwnedSongsFollowTheirBuyTypeOfflineNeedTheFileAndTheSelectionComesBack()
    {
        using (GameRun run = Catalogue())
        {
            // Only song101's files are on the device. The offline check below depends on this.
            run.OnDevice("song101").ToMenu();
            CUIListView list = run.OpenMySongs().m_listViewMusicList_MySongs;
            // Of the four owned songs, only Alpha and Charlie are listed, followed by the store
            // row.
            Assert.Equal(new[] { "Alpha", "Charlie", "store" }, list.Titles());

            list.Row("Alpha").OnUIEventPlay();
            run.Run(1);
            // Cancelling the popup after choosing Alpha leaves Alpha as the selection.
            GameRun.Find<TsUIOutGamePopupManager_SelectMusic>().OnUIEventCancel();
            TsUIOutGameMainManager_MySongs songs = GameRun.Find<TsUIOutGameMainManager_MySongs>();
            songs.OnUIEventClick_Favorite();
            // Switching to Favourites and back must keep the selection marker on Alpha and off
            // Charlie.
            songs.OnUIEventClick_MySongs();
            Assert.True(Songs.Shown(list.Row("Alpha").m_goSelected));
            Assert.False(Songs.Shown(list.Row("Charlie").m_goSelected));

            run.Stop();
            // Offline, Charlie drops out and only the song with files on the device is listed.
            run.StartOffline();
            Assert.Equal(new[] { "Alpha", "store" }, run.OpenMySongs().m_listViewMusicList_MySongs.Titles());
        }
    }

    [Fact]
    public void FavouritesListsTheBookmarkedSongs()
    {
        using (GameRun run = Catalogue())
        {
            TsUIOutGameMainManager_MySongs songs = run.ToMenu().OpenMySongs();
            songs.OnUIEventClick_Favorite();
            Assert.Equal(new[] { "Charlie", "store" }, songs.m_listViewMusicList_Favorite.Titles());
            // The Favourites tab hides Alpha completely and shows Charlie once. Alpha's label
            // comes back when the tab switches to My Songs.
            Assert.DoesNotContain(GameRun.Labels(), l => l.Contains("Alpha"));
            Assert.Single(GameRun.Labels(), l => l.Contains("Charlie"));
            songs.OnUIEventClick_MySongs();
            Assert.Contains(GameRun.Labels(), l => l.Contains("Alpha"));
        }
    }

    [Fact]
    public void TheSortButtonReordersTheListAndKeepsTheChoice()
    {
        // This second Owned call sets a login answer with only 101 and 103, and the lists below
        // expect exactly Alpha and Charlie.
        using (GameRun run = Catalogue().Owned(string.Join(",", Songs.Score(101, 1), Songs.Score(103, 0))))
        {
            TsUIOutGameMainManager_MySongs songs = run.ToMenu().OpenMySongs();
            TsUIMusicSortController sort = songs.GetComponentInChildren<TsUIMusicSortController>();

            // Each press moves to the next sort. The first press shows DOWNLOAD and orders Charlie
            // before Alpha.
            sort.OnUIEventChangeSort();
            Assert.Equal("DOWNLOAD", sort.m_labelSortType.text);
            Assert.Equal(new[] { "Charlie", "Alpha", "store" }, songs.m_listViewMusicList_MySongs.Titles());
            sort.OnUIEventChangeSort();
            Assert.Equal("TITLE", sort.m_labelSortType.text);
            Assert.Equal(new[] { "Alpha", "Charlie", "store" }, songs.m_listViewMusicList_MySongs.Titles());
            // The third press orders Charlie before Alpha again.
            sort.OnUIEventChangeSort();
            Assert.Equal(new[] { "Charlie", "Alpha", "store" }, songs.m_listViewMusicList_MySongs.Titles());

            run.Stop();
            run.Start();
            Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
            // After a restart, the last sort chosen, title descending, is loaded back.
            Assert.Equal(eMusicSortType.Title_DescendingOrder, SGT.Global.MusicSortType);
        }
    }

    [Fact]
    public void MarkingAFavouriteSendsTheBookmarksAndUnmarkingDropsTheRow()
    {
        using (GameRun run = Catalogue())
        {
            TsUIOutGameMainManager_MySongs songs = run.ToMenu().OpenMySongs();
            songs.m_listViewMusicList_MySongs.Row("Alpha").OnUIEventClickFavorite(true);
            // Waits until the favourite renewal flag is cleared, then checks that the sent
            // bookmark has Flag 1 for 101.
            Assert.True(run.RunUntil(() => !SGT.Data.Load_Renewal(TsDataManagerSGT.eKey.Key_Renewal_Favorite)));
            Assert.Contains(run.Received<user.setBookmark>("user.setBookmark").Data.Bookmark_list, b => b.Music_idx == 101 && b.Flag == 1);
            Assert.True(SGT.Table.GetTable<UserMusicTable>().GetUserMusicData(101).bFavorite);

            songs.OnUIEventClick_Favorite();
            Assert.Equal(new[] { "Charlie", "Alpha", "store" }, songs.m_listViewMusicList_Favorite.Titles());
            // Unmarking removes the row from the Favourites list at once. A second setBookmark
            // call then carries Flag 0.
            songs.m_listViewMusicList_Favorite.Row("Alpha").OnUIEventClickFavorite(false);
            Assert.Equal(new[] { "Charlie", "store" }, songs.m_listViewMusicList_Favorite.Titles());
            Assert.True(run.RunUntil(() => run.Calls().Count(c => c == "user.setBookmark") == 2));
            Assert.Contains(run.Received<user.setBookmark>("user.setBookmark").Data.Bookmark_list, b => b.Music_idx == 101 && b.Flag == 0);
        }
    }

    [Fact]
    public void OpeningASongShowsItsPopupWithThePreviewAndTheMusicVideo()
    {
        // Movie 1 gives the song its own music video.
        using (GameRun run = new GameRun().SignInAnswers(registered: true).Song(101, "song101", "Alpha", movie: 1).Owned(Songs.Score(101, 1)))
        {
            run.OnDevice("song101", bga: true).ToMenu();
            TsUIOutGamePopupManager_SelectMusic popup = run.OpenSong("Alpha");
            Assert.Contains("Alpha", popup.m_labelTitle.text);
            // The popup holds the same item data object as the global selection.
            Assert.Same(Songs.Field<TsMusicItemData>(popup, "m_cMusicItemData"), SGT.Global.MusicItemData);
            Assert.True(run.RunUntil(() => Songs.Preview()?.name == "_pre_song101"));
            Assert.True(run.RunUntil(() => Songs.Playing("OutGame_MusicSelectBG")));
            // The video is already on the device, so the BGA download button stays hidden.
            Assert.False(Songs.Shown(popup.m_goDownloadBGA));
            Assert.True(Songs.Shown(popup.m_goButton_Credit_Play));
        }
    }

    [Fact]
    public void DownloadingASongFetchesItsFilesAndMarksItNewUntilItIsOpened()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true).Song(101, "song101", "Alpha", version: 3).Owned(Songs.Score(101, 1)))
        {
            // The files are only on the server and nothing is on the device, so the row starts
            // with its download button.
            run.SongFiles("song101").ToMenu();
            CUIListView list = run.OpenMySongs().m_listViewMusicList_MySongs;
            TsUIMusicItemController row = list.Row("Alpha");
            Assert.True(Songs.Shown(row.m_buttonDownload.gameObject));

            row.OnUIEventDownload();
            // Polls until the Playable button shows, passing 20 as RunUntil's second argument.
            Assert.True(run.RunUntil(() => Songs.Shown(row.m_buttonPlayable.gameObject), 20));
            foreach (string file in new[] { "song101.ab", "_pre_song101.ab", "_img_song101.ab", "_wideimg_song101.ab" })
                Assert.True(File.Exists(run.DevicePath("song101", file)), file);
            // The version file takes the catalogue's version, 3, not OnDevice's default.
            Assert.Equal("3", File.ReadAllText(run.DevicePath("song101", "version")));
            Assert.True(SGT.Table.GetTable<UserMusicTable>().GetUserMusicData(101).bHasMusicFile);
            Assert.True(Songs.Shown(row.m_goNew));

            run.Run(1);
            // Pressing Play clears both the row's New marker and the song's new status.
            row.OnUIEventPlay();
            Assert.False(Songs.Shown(row.m_goNew));
            Assert.False(SGT.Table.GetTable<MusicTable>().GetMusicData(101).bMySongNewStatus);
            Assert.True(run.RunUntil(() => Songs.Preview()?.name == "_pre_song101"));
        }
    }

    [Fact]
    public void TheStoreRowOpensTheStore()
    {
        using (GameRun run = Catalogue())
        {
            // The store list answer is set before the run reaches the menu.
            run.Answer("main.newStoreList", "{ \"Data\": {} }");
            // The store row is the last row of the list.
            run.ToMenu().OpenMySongs().m_listViewMusicList_MySongs.Rows().Last().OnUIEventGoToStore();
            Assert.True(run.RunUntil(() => GameRun.Find<TsUIOutGameStoreManager2>() != null));
            Assert.Contains("main.newStoreList", run.Calls());
        }
    }
}
