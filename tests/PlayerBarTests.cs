/*
 * Drives the out-game player bar and the profile popup against fake server answers: points and the
 * credit countdown toast, the store shortcuts, the profile records, and setting a nickname. Each
 * test signs in as a registered guest, registers its rows and answers, then enters the menu
 * through Menu.Enter. OpenProfile and TypeNickname hold the shared steps. The tests expect an
 * answer given as a JSON list to hand its entries to successive calls in order.
 */
using System.Linq;
using Xunit;

/// <summary>The player bar over the main menu, my profile and the nickname change.</summary>
public class PlayerBarTests
{
    /// <summary>
    /// The nickname is empty, so the id shows as the name; MyProfileShowsMyRecordsAndBestSongs
    /// looks for the counts 3 to 7 and the ranks 8 and 90, shown as 8TH and 90TH.
    /// </summary>
    const string Profile = @"{ ""Data"": { ""U_id"": ""guest1001"", ""U_nick"": """", ""U_country"": ""jp"", ""U_avatar"": 1,
        ""Allper"": 3, ""Allcom"": 4, ""Gold"": 5, ""Silver"": 6, ""Bronze"": 7, ""Local_rank"": 8, ""Individual_rank"": 90 } }";

    static TsUIOutGamePopupManager_UserProfile OpenProfile(GameRun run)
    {
        // Both profile answers are registered before the menu is entered and the popup is opened
        // from the bar.
        run.Answer("user.getProfile", Profile);
        // Two best-song entries, so the third ranking slot stays blank.
        run.Answer("user.getProfileMusic", "{ \"Data\": [ { \"Music_idx\": 11, \"Single_score\": 987654, \"Single_cnt\": 12 }, { \"Music_idx\": 12, \"Single_score\": 876543, \"Single_cnt\": 3 } ] }");
        Menu.Enter(run);
        GameRun.Find<TsUIOutGameMyInfomationController>().OnUIEventOpenUserInfomation();
        Assert.True(run.RunUntil(() => GameRun.Find<TsUIOutGamePopupManager_UserProfile>() != null));
        return GameRun.Find<TsUIOutGamePopupManager_UserProfile>();
    }

    /// <summary>Types a nickname into the change popup (opened from the bar) and confirms it.</summary>
    static void TypeNickname(GameRun run, string nickname)
    {
        // The popup is opened from the bar, not the profile; OK checks the text before any
        // confirmation or server call.
        GameRun.Find<TsUIOutGameMyInfomationController>().OnUIEventChangeNickname();
        TsUIOutGamePopupManager_ChangeNickname popup = GameRun.Find<TsUIOutGamePopupManager_ChangeNickname>();
        Player.Set(popup.m_inputChangeNickname.gameObject, nickname);
        popup.OnUIEventOK_String();
    }

    [Fact]
    public void TheBarShowsMyPointsAndCountsDownToTheNextCredit()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            run.Rows("SystemString", Menu.Text(eSystemStringType.OutGame_4000089, "next {0:00}:{1:00}:{2:00}") + Menu.Text(eSystemStringType.OutGame_4000090, "full at {0}"));
            // The first answer has 3 credits with the next one 2 s away; the second, fetched once
            // the countdown ends, has 4.
            run.Answer("user.getAllPoint", "[ { \"Data\": { \"U_gold\": 480, \"U_cp\": 25, \"U_credit\": 3, \"Next_credit_time\": 2 } }, { \"Data\": { \"U_gold\": 480, \"U_cp\": 25, \"U_credit\": 4 } } ]");
            Menu.Enter(run);
            TsUIOutGameMyInfomationController bar = GameRun.Find<TsUIOutGameMyInfomationController>();
            Assert.Equal(new[] { "[b]guest1001[/b]", "480", "25", "3" }, new[] { bar.m_labelName.text, bar.m_labelCount_GP.text, bar.m_labelCount_CP.text, bar.m_labelCount_Credit.text });
            // The countdown text appears only in the toast.
            Assert.DoesNotContain(GameRun.Labels(), l => l.StartsWith("next"));
            bar.OnUIEventOpenToastCredit();
            run.Run(0.1f);
            // The remaining time is accepted as either 1 or 2 seconds.
            Assert.Single(GameRun.Labels(), l => System.Text.RegularExpressions.Regex.IsMatch(l, "^next 00:00:0[12]$"));
            run.Run(1);
            // The toast closes itself within a second.
            Assert.Null(GameRun.Find<TsUIOutGameToastCreditController>());
            Assert.DoesNotContain(GameRun.Labels(), l => l.StartsWith("next"));

            // Real time is slept past the 2 s rather than running frames; the bar then fetches
            // points again and shows 4.
            System.Threading.Thread.Sleep(2100);
            Assert.True(run.RunUntil(() => bar.m_labelCount_Credit.text == "4"));
            bar.OnUIEventOpenToastCredit();
            run.Run(0.1f);
            // With no next-credit time the toast shows the full-at text instead.
            Assert.Contains("full at 5", GameRun.Labels());
            // Exactly two fetches: one at entry and one after the countdown ended.
            Assert.Equal(2, run.Calls().Count(c => c == "user.getAllPoint"));
        }
    }

    [Fact]
    public void TheCurrencyButtonsOpenTheCreditAndCpStoreTabs()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            Menu.Enter(run);
            TsUIOutGameMyInfomationController bar = GameRun.Find<TsUIOutGameMyInfomationController>();
            // The credit shortcut opens the store straight on the Credit tab, skipping Home.
            bar.OnUIEventOpenStore_Credit();
            Assert.True(run.RunUntil(() => GameRun.Find<TsUIStoreTab_Credit>() != null));
            Assert.Null(GameRun.Find<TsUIStoreTab_Home>());
            GameRun.Find<TsUIOutGameStoreManager2>().OnUIEventClose();
            // The store panel must be gone before the next shortcut is pressed.
            Assert.True(run.RunUntil(() => !SGT.UIOutGame.IsActivePanel(ePanelOutGame.Store)));
            bar.OnUIEventOpenStore_CP();
            Assert.True(run.RunUntil(() => GameRun.Find<TsUIStoreTab_CP>() != null));
        }
    }

    [Fact]
    public void MyProfileShowsMyRecordsAndBestSongs()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            run.Rows("Music", "INSERT INTO Music (i_MusicIndex, i_AlbumIndex, s_CDNPath) VALUES (11, 1, 'song11'), (12, 1, 'song12');");
            run.Rows("MusicInfo", "INSERT INTO EN (i_MusicIndex, s_MusicTitle) VALUES (11, 'First Light'), (12, 'Night Drive');");
            TsUIOutGamePopupManager_UserProfile profile = OpenProfile(run);
            run.Run(0.5f);
            string[] shown = profile.GetComponentsInChildren<UILabel>().Select(l => l.text).ToArray();
            // Country jp is shown as Japan, ranks get a TH suffix, and each best song shows its
            // title and score.
            foreach (string text in new[] { "guest1001", "Japan", "3", "4", "5", "6", "7", "8TH", "90TH", "+ 0", "First Light", "987654", "Night Drive", "876543" })
                Assert.Contains(text, shown);
            user.getProfileMusicDataInfo asked = run.Received<user.getProfileMusic>("user.getProfileMusic").Data;
            // The song list request asks with u_seq 1001 and limits 0 to 3.
            Assert.Equal(new long[] { 1001, 0, 3 }, new long[] { asked.Get_u_seq, asked.Start_limit, asked.End_limit });
            Assert.Equal("", profile.m_cUserProfileBestRankingController_3rd.m_labelMusicTitle.text);
            // The change button shows while no nickname is set.
            Assert.True(profile.m_goButtonChangeNickname.activeSelf);
        }
    }

    [Fact]
    public void ANicknameIsSetOnceFromTheProfile()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            run.Rows("SystemString", Menu.Text(eSystemStringType.Network_Confirm_Change_Nickname, "Use this nickname?"));
            run.Answer("user.updateNickName", "{ \"Data\": { \"Nickname\": \"Neo\" } }");
            TsUIOutGamePopupManager_UserProfile profile = OpenProfile(run);
            profile.OnUIEventChangeNickname();
            TsUIOutGamePopupManager_ChangeNickname popup = GameRun.Find<TsUIOutGamePopupManager_ChangeNickname>();
            Player.Set(popup.m_inputChangeNickname.gameObject, "Neo");
            popup.OnUIEventOK_String();
            // OK on a valid name asks for confirmation first; confirming sends updateNickName.
            Assert.True(Menu.Shows("Use this nickname?"));
            GameRun.Find<TsUIOutGamePopupManager_OkCancel>().OnUIEventOK();
            Assert.True(run.RunUntil(() => profile.m_labelUserNicknameOrID.text == "Neo"));
            Assert.Equal("Neo", run.Received<user.updateNickName>("user.updateNickName").Data.Nickname);
            // Once set, the button is hidden and the new name reaches the bar in bold tags, the
            // user table and the SDK game info.
            Assert.False(profile.m_goButtonChangeNickname.activeSelf);
            Assert.Equal("[b]Neo[/b]", GameRun.Find<TsUIOutGameMyInfomationController>().m_labelName.text);
            Assert.Equal("Neo", SGT.Table.GetTable<UserInfoTable>().GetUserInfoData().strUserNickname);
            Assert.Equal("Neo", ZenvaLorSDK.ZenvaLorController.Instance.GameInfo.RoalName);
        }
    }

    [Theory]
    [InlineData("")]
    [InlineData("Neo Neo")]
    [InlineData("bastard")]
    [InlineData("xmeaniex")]
    public void ANicknameThatIsEmptyMalformedOrABadWordIsRefused(string nickname)
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            run.Rows("SystemString", Menu.Text(eSystemStringType.Network_CanNotUse_Nickname, "This nickname cannot be used"));
            // The check matches inside longer text: xmeaniex contains the listed word.
            run.Rows("BadWords", "INSERT INTO BadWords VALUES ('meanie');");
            Menu.Enter(run);
            TypeNickname(run, nickname);
            Assert.True(Menu.Shows("This nickname cannot be used"));
            run.Run(1);
            // A refused name is never sent to the server.
            Assert.DoesNotContain("user.updateNickName", run.Calls());
        }
    }

    [Fact]
    public void AServerRefusalKeepsTheNicknamePopupOpen()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            run.Answer("user.updateNickName", "{ \"Error\": { \"Code\": 301, \"Errmsg\": \"Nickname taken\" } }");
            Menu.Enter(run);
            TypeNickname(run, "Neo");
            // The server's Errmsg is shown while the popup stays open and the bar keeps the id.
            GameRun.Find<TsUIOutGamePopupManager_OkCancel>().OnUIEventOK();
            Assert.True(run.RunUntil(() => Menu.Shows("Nickname taken")));
            run.Run(1);
            Assert.NotNull(GameRun.Find<TsUIOutGamePopupManager_ChangeNickname>());
            Assert.Equal("[b]guest1001[/b]", GameRun.Find<TsUIOutGameMyInfomationController>().m_labelName.text);
        }
    }

    [Fact]
    public void TheProfileLeadsToACollectionTab()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            // The avatar collection button closes the profile and opens Collection on its Avatar
            // menu.
            OpenProfile(run).OnUIEventCollection_Avatar();
            Assert.True(run.RunUntil(() => GameRun.Find<TsUIOutGameMainManager_Collection>() != null && GameRun.Find<TsUIOutGamePopupManager_UserProfile>() == null));
            Assert.Equal(TsUIOutGameMainManager_Collection.eMenu.Avatar, SGT.Global.CurrentCollection);
        }
    }
}
