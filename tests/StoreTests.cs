/*
 * Builds a fake shop and drives the out-game store through its purchase, download and play flows.
 * The Shop extension methods add table rows, canned server answers and downloadable files to a
 * GameRun before it starts. ToStore comes last in each chain because it starts the run, signs in
 * as a registered player and waits at the main menu. Each test then opens a store screen, taps
 * labels or calls UI handlers, and checks the popups, the requests recorded by run.Received and
 * run.Calls, the user tables and the files on the device.
 */
using System;
using System.Linq;
using Xunit;

/// <summary>Data of the store's tests: songs, their bundles, a package with the store notice that features it, the item lists.</summary>
static class Shop
{
    /// <summary>A downloadable song of the bundled tables, sold by its buy type.</summary>
    public static GameRun StoreSong(this GameRun run, int idx, string title, string buy, int price = 0)
    {
        string cdn = "song" + idx;
        run.Rows("Music", $"INSERT INTO \"Music\" (i_MusicIndex, i_PurchaseLinkType, s_GoodsBuyType, i_MusicLoadType, f_Price, i_MusicVersion, s_CDNPath, s_MusicTrackType, s_NoteFileType, s_ProductType, s_IAPID, s_Thumbnail) VALUES ({idx}, 1, '{buy}', 1, {price}, 1, '{cdn}', '', '', '', 'iap.{cdn}', '{cdn}');");
        return run.Rows("MusicInfo", $"INSERT INTO \"EN\" VALUES ({idx}, '{title}', 'Artist {idx}', '', '', 'About {title}');");
    }

    /// <summary>A package (store type 100) of these songs, and the store notice that features it.</summary>
    public static GameRun StorePackage(this GameRun run, string title, int price, params int[] songs)
    {
        // Store_list is an object keyed by position: songs 501 and 502 give "0": { "Music_idx":
        // 501 }, "1": { "Music_idx": 502 }. The doubled braces are literal braces in the
        // interpolated strings.
        string list = string.Join(", ", songs.Select((s, i) => $"\"{i}\": {{ \"Music_idx\": {s} }}"));
        // The package always has Store_idx 0 and Product_id 7007, which the purchase tests check
        // in the checkBuyProduct and buyPackage requests.
        run.Answer("main.newStoreList", $"{{ \"Data\": {{ \"0\": {{ \"Store_idx\": 0, \"Store_type\": 100, \"Buy_type\": 2, \"Price\": {price}, \"Prev_price\": {price}, \"Title\": \"{title}\", \"Sub_title\": \"{songs.Length} songs\", \"Img_url\": \"pack7\", " +
            $"\"Store_list\": {{ {list} }}, \"Product_data\": {{ \"Product_id\": 7007, \"Main_desc\": \"All of {title}\" }} }} }} }}");
        return run.Answer("store.storeNotice", "{ \"Data\": [ { \"Main_desc\": \"Big sale\", \"Sub_desc\": \"This week only\", \"Product_id_aos\": 0, \"Product_id_ios\": 0, \"Front_img_url\": \"front\", \"Back_img_url\": \"back\" } ] }");
    }

    /// <summary>A bundle: a zip of named assets.</summary>
    public static byte[] Zip(params string[] names)
    {
        var m = new System.IO.MemoryStream();
        using (var z = new System.IO.Compression.ZipArchive(m, System.IO.Compression.ZipArchiveMode.Create))
            foreach (string n in names)
                using (var w = z.CreateEntry(n).Open()) w.Write(Wav, 0, Wav.Length);
        // The archive is written out when the using block disposes it, so ToArray runs only
        // afterwards; a closed MemoryStream still returns its bytes.
        return m.ToArray();
    }

    /// <summary>
    /// The same bytes go into every entry Zip writes, whatever the entry's name.
    /// </summary>
    static readonly byte[] Wav = Convert.FromBase64String("UklGRiQAAABXQVZFZm10IBAAAAABAAEAQB8AAIA+AAACABAAZGF0YQAAAAA=");

    /// <summary>The song's four bundles (chart, preview, cover, wide cover) and their manifests where the store downloads them.</summary>
    public static GameRun StoreFiles(this GameRun run, int idx)
    {
        string cdn = "song" + idx;
        foreach (string part in new[] { "", "_pre_", "_img_", "_wideimg_" })
        {
            // For song 501 this makes AssetBundles/Windows/music/song501/song501.ab, then
            // _pre_song501.ab, _img_song501.ab and _wideimg_song501.ab.
            string path = $"AssetBundles/Windows/music/{cdn}/{part}{cdn}.ab";
            // Only the preview bundle holds a .wav entry; the other three hold .bytes. Each bundle
            // also gets a .manifest whose text is v1.
            run.CdnFile(path, Zip(part + cdn + (part == "_pre_" ? ".wav" : ".bytes")));
            run.CdnFile(path + ".manifest", System.Text.Encoding.UTF8.GetBytes("v1"));
        }
        run.CdnFile("AssetBundles/Windows/Windows", Zip("AssetBundleManifest"));
        // Besides the platform manifest bundle, a second copy of the preview is served under
        // Windows/music, without the AssetBundles prefix.
        return run.CdnFile($"Windows/music/{cdn}/_pre_{cdn}.ab", Zip($"_pre_{cdn}.wav"));
    }

    /// <summary>The item lists the patch step asks for: the CP products (the first with a bonus), then the credit products (bought with CP and MP).</summary>
    public static GameRun StoreItems(this GameRun run)
    {
        // The bonus answer gives Bonus1 10, which the CP tab test waits to see as +10.
        run.Answer("user.getDiamondBonus", "{ \"Data\": { \"Bonus1\": 10 } }");
        // itemStoreList answers with an array of two lists. The first holds the CP product 100 CP
        // (Idx 1, Item_type 2). The second holds the credit products 21 and 22 (Item_type 5), with
        // Buy_type 2 and 3.
        return run.Answer("store.itemStoreList", "[ { \"Data\": [ { \"Idx\": 1, \"Item_type\": 2, \"Buy_type\": 0, \"Item_value\": 100, \"Price\": 1.99, \"Title_en\": \"100 CP\", \"Aos_pp_product_id\": \"cp100\", \"Ios_pp_product_id\": \"cp100\" } ] }, " +
            "{ \"Data\": [ { \"Idx\": 21, \"Item_type\": 5, \"Buy_type\": 2, \"Item_value\": 10, \"Price\": 3, \"Title_en\": \"Ten Credits\" }, { \"Idx\": 22, \"Item_type\": 5, \"Buy_type\": 3, \"Item_value\": 5, \"Price\": 50, \"Title_en\": \"Five Credits\" } ] } ]");
    }

    /// <summary>The song's bundles already on the device, as a download leaves them.</summary>
    public static GameRun StoreFilesOnDevice(this GameRun run, int idx)
    {
        // The bundles are written straight into persistent/AssetBundles/music/songN under the run
        // folder, without the CDN. Every entry here is .bytes, the preview included.
        string dir = System.IO.Path.Combine(run.Folder, "persistent", "AssetBundles", "music", "song" + idx);
        System.IO.Directory.CreateDirectory(dir);
        foreach (string part in new[] { "", "_pre_", "_img_", "_wideimg_" })
            System.IO.File.WriteAllBytes(System.IO.Path.Combine(dir, part + "song" + idx + ".ab"), Zip(part + "song" + idx + ".bytes"));
        return run;
    }

    /// <summary>The songs as the account owns them (bought with CP), in user.userLogin's Score.</summary>
    public static string Bought(params int[] songs)
    {
        // Returns a fragment, not a whole object: Bought(501, 502) gives "501": { "Music_idx":
        // 501, "Purchase_type": 2 }, "502": { ... }. ToStore places it between the braces of
        // Score.
        return string.Join(", ", songs.Select(i => $"\"{i}\": {{ \"Music_idx\": {i}, \"Purchase_type\": 2 }}"));
    }

    /// <summary>Reaches the main menu as a registered player who owns these songs (Bought).</summary>
    public static GameRun ToStore(this GameRun run, string owned = "")
    {
        // Call this after all other setup, since it starts the run.
        run.SignInAnswers(registered: true);
        string login = System.IO.Path.Combine(run.ServerData, "api", "user.userLogin.json");
        // The user.userLogin answer file that SignInAnswers leaves under ServerData/api gets its
        // empty Score object filled with the owned songs. With the default empty string, Score
        // stays {}. If the file has no exact "Score": {} text, Replace changes nothing and the
        // account owns no songs.
        System.IO.File.WriteAllText(login, System.IO.File.ReadAllText(login).Replace("\"Score\": {}", "\"Score\": {" + owned + "}"));
        run.Start();
        Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
        // The run goes on one more second after the menu appears before the test acts.
        run.Run(1);
        return run;
    }
}

public class StoreTests
{
    /// <summary>
    /// Two songs and a package of both: 501 Blue Sky sold for 30 CP, 502 Red Moon for 40 GP, in
    /// Summer Pack priced 50.
    /// </summary>
    static GameRun Shop1() { return new GameRun().StoreSong(501, "Blue Sky", "CP", 30).StoreFiles(501).StoreSong(502, "Red Moon", "GP", 40).StoreFiles(502).StorePackage("Summer Pack", 50, 501, 502); }

    /// <summary>Opens the store's package tab and taps the package: its detail lists the songs.</summary>
    static void OpenPackage(GameRun run, string title)
    {
        SGT.UIOutGame.OpenStore(TsUIOutGameStoreManager2.eMenu.Package);
        // Waits until the package title exists as a label before tapping it.
        Assert.True(run.RunUntil(() => GameRun.Labels().Contains(title)));
        GameRun.TapLabel(title, "OnClick");
        run.Run(1);
    }

    /// <summary>Opens a song's store detail from the package's song list.</summary>
    static TsUIOutGamePopupManager_StoreMusic_Detail Detail(GameRun run, string song)
    {
        GameRun.TapLabel(song, "OnUIEventShowDetail");
        run.Run(1);
        return GameRun.Find<TsUIOutGamePopupManager_StoreMusic_Detail>();
    }

    /// <summary>
    /// The popup manager whose purchase, OK and cancel popups the tests check and confirm.
    /// </summary>
    static TsUIOutGamePopupManager Popups { get { return SGT.UIOutGame.m_cTsUIOutGamePopupManager; } }

    /// <summary>
    /// activeInHierarchy counts an object as shown only when it and all its parents are active.
    /// </summary>
    static bool Shown(UnityEngine.GameObject go) { return go.activeInHierarchy; }

    /// <summary>
    /// Null when the user table has no entry for the song, as the failed CP purchase test expects.
    /// </summary>
    static UserMusicData Owned(int idx) { return SGT.Table.GetTable<UserMusicTable>().GetUserMusicData(idx); }

    static TsUIOutGameStoreManager_Package_Detail PackageDetail() { return GameRun.Find<TsUIOutGameStoreManager_Package_Detail>(); }

    [Fact]
    public void TheStoreSwitchesTabsWithTheMusicFadedOut()
    {
        using (GameRun run = new GameRun().ToStore())
        {
            // The volume is read before the store opens and is expected back after it closes.
            // Opening the store fades the menu music to zero.
            float volume = SGT.Sound.GetVolumeToAudioResource(eSoundType.SoundMainBGM);
            Assert.True(volume > 0f);
            SGT.UIOutGame.OpenStore();
            Assert.True(run.RunUntil(() => GameRun.Find<TsUIStoreTab_Home>() != null));
            run.Run(1);
            Assert.Equal(0f, SGT.Sound.GetVolumeToAudioResource(eSoundType.SoundMainBGM));

            TsUIOutGameStoreManager2 store = GameRun.Find<TsUIOutGameStoreManager2>();
            store.OnUIEventAvatar(true);
            Assert.NotNull(GameRun.Find<TsUIStoreTab_Avatar>());
            // Switching to the avatar tab removes the home tab rather than hiding it, so Find
            // gives null.
            Assert.Null(GameRun.Find<TsUIStoreTab_Home>());
            store.OnUIEventClose();
            run.Run(1);
            Assert.False(SGT.UIOutGame.IsActivePanel(ePanelOutGame.Store));
            Assert.Equal(volume, SGT.Sound.GetVolumeToAudioResource(eSoundType.SoundMainBGM));
        }
    }

    [Fact]
    public void TheStoreHomeFeaturesThePackageOfAStoreNotice()
    {
        using (GameRun run = Shop1().ToStore())
        {
            SGT.UIOutGame.OpenStore();
            // Big sale and This week only come from the storeNotice answer; the featured package
            // comes from newStoreList.
            Assert.True(run.RunUntil(() => GameRun.Labels().Contains("Big sale")));
            Assert.Contains("This week only", GameRun.Labels());
            Assert.Contains("Summer Pack", GameRun.Labels());
            GameRun.Find<TsUIStoreTab_Home>().OnMessageDetail();
            run.Run(1);
            // The title label wraps the package name in [b] markup.
            Assert.Equal("[b]Summer Pack[/b]", PackageDetail().m_labelTitle.text);
            Assert.Contains("All of Summer Pack", GameRun.Labels());
            Assert.Contains("Blue Sky", GameRun.Labels());
        }
    }

    [Fact]
    public void PackagesAreListedByPackageAndBySong()
    {
        using (GameRun run = Shop1().ToStore())
        {
            OpenPackage(run, "Summer Pack");
            Assert.Equal("[b]Summer Pack[/b]", PackageDetail().m_labelTitle.text);
            Assert.Contains("Red Moon", GameRun.Labels());
            PackageDetail().OnUIEventClose();
            run.Run(1);
            Assert.Null(PackageDetail());

            // OnMessageViewType switches the package tab to a per-song list. Only active rows are
            // counted, giving one row for each of the package's two songs.
            GameRun.Find<TsUIStoreTab_Package>().OnMessageViewType();
            run.Run(1);
            var rows = UnityEngine.Object.FindObjectsOfType(typeof(TsUIStorePackageItem)).Cast<TsUIStorePackageItem>().Where(r => r.gameObject.activeInHierarchy).ToArray();
            Assert.Equal(2, rows.Length);
            Assert.Contains("Blue Sky", GameRun.Labels());
            Assert.Contains("Red Moon", GameRun.Labels());
        }
    }

    [Fact]
    public void APackageIsBoughtAfterTheOwnershipCheckAndConfirm()
    {
        using (GameRun run = Shop1().ToStore())
        {
            // The order is checkBuyProduct, then the OK/cancel popup, then buyPackage after its
            // OK.
            run.Answer("user.checkBuyProduct", "{ \"Data\": { \"Is_owner\": 0 } }");
            run.Answer("user.buyPackage", "{ \"Data\": { \"U_gold\": 500, \"U_cp\": 0, \"U_credit\": 5, \"Music_data\": [ { \"Music_idx\": 501 }, { \"Music_idx\": 502 } ] } }");
            OpenPackage(run, "Summer Pack");
            PackageDetail().OnUIEventBuyPackage();
            Assert.True(run.RunUntil(() => Shown(Popups.m_cTsUIOutGamePopupManager_OkCancel_Store.gameObject)));
            // The product id goes to checkBuyProduct as the string "7007" but to buyPackage as the
            // number 7007.
            Assert.Equal("7007", run.Received<user.checkBuyProduct>("user.checkBuyProduct").Data.Product_id);
            Popups.m_cTsUIOutGamePopupManager_OkCancel_Store.OnUIEventOK();
            Assert.True(run.RunUntil(() => Shown(PackageDetail().m_goButton_DownloadAll)));
            Assert.Equal(7007, run.Received<user.buyPackage>("user.buyPackage").Data.Product_id);
            MusicTable music = SGT.Table.GetTable<MusicTable>();
            // Both songs of the package get the new-song mark, and the CP comes from the answer's
            // U_cp of 0.
            Assert.True(music.GetMusicData(501).bMySongNewStatus && music.GetMusicData(502).bMySongNewStatus);
            Assert.Equal(ePurchaseType.Purchased, Owned(502).purchaseType);
            Assert.Equal(0, SGT.Table.GetTable<UserInfoTable>().GetUserCP());
        }
    }

    [Fact]
    public void APackageWithoutEnoughCPOffersTheCPStore()
    {
        using (GameRun run = Shop1().ToStore())
        {
            run.Answer("user.checkBuyProduct", "{ \"Data\": { \"Is_owner\": 0 } }");
            // Error code 11 makes the cancel-purchase popup show the message. Its OK opens the CP
            // tab and closes the package detail.
            run.Answer("user.buyPackage", "{ \"Error\": { \"Code\": 11, \"Errmsg\": \"Not enough CP\" } }");
            OpenPackage(run, "Summer Pack");
            PackageDetail().OnUIEventBuyPackage();
            Assert.True(run.RunUntil(() => Shown(Popups.m_cTsUIOutGamePopupManager_OkCancel_Store.gameObject)));
            Popups.m_cTsUIOutGamePopupManager_OkCancel_Store.OnUIEventOK();
            Assert.True(run.RunUntil(() => Shown(Popups.m_cTsUIOutGamePopupManager_CancelPurchase_Store.gameObject)));
            Assert.Contains("Not enough CP", GameRun.Labels());
            Popups.m_cTsUIOutGamePopupManager_CancelPurchase_Store.OnUIEventOK();
            Assert.True(run.RunUntil(() => GameRun.Find<TsUIStoreTab_CP>() != null));
            Assert.Null(PackageDetail());
        }
    }

    [Fact]
    public void AnOwnedPackageIsRegisteredWithoutBuying()
    {
        using (GameRun run = Shop1().ToStore())
        {
            // Is_owner 1 skips buyPackage: a plain OK popup appears instead, and the songs are
            // still registered as Purchased.
            run.Answer("user.checkBuyProduct", "{ \"Data\": { \"Is_owner\": 1 } }");
            OpenPackage(run, "Summer Pack");
            PackageDetail().OnUIEventBuyPackage();
            Assert.True(run.RunUntil(() => Shown(Popups.m_cTsUIOutGamePopupManager_Ok_Store.gameObject)));
            Popups.m_cTsUIOutGamePopupManager_Ok_Store.OnUIEventOK();
            Assert.True(run.RunUntil(() => Shown(PackageDetail().m_goButton_DownloadAll)));
            Assert.DoesNotContain("user.buyPackage", run.Calls());
            Assert.Equal(ePurchaseType.Purchased, Owned(501).purchaseType);
        }
    }

    [Fact]
    public void AllSongsOfAnOwnedPackageAreDownloaded()
    {
        // Owning both songs makes the detail offer Download All. The wait limit is raised to 60
        // because both songs' bundles are fetched.
        using (GameRun run = Shop1().ToStore(Shop.Bought(501, 502)))
        {
            OpenPackage(run, "Summer Pack");
            PackageDetail().OnUIEventDownloadAll();
            Assert.True(run.RunUntil(() => Shown(PackageDetail().m_goButton_DownloadedAll), 60));
            Assert.True(SGT.File.ExistsMusicAllType("song501") && SGT.File.ExistsMusicAllType("song502"));
        }
    }

    [Fact]
    public void SongDetailShowsTheSongAndPlaysItsPreview()
    {
        using (GameRun run = Shop1().ToStore())
        {
            OpenPackage(run, "Summer Pack");
            var detail = Detail(run, "Blue Sky");
            Assert.Contains("About Blue Sky", GameRun.Labels());
            Assert.True(Shown(detail.m_goButtonBuy_CP));
            // Blue Sky is a CP song, so the CP buy button shows its price, 30.
            Assert.Equal("30", detail.m_labelBuyPrice_CP.text);

            detail.OnUIEventPlayPreListening();
            // The preview counts as playing when some AudioSource is playing a clip named
            // _pre_song501, after the preview bundle's name.
            Assert.True(run.RunUntil(() => UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.AudioSource)).Cast<UnityEngine.AudioSource>()
                .Any(a => a.isPlaying && a.clip != null && a.clip.name == "_pre_song501")));
            Assert.True(Shown(detail.m_goButton_PausePreListening));
        }
    }

    [Fact]
    public void AFreeSongIsRegisteredForADayAndDownloaded()
    {
        using (GameRun run = new GameRun().StoreSong(503, "Free Bird", "Free").StoreFiles(503).StorePackage("Free Pack", 0, 503).ToStore())
        {
            // The free song is registered through buyMusic rather than bought.
            run.Answer("user.buyMusic", "{ \"Data\": { \"Music\": { \"503\": { \"Music_idx\": 503 } } } }");
            OpenPackage(run, "Free Pack");
            var detail = Detail(run, "Free Bird");
            detail.OnUIEvent_Free();
            Assert.True(run.RunUntil(() => Shown(detail.m_goButtonPlay_AD)));
            var buy = run.Received<user.buyMusic>("user.buyMusic").Data;
            // The three request fields are compared as one array: type RegMusic, idx 503 and
            // purchase type Limit. Afterwards the detail offers the ad play button.
            Assert.Equal(new[] { (int)eBuyType.RegMusic, 503, (int)ePurchaseType.Limit }, new int[] { buy.Type, buy.Idx, buy.Purchase_type });
            Assert.Equal(ePurchaseType.Limit, Owned(503).purchaseType);
            Assert.True(SGT.File.ExistsMusicAllType("song503"));
        }
    }

    [Fact]
    public void ASongBoughtWithGPIsDownloadedAndThePriceIsTaken()
    {
        using (GameRun run = Shop1().ToStore())
        {
            // Red Moon costs 40 GP. The table takes gold 460 from this answer, and a GP purchase
            // is sent with purchase type Infinite.
            run.Answer("user.buyMusic", "{ \"Data\": { \"U_gold\": 460, \"U_cp\": 20, \"Music\": { \"502\": { \"Music_idx\": 502 } } } }");
            OpenPackage(run, "Summer Pack");
            var detail = Detail(run, "Red Moon");
            Assert.Equal("40", detail.m_labelBuyPrice_GP.text);
            detail.OnUIEvent_Buy_GP();
            Assert.True(run.RunUntil(() => Shown(detail.m_goButtonPlay)));
            Assert.Equal((int)ePurchaseType.Infinite, run.Received<user.buyMusic>("user.buyMusic").Data.Purchase_type);
            Assert.Equal(ePurchaseType.Infinite, Owned(502).purchaseType);
            Assert.Equal(460, SGT.Table.GetTable<UserInfoTable>().GetUserGP());
            Assert.True(SGT.File.ExistsMusicAllType("song502"));
        }
    }

    [Fact]
    public void ASongBoughtWithCPAsksFirstAndIsDownloaded()
    {
        using (GameRun run = Shop1().ToStore())
        {
            run.Answer("user.buyMusic", "{ \"Data\": { \"U_gold\": 500, \"U_cp\": 0, \"Music\": { \"501\": { \"Music_idx\": 501 } } } }");
            OpenPackage(run, "Summer Pack");
            var detail = Detail(run, "Blue Sky");
            // The CP purchase asks first: after one second no buyMusic has been sent, and only the
            // OK of the OK/cancel popup sends it.
            detail.OnUIEvent_Buy_IAP();
            run.Run(1);
            Assert.DoesNotContain("user.buyMusic", run.Calls());
            Popups.m_cTsUIOutGamePopupManager_OkCancel_Store.OnUIEventOK();
            Assert.True(run.RunUntil(() => Shown(detail.m_goButtonPlay)));
            Assert.Equal((int)ePurchaseType.Purchased, run.Received<user.buyMusic>("user.buyMusic").Data.Purchase_type);
            Assert.Equal(ePurchaseType.Purchased, Owned(501).purchaseType);
            Assert.Equal(0, SGT.Table.GetTable<UserInfoTable>().GetUserCP());
        }
    }

    [Fact]
    public void ASongWithoutEnoughCPOffersTheCPStore()
    {
        // StoreItems supplies the 100 CP label that the final wait looks for on the CP tab.
        using (GameRun run = Shop1().StoreItems().ToStore())
        {
            run.Answer("user.buyMusic", "{ \"Error\": { \"Code\": 11, \"Errmsg\": \"Not enough CP\" } }");
            OpenPackage(run, "Summer Pack");
            var detail = Detail(run, "Blue Sky");
            detail.OnUIEvent_Buy_CP();
            run.Run(1);
            Popups.m_cTsUIOutGamePopupManager_OkCancel_Store.OnUIEventOK();
            Assert.True(run.RunUntil(() => Shown(Popups.m_cTsUIOutGamePopupManager_CancelPurchase_Store.gameObject)));
            Assert.Contains("Not enough CP", GameRun.Labels());
            Popups.m_cTsUIOutGamePopupManager_CancelPurchase_Store.OnUIEventOK();
            // After the error the song detail is hidden, the package detail is gone, and no
            // ownership entry exists for 501.
            Assert.True(run.RunUntil(() => GameRun.Labels().Contains("100 CP") && !Shown(detail.gameObject)));
            Assert.Null(PackageDetail());
            Assert.Null(Owned(501));
        }
    }

    [Fact]
    public void AnOwnedSongIsDownloadedFromTheStore()
    {
        using (GameRun run = Shop1().ToStore(Shop.Bought(501)))
        {
            OpenPackage(run, "Summer Pack");
            var detail = Detail(run, "Blue Sky");
            // An owned song shows Download in place of the buy buttons.
            Assert.True(Shown(detail.m_goButtonDownload));
            detail.OnUIEvent_Download();
            Assert.True(run.RunUntil(() => Shown(detail.m_goButtonPlay)));
            Assert.True(SGT.File.ExistsMusicAllType("song501"));
            // The saved version is 1, the i_MusicVersion that StoreSong writes, and no purchase
            // request is sent.
            Assert.Equal(1, SGT.File.LoadMusicVersion("song501"));
            Assert.DoesNotContain("user.buyMusic", run.Calls());
        }
    }

    [Fact]
    public void ABoughtSongIsPlayedStraightFromTheStore()
    {
        // With the bundles already on the device, the detail shows Play at once.
        using (GameRun run = Shop1().StoreFilesOnDevice(501).ToStore(Shop.Bought(501)))
        {
            OpenPackage(run, "Summer Pack");
            var detail = Detail(run, "Blue Sky");
            Assert.True(Shown(detail.m_goButtonPlay));
            // Play closes the store and switches the out-game menu to My Songs with the
            // select-music popup. Its Play then starts the game scene with song 501.
            detail.OnUIEvent_Play();
            Assert.True(run.RunUntil(() => GameRun.Find<TsUIOutGamePopupManager_SelectMusic>() != null));
            Assert.False(SGT.UIOutGame.IsActivePanel(ePanelOutGame.Store));
            Assert.Equal(TsUIOutGameBaseManager.eMenu.MySongs, SGT.Global.eCurrentOutGameMenu);
            GameRun.Find<TsUIOutGamePopupManager_SelectMusic>().OnUIEventPlay();
            Assert.True(run.RunUntil(() => run.InScene(eScene.InGame)));
            Assert.Equal(501, SGT.Global.MusicItemData.m_iMusicIndex);
        }
    }

    [Fact]
    public void PromoLinksAreLogged()
    {
        using (GameRun run = Shop1().ToStore())
        {
            OpenPackage(run, "Summer Pack");
            Detail(run, "Blue Sky").OnUIEventOpenURL_Slot1();
            // The first promo slot logs a MoreGamesLog request, and the opened link appears in the
            // output log.
            Assert.True(run.RunUntil(() => run.Calls().Contains("user.MoreGamesLog")));
            run.Run(1);
            Assert.Equal(576, run.Received<user.MoreGamesLog>("user.MoreGamesLog").Data.App_id);
            Assert.Contains("OpenURL: https://store.example/apps/details?id=com.example.game.rhythmq", run.Output);
        }
    }

    static GameRun Avatars(GameRun run)
    {
        // Adds avatar 5 with 250 in its third column. 250 is also the U_gold of the buyAvatar
        // answer, so the tests tap the label 250 to open the purchase popup.
        run.Rows("AvatarList", "INSERT INTO \"AvatarList\" VALUES (5, 1, 250, 0, 0, 'avatar_5', 0);");
        return run.Answer("user.buyAvatar", "{ \"Data\": { \"Avatar_idx\": 5, \"U_gold\": 250, \"U_cp\": 20 } }");
    }

    [Fact]
    public void AnAvatarIsBoughtAndShown()
    {
        using (GameRun run = Avatars(new GameRun()).ToStore())
        {
            SGT.UIOutGame.OpenStore(TsUIOutGameStoreManager2.eMenu.Avatar);
            Assert.True(run.RunUntil(() => GameRun.Labels().Contains("250")));
            GameRun.TapLabel("250", "OnClick");
            run.Run(1);
            var purchase = Popups.m_cTsUIOutGamePopupManager_PurchaseAvatar;
            Assert.True(Shown(purchase.gameObject));
            purchase.OnUIEventOK();
            Assert.True(run.RunUntil(() => Shown(Popups.m_cTsUIOutGamePopupManager_GetAvatar.gameObject)));
            Assert.Equal(5, run.Received<user.buyAvatar>("user.buyAvatar").Data.Idx);
            Assert.True(SGT.Table.GetTable<UserAvatarTable>().ContainsKey(5));
            // After the purchase, the store's m_lableGPCount label shows 250, the answer's U_gold.
            Assert.Equal("250", GameRun.Find<TsUIOutGameStoreManager2>().GetComponentsInChildren<UILabel>().First(l => l.name == "m_lableGPCount").text);
            Popups.m_cTsUIOutGamePopupManager_GetAvatar.OnUIEventOK();
            run.Run(1);
            // Closing the get-avatar popup sends no second buyAvatar.
            Assert.Equal(1, run.Calls().Count(c => c == "user.buyAvatar"));
        }
    }

    [Fact]
    public void AnAvatarIsNotBoughtOffline()
    {
        using (GameRun run = Avatars(new GameRun()).ToStore())
        {
            SGT.UIOutGame.OpenStore(TsUIOutGameStoreManager2.eMenu.Avatar);
            Assert.True(run.RunUntil(() => GameRun.Labels().Contains("250")));
            GameRun.TapLabel("250", "OnClick");
            run.Run(1);
            // The network goes off between opening the purchase popup and pressing its OK, so the
            // store shows the plain OK popup with the Store_5000019 text key and sends no
            // buyAvatar.
            Player.Network(false);
            Popups.m_cTsUIOutGamePopupManager_PurchaseAvatar.OnUIEventOK();
            run.Run(1);
            Assert.True(Shown(Popups.m_cTsUIOutGamePopupManager_Ok.gameObject));
            Assert.Contains("Store_5000019", GameRun.Labels());
            Assert.DoesNotContain("user.buyAvatar", run.Calls());
        }
    }

    [Fact]
    public void CreditsAreBoughtWithCP()
    {
        using (GameRun run = new GameRun().StoreItems().ToStore())
        {
            run.Answer("user.buyItem", "{ \"Data\": { \"U_gold\": 500, \"U_cp\": 17, \"U_credit\": 15 } }");
            // Opening from the player info panel lands on the credit tab, which asks for the item
            // list with store type CREDIT.
            GameRun.Find<TsUIOutGameMyInfomationController>().OnUIEventOpenStore_Credit();
            Assert.True(run.RunUntil(() => GameRun.Labels().Contains("Ten Credits")));
            Assert.Contains("Five Credits", GameRun.Labels());
            Assert.Equal((short)TsApiServerSGT.eStoreListType.CREDIT, run.Received<store.itemStoreList>("store.itemStoreList").Data.Store_type);
            GameRun.TapLabel("Ten Credits", "OnClick");
            run.Run(1);
            Popups.m_cTsUIOutGamePopupManager_PurchaseItem.OnUIEventOK();
            Assert.True(run.RunUntil(() => Shown(Popups.m_cTsUIOutGamePopupManager_Ok_Store.gameObject)));
            // Ten Credits is idx 21. The credit of 15 comes from the answer and shows both in the
            // table and on a label.
            Assert.Equal(21, run.Received<user.buyItem>("user.buyItem").Data.Idx);
            Assert.Equal(15, SGT.Table.GetTable<UserInfoTable>().GetUserCredit());
            Assert.Contains("15", GameRun.Labels());
        }
    }

    [Fact]
    public void CreditsWithoutEnoughCPOfferTheCPStore()
    {
        using (GameRun run = new GameRun().StoreItems().ToStore())
        {
            run.Answer("user.buyItem", "{ \"Error\": { \"Code\": 11, \"Errmsg\": \"Not enough CP\" } }");
            // This time the credit tab is opened directly. The error leads through the
            // cancel-purchase popup to the CP tab, which lists 100 CP.
            SGT.UIOutGame.OpenStore(TsUIOutGameStoreManager2.eMenu.Credit);
            Assert.True(run.RunUntil(() => GameRun.Labels().Contains("Ten Credits")));
            GameRun.TapLabel("Ten Credits", "OnClick");
            run.Run(1);
            Popups.m_cTsUIOutGamePopupManager_PurchaseItem.OnUIEventOK();
            Assert.True(run.RunUntil(() => Shown(Popups.m_cTsUIOutGamePopupManager_CancelPurchase_Store.gameObject)));
            Popups.m_cTsUIOutGamePopupManager_CancelPurchase_Store.OnUIEventOK();
            Assert.True(run.RunUntil(() => GameRun.Find<TsUIStoreTab_CP>() != null && GameRun.Labels().Contains("100 CP")));
        }
    }

    [Fact]
    public void CPBoughtWithMoneyIsRefusedByThePaymentService()
    {
        using (GameRun run = new GameRun().StoreItems().ToStore())
        {
            GameRun.Find<TsUIOutGameMyInfomationController>().OnUIEventOpenStore_CP();
            Assert.True(run.RunUntil(() => GameRun.Labels().Contains("+10")));
            // Tapping 100 CP goes to the payment service, which refuses here. An OK popup shows
            // Store_Purchase_Failed, getDiamondBonus is asked for a second time, no itemPurchase
            // is sent, and CP stays at 20.
            GameRun.TapLabel("100 CP", "OnClick");
            Assert.True(run.RunUntil(() => Shown(Popups.m_cTsUIOutGamePopupManager_Ok_Store.gameObject)));
            Assert.Contains("Store_Purchase_Failed", GameRun.Labels());
            Assert.True(run.RunUntil(() => run.Calls().Count(c => c == "user.getDiamondBonus") == 2));
            Assert.DoesNotContain("user.itemPurchase", run.Calls());
            Assert.Equal(20, SGT.Table.GetTable<UserInfoTable>().GetUserCP());
        }
    }

    [Fact]
    public void AnUnfinishedCPPurchaseIsFinishedAfterLogin()
    {
        using (GameRun run = new GameRun().StoreItems().ToStore())
        {
            run.Answer("user.getUnpaidUserCpList", "{ \"Data\": [ { \"OrderId\": \"ord-8\", \"ProductId\": \"1\" }, { \"OrderId\": \"ord-9\", \"ProductId\": \"1\" } ] }");
            run.Answer("user.itemPurchase", "{ \"Data\": { \"Item_type\": 2, \"Item_value\": 100 } }");
            // Right at the menu no unpaid-order request has been sent yet, so the test waits up to
            // 15 for the finishing itemPurchase.
            Assert.DoesNotContain("user.getUnpaidUserCpList", run.Calls());
            Assert.True(run.RunUntil(() => run.Calls().Contains("user.itemPurchase"), 15));
            run.Run(1);
            Assert.Equal("ord-9", run.Received<user.itemPurchase>("user.itemPurchase").Data.Developer_payload);
            // Two orders are listed and the recorded request carries ord-9. The resulting 120 is
            // 20 plus one Item_value of 100.
            Assert.Equal(120, SGT.Table.GetTable<UserInfoTable>().GetUserCP());
        }
    }
}
