/*
 * Drives the collection tab end to end against canned server answers: each test builds a run from
 * Answers, opens the tab through the main menu's toggle, taps tabs, list rows and popups, and
 * checks the labels, the tables the game keeps and the requests the server logged. The helpers
 * build on each other: Open starts the run only if no server is up yet, Tap and OpenExchange need
 * the tab that Open returns, and Reward, TapAvatar and OpenAvatars expect the popup or tab from
 * the step before to be showing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The collection tab: play history, titles, special collections and avatars.</summary>
public class CollectionTests
{
	/// <summary>
	/// The owned part count is the only value tests vary. With the default 6 owned against a
	/// Piece_cnt of 10, the player is 4 parts short, and the reward with Buy_cnt 3 is affordable.
	/// getProfileMusic is a JSON array, so the server hands out its two pages in turn.
	/// </summary>
	static GameRun Answers(int parts = 6)
	{
		return new GameRun().SignInAnswers(registered: true)
			.Answer("main.getCollection", @"{ ""Data"": [ { ""Idx"": 7, ""Music_idx"": 101, ""Piece_cnt"": 10, ""Item_list"": [ { ""Idx"": 1, ""Item_type"": 4, ""Item_value"": 2, ""Buy_cnt"": 3 }, { ""Idx"": 2, ""Item_type"": 9, ""Item_value"": 6, ""Buy_cnt"": 4 } ] } ] }")
			.Answer("user.getUserCollection", @"{ ""Data"": [ { ""Music_idx"": 101, ""Value"": " + parts + @", ""Get_time"": ""2026-01-02"" } ] }")
			.Answer("main.titleList", @"{ ""Data"": [ { ""Idx"": 5, ""Title"": ""Rookie"", ""Event_point"": 2 }, { ""Idx"": 6, ""Title"": ""Star"", ""Event_point"": 3 } ] }")
			.Answer("user.userTitleList", @"{ ""Data"": { ""Title"": [ 5, 6 ] } }")
			.Answer("main.avatarList", @"{ ""Data"": [ { ""Idx"": 1 }, { ""Idx"": 2 } ] }")
			.Answer("user.getProfile", @"{ ""Data"": { ""Single_score"": 1234, ""Single_cnt"": 3 } }")
			.Answer("user.getProfileMusic", @"[ { ""Data"": [ { ""Music_idx"": 101, ""Single_score"": 900 }, { ""Music_idx"": 102, ""Single_score"": 800 } ] }, { ""Data"": [ { ""Music_idx"": 103, ""Single_score"": 700 } ] } ]");
	}

	/// <summary>Reaches the main menu and opens the collection tab.</summary>
	static TsUIOutGameMainManager_Collection Open(GameRun run)
	{
		// Answers only writes answer files, so the first Open starts the servers; OpenAvatars has
		// already started its second run, and this check keeps that run from being started again.
		if (run.Api == null) run.Start();
		Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
		// The manager is read through the main menu before the toggle is tapped, so the reference
		// is taken while the tab is still hidden.
		TsUIOutGameMainManager_Collection c = SGT.UIOutGame.m_cUIOutGameMainManager.m_TsUIOutGameMainManager_Collection;
		GameRun.Find<TsUIOutGameBaseManager>().OnUIEventToggleCollection(true);
		run.Run(1);
		return c;
	}

	/// <summary>
	/// SendMessage goes to whichever component on the toggle object handles OnClick, as a tap
	/// would. The one-second run lets the tab change take effect before the tab object is looked up
	/// by name.
	/// </summary>
	static GameObject Tap(GameRun run, TsUIOutGameMainManager_Collection c, string toggle, string tab)
	{
		c.transform.Find(toggle).gameObject.SendMessage("OnClick");
		run.Run(1);
		return c.transform.Find(tab).gameObject;
	}

	/// <summary>
	/// Taps the first special collection row in the special tab, which is the only entry in the
	/// main.getCollection answer (Idx 7, 2 rewards).
	/// </summary>
	static TsUIOutGamePopupManager_Collection_ExchangeParts OpenExchange(GameRun run, TsUIOutGameMainManager_Collection c)
	{
		Tap(run, c, "m_toggleSpecial", "m_goTabSpecial").GetComponentInChildren<TsUIItemCollectionSpecial>().OnClick();
		Assert.True(run.RunUntil(() => GameRun.Find<TsUIOutGamePopupManager_Collection_ExchangeParts>() != null));
		return GameRun.Find<TsUIOutGamePopupManager_Collection_ExchangeParts>();
	}

	/// <summary>
	/// Index 0 is the first Item_list entry (Idx 1, type 4, value 2, costing 3 parts). Index 1 is
	/// the second entry, which costs 4.
	/// </summary>
	static TsUIItemCollectionSpecialDetail Reward(int index)
	{
		return GameRun.Find<TsUIOutGamePopupManager_Collection_ExchangeParts>().GetComponentsInChildren<TsUIItemCollectionSpecialDetail>().First(i => i.Index == index);
	}

	[Fact]
	public void TabsSwitchAndTheChosenTabIsKept()
	{
		// Play info is the tab that shows first; choosing Title must hide it and be recorded in
		// the global CurrentCollection, so that leaving for My Songs and coming back reopens Title
		// rather than play info or Special.
		using (GameRun run = Answers())
		{
			TsUIOutGameMainManager_Collection c = Open(run);
			Assert.True(c.transform.Find("m_goTabPlayInfo").gameObject.activeSelf);
			Assert.False(Tap(run, c, "m_toggleTitle", "m_goTabTitle").transform.parent.Find("m_goTabPlayInfo").gameObject.activeSelf);
			Assert.True(c.transform.Find("m_goTabTitle").gameObject.activeInHierarchy);
			Assert.Equal(TsUIOutGameMainManager_Collection.eMenu.Title, SGT.Global.CurrentCollection);

			GameRun.Find<TsUIOutGameBaseManager>().OnUIEventToggleMySongs(true);
			run.Run(1);
			Assert.False(c.gameObject.activeInHierarchy);
			GameRun.Find<TsUIOutGameBaseManager>().OnUIEventToggleCollection(true);
			run.Run(1);
			Assert.True(c.transform.Find("m_goTabTitle").gameObject.activeInHierarchy);
			Assert.False(c.transform.Find("m_goTabSpecial").gameObject.activeSelf);
		}
	}

	[Fact]
	public void PlayHistoryPagesOnDragEnd()
	{
		// The profile's Single_score of 1234 is shown with a thousands separator. The first page
		// holds 2 songs; dragging to the end fetches the second page, whose 700 lands in row 2.
		// Received returns the last request, and its Start_limit of 2 equals the count of rows
		// already shown.
		using (GameRun run = Answers())
		{
			TsUIOutGameMainManager_Collection c = Open(run);
			Assert.Contains("1,234", GameRun.Labels());
			CUIListView list = c.transform.Find("m_goTabPlayInfo").GetComponentInChildren<CUIListView>();
			Assert.Contains("900", Lists.Row(list, 0));
			Assert.Contains("800", Lists.Row(list, 1));
			Lists.DragToEnd(list);
			Assert.True(run.RunUntil(() => Lists.Row(list, 2).Contains("700")));
			Assert.Equal(2, run.Received<user.getProfileMusic>("user.getProfileMusic").Data.Start_limit);
		}
	}

	/// <summary>The account's avatar was 2 on an earlier run and is 1 now, so it owns both.</summary>
	static TsUIOutGameMainManager_Collection OpenAvatars(GameRun run)
	{
		// The answer file here is the registered one that Answers wrote, so only its avatar value
		// changes. The first run signs in wearing avatar 2; SignInAnswers then rewrites the answer
		// back to avatar 1. The second Start uses the same Folder, so the game treats it as the
		// same device starting again.
		run.Answer("user.userLogin", System.IO.File.ReadAllText(System.IO.Path.Combine(run.ServerData, "api", "user.userLogin.json")).Replace("\"U_avatar\": 1", "\"U_avatar\": 2"));
		run.Start();
		Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
		run.Stop();
		run.SignInAnswers(registered: true).Start();
		TsUIOutGameMainManager_Collection c = Open(run);
		Tap(run, c, "m_toggleAvatar", "m_goTabPAvatar");
		TapAvatar(run, c);
		return c;
	}

	/// <summary>
	/// Row Index 1 is the second entry of main.avatarList, which is avatar 2, so confirming asks
	/// the server for avatar 2.
	/// </summary>
	static void TapAvatar(GameRun run, TsUIOutGameMainManager_Collection c)
	{
		c.transform.Find("m_goTabPAvatar").GetComponentsInChildren<TsUIITemCollectionAvatar>().First(i => i.Index == 1).OnUIEventClick();
		Assert.True(run.RunUntil(() => GameRun.Find<TsUIOutGamePopupManager_ChangeAvatar>() != null));
	}

	[Fact]
	public void ChangeAvatarWearsTheChosenOne()
	{
		using (GameRun run = Answers().Answer("user.updateAvatar", @"{ ""Data"": { ""U_avatar"": 2 } }"))
		{
			OpenAvatars(run);
			GameRun.Find<TsUIOutGamePopupManager_ChangeAvatar>().OnUIEventOK();
			Assert.True(run.RunUntil(() => SGT.Table.GetTable<UserInfoTable>().GetAvatarIndex() == 2));
			Assert.Equal(2, run.Received<user.updateAvatar>("user.updateAvatar").Data.U_avatar);
		}
	}

	[Fact]
	public void ChangeAvatarIsRefusedOfflineAndOffersRetryOnError()
	{
		// With the network off, the game must show the Store_5000019 notice without calling the
		// server. With the network back on, a retry reaches the server, which answers with error
		// 5, so a message box with the common network check text appears and the worn avatar stays
		// 1.
		using (GameRun run = Answers().Answer("user.updateAvatar", @"{ ""Error"": { ""Code"": 5, ""Errmsg"": ""failed"" } }"))
		{
			TsUIOutGameMainManager_Collection c = OpenAvatars(run);
			Player.Network(false);
			GameRun.Find<TsUIOutGamePopupManager_ChangeAvatar>().OnUIEventOK();
			Assert.True(run.RunUntil(() => GameRun.Labels().Contains("Store_5000019")));
			Assert.DoesNotContain("user.updateAvatar", run.Calls());

			Player.Network(true);
			GameRun.Find<TsUIOutGamePopupManager_Ok>().OnUIEventOK();
			TapAvatar(run, c);
			GameRun.Find<TsUIOutGamePopupManager_ChangeAvatar>().OnUIEventOK();
			Assert.True(run.RunUntil(() => GameRun.Find<TsUIMessageBoxManager>() != null && GameRun.Labels().Contains("Network_Check_Network_Common")));
			Assert.Equal(1, SGT.Table.GetTable<UserInfoTable>().GetAvatarIndex());
		}
	}

	[Fact]
	public void ExchangePartsForAReward()
	{
		// Exchanging reward 0 sends the collection Idx 7 with reward Idx 1. The answer's type 4,
		// value 2 must add avatar 2 to the user's avatars. The 6 owned parts minus the reward's
		// cost of 3 leaves 3, both on the popup's count label and in the cached collection.
		using (GameRun run = Answers().Answer("user.buyCollectionItem", @"{ ""Data"": { ""Item_type"": 4, ""Item_value"": 2 } }"))
		{
			TsUIOutGamePopupManager_Collection_ExchangeParts popup = OpenExchange(run, Open(run));
			Reward(0).OnClickMessage();
			Assert.True(run.RunUntil(() => GameRun.Find<TsUIOutGamePopupManager_Collection_ExchangeSubmit>() != null));
			GameRun.Find<TsUIOutGamePopupManager_Collection_ExchangeSubmit>().OnUIEventOK();
			Assert.True(run.RunUntil(() => SGT.Table.GetTable<UserAvatarTable>().ContainsKey(2)));
			user.buyCollectionItem req = run.Received<user.buyCollectionItem>("user.buyCollectionItem");
			Assert.Equal(new[] { 7, 1 }, new[] { req.Data.Special_music_idx, req.Data.Idx });
			Assert.Contains("3", popup.GetComponentsInChildren<UILabel>().Where(l => l.name == "m_lbPartsCount").Select(l => l.text));
			Assert.Equal(3, SGT.API.GetUserCollectionReturn.Data[0].Value);
		}
	}

	[Fact]
	public void BuyTheMissingParts()
	{
		// Buying the missing parts asks for 10 minus 6, which is 4 of collection 7. The answer's
		// U_cp and U_gold must replace the user's CP and gold, the owned count must reach the full
		// 10, and a confirmation label must show.
		using (GameRun run = Answers().Answer("user.buyPiece", @"{ ""Data"": { ""Idx"": 7, ""U_cp"": 15, ""U_gold"": 400, ""U_mp"": 3 } }"))
		{
			OpenExchange(run, Open(run)).OnClickMessagePurchasePiece();
			Assert.True(run.RunUntil(() => GameRun.Find<TsUIOutGamePopupManager_Collection_PurchaseParts>() != null));
			GameRun.Find<TsUIOutGamePopupManager_Collection_PurchaseParts>().OnUIEventOK();
			Assert.True(run.RunUntil(() => SGT.API.GetUserCollectionReturn.Data[0].Value == 10));
			user.buyPiece req = run.Received<user.buyPiece>("user.buyPiece");
			Assert.Equal(new[] { 7, 4 }, new[] { req.Data.Idx, req.Data.Cnt });
			UserInfoTable info = SGT.Table.GetTable<UserInfoTable>();
			Assert.Equal(new long[] { 15, 400 }, new long[] { info.GetUserCP(), info.GetUserGP() });
			Assert.Contains("ZenvaLor_13000225", GameRun.Labels());
		}
	}

	[Fact]
	public void ExchangeIgnoresTapsWhileWaitingRefusesPartsAtTheNeedAndShowsServerErrors()
	{
		// With 10 owned, which is already the Piece_cnt, the buy-parts button must open nothing.
		// During the pending exchange, a tap on reward 1 must leave the submit popup on reward 0
		// and add no second request. The server's Errmsg is then shown as a label and the owned
		// count stays 10.
		using (GameRun run = Answers(parts: 10).Answer("user.buyCollectionItem", @"{ ""Error"": { ""Code"": 11, ""Errmsg"": ""not enough parts"" } }"))
		{
			OpenExchange(run, Open(run)).OnClickMessagePurchasePiece();
			run.Run(1);
			Assert.Null(GameRun.Find<TsUIOutGamePopupManager_Collection_PurchaseParts>());

			Reward(0).OnClickMessage();
			Assert.True(run.RunUntil(() => GameRun.Find<TsUIOutGamePopupManager_Collection_ExchangeSubmit>() != null));
			TsUIOutGamePopupManager_Collection_ExchangeSubmit submit = GameRun.Find<TsUIOutGamePopupManager_Collection_ExchangeSubmit>();
			submit.OnUIEventOK();
			Reward(1).OnClickMessage();
			Assert.Equal(0, submit.Index);
			Assert.True(run.RunUntil(() => GameRun.Labels().Contains("not enough parts")));
			Assert.Single(run.Calls(), c => c == "user.buyCollectionItem");
			Assert.DoesNotContain("user.buyPiece", run.Calls());
			Assert.Equal(10, SGT.API.GetUserCollectionReturn.Data[0].Value);
		}
	}

	[Fact]
	public void EquipATitle()
	{
		// Title row Index 1 is the second entry of main.titleList, so it shows Star and equips
		// title Idx 6. The answer carries no title, so the 6 in UserInfoTable must come from the
		// row that was tapped. The row's selected marker must then be shown.
		using (GameRun run = Answers().Answer("user.updateUserTitle", @"{ ""Data"": {} }"))
		{
			TsUIItemCollectionTitle row = Tap(run, Open(run), "m_toggleTitle", "m_goTabTitle").GetComponentsInChildren<TsUIItemCollectionTitle>().First(i => i.Index == 1);
			Assert.Contains("Star", row.GetComponentsInChildren<UILabel>().Select(l => l.text));
			row.OnClick();
			Assert.True(run.RunUntil(() => SGT.Table.GetTable<UserInfoTable>().GetTitleIndex() == 6));
			Assert.Equal(6, run.Received<user.updateUserTitle>("user.updateUserTitle").Data.U_title);
			Assert.True(row.transform.Find("m_goSelected").gameObject.activeSelf);
		}
	}
}
