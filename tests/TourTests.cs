/*
 * Tests for the Champions Tour screens that run the game against scripted server answers. The
 * static Tour helpers build a fixed season in JSON and prepare the device, file server and texts.
 * Enter signs in, reaches the main menu and registers the tour.tourMain answer before Reenter
 * opens the Tour scene, so the tour's first request finds that answer. Each TourTests case then
 * drives the UI through the shown controllers and checks the visible labels and the requests the
 * game sent.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// A Champions Tour season (idx 3): day 1 (track 11, song 101) ended yesterday, day 2 (track 12,
/// songs 102 and 103) is open for a day more; the player owns 101 and 102 and has them on the device,
/// 103 is on the file server. The Tour scene's arrays hold the slots its scene had.
/// </summary>
static class Tour
{
    /// <summary>
    /// Read again on every use, so the season start, its end and Server_time all follow the wall
    /// clock at the moment an answer is built.
    /// </summary>
    static long Now { get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

    /// <summary>
    /// Builds one member of Track_rank keyed by song index: difficulty1 gets the given score with
    /// medal 3, and difficulty2 and difficulty3 stay at zero. For example, Scores(102, 450)
    /// supplies the "450" the song popup test expects.
    /// </summary>
    static string Scores(int music, int basic)
    {
        return "\"" + music + "\": { \"My_score\": { \"difficulty1\": { \"Score\": " + basic + ", \"Medal\": 3 }, \"difficulty2\": { \"Score\": 0, \"Medal\": 0 }, \"difficulty3\": { \"Score\": 0, \"Medal\": 0 } } }";
    }

    /// <summary>
    /// My_rank is idx - 9, so track 11 ranks 2 and track 12 ranks 3. The browsing test expects
    /// these as "2ND" and "3RD".
    /// </summary>
    static string Track(int idx, string music, long start, long end, int open)
    {
        return "{ \"Idx\": " + idx + ", \"Music_idx\": \"" + music + "\", \"Open_flg\": " + open + ", \"My_rank\": " + (idx - 9) + ", \"Difficulty1\": 1, \"Difficulty2\": 1, \"Difficulty3\": 0, \"Start_time\": " + start + ", \"End_time\": " + end + " }";
    }

    /// <summary>The tour.tourMain answer: the season began <paramref name="begun"/> seconds ago.</summary>
    static string Main(string mode, long begun, int extra)
    {
        // A positive begun puts the start in the past, and a negative one puts it in the future.
        // With begun = -3 the season opens three seconds from now, which the countdown test waits
        // for.
        long start = Now - begun;
        // The extra song is appended to day 2's comma-separated music list, so with extra 7 it
        // reads "102,103,7".
        string more = extra > 0 ? "," + extra : "";
        // Day 1 runs from start to start + 1 day and is closed (Open_flg 0). Day 2 runs from start
        // + 1 day to start + 3 days and is open, and the season itself lasts 7 days. With the
        // default begun of 2 days the clock sits inside day 2 with one day left. With 8 days the
        // whole season has ended.
        return "{ \"Data\": { \"Mode\": \"" + mode + "\", \"Idx\": 3, \"Title\": \"Spring\", \"Utc\": 9, \"Start_time\": " + start + ", \"End_time\": " + (start + 7 * 86400) + ", \"Server_time\": " + Now + ", "
            + "\"Tour_track\": [ " + Track(11, "101", start, start + 86400, 0) + ", " + Track(12, "102,103" + more, start + 86400, start + 3 * 86400, 1) + " ], "
            + "\"Track_rank\": { " + Scores(101, 700) + ", " + Scores(102, 450) + ", " + Scores(103, 0) + (extra > 0 ? ", " + Scores(extra, 0) : "") + " }, "
            + "\"Tour_rank\": { \"My_rank\": { \"Rank\": 5, \"Score\": 12345, \"Medal\": [ 1, 2, 3, 4, 5 ] }, "
            + "\"Top_rank\": [ { \"Rank\": 2, \"Score\": 88888, \"U_id\": \"bee2\", \"U_nick\": \"\", \"U_country\": \"us\" }, { \"Rank\": 1, \"Score\": 99999, \"U_id\": \"ace1\", \"U_nick\": \"Ace\", \"U_country\": \"kr\" } ] } } }";
    }

    /// <summary>
    /// Signs in a registered player, reaches the main menu and enters the tour of this mode that began
    /// <paramref name="begun"/> seconds ago; an extra song already added (signed in) is owned and played on day 2.
    /// </summary>
    public static GameRun Enter(this GameRun run, string mode = "REAL", long begun = 2 * 86400, int extra = 0)
    {
        // A run with an extra song is expected to be signed in already, so sign-in answers are
        // registered only when there is no extra.
        if (extra == 0) run.SignInAnswers(registered: true);
        // Songs 101 and 102, plus any extra song, are owned. Song 103 is left unowned so tapping
        // it goes through registration and download.
        run.Owned(Songs.Score(101, 1) + ", " + Songs.Score(102, 1) + (extra > 0 ? ", " + Songs.Score(extra, 1) : ""));
        // Songs 101 and 102 are placed on the device, while 103 exists only as files on the
        // server.
        run.Song(101, "song101", "Alpha", "Free").Song(102, "song102", "Bravo", "Free").Song(103, "song103", "Charlie", "Free").OnDevice("song101").OnDevice("song102").SongFiles("song103");
        // Every tile needs its wide image bundle, so one is served for each of the three songs,
        // including the one not on the device.
        foreach (string song in new[] { "song101", "song102", "song103" })
            run.CdnFile("Windows/music/" + song + "/_wideimg_" + song + ".ab", Songs.Bundle("_wideimg_" + song + ".png"));
        // The intro movie setting names 'tour_intro', which matches the file written below.
        // Entering the tour therefore plays the intro panel, as the first test expects.
        run.Rows("DefaultSetting", "INSERT INTO \"DefaultSetting\" (i_Index, s_TourIntroMovieURL, s_TourBGMovieURL) VALUES (0, 'tour_intro', 'empty');");
        string movie = Path.Combine(run.Folder, "persistent", "AssetBundles", "movie", "tour_intro.mp4");
        Directory.CreateDirectory(Path.GetDirectoryName(movie));
        // The movie is written as 125000 zero bytes. Only its presence at this path is relied on.
        File.WriteAllBytes(movie, new byte[125000]);
        // These strings back the "DAY {0}" header, the closed-day label, the no-tour popup and the
        // ranking title that the tests look for.
        run.Text(eSystemStringType.ZenvaLor_13000033, "DAY {0}").Text(eSystemStringType.Tour_CODE_Main_DayEnd, "Closed").Text(eSystemStringType.Tour_POPUP_Data_NOTOUR, "No tour now").Text(eSystemStringType.ZenvaLor_13000210, "TOUR RANKING");
        run.Text(eSystemStringType.Tour_POPUP_Rule_Title, "Tour rules").Text(eSystemStringType.Tour_POPUP_Rule_Desc, "Play the songs of each day");
        // The game starts only after every answer, file and table row is in place.
        run.Start();
        Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
        // The tourMain answer must be registered before Reenter, because entering the tour is what
        // sends that request.
        return run.Answer("tour.tourMain", Main(mode, begun, extra)).Reenter();
    }

    /// <summary>Enters the tour from the main menu.</summary>
    public static GameRun Reenter(this GameRun run)
    {
        // Leaves the main menu for the tour.
        SGT.Scene.RunOutGameToTour();
        Assert.True(run.RunUntil(() => run.InScene(eScene.Tour)));
        // Waits for either the tourMain result or any popup. A popup covers the no-tour and error
        // cases, where no result is kept.
        Assert.True(run.RunUntil(() => SGT.API.TourMainReturn != null || SGT.UITour.IsActiveAnyPopup()));
        // Runs half a second more so the screen finishes showing the result before the caller
        // inspects labels.
        run.Run(0.5f);
        return run;
    }

    /// <summary>A tour.getTourRank answer: these players from this rank on, and mine.</summary>
    public static string Ranks(int from, params string[] nicks)
    {
        // Each given player gets the next rank counting from `from`, and scores fall from 9000 by
        // one per row. For example, Ranks(3, "Cat") yields Cat at rank 3 with 9000. My own entry
        // is always rank 5 with 12345.
        return "{ \"Data\": { \"My_rank\": { \"Rank\": 5, \"Score\": 12345 }, \"Rank\": [ " + string.Join(", ", nicks.Select((n, i) => "{ \"Rank\": " + (from + i) + ", \"Score\": " + (9000 - i) + ", \"U_id\": \"" + n + "\", \"U_nick\": \"" + n + "\", \"U_country\": \"jp\", \"U_avatar\": 1 }")) + " ] } }";
    }

    public static CUIListView List(string field)
    {
        // Returns null while no ranking popup exists, so callers can poll it inside RunUntil.
        var popup = GameRun.Find<TsUITourPopupManager_TourCommonRanking>();
        // Reads the list view from the popup's named field rather than through a public member.
        return popup == null ? null : Songs.Field<CUIListView>(popup, field);
    }

    /// <summary>The texts of the ranking popup's row.</summary>
    public static string[] Row(int index) { CUIListView list = List("m_listViewRankingList"); return list == null ? new string[0] : Lists.Row(list, index); }

    /// <summary>Taps the song's tile on the tour page.</summary>
    public static void Tap(int music)
    {
        // Only active tiles are searched, because inactive ones may share the index. First throws
        // if no active tile shows the song.
        TsUIItemTourController tile = UnityEngine.Object.FindObjectsOfType(typeof(TsUIItemTourController)).Cast<TsUIItemTourController>().First(t => t.Index == music && t.gameObject.activeInHierarchy);
        // Calls the tile's click handler directly with its own game object.
        tile.OnMessageClick(tile.gameObject);
    }

    /// <summary>The tour's song popup while it is open.</summary>
    public static TsUITourPopupManager_SelectMusic Song()
    {
        // The popup instance can exist while hidden, so it counts as open only while active in the
        // hierarchy.
        var popup = SGT.UITour.PopupInstance<TsUITourPopupManager_SelectMusic>(TsUITourPopupManager.eOutGamePopup.SelectMusic);
        return popup.gameObject.activeInHierarchy ? popup : null;
    }

    /// <summary>
    /// This is null whenever the main stage is not present, as before a season has begun.
    /// </summary>
    public static MainPage_MainStage Stage { get { return GameRun.Find<MainPage_MainStage>(); } }

    /// <summary>In the tour with the play tests' song as its extra track, played from its tile until it is loaded.</summary>
    public static GameRun PlaySong(this GameRun run)
    {
        // The play tests' song becomes day 2's extra track and is owned.
        run.Enter(extra: global::Song.Index);
        // Basic 0 in the playCheck answer and a plain Gp result in the playMusic answer let the
        // play go through on the first try.
        run.Answer("tour.playCheck", "{ \"Data\": { \"Basic\": 0 } }").Answer("tour.playMusic", "{ \"Data\": { \"Gp\": 480 } }");
        Tap(global::Song.Index);
        Assert.True(run.RunUntil(() => Song() != null));
        Song().OnUIEventTourPlay();
        // Loading is complete only once the in-game scene is up and the song reports its music
        // data loaded.
        Assert.True(run.RunUntil(() => run.InScene(eScene.InGame) && global::Song.Get<bool>("musicDataLoadingCompleted")));
        return run;
    }
}

/// <summary>The Champions Tour (group N).</summary>
public class TourTests
{
    /// <summary>
    /// Keeps only labels in hh:mm:ss form, which is how the season's time readout appears.
    /// </summary>
    static string[] Clocks() { return GameRun.Labels().Where(l => System.Text.RegularExpressions.Regex.IsMatch(l, @"^\d\d:\d\d:\d\d$")).ToArray(); }

    [Fact]
    public void EnteringTheTourPlaysTheIntroAndShowsTheSeason()
    {
        using (GameRun run = new GameRun().Enter())
        {
            // Entering has to have requested the season.
            Assert.Contains("tour.tourMain", run.Calls());
            // The intro panel is showing right after entry, and it has to close by itself within
            // the limit of 5.
            Assert.True(SGT.UITour.IsActivePanel(ePanelTour.Intro));
            Assert.True(run.RunUntil(() => !SGT.UITour.IsActivePanel(ePanelTour.Intro), 5));
            string[] labels = GameRun.Labels();
            Assert.Contains("Spring", labels);
            // The Utc value of 9 in the answer is expected to show as a "(UTC+9)" suffix.
            Assert.Contains(labels, l => l.EndsWith("(UTC+9)"));
            Assert.Contains("DAY 2", labels);
            Assert.Contains("Ace", labels);
            // A top player's score is not expected to appear formatted anywhere.
            Assert.DoesNotContain("99,999", labels);
            // "bee2" has an empty nick, and the test expects this id to be among the labels.
            Assert.Contains("bee2", labels);
            Assert.Contains("5TH", labels);
            Assert.Contains("12,345", labels);
            Assert.Contains("Charlie", labels);
            // The readout follows real time, so the test sleeps for over a second of wall time
            // before running a frame and expects a different value.
            string clock = Clocks()[0];
            System.Threading.Thread.Sleep(1100);
            run.Run(1);
            Assert.NotEqual(clock, Clocks()[0]);
        }
    }

    [Fact]
    public void ASeasonAboutToBeginCountsDownAndOpensWithTheServerTime()
    {
        using (GameRun run = new GameRun().Enter(begun: -3))
        {
            // Before opening, the season title is shown bold in the countdown view, and the main
            // stage is absent.
            Assert.Contains("[b]Spring[/b]", GameRun.Labels());
            Assert.Contains(GameRun.Labels(), l => l.StartsWith(" 00:00:0"));
            Assert.Null(Tour.Stage);
            // Sleeps past the three seconds to the season start. After one more second of frames,
            // the stage appears and the countdown title is gone.
            System.Threading.Thread.Sleep(3500);
            run.Run(1);
            Assert.NotNull(Tour.Stage);
            Assert.DoesNotContain("[b]Spring[/b]", GameRun.Labels());
        }
    }

    [Fact]
    public void NoTourOrAnErrorIsToldAndLeadsBackToTheMenu()
    {
        // A "WAIT" mode answer stands for no running tour.
        using (GameRun run = new GameRun().Enter("WAIT"))
        {
            Assert.Contains("No tour now", GameRun.Labels());
            GameRun.Find<TsUIOutGamePopupManager_Ok>().OnUIEventOK();
            Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
            // An Error answer shows its Errmsg in a popup, and confirming it returns to the main
            // menu just as the no-tour popup does.
            run.Answer("tour.tourMain", "{ \"Error\": { \"Code\": 7, \"Errmsg\": \"Tour closed for upkeep\" } }");
            SGT.Scene.RunOutGameToTour();
            Assert.True(run.RunUntil(() => GameRun.Labels().Contains("Tour closed for upkeep")));
            GameRun.Find<TsUIOutGamePopupManager_Ok>().OnUIEventOK();
            Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
        }
    }

    [Fact]
    public void BrowsingTheDaysShowsEachDaysStateRankAndScore()
    {
        using (GameRun run = new GameRun().Enter())
        {
            // Moving left from day 2 shows day 1 as closed with its rank 2 from Track.
            Tour.Stage.OnMessageSongLeft();
            string[] labels = GameRun.Labels();
            Assert.Contains("DAY 1", labels);
            Assert.Contains("Closed", labels);
            Assert.Contains("2ND", labels);
            // A second left press stays on day 1 because there is no earlier day. Moving right
            // brings back day 2 and its rank 3.
            Tour.Stage.OnMessageSongLeft();
            Assert.Contains("DAY 1", GameRun.Labels());
            Tour.Stage.OnMessageSongRight();
            Assert.Contains("DAY 2", GameRun.Labels());
            Assert.Contains("3RD", GameRun.Labels());
        }
    }

    [Fact]
    public void TheHelpShowsTheRulesAndTheBackKeyClosesItBeforeLeaving()
    {
        using (GameRun run = new GameRun().Enter())
        {
            // The first help popup is closed with its own button.
            GameRun.Find<TsUIOutGameTourManager>().OnPopupHelp();
            Assert.Contains("Tour rules", GameRun.Labels());
            Assert.Contains("Play the songs of each day", GameRun.Labels());
            GameRun.Find<TsUITourPopupManager_TourHelp>().OnClick();
            run.Run(0.5f);
            Assert.DoesNotContain("Tour rules", GameRun.Labels());
            GameRun.Find<TsUIOutGameTourManager>().OnPopupHelp();
            // The Escape key closes the help popup first and keeps the Tour scene. A second press
            // leaves the tour.
            Player.Key("Escape");
            run.Run(0.5f);
            Assert.DoesNotContain("Tour rules", GameRun.Labels());
            Assert.True(run.InScene(eScene.Tour));
            Player.Key("Escape");
            Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
            run.Reenter();
            // After re-entering, the close message also leads back to the menu.
            GameRun.Find<TsUIOutGameTourManager>().OnMessageClose();
            Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
        }
    }

    [Fact]
    public void TheTotalAndDailyRankingsOpenPagedOneRequestAtATime()
    {
        using (GameRun run = new GameRun().Enter())
        {
            // These four answers are expected to be used in order: the total ranking's first page,
            // its next page from rank 3, an error for the daily ranking, and the daily ranking's
            // page.
            run.Answer("tour.getTourRank", "[ " + Tour.Ranks(1, "Ace", "Bee") + ", " + Tour.Ranks(3, "Cat") + ", { \"Error\": { \"Code\": 4, \"Errmsg\": \"Ranking busy\" } }, " + Tour.Ranks(1, "Dan") + " ]");
            TsUIOutGameTourManager tour = GameRun.Find<TsUIOutGameTourManager>();
            tour.OnMessageClickRankTotal();
            // A second tap while the first request is pending is expected to send nothing, so
            // exactly one getTourRank call is made.
            tour.OnMessageClickRankTotal();
            Assert.True(run.RunUntil(() => Tour.Row(1).Contains("Bee")));
            Assert.Single(run.Calls(), c => c == "tour.getTourRank");
            Assert.Equal("tour", run.Received<tour.getTourRank>("tour.getTourRank").Data.Mode);
            Assert.Contains("[b]5TH[/b]", GameRun.Labels());
            Assert.Contains("TOUR RANKING", GameRun.Labels());
            run.Run(0.5f);
            // Dragging to the end of the two-row list asks for the next page, and Start_limit 3 is
            // the rank after the last row shown.
            Lists.DragToEnd(Tour.List("m_listViewRankingList"));
            Assert.True(run.RunUntil(() => Tour.Row(2).Contains("Cat")));
            Assert.Equal(3, run.Received<tour.getTourRank>("tour.getTourRank").Data.Start_limit);
            GameRun.Find<TsUITourPopupManager_TourCommonRanking>().OnUIEventCancel();
            run.Run(0.5f);

            // The stage's rank button opens the daily ranking for the current day and receives the
            // error answer.
            Tour.Stage.OnMessageTotalRank();
            Assert.True(run.RunUntil(() => GameRun.Labels().Contains("Ranking busy")));
            // While the error box is still open, a further tap sends no request, so the call count
            // stays at three.
            Tour.Stage.OnMessageTotalRank();
            run.Run(0.5f);
            Assert.Equal(3, run.Calls().Count(c => c == "tour.getTourRank"));
            GameRun.Find<TsUIMessageBoxManager>().OnUIEventOK();
            Tour.Stage.OnMessageTotalRank();
            Assert.True(run.RunUntil(() => Tour.Row(0).Contains("Dan")));
            Assert.Contains("CHAMPIONS TOUR Spring DAY2 RANK", GameRun.Labels());
            // The daily request names track 12, day 2's track, with mode "track".
            Assert.Equal(12, run.Received<tour.getTourRank>("tour.getTourRank").Data.Track_idx);
            Assert.Equal("track", run.Received<tour.getTourRank>("tour.getTourRank").Data.Mode);
        }
    }

    [Fact]
    public void AFinishedSeasonRanksItsToursAndThePastOnes()
    {
        // Eight days after the start, the 7-day season has ended, so no day header is shown.
        using (GameRun run = new GameRun().Enter(begun: 8 * 86400))
        {
            run.Answer("tour.getTourList", "{ \"Data\": [ { \"Tour_idx\": 2, \"Title\": \"Winter\" }, { \"Tour_idx\": 3, \"Title\": \"Spring\" } ] }");
            run.Answer("tour.getTourRank", "[ " + Tour.Ranks(1, "Ace") + ", " + Tour.Ranks(1, "Old") + " ]");
            Assert.DoesNotContain("DAY 2", GameRun.Labels());
            Tour.Stage.OnMessageTotalRank();
            Assert.True(run.RunUntil(() => Tour.Row(0).Contains("Ace")));
            // The ranking of a finished season first fetches the list of tours and then the rank,
            // as the last two calls.
            Assert.Equal(new[] { "tour.getTourList", "tour.getTourRank" }, run.Calls().Skip(run.Calls().Length - 2));
            GameRun.Find<TsUITourPopupManager_TourCommonRanking>().OnMessageClickPopupList();
            // The test expects the list item at position 1 to be Winter, and choosing it requests
            // tour 2's ranking.
            Tour.List("m_listViewTourList").GetItem(1).GetComponent<TsUIItemTourListController>().OnClick();
            Assert.True(run.RunUntil(() => Tour.Row(0).Contains("Old")));
            Assert.Equal(2, run.Received<tour.getTourRank>("tour.getTourRank").Data.Tour_idx);
            Assert.Contains("Winter", GameRun.Labels());
        }
    }

    [Fact]
    public void PickingAPlayableSongChecksItsPlaysAndShowsMyScore()
    {
        using (GameRun run = new GameRun().Enter())
        {
            // The first playCheck fails with an error and the second succeeds.
            run.Answer("tour.playCheck", "[ { \"Error\": { \"Code\": 3, \"Errmsg\": \"Day closed\" } }, { \"Data\": { \"Basic\": 1, \"Pro\": 0, \"Legend\": 0, \"Extra\": 0 } } ]");
            Tour.Tap(102);
            Assert.True(run.RunUntil(() => GameRun.Labels().Contains("Day closed")));
            GameRun.Find<TsUIMessageBoxManager>().OnUIEventOK();
            // The two taps after the error are expected to make one request, so two playCheck
            // calls are made in total.
            Tour.Tap(102);
            Tour.Tap(102);
            Assert.True(run.RunUntil(() => Tour.Song() != null));
            Assert.Equal(2, run.Calls().Count(c => c == "tour.playCheck"));
            tour.playCheck check = run.Received<tour.playCheck>("tour.playCheck");
            // The check identifies the season, day 2's track and the tapped song.
            Assert.Equal(new[] { 3, 12, 102 }, new[] { check.Data.Tour_idx, check.Data.Track_idx, check.Data.Music_idx });
            Assert.Contains("Bravo", GameRun.Labels());
            Assert.Contains("450", GameRun.Labels());
            // With Basic 1 in the answer, the play button starts disabled, and selecting Pro
            // enables it.
            Assert.False(Tour.Song().GetComponentsInChildren<UIButton>().Single(b => b.name == "m_btn_TourPlay").isEnabled);
            Tour.Song().OnUIEvent_Select_Pro(true);
            Assert.True(Tour.Song().GetComponentsInChildren<UIButton>().Single(b => b.name == "m_btn_TourPlay").isEnabled);
        }
    }

    [Fact]
    public void ASongNotYetMineIsRegisteredDownloadedAndThenChecked()
    {
        using (GameRun run = new GameRun().Enter())
        {
            // The "already registered" error from buyMusic does not stop the flow. The song is
            // still downloaded and checked.
            run.Answer("user.buyMusic", "{ \"Error\": { \"Code\": 12, \"Errmsg\": \"already registered\" } }");
            run.Answer("tour.playCheck", "{ \"Data\": { \"Basic\": 0, \"Pro\": 0, \"Legend\": 0, \"Extra\": 0 } }");
            // Song 103 is unowned and not on the device, so it needs both registration and
            // download.
            Assert.Equal(TourUtils.eStoreRequreType.RegAdAndDownload, TourUtils.IsRequireStore(103));
            Tour.Tap(103);
            // The longer limit of 60 leaves time for registration and the download.
            Assert.True(run.RunUntil(() => Tour.Song() != null, 60));
            Assert.Equal((short)eBuyType.RegMusic, run.Received<user.buyMusic>("user.buyMusic").Data.Type);
            Assert.True(File.Exists(run.DevicePath("song103", "song103.ab")));
            Assert.NotNull(SGT.Table.GetTable<UserMusicTable>().GetUserMusicData(103));
            Assert.Equal(103, run.Received<tour.playCheck>("tour.playCheck").Data.Music_idx);
            Assert.Contains("Charlie", GameRun.Labels());
        }
    }

    [Fact]
    public void PlayingATourSongAsksTheServerThenPlaysAndSendsTheResultToTheTour()
    {
        // The song added to this run is entered as day 2's extra track.
        using (GameRun run = Song.Add(new GameRun(), Song.Run(3)).Enter(extra: Song.Index))
        {
            run.Answer("tour.playCheck", "{ \"Data\": { \"Basic\": 0, \"Pro\": 1, \"Legend\": 0, \"Extra\": 0 } }");
            // The first play attempt fails for lack of GP and keeps the Tour scene. The second one
            // returns the new GP of 480.
            run.Answer("tour.playMusic", "[ { \"Error\": { \"Code\": 5, \"Errmsg\": \"Not enough GP\" } }, { \"Data\": { \"Gp\": 480 } } ]");
            run.Answer("tour.endPlayMusic", "{ \"Data\": { \"Code\": 0 } }");
            Tour.Tap(Song.Index);
            Assert.True(run.RunUntil(() => Tour.Song() != null));
            Tour.Song().OnUIEventTourPlay();
            Assert.True(run.RunUntil(() => GameRun.Labels().Contains("Not enough GP")));
            GameRun.Find<TsUIMessageBoxManager>().OnUIEventOK();
            Assert.True(run.InScene(eScene.Tour));
            run.Run(1);
            Tour.Song().OnUIEventTourPlay();
            Assert.True(run.RunUntil(() => run.InScene(eScene.InGame) && Song.Get<bool>("musicDataLoadingCompleted")));
            tour.playMusic play = run.Received<tour.playMusic>("tour.playMusic");
            // Even with Pro available in the check, the play request is expected to carry BASIC
            // difficulty.
            Assert.Equal(new[] { Song.Index, (int)eDifficulty.BASIC }, new[] { play.Data.Music_idx, play.Data.Difficulty });
            Assert.Equal(InGameBridgeData.ePlayMode.TOUR, SGT.Global.InGameBridge.MODE);
            // The GP in the playMusic answer is written into the user's info table.
            Assert.Equal(480, (int)SGT.Table.GetTable<UserInfoTable>().GetUserInfoData().iUserGP);
            Song.Game.AutoSwitch();
            // The auto-played result goes to tour.endPlayMusic with a score of 510.
            Assert.True(run.RunUntil(() => run.Calls().Contains("tour.endPlayMusic")));
            Assert.Equal(510, run.Received<tour.endPlayMusic>("tour.endPlayMusic").Data.Score);
            run.Run(1);
            GameRun.Find<CsResultScene>().Click_List();
            Assert.True(run.RunUntil(() => run.InScene(eScene.Tour)));
            // Leaving the result list returns to the tour, and the result is never sent as a
            // normal score update.
            Assert.DoesNotContain("user.updateScore", run.Calls());
        }
    }
}
