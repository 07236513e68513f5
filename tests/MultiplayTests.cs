/*
 * Runs multiplayer flows against the run's room server. The game signs in as "ann" through
 * Multi.Access and reaches the lobby. Other players are Rival objects: plain TCP clients that
 * write the room server's text lines and record every line they receive. Multi holds the shared
 * flows, from adding songs and their downloaded files to hosting, joining, picking a song and
 * playing a match to its result. The room server answers on its own threads, so waits go through
 * Multi.Until, which lets real time pass each frame. Checks read what a Rival got, what the server
 * logged for ann, and what the game shows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Xunit;

/// <summary>Another player on the room server: a plain socket speaking the client's lines.</summary>
sealed class Rival : IDisposable
{
    readonly TcpClient m_cSocket;
    readonly StreamWriter m_cWriter;
    /// <summary>
    /// Lines filled by the reader thread and read by Got; both lock the list itself.
    /// </summary>
    readonly List<string> m_listLine = new List<string>();

    public Rival(GameRun run, string nick, int seq)
    {
        // Connects on loopback to this run's room server. The constructor ends by sending firstset
        // with the nick in both name fields, so the server knows this player before any other
        // line.
        m_cSocket = new TcpClient("127.0.0.1", run.Room.Port);
        m_cWriter = new StreamWriter(m_cSocket.GetStream()) { AutoFlush = true };
        StreamReader reader = new StreamReader(m_cSocket.GetStream());
        // The reader stops when the stream ends, or when Dispose closes the socket and these two
        // exceptions are swallowed. IsBackground keeps it from holding the process open.
        new Thread(() => { try { string l; while ((l = reader.ReadLine()) != null) lock (m_listLine) m_listLine.Add(l); } catch (IOException) { } catch (ObjectDisposedException) { } }) { IsBackground = true }.Start();
        Send("firstset," + nick + "," + nick + "," + seq + ",2,US,0");
    }

    /// <summary>
    /// Each line ends in CRLF and goes out at once through AutoFlush. Returning this lets sends be
    /// chained.
    /// </summary>
    public Rival Send(string line) { m_cWriter.Write(line + "\r\n"); return this; }
    /// <summary>
    /// Prefix match over every line received so far, so "joinroom" matches any line that starts
    /// with it.
    /// </summary>
    public bool Got(string line) { lock (m_listLine) return m_listLine.Any(l => l.StartsWith(line)); }
    /// <summary>
    /// Closing the socket is also how a test makes this player drop out of a match.
    /// </summary>
    public void Dispose() { m_cSocket.Close(); }
}

/// <summary>The player's way into multiplayer, its screens and songs.</summary>
static class Multi
{
    /// <summary>Frames with a little real time each, for the room server's answers.</summary>
    public static bool Until(this GameRun run, Func<bool> condition, float seconds = 10f)
    {
        // Sleeps a millisecond before each check, so the room server and the rival reader threads
        // get real time between frames. Returns false once seconds (10 by default) pass without
        // the condition.
        return run.RunUntil(() => { Thread.Sleep(1); return condition(); }, seconds);
    }

    /// <summary>
    /// The condition is never true, so this always runs the full time and drops the false result.
    /// </summary>
    public static void Wait(this GameRun run, float seconds) { run.Until(() => false, seconds); }

    /// <summary>The server's log of a line from this player.</summary>
    public static bool Sent(this GameRun run, string line) { return run.Output.Contains("[room] ann: " + line + "\n"); }

    /// <summary>A song of the tables with its files downloaded (a song without files is "missing").</summary>
    public static GameRun WithSong(this GameRun run, int idx, string name, int credit, bool missing = false)
    {
        // Difficulties 1, 5 and 9, the given credit cost, and the name as the CDN path. The
        // English title is "Title " plus the name, which the song lists and the JoinTo check look
        // for.
        run.Rows("Music", "INSERT INTO \"Music\" (i_MusicIndex, i_Difficulty_1, i_Difficulty_2, i_Difficulty_3, i_PurchaseLinkType, i_UseCreditCount, s_GoodsBuyType, i_MusicLoadType, f_BPM, s_CDNPath, s_MusicTrackType, s_NoteFileType) VALUES ("
            + idx + ", 1, 5, 9, 1, " + credit + ", 'GP', 1, 120, '" + name + "', 'one_track', 'xml');");
        run.Rows("MusicInfo", "INSERT INTO \"EN\" (i_MusicIndex, s_MusicTitle, s_Artist) VALUES (" + idx + ", 'Title " + name + "', 'Artist');");
        // A missing song gets table rows only, so no files exist for it.
        return missing ? run : Downloaded(run, name);
    }

    /// <summary>A song's downloaded files, as the check before multiplayer looks for them.</summary>
    static GameRun Downloaded(GameRun run, string name)
    {
        // Four one-byte files per song, the plain bundle and its _pre_, _img_ and _wideimg_
        // variants, under persistent/AssetBundles/music/name in the run's folder.
        string dir = Path.Combine(run.Folder, "persistent", "AssetBundles", "music", name);
        Directory.CreateDirectory(dir);
        foreach (string prefix in new[] { "", "_pre_", "_img_", "_wideimg_" })
            File.WriteAllBytes(Path.Combine(dir, prefix + name + ".ab"), new byte[] { 1 });
        return run;
    }

    /// <summary>In the lobby with the play tests' song (three notes), which ann owns.</summary>
    public static GameRun MatchLobby(this GameRun run)
    {
        // Adds the play tests' song with a chart of three notes, gives it files, and enters the
        // lobby owning song 7. That is the index the match checks use in foldername:7,1 and in the
        // score table.
        return Downloaded(global::Song.Add(run, global::Song.Chart((1000, 0), (2000, 3), (3000, 6))), global::Song.Name).Lobby("7");
    }

    /// <summary>Ann hosts bob in a match of that song: both have loaded it and the music is on.</summary>
    public static void Match(this GameRun run, Rival bob)
    {
        // Each step waits for the one before. Bob gets the song's folder line before he reports
        // ready, and start is pressed only once the game has seen his ready flag. Then ann's
        // musicstartready must be logged within 30 seconds, and bob answers with his own before
        // all players count as ready.
        run.HostWith(bob);
        run.PickSong("Test Song");
        Assert.True(run.Until(() => bob.Got("foldername:7,1")));
        bob.Send("roomgameready,0");
        Assert.True(run.Until(() => PLAYER_DATA.roomUser[1].isRoomReady));
        Room().OnMessageClickStart();
        Assert.True(run.Until(() => run.InScene(eScene.InGame) && run.Sent("musicstartready"), 30));
        bob.Send("musicstartready");
        Assert.True(run.Until(() => PLAYER_DATA.allUserStartReady));
    }

    /// <summary>Ann's match played on auto-play to the battle result; bob scored 500. The server gives the first place 20 multi points and 1 event point, the second 10.</summary>
    public static void PlayMatch(this GameRun run, Rival bob)
    {
        // The place rewards are written to rewards.json under the server data before the match
        // starts: first place 20 multi points and 1 event point, second 10 and 0.
        Directory.CreateDirectory(Path.Combine(run.ServerData, "room"));
        File.WriteAllText(Path.Combine(run.ServerData, "room", "rewards.json"), "[ { \"Multi_point\": 20, \"Event_point\": 1 }, { \"Multi_point\": 10, \"Event_point\": 0 } ]");
        run.Match(bob);
        // Auto-play plays ann's three notes. After ann's end line is logged, bob sends his own,
        // and the battle result may take up to 90 seconds to load.
        global::Song.Game.AutoSwitch();
        bob.Send("scoreupdate,500");
        Assert.True(run.Until(() => run.Sent("ingameend,3,0,0,0,3,NormalEnd"), 30));
        bob.Send("ingameend,1,1,1,0,3,NormalEnd");
        Assert.True(run.Until(() => run.InScene(eScene.BattleResult), 90));
    }

    /// <summary>
    /// The in-game player boxes read from the game's field. In these tests, box 0 is ann's and box
    /// 1 bob's.
    /// </summary>
    public static CsIngameUserBox[] Boxes { get { return global::Song.Get<CsIngameUserBox[]>("ingameUserBox"); } }

    /// <summary>Signs in as "ann" owning the listed songs (the favourites among them), opens the MultiPlay tab and taps Access.</summary>
    public static GameRun Access(this GameRun run, string owned = "", string channel = null, string favourites = "")
    {
        // Sign-in answers are added only when the user.userJoin answer file is not yet in the
        // server data, so a run that already has them keeps them.
        if (!File.Exists(Path.Combine(run.ServerData, "api", "user.userJoin.json")))
            run.SignInAnswers(registered: true);
        // The game's default song, which a room shows until its master picks one.
        if (run.Api == null)
            run.WithSong(5, "song5", 0);
        // The Score object is built from the comma list of owned indices. For example, "11" gives
        // "11": { "Music_idx": 11, "Purchase_type": 2 }, and an empty list gives an empty object.
        // The run is started right after this answer.
        run.Answer("user.userLogin", @"{ ""Data"": { ""User"": { ""U_seq"": 1001, ""U_id"": ""guest1001"", ""U_nick"": ""ann"", ""U_country"": ""jp"", ""U_credit"": 5, ""U_level"": 1, ""U_avatar"": 1, ""U_join_type"": 4 },
            ""Score"": { " + string.Join(",", owned.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(i => "\"" + i + "\": { \"Music_idx\": " + i + ", \"Purchase_type\": 2 }")) + @" }, ""Bookmark"": [" + favourites + "] } }").Start();
        // Answered after Start and built with run.Room.Port. Unless a channel is given, the single
        // channel points at that room server on loopback. U_mp 7 is the base that the battle
        // result raises to 27.
        run.Answer("multi.getServerList", "{ \"Data\": { \"Channel_list\": [ " + (channel ?? "{ \"Channel\": 1, \"Flg\": 0, \"Url\": \"127.0.0.1\", \"Port\": " + run.Room.Port + " }") + " ], \"User_data\": { \"U_mp\": 7 } } }");
        Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
        // Switches to the MultiPlay tab, waits for it and presses Access. The caller waits for
        // whatever follows.
        GameRun.Find<TsUIOutGameBaseManager>().OnUIEventToggleMultiPlay(true);
        Assert.True(run.RunUntil(() => GameRun.Find<TsUIOutGameMainManager_MultiPlay>() != null));
        GameRun.Find<TsUIOutGameMainManager_MultiPlay>().OnUIEventAccess();
        return run;
    }

    /// <summary>In the lobby, its first page shown.</summary>
    public static GameRun Lobby(this GameRun run, string owned = "", string favourites = "")
    {
        run.Access(owned, favourites: favourites);
        // The lobby counts as reached once the MultiPlay scene is loaded, its manager exists and
        // the game has logged a roominfo line from the server.
        Assert.True(run.Until(() => run.InScene(eScene.MultiPlay) && Lobby() != null && run.Output.Contains("S2C -> roominfo")));
        return run;
    }

    public static TsUIOutGameMatchManager Lobby() { return GameRun.Find<TsUIOutGameMatchManager>(); }
    public static TsUIMultiPlayPopupManager_WaitRoom Room() { return GameRun.Find<TsUIMultiPlayPopupManager_WaitRoom>(); }

    /// <summary>Types into a screen's input field.</summary>
    public static void Type(UnityEngine.Component screen, string field, string text)
    {
        // The input is a private instance field found by name through reflection, and Player.Set
        // types into its object. A wrong field name ends in a null reference.
        Player.Set(((UIInput)screen.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen)).gameObject, text);
    }

    public static T Field<T>(object screen, string field)
    {
        // Reads any private instance field by name. The cast throws if T does not match the
        // field's value.
        return (T)screen.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen);
    }

    /// <summary>Creates a room through the lobby's popup and waits in it.</summary>
    public static void CreateRoom(this GameRun run, string name)
    {
        // The popup is looked up right after the button without waiting, so it must exist by then.
        Lobby().OnMessageClickCreateRoom();
        TsUIMultiPlayPopupManager_CreateRoom popup = GameRun.Find<TsUIMultiPlayPopupManager_CreateRoom>();
        Type(popup, "m_inputRoomName", name);
        popup.OnMessageClickCreateRoom();
        Assert.True(run.Until(() => Room() != null));
    }

    /// <summary>The room master picks a song from the song popup.</summary>
    public static void PickSong(this GameRun run, string title)
    {
        Room().OnMessageClickSelectMusic();
        // Waits half a second for the song popup, then calls the select handler of the label with
        // that title.
        run.Wait(0.5f);
        GameRun.TapLabel(title, "OnUIEventSelectMusic");
    }

    /// <summary>Ann's room with bob in it.</summary>
    public static void HostWith(this GameRun run, Rival bob)
    {
        run.CreateRoom("Fun");
        // Bob joins ann's room, and the wait ends once his nick shows in a player box.
        bob.Send("joinroom0");
        Assert.True(run.Until(() => Shows("[b]bob[/b]")));
    }

    /// <summary>Bob's room, its song chosen, with ann quick-joined.</summary>
    public static void JoinTo(this GameRun run, Rival bob)
    {
        // Bob's room has an empty password field and song 11, whose "Title alpha" the wait room
        // must show after ann quick-joins.
        bob.Send("createroom,Bobs,").Send("foldername:11");
        Assert.True(run.Until(() => Shows("Bobs")));
        Lobby().OnMessageClickQuickJoin();
        Assert.True(run.Until(() => Room() != null && Shows("[b]bob[/b]") && Shows("Title alpha")));
    }

    public static bool Shows(string text) { return GameRun.Labels().Any(l => l.Contains(text)); }
}

/// <summary>Multiplayer: the channel, the room lobby and wait room, the match and its result.</summary>
public class MultiplayTests
{
    /// <summary>
    /// Port 9 on loopback with no server behind it, so the connection is refused.
    /// </summary>
    const string Closed = "{ \"Channel\": 1, \"Flg\": 0, \"Url\": \"127.0.0.1\", \"Port\": 9 }";

    // O1 enter multiplayer
    [Fact]
    public void AccessConnectsToTheChannelsRoomServerAndOpensTheLobby()
    {
        using (GameRun run = new GameRun().WithSong(11, "alpha", 0).Lobby())
        {
            Assert.Contains("multi.getServerList", run.Calls());
            // ann's firstset line carries the nick, the id guest1001 and the seq 1001 from the
            // login answer, with the country in upper case.
            Assert.Contains("[room] ?: firstset,ann,guest1001,1001,1,JP,0", run.Output);
            Assert.True(run.Until(() => Multi.Shows("Welcome to the multiplayer lobby, ann.")));
            run.Wait(3);
            // Scene moves logged so far are counted, so that after Escape exactly one new move,
            // from MultiPlay to OutGame, is expected, with no tour request.
            int moves = run.Output.Split("[MoveScene]").Length;
            Player.Key("Escape");
            Assert.True(run.Until(() => run.InScene(eScene.OutGame) && GameRun.Find<TsUIOutGameMainManager_MultiPlay>() != null));
            run.Run(1);
            Assert.Equal(new[] { " MultiPlay -> OutGame" }, run.Output.Split("[MoveScene]").Skip(moves).Select(m => m.Split('\n')[0]));
            Assert.DoesNotContain("tour.tourMain", run.Calls());
        }
    }

    [Fact]
    public void AccessToAChannelUnderMaintenanceShowsItsNotice()
    {
        using (GameRun run = new GameRun().Access(channel: "{ \"Channel\": 1, \"Flg\": 1, \"Url\": \"127.0.0.1\", \"Port\": 9, \"Maintenance_en\": \"Back at noon\" }"))
        {
            // With its only channel flagged, the tab first shows the no-channel message. Selecting
            // channel 1 and pressing Access shows its Maintenance_en text and stays in OutGame.
            Assert.True(run.RunUntil(() => Multi.Shows("OutGame_No_channels_selected")));
            run.Run(1.5f);
            TsUIOutGameMainManager_MultiPlay tab = GameRun.Find<TsUIOutGameMainManager_MultiPlay>();
            tab.m_cTsUIMultiPlayChannelController_1.OnUIEventSelectChannel();
            tab.OnUIEventAccess();
            Assert.True(run.RunUntil(() => Multi.Shows("Back at noon")));
            Assert.True(run.InScene(eScene.OutGame));
        }
    }

    [Fact]
    public void AccessAsksToDownloadTheMissingSongsFirst()
    {
        // alpha is added without downloaded files. Access must ask to download all before any
        // firstset is sent. After OK, the lobby opens within 30 seconds and alpha.ab exists at its
        // device path.
        using (GameRun run = new GameRun().WithSong(11, "alpha", 0, missing: true).SongFiles("alpha").CdnFile("AssetBundles/Windows/bga/_bga_common_equalizer.mp4", new byte[64]).Access())
        {
            Assert.True(run.RunUntil(() => GameRun.Find<TsUIOutGamePopupManager_Confirm_DownloadAll>() != null));
            Assert.DoesNotContain("firstset", run.Output);
            GameRun.Find<TsUIOutGamePopupManager_Confirm_DownloadAll>().OnUIEventOK();
            Assert.True(run.Until(() => run.InScene(eScene.MultiPlay) && Multi.Lobby() != null, 30));
            Assert.True(File.Exists(run.DevicePath("alpha", "alpha.ab")));
        }
    }

    [Fact]
    public void AccessToAServerThatRefusesSaysTheNetworkFailed()
    {
        using (GameRun run = new GameRun().Access(channel: Closed))
        {
            // A refused connection ends in the Network_9000012 message, and the game stays in
            // OutGame.
            Assert.True(run.Until(() => Multi.Shows("Network_9000012")));
            Assert.True(run.InScene(eScene.OutGame));
        }
    }

    [Fact]
    public void ALobbyThatNeverAnswersOffersToLeave()
    {
        // Port 0 lets the system pick a free port, and the listener never reads or writes. The
        // game enters MultiPlay and within 40 seconds offers to leave. The listener is stopped
        // only after the run is disposed.
        TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        using (GameRun run = new GameRun().Access(channel: "{ \"Channel\": 1, \"Flg\": 0, \"Url\": \"127.0.0.1\", \"Port\": " + ((IPEndPoint)silent.LocalEndpoint).Port + " }"))
        {
            Assert.True(run.Until(() => run.InScene(eScene.MultiPlay)));
            Assert.True(run.RunUntil(() => Multi.Shows("MULTIPLAY_POPUP_WAITROOMRESPONSE"), 40));
            GameRun.TapLabel("MULTIPLAY_POPUP_WAITROOMRESPONSE", "OnUIEventOK");
            Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
        }
        silent.Stop();
    }

    // O2 the room lobby
    [Fact]
    public void TheLobbyPagesAndFiltersTheWaitingRooms()
    {
        using (GameRun run = new GameRun().WithSong(11, "alpha", 0).Lobby())
        using (Rival bob = new Rival(run, "bob", 2002).Send("createroom,Bobs,").Send("foldername:11"))
        using (Rival carl = new Rival(run, "carl", 2003))
        {
            // Bob's joinroom answer confirms his room before carl creates his. Bobs has song 11;
            // Carls has none.
            Assert.True(run.Until(() => bob.Got("joinroom")));
            carl.Send("createroom,Carls,");
            Assert.True(run.Until(() => Multi.Shows("Bobs") && Multi.Shows("Carls")));
            // The first sort makes the server answer roominfo.1.0, and only Bobs is listed. The
            // second sort sends viewmode,0,0 and Carls is back. The right arrow sends
            // viewmode,0,1.
            Multi.Lobby().OnMessageClickSort();
            Assert.True(run.Until(() => run.Output.Contains("S2C -> roominfo.1.0")));
            Assert.True(Multi.Shows("Bobs"));
            Assert.False(Multi.Shows("Carls"));
            Multi.Lobby().OnMessageClickSort();
            Assert.True(run.Until(() => run.Sent("viewmode,0,0") && Multi.Shows("Carls")));
            Multi.Lobby().OnMessageClickRight();
            Assert.True(run.Until(() => run.Sent("viewmode,0,1")));
        }
    }

    // O3 create a room
    [Fact]
    public void CreatingARoomOpensItsWaitRoom()
    {
        using (GameRun run = new GameRun().WithSong(11, "alpha", 0).Lobby())
        {
            // The name is sent trimmed: " Fun " goes out as createroom,Fun, with an empty password
            // field.
            run.CreateRoom(" Fun ");
            Assert.True(run.Sent("createroom,Fun,"));
            Assert.True(run.Until(() => Multi.Shows("Fun") && Multi.Shows("[b]ann[/b]")));
        }
    }

    [Fact]
    public void ARoomWithoutANameIsNotCreated()
    {
        using (GameRun run = new GameRun().WithSong(11, "alpha", 0).Lobby())
        {
            Multi.Lobby().OnMessageClickCreateRoom();
            TsUIMultiPlayPopupManager_CreateRoom popup = GameRun.Find<TsUIMultiPlayPopupManager_CreateRoom>();
            // A name of spaces only counts as none, so after a second no createroom line has been
            // logged.
            Multi.Type(popup, "m_inputRoomName", "   ");
            popup.OnMessageClickCreateRoom();
            run.Wait(1);
            Assert.DoesNotContain("createroom", run.Output);
        }
    }

    // O4 join a room
    [Fact]
    public void JoiningARoomWithAPasswordChecksTheCacheAndSendsIt()
    {
        using (GameRun run = new GameRun().WithSong(11, "alpha", 0).Lobby())
        using (Rival bob = new Rival(run, "bob", 2002).Send("createroom,Bobs,cHc=").Send("foldername:11"))
        {
            Assert.True(run.Until(() => Multi.Shows("Bobs")));
            GameRun.TapLabel("Bobs", "OnClick");
            Assert.True(run.Until(() => GameRun.Find<TsUIMultiPlayPopupManager_JoinPassRoom>() != null));
            Assert.Contains("music.getCache", run.Calls().Skip(Array.IndexOf(run.Calls(), "multi.getServerList")));
            TsUIMultiPlayPopupManager_JoinPassRoom popup = GameRun.Find<TsUIMultiPlayPopupManager_JoinPassRoom>();
            Multi.Type(popup, "m_inputRoomPass", "pw");
            popup.OnMessageClickJoinRoom();
            Assert.True(run.Until(() => Multi.Room() != null && Multi.Shows("[b]bob[/b]") && Multi.Shows("[b]ann[/b]")));
            Assert.True(run.Sent("joinroom0,cHc="));
        }
    }

    [Fact]
    public void AnEmptyPasswordIsNotSentAndAWrongOneIsRefused()
    {
        using (GameRun run = new GameRun().WithSong(11, "alpha", 0).Lobby())
        using (Rival bob = new Rival(run, "bob", 2002).Send("createroom,Bobs,cHc=").Send("foldername:11"))
        {
            Assert.True(run.Until(() => Multi.Shows("Bobs")));
            GameRun.TapLabel("Bobs", "OnClick");
            Assert.True(run.Until(() => GameRun.Find<TsUIMultiPlayPopupManager_JoinPassRoom>() != null));
            TsUIMultiPlayPopupManager_JoinPassRoom popup = GameRun.Find<TsUIMultiPlayPopupManager_JoinPassRoom>();
            // A blank password sends no join line. A wrong one is sent, and the server's refusal
            // shows the incorrect-password message and leaves ann in the lobby.
            Multi.Type(popup, "m_inputRoomPass", " ");
            popup.OnMessageClickJoinRoom();
            run.Wait(0.5f);
            Assert.False(run.Sent("joinroom0"));
            Multi.Type(popup, "m_inputRoomPass", "no");
            popup.OnMessageClickJoinRoom();
            Assert.True(run.Until(() => Multi.Shows("MULTIPLAY_POPUP_INCORRECTPASS")));
            Assert.Null(Multi.Room());
        }
    }

    [Fact]
    public void AFullRoomIsRefused()
    {
        using (GameRun run = new GameRun().WithSong(11, "alpha", 0).Lobby())
        {
            // r0 hosts and five more join, filling the room to 6 of 6. Tapping it still sends a
            // join, which ends in the quick-join failure message. The rivals are closed by hand,
            // since they are not in a using block.
            Rival host = new Rival(run, "r0", 3000).Send("createroom,Full,");
            Assert.True(run.Until(() => host.Got("joinroom")));
            Rival[] rivals = new[] { host }.Concat(Enumerable.Range(1, 5).Select(i => new Rival(run, "r" + i, 3000 + i).Send("joinroom0"))).ToArray();
            Assert.True(run.Until(() => Multi.Shows("6/6")));
            GameRun.TapLabel("Full", "OnClick");
            Assert.True(run.Until(() => Multi.Shows("MULTIPLAY_POPUP_QUICKJOINFAIL")));
            Assert.True(run.Sent("joinroom0"));
            foreach (Rival r in rivals) r.Dispose();
        }
    }

    [Fact]
    public void ANewerMusicCacheSendsTheJoinerToThePatch()
    {
        using (GameRun run = new GameRun().WithSong(11, "alpha", 0).Lobby())
        using (Rival bob = new Rival(run, "bob", 2002).Send("createroom,Bobs,").Send("foldername:11"))
        {
            // A music cache answer with Uptime 9 makes the tapped room ask for a music update. OK
            // moves to the Patch scene without sending a join.
            run.Answer("music.getCache", "{ \"Data\": { \"Uptime\": 9 } }");
            Assert.True(run.Until(() => Multi.Shows("Bobs")));
            GameRun.TapLabel("Bobs", "OnClick");
            Assert.True(run.Until(() => Multi.Shows("MULTIPLAY_POPUP_UPDATEMUSIC")));
            GameRun.TapLabel("MULTIPLAY_POPUP_UPDATEMUSIC", "OnUIEventOK");
            Assert.True(run.Until(() => run.Output.Contains("[MoveScene] MultiPlay -> Patch")));
            Assert.False(run.Sent("joinroom0"));
        }
    }

    // O5 quick-join
    [Fact]
    public void QuickJoinPutsThePlayerInAFreeRoomOnce()
    {
        using (GameRun run = new GameRun().WithSong(11, "alpha", 0).Lobby())
        using (Rival bob = new Rival(run, "bob", 2002).Send("createroom,Bobs,"))
        {
            Assert.True(run.Until(() => Multi.Shows("Bobs")));
            Multi.Lobby().OnMessageClickQuickJoin();
            // Two taps in a row must log exactly one quickjoin line for ann.
            Multi.Lobby().OnMessageClickQuickJoin();
            Assert.True(run.Until(() => Multi.Room() != null && Multi.Shows("[b]bob[/b]")));
            Assert.Single(run.Output.Split('\n'), l => l == "[room] ann: quickjoin");
        }
    }

    [Fact]
    public void QuickJoinWithoutAFreeRoomSaysItFailed()
    {
        using (GameRun run = new GameRun().WithSong(11, "alpha", 0).Lobby())
        {
            // With no room open, quick join shows the failure message.
            Multi.Lobby().OnMessageClickQuickJoin();
            Assert.True(run.Until(() => Multi.Shows("MULTIPLAY_POPUP_QUICKJOINFAIL")));
        }
    }

    // O6 chat
    [Fact]
    public void LobbyChatIsSentMaskedAndTheInputRestsFiveSeconds()
    {
        using (GameRun run = new GameRun().WithSong(11, "alpha", 0).Lobby())
        {
            // "damn" is sent and shown as four asterisks. A second message within five seconds is
            // held back, and the same input goes out once five seconds have passed. An empty input
            // sends nothing, even after the rest.
            Multi.Type(Multi.Lobby(), "m_uiCharInput", "you damn fool");
            Multi.Lobby().OnCharSummit();
            Assert.True(run.Until(() => Multi.Shows("you **** fool")));
            Assert.True(run.Sent("chatyou **** fool"));
            Multi.Type(Multi.Lobby(), "m_uiCharInput", "again");
            Multi.Lobby().OnCharSummit();
            run.Wait(0.5f);
            Assert.False(run.Sent("chatagain"));
            run.Wait(5);
            Multi.Lobby().OnCharSummit();
            Assert.True(run.Until(() => run.Sent("chatagain")));
            run.Wait(5.5f);
            Multi.Type(Multi.Lobby(), "m_uiCharInput", "");
            Multi.Lobby().OnCharSummit();
            run.Wait(0.5f);
            Assert.False(run.Sent("chat"));
        }
    }

    [Fact]
    public void WaitRoomChatShowsInTheSpeakersBox()
    {
        using (GameRun run = new GameRun().WithSong(11, "alpha", 0).Lobby())
        using (Rival bob = new Rival(run, "bob", 2002))
        {
            // Bob's chat shows unmasked. Ann's own is masked, both in her box and in the view line
            // bob receives.
            run.HostWith(bob);
            bob.Send("chathello");
            Multi.Type(Multi.Room(), "m_uiCharInput", "damn hi");
            Multi.Room().OnChatSummit();
            Assert.True(run.Until(() => Multi.Shows("hello") && Multi.Shows("**** hi") && bob.Got("view|ann|1|0|JP|**** hi|0")));
        }
    }

    // O7 difficulty, note speed, mirror and credit
    [Fact]
    public void TheWaitRoomSetsDifficultyNoteSpeedMirrorAndCredit()
    {
        using (GameRun run = new GameRun().WithSong(11, "alpha", 0).Lobby())
        using (Rival bob = new Rival(run, "bob", 2002))
        {
            run.JoinTo(bob);
            TsUIMultiPlayPopupManager_WaitRoom room = Multi.Room();
            // Legend then Pro at once sends only difficulty3 and leaves LEGEND set, so the second
            // change is dropped. After 0.6 seconds, Pro goes through as difficulty2.
            room.OnUIEvent_Select_Legend(true);
            room.OnUIEvent_Select_Pro(true);
            Assert.True(run.Until(() => run.Sent("difficulty3")));
            Assert.Equal(eDifficulty.LEGEND, SGT.Global.Difficulty);
            run.Wait(0.6f);
            room.OnUIEvent_Select_Pro(true);
            Assert.True(run.Until(() => run.Sent("difficulty2")));
            // One step of note speed shows X1.1, and the mirror toggle is saved in the data store.
            // Turning credit off clears UseCredit and swaps the ready button for its no-credit
            // variant.
            room.OnUIEvent_AddNoteSpeed();
            Assert.True(Multi.Shows("[b]X1.1[/b]"));
            Player.Set(Multi.Field<UIToggle>(room, "m_toggleMirror").gameObject, "true");
            Assert.True(SGT.Data.Load_UseMirror());
            Player.Set(Multi.Field<UIToggle>(room, "m_toggleCredit").gameObject, "false");
            Assert.False(SGT.Global.UseCredit);
            Assert.True(Multi.Field<UnityEngine.GameObject>(room, "m_goReadyBtn_NoCredit").activeSelf);
            Assert.False(Multi.Field<UnityEngine.GameObject>(room, "m_goReadyBtn").activeSelf);
        }
    }

    // O8 pick the room's song
    [Fact]
    public void TheHostPicksTheSongForTheRoom()
    {
        // alpha (11) is owned and a favourite; beta (12) costs 3 credits and is not owned. The
        // favourite list shows only alpha with its artist, the MySongs list reaches beta, and
        // picking beta sends bob foldername:12,1 and closes the popup.
        using (GameRun run = new GameRun().WithSong(11, "alpha", 0).WithSong(12, "beta", 3).Lobby("11", favourites: "11"))
        using (Rival bob = new Rival(run, "bob", 2002))
        {
            run.HostWith(bob);
            Multi.Room().OnMessageClickSelectMusic();
            run.Wait(0.5f);
            TsUIMultiPlayMySongs songs = GameRun.Find<TsUIMultiPlayMySongs>();
            Player.Set(songs.m_toggleFavorite.gameObject, "true");
            Assert.True(Multi.Shows("Title alpha"));
            Assert.Contains("[b]Artist[/b]", songs.m_goMusicList_Favorite.GetComponentsInChildren<UILabel>().Where(l => l.gameObject.activeInHierarchy).Select(l => l.text));
            Assert.False(Multi.Shows("Title beta"));
            Player.Set(songs.m_toggleMySongs.gameObject, "true");
            GameRun.TapLabel("Title beta", "OnUIEventSelectMusic");
            Assert.True(run.Until(() => bob.Got("foldername:12,1") && Multi.Shows("Title beta") && GameRun.Find<TsUIMultiPlayPopupManager_SelectMusic>() == null));
        }
    }

    [Fact]
    public void OnlyTheHostPicksTheSong()
    {
        using (GameRun run = new GameRun().WithSong(11, "alpha", 0).Lobby())
        using (Rival bob = new Rival(run, "bob", 2002))
        {
            run.JoinTo(bob);
            // Ann is a guest in bob's room, so the select button opens no song popup.
            Multi.Room().OnMessageClickSelectMusic();
            run.Wait(0.5f);
            Assert.Null(GameRun.Find<TsUIMultiPlayPopupManager_SelectMusic>());
        }
    }

    // O9 ready / cancel
    [Fact]
    public void AGuestGetsReadyAndCancelsLockingTheCreditChoiceMeanwhile()
    {
        using (GameRun run = new GameRun().WithSong(11, "alpha", 0).Lobby())
        using (Rival bob = new Rival(run, "bob", 2002))
        {
            run.JoinTo(bob);
            TsUIMultiPlayPopupManager_WaitRoom room = Multi.Room();
            UIButton credit = Multi.Field<UIToggle>(room, "m_toggleCredit").GetComponent<UIButton>();
            // The cancel pressed right after Ready is not taken: the cancel button shows, the
            // ready line is sent and the credit toggle is locked. After 0.6 seconds the cancel
            // works and unlocks it. By the end, the server log holds ann's roomgameready,1 line
            // exactly twice.
            room.OnMessageClickReady();
            room.OnMessageClickReadyCancel();
            Assert.True(run.Until(() => Multi.Field<UnityEngine.GameObject>(room, "m_goReadyCancelBtn").activeSelf));
            Assert.True(run.Sent("roomgameready,1"));
            Assert.False(credit.isEnabled);
            run.Wait(0.6f);
            room.OnMessageClickReadyCancel();
            Assert.True(run.Until(() => !Multi.Field<UnityEngine.GameObject>(room, "m_goReadyCancelBtn").activeSelf));
            Assert.True(credit.isEnabled);
            Assert.Equal(2, run.Output.Split('\n').Count(l => l == "[room] ann: roomgameready,1"));
        }
    }

    // O10 start the match
    [Fact]
    public void TheHostStartsWithASongNotOwnedBySpendingCredit()
    {
        // beta is not owned, so starting spends its cost of 3 through a single user.useCredit
        // call, even with start pressed twice. The start line then carries 1 and 3.
        using (GameRun run = new GameRun().WithSong(11, "alpha", 0).WithSong(12, "beta", 3).Lobby("11"))
        using (Rival bob = new Rival(run, "bob", 2002))
        {
            run.HostWith(bob);
            run.PickSong("Title beta");
            Assert.True(run.Until(() => bob.Got("foldername:12,1")));
            bob.Send("roomgameready,0");
            run.Answer("user.useCredit", "{ \"Data\": { \"U_credit\": 2 } }");
            Assert.True(run.Until(() => PLAYER_DATA.roomUser[1].isRoomReady));
            Multi.Room().OnMessageClickStart();
            Multi.Room().OnMessageClickStart();
            Assert.True(run.Until(() => run.Output.Contains("[MoveScene] MultiPlay -> InGame")));
            Assert.Equal(3, run.Received<user.useCredit>("user.useCredit").Data.Credit);
            Assert.Single(run.Calls(), c => c == "user.useCredit");
            Assert.True(run.Sent("roomgamestart, 1, 3"));
        }
    }

    [Fact]
    public void ACreditErrorStopsTheStartAndFreesTheCreditChoice()
    {
        using (GameRun run = new GameRun().WithSong(11, "alpha", 0).WithSong(12, "beta", 3).Lobby())
        using (Rival bob = new Rival(run, "bob", 2002))
        {
            run.HostWith(bob);
            run.PickSong("Title beta");
            // An error answer to useCredit shows its Errmsg, unlocks the credit toggle and sends
            // no start line.
            run.Answer("user.useCredit", "{ \"Error\": { \"Code\": 11, \"Errmsg\": \"Not enough credit\" } }");
            Multi.Room().OnMessageClickStart();
            Assert.True(run.Until(() => Multi.Shows("Not enough credit")));
            Assert.True(Multi.Field<UIToggle>(Multi.Room(), "m_toggleCredit").GetComponent<UIButton>().isEnabled);
            Assert.False(run.Sent("roomgamestart, 1, 3"));
        }
    }

    // O11 kick
    [Fact]
    public void TheHostKicksAPlayer()
    {
        using (GameRun run = new GameRun().WithSong(11, "alpha", 0).Lobby())
        using (Rival bob = new Rival(run, "bob", 2002))
        {
            run.HostWith(bob);
            // Box 1 is bob's. After the kick, bob gets yourefire, the box is cleared to UserSeq 0,
            // and kick1 is logged for ann.
            UIUserBox box = Multi.Field<UIUserBox[]>(Multi.Room(), "m_uiUserBox")[1];
            box.OnUIEventKick();
            Assert.True(run.Until(() => bob.Got("yourefire") && box.UserSeq == 0));
            Assert.True(run.Sent("kick1"));
        }
    }

    [Fact]
    public void AKickedPlayerIsBackInTheLobby()
    {
        using (GameRun run = new GameRun().WithSong(11, "alpha", 0).Lobby())
        using (Rival bob = new Rival(run, "bob", 2002))
        {
            run.JoinTo(bob);
            // As a guest, ann sees no kick button in her box 0. Bob's kick1 line puts her back in
            // the lobby with Bobs listed.
            Assert.False(Multi.Field<UnityEngine.GameObject>(Multi.Field<UIUserBox[]>(Multi.Room(), "m_uiUserBox")[0], "m_goKick").activeSelf);
            bob.Send("kick1");
            Assert.True(run.Until(() => Multi.Room() == null && Multi.Shows("Bobs")));
        }
    }

    // O12 another player's profile
    [Fact]
    public void APlayersBoxOpensTheirProfile()
    {
        using (GameRun run = new GameRun().WithSong(11, "alpha", 0).Lobby())
        using (Rival bob = new Rival(run, "bob", 2002))
        {
            run.Answer("user.getProfile", "{ \"Data\": { \"U_nick\": \"Bobby\", \"U_country\": \"us\", \"Gold\": 3 } }");
            run.Answer("user.getProfileMusic", "{ \"Data\": [] }");
            run.HostWith(bob);
            Multi.Field<UIUserBox[]>(Multi.Room(), "m_uiUserBox")[1].OnUIEventProfile();
            Assert.True(run.Until(() => GameRun.Find<TsUIOutGamePopupManager_UserProfile>() != null && Multi.Shows("Bobby")));
            // The profile request must ask for bob's seq 2002.
            Assert.Equal(2002, run.Received<user.getProfile>("user.getProfile").Data.Get_u_seq);
        }
    }

    // O13 leave the room, O14 leave multiplayer
    [Fact]
    public void LeavingTheRoomAndThenMultiplayer()
    {
        using (GameRun run = new GameRun().WithSong(11, "alpha", 0).Lobby())
        using (Rival bob = new Rival(run, "bob", 2002))
        {
            run.JoinTo(bob);
            // Leaving the room asks for confirmation, then exitroom is sent and the lobby shows
            // again. Leaving the lobby sends disconnect, and no CoreAsync singleton remains.
            Multi.Room().OnMesssageClickExitWaitRoom();
            GameRun.TapLabel("MULTIPLAY_POPUP_EXITROOM", "OnUIEventOK");
            Assert.True(run.Until(() => Multi.Room() == null && Multi.Shows("Bobs")));
            Assert.True(run.Sent("exitroom"));
            Multi.Lobby().OnMessageClickToOutgame();
            Assert.True(run.Until(() => run.InScene(eScene.OutGame) && GameRun.Find<TsUIOutGameMainManager_MultiPlay>() != null && run.Sent("disconnect")));
            Assert.False(TsMonoSingleton<CoreAsync>.Exists);
        }
    }

    // F8 the match's lines, F9 chat in the match
    [Fact]
    public void TheMatchTradesScoresHpFeverAndLeaversAndEndsInTheBattleResult()
    {
        using (GameRun run = new GameRun().MatchLobby())
        using (Rival bob = new Rival(run, "bob", 2002))
        {
            run.Match(bob);
            // Song 7 is owned, so the start line carries 0 and no credit is spent.
            Assert.True(run.Sent("roomgamestart, 1, 0"));
            Assert.DoesNotContain("user.useCredit", run.Calls());
            // After bob's score, one miss and his fever, his box shows 500, HP 0.95 and the fever
            // effect. Ann, still at 0, has no first-place mark.
            bob.Send("scoreupdate,500").Send("play_miss").Send("usefever");
            Assert.True(run.Until(() => Multi.Boxes[1].m_Text_Score.text == "500" && Math.Abs(Multi.Boxes[1].m_HP.fillAmount - 0.95f) < 0.001f
                && Song.Get<UnityEngine.GameObject[]>("m_FeverMultiFx_obj")[1].activeSelf));
            Assert.False(Song.Get<UnityEngine.GameObject>("m_MultiFirstMark").activeSelf);
            // Closing bob's socket marks his box disconnected. Auto-play then finishes ann's run:
            // her last score update is 510, she gets the first mark, and 510 is stored as the
            // song's score.
            bob.Dispose();
            Assert.True(run.Until(() => Multi.Boxes[1].m_DisconnectObj.activeSelf));
            Song.Game.AutoSwitch();
            Assert.True(run.Until(() => run.Sent("ingameend,3,0,0,0,3,NormalEnd"), 30));
            Assert.Contains("C2S -> scoreupdate,510", run.Output);
            Assert.True(Song.Get<UnityEngine.GameObject>("m_MultiFirstMark").activeSelf);
            Assert.Equal(510, SGT.Table.GetTable<UserMusicTable>().GetUserMusicData(7).iMusicScore_1);
            Assert.True(run.Until(() => run.InScene(eScene.BattleResult), 90));
            // The first reward slot is expected to hold ann's id guest1001.
            Assert.Equal("guest1001", PLAYER_DATA.rewardUserId[0]);
        }
    }

    [Fact]
    public void ChatInTheMatchShowsInTheSpeakersBox()
    {
        using (GameRun run = new GameRun().MatchLobby())
        using (Rival bob = new Rival(run, "bob", 2002))
        {
            run.Match(bob);
            bob.Send("chathi all");
            Multi.Type(Song.Game, "m_ChattingInput", "damn good");
            Song.Game.SendChatting();
            Assert.True(run.Until(() => Multi.Boxes[1].m_Text_Chat.text == "hi all" && Multi.Boxes[0].m_Text_Chat.text == "**** good"));
            Assert.Contains(Player.ShownTexts(), l => l.EndsWith(": hi all"));
            Assert.True(run.Sent("chat**** good"));
        }
    }

    // O15 the battle result
    [Fact]
    public void TheBattleResultRanksThePlayersAddsTheRewardsAndLeadsBackToTheRoom()
    {
        using (GameRun run = new GameRun().MatchLobby())
        using (Rival bob = new Rival(run, "bob", 2002))
        {
            run.PlayMatch(bob);
            // Ann's 510 beats bob's 500, so ann is first with +1 event point and +20 multi points,
            // and bob second with +10, as set in rewards.json. Her multi points go from the server
            // list's 7 to 27, and 510 becomes her best on BASIC.
            Assert.True(run.Until(() => Multi.Shows("+20")));
            string[] labels = GameRun.Labels();
            Assert.Equal(new[] { "ann", "510", "+1", "+20", "bob", "500", "+10", "Test Song" }, labels.Take(8));
            Assert.Equal(27, SGT.Table.GetTable<UserInfoTable>().GetUserMP());
            Assert.Equal(510, SGT.Table.GetTable<UserMusicTable>().GetMultiBestScore(7, eDifficulty.BASIC));
            // The detail view lists place, nick, score and five more numbers per player, then
            // repeats the summary rows. Exit returns to the wait room with bob and sends
            // backtoroom.
            BattleResult.instance.Click_Detail();
            Assert.True(Multi.Field<UnityEngine.GameObject>(BattleResult.instance, "m_DetailViewObj").activeSelf);
            Assert.Equal(new[] { "1", "ann", "510", "3", "3", "0", "0", "0", "ann", "510", "+1", "+20", "2", "bob", "500", "3", "1", "1", "1", "0", "bob", "500", "+10", "Test Song" }, GameRun.Labels().Take(24));
            BattleResult.instance.Click_Exit();
            Assert.True(run.Until(() => run.InScene(eScene.MultiPlay) && Multi.Room() != null && Multi.Shows("[b]bob[/b]") && run.Sent("backtoroom")));
        }
    }
}
