/*
 * Plays a song to its result screen with the Song helpers and checks what the result scene shows
 * and where each of its buttons leads. Server answers for the score upload, the difficulty rating
 * and the tour are registered before the clear. Some of them begin with an error so that the retry
 * and message box paths run. Result finds the scene again on every read.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The result of a cleared song (Result).</summary>
public class ResultTests
{
	static CsResultScene Result { get { return GameRun.Find<CsResultScene>(); } }

	/// <summary>
	/// GameObject.Find returns only active objects, so this reports whether the named object is
	/// currently visible.
	/// </summary>
	static bool Shown(string name) { return GameObject.Find(name) != null; }

	[Fact]
	public void TheResultShowsScoreMedalEventPointsAndPreviewAndTheWinnerOverlayClosesOnTap()
	{
		using (GameRun run = Song.Add(new GameRun(), Song.Run(10), best: 1000))
		{
			Song.Rival(run, 500);
			// Event_flg 1 makes the event reward object appear, and U_ep 1250 is expected as the
			// label 1,250, with a thousands separator.
			run.Answer("user.updateScore", @"{ ""Data"": { ""U_gold"": 588, ""U_ep"": 1250, ""Event_flg"": 1 } }");
			Song.Clear(run, challenge: true);
			// Runs 1.5 seconds before taking one snapshot of the labels.
			run.Run(1.5f);
			string[] labels = GameRun.Labels();
			Assert.Contains("[b]1700", labels);
			Assert.Contains("[b]10", labels);
			Assert.Contains("[b]88", labels);
			Assert.Contains("[b]1,250", labels);
			Assert.Contains("Test Song", labels);
			Assert.Equal("allcombomedal", GameObject.Find("UiSprite_Medal").GetComponent<UISprite>().spriteName);
			Assert.True(Shown("Obj_newrecord") && Shown("Obj_allperfectPlusLight") && Shown("VersusClearBonus"));
			Assert.True(Songs.Field<GameObject>(Result, "existEventRewardObj").activeSelf);
			AudioSource preview = GameObject.Find("BGM_AudioSource").GetComponent<AudioSource>();
			// The result plays the song's preview clip, named with the _pre_ prefix.
			Assert.True(preview.isPlaying && preview.clip.name == "_pre_" + Song.Name);
			// The winner overlay appears later than the other parts, so the test polls for it; a
			// tap on it must hide it at once.
			Assert.True(run.RunUntil(() => Shown("EndingWin_IfUserWin")));
			Assert.Contains("Gu", GameRun.Labels());
			Result.Click_ResultWinner();
			Assert.False(Shown("EndingWin_IfUserWin"));
		}
	}

	[Fact]
	public void CollectedPiecesShowOneByOneAndTheListWaitsUntilAllAreTaken()
	{
		using (GameRun run = Song.Add(new GameRun(), Song.Run(3)))
		{
			// The two collection entries for music 7 are shown one at a time, x2 first, then x1
			// once the first piece is taken.
			run.Answer("user.updateScore", @"{ ""Data"": { ""U_gold"": 580, ""Update_list"": [ { ""Collection"": [ { ""Music_idx"": 7, ""Cnt"": 2 }, { ""Music_idx"": 7, ""Cnt"": 1 } ] } ] } }");
			Song.Clear(run);
			Assert.True(run.RunUntil(() => GameRun.Labels().Contains("x2")));
			Result.Click_List();
			Result.Click_GetPiece();
			Assert.True(run.RunUntil(() => GameRun.Labels().Contains("x1")));
			// Tapping the list while a piece is still untaken keeps the result scene; only after
			// the last piece is taken does the list lead to the out-game scene.
			Result.Click_List();
			run.Run(1);
			Assert.True(run.InScene(eScene.Result));
			Result.Click_GetPiece();
			run.Run(1);
			Result.Click_List();
			Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
		}
	}

	[Fact]
	public void BackToTheListSendsTheDifficultyRatingRetryingAfterAnError()
	{
		using (GameRun run = Song.Add(new GameRun(), Song.Run(3)))
		{
			// The rating call fails once and succeeds on its retry, while the score upload is
			// still sent only once.
			run.Answer("user.musicPointReview", @"[ { ""Error"": { ""Code"": 5, ""Errmsg"": ""busy"" } }, { ""Data"": {} } ]");
			Song.Clear(run);
			run.Run(1);
			// A slider value of 0.55 is shown as 3.5 and is sent as point 5 for the BASIC
			// difficulty of the song.
			Player.Set(Result.m_sliderUserDifficulty.gameObject, "0.55");
			Assert.Contains("[b]3.5[/b]", GameRun.Labels());
			Result.Click_List();
			Assert.True(run.RunUntil(() => GameRun.Find<TsUIMessageBoxManager>() != null));
			// OK on the error message retries the rating before leaving for the list.
			GameRun.Find<TsUIMessageBoxManager>().OnUIEventOK();
			Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
			Assert.Equal(1, run.Calls().Count(c => c == "user.updateScore"));
			Assert.Equal(2, run.Calls().Count(c => c == "user.musicPointReview"));
			user.reviewDataList rating = run.Received<user.musicPointReview>("user.musicPointReview").Data.Review_point.Single();
			Assert.Equal((Song.Index, (short)eDifficulty.BASIC, 5), (rating.Music_idx, rating.Difficulty, rating.Point));
		}
	}

	[Fact]
	public void RetryPlaysTheSongAgainWithoutTheChallengeAndTheCreditBonus()
	{
		using (GameRun run = Song.Add(new GameRun(), Song.Run(10)))
		{
			Song.Rival(run, 500);
			run.Answer("user.updateScore", @"{ ""Data"": { ""U_gold"": 2260 } }");
			Song.Clear(run, challenge: true, credit: true);
			// The credit bonus is expected to show in the gold right after the clear.
			Assert.Equal(1760, (int)PLAYER_DATA.getGp);
			Result.Click_Retry();
			Assert.True(run.RunUntil(() => run.InScene(eScene.InGame) && Song.Get<bool>("musicDataLoadingCompleted")));
			// Retry turns the challenge mission off for the second play.
			Assert.False(SGT.Global.UseChallengeMission);
			Song.Game.AutoSwitch();
			Assert.True(run.RunUntil(() => run.InScene(eScene.Result)));
			// The second clear gives no credit bonus, so the gold the test expects drops.
			Assert.Equal(80, (int)PLAYER_DATA.getGp);
		}
	}

	[Fact]
	public void ATourResultIsSentToTheTourRetriedAfterAnErrorOrLeftBackToTheTour()
	{
		using (GameRun run = Song.Add(new GameRun(), Song.Run(3)).PlaySong())
		{
			// The single error answer serves both attempts, so the retry after OK fails again with
			// the same message.
			run.Answer("tour.endPlayMusic", @"{ ""Error"": { ""Code"": 7, ""Errmsg"": ""tour busy"" } }");
			Song.Game.AutoSwitch();
			Assert.True(run.RunUntil(() => run.InScene(eScene.Result)));
			Assert.True(run.RunUntil(() => GameRun.Labels().Contains("tour busy")));
			// A tour result offers no retry button.
			Assert.False(Shown("btn1_Retry"));
			GameRun.Find<TsUIMessageBoxManager>().OnUIEventOK();
			Assert.True(run.RunUntil(() => run.Calls().Count(c => c == "tour.endPlayMusic") == 2 && GameRun.Labels().Contains("tour busy")));
			tour.endPlayMusicDataInfo sent = run.Received<tour.endPlayMusic>("tour.endPlayMusic").Data;
			// The tour request carries the score, medal 1 and the Clear flag.
			Assert.Equal((510, (short)1, (short)TsApiServerSGT.eTour_GameClear.Clear), (sent.Score, sent.Medal, sent.Over_flg));
			run.Run(1);
			// Cancel on the second error leaves the result and returns to the tour scene.
			GameRun.Find<TsUIMessageBoxManager>().OnUIEventCancel();
			Assert.True(run.RunUntil(() => run.InScene(eScene.Tour)));
		}
	}
}
