/*
 * Starts the game through GameRun with scripted sign-in answers and follows the flows around
 * sign-in: an account conflict and its choice, a duplicate request, a patch, server stop answers,
 * a version change, offline mode, a failed join, the patch step order and the upload of pending
 * changes. Tests that need another device id, conflict id or version set a process environment
 * variable before starting and reset it in a finally block, so later tests in the same process are
 * unaffected. User builds the user record answers shared by login, account choice and join.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Sign-in, accounts and data sync: the jobs of the start not shown in StartTests.</summary>
public class SignInTests
{
    /// <summary>
    /// Builds a user answer. For example, User(2002, "us", 9) gives U_seq 2002, U_id guest2002,
    /// country us and a gold medal count of 9, plus a score entry for music 3.
    /// </summary>
    static string User(int seq, string country, int gold) =>
        "{ \"Data\": { \"User\": { \"U_seq\": " + seq + ", \"U_id\": \"guest" + seq + "\", \"U_country\": \"" + country + "\", \"U_gold\": 500, \"Gold\": " + gold
        + ", \"Silver\": 1, \"Bronze\": 2, \"U_join_type\": 4 }, \"Score\": { \"3\": { \"Music_idx\": 3 } } } }";

    /// <summary>A registered device whose sign-in names another account: the connect sequence runs before the account choice.</summary>
    static GameRun ConflictRun(int uptime = 0)
    {
        // Set before the run so the sign-in finds a conflicting account; every test that uses this
        // resets it in finally.
        System.Environment.SetEnvironmentVariable("GAME_CONFLICT_ID", "other-device");
        GameRun run = new GameRun().SignInAnswers(uptime, registered: true);
        // The login answers are two records for user 1001 followed by one for 2002, and the
        // account choice answers with 2002.
        run.Answer("user.userLogin", "[" + User(1001, "jp", 4) + ", " + User(1001, "jp", 4) + ", " + User(2002, "us", 9) + "]");
        run.Answer("user.getChoiceUser", User(2002, "us", 9));
        run.Answer("main.main", "{ \"Data\": {} }");
        return run.Start();
    }

    [Fact]
    public void AConflictingSignInChoosesTheOtherAccount()
    {
        using (GameRun run = ConflictRun())
        {
            try
            {
                Assert.True(run.RunUntil(() => run.InScene(eScene.SelectAccount)));
                // The account choice request carries the conflict id.
                Assert.Equal("other-device", run.Received<user.getChoiceUser>("user.getChoiceUser").Data.Choice_uuid);
                TsUISelectAccountManagerSGT select = GameRun.Find<TsUISelectAccountManagerSGT>();
                // Account 01 shows the gold count 4 of user 1001, and account 02 shows the gold
                // count 9 of user 2002.
                Assert.Equal("4", select.m_cTsUISelectAccountInfoController_01.m_labelUserMedalCount_Gold.text);
                Assert.Equal("9", select.m_cTsUISelectAccountInfoController_02.m_labelUserMedalCount_Gold.text);
                // Choosing account 02 takes OK, then the popup's OK, which sends user.changeUser
                // with the conflict id, then OK on the confirmation.
                select.OnUIEventSelectAccount_02(true);
                select.OnUIEventOk();
                select.m_cTsUISelectAccountPopupManager.OnUIEventOK();
                Assert.True(run.RunUntil(() => select.m_cTsUISelectAccountPopupManager.m_goPopup_SelectAccount_Confirm.activeSelf));
                Assert.Equal("other-device", run.Received<user.changeUser>("user.changeUser").Data.Change_uuid);
                select.m_cTsUISelectAccountPopupManager.OnUIEventOK();
                Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
                run.Run(1);
                // The menu then shows the chosen account's guest2002.
                Assert.Contains("[b]guest2002[/b]", GameRun.Labels());
            }
            finally { System.Environment.SetEnvironmentVariable("GAME_CONFLICT_ID", null); }
        }
    }

    [Fact]
    public void ASecondCallOfTheSameRequestWhileOneIsPendingGetsTheDuplicateError()
    {
        using (GameRun run = ConflictRun())
        {
            try
            {
                Assert.True(run.RunUntil(() => run.InScene(eScene.SelectAccount)));
                TsUISelectAccountManagerSGT select = GameRun.Find<TsUISelectAccountManagerSGT>();
                select.OnUIEventSelectAccount_02(true);
                // OK is sent twice while user.changeUser is pending, so the second request is
                // refused as a duplicate and the retry message appears. The server still receives
                // the call only once.
                for (int i = 0; i < 2; i++)
                {
                    select.OnUIEventOk();
                    select.m_cTsUISelectAccountPopupManager.OnUIEventOK();
                }
                Assert.Contains("client duplicate api call", run.Output);
                Assert.Contains("Common_RetryChangeAccount", GameRun.Labels());
                Assert.True(run.RunUntil(() => select.m_cTsUISelectAccountPopupManager.m_goPopup_SelectAccount_Confirm.activeSelf));
                Assert.Single(run.Calls(), "user.changeUser");
            }
            finally { System.Environment.SetEnvironmentVariable("GAME_CONFLICT_ID", null); }
        }
    }

    [Fact]
    public void ANewerServerCacheFoundBySignInLeadsToPatch()
    {
        // uptime 3 makes the sign-in find a newer server cache, so the patch popup comes before
        // any account choice.
        using (GameRun run = ConflictRun(uptime: 3))
        {
            try
            {
                Assert.True(run.RunUntil(() => GameRun.Find<TsUIMessageBoxManager>() != null));
                Assert.Contains("Network_Need_Patch", GameRun.Labels());
                GameRun.Find<TsUIMessageBoxManager>().OnUIEventOK();
                Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
                Assert.Contains("[MoveScene] SelectMode -> Patch", run.Output);
                Assert.DoesNotContain("user.getChoiceUser", run.Calls());
                // The newer uptime is saved.
                Assert.Equal(3, SGT.Data.Load_Uptime());
            }
            finally { System.Environment.SetEnvironmentVariable("GAME_CONFLICT_ID", null); }
        }
    }

    /// <summary>
    /// Each of the four answers to main.Request stops the game: maintenance, and codes 900, 999 and
    /// 1000.
    /// </summary>
    [Theory]
    [InlineData("{ \"Maintenance\": { \"Code\": 1 } }")]
    [InlineData("{ \"Error\": { \"Code\": 900, \"Errmsg\": \"blocked\" } }")]
    [InlineData("{ \"Error\": { \"Code\": 999, \"Errmsg\": \"server error\" } }")]
    [InlineData("{ \"Error\": { \"Code\": 1000, \"Errmsg\": \"update\" } }")]
    public void AServerStopAnswerShowsItsPopupThenQuits(string answer)
    {
        using (GameRun run = new GameRun().SignInAnswers().Answer("main.Request", answer))
        {
            run.Start();
            Assert.True(run.RunUntil(() => GameRun.Find<TsUIMessageBoxManager>() != null));
            // These answers show their own popup, not the generic network check.
            Assert.DoesNotContain("Network_Check_Network_Common", GameRun.Labels());
            GameRun.Find<TsUIMessageBoxManager>().OnUIEventOK();
            run.Run(1);
            Assert.True(EngineLoop.Quit);
            // Only the answer with code 1000 also opens a URL.
            Assert.Equal(answer.Contains("1000"), run.Output.Contains("OpenURL"));
        }
    }

    [Fact]
    public void AChangedAppVersionClearsTheCachedTablesAndSavedSettingsApplyAtBoot()
    {
        using (GameRun run = new GameRun().SignInAnswers(uptime: 3).Answer("main.main", "{ \"Data\": {} }"))
        {
            run.Start();
            Assert.True(run.RunUntil(() => run.InScene(eScene.SelectCountry)));
            GameRun.TapLabel("Japan", "OnUIEventSelect");
            GameRun.Find<TsUISelectCountryPopupManager_SelectCountry>().OnUIEventOK();
            GameRun.Find<TsUISelectCountryPopupManager_SelectCountryConfirm>().OnUIEventOK();
            Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
            // A BGM volume saved in the first run must survive the version change.
            SGT.Data.Save_SoundBGM(0.25f);
            Assert.Equal(3, SGT.Data.Load_Uptime());

            run.Stop();
            try
            {
                // Starting offline with GAME_VERSION 1.1 counts as a changed app version. The
                // saved uptime goes back to 0 and the cached user info table key is removed, while
                // the sound setting is still loaded and applied. The finally block sets the
                // version back to 1.0.
                System.Environment.SetEnvironmentVariable("GAME_VERSION", "1.1");
                run.Start(online: false);
                Assert.True(run.RunUntil(() => run.InScene(eScene.Splash)));
                Assert.Equal(0, SGT.Data.Load_Uptime());
                Assert.False(EncryptedPlayerPrefs.HasKey("Key_UserInfoTable"));
                Assert.Equal(0.25f, SGT.Global.Sound_BGM);
                Assert.Equal(0.25f, SGT.Sound.GetVolume(eSoundType.SoundMainBGM));
            }
            finally { System.Environment.SetEnvironmentVariable("GAME_VERSION", "1.0"); }
        }
    }

    [Fact]
    public void OfflineTheOnlineOnlyScreensStayShut()
    {
        using (GameRun run = new GameRun())
        {
            // Reaches the menu without a server; every online-only handler called below must leave
            // the game where it is.
            run.StartOffline();
            run.Run(1);
            TsUIOutGameMyInfomationController info = GameRun.Find<TsUIOutGameMyInfomationController>();
            info.OnUIEventOpenStore_CP();
            info.OnUIEventOpenStore_Credit();
            info.OnUIEventOpenUserInfomation();
            GameRun.Find<TsUIOutGameMainManager_Main>().OnUIEventChampionsTour();
            GameRun.Find<TsUIOutGameMainManager_Main>().OnUIEventOpenEventMode();
            run.Run(2);
            // No message box opens, and the main panel stays current.
            Assert.Null(GameRun.Find<TsUIMessageBoxManager>());
            Assert.Equal(ePanelOutGame.Main, SGT.UIOutGame.CurrentMode);
            Assert.True(run.InScene(eScene.OutGame));
        }
    }

    [Fact]
    public void AFailedJoinGivesTheWaitingRequestMinusOneAndARetryJoinsAndLogsIn()
    {
        using (GameRun run = new GameRun().SignInAnswers())
        {
            // user.userJoin fails once and then succeeds. user.userLogin first answers code 998
            // and then the user record, into which Replace inserts U_avatar 7.
            run.Answer("user.userJoin", "[ { \"Error\": { \"Code\": 5, \"Errmsg\": \"join failed\" } }, { \"Data\": { \"U_seq\": 2002, \"U_id\": \"guest2002\" } } ]");
            run.Answer("user.userLogin", "[ { \"Error\": { \"Code\": 998 } }, " + User(2002, "jp", 4).Replace("\"U_join_type\"", "\"U_avatar\": 7, \"U_join_type\"") + " ]");
            run.Start();
            Assert.True(run.RunUntil(() => run.InScene(eScene.SelectCountry)));
            GameRun.TapLabel("Japan", "OnUIEventSelect");
            GameRun.Find<TsUISelectCountryPopupManager_SelectCountry>().OnUIEventOK();
            GameRun.Find<TsUISelectCountryPopupManager_SelectCountryConfirm>().OnUIEventOK();
            Assert.True(run.RunUntil(() => GameRun.Find<TsUIMessageBoxManager>() != null));
            // While the join has failed, the waiting getCollection request gets code -1 and is
            // never sent.
            Assert.Contains("ReqMsg : getCollection\n\t Error : errorRetCode(Code: -1", run.Output);
            Assert.DoesNotContain("main.getCollection", run.Calls());
            // OK retries the join, and the login then fills the music, avatar and user info
            // tables.
            GameRun.Find<TsUIMessageBoxManager>().OnUIEventOK();
            Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
            Assert.True(SGT.Table.GetTable<UserMusicTable>().DicUserMusicTable.ContainsKey(3));
            Assert.True(SGT.Table.GetTable<UserAvatarTable>().ContainsKey(7));
            Assert.Equal(2002, SGT.Table.GetTable<UserInfoTable>().GetUserInfoData().iUserSeq);
        }
    }

    [Fact]
    public void PatchRunsItsStepsInOrderAndDownloadsAMissingAvatar()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            // Only avatar_007 is on the file server and marked with Down_status 1, so it is the
            // only avatar expected on disk.
            run.CdnFile("AssetBundles/Windows/avatar/avatar_007.ab", new byte[] { 1, 2, 3 });
            run.Answer("main.avatarList", "{ \"Data\": [ { \"Idx\": 7, \"Down_status\": 1, \"Resource_name\": \"avatar_007\" }, { \"Idx\": 1, \"Resource_name\": \"avatar_001\" } ] }");
            run.Start();
            Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
            // store.itemStoreList is expected twice in the sequence.
            string[] steps = { "main.getCollection", "main.avatarList", "main.titleList", "store.itemStoreList", "store.itemStoreList", "main.getLocalPush", "music.getReviewPoint",
                "user.getAllPoint", "user.getUserCollection", "user.userTitleList", "eventMode.getEventMain", "music.getCache" };
            // Where keeps the order of the calls, so this compares the order of the listed calls
            // and ignores any others.
            Assert.Equal(steps, run.Calls().Where(steps.Contains));
            Assert.True(SGT.File.ExistsFile("avatar_007", eAssetBundleType.avatar));
            Assert.False(SGT.File.ExistsFile("avatar_001", eAssetBundleType.avatar));
        }
    }

    [Fact]
    public void PendingChangesAreUploadedInOrderOnTheNextStartAndKeptUntilTheServerConfirms()
    {
        using (GameRun run = Song.Add(new GameRun(), Song.Run(3)))
        {
            // The bookmark upload fails, so the favourite stays pending.
            run.Answer("user.setBookmark", "{ \"Error\": { \"Code\": 5, \"Errmsg\": \"busy\" } }");
            run.ToMenu().OpenMySongs().m_listViewMusicList_MySongs.Row("Test Song").OnUIEventClickFavorite(true);
            Assert.True(run.RunUntil(() => run.Calls().Contains("user.setBookmark")));
            Song.Start(run);
            // The song is cleared with the network off, so user.updateScore is not sent and the
            // score stays pending.
            Player.Network(false);
            Song.Game.AutoSwitch();
            Assert.True(run.RunUntil(() => GameRun.Labels().Contains("Network_Check_Network_Common")));
            Assert.DoesNotContain("user.updateScore", run.Calls());
            run.Stop();

            // On the next start, with the bookmark now answered, the score is uploaded first and
            // the bookmark second, and both pending flags are cleared.
            run.Answer("user.setBookmark", "{ \"Data\": {} }").ToMenu();
            string[] uploads = { "user.updateScore", "user.setBookmark" };
            Assert.Equal(uploads, run.Calls().Where(uploads.Contains));
            Assert.Contains(run.Received<user.updateScore>("user.updateScore").Data.Score_list, e => e.Music_idx == Song.Index && e.Score > 0);
            Assert.False(SGT.Data.Load_Renewal(TsDataManagerSGT.eKey.Key_Renewal_UpdateScore));
            Assert.False(SGT.Data.Load_Renewal(TsDataManagerSGT.eKey.Key_Renewal_Favorite));
            run.Stop();

            // A third start has nothing left to upload.
            run.ToMenu();
            Assert.DoesNotContain("user.updateScore", run.Calls());
        }
    }

    [Fact]
    public void AnotherAccountsSignInWipesTheLocalDataAndAsksToQuit()
    {
        using (GameRun run = Song.Add(new GameRun(), Song.Run(3)))
        {
            run.Answer("user.setBookmark", "{ \"Error\": { \"Code\": 5, \"Errmsg\": \"busy\" } }");
            run.ToMenu().OpenMySongs().m_listViewMusicList_MySongs.Row("Test Song").OnUIEventClickFavorite(true);
            Assert.True(run.RunUntil(() => run.Calls().Contains("user.setBookmark")));
            run.Run(1);
            Assert.True(SGT.Data.Load_Renewal(TsDataManagerSGT.eKey.Key_Renewal_Favorite));
            // Keeps the first account's SNS id for comparison after the other account signs in.
            string strFirst = SGT.Data.Load_SNSID();

            run.Stop();
            try
            {
                // A different device id makes the registered sign-in name another account.
                System.Environment.SetEnvironmentVariable("GAME_DEVICE_ID", "another-phone");
                run.SignInAnswers(registered: true).Start();
                Assert.True(run.RunUntil(() => GameRun.Labels().Contains("Common_DifferentAccount_RestartGame")));
                // The local data is wiped: the SNS id changes, the pending favourite is dropped
                // and Key_Version is removed.
                Assert.NotEqual(strFirst, SGT.Data.Load_SNSID());
                Assert.False(SGT.Data.Load_Renewal(TsDataManagerSGT.eKey.Key_Renewal_Favorite));
                Assert.False(EncryptedPlayerPrefs.HasKey("Key_Version"));
                GameRun.Find<TsUIMessageBoxManager>().OnUIEventOK();
                run.Run(1);
                // OK on the message then quits the game.
                Assert.True(EngineLoop.Quit);
            }
            finally { System.Environment.SetEnvironmentVariable("GAME_DEVICE_ID", null); }
        }
    }
}
