// Stand-in for the game's multiplayer room server: a TCP server on 127.0.0.1 that speaks the
// client's text lines (CoreAsync; each line ends with "\r\n") and keeps the lobby, the rooms and
// their matches for the connected clients in memory. The rewards of a match's places come from
// <data folder>/room/rewards.json: [ { "Multi_point": m, "Event_point": e }, ... ], first place first.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

public class RoomServer
{
    // As the client's PLAYER_DATA.roomMAX / roomUserMAX: room numbers 0..99, six players a room.
    const int RoomMax = 100, SlotMax = 6, PageSize = 6;
    // HP works as the client's own groove gauge does in single play: 100, and 5 lost a miss.
    const int HpMax = 100, MissDamage = 5;
    // The game ends this long after the last player's end, so the once-a-second score uploads,
    // which run until "ingameallend", have arrived.
    const int EndDelayMs = 1500;

    class Client
    {
        public TcpClient m_cSocket;
        public StreamWriter m_cWriter;
        public string m_strNick = string.Empty, m_strId = string.Empty, m_strCountry = "NONE";
        public int m_iSeq, m_iAvatar, m_iTitle;
        public bool m_bLobby;
        public int m_iViewType, m_iViewPage;
        public Room m_cRoom;
        public int m_iSlot;
        public bool m_bReady, m_bLoaded, m_bEnded;
        public int m_iHp = HpMax, m_iScore;
        public int[] m_arrResult = new int[5];
    }

    class Room
    {
        public int m_iNumber, m_iMaster;
        public string m_strName, m_strPass, m_strFolder = string.Empty;
        public Client[] m_arrSlot = new Client[SlotMax];
        public bool m_bPlaying, m_bStarted, m_bEnding;
        public IEnumerable<Client> Members { get { return m_arrSlot.Where(m => m != null); } }
    }

    readonly object m_cLock = new object();
    readonly TcpListener m_cListener;
    readonly List<Client> m_listClient = new List<Client>();
    readonly SortedDictionary<int, Room> m_dicRoom = new SortedDictionary<int, Room>();

    readonly string m_strData;

    public RoomServer(int port, string dataFolder)
    {
        m_cListener = new TcpListener(IPAddress.Loopback, port);
        m_strData = dataFolder;
    }

    /// <summary>The multi and event points of each place, from the data folder; none without the file.</summary>
    List<(int, int)> Rewards()
    {
        string file = Path.Combine(m_strData, "room", "rewards.json");
        if (!File.Exists(file))
            return new List<(int, int)>();
        using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
            return doc.RootElement.EnumerateArray().Select(e => (e.GetProperty("Multi_point").GetInt32(), e.GetProperty("Event_point").GetInt32())).ToList();
    }

    public int Port { get { return ((IPEndPoint)m_cListener.LocalEndpoint).Port; } }

    public void Start()
    {
        m_cListener.Start();
        new Thread(() =>
        {
            try
            {
                while (true)
                {
                    TcpClient socket = m_cListener.AcceptTcpClient();
                    new Thread(() => Serve(socket)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { }
        }) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        m_cListener.Stop();
        lock (m_cLock)
        {
            foreach (Client c in m_listClient.ToArray())
                c.m_cSocket.Close();
        }
    }

    void Serve(TcpClient socket)
    {
        Client c = new Client { m_cSocket = socket };
        try
        {
            NetworkStream stream = socket.GetStream();
            c.m_cWriter = new StreamWriter(stream, new UTF8Encoding(false));
            StreamReader reader = new StreamReader(stream, Encoding.UTF8);
            lock (m_cLock) m_listClient.Add(c);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                lock (m_cLock)
                {
                    if (!m_listClient.Contains(c))
                        break;
                    try { Handle(c, line); }
                    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { Console.WriteLine("[room] bad line: " + line); }
                }
            }
        }
        catch (IOException) { }
        catch (ObjectDisposedException) { }
        lock (m_cLock) Drop(c);
    }

    static void Send(Client c, string line)
    {
        try
        {
            c.m_cWriter.Write(line + "\r\n");
            c.m_cWriter.Flush();
        }
        catch (IOException) { }
        catch (ObjectDisposedException) { }
    }

    static void SendRoom(Room r, string line)
    {
        foreach (Client m in r.Members)
            Send(m, line);
    }

    /// <summary>Takes out the separators of the client's lines (',' '.' '|') from a name.</summary>
    static string Clean(string s)
    {
        return s.Replace(',', ' ').Replace('.', ' ').Replace('|', ' ').Trim();
    }

    void Handle(Client c, string line)
    {
        Room r = c.m_cRoom;
        if (line.Length == 0)
            return;
        if (line != "ping" && !line.StartsWith("scoreupdate,"))
            Console.WriteLine("[room] " + (c.m_strNick.Length > 0 ? c.m_strNick : "?") + ": " + line);

        if (line.StartsWith("firstset,"))
        {
            // firstset,nick,id,seq,avatar,country,title; a comma in the nick shifts only the nick.
            string[] f = line.Split(',');
            if (f.Length < 7)
                return;
            int n = f.Length;
            c.m_strNick = Clean(string.Join(" ", f, 1, n - 6));
            c.m_strId = f[n - 5];
            int.TryParse(f[n - 4], out c.m_iSeq);
            int.TryParse(f[n - 3], out c.m_iAvatar);
            c.m_strCountry = Clean(f[n - 2]).ToUpper();
            int.TryParse(f[n - 1], out c.m_iTitle);
        }
        else if (line == "welcometext")
        {
            // The lobby sends this when it holds no live room for the player.
            Leave(c, false);
            c.m_bLobby = true;
            c.m_iViewType = c.m_iViewPage = 0;
            Send(c, "viewWelcome to the multiplayer lobby, " + c.m_strNick + ".");
            Send(c, RoomInfo(0, 0));
        }
        else if (line.StartsWith("viewmode,"))
        {
            string[] f = line.Split(',');
            if (f.Length < 3 || !int.TryParse(f[1], out c.m_iViewType) || !int.TryParse(f[2], out c.m_iViewPage))
                return;
            c.m_bLobby = true;
            Send(c, RoomInfo(c.m_iViewType, c.m_iViewPage));
        }
        else if (line.StartsWith("createroom,"))
        {
            if (r != null)
                return;
            string rest = line.Substring(11);
            int comma = rest.LastIndexOf(',');
            int number = Enumerable.Range(0, RoomMax).FirstOrDefault(i => !m_dicRoom.ContainsKey(i), -1);
            if (number < 0)
            {
                Send(c, "toastEvery room is taken.");
                return;
            }
            r = new Room
            {
                m_iNumber = number,
                m_strName = Clean(comma < 0 ? rest : rest.Substring(0, comma)),
                m_strPass = comma < 0 ? string.Empty : rest.Substring(comma + 1),
            };
            m_dicRoom[number] = r;
            Enter(c, r);
        }
        else if (line == "quickjoin")
        {
            Room free = m_dicRoom.Values.FirstOrDefault(x => !x.m_bPlaying && x.m_strPass.Length == 0 && x.Members.Count() < SlotMax);
            if (r != null || free == null)
                Send(c, "dontquickjoin");
            else
                Enter(c, free);
        }
        else if (line.StartsWith("joinroom"))
        {
            // joinroom<number>[,<Base64 password>]; the passwords are compared as sent.
            string[] f = line.Substring(8).Split(',');
            int number;
            Room target;
            if (r != null || !int.TryParse(f[0], out number))
                return;
            if (!m_dicRoom.TryGetValue(number, out target))
                Send(c, "emptyroom");
            else if (target.m_bPlaying)
                Send(c, "notawaitroom");
            else if (target.Members.Count() >= SlotMax)
                Send(c, "fullroom");
            else if (target.m_strPass != (f.Length > 1 ? f[1] : string.Empty))
                Send(c, "passerror");
            else
                Enter(c, target);
        }
        else if (line.StartsWith("chat"))
        {
            // view|nick|avatar|slot|country|text|title: the lobby chat shows nick, avatar, country
            // and title; the wait room puts the text in the slot's box; in game the nick's box.
            string chat = string.Join("|", "view", c.m_strNick, c.m_iAvatar, r != null ? c.m_iSlot : -1,
                c.m_strCountry, line.Substring(4), c.m_iTitle);
            foreach (Client m in r != null ? r.Members : m_listClient.Where(x => x.m_bLobby && x.m_cRoom == null))
                Send(m, chat);
        }
        else if (line.StartsWith("kick"))
        {
            int slot;
            if (r == null || r.m_bPlaying || c.m_iSlot != r.m_iMaster || !int.TryParse(line.Substring(4), out slot)
                || slot < 0 || slot >= SlotMax || slot == r.m_iMaster || r.m_arrSlot[slot] == null)
                return;
            Client kicked = r.m_arrSlot[slot];
            Send(kicked, "yourefire");
            Leave(kicked, false);
        }
        else if (line == "exitroom")
        {
            if (r == null)
                return;
            Send(c, "exitroom_confirm");
            Leave(c, false);
        }
        else if (line.StartsWith("foldername:"))
        {
            // A new song from the master clears the others' ready ("1" tells the clients so).
            if (r == null || r.m_bPlaying || c.m_iSlot != r.m_iMaster)
                return;
            r.m_strFolder = Clean(line.Substring(11).Split(',')[0]);
            foreach (Client m in r.Members)
                m.m_bReady = false;
            SendRoom(r, "foldername:" + r.m_strFolder + ",1");
            SendRoom(r, RoomState(r));
            RefreshLobby();
        }
        else if (line.StartsWith("roomgameready"))
        {
            // roomgameready,<useCredit>: ready and its cancel are the same toggle.
            if (r == null || r.m_bPlaying || c.m_iSlot == r.m_iMaster)
                return;
            c.m_bReady = !c.m_bReady;
            SendRoom(r, RoomState(r));
        }
        else if (line.StartsWith("roomgamestart"))
        {
            // roomgamestart, <useCredit>, <credits spent>: the credits were spent through the web API.
            if (r == null || r.m_bPlaying || c.m_iSlot != r.m_iMaster)
                return;
            if (r.m_strFolder.Length == 0 || r.Members.Any(m => m != c && !m.m_bReady))
            {
                Send(c, "toastEvery player must be ready and a song chosen.");
                SendRoom(r, RoomState(r));
                return;
            }
            r.m_bPlaying = true;
            r.m_bStarted = r.m_bEnding = false;
            foreach (Client m in r.Members)
            {
                m.m_bReady = m.m_bLoaded = m.m_bEnded = false;
                m.m_iHp = HpMax;
                m.m_iScore = 0;
                m.m_arrResult = new int[5];
            }
            SendRoom(r, "roomstartgame");
            RefreshLobby();
        }
        else if (r == null || !r.m_bPlaying)
        {
            if (line == "backtoroom")
            {
                // Back from the battle result to the wait room the client rebuilds by itself.
                if (r != null)
                    Send(c, RoomState(r));
                else
                    Send(c, "destroyroom");
            }
            else if (line == "disconnect")
            {
                Drop(c);
            }
            // "ping" and "difficulty<n>" need no answer.
        }
        else if (line == "musicstartready")
        {
            c.m_bLoaded = true;
            CheckStart(r);
        }
        else if (line == "play_miss")
        {
            if (!r.m_bStarted || c.m_iHp <= 0)
                return;
            c.m_iHp = Math.Max(0, c.m_iHp - MissDamage);
            SendRoom(r, "hprefresh," + c.m_iSlot + "," + c.m_iHp);
            if (c.m_iHp == 0)
                CheckEnd(r);
        }
        else if (line == "usefever")
        {
            SendRoom(r, "usefever:" + c.m_iSlot);
        }
        else if (line.StartsWith("scoreupdate,"))
        {
            if (int.TryParse(line.Substring(12), out c.m_iScore))
                SendRoom(r, "scorerefresh," + c.m_iSlot + "," + c.m_iScore);
        }
        else if (line.StartsWith("ingameend,"))
        {
            // ingameend,<perfect>,<great>,<good>,<miss>,<max combo>,NormalEnd
            string[] f = line.Split(',');
            for (int i = 0; i < 5 && i + 1 < f.Length; i++)
                int.TryParse(f[i + 1], out c.m_arrResult[i]);
            c.m_bEnded = true;
            CheckEnd(r);
        }
        else if (line == "disconnect")
        {
            Drop(c);
        }
    }

    /// <summary>One page of the lobby: view 0 lists room numbers page*6.. (a number alone is an
    /// empty room), view 1 the waiting rooms with a song, as the lobby filters them.</summary>
    string RoomInfo(int viewType, int page)
    {
        StringBuilder sb = new StringBuilder("roominfo." + viewType + "." + page);
        if (viewType == 0)
        {
            for (int n = page * PageSize; n < (page + 1) * PageSize && n < RoomMax; n++)
            {
                Room r;
                sb.Append('.').Append(m_dicRoom.TryGetValue(n, out r) ? RoomEntry(r) : n.ToString());
            }
        }
        else
        {
            foreach (Room r in m_dicRoom.Values.Where(x => !x.m_bPlaying && x.m_strFolder.Length > 0).Skip(page * PageSize).Take(PageSize))
                sb.Append('.').Append(RoomEntry(r));
        }
        return sb.ToString();
    }

    static string RoomEntry(Room r)
    {
        return string.Join(",", r.m_iNumber, r.m_arrSlot[r.m_iMaster].m_strNick, r.m_strName,
            r.m_strPass.Length > 0, r.Members.Count(), !r.m_bPlaying, r.m_strFolder);
    }

    /// <summary>inroomstate with all six slots in order (the wait room takes a record's place in
    /// the list for its slot); an empty slot has no user id.</summary>
    static string RoomState(Room r)
    {
        StringBuilder sb = new StringBuilder("inroomstate");
        for (int i = 0; i < SlotMax; i++)
        {
            Client m = r.m_arrSlot[i];
            // slot,level,nick,position,hpNow,hpMax,userSeq,def,wis,avatar,isMaster,isReady,userId,country,title;
            // firstset carries no level, so 1 is shown.
            if (m == null)
                sb.Append('.').Append(i).Append(",0,,0,0,0,0,0,0,0,False,False,,NONE,0");
            else
                sb.Append('.').Append(string.Join(",", i, 1, m.m_strNick, i, m.m_iHp, HpMax, m.m_iSeq, 0, 0, m.m_iAvatar,
                    i == r.m_iMaster, m.m_bReady, m.m_strId, m.m_strCountry, m.m_iTitle));
        }
        return sb.ToString();
    }

    void Enter(Client c, Room r)
    {
        int slot = Array.IndexOf(r.m_arrSlot, null);
        bool first = !r.Members.Any();
        r.m_arrSlot[slot] = c;
        if (first)
            r.m_iMaster = slot;
        c.m_cRoom = r;
        c.m_iSlot = slot;
        c.m_bReady = false;
        c.m_iHp = HpMax;
        Send(c, "joinroom," + r.m_iNumber + "," + slot + "," + r.m_strName);
        Send(c, "foldername:" + r.m_strFolder);
        SendRoom(r, RoomState(r));
        RefreshLobby();
    }

    /// <summary>Takes the client out of its room: a new master when the master leaves, the room
    /// removed when empty; a dropped player is shown as disconnected to the rest.</summary>
    void Leave(Client c, bool dropped)
    {
        Room r = c.m_cRoom;
        if (r == null)
            return;
        r.m_arrSlot[c.m_iSlot] = null;
        c.m_cRoom = null;
        c.m_bReady = false;
        if (!r.Members.Any())
        {
            m_dicRoom.Remove(r.m_iNumber);
        }
        else
        {
            if (dropped)
                SendRoom(r, "roomdisconnect:" + c.m_iSlot);
            if (c.m_iSlot == r.m_iMaster)
                r.m_iMaster = Array.FindIndex(r.m_arrSlot, m => m != null);
            if (r.m_bPlaying)
            {
                CheckStart(r);
                CheckEnd(r);
            }
            else
            {
                SendRoom(r, RoomState(r));
            }
        }
        RefreshLobby();
    }

    void Drop(Client c)
    {
        if (!m_listClient.Remove(c))
            return;
        Leave(c, true);
        c.m_cSocket.Close();
    }

    /// <summary>The lobby clients see their page again after a room changed.</summary>
    void RefreshLobby()
    {
        foreach (Client c in m_listClient)
        {
            if (c.m_bLobby && c.m_cRoom == null)
                Send(c, RoomInfo(c.m_iViewType, c.m_iViewPage));
        }
    }

    static void CheckStart(Room r)
    {
        if (r.m_bStarted || r.Members.Any(m => !m.m_bLoaded))
            return;
        r.m_bStarted = true;
        SendRoom(r, "musicstart");
    }

    /// <summary>The game ends when every player has sent its end, or when no player has HP left.</summary>
    void CheckEnd(Room r)
    {
        if (r.m_bEnding || !r.Members.Any() || !(r.Members.All(m => m.m_bEnded) || r.Members.All(m => m.m_iHp == 0)))
            return;
        r.m_bEnding = true;
        new Thread(() =>
        {
            Thread.Sleep(EndDelayMs);
            lock (m_cLock) EndGame(r);
        }) { IsBackground = true }.Start();
    }

    /// <summary>Final scores, the results each player sent (perfect, great, good, miss, max combo)
    /// and the rewards of each place from the data folder; a player who sent no result gets none.</summary>
    void EndGame(Room r)
    {
        if (!r.m_bEnding)
            return;
        List<Client> ranked = r.Members.OrderByDescending(m => m.m_iScore).ToList();
        List<(int, int)> rewards = Rewards();
        StringBuilder end = new StringBuilder("ingameallend");
        for (int rank = 0; rank < ranked.Count; rank++)
        {
            (int mp, int ep) = ranked[rank].m_bEnded && rank < rewards.Count ? rewards[rank] : (0, 0);
            end.Append(',').Append(ranked[rank].m_strId).Append(',').Append(mp).Append(',').Append(ep);
        }
        foreach (Client m in ranked)
            SendRoom(r, "scorerefresh," + m.m_iSlot + "," + m.m_iScore);
        foreach (Client m in ranked.Where(m => m.m_bEnded))
            SendRoom(r, "resultinfo," + m.m_iSlot + "," + string.Join(",", m.m_arrResult));
        SendRoom(r, end.ToString());
        r.m_bPlaying = r.m_bStarted = r.m_bEnding = false;
        foreach (Client m in ranked)
        {
            m.m_bReady = m.m_bLoaded = m.m_bEnded = false;
            m.m_iHp = HpMax;
        }
        RefreshLobby();
    }
}
