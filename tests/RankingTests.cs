/*
 * Drives the ranking tab through scripted server answers and checks the labels each view renders.
 * OpenRanking registers answers for the five rank calls, starts the game, opens the tab and
 * returns the run; each test then opens one view from it. The paging calls are answered with
 * two-element arrays, a first page starting at rank 1 and a second at rank 3. Pages checks that
 * dragging a list to its end requests the page from rank 3 and appends its rows below the first
 * page. Lists turns a row into its label texts so assertions can look for rank, name and score
 * strings.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Helpers for list views: a row's label texts and a drag delivered to the list as a touch would.</summary>
public static class Lists
{
	/// <summary>
	/// Returns the label texts of the item at index. It returns an empty array when no item exists
	/// there, so a polling condition sees false while rows are still loading instead of throwing.
	/// </summary>
	public static string[] Row(CUIListView list, int index)
	{
		GameObject row = list.GetItem(index);
		return row == null ? new string[0] : row.GetComponentsInChildren<UILabel>().Select(l => l.text).ToArray();
	}

	/// <summary>Drags the list's content up past the last row.</summary>
	public static void DragToEnd(CUIListView list) { Player.Drag(list.GetItem(0), 0f, 10000f); }
}

/// <summary>The ranking tab: the overview and the nation, local, individual and masters rankings.</summary>
public class RankingTests
{
	/// <summary>
	/// Builds one ranking page answer with End_limit 2 and My_rank 2. The more text is inserted
	/// verbatim before My_rank, so it must be empty or end with a comma. For example, Page(3, Jp,
	/// rows) yields Start_limit 3 and Select_country jp.
	/// </summary>
	static string Page(int start, string more, string rows)
	{
		return @"{ ""Data"": { ""Start_limit"": " + start + @", ""End_limit"": 2, " + more + @" ""My_rank"": { ""Rank"": 2 }, ""Rank_list"": [ " + rows + " ] } }";
	}

	/// <summary>
	/// Ends in a comma so that Page can insert it in front of My_rank.
	/// </summary>
	const string Jp = @"""Select_country"": ""jp"",";

	/// <summary>
	/// The nation answer puts the United States first with 9 gold. Each paging call gets a first
	/// page from rank 1 with two rows and a second page from rank 3 with one row; the tests expect
	/// the second element to answer the request sent after the drag.
	/// </summary>
	static GameRun OpenRanking()
	{
		GameRun run = new GameRun().SignInAnswers(registered: true)
			.Answer("rank.getRankMain", @"{ ""Data"": { ""Country_rank"": [ { ""Country"": ""jp"", ""Gold"": 5, ""Silver"": 2, ""Bronze"": 1 } ], ""My_country_rank"": { ""Rank"": 7, ""U_country"": ""jp"" }, ""Total_country_my_rank"": { ""Rank"": 42 }, ""Masters_rank"": { ""Rank"": 3 } } }")
			.Answer("rank.getCountryRank", @"{ ""Data"": [ { ""Country"": ""us"", ""Gold"": 9 }, { ""Country"": ""jp"", ""Gold"": 5, ""Silver"": 2, ""Bronze"": 1 } ] }")
			.Answer("rank.getCountryMyRank", "[" + Page(1, Jp, @"{ ""U_nick"": ""aki"" }, { ""U_nick"": ""guest1001"" }") + "," + Page(3, Jp, @"{ ""U_nick"": ""ren"" }") + "]")
			.Answer("rank.getTotalCountryRank", "[" + Page(1, "", @"{ ""U_nick"": ""sam"", ""U_country"": ""us"" }, { ""U_nick"": ""aki"", ""U_country"": ""jp"" }") + "," + Page(3, "", @"{ ""U_nick"": ""kim"", ""U_country"": ""us"" }") + "]")
			.Answer("rank.getMastersRank", "[" + Page(1, "", @"{ ""U_nick"": ""max"", ""U_country"": ""us"", ""All_perfect_plus"": 12 }, { ""U_nick"": ""aki"", ""U_country"": ""jp"" }") + "," + Page(3, "", @"{ ""U_nick"": ""zed"", ""U_country"": ""us"" }") + "]");
		run.Start();
		Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
		// Opens the ranking tab directly through its toggle handler once the out-game scene is
		// reached. The run is returned only after the ranking manager exists, so callers can look
		// it up at once.
		GameRun.Find<TsUIOutGameBaseManager>().OnUIEventToggleRanking(true);
		Assert.True(run.RunUntil(() => GameRun.Find<TsUIOutGameMainManager_Ranking>() != null));
		return run;
	}

	/// <summary>Opens a ranking popup, reads its first page, drags to its end and reads the next page.</summary>
	static void Pages<T>(GameRun run, Action open, Func<T, CUIListView> list, string call, string first, string next) where T : Component
	{
		open();
		// The condition finds the popup again on every poll, since it may not exist yet when open
		// returns, and waits until row 0 carries the first name.
		Assert.True(run.RunUntil(() => GameRun.Find<T>() != null && Lists.Row(list(GameRun.Find<T>()), 0).Contains(first)));
		// The same list view is kept across the drag, so the second page must be appended to it
		// rather than shown in a new list.
		CUIListView view = list(GameRun.Find<T>());
		Assert.Contains("[b]2ND[/b]", Lists.Row(view, 1));
		Lists.DragToEnd(view);
		Assert.True(run.RunUntil(() => Lists.Row(view, 2).Contains(next)));
		Assert.Contains("[b]3RD[/b]", Lists.Row(view, 2));
		// The request type differs from call to call, so dynamic reads Start_limit from whichever
		// request was received last. 3 is the rank at which the second page starts.
		Assert.Equal(3, (int)((dynamic)run.Received<object>(call)).Data.Start_limit);
	}

	[Fact]
	public void TheTabShowsTheTopNationsAndMyRanks()
	{
		using (GameRun run = OpenRanking())
		{
			// Waits for 42ND, which comes from Total_country_my_rank, and then reads the 7TH, 3RD,
			// Japan and 20 labels from one snapshot.
			Assert.True(run.RunUntil(() => GameRun.Labels().Contains("[b]42ND[/b]")));
			string[] labels = GameRun.Labels();
			Assert.Contains("[b]7TH[/b]", labels);
			Assert.Contains("[b]3RD[/b]", labels);
			Assert.Contains("[b]Japan[/b]", labels);
			Assert.Contains("[b]20[/b]", labels);
		}
	}

	[Fact]
	public void NationRankingRanksTheCountriesByTheirMedals()
	{
		using (GameRun run = OpenRanking())
		{
			GameRun.Find<TsUIOutGameMainManager_Ranking>().OnUIEventOpenNation();
			Assert.True(run.RunUntil(() => GameRun.Find<TsUIOutGamePopupManager_NationRanking>() != null));
			CUIListView list = GameRun.Find<TsUIOutGamePopupManager_NationRanking>().m_listViewRankingList;
			// Only the labels of interest are kept from row 0. The United States ranks first,
			// ahead of Japan, even though its answer has gold but no silver or bronze.
			Assert.Equal(new[] { "[b]1ST[/b]", "[b]United States[/b]", "[b]27[/b]" }, Lists.Row(list, 0).Where(t => t.Contains("1ST") || t.Contains("States") || t.Contains("27")));
			Assert.Contains("[b]2ND[/b]", Lists.Row(list, 1));
			Assert.Contains("[b]Japan[/b]", Lists.Row(list, 1));
		}
	}

	[Fact]
	public void LocalRankingPagesOnDragEndAndOpensForANationRow()
	{
		using (GameRun run = OpenRanking())
		{
			TsUIOutGameMainManager_Ranking tab = GameRun.Find<TsUIOutGameMainManager_Ranking>();
			Pages<TsUIOutGamePopupManager_LocalRanking>(run, tab.OnUIEventOpenLocal, p => p.m_listViewRankingList, "rank.getCountryMyRank", "[b]aki[/b]", "[b]ren[/b]");
			// The local ranking opened from the tab asks for the player's own country.
			Assert.Equal("jp", run.Received<rank.getCountryMyRank>("rank.getCountryMyRank").Data.Country);

			tab.OnUIEventOpenNation();
			Assert.True(run.RunUntil(() => GameRun.Find<TsUIOutGamePopupManager_NationRanking>() != null));
			// Row 0 is the United States, so opening the local ranking from that row must send us
			// as the country.
			GameRun.Find<TsUIOutGamePopupManager_NationRanking>().m_listViewRankingList.GetItem(0).GetComponent<TsUIRankingItemController_Nation>().OnUIEventOpenLocalRank();
			Assert.True(run.RunUntil(() => run.Received<rank.getCountryMyRank>("rank.getCountryMyRank").Data.Country == "us"));
		}
	}

	[Fact]
	public void IndividualRankingPagesOnDragEnd()
	{
		using (GameRun run = OpenRanking())
		{
			Pages<TsUIOutGamePopupManager_IndividualRanking>(run, GameRun.Find<TsUIOutGameMainManager_Ranking>().OnUIEventOpenIndividual, p => p.m_listViewRankingList, "rank.getTotalCountryRank", "[b]sam[/b]", "[b]kim[/b]");
		}
	}

	[Fact]
	public void MastersRankingPagesOnDragEnd()
	{
		using (GameRun run = OpenRanking())
		{
			Pages<TsUIOutGamePopupManager_MastersRanking>(run, GameRun.Find<TsUIOutGameMainManager_Ranking>().OnUIEventOpenMasters, p => p.m_listViewRankingList, "rank.getMastersRank", "[b]max[/b]", "[b]zed[/b]");
			// The masters row shows All_perfect_plus 12 from the first masters row.
			Assert.Contains("[b]12[/b]", Lists.Row(GameRun.Find<TsUIOutGamePopupManager_MastersRanking>().m_listViewRankingList, 0));
		}
	}
}
