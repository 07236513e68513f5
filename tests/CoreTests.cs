using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using ICSharpCode.SharpZipLib.BZip2;
using UnityEngine;
using Xunit;

/// <summary>The parts no single screen owns but every screen rests on (group P).</summary>
public class CoreTests
{
    /// <summary>
    /// The started callback runs right after Start and before any frame is run. A device that has
    /// not yet picked a country passes through the country screen, where Japan is chosen and
    /// confirmed twice; otherwise the game goes straight to the main menu. The final second lets
    /// popups that open on arrival appear.
    /// </summary>
    static GameRun AtMainMenu(GameRun run, Action started = null)
    {
        run.Start();
        started?.Invoke();
        Assert.True(run.RunUntil(() => run.InScene(eScene.SelectCountry) || run.InScene(eScene.OutGame)));
        if (run.InScene(eScene.SelectCountry))
        {
            GameRun.TapLabel("Japan", "OnUIEventSelect");
            GameRun.Find<TsUISelectCountryPopupManager_SelectCountry>().OnUIEventOK();
            GameRun.Find<TsUISelectCountryPopupManager_SelectCountryConfirm>().OnUIEventOK();
        }
        Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
        run.Run(1);
        return run;
    }

    static TsMusicItemData Song(string title, bool hasFile, int buyTime)
    {
        TsMusicItemData data = new TsMusicItemData(TsMusicItemData.eType.Music);
        data.m_strTitle = title;
        data.m_bHasMusicFile = hasFile;
        data.m_iBuyTimeIndex = buyTime;
        data.m_eMusicLoadType = eMusicLoadType.Download;
        return data;
    }

    /// <summary>
    /// From b (no file, 1), c (file, 3) and a (file, 2): title ascending puts the songs that have
    /// files first, giving a, c, b; buy time descending with files first gives c (3), a (2), b. The
    /// plain title descending sort ignores the file flag, giving c, b, a.
    /// </summary>
    [Fact]
    public void SortsPutSongsWithFilesFirstThenOrderByTheKey()
    {
        List<TsMusicItemData> list = new List<TsMusicItemData> { Song("b", false, 1), Song("c", true, 3), Song("a", true, 2) };
        list.Sort(TsSortMusicList.SortByTitle_CheckHasMusicFile_AscendingOrder);
        Assert.Equal(new[] { "a", "c", "b" }, list.ConvertAll(s => s.m_strTitle).ToArray());
        list.Sort(TsSortMusicList.SortByBuyTimeIndex_CheckHasMusicFile_DescendingOrder);
        Assert.Equal(new[] { "c", "a", "b" }, list.ConvertAll(s => s.m_strTitle).ToArray());
        list.Sort(TsSortMusicList.SortByTitle_DescendingOrder);
        Assert.Equal(new[] { "c", "b", "a" }, list.ConvertAll(s => s.m_strTitle).ToArray());
    }

    [Fact]
    public void TablesComeFromTheServerAndFromTheSavedBytesAfterARestart()
    {
        using (GameRun run = new GameRun().SignInAnswers())
        {
            // 7200 seconds must be read as 7200000 milliseconds. After Stop, the offline start on
            // the same folder has no server, so the second read can only come from what the first
            // run saved.
            run.Answer("main.getLocalPush", @"{ ""Data"": [ { ""I_LocalPushID"": 1001, ""S_LocalPushRegisterType"": 1, ""I_TimeForSeconds"": 7200,
                ""S_JsonMessage_en"": ""come back"", ""S_JsonMessage_cn"": """", ""S_JsonMessage_jp"": """" } ] }");
            AtMainMenu(run);
            Assert.Equal(7200000L, SGT.Table.GetTable<LocalPushTable>().GetTimeForMilliSeconds(1001));

            run.Stop();
            run.StartOffline();
            Assert.Equal(7200000L, SGT.Table.GetTable<LocalPushTable>().GetTimeForMilliSeconds(1001));
        }
    }

    [Fact]
    public void LocalPushesAreScheduledWhenTheGameGoesToTheBackground()
    {
        using (GameRun run = new GameRun().SignInAnswers())
        {
            run.Answer("main.getLocalPush", @"{ ""Data"": [ { ""I_LocalPushID"": 1001, ""S_LocalPushRegisterType"": 1, ""I_TimeForSeconds"": 60,
                ""S_JsonMessage_en"": ""come back"", ""S_JsonMessage_cn"": """", ""S_JsonMessage_jp"": """" } ] }");
            AtMainMenu(run);
            Player.Pause(true);
            // The expected time is printed to the minute, counted from now plus the push's 60
            // seconds.
            Assert.Contains("[LocalPush] 1001 at " + DateTime.Now.AddSeconds(60).ToString("yyyy-MM-dd HH:mm"), run.Output);
        }
    }

    [Fact]
    public void ALongAbsenceIsLogged()
    {
        // A 170-second pause must not be logged, but a 181-second one must reach the server within
        // 5 game seconds of resuming, so the threshold lies between the two.
        using (GameRun run = new GameRun().SignInAnswers())
        {
            AtMainMenu(run);
            Player.Pause(true);
            Player.Frame(170f);
            Player.Pause(false);
            run.Run(2);
            Assert.DoesNotContain("user.hibernationLog", run.Calls());
            Player.Pause(true);
            Player.Frame(181f);
            Player.Pause(false);
            Assert.True(run.RunUntil(() => Array.IndexOf(run.Calls(), "user.hibernationLog") >= 0, 5));
        }
    }

    [Fact]
    public void TheCodecReadsBothAnswerFormsAndRejectsABrokenOne()
    {
        // Three cases: the game's own Serialize and Deserialize pair must round-trip; Thrift
        // binary bytes that are BZip2-compressed, Base64-encoded and prefixed with $$compressed$$
        // must decode; and a payload whose string field has a negative length must give null
        // rather than an object.
        common.errorRetCode code = new common.errorRetCode { Code = 998, Errmsg = "x" };
        Assert.Equal(998, TsNetworkManagerSGT.Deserialize<common.errorRetCode>(TsNetworkManagerSGT.Serialize(code)).Code);

        MemoryStream thrift = new MemoryStream();
        code.Write(new Thrift.Protocol.TBinaryProtocol(new Thrift.Transport.TStreamTransport(null, thrift)));
        MemoryStream bz = new MemoryStream();
        BZip2.Compress(new MemoryStream(thrift.ToArray()), bz, false, 9);
        Assert.Equal("x", TsNetworkManagerSGT.Deserialize<common.errorRetCode>("$$compressed$$" + Convert.ToBase64String(bz.ToArray())).Errmsg);

        byte[] negativeLength = { (byte)Thrift.Protocol.TType.String, 0, 2, 0xFF, 0xFF, 0xFF, 0xFF };
        Assert.Null(TsNetworkManagerSGT.Deserialize<common.errorRetCode>(Convert.ToBase64String(ZipHelper.Zip(negativeLength))));
    }

    [Fact]
    public void ARepeatedCallWhilePendingIsRefusedAndASilentServerTimesOut()
    {
        // The listener accepts connections but never answers. The second identical call is refused
        // at once with 9999, before any frame runs. The first call must then end with -1 only
        // after at least 7 game seconds.
        using (GameRun run = new GameRun())
        {
            run.Start(online: false);
            Player.Network(true);
            TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port;
            List<int> codes = new List<int>();
            main.Request req = new main.Request { Call = "init", Data = new main.initDataInfo() };
            TsNetworkManagerSGT.Instance.SendReqForRouter<main.Request, main.initReturn>(req, a => codes.Add(a.Error.Code), url);
            TsNetworkManagerSGT.Instance.SendReqForRouter<main.Request, main.initReturn>(req, a => codes.Add(a.Error.Code), url);
            Assert.Equal(new[] { 9999 }, codes.ToArray());
            Assert.True(run.RunUntil(() => codes.Count == 2, 10));
            Assert.Equal(-1, codes[1]);
            Assert.True(Time.time >= 7f);
            silent.Stop();
        }
    }

    /// <summary>A chart file as the charts are made encrypted: AES-256-CBC under the chart key, zero IV, in Base64 text.</summary>
    [Fact]
    public void AnEncryptedChartIsReadBack()
    {
        // The global prefix is needed because this class's own Song method hides the Song type.
        string chart = global::Song.Chart((1000, 3));
        using (GameRun run = global::Song.Add(new GameRun(), chart))
        {
            global::Song.Start(run);
            using (Aes aes = Aes.Create())
            {
                aes.Key = Encoding.UTF8.GetBytes("TsChartMasterKey0123456789ABCDEF");
                string file = Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(chart), new byte[16]));
                Assert.Equal(chart, global::Song.Game.AES_decrypt(file));
            }
        }
    }

    [Fact]
    public void TheDailyNoticeOpensOnTheMainMenuUntilItIsPutOffForToday()
    {
        using (GameRun run = new GameRun().SignInAnswers())
        {
            // A Notice row makes the notice popup open on the main menu. DontShowToday saves
            // today's date, so the next start on the same device, now registered, must not show
            // it.
            run.Rows("Notice", "INSERT INTO \"Notice\" VALUES (1, 'spring', '', '', 1);");
            AtMainMenu(run);
            TsUIOutGamePopupManager_Notice notice = GameRun.Find<TsUIOutGamePopupManager_Notice>();
            Assert.NotNull(notice);
            notice.OnUIEventDontShowToday();
            Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), SGT.Data.Load_NoticeDontShowDay());

            run.Stop();
            AtMainMenu(run.SignInAnswers(registered: true));
            Assert.Null(GameRun.Find<TsUIOutGamePopupManager_Notice>());
        }
    }

    [Fact]
    public void TheTestScreensReportTheCacheAndTheFreeSpace()
    {
        // Both DownloadAssetBundle calls must log a failed download event, and two occurrences
        // split the output into 3 pieces.
        using (GameRun run = new GameRun().SignInAnswers())
        {
            AtMainMenu(run);
            Player.Add("TsCacheFileManager2");
            TestBase testBase = (TestBase)Player.Add("TestBase");
            testBase.LogCacheDirectory();
            testBase.GetAvaiableCacheSize();
            Assert.Contains(Application.persistentDataPath + " : ", run.Output);
            Assert.Contains("spaceFree: ", run.Output);
            testBase.DownloadAssetBundle();
            testBase.DownloadAssetBundle();
            Assert.True(run.RunUntil(() => run.Output.Split("Download Event( Failed )").Length == 3));
        }
    }
}
