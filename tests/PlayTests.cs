/*
 * Builds a one-song game setup on disk and in the fake server, then drives the in-game player
 * through loading, judging, pausing, retrying, game over and leaving. Song.Add writes the
 * catalogue rows, the owned-song record, a default score answer and two zipped bundles under the
 * run folder. Start then reaches the My Songs popup, sets its toggles and presses play, running
 * frames until the loader reports the music data loaded. The tests read the loader's private state
 * by field name through Get, so each assertion depends on those names. Tap and TapNote turn a lane
 * into a screen touch timed against the game clock.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// A song to play: its catalogue rows, the player's record of it and its PlayData bundle that ships
/// with the game (a WAV and the chart).
/// </summary>
public static class Song
{
	/// <summary>
	/// The catalogue index and the bundle name used in every row, path and assertion below; the
	/// Music row, the owned record and the bundle folder must agree on them.
	/// </summary>
	public const int Index = 7;
	public const string Name = "s7";

	/// <summary>Taps at these times (ms) on these lanes (0..6); the chart ends at 4 s.</summary>
	public static string Chart(params (int ms, int lane)[] notes)
	{
		// Every chart has end_tick 4000, with tick and ms both 1, and a fixed track 31 holding one
		// note at tick 0; the load test expects finalNoteTime 4000 and a totalNote that leaves
		// this note out.
		StringBuilder sb = new StringBuilder("<root><header><songinfo end_tick=\"4000\" tick=\"1\" ms=\"1\" tempo=\"120\"/></header><tempo><tempo tempo=\"120\" tick=\"0\"/></tempo><note_list><track idx=\"31\"><note tick=\"0\"/></track>");
		// Notes are grouped so each lane becomes one track whose idx is the lane and whose note
		// ticks are the given ms; for example (1000, 0), (2000, 3) gives track 0 with tick 1000
		// and track 3 with tick 2000. Lanes with no notes get no track.
		foreach (var g in notes.GroupBy(n => n.lane))
			sb.Append("<track idx=\"" + g.Key + "\">" + string.Concat(g.Select(n => "<note tick=\"" + n.ms + "\"/>")) + "</track>");
		return sb.Append("</note_list></root>").ToString();
	}

	/// <summary>Notes on every lane in turn, 50 ms apart from 1 s.</summary>
	public static string Run(int count) { return Chart(Enumerable.Range(0, count).Select(i => (1000 + 50 * i, i % 7)).ToArray()); }

	/// <summary>
	/// Writes a minimal PCM WAV with one channel of 8-bit samples at 100 Hz, so each second is 100
	/// silent data bytes and the RIFF size is 36 plus that length; Wav(12) gives 1200 data bytes
	/// and a 12 s clip, which the load test checks.
	/// </summary>
	static byte[] Wav(int seconds)
	{
		MemoryStream m = new MemoryStream();
		BinaryWriter w = new BinaryWriter(m);
		w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + seconds * 100); w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
		w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(100); w.Write(100); w.Write((short)1); w.Write((short)8);
		w.Write(Encoding.ASCII.GetBytes("data")); w.Write(seconds * 100); w.Write(new byte[seconds * 100]);
		return m.ToArray();
	}

	/// <summary>
	/// ZipArchiveMode.Create needs the file not to exist yet, so each bundle can be built only once
	/// per run folder.
	/// </summary>
	static void Zip(string file, params (string name, byte[] data)[] entries)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		using (ZipArchive z = ZipFile.Open(file, ZipArchiveMode.Create))
			foreach (var e in entries)
				using (Stream s = z.CreateEntry(e.name).Open()) s.Write(e.data, 0, e.data.Length);
	}

	/// <summary>
	/// Writes text at a path relative to the run folder, creating its directories first.
	/// </summary>
	static void File(GameRun run, string path, string text)
	{
		string file = Path.Combine(run.Folder, path);
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		System.IO.File.WriteAllText(file, text);
	}

	/// <summary>
	/// The song in the catalogue and owned (best score on BASIC from the login answer), its PlayData
	/// bundle with the game (a 12 s WAV and the BASIC chart) and its preview.
	/// </summary>
	public static GameRun Add(GameRun run, string chart, int best = 0)
	{
		run.SignInAnswers(registered: true);
		run.Rows("Music", "INSERT INTO Music (i_MusicIndex, i_Difficulty_1, i_Difficulty_2, i_Difficulty_3, i_Difficulty_4, i_PurchaseLinkType, s_GoodsBuyType, i_MusicLoadType, s_CDNPath, s_BGAPath, s_MusicTrackType, s_NoteFileType, s_ProductType, i_BGAOpacity) VALUES ("
			+ Index + ", 3, 6, 9, 0, 1, 'Free', 0, '" + Name + "', '', 'one_track', 'midi', 'Single', 150);");
		run.Rows("MusicInfo", "INSERT INTO EN (i_MusicIndex, s_MusicTitle, s_Artist) VALUES (" + Index + ", 'Test Song', 'Tester');");
		// Score1 carries the best score, which the load test reads back as beforeMyBestScore.
		run.Owned("\"" + Index + "\": { \"Score1\": " + best + ", \"Purchase_type\": 1 }");
		// A default successful score answer; tests that need a failure first register their own
		// list of answers.
		run.Answer("user.updateScore", @"{ ""Data"": { ""U_gold"": 500 } }");
		// The song bundle and the preview bundle share this folder named after the song; the
		// preview has its own _pre_ name and a 3 s WAV.
		string bundles = Path.Combine(run.Folder, "StreamingAssets", "AssetBundles", "Windows", "music", Name);
		Zip(Path.Combine(bundles, Name + ".ab"), (Name + ".wav", Wav(12)), (Name + "_1.xml", Encoding.UTF8.GetBytes(chart)));
		Zip(Path.Combine(bundles, "_pre_" + Name + ".ab"), ("_pre_" + Name + ".wav", Wav(3)));
		return run;
	}

	/// <summary>A challenge rival for the song (BASIC, target score) with the avatar both faces show.</summary>
	public static void Rival(GameRun run, int score)
	{
		// Each rank slot repeats the same rival fields and target score; the row holds the song
		// index followed by slots 1, 2 and 3.
		string rank = ", 'r', 'Rival', 1, 'JP', " + score;
		run.Rows("ChallengeMissionList", "INSERT INTO BASIC VALUES (" + Index + ", 1" + rank + ", 2" + rank + ", 3" + rank + ");");
		run.Rows("AvatarList", "INSERT INTO AvatarList VALUES (1, 0, 0, 0, 0, 'face1', 0);");
		// Only the file's presence is set up; its content is empty.
		File(run, "Resources/avatar/face1.png", "");
	}

	/// <summary>Plays the song through on auto-play up to its result.</summary>
	public static void Clear(GameRun run, bool challenge = false, bool credit = false)
	{
		// Auto-play is switched on only once loading has finished, then frames run until the
		// result scene.
		Start(run, challenge: challenge, credit: credit);
		Game.AutoSwitch();
		Assert.True(run.RunUntil(() => run.InScene(eScene.Result)));
	}

	/// <summary>The common BGA movie (10 s) in the downloaded files.</summary>
	public static void Bga(GameRun run) { File(run, "persistent/AssetBundles/bga/_bga_common_equalizer.mp4", new string('x', 1250)); }

	/// <summary>
	/// Signs in (unless the game is at the menu already), opens the song's popup from its My Songs row and plays
	/// BASIC (with a credit: the server's answer is given), the popup's toggles as asked. Runs until the
	/// song is loaded.
	/// </summary>
	public static void Start(GameRun run, bool mirror = false, bool challenge = false, bool credit = false)
	{
		// Signing in is skipped when the run is already at the out-game menu, so Start can follow
		// a test's own menu steps.
		TsUIOutGamePopupManager_SelectMusic popup = (run.InScene(eScene.OutGame) ? run : run.ToMenu()).OpenSong("Test Song");
		popup.OnUIEvent_Select_Basic(true);
		// Each toggle is set through its game object with the bool's text, True or False.
		Player.Set(popup.m_toggleMirror.gameObject, mirror.ToString());
		Player.Set(popup.m_toggleChallenge.gameObject, challenge.ToString());
		Player.Set(popup.m_toggleCredit.gameObject, credit.ToString());
		// One second of game time passes after the toggles are set and before play is pressed.
		run.Run(1);
		// The useCredit answer is registered before the credit play button is pressed, so it is
		// ready for that call.
		if (credit) { run.Answer("user.useCredit", @"{ ""Data"": { ""U_credit"": 4 } }"); popup.OnUIEventPlay_UseCredit(); }
		else popup.OnUIEventPlay();
		// Game is checked first because Get reads an instance field and would throw while no
		// loader exists.
		Assert.True(run.RunUntil(() => Game != null && Get<bool>("musicDataLoadingCompleted")));
	}

	/// <summary>
	/// Looked up afresh on each access, so after a retry or scene change it returns whatever loader
	/// is current, or null.
	/// </summary>
	public static CsLoadingMusicData Game { get { return GameRun.Find<CsLoadingMusicData>(); } }

	public static T Get<T>(string field)
	{
		// Reads a public or private instance field of the current loader by name; a misspelt name
		// leaves GetField null and the read throws, and a wrong T fails on the cast.
		return (T)typeof(CsLoadingMusicData).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(Game);
	}

	/// <summary>
	/// The game clock in ms; the retry test expects it below zero right after a restart.
	/// </summary>
	public static int Ms { get { return Get<int>("gameTimeMs"); } }
	/// <summary>
	/// Counts per judgement kind; the tests expect index 0 to count perfect hits under auto-play
	/// and index 3 to count misses.
	/// </summary>
	public static int[] Judged { get { return Get<int[]>("judgeAccumulate"); } }

	/// <summary>A finger down on the lane (0..6) at the judgement line during the next frame.</summary>
	public static void Tap(int lane)
	{
		// Lane centres are 0.09 apart in normalised screen x with lane 3 at 0.5; y 0.1 is the
		// judgement line height every tap uses.
		float x = new[] { 0.23f, 0.32f, 0.41f, 0.5f, 0.59f, 0.68f, 0.77f }[lane];
		Player.Touch(x, 0.1f);
		// One frame is played so the touch is seen during it.
		Player.Frame(GameRun.Frame);
	}

	/// <summary>Taps the lane once the note at ms is at most early ms ahead.</summary>
	public static void TapNote(GameRun run, int ms, int lane, int early)
	{
		// Frames run until the note is at most early ms away; with early 40 and a note at 1000 the
		// tap lands once Ms reaches 960 or more.
		Assert.True(run.RunUntil(() => ms - Ms <= early));
		Tap(lane);
	}
}

/// <summary>Playing a song (InGame).</summary>
public class PlayTests
{
	[Fact]
	public void LoadsTheSongChartAndBgaAndCountsThePlay()
	{
		// best: 1234 becomes the owned record's Score1, which the loader copies into
		// beforeMyBestScore.
		using (GameRun run = Song.Add(new GameRun(), Song.Chart((1000, 0), (2000, 3), (3000, 6)), best: 1234))
		{
			Song.Bga(run);
			run.ToMenu();
			SGT.UIOutGame.OnUIEventSettings();
			run.Run(0.5f);
			// The default sync slider is set to 0.5 before play; the loader's mobileSync must
			// equal the value the game derives from that slider value.
			Player.Set(GameRun.Find<TsUIOutGameSettingManager>().m_sliderDefaultSync.gameObject, "0.5");
			GameRun.Find<TsUIOutGameSettingManager>().OnUIEventClose();
			run.Run(0.5f);
			Song.Start(run);
			Assert.Equal(12f, Song.Game.audio.clip.length, 1);
			Assert.Equal(4000, Song.Get<int>("finalNoteTime"));
			// Three lane notes; the fixed track 31 note is not counted.
			Assert.Equal(3, Song.Get<int>("totalNote"));
			Assert.Equal(1234, (int)PLAYER_DATA.beforeMyBestScore);
			Assert.Equal(SGT.Global.ComputeSyncDefaultUIValue(0.5f), Song.Get<int>("mobileSync"));
			Assert.True(Song.Get<MediaPlayerCtrl_Ex>("MPC").m_bLoop);
			// Starting the song records exactly one entry, a TrackPlay for this song.
			ScoreData play = SGT.Table.GetTable<ScoreDataTable>().DicScoreDataTable.Values.Single();
			Assert.Equal((Song.Index, ePlayType.TrackPlay), (play.iMusicIndex, play.eGamePlayType));
			Assert.True(run.RunUntil(() => Song.Game.audio.isPlaying));
		}
	}

	[Fact]
	public void AChartWhoseLongNotesEndTogetherLoads()
	{
		// The same pair of notes goes on lanes 0 and 1, so two long notes end at the same tick.
		string lane = "<note tick=\"1000\" ins=\"4\"/><note tick=\"2000\" ins=\"6\"/>";
		string chart = Song.Chart((500, 3)).Replace("</note_list>", "<track idx=\"0\">" + lane + "</track><track idx=\"1\">" + lane + "</track></note_list>");
		using (GameRun run = Song.Add(new GameRun(), chart))
		{
			Song.Start(run);
			// The lane 0 long note spans ticks 1000 to 2000, a length of 1000.
			Assert.Equal(1000, Song.Get<int[][]>("longNoteLength")[0][0]);
		}
	}

	[Fact]
	public void NotesFallWithTheMusicAndTapsOnTheMirroredLanesAreJudgedByTiming()
	{
		using (GameRun run = Song.Add(new GameRun(), Song.Chart((1000, 0), (1500, 1), (2000, 2), (2500, 3))))
		{
			// Mirror maps chart lane n to lane 6 - n, so notes on lanes 0 to 3 are tapped on 6, 5,
			// 4 and 3.
			Song.Start(run, mirror: true);
			Assert.True(run.RunUntil(() => Song.Ms > 500));
			// Audio time leads the game clock by the sync offset, within 50 ms.
			Assert.InRange(Song.Game.audio.time - Song.Get<float>("gameTime") - Song.Get<int>("mobileSync") / 1000f, -0.05f, 0.05f);
			GameObject note = Song.Get<GameObject[][]>("whiteNoteTran")[6][0];
			// The lane 0 note sits under mirrored lane 6 and falls one unit per 100 ms: at
			// gameTime 0.6 s it is at y 4.
			Assert.Equal((1000 - Song.Get<float>("gameTime") * 1000f) / 100f, note.transform.localPosition.y, 1);
			// The taps come 40, 85 and 130 ms early and each keeps the combo going.
			Song.TapNote(run, 1000, 6, 40);
			Song.TapNote(run, 1500, 5, 85);
			Song.TapNote(run, 2000, 4, 130);
			Assert.Equal(3, Song.Get<int>("nowCombo"));
			// A tap 150 ms early is a miss and no combo.
			while (2500 - Song.Ms > 150) Player.Frame(0.005f);
			Player.Touch(0.5f, 0.1f);
			Player.Frame(0.005f);
			Assert.True(run.RunUntil(() => Song.Ms > 2700));
			// One judgement of each kind: the three early taps plus the miss.
			Assert.Equal(new[] { 1, 1, 1, 1 }, Song.Judged);
			// The miss resets the combo to 0 but leaves maxCombo at 3.
			Assert.Equal((0, 3, 310), (Song.Get<int>("nowCombo"), Song.Get<int>("maxCombo"), Song.Get<int>("score")));
			Assert.Equal(95f, Song.Get<float>("grooveGauge"));
		}
	}

	[Fact]
	public void AutoPlayHitsEveryNotePerfectlyAndAFullGaugeStartsTheFever()
	{
		using (GameRun run = Song.Add(new GameRun(), Song.Run(60)))
		{
			Song.Start(run);
			Song.Game.AutoSwitch();
			// Sixty notes from 1000 to 3950 ms, all judged by 4000.
			Assert.True(run.RunUntil(() => Song.Ms > 4000));
			Assert.Equal(new[] { 60, 0, 0, 0 }, Song.Judged);
			// By then fever is on, and maxCombo has gone above the 60 notes.
			Assert.Equal(1, Song.Get<int>("nowFever"));
			Assert.True(Song.Get<int>("maxCombo") > 60);
		}
	}

	[Fact]
	public void PauseHoldsTheSongUntilTheCountdownEndsAlsoWhenTheAppGoesToTheBackground()
	{
		using (GameRun run = Song.Add(new GameRun(), Song.Chart((3000, 3))))
		{
			Song.Start(run);
			Assert.True(run.RunUntil(() => Song.Game.audio.isPlaying));
			// The first press pauses: while the popup is open the clock stays put and audio stops.
			Song.Game.GamePauseButton();
			int ms = Song.Ms;
			run.Run(1.5f);
			Assert.True(Song.Get<bool>("nowPause") && Song.Get<GameObject>("PausePopUp") != null);
			Assert.Equal(ms, Song.Ms);
			Assert.False(Song.Game.audio.isPlaying);
			// The second press closes the popup and starts the countdown, which shows its 2 after
			// 1.5 s.
			Song.Game.GamePauseButton();
			run.Run(1.5f);
			Assert.NotNull(GameObject.Find("InGame_321Count_2"));
			// A press during the countdown does not reopen the popup, and play resumes when the
			// countdown ends.
			Song.Game.GamePauseButton();
			Assert.True(Song.Get<GameObject>("PausePopUp") == null);
			Assert.True(run.RunUntil(() => !Song.Get<bool>("nowPause")));
			Assert.True(Song.Game.audio.isPlaying);
			run.Run(1.5f);
			// Going to the background and back also pauses the song and opens the popup, holding
			// the clock.
			Player.Pause(true);
			Player.Pause(false);
			ms = Song.Ms;
			run.Run(1);
			Assert.Equal(ms, Song.Ms);
			Assert.NotNull(Song.Get<GameObject>("PausePopUp"));
		}
	}

	[Fact]
	public void LeavingToTheListSendsThePlayAndRetriesAfterAnError()
	{
		using (GameRun run = Song.Add(new GameRun(), Song.Chart((3000, 3))))
		{
			// The first score upload fails with a busy error and the retry succeeds with 480 gold.
			run.Answer("user.updateScore", @"[ { ""Error"": { ""Code"": 5, ""Errmsg"": ""busy"" } }, { ""Data"": { ""U_gold"": 480 } } ]");
			Song.Start(run);
			Assert.True(run.RunUntil(() => Song.Game.audio.isPlaying));
			Song.Game.GamePauseButton();
			Song.Game.Click_List();
			// Leaving waits on the upload; the error box keeps the game out of OutGame until OK
			// retries.
			Assert.True(run.RunUntil(() => GameRun.Find<TsUIMessageBoxManager>() != null));
			Assert.False(run.InScene(eScene.OutGame));
			GameRun.Find<TsUIMessageBoxManager>().OnUIEventOK();
			Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
			// Two uploads, the failed one and the retry; the retry's gold becomes the user's GP.
			Assert.Equal(2, run.Calls().Count(c => c == "user.updateScore"));
			user.scoreDataList sent = run.Received<user.updateScore>("user.updateScore").Data.Score_list.Single();
			Assert.Equal((Song.Index, (short)ePlayType.TrackPlay), (sent.Music_idx, sent.Play_type));
			Assert.Equal(480, SGT.Table.UserInfo.GetUserGP());
		}
	}

	[Fact]
	public void LeavingATourSongGoesBackToTheTour()
	{
		// PlaySong starts the song as part of a tour.
		using (GameRun run = Song.Add(new GameRun(), Song.Chart((3000, 3))).PlaySong())
		{
			Assert.True(run.RunUntil(() => Song.Game.audio.isPlaying));
			Song.Game.GamePauseButton();
			Song.Game.Click_List_Tour();
			Assert.True(run.RunUntil(() => run.InScene(eScene.Tour)));
			// Leaving a tour song sends no score upload.
			Assert.DoesNotContain("user.updateScore", run.Calls());
		}
	}

	[Fact]
	public void RestartPlaysTheSongAgainFromTheTop()
	{
		using (GameRun run = Song.Add(new GameRun(), Song.Chart((1000, 3))))
		{
			Song.Start(run);
			Song.TapNote(run, 1000, 3, 20);
			Assert.True(run.RunUntil(() => Song.Ms > 1500));
			Song.Game.GamePauseButton();
			run.Run(1.5f);
			Song.Game.Click_Retry();
			// Retry resets the clock below zero and clears score and judgements at once.
			Assert.True(Song.Ms < 0 && Song.Get<int>("score") == 0 && Song.Judged.Sum() == 0);
			Assert.True(run.RunUntil(() => Song.Ms > 1200));
			// After the retry the note at 1000 ms is left untouched and counts as a miss.
			Assert.Equal(new[] { 0, 0, 0, 1 }, Song.Judged);
			// Each start, the first and the retry, records one TrackPlay entry.
			Assert.Equal(2, SGT.Table.GetTable<ScoreDataTable>().DicScoreDataTable.Values.Count(d => d.eGamePlayType == ePlayType.TrackPlay));
		}
	}

	[Fact]
	public void AnEmptyGaugeEndsTheGameWhichCanBeContinuedOrLeft()
	{
		using (GameRun run = Song.Add(new GameRun(), Song.Run(60)))
		{
			Song.Start(run);
			// With no taps the misses drain the gauge, and game over comes after 20 to 22 of the
			// 60 notes.
			Assert.True(run.RunUntil(() => Song.Get<GameObject>("GameOverObject") != null));
			Assert.InRange(Song.Judged[3], 20, 22);
			Assert.True(Song.Get<bool>("gameOver") && !Song.Game.audio.isPlaying);
			// Game over is recorded as its own play entry.
			Assert.Contains(SGT.Table.GetTable<ScoreDataTable>().DicScoreDataTable.Values, d => d.eGamePlayType == ePlayType.GameOver);
			Song.Game.GamePauseButton();
			// Pause does nothing during game over.
			Assert.True(Song.Get<GameObject>("PausePopUp") == null);
			int ms = Song.Ms;
			// Button 1 continues: after 3.5 s the clock has moved on and audio plays, and with
			// still no taps the gauge empties again.
			Song.Game.GameOveringButton(1);
			run.Run(3.5f);
			Assert.True(Song.Ms > ms && Song.Game.audio.isPlaying);
			Assert.True(run.RunUntil(() => Song.Get<bool>("gameOver")));
			// Button 2 leaves to the menu.
			Song.Game.GameOveringButton(2);
			Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
		}
	}

	[Fact]
	public void GameOverInATourSendsTheTourAGameOver()
	{
		using (GameRun run = Song.Add(new GameRun(), Song.Run(30)).PlaySong())
		{
			// Without taps the 30-note song ends in game over, which the tour is told through
			// endPlayMusic with the game-over flag.
			Assert.True(run.RunUntil(() => run.Calls().Contains("tour.endPlayMusic")));
			Assert.Equal((short)TsApiServerSGT.eTour_GameClear.GameOVer, run.Received<tour.endPlayMusic>("tour.endPlayMusic").Data.Over_flg);
		}
	}

	[Fact]
	public void ClearingGradesThePlayAddsTheGpForTheMissionAndCreditAndSendsTheScore()
	{
		using (GameRun run = Song.Add(new GameRun(), Song.Run(10), best: 1000))
		{
			// A rival target of 500, against an owned best of 1000 before play.
			Song.Rival(run, 500);
			// The first upload fails, so the error box must be confirmed before the result scene.
			run.Answer("user.updateScore", @"[ { ""Error"": { ""Code"": 5, ""Errmsg"": ""busy"" } }, { ""Data"": { ""U_gold"": 2260 } } ]");
			Song.Start(run, challenge: true, credit: true);
			Song.Game.AutoSwitch();
			Assert.True(run.RunUntil(() => GameRun.Find<TsUIMessageBoxManager>() != null));
			GameRun.Find<TsUIMessageBoxManager>().OnUIEventOK();
			Assert.True(run.RunUntil(() => run.InScene(eScene.Result)));
			Assert.True(PLAYER_DATA.missionCompleted);
			// The upload sends score 1700, GP 1760, Mission_clear 2 and Is_credit 1 for the
			// game-clear entry.
			Assert.Equal((0, 1760), ((int)PLAYER_DATA.grade, (int)PLAYER_DATA.getGp));
			user.scoreDataList clear = run.Received<user.updateScore>("user.updateScore").Data.Score_list.Single(d => d.Play_type == (short)ePlayType.GameClear);
			Assert.Equal((1700, 1760, (short)2, (short)1), (clear.Score, clear.Gp, clear.Mission_clear, clear.Is_credit));
			// The new 1700 replaces the owned best of 1000, and GP takes the 2260 from the retried
			// upload.
			Assert.Equal(1700, SGT.Table.GetTable<UserMusicTable>().GetBestScore(Song.Index, eDifficulty.BASIC));
			Assert.Equal(2260, SGT.Table.UserInfo.GetUserGP());
		}
	}
}
