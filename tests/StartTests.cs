/*
 * Drives the game from a cold start through splash, title and country choice to the main menu.
 * Each test uses one GameRun and stops and starts it to play a second launch that keeps what the
 * first one saved. Scene changes are checked through the "[MoveScene]" lines in run.Output, and
 * the stored values and the requests the game sent are checked afterwards.
 */
using System.Linq;
using Xunit;

/// <summary>The start: from the first scene to the main menu.</summary>
public class StartTests
{
    /// <summary>
    /// Taps the country's label, then confirms the selection popup and its confirmation popup, in
    /// that order, since the confirm popup is looked up right after the first OK.
    /// </summary>
    static void ChooseCountry(string name)
    {
        GameRun.TapLabel(name, "OnUIEventSelect");
        GameRun.Find<TsUISelectCountryPopupManager_SelectCountry>().OnUIEventOK();
        GameRun.Find<TsUISelectCountryPopupManager_SelectCountryConfirm>().OnUIEventOK();
    }

    [Fact]
    public void TheSplashAndTheTitleLeadOnAndATapOnEitherGoesOnAtOnce()
    {
        using (GameRun run = new GameRun().SignInAnswers())
        {
            run.Start();
            Assert.True(run.RunUntil(() => run.InScene(eScene.Title)));
            Assert.Contains("[MoveScene] Splash -> SelectMode", run.Output);
            run.Run(0.5f);
            TsUITitleManagerSGT title = GameRun.Find<TsUITitleManagerSGT>();
            // Half a second in, the title shows a progress of one or two digits and a percent
            // sign, such as 42%; the tap then jumps it to 100% and moves straight on to country
            // selection.
            Assert.Matches("^[0-9]{1,2}%$", title.m_labelProgress.text);
            title.OnUIEventGoToNextScene();
            Assert.Equal("100%", title.m_labelProgress.text);
            Assert.Contains("[MoveScene] Title -> SelectCountry", run.Output);

            // A second launch restarts at the splash, so the tap on the splash itself can be
            // checked.
            run.Stop();
            run.Start();
            Assert.True(run.RunUntil(() => run.InScene(eScene.Splash)));
            GameRun.Find<TsUISplashManagerSGT>().OnUIEventGoToNextScene();
            Assert.Contains("[MoveScene] Splash -> Title", run.Output);
        }
    }

    [Fact]
    public void FirstRunChoosesTheCountryAndTheSecondRunSkipsIt()
    {
        using (GameRun run = new GameRun().SignInAnswers())
        {
            run.Start();
            Assert.True(run.RunUntil(() => run.InScene(eScene.SelectCountry)));
            ChooseCountry("Japan");
            Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
            // The saved choice is the upper-case JP, while the join request carries the lower-case
            // jp.
            Assert.Equal("JP", SGT.Data.Load_SelectedCountry());
            Assert.Equal("jp", run.Received<user.userJoin>("user.userJoin").Data.Country);

            run.Stop();
            // registered: true makes sign-in describe an existing account, so this launch must
            // reach the menu without the country screen.
            run.SignInAnswers(registered: true).Start();
            Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
            Assert.DoesNotContain("[MoveScene] Title -> SelectCountry", run.Output);
            run.Run(1);
            Assert.Contains("500", GameRun.Labels());
        }
    }

    [Fact]
    public void PatchReloadsTheTablesOnlyWhenTheServerCacheIsNewer()
    {
        using (GameRun run = new GameRun().SignInAnswers(uptime: 0))
        {
            // main.main is answered in advance, but with uptime 0 the patch step must not call it.
            run.Answer("main.main", "{ \"Data\": {} }");
            run.Start();
            Assert.True(run.RunUntil(() => run.InScene(eScene.SelectCountry)));
            ChooseCountry("Japan");
            Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
            Assert.DoesNotContain("main.main", run.Calls());

            run.Stop();
            // Uptime 3 is newer than what the first launch stored, so main.main is called and 3 is
            // saved.
            run.SignInAnswers(uptime: 3, registered: true).Start();
            Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
            Assert.Contains("main.main", run.Calls());
            Assert.Equal(3, SGT.Data.Load_Uptime());
        }
    }
}
