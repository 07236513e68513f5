/*
 * Tests the main menu screen. Each test signs in a registered player through GameRun and seeds SQL
 * rows, API answers and CDN files. It then enters the menu with Menu.Enter and calls the screen's
 * UI handlers, checking scenes, panels, labels, sent requests and the run's output. Menu builds
 * the shared pieces: SystemString rows, zipped asset bundles whose entries are empty, and the
 * label check. OpenEvent chains the event-mode answers and downloads from which the event popup
 * tests start. Opened URLs are checked through "OpenURL:" lines in run.Output, and quitting
 * through EngineLoop.Quit.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Reaching the main menu, and what the main tests share: system strings and server bundles.</summary>
public static class Menu
{
    /// <summary>Starts a registered account's run and waits for the main menu.</summary>
    public static GameRun Enter(GameRun run)
    {
        // Same steps as MenuRun.Reach: start, wait for OutGame, then one more second of frames.
        run.Start();
        Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
        run.Run(1);
        return run;
    }

    /// <summary>A SystemString row (English and Japanese) for the table of that name.</summary>
    public static string Text(eSystemStringType id, string text)
    {
        // Only the English and Japanese columns are filled. The statement ends in a semicolon, so
        // several can be joined into one Rows call, as the tour test does.
        return "INSERT INTO SystemString (i_StringID, s_EN, s_JA) VALUES (" + (int)id + ", '" + text + "', '" + text + "');";
    }

    /// <summary>An asset bundle file: a zip of named (blank) assets.</summary>
    public static byte[] Bundle(params string[] assets)
    {
        // The archive is opened with leaveOpen, so disposing it, which writes its entries and
        // central directory, leaves the memory stream usable. ToArray runs only after that
        // dispose, so the bytes form a complete zip. Each entry has a name and no content.
        MemoryStream ms = new MemoryStream();
        using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            foreach (string asset in assets) zip.CreateEntry(asset);
        return ms.ToArray();
    }

    public static bool Shows(string text) { return GameRun.Labels().Any(l => l.Contains(text)); }
}

/// <summary>The main screen: notices, the tour and event mode, the back key and the menu bar.</summary>
public class MainMenuTests
{
    /// <summary>
    /// The server time lies between the start and end times, 300000 after the start, so the event
    /// counts as running. Idx 4 is what the rewards request must carry, and My_rank and My_score
    /// are expected as "30TH" and "12,345".
    /// </summary>
    const string Event = @"{ ""Data"": { ""Idx"": 4, ""Title"": ""Spring"", ""Movie"": ""ev4"", ""Img1"": ""ev4a"", ""Desc_en"": ""Play spring songs"",
        ""Start_time"": 1700000000, ""End_time"": 1700600000, ""Server_time"": 1700300000, ""Utc"": 9, ""My_rank"": 30, ""My_score"": 12345 } }";

    /// <summary>The event popup, after its movie is downloaded (the patch step saw no event).</summary>
    static TsUIOutGamePopupManager_EventMode_Main OpenEvent(GameRun run)
    {
        // The three items answer three getEventMain requests in turn. The first two have an empty
        // title, so neither the patch step nor the first tap finds an event; only the third
        // returns it.
        run.Answer("eventMode.getEventMain", "[ { \"Data\": { \"Title\": \"\" } }, { \"Data\": { \"Title\": \"\" } }, " + Event + " ]");
        // The event's movie and first image bundle are on the CDN, so the download confirmed below
        // can finish.
        run.CdnFile("AssetBundles/Windows/movie/ev4.mp4", new byte[1000]).CdnFile("Windows/eventmode/ev4a.ab", Menu.Bundle("ev4a"));
        Menu.Enter(run);
        TsUIOutGameMainManager_Main main = GameRun.Find<TsUIOutGameMainManager_Main>();
        // The first tap must open no popup. The second gets the event and asks with an OK/Cancel
        // popup to download its files, and after OK the event popup appears.
        main.OnUIEventOpenEventMode();
        run.Run(1);
        Assert.Null(GameRun.Find<TsUIOutGamePopupManager_OkCancel>());
        main.OnUIEventOpenEventMode();
        Assert.True(run.RunUntil(() => GameRun.Find<TsUIOutGamePopupManager_OkCancel>() != null));
        GameRun.Find<TsUIOutGamePopupManager_OkCancel>().OnUIEventOK();
        Assert.True(run.RunUntil(() => GameRun.Find<TsUIOutGamePopupManager_EventMode_Main>() != null));
        return GameRun.Find<TsUIOutGamePopupManager_EventMode_Main>();
    }

    [Fact]
    public void TheMenuOpensOnTheMainTabAndRemindsALoggedInGuestOnce()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            run.Rows("SystemString", Menu.Text(eSystemStringType.Network_Recommend_Login_PlayGame, "Log in to keep your records"));
            // The platform variable is set to Android for this run. The finally block sets
            // WindowsPlayer again, so later tests in the same process see that value whatever
            // happens here.
            System.Environment.SetEnvironmentVariable("GAME_PLATFORM", "Android");
            try
            {
                run.Start();
                ((TestBase)Player.Add("TestBase")).Login();
                Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
                Assert.True(SGT.UIOutGame.m_cUIOutGameMainManager.m_TsUIOutGameMainManager_Main.gameObject.activeInHierarchy);
                Assert.Equal(ePanelOutGame.Main, SGT.UIOutGame.CurrentMode);
                Assert.True(Menu.Shows("Log in to keep your records"));
                Assert.True(SGT.Data.Load_NotifyGuestLogin());
            }
            finally { System.Environment.SetEnvironmentVariable("GAME_PLATFORM", "WindowsPlayer"); }
        }
    }

    [Fact]
    public void NoticeBannersTurnAndLeadToALinkAPanelOrTheStore()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            // Of four notice rows, the last has its final column 0, and only three banners appear.
            // Row 1 links a URL and has a texture bundle, row 2 names the Settings panel, and row
            // 3 the store.
            run.Rows("Notice", "INSERT INTO Notice VALUES (1, 'n1', 'https://news.example/a', 'n1', 1), (2, 'n2', 'Settings', '', 1), (3, 'n3', 'AppStore_TWC', '', 1), (4, 'n4', '', '', 0);");
            run.CdnFile("Windows/notice/n1.ab", Menu.Bundle("n1"));
            Menu.Enter(run);
            TsUIOutGameMainManager_Main main = GameRun.Find<TsUIOutGameMainManager_Main>();
            var banners = main.m_UIGrid.GetChildList();
            // Index of the banner the centring control holds in the middle.
            System.Func<int> shown = () => banners.IndexOf(main.m_UICenterOnChild.centeredObject.transform);
            Assert.Equal(3, banners.Count);
            Assert.True(run.RunUntil(() => banners[0].GetComponent<TsUINoticeItemController>().m_textureNotice_Online.mainTexture?.name == "n1"));
            // Next moves from 0 to 1. Two Prev steps go from 1 to 0 and then wrap to 2. After 10.1
            // seconds untouched, the carousel has moved on by itself and wrapped back to 0.
            main.OnUIEventNext();
            Assert.Equal(1, shown());
            main.OnUIEventPrev();
            main.OnUIEventPrev();
            Assert.Equal(2, shown());
            run.Run(10.1f);
            Assert.Equal(0, shown());

            banners[0].GetComponent<TsUINoticeItemController>().OnUIEventClick();
            Assert.Contains("OpenURL: https://news.example/a", run.Output);
            // Banners are reached by object name, with #2 and #3 picking the second and third
            // clones.
            Player.Tap("m_pfNoticeItem(Clone)#2", "OnUIEventClick", null, true);
            Assert.True(SGT.UIOutGame.IsActivePanel(ePanelOutGame.Settings));
            Player.Tap("m_pfNoticeItem(Clone)#3", "OnUIEventClick", null, true);
            run.Run(0.1f);
            // The store banner opens a store address, and the test also expects the game to quit.
            Assert.Contains("OpenURL: https://play.google.com/store/apps/details", run.Output);
            Assert.True(EngineLoop.Quit);
        }
    }

    [Fact]
    public void TheOfflineBannerGoesBackToModeSelect()
    {
        using (GameRun run = new GameRun())
        {
            // An offline start shows the banner's mode-select button. Confirming its popup returns
            // to the SelectMode scene.
            run.StartOffline();
            GameRun.Find<TsUINoticeItemController>().OnUIEventGoToSelectMode();
            Assert.True(run.RunUntil(() => GameRun.Find<TsUIOutGamePopupManager_OkCancel>() != null));
            GameRun.Find<TsUIOutGamePopupManager_OkCancel>().OnUIEventOK();
            Assert.True(run.RunUntil(() => run.InScene(eScene.SelectMode)));
        }
    }

    [Fact]
    public void TheTourDownloadsItsMoviesThenEntersWhenASeasonRuns()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            // The intro and background movies are 3000 and 2000 bytes, 5000 in all, which the
            // confirmation text is expected to show as "5 KB".
            run.Rows("DefaultSetting", "INSERT INTO DefaultSetting (i_Index, s_TourIntroMovieURL, s_TourBGMovieURL) VALUES (0, 'tour_intro', 'tour_bg');");
            run.Rows("SystemString", Menu.Text(eSystemStringType.OutGame_4000104, "Download {0} KB?") + Menu.Text(eSystemStringType.Tour_POPUP_Data_NOTOUR, "No tour now"));
            // The first tourMain answer has an empty Mode and leads to "No tour now" once the
            // movies are saved. The second has Mode REAL and enters the Tour scene after main.main
            // has loaded album 7.
            run.Answer("tour.tourMain", "[ { \"Data\": { \"Mode\": \"\" } }, { \"Data\": { \"Mode\": \"REAL\" } } ]");
            run.Answer("main.main", "{ \"Data\": { \"GameInfo\": { \"Album_list\": [ { \"Album_idx\": 7, \"Country\": \"jp\" } ], \"Music_list\": [], \"Album_language\": {}, \"Music_language\": {} } } }");
            run.CdnFile("AssetBundles/Windows/movie/tour_intro.mp4", new byte[3000]).CdnFile("AssetBundles/Windows/movie/tour_bg.mp4", new byte[2000]);
            Menu.Enter(run);
            TsUIOutGameMainManager_Main main = GameRun.Find<TsUIOutGameMainManager_Main>();
            main.OnUIEventChampionsTour();
            Assert.True(Menu.Shows("Download 5 KB?"));
            GameRun.Find<TsUIOutGamePopupManager_OkCancel>().OnUIEventOK();
            Assert.True(run.RunUntil(() => Menu.Shows("No tour now")));
            Assert.True(SGT.File.ExistsFile("tour_bg", eAssetBundleType.movie));
            GameRun.Find<TsUIOutGamePopupManager_Ok>().OnUIEventOK();

            main.OnUIEventChampionsTour();
            Assert.True(run.RunUntil(() => run.InScene(eScene.Tour)));
            Assert.NotNull(SGT.Table.GetTable<AlbumTable>().GetAlbumData(7));
            // Exactly two tourMain calls, one per tap, then a single main.main, in that order.
            Assert.Equal(new[] { "tour.tourMain", "tour.tourMain", "main.main" }, run.Calls().Where(c => c.StartsWith("tour.") || c == "main.main"));
        }
    }

    [Fact]
    public void EventModeOpensOnlyWhileAnEventRuns()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            TsUIOutGamePopupManager_EventMode_Main popup = OpenEvent(run);
            run.Run(1);
            // Rank 30 is expected as "30TH" and score 12345 with a thousands separator. The term
            // label is checked only by how it starts.
            Assert.Equal(new[] { "[b]Play spring songs[/b]", "[b]30TH[/b]", "[b]12,345[/b]" }, new[] { popup.m_labelDescription.text, popup.m_labelMyRanking.text, popup.m_labelMyPoint.text });
            Assert.StartsWith("[b]2023.11.15 07:13 ~ 2023.11.22 05:53", popup.m_labelTerm.text);
            Assert.Equal("ev4a", popup.m_textureEvent_1.mainTexture.name);
        }
    }

    [Fact]
    public void EventRankingShowsMyNeighboursAndTheTop100()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            // Two answers: the first, for the opening request, lists three players around my rank;
            // the second, for the Top100 button, lists two.
            run.Answer("eventMode.getEventRank", "[ { \"Data\": [ { \"Rank\": 29 }, { \"Rank\": 30 }, { \"Rank\": 31 } ] }, { \"Data\": [ { \"Rank\": 1 }, { \"Rank\": 2 } ] } ]");
            OpenEvent(run).OnUIEvent_EventRank();
            Assert.True(run.RunUntil(() => GameRun.Find<TsUIOutGamePopupManager_EventMode_Ranking>()?.OnGetItemCount() == 3));
            TsUIOutGamePopupManager_EventMode_Ranking ranking = GameRun.Find<TsUIOutGamePopupManager_EventMode_Ranking>();
            ranking.OnUIEventClick_Top100();
            Assert.True(run.RunUntil(() => ranking.OnGetItemCount() == 2));
            eventMode.getEventRank[] asked;
            // The API server fills Received while the game runs, so it is read under its lock. The
            // opening request must ask for ranks 10 to 50, and the Top100 request for 1 to 100.
            lock (run.Api.Received) asked = run.Api.Received.Where(kv => kv.Key == "eventMode.getEventRank").Select(kv => (eventMode.getEventRank)kv.Value).ToArray();
            Assert.Equal(new long[] { 10, 50, 1, 100 }, asked.SelectMany(r => new[] { r.Data.Start_rank, r.Data.End_rank }));
        }
    }

    [Fact]
    public void EventRewardsListPointAndRankRewards()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            // One point reward and two rank rewards. The request must name event 4, the Idx of the
            // event answer.
            run.Answer("eventMode.eventRewardList", "{ \"Data\": { \"Reward_list\": [ {} ], \"Rank_reward_list\": [ {}, {} ] } }");
            OpenEvent(run).OnUIEvent_EventRewards();
            Assert.True(run.RunUntil(() => GameRun.Find<TsUIOutGamePopupManager_EventMode_Rewards>()?.OnGetItemCount_RankRewards() == 2));
            Assert.Equal(1, GameRun.Find<TsUIOutGamePopupManager_EventMode_Rewards>().OnGetItemCount_PointRewards());
            Assert.Equal(4, run.Received<eventMode.eventRewardList>("eventMode.eventRewardList").Data.Event_idx);
        }
    }

    [Fact]
    public void ThePreviousEventOpensItsPage()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            // The previous-event button must open the URL stored in DefaultSetting.
            run.Rows("DefaultSetting", "INSERT INTO DefaultSetting (i_Index, s_PrevEventURL) VALUES (0, 'https://events.example/prev');");
            OpenEvent(run).OnUIEvent_PrevEvent();
            Assert.Contains("OpenURL: https://events.example/prev", run.Output);
        }
    }

    [Fact]
    public void TheBackKeyAsksBeforeQuitting()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            run.Rows("SystemString", Menu.Text(eSystemStringType.Common_Exit, "Quit the game?"));
            Menu.Enter(run);
            // A notice popup is up when the menu opens. The first Escape closes it without asking
            // to quit; only the second brings up the quit question, and its OK sets
            // EngineLoop.Quit.
            Assert.NotNull(GameRun.Find<TsUIOutGamePopupManager_Notice>());
            Player.Key("Escape");
            run.Run(1);
            Assert.Null(GameRun.Find<TsUIOutGamePopupManager_Notice>());
            Assert.False(Menu.Shows("Quit the game?"));
            Player.Key("Escape");
            run.Run(1);
            Assert.True(Menu.Shows("Quit the game?"));
            GameRun.Find<TsUIOutGamePopupManager_OkCancel>().OnUIEventOK();
            run.Run(0.1f);
            Assert.True(EngineLoop.Quit);
        }
    }

    [Fact]
    public void TheMenuBarOpensEachTabAndPanel()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            // Answers for the multiplay tab and the post box, both of which this test opens.
            run.Answer("multi.getServerList", "{ \"Data\": { \"User_data\": { \"U_mp\": 0 } } }");
            run.Answer("post.getPost", "{ \"Data\": { \"Server_time\": 1700000000 } }");
            Menu.Enter(run);
            TsUIOutGameManagerSGT ui = SGT.UIOutGame;
            TsUIOutGameMainManager tabs = ui.m_cUIOutGameMainManager;
            (System.Action open, MonoBehaviour tab)[] menu =
            {
                (() => ui.OpenMySongs(), tabs.m_TsUIOutGameMainManager_MySong),
                (() => ui.OpenRanking(), tabs.m_TsUIOutGameMainManager_Ranking),
                (() => ui.OpenCollection(), tabs.m_TsUIOutGameMainManager_Collection),
                (() => ui.OpenMultiPlay(), tabs.m_TsUIOutGameMainManager_MultiPlay),
            };
            // Each tab must become active and must hide the Main tab.
            foreach (var (open, tab) in menu)
            {
                open();
                Assert.True(run.RunUntil(() => tab.gameObject.activeInHierarchy));
                Assert.False(tabs.m_TsUIOutGameMainManager_Main.gameObject.activeInHierarchy);
            }
            (System.Action open, ePanelOutGame panel)[] panels =
            {
                (() => ui.OpenStore(), ePanelOutGame.Store), (() => ui.OnUIEventSettings(), ePanelOutGame.Settings),
                (() => ui.OpenPostBox(), ePanelOutGame.PostBox), (() => ui.OpenMoreGames(), ePanelOutGame.MoreGames),
            };
            // Panels are opened one after another without closing the previous one, and each must
            // become the active panel.
            foreach (var (open, panel) in panels)
            {
                open();
                Assert.True(run.RunUntil(() => ui.IsActivePanel(panel)));
            }
            // The blog button must open the URL held by the main manager.
            ui.OpenBlog();
            Assert.Contains("OpenURL: " + tabs.BlogURL, run.Output);
            // Requests of screens opened one after another may reach the server in either order.
            Assert.Equal(new[] { "main.moreGames", "main.newStoreList", "multi.getServerList", "post.getPost", "rank.getRankMain", "store.storeNotice", "user.getProfile", "user.getProfileMusic" },
                run.Calls().SkipWhile(c => c != "rank.getRankMain").Where(c => c != "user.getUnpaidUserCpList").OrderBy(c => c, System.StringComparer.Ordinal));
        }
    }
}
