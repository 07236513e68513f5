// Stand-in for the game's web API and file (CDN) server: a plain HTTP/1.1 server on 127.0.0.1.
// An API call is a POST to /<namespace>/<call>/[<language>/] with the client's form fields; the
// payload is decoded with the client's own codec, and the answer is the call's answer type
// (<namespace>.<call>Return; main.Request is answered by main.initReturn) with Error.Code 0 and
// its members read from the data folder: api/<namespace>.<call>.json holds the answer's members
// as JSON (usually just "Data"; "Error" and "Maintenance" may be given too). A JSON array there is
// a sequence of answers, one per call, the last one repeating. A GET under /cdn/ serves the data
// folder's cdn/ files (a HEAD there gives the file's length).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading;
using Thrift.Protocol;

public class ApiServer
{
    readonly string m_strDataPath;
    readonly TcpListener m_cListener;
    readonly Dictionary<string, int> m_dicCallCount = new Dictionary<string, int>();
    readonly Assembly m_cProtocol = typeof(TsNetworkManagerSGT).Assembly;

    /// <summary>Every call received, as "namespace.call" with its decoded request.</summary>
    public readonly List<KeyValuePair<string, TBase>> Received = new List<KeyValuePair<string, TBase>>();

    public ApiServer(string dataPath, int port)
    {
        m_strDataPath = dataPath;
        m_cListener = new TcpListener(IPAddress.Loopback, port);
    }

    public int Port { get { return ((IPEndPoint)m_cListener.LocalEndpoint).Port; } }
    public string BaseURL { get { return "http://127.0.0.1:" + Port; } }

    public void Start()
    {
        m_cListener.Start();
        new Thread(() =>
        {
            try
            {
                while (true)
                {
                    TcpClient client = m_cListener.AcceptTcpClient();
                    ThreadPool.QueueUserWorkItem(_ => Serve(client));
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { }
        }) { IsBackground = true }.Start();
    }

    public void Stop() { m_cListener.Stop(); }

    void Serve(TcpClient client)
    {
        try { Respond(client); }
        catch (IOException) { }
        catch (ObjectDisposedException) { }
    }

    void Respond(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            string[] request = ReadLine(stream).Split(' ');
            int length = 0;
            string header;
            while ((header = ReadLine(stream)).Length > 0)
            {
                if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                    length = int.Parse(header.Substring(15).Trim());
            }
            byte[] body = new byte[length];
            for (int read = 0; read < length; )
                read += stream.Read(body, read, length - read);

            int status = 200;
            byte[] answer;
            try
            {
                string path = Uri.UnescapeDataString(request[1].Split('?')[0]);
                if ((request[0] == "GET" || request[0] == "HEAD") && path.StartsWith("/cdn/"))
                {
                    string file = Path.GetFullPath(Path.Combine(m_strDataPath, path.TrimStart('/')));
                    answer = file.StartsWith(Path.GetFullPath(m_strDataPath)) && File.Exists(file) ? File.ReadAllBytes(file) : null;
                    if (answer == null) { status = 404; answer = new byte[0]; }
                }
                else
                {
                    answer = Encoding.UTF8.GetBytes(Answer(path, ParseForm(Encoding.UTF8.GetString(body))));
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("[server] " + e);
                status = 500;
                answer = new byte[0];
            }
            byte[] head = Encoding.ASCII.GetBytes(string.Format("HTTP/1.1 {0} {1}\r\nContent-Length: {2}\r\nConnection: close\r\n\r\n",
                status, status == 200 ? "OK" : "Error", answer.Length));
            stream.Write(head, 0, head.Length);
            if (request[0] != "HEAD") stream.Write(answer, 0, answer.Length);
        }
    }

    static string ReadLine(Stream stream)
    {
        StringBuilder line = new StringBuilder();
        int c;
        while ((c = stream.ReadByte()) >= 0 && c != '\n')
        {
            if (c != '\r') line.Append((char)c);
        }
        return line.ToString();
    }

    static Dictionary<string, string> ParseForm(string body)
    {
        Dictionary<string, string> form = new Dictionary<string, string>();
        foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = pair.IndexOf('=');
            string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
            form[key] = eq < 0 ? string.Empty : WebUtility.UrlDecode(pair.Substring(eq + 1));
        }
        return form;
    }

    /// <summary>Decodes the request and builds the encoded answer of one API call.</summary>
    string Answer(string path, Dictionary<string, string> form)
    {
        string[] parts = path.Trim('/').Split('/');
        string ns = parts[0], call = parts[1];
        Type reqType = m_cProtocol.GetType(ns + "." + call, true);
        Type ansType = m_cProtocol.GetType(ns + "." + (call == "Request" ? "initReturn" : call + "Return"), true);

        TBase req = (TBase)Activator.CreateInstance(reqType);
        req.Read(new TBinaryProtocol(new Thrift.Transport.TStreamTransport(
            new MemoryStream(ZipHelper.Unzip(Convert.FromBase64String(form["tapsonic_data"]))), null)));
        string name = ns + "." + call;
        int count;
        lock (m_dicCallCount)
        {
            Received.Add(new KeyValuePair<string, TBase>(name, req));
            m_dicCallCount.TryGetValue(name, out count);
            m_dicCallCount[name] = count + 1;
        }
        Console.WriteLine("[server] " + name);

        TBase ans = (TBase)Activator.CreateInstance(ansType);
        Set(ans, "Error", new common.errorRetCode { Code = 0, Errmsg = string.Empty });
        Set(ans, "Mode", ns);
        Set(ans, "Call", call);
        if (call == "Request")
            Set(ans, "Data", new main.initRetDataInfo { Game_url = BaseURL, Cdn_url = BaseURL + "/cdn" });

        string file = Path.Combine(m_strDataPath, "api", name + ".json");
        if (File.Exists(file))
        {
            JsonElement json = JsonDocument.Parse(File.ReadAllText(file)).RootElement;
            if (json.ValueKind == JsonValueKind.Array)
                json = json[Math.Min(count, json.GetArrayLength() - 1)];
            Fill(ans, json);
        }
        return TsNetworkManagerSGT.Serialize(ans);
    }

    static void Set(object target, string property, object value)
    {
        PropertyInfo info = target.GetType().GetProperty(property);
        if (info != null) info.SetValue(target, value);
    }

    /// <summary>Sets the struct's properties named in the JSON object, recursively.</summary>
    static void Fill(object target, JsonElement json)
    {
        foreach (JsonProperty member in json.EnumerateObject())
        {
            PropertyInfo info = target.GetType().GetProperty(member.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (info == null || !info.CanWrite)
                throw new InvalidDataException(target.GetType() + " has no member " + member.Name);
            info.SetValue(target, FromJson(info.PropertyType, member.Value));
        }
    }

    static object FromJson(Type type, JsonElement json)
    {
        if (type == typeof(string)) return json.ValueKind == JsonValueKind.String ? json.GetString() : json.GetRawText();
        if (type == typeof(short)) return json.GetInt16();
        if (type == typeof(int)) return json.GetInt32();
        if (type == typeof(long)) return json.GetInt64();
        if (type == typeof(double)) return json.GetDouble();
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            IList list = (IList)Activator.CreateInstance(type);
            foreach (JsonElement item in json.EnumerateArray())
                list.Add(FromJson(type.GetGenericArguments()[0], item));
            return list;
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
        {
            Type[] args = type.GetGenericArguments();
            IDictionary map = (IDictionary)Activator.CreateInstance(type);
            foreach (JsonProperty item in json.EnumerateObject())
                map[System.Convert.ChangeType(item.Name, args[0])] = FromJson(args[1], item.Value);
            return map;
        }
        object value = Activator.CreateInstance(type);
        Fill(value, json);
        return value;
    }
}
