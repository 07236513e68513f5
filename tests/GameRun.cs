using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game in this process, joined as the console host joins it: data paths, the routing
/// setting, the first scene's object and frames of the engine stand-in, against the server stand-in
/// on free loopback ports with a data folder of the test's own. A later run on the same folder is the
/// same device started again.
/// </summary>
public sealed class GameRun : IDisposable
{
    public const float Frame = 1f / 30f;
    public readonly string Folder;
    public ApiServer Api { get; private set; }
    public RoomServer Room { get; private set; }
    public readonly List<string> Log = new List<string>();
    readonly StringWriter m_cOut = new StringWriter();
    /// <summary>The servers' threads print too: writes and reads of the output take its lock.</summary>
    readonly TextWriter m_cSyncOut;
    readonly TextWriter m_cConsole = Console.Out;

    public GameRun(string folder = null)
    {
        m_cSyncOut = TextWriter.Synchronized(m_cOut);
        Folder = folder ?? Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(Folder, "server", "api"));
        Directory.CreateDirectory(Path.Combine(Folder, "tables"));
    }

    public string ServerData { get { return Path.Combine(Folder, "server"); } }

    /// <summary>The answer members of one call (api/&lt;ns.call&gt;.json; an array is a sequence).</summary>
    public GameRun Answer(string call, string json)
    {
        File.WriteAllText(Path.Combine(ServerData, "api", call + ".json"), json);
        return this;
    }

    /// <summary>Rows of a bundled table (INSERT statements), used when its file is built.</summary>
    public GameRun Rows(string table, string sql)
    {
        File.AppendAllText(Path.Combine(Folder, "tables", table + ".sql"), sql + "\n");
        return this;
    }

    /// <summary>A file served by the file server under /cdn/.</summary>
    public GameRun CdnFile(string path, byte[] bytes)
    {
        string file = Path.Combine(ServerData, "cdn", path);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllBytes(file, bytes);
        return this;
    }

    /// <summary>
    /// What a server answers a device that signs in as a guest: a new one is told it is not registered
    /// (998) once and joins; a registered one logs straight in. The account's country is the one it joined with.
    /// </summary>
    public GameRun SignInAnswers(int uptime = 0, bool registered = false, string country = "jp")
    {
        string user = @"{ ""Data"": { ""User"": { ""U_seq"": 1001, ""U_id"": ""guest1001"", ""U_name"": ""Guest"", ""U_nick"": """", ""U_country"": """ + country + @""",
            ""U_gold"": 500, ""U_cp"": 20, ""U_credit"": 5, ""U_level"": 1, ""U_avatar"": 1, ""U_join_type"": 4 }, ""Score"": {}, ""Bookmark"": [] } }";
        Answer("user.userLogin", registered ? user : @"[ { ""Error"": { ""Code"": 998, ""Errmsg"": ""not registered"" } }, " + user + " ]");
        Answer("user.userJoin", @"{ ""Data"": { ""U_seq"": 1001, ""U_id"": ""guest1001"" } }");
        Answer("music.getCache", "{ \"Data\": { \"Uptime\": " + uptime + " } }");
        Answer("user.getUnpaidUserCpList", "{ \"Data\": [] }");
        Answer("post.getPostTime", "{ \"Data\": { \"Time\": 0 } }");
        Rows("Country", "INSERT INTO \"Country\" VALUES ('US', 'USA', 840, 'Y', 'Y', 'United States', 'United States', 'US', 'US', 0, 0, 0);");
        Rows("Country", "INSERT INTO \"Country\" VALUES ('JP', 'JPN', 392, 'Y', 'Y', 'Japan', 'Japan', 'JP', 'JP', 0, 0, 0);");
        return this;
    }

    /// <summary>Starts the servers (unless offline) and the game's first scene.</summary>
    public GameRun Start(bool online = true)
    {
        EngineLoop.Reset();
        FreshProcess();
        if (online)
        {
            Api = new ApiServer(ServerData, 0);
            Api.Start();
            Room = new RoomServer(0, ServerData);
            Room.Start();
        }
        Player.Network(online);
        lock (m_cSyncOut) m_cOut.GetStringBuilder().Clear();
        Console.SetOut(m_cSyncOut);
        Player.Boot(online ? Api.BaseURL : "http://127.0.0.1:9", Folder, Folder);
        return this;
    }

    /// <summary>Starts without a server: the sign-in fails, the user cancels the retry and plays offline.</summary>
    public GameRun StartOffline()
    {
        Start(online: false);
        Assert.True(RunUntil(() => Find<TsUIMessageBoxManager>() != null));
        Find<TsUIMessageBoxManager>().OnUIEventCancel();
        Find<TsUISelectModeManagerSGT>().OnUIEventPlay_Offline();
        Assert.True(RunUntil(() => InScene(eScene.OutGame)));
        return this;
    }

    /// <summary>Statics the game keeps for the life of its process: a new run starts without them.</summary>
    static void FreshProcess()
    {
        ((System.Collections.IDictionary)typeof(TsNetworkManagerSGT).GetField("m_ReqTime", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
        foreach (FieldInfo f in typeof(AssetBundles.AssetBundleManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic)) if (f.GetValue(null) is System.Collections.IDictionary d) d.Clear(); else if (!f.IsInitOnly) f.SetValue(null, null);
        foreach (Type t in typeof(SGT).Assembly.GetTypes().Select(t => t.BaseType).Where(b => b != null && b.IsGenericType && b.GetGenericTypeDefinition() == typeof(TsMonoSingleton<>)))
            t.GetField("m_bApplicationQuit", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        Rerun(typeof(PLAYER_DATA));
    }

    /// <summary>Runs a type's static initializer again (reflection's Invoke only makes sure it has run).</summary>
    static void Rerun(Type type)
    {
        System.Reflection.Emit.DynamicMethod init = new System.Reflection.Emit.DynamicMethod("", null, null, type.Module, true);
        System.Reflection.Emit.ILGenerator il = init.GetILGenerator();
        il.Emit(System.Reflection.Emit.OpCodes.Call, type.TypeInitializer);
        il.Emit(System.Reflection.Emit.OpCodes.Ret);
        init.Invoke(null, null);
    }

    /// <summary>Runs frames until the condition holds; false if game time runs out first.</summary>
    public bool RunUntil(Func<bool> condition, float seconds = 30f)
    {
        for (float t = 0; t < seconds; t += Frame)
        {
            if (condition()) return true;
            Player.Frame(Frame);
        }
        return condition();
    }

    public void Run(float seconds) { RunUntil(() => false, seconds); }

    public bool InScene(eScene scene)
    {
        return TsSceneManagerSGT.Exists && SGT.Scene.LoadedCurrentScene == scene && !SGT.Scene.RunSceneLoading;
    }

    /// <summary>The live behaviour of that type (the first one found).</summary>
    public static T Find<T>() where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().FirstOrDefault(c => c.gameObject.activeInHierarchy);
    }

    /// <summary>Taps the object that shows this label text, as the example's typed line does: the nearest holder of the method receives it.</summary>
    public static void TapLabel(string text, string method) { Player.Tap(text, method, null, true); }

    /// <summary>The texts of the active labels.</summary>
    public static string[] Labels()
    {
        return UnityEngine.Object.FindObjectsOfType(typeof(UILabel)).Cast<UILabel>()
            .Where(l => l.gameObject.activeInHierarchy && !string.IsNullOrEmpty(l.text)).Select(l => l.text).ToArray();
    }

    /// <summary>Calls the server received, in order.</summary>
    public string[] Calls()
    {
        lock (Api.Received) return Api.Received.Select(kv => kv.Key).ToArray();
    }

    public T Received<T>(string call) where T : class
    {
        lock (Api.Received) return Api.Received.Where(kv => kv.Key == call).Select(kv => kv.Value as T).LastOrDefault();
    }

    /// <summary>What the game printed in this run so far.</summary>
    public string Output { get { lock (m_cSyncOut) return m_cOut.ToString(); } }

    /// <summary>Ends this run as the device is switched off: objects go, prefs are saved, servers stop.</summary>
    public void Stop()
    {
        string log = Environment.GetEnvironmentVariable("GAME_TEST_LOG");
        if (!string.IsNullOrEmpty(log)) File.AppendAllText(log, Output);
        PlayerPrefs.Save();
        EngineLoop.Reset();
        Console.SetOut(m_cConsole);
        Api?.Stop();
        Room?.Stop();
        Api = null;
        Room = null;
    }

    public void Dispose()
    {
        Stop();
        try { Directory.Delete(Folder, true); } catch (IOException) { }
    }
}
