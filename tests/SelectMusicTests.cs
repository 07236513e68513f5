using System.IO;
using System.Linq;
using Xunit;

/// <summary>The song-select popup: difficulty, speed, toggles, the ways to play, buying, updating, the music video, the EXTRA pattern and the ranking.</summary>
public class SelectMusicTests
{
    /// <summary>One song of the account with its files on the device (buy type and purchase type as given).</summary>
    static GameRun Account(string buy = "GP", int purchase = 1, int gp = 500, int version = 1, int extra = 0, int movie = 0)
    {
        // The arguments pass unchanged into the song's setup, its owned score and the account's
        // GP, and the tests compare against those numbers. For example, gp 150 with a 100 GP
        // charge is expected to leave 50.
        return new GameRun().SignInAnswers(registered: true).Song(201, "song201", "Foxtrot", buy: buy, version: version, extra: extra, movie: movie)
            .Owned(Songs.Score(201, purchase), gp: gp).OnDevice("song201");
    }

    /// <summary>
    /// Appends one DefaultSetting row at index 0. The values string must hold three SQL literals in
    /// the order f_ADRate, i_ADSkipCount, i_SubtractGP, so "0, 0, 100" means a zero ad rate, no
    /// skip count and a charge of 100 GP.
    /// </summary>
    static GameRun Settings(GameRun run, string values)
    {
        return run.Rows("DefaultSetting", "INSERT INTO DefaultSetting (i_Index, f_ADRate, i_ADSkipCount, i_SubtractGP) VALUES (0, " + values + ");");
    }

    /// <summary>
    /// Reads the main UI's private m_panelWaiting object. It is true while that overlay is active
    /// in the hierarchy, which is how the tests tell a request still pending from one that has
    /// finished.
    /// </summary>
    static bool Waiting() { return Songs.Field<UnityEngine.GameObject>(SGT.UIMain, "m_panelWaiting").activeInHierarchy; }

    /// <summary>
    /// Find returns null when no active popup of type T exists, so this throws unless the popup is
    /// already open; callers use it right after the action that opens it, or after RunUntil has
    /// seen its text.
    /// </summary>
    static void Ok<T>() where T : TsUIOutGamePopupManager_Base { GameRun.Find<T>().OnUIEventOK(); }

    [Fact]
    public void DifficultyFallsBackFromAnUnownedExtraLockedOnesTellAndMissionsAreAskedOncePerDay()
    {
        // Song 201's score includes its extra pattern and song 202's does not. Both songs have an
        // extra pattern on the server, so only Golf shows the locked case.
        using (GameRun run = new GameRun().SignInAnswers(registered: true).Song(201, "song201", "Foxtrot", extra: 1).Song(202, "song202", "Golf", extra: 1)
            .Owned(Songs.Score(201, 1, extra: 1) + "," + Songs.Score(202, 1)))
        {
            // The same mission answer is returned to every request. Only the difficulty the game
            // sends is checked, through Received.
            run.Answer("user.challengeMissionList", @"{ ""Data"": { ""Music_idx"": 201, ""Difficulty"": 1, ""Mission_list"": { ""1"": { ""Rank"": 1, ""Id"": ""r1"", ""Nick"": ""Rival"", ""Country"": ""JP"", ""Score"": 900000 } } } }");
            TsUIOutGamePopupManager_SelectMusic popup = run.ToMenu().OpenSong("Foxtrot");
            Assert.True(run.RunUntil(() => SGT.Table.GetTable<ChallengeMissionListTable>().ContainsChallengeMissionData(eDifficulty.BASIC, 201)));
            // The day of the last mission request is saved as the local date in yyyy-MM-dd form.
            // That saved date is what limits requests to once per day.
            Assert.Equal(System.DateTime.Now.ToString("yyyy-MM-dd"), SGT.Data.Load_UpdateChallengeMissionListDay());
            popup.OnUIEvent_Select_Basic(true);
            run.Run(1);
            // Choosing Basic again on the same day must not send a second request, so exactly one
            // call is on record after a second of frames.
            Assert.Single(run.Calls(), c => c == "user.challengeMissionList");
            popup.OnUIEvent_Select_Extra(true);
            Assert.True(popup.m_toggleExtra.value);
            // The toggle changes at once, but the request for the Extra missions only arrives over
            // later frames. The test therefore waits for the count of calls to reach 2.
            Assert.True(run.RunUntil(() => run.Calls().Count(c => c == "user.challengeMissionList") == 2));
            // For the EXTRA difficulty the game sends the number 4 in the request.
            Assert.Equal(4, run.Received<user.challengeMissionList>("user.challengeMissionList").Data.Difficulty);

            popup.OnUIEventCancel();
            popup = run.OpenSong("Golf");
            // Extra was the last difficulty chosen, but Golf's extra pattern is not owned. The
            // popup falls back to LEGEND and shows the Extra button inactive, and tapping that
            // button brings up the locked notice.
            Assert.Equal(eDifficulty.LEGEND, SGT.Global.Difficulty);
            Assert.True(popup.m_toggleLegend.value);
            Assert.True(Songs.Shown(popup.m_goExtra_InActive));
            popup.OnUIEventExtraLocked();
            Assert.True(Songs.Shown(popup.m_goNotice_Locked));
        }
    }

    [Fact]
    public void NoteSpeedWrapsBetweenOneAndThree()
    {
        using (GameRun run = Account())
        {
            TsUIOutGamePopupManager_SelectMusic popup = run.ToMenu().OpenSong("Foxtrot");
            // The label holds the speed in bold markup with one decimal place.
            Assert.Equal("[b]X1.0[/b]", popup.m_labelNoteSpeed.text);
            popup.OnUIEvent_SubtractNoteSpeed();
            // Stepping down from X1.0 wraps to X3.0, and the increase handler then wraps X3.0 back
            // to X1.0, so the range is closed at both ends.
            Assert.Equal("[b]X3.0[/b]", popup.m_labelNoteSpeed.text);
            popup.OnUIEvent_IncreaseNoteSpeed();
            Assert.Equal("[b]X1.0[/b]", popup.m_labelNoteSpeed.text);
            popup.OnUIEvent_AddNoteSpeed();
            Assert.Equal("[b]X1.1[/b]", popup.m_labelNoteSpeed.text);
            // Adding steps by 0.1 and the new speed is saved at once. The check allows 3 decimal
            // places because 1.1f is not exact in binary.
            Assert.Equal(1.1f, SGT.Data.Load_NoteSpeed(), 3);
        }
    }

    [Fact]
    public void MirrorChallengeAndCreditTogglesAreSavedAndTheCreditOneSwitchesThePlayButton()
    {
        using (GameRun run = Account())
        {
            TsUIOutGamePopupManager_SelectMusic popup = run.ToMenu().OpenSong("Foxtrot");
            // The credit toggle starts on for this account, so the credit play button is the one
            // shown.
            Assert.True(Songs.Shown(popup.m_goButton_Credit_Play));
            Player.Set(popup.m_toggleMirror.gameObject, "true");
            Player.Set(popup.m_toggleChallenge.gameObject, "false");
            // Player.Set drives each toggle as a user would. Each value is read straight back from
            // saved data, so a change is stored the moment it is made.
            Player.Set(popup.m_toggleCredit.gameObject, "false");
            Assert.True(SGT.Data.Load_UseMirror());
            Assert.False(SGT.Data.Load_UseChallenge());
            Assert.False(SGT.Data.Load_UseCredit());
            Assert.True(Songs.Shown(popup.m_goButton_Play));
            Assert.False(Songs.Shown(popup.m_goButton_Credit_Play));
        }
    }

    [Fact]
    public void PlayEntersTheGameWithTheChosenDifficulty()
    {
        using (GameRun run = Account())
        {
            TsUIOutGamePopupManager_SelectMusic popup = run.ToMenu().OpenSong("Foxtrot");
            // With credit off the plain play path is taken, and the bridge flag checked at the end
            // stays false.
            Player.Set(popup.m_toggleCredit.gameObject, "false");
            popup.OnUIEvent_Select_Pro(true);
            popup.OnUIEventPlay();
            Assert.True(run.RunUntil(() => run.InScene(eScene.InGame)));
            Assert.Equal(eDifficulty.PRO, SGT.Global.MusicItemData.m_eDifficulty);
            Assert.Equal(201, SGT.Global.MusicItemData.m_iMusicIndex);
            // The first entry into the game after install sets the saved play count to 1.
            Assert.Equal(1, SGT.Data.Load_PlayTimeAfterInstall());
            Assert.False(SGT.Global.InGameBridge.UseCredit_InGame_Single);
        }
    }

    [Fact]
    public void PlayWithACreditUsesItFirstAndAnErrorTurnsTheWaitingOverlayOff()
    {
        using (GameRun run = Account())
        {
            // The first useCredit request fails with code 5 and the second succeeds.
            run.Answer("user.useCredit", @"[ { ""Error"": { ""Code"": 5, ""Errmsg"": ""no credit"" } }, { ""Data"": { ""U_credit"": 4 } } ]");
            TsUIOutGamePopupManager_SelectMusic popup = run.ToMenu().OpenSong("Foxtrot");
            popup.OnUIEventPlay_UseCredit();
            Assert.True(run.RunUntil(() => run.Calls().Contains("user.useCredit")));
            run.Run(1);
            Assert.False(run.InScene(eScene.InGame));
            // After the error the game stays out of play and the waiting overlay is off again, so
            // the popup can be used once more.
            Assert.False(Waiting());

            popup.OnUIEventPlay_UseCredit();
            Assert.True(run.RunUntil(() => run.InScene(eScene.InGame)));
            // The request sends one credit. The flag on the in-game bridge records that this play
            // was paid with a credit.
            Assert.Equal(1, run.Received<user.useCredit>("user.useCredit").Data.Credit);
            Assert.True(SGT.Global.InGameBridge.UseCredit_InGame_Single);
        }
    }

    [Fact]
    public void PayingGPSubtractsItBeforePlayingAndAFailedSubtractIsLackOfGP()
    {
        // The song is not purchased and is played for GP. The account has 150 GP and the setting
        // charges 100.
        using (GameRun run = Settings(Account(buy: "AD_GP", purchase: 0, gp: 150), "0, 0, 100"))
        {
            run.Answer("user.subtractUserGP", @"[ { ""Error"": { ""Code"": 3, ""Errmsg"": ""no"" } }, { ""Data"": { ""Gp"": 50 } } ]");
            TsUIOutGamePopupManager_SelectMusic popup = run.ToMenu().OpenSong("Foxtrot");
            Player.Set(popup.m_toggleCredit.gameObject, "false");
            Assert.True(Songs.Shown(popup.m_goButton_Play_AD));
            // The charge is shown negated from the settings row: i_SubtractGP 100 becomes "-100".
            Assert.Equal("[b]-100[/b]", popup.m_labelSubGP.text);

            popup.OnUIEventPlaySubGP();
            // The first subtract answer is an error with code 3, which the popup reports as lack
            // of GP through the Store_Lack_GP text.
            Assert.True(run.RunUntil(() => Songs.PopupText<TsUIOutGamePopupManager_Ok>()?.Contains("Store_Lack_GP") == true));
            Ok<TsUIOutGamePopupManager_Ok>();
            popup.OnUIEventPlaySubGP();
            Assert.True(run.RunUntil(() => run.InScene(eScene.InGame)));
            Assert.Equal(100, run.Received<user.subtractUserGP>("user.subtractUserGP").Data.Gp);
            // The request carries the charge of 100, and the remaining GP of 50 is taken from the
            // answer's Gp member (150 - 100 agrees).
            Assert.Equal(50, SGT.Table.UserInfo.GetUserGP());
        }
    }

    [Fact]
    public void TooLittleGPForAPaidPlayIsRefusedWithoutAsking()
    {
        using (GameRun run = Settings(Account(buy: "AD_GP", purchase: 0, gp: 50), "0, 0, 100"))
        {
            TsUIOutGamePopupManager_SelectMusic popup = run.ToMenu().OpenSong("Foxtrot");
            popup.OnUIEventPlaySubGP();
            run.Run(1);
            // With 50 GP against a charge of 100 the popup refuses on the client side: the
            // lack-of-GP message appears and no subtract request is sent.
            Assert.Contains("Store_Lack_GP", Songs.PopupText<TsUIOutGamePopupManager_Ok>());
            Assert.DoesNotContain("user.subtractUserGP", run.Calls());
        }
    }

    [Fact]
    public void AnAdPlayWithoutAnAdServiceWaitsForever()
    {
        // An ad rate of 1.0 sends this play down the ad path.
        using (GameRun run = Settings(Account(buy: "AD_GP", purchase: 0), "1.0, 0, 100"))
        {
            TsUIOutGamePopupManager_SelectMusic popup = run.ToMenu().OpenSong("Foxtrot");
            popup.OnUIEventPlayAD();
            run.Run(5);
            Assert.True(Waiting());
            Assert.False(run.InScene(eScene.InGame));
            // With no ad service in this run, five seconds of game time pass with the overlay
            // still up, no scene change and the play count still 0.
            Assert.Equal(0, SGT.Data.Load_PlayTimeAfterInstall());
        }
    }

    [Fact]
    public void BuyingWithGPOwnsTheSongForGood()
    {
        using (GameRun run = Account(buy: "AD_GP", purchase: 0))
        {
            run.Answer("user.buyMusic", @"{ ""Data"": { ""U_gold"": 400, ""U_cp"": 20, ""Music"": { ""201"": { ""Music_idx"": 201 } } } }");
            TsUIOutGamePopupManager_SelectMusic popup = run.ToMenu().OpenSong("Foxtrot");
            Assert.True(Songs.Shown(popup.m_goButton_BuyGP));
            popup.OnUIEventBuyGP();
            // Buying asks first; the confirmation text carries the Store_5000025 key.
            Assert.Contains("Store_5000025", Songs.PopupText<TsUIOutGamePopupManager_OkCancel>());
            Ok<TsUIOutGamePopupManager_OkCancel>();
            Assert.True(run.RunUntil(() => Songs.PopupText<TsUIOutGamePopupManager_Ok>()?.Contains("Store_Purchase_Complete") == true));
            user.buyMusicDataInfo sent = run.Received<user.buyMusic>("user.buyMusic").Data;
            // The request carries type 1, song 201 and purchase type 1. A GP purchase is stored as
            // Infinite and the buy button hides.
            Assert.Equal((1, 201, 1), (sent.Type, sent.Idx, sent.Purchase_type));
            Assert.Equal(ePurchaseType.Infinite, SGT.Table.GetTable<UserMusicTable>().GetPurchaseType(201));
            // The new GP comes from U_gold in the answer, not from a subtraction on the client.
            Assert.Equal(400, SGT.Table.UserInfo.GetUserGP());
            Assert.False(Songs.Shown(popup.m_goButton_BuyGP));
        }
    }

    [Fact]
    public void BuyingWithCPOwnsTheSongAndCode11OffersTheCPStore()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true).Song(201, "song201", "Foxtrot", buy: "AD_CP").Song(202, "song202", "Golf", buy: "AD_CP")
            .Owned(Songs.Score(201, 0) + "," + Songs.Score(202, 0)).OnDevice("song201").OnDevice("song202"))
        {
            // The first purchase succeeds and leaves 10 CP. The second answer, code 11, is what
            // the Golf purchase receives.
            run.Answer("user.buyMusic", @"[ { ""Data"": { ""U_gold"": 500, ""U_cp"": 10, ""Music"": { ""201"": { ""Music_idx"": 201 } } } }, { ""Error"": { ""Code"": 11, ""Errmsg"": ""more CP needed"" } } ]");
            run.Answer("main.newStoreList", "{ \"Data\": {} }");
            TsUIOutGamePopupManager_SelectMusic popup = run.ToMenu().OpenSong("Foxtrot");
            popup.OnUIEventBuyCP();
            Ok<TsUIOutGamePopupManager_OkCancel>();
            Assert.True(run.RunUntil(() => Songs.PopupText<TsUIOutGamePopupManager_Ok>()?.Contains("Store_Purchase_Complete") == true));
            // A CP purchase sends purchase type 2 and is stored as Purchased, not Infinite.
            Assert.Equal(2, run.Received<user.buyMusic>("user.buyMusic").Data.Purchase_type);
            Assert.Equal(ePurchaseType.Purchased, SGT.Table.GetTable<UserMusicTable>().GetPurchaseType(201));
            Assert.Equal(10, SGT.Table.UserInfo.GetUserCP());
            Ok<TsUIOutGamePopupManager_Ok>();
            popup.OnUIEventCancel();

            run.Run(1);
            popup = run.OpenSong("Golf");
            popup.OnUIEventBuyCP();
            Ok<TsUIOutGamePopupManager_OkCancel>();
            // The server's error message is shown in an OK/Cancel popup. Pressing OK opens the
            // store on its CP menu.
            Assert.True(run.RunUntil(() => Songs.PopupText<TsUIOutGamePopupManager_OkCancel>()?.Contains("more CP needed") == true));
            Ok<TsUIOutGamePopupManager_OkCancel>();
            Assert.True(run.RunUntil(() => GameRun.Find<TsUIOutGameStoreManager2>() != null));
            Assert.Equal(TsUIOutGameStoreManager2.eMenu.CP, SGT.Global.eCurrentStoreMenu);
            // Golf stays at Limit because the failed purchase changed nothing for it.
            Assert.Equal(ePurchaseType.Limit, SGT.Table.GetTable<UserMusicTable>().GetPurchaseType(202));
        }
    }

    [Fact]
    public void AnInAppBuyRegistersAnOwnedSongAndOtherwiseWaitsOnTheEmptyPurchase()
    {
        using (GameRun run = Account(buy: "AD_CP", purchase: 0))
        {
            // The first check answers that the product is not owned and the second that it is.
            run.Answer("user.checkBuyProduct", @"[ { ""Data"": { ""Is_owner"": 0 } }, { ""Data"": { ""Is_owner"": 1 } } ]");
            TsUIOutGamePopupManager_SelectMusic popup = run.ToMenu().OpenSong("Foxtrot");
            popup.OnUIEventBuyIAP();
            Ok<TsUIOutGamePopupManager_OkCancel>();
            Assert.True(run.RunUntil(() => run.Calls().Contains("user.checkBuyProduct")));
            run.Run(5);
            Assert.True(Waiting());
            // When the product is not owned the in-app flow goes on waiting with the overlay up,
            // and the song stays at Limit.
            Assert.Equal(ePurchaseType.Limit, SGT.Table.GetTable<UserMusicTable>().GetPurchaseType(201));

            popup.OnUIEventBuyIAP();
            Ok<TsUIOutGamePopupManager_OkCancel>();
            Assert.True(run.RunUntil(() => Songs.PopupText<TsUIOutGamePopupManager_Ok>()?.Contains("Store_Already_Purchased_Items") == true));
            Ok<TsUIOutGamePopupManager_Ok>();
            // The product id is the song index sent as a string. An owned answer shows the
            // already-purchased message and registers the song as Purchased.
            Assert.Equal("201", run.Received<user.checkBuyProduct>("user.checkBuyProduct").Data.Product_id);
            Assert.Equal(ePurchaseType.Purchased, SGT.Table.GetTable<UserMusicTable>().GetPurchaseType(201));
        }
    }

    [Fact]
    public void AnOldSongIsUpdatedBeforeItCanBePlayed()
    {
        // The server's version 2 against the device's files makes the popup show the Update button
        // in place of play.
        using (GameRun run = Account(version: 2))
        {
            TsUIOutGamePopupManager_SelectMusic popup = run.ToMenu().OpenSong("Foxtrot");
            Assert.True(Songs.Shown(popup.m_goButton_Update));
            popup.OnUIEventUpdate();
            // The update is given 20 seconds of game time. It ends when the play button returns.
            Assert.True(run.RunUntil(() => Songs.Shown(popup.m_goButton_Credit_Play), 20));
            // After the update the device folder holds the new version number and the bundle's
            // manifest.
            Assert.Equal("2", File.ReadAllText(run.DevicePath("song201", "version")));
            Assert.True(File.Exists(run.DevicePath("song201", "song201.ab.manifest")));
            Assert.False(Songs.Shown(popup.m_goButton_Update));
        }
    }

    [Fact]
    public void TheMusicVideoIsDownloadedOnceWhenMissing()
    {
        using (GameRun run = Account(movie: 1))
        {
            TsUIOutGamePopupManager_SelectMusic popup = run.ToMenu().OpenSong("Foxtrot");
            Assert.True(Songs.Shown(popup.m_goDownloadBGA));
            popup.OnUIEventDownloadBGA();
            Assert.NotNull(GameRun.Find<TsUIOutGamePopupManager_StoreMusic_DownloadAll_BGA>());
            Assert.True(run.RunUntil(() => GameRun.Find<TsUIOutGamePopupManager_StoreMusic_DownloadAll_BGA>() == null && !Songs.Shown(popup.m_goDownloadBGA)));
            // The downloaded video is written to the song's device folder with the 64 bytes the
            // server holds.
            Assert.Equal(64, new FileInfo(run.DevicePath("song201", "_bga_song201.mp4")).Length);

            run.Run(1.5f);
            // The file is now on the device, so pressing the button again opens no download popup.
            popup.OnUIEventDownloadBGA();
            run.Run(1);
            Assert.Null(GameRun.Find<TsUIOutGamePopupManager_StoreMusic_DownloadAll_BGA>());
        }
    }

    [Fact]
    public void TheMusicVideoDownloadNeedsTheNetworkAndASizeOnTheServer()
    {
        using (GameRun run = Account(movie: 1))
        {
            // The server's copy of the video is replaced with an empty file.
            run.CdnFile("AssetBundles/Windows/music/song201/_bga_song201.mp4", new byte[0]);
            TsUIOutGamePopupManager_SelectMusic popup = run.ToMenu().OpenSong("Foxtrot");
            Player.Network(false);
            popup.OnUIEventDownloadBGA();
            // With the network off the download shows the common network message instead of
            // starting.
            Assert.Contains("Network_Check_Network_Common", GameRun.Labels());
            GameRun.Find<TsUIMessageBoxManager>().OnUIEventCancel();

            Player.Network(true);
            run.Run(1.5f);
            popup.OnUIEventDownloadBGA();
            run.Run(1);
            Assert.Null(GameRun.Find<TsUIOutGamePopupManager_StoreMusic_DownloadAll_BGA>());
            // With the network back, a video of zero size on the server starts no download, and
            // the button stays shown because the file is still missing.
            Assert.True(Songs.Shown(popup.m_goDownloadBGA));
        }
    }

    [Fact]
    public void TheExtraPatternIsUnlocked()
    {
        using (GameRun run = Account(extra: 1))
        {
            run.Answer("user.buyExtraMode", "{ \"Data\": { \"Music_idx\": 201 } }");
            TsUIOutGamePopupManager_SelectMusic popup = run.ToMenu().OpenSong("Foxtrot");
            // The extra pattern is not yet owned, so it shows inactive until it is released.
            Assert.True(Songs.Shown(popup.m_goExtra_InActive));
            popup.OnUIEventBuyExtra();
            GameRun.Find<TsUIOutGamePopupManager_ReleaseExtraPattern>().OnUIEventReleaseExtraPattern();
            Assert.True(run.RunUntil(() => Songs.PopupText<TsUIOutGamePopupManager_Ok>()?.Contains("OutGame_4000093") == true));
            Assert.Equal(201, run.Received<user.buyExtraMode>("user.buyExtraMode").Data.Music_idx);
            Assert.True(SGT.Table.GetTable<UserMusicTable>().IsHaveExtra(201));
            Assert.True(Songs.Shown(popup.m_goExtra_Active));
            // After the release the game goes on to request the user's points.
            Assert.True(run.RunUntil(() => run.Calls().Contains("user.getAllPoint")));
        }
    }

    [Fact]
    public void TheRankingPopupShowsTheChosenDifficultysTopPlayers()
    {
        using (GameRun run = Account())
        {
            // There are three rank lists. Ace is only in Total_rank_list, while Cid and b2 are in
            // Rank_list2, and b2 has an empty nick.
            run.Answer("rank.getTotalMusicRank", @"{ ""Data"": [ { ""Music_idx"": 201, ""My_rank_list"": [ { ""Rank"": 7, ""Score"": 1000, ""Lowrank"": 9 }, { ""Rank"": 0 }, { ""Rank"": 0 } ],
                ""Total_rank_list"": [ { ""Rank"": 1, ""Id"": ""a1"", ""Nick"": ""Ace"", ""Country"": ""jp"", ""Score"": 990000 } ],
                ""Rank_list2"": [ { ""Rank"": 1, ""Id"": ""c1"", ""Nick"": ""Cid"", ""Country"": ""kr"", ""Score"": 970000 }, { ""Rank"": 2, ""Id"": ""b2"", ""Nick"": """", ""Country"": ""us"", ""Score"": 960000 } ] } ] }");
            run.ToMenu();
            TsUIOutGamePopupManager_SelectMusic popup = run.OpenSong("Foxtrot");
            popup.OnUIEvent_Select_Pro(true);
            popup.OnUIEventRanking();
            // With Pro chosen the popup shows the Rank_list2 players, not the total list. An empty
            // nick falls back to the id, so b2 is shown as "[b]b2[/b]".
            Assert.True(run.RunUntil(() => GameRun.Labels().Contains("[b]Cid[/b]")));
            Assert.Contains("[b]b2[/b]", GameRun.Labels());
            Assert.DoesNotContain("[b]Ace[/b]", GameRun.Labels());
            Assert.Equal(201, run.Received<rank.getTotalMusicRank>("rank.getTotalMusicRank").Data.Music_idx);
        }
    }
}
