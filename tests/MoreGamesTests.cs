/*
 * Opens the More Games panel from a signed-in menu, with the API server listing two games: one
 * with a trailer movie and one with an image. The test checks what each card offers and what its
 * buttons open, log and report. The card files are served from the run's own CDN path, built from
 * the API server's base URL.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>More games.</summary>
public class MoreGamesTests
{
    [Fact]
    public void MoreGamesListsTheServerGamesAndPlaysDownloadsAndLinksThem()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            // The trailer and banner files go on the CDN before the menu starts. The moreGames
            // answer is added afterwards and is in place when opening the panel requests the list.
            MenuRun.Reach(run.CdnFile("more/trailer.mp4", new byte[2000]).CdnFile("more/banner.png", new byte[64]));
            string cdn = run.Api.BaseURL + "/cdn/more/";
            run.Answer("main.moreGames", @"{ ""Data"": {
                ""1"": { ""App_id"": 7, ""Material_id"": 3, ""Material_type"": ""mov"", ""Material_link"": """ + cdn + @"trailer.mp4"", ""Thumbnail_url"": """ + cdn + @"banner.png"", ""Link_url_aos"": ""market://details?id=com.example.drums"" },
                ""2"": { ""App_id"": 8, ""Material_type"": ""img"", ""Thumbnail_url"": """ + cdn + @"banner.png"", ""Link_url_aos"": ""https://games.example/piano"" } } }");
            run.Answer("user.MoreGamesLog", "{ \"Data\": {} }");
            TsUIOutGameMoreGameManager page = SGT.UIOutGame.m_cUIOutGameMoreGameManager;
            GameRun.Find<TsUIOutGameBaseManager>().OnUIEventMoreGames();
            Assert.True(run.RunUntil(() => SGT.UIOutGame.IsActivePanel(ePanelOutGame.MoreGames)));
            TsUIMoreGameItemController[] cards = page.m_listUIMoreGameItemControllerList.ToArray();
            // The test expects the first three of the four card objects active and the last
            // hidden.
            Assert.Equal(new[] { true, true, true, false }, cards.Select(c => c.gameObject.activeSelf));
            // Card 0 holds the movie game and offers play and download once its material is
            // loaded. Card 1 holds the image game and offers only its link.
            Assert.True(run.RunUntil(() => cards[0].m_goLoaded.activeSelf));
            Assert.True(cards[0].m_goButtonPlayMovie.activeSelf && cards[0].m_goButtonDownload.activeSelf);
            Assert.True(cards[1].m_goButtonLink.activeSelf && !cards[1].m_goButtonPlayMovie.activeSelf);

            cards[0].OnUIEventPlayMovie();
            Assert.True(TsMonoSingleton<TsOutGameMovieManagerSGT>.Instance.IsActiveMovie());
            // Playing the movie writes a log line carrying App_id 7 and Material_id 3. Opening the
            // download leads to a MoreGamesLog request for App_id 7.
            Assert.Contains("MOREGAME_C_7_3_), action(VIEW_START)", run.Output);
            cards[0].OnUIEventOpenDownload();
            Assert.Contains("OpenURL: market://details?id=com.example.drums", run.Output);
            Assert.True(run.RunUntil(() => run.Calls().Contains("user.MoreGamesLog")));
            Assert.Equal(7, run.Received<user.MoreGamesLog>("user.MoreGamesLog").Data.App_id);
            cards[1].OnUIEventOpenLink();
            Assert.Contains("OpenURL: https://games.example/piano", run.Output);

            // Closing must leave MoreGames as an inactive panel.
            page.OnUIEventClose();
            Assert.True(run.RunUntil(() => !SGT.UIOutGame.IsActivePanel(ePanelOutGame.MoreGames)));
        }
    }
}
