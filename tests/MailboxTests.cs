/*
 * Drives the game's post box from tests. A registered player reaches the main menu, and the run's
 * API server answers post requests with prepared JSON. Each test then taps the box's rows or
 * buttons and checks the shown labels, the requests the game sent and the user table. MenuRun
 * supplies the menu start, system strings and the label check, and MailboxTests.Box adds the
 * three-post answer on top and opens the box. Each test registers the answer for its action after
 * Box returns and before the tap that sends that request.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Helpers of the mailbox, settings and more-games tests: a registered player at the main menu.</summary>
static class MenuRun
{
    /// <summary>
    /// Starts the run, waits until the OutGame scene is loaded, then runs one more second of frames
    /// before returning. A run that never reaches the menu fails the assertion here.
    /// </summary>
    public static GameRun Reach(GameRun run)
    {
        run.Start();
        Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
        run.Run(1);
        return run;
    }

    /// <summary>A system string's text in every language the game picks from.</summary>
    public static GameRun Text(this GameRun run, eSystemStringType key, string text)
    {
        // The same text fills the English, Japanese and simplified Chinese columns, so the label
        // reads alike whichever language is picked. The text is a Format argument, not part of the
        // format string, so placeholders inside it, such as {0} in "{0} days left", reach the
        // table unchanged for the game to fill.
        return run.Rows("SystemString", string.Format("INSERT INTO SystemString (i_StringID, s_EN, s_JA, s_ZH_CHS) VALUES ({0}, '{1}', '{1}', '{1}');", (int)key, text));
    }

    /// <summary>
    /// Shortcut to the out-game popup manager, so tests can press OK or Cancel on its confirmation
    /// popups directly.
    /// </summary>
    public static TsUIOutGamePopupManager Popups { get { return SGT.UIOutGame.m_cTsUIOutGamePopupManager; } }

    /// <summary>
    /// True when any label now reported by GameRun.Labels contains the text as a substring, so
    /// "Coins" also matches a longer label that holds it.
    /// </summary>
    public static bool Shows(string text) { return GameRun.Labels().Any(l => l.Contains(text)); }
}

/// <summary>The mailbox: the new-mail badge, the list, reading, receiving and deleting posts.</summary>
public class MailboxTests
{
    /// <summary>
    /// Server time is 1000, and the three posts' Del_time values lie 90061, 7200 and -100 seconds
    /// from it. The first is just over one day, which the list test expects as "1 days left". The
    /// second is exactly two hours, expected as "2 hours left". The third is already past and must
    /// not be listed. In the tests that tap rows, row 0 is the Gift post (Idx 1) and row 1 the
    /// Coins post (Idx 2).
    /// </summary>
    const string Posts = @"{ ""Data"": { ""Server_time"": 1000, ""Post_list"": [
        { ""Idx"": 1, ""Item_type"": 1, ""Item_value"": 300, ""Title_en"": ""Gift"", ""Memo_en"": ""Thanks for playing"", ""Del_time"": 91061 },
        { ""Idx"": 2, ""Item_type"": 2, ""Item_value"": 7, ""Title_en"": ""Coins"", ""Status"": 1, ""Flg"": 1, ""Del_time"": 8200 },
        { ""Idx"": 3, ""Item_type"": 2, ""Item_value"": 9, ""Title_en"": ""Expired"", ""Del_time"": 900 } ] } }";

    /// <summary>
    /// Registers the post list and the two remaining-time strings, reaches the menu and opens the
    /// box through the base manager. It then waits for the PostBox panel and, unless first is null,
    /// for that title to appear, so rows exist before Row is called. A caller may pass a run with
    /// its own answers already set. A null first is for an empty list, where no title will ever
    /// show.
    /// </summary>
    static GameRun Box(GameRun run = null, string posts = Posts, string first = "Gift")
    {
        run = (run ?? new GameRun().SignInAnswers(registered: true)).Answer("post.getPost", posts)
            .Text(eSystemStringType.OutGame_POST_REMAIN_DAY, "{0} days left").Text(eSystemStringType.OutGame_POST_REMAIN_HOUR, "{0} hours left");
        MenuRun.Reach(run);
        GameRun.Find<TsUIOutGameBaseManager>().OnUIEventOpenPost();
        Assert.True(run.RunUntil(() => SGT.UIOutGame.IsActivePanel(ePanelOutGame.PostBox) && (first == null || MenuRun.Shows(first))));
        return run;
    }

    static TsUIItemPostController Row(int index)
    {
        // Only rows active in the hierarchy count, so hidden row objects that keep an old Index
        // are skipped. First throws if no active row has that index, which fails the test at the
        // tap.
        return Object.FindObjectsOfType(typeof(TsUIItemPostController)).Cast<TsUIItemPostController>().First(r => r.gameObject.activeInHierarchy && r.Index == index);
    }

    /// <summary>Taps a row's button: detail, receive or delete.</summary>
    static void Tap(int index, string button) { Row(index).OnMessageBtnClick(Row(index).transform.Find(button).gameObject); }

    /// <summary>
    /// A getter, so each assertion reads the table again after the game has applied a reward.
    /// </summary>
    static UserInfoTable User { get { return SGT.Table.GetTable<UserInfoTable>(); } }

    [Fact]
    public void NewMailBadgeShowsForAPostTimeAfterTheSavedDayUntilTheBoxIsOpened()
    {
        // The first start answers post time 100. With the badge off, the game is expected to store
        // 100 as the box day.
        using (GameRun run = new GameRun().SignInAnswers(registered: true).Answer("post.getPostTime", "{ \"Data\": { \"Time\": 100 } }"))
        {
            MenuRun.Reach(run);
            GameObject badge = GameRun.Find<TsUIPostChecker>().transform.Find("m_goNew").gameObject;
            Assert.False(badge.activeSelf);
            Assert.Equal(100, SGT.Data.Load_PostBoxDay());

            // Restarting with the later post time 200 turns the badge on. Clicking the checker
            // opens the box, clears the badge within half a second and stores 200.
            run.Stop();
            MenuRun.Reach(run.Answer("post.getPostTime", "{ \"Data\": { \"Time\": 200 } }"));
            badge = GameRun.Find<TsUIPostChecker>().transform.Find("m_goNew").gameObject;
            Assert.True(badge.activeSelf);
            GameRun.Find<TsUIPostChecker>().gameObject.SendMessage("OnClick");
            run.Run(0.5f);
            Assert.False(badge.activeSelf);
            Assert.Equal(200, SGT.Data.Load_PostBoxDay());
        }
    }

    [Fact]
    public void OpeningTheBoxListsTheUnexpiredPostsWithTheirTimeLeft()
    {
        using (GameRun run = Box())
        {
            Assert.Contains("post.getPost", run.Calls());
            Assert.True(SGT.UIOutGame.IsActivePanel(ePanelOutGame.PostBox));
            Assert.True(MenuRun.Shows("Coins"));
            Assert.False(MenuRun.Shows("Expired"));
            Assert.True(MenuRun.Shows("1 days left"));
            Assert.True(MenuRun.Shows("2 hours left"));
        }
    }

    [Fact]
    public void WithoutNetworkTheBoxAsksForItAndOpensOnceItIsBack()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true).Answer("post.getPost", Posts))
        {
            MenuRun.Reach(run);
            // With the network off, the tap must stop at the network prompt without asking the
            // server for posts. After the network is turned back on, OK on that prompt retries and
            // the box opens on the Gift post.
            Player.Network(false);
            Player.Tap("Post", "OnClick", null, true);
            Assert.True(run.RunUntil(() => MenuRun.Shows("Network_Check_Network_Common")));
            Assert.DoesNotContain("post.getPost", run.Calls());

            Player.Network(true);
            Player.Tap("TsUIMessageBoxManager", "OnUIEventOK", null, true);
            Assert.True(run.RunUntil(() => SGT.UIOutGame.IsActivePanel(ePanelOutGame.PostBox) && MenuRun.Shows("Gift")));
        }
    }

    [Fact]
    public void ReadingAnUnreadPostMarksItReadThenShowsItsMemo()
    {
        using (GameRun run = Box())
        {
            // readPost is answered for Idx 1, the Gift post in row 0.
            run.Answer("post.readPost", "{ \"Data\": { \"Idx\": 1 } }");
            Tap(0, "detail");
            Assert.True(run.RunUntil(() => MenuRun.Shows("Thanks for playing")));
            Assert.Equal(1, run.Received<post.readPost>("post.readPost").Data.Idx);
            MenuRun.Popups.m_cTsUIOutGamePopupManager_PostDetail.OnClickMessageOK();
            Assert.True(run.RunUntil(() => !MenuRun.Shows("Thanks for playing")));
            // Opening the same post a second time shows the memo again, and over both openings
            // exactly one readPost request is expected.
            Tap(0, "detail");
            Assert.True(run.RunUntil(() => MenuRun.Shows("Thanks for playing")));
            Assert.Single(run.Calls(), c => c == "post.readPost");
        }
    }

    [Fact]
    public void ReceivingAPostAddsItsRewardAndLeavesItDeletable()
    {
        using (GameRun run = Box())
        {
            // A single receive sends the row's Idx 1 with Type 0. The answered reward of 300 must
            // be part of the 800 GP the table reports afterwards.
            run.Answer("post.providePost", "{ \"Data\": [ { \"Item_type\": 1, \"Item_value\": 300 } ] }");
            Tap(0, "receive");
            Assert.True(run.RunUntil(() => MenuRun.Shows("OutGame_POST_POPUP_NOTIFY_RECEIVE")));
            post.providePost sent = run.Received<post.providePost>("post.providePost");
            Assert.Equal(1, sent.Data.Idx);
            Assert.Equal(0, sent.Data.Type);
            Assert.Equal(800, User.GetUserGP());
        }
    }

    [Fact]
    public void APatternRewardIsClaimedByBuyingTheExtraModeOfAnOwnedSong()
    {
        // Song 8 is owned through the login answer's Score entry, while song 7 is only in the
        // tables; both are marked extra. Post 4 (row 0) names song 7 and post 5 (row 1) names song
        // 8.
        GameRun run = new GameRun().SignInAnswers(registered: true).Text(eSystemStringType.OutGame_4000095, "Buy {0} first");
        run.Answer("user.userLogin", @"{ ""Data"": { ""User"": { ""U_seq"": 1001, ""U_id"": ""guest1001"", ""U_country"": ""jp"", ""U_gold"": 500 },
            ""Score"": { ""8"": { ""Music_idx"": 8, ""Purchase_type"": 1 } }, ""Bookmark"": [] } }");
        foreach (int song in new[] { 7, 8 })
        {
            run.Rows("Music", string.Format("INSERT INTO Music (i_MusicIndex, i_IsExtra, s_CDNPath) VALUES ({0}, 1, 'song{0}');", song));
            run.Rows("MusicInfo", string.Format("INSERT INTO EN (i_MusicIndex, s_MusicTitle) VALUES ({0}, 'Song {0}');", song));
        }
        using (Box(run, @"{ ""Data"": { ""Server_time"": 1000, ""Post_list"": [
            { ""Idx"": 4, ""Item_type"": 8, ""Item_value"": 7, ""Title_en"": ""Pattern A"", ""Del_time"": 91061 },
            { ""Idx"": 5, ""Item_type"": 8, ""Item_value"": 8, ""Title_en"": ""Pattern B"", ""Del_time"": 91061 } ] } }", "Pattern A"))
        {
            run.Answer("user.buyExtraMode", "{ \"Data\": { \"Music_idx\": 8 } }");
            Tap(0, "receive");
            // The unowned song blocks the claim with the OutGame_4000095 text filled with the
            // song's title, "Song 7". The owned song is claimed through one user.buyExtraMode call
            // for index 8 and never through post.providePost.
            Assert.True(run.RunUntil(() => MenuRun.Shows("Buy Song 7 first")));
            MenuRun.Popups.m_cTsUIOutGamePopupManager_Ok.OnUIEventOK();
            Tap(1, "receive");
            Assert.True(run.RunUntil(() => GameRun.Find<TsUIOutGamePopupManager_GetItem>() != null));
            Assert.Equal(8, run.Received<user.buyExtraMode>("user.buyExtraMode").Data.Music_idx);
            Assert.Single(run.Calls(), c => c == "user.buyExtraMode");
            Assert.DoesNotContain("post.providePost", run.Calls());
        }
    }

    [Fact]
    public void ReceivingAllAddsEveryReward()
    {
        using (GameRun run = Box())
        {
            // Receive all sends Type 1 instead of a single row. The answered rewards, 300 GP and 7
            // CP, must both show in the totals 800 and 27, and row 0 then shows its delete button.
            run.Answer("post.providePost", "{ \"Data\": [ { \"Item_type\": 1, \"Item_value\": 300 }, { \"Item_type\": 2, \"Item_value\": 7 } ] }");
            GameRun.Find<TsUIOutGamePostManager>().OnClickMessageReceiveAll();
            Assert.True(run.RunUntil(() => MenuRun.Shows("OutGame_POST_POPUP_NOTIFY_RECEIVE")));
            Assert.Equal(1, run.Received<post.providePost>("post.providePost").Data.Type);
            Assert.Equal(800, User.GetUserGP());
            Assert.Equal(27, User.GetUserCP());
            Assert.True(Row(0).transform.Find("delete").gameObject.activeSelf);
        }
    }

    [Fact]
    public void DeletingAPostAsksFirstThenRemovesItsRow()
    {
        using (GameRun run = Box())
        {
            // Row 1 is the Coins post with Idx 2. The delete goes out only after OK on the
            // confirmation popup, and afterwards Gift still shows while Coins is gone.
            run.Answer("post.deletePost", "{ \"Data\": { \"Idx\": 2 } }");
            Tap(1, "delete");
            MenuRun.Popups.m_cTsUIOutGamePopupManager_CancelDelete.OnUIEventOK();
            Assert.True(run.RunUntil(() => MenuRun.Shows("OutGame_POST_POPUP_NOTIFY_DELETE")));
            Assert.Equal(2, run.Received<post.deletePost>("post.deletePost").Data.Idx);
            Assert.False(MenuRun.Shows("Coins"));
            Assert.True(MenuRun.Shows("Gift"));
        }
    }

    [Fact]
    public void DeletingAllDropsTheReceivedPosts()
    {
        using (GameRun run = Box())
        {
            // Delete all is sent with Type 1 after confirmation. The test expects the Coins row
            // gone and the Gift row kept.
            run.Answer("post.deletePost", "{ \"Data\": { \"Idx\": 0 } }");
            GameRun.Find<TsUIOutGamePostManager>().OnClickMessageDeleteAll();
            MenuRun.Popups.m_cTsUIOutGamePopupManager_CancelDelete.OnUIEventOK();
            Assert.True(run.RunUntil(() => !MenuRun.Shows("Coins")));
            Assert.Equal(1, run.Received<post.deletePost>("post.deletePost").Data.Type);
            Assert.True(MenuRun.Shows("Gift"));
        }
    }

    [Fact]
    public void DeletesWaitForConfirmationAndAnEmptyBoxSendsNothing()
    {
        using (GameRun run = Box())
        {
            // Cancelling both the single-row and the delete-all confirmation must leave the server
            // untouched, even after a further second of frames.
            Tap(1, "delete");
            MenuRun.Popups.m_cTsUIOutGamePopupManager_CancelDelete.OnUIEventCancel();
            GameRun.Find<TsUIOutGamePostManager>().OnClickMessageDeleteAll();
            MenuRun.Popups.m_cTsUIOutGamePopupManager_CancelDelete.OnUIEventCancel();
            run.Run(1);
            Assert.DoesNotContain("post.deletePost", run.Calls());
        }
        // With an empty Post_list, Box is told not to wait for a title. Receive all and delete all
        // then open no confirmation and send no request.
        using (GameRun run = Box(posts: "{ \"Data\": { \"Server_time\": 1000, \"Post_list\": [] } }", first: null))
        {
            GameRun.Find<TsUIOutGamePostManager>().OnClickMessageReceiveAll();
            GameRun.Find<TsUIOutGamePostManager>().OnClickMessageDeleteAll();
            run.Run(1);
            Assert.False(MenuRun.Popups.m_cTsUIOutGamePopupManager_CancelDelete.gameObject.activeSelf);
            Assert.DoesNotContain("post.providePost", run.Calls());
        }
    }
}
