using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Sign-in, accounts and data sync: the jobs of the start not shown in StartTests.</summary>
public class SignInTests
{
    static string User(int seq, string country, int gold) =>
        "{ \"Data\": { \"User\": { \"U_seq\": " + seq + ", \"U_id\": \"guest" + seq + "\", \"U_country\": \"" + country + "\", \"U_gold\": 500, \"Gold\": " + gold
        + ", \"Silver\": 1, \"Bronze\": 2, \"U_join_type\": 4 }, \"Score\": { \"3\": { \"Music_idx\": 3 } } } }";

    /// <summary>A registered device whose sign-in names another account: the connect sequence runs before the account choice.</summary>
    static GameRun ConflictRun(int uptime = 0)
    {
        ZenvaLorSDK.NEOnlineConflict.AccountId = "other-device";
        GameRun run = new GameRun().SignInAnswers(uptime, registered: true);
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
                Assert.Equal("other-device", run.Received<user.getChoiceUser>("user.getChoiceUser").Data.Choice_uuid);
                TsUISelectAccountManagerSGT select = GameRun.Find<TsUISelectAccountManagerSGT>();
                Assert.Equal("4", select.m_cTsUISelectAccountInfoController_01.m_labelUserMedalCount_Gold.text);
                Assert.Equal("9", select.m_cTsUISelectAccountInfoController_02.m_labelUserMedalCount_Gold.text);
                select.OnUIEventSelectAccount_02(true);
                select.OnUIEventOk();
                select.m_cTsUISelectAccountPopupManager.OnUIEventOK();
                Assert.True(run.RunUntil(() => select.m_cTsUISelectAccountPopupManager.m_goPopup_SelectAccount_Confirm.activeSelf));
                Assert.Equal("other-device", run.Received<user.changeUser>("user.changeUser").Data.Change_uuid);
                select.m_cTsUISelectAccountPopupManager.OnUIEventOK();
                Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
                run.Run(1);
                Assert.Contains("[b]guest2002[/b]", GameRun.Labels());
            }
            finally { ZenvaLorSDK.NEOnlineConflict.AccountId = string.Empty; }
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
            finally { ZenvaLorSDK.NEOnlineConflict.AccountId = string.Empty; }
        }
    }

    [Fact]
    public void ANewerServerCacheFoundBySignInLeadsToPatch()
    {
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
                Assert.Equal(3, SGT.Data.Load_Uptime());
            }
            finally { ZenvaLorSDK.NEOnlineConflict.AccountId = string.Empty; }
        }
    }
}
