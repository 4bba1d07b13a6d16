// Stand-in for the game's server: answers the game's commands (cmd001 … cmd210 and the wallet
// commands) over HTTP on 127.0.0.1 and serves the language pack. State is kept in memory and saved
// to a JSON file in the data folder after each change, so a second start finds the same players.
//
// Protocol: each request is an HTTP POST of an SData_ class's JSON; the command is its "cmd" field.
// The answer is the matching RData_ class's JSON with every value a string, "result":"1" for
// success, another code plus "message" otherwise. A GET on any path answers the language pack.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    public partial class StandInServer
    {
        public const string RESULT_OK = "1";
        public const string RESULT_FAIL = "2";
        public const string RESULT_NO_USER = "3";
        public const string RESULT_UNKNOWN_CMD = "99";

        public const string STATE_FILE = "gameserver_state.json";
        // the asset names the language pack file lists, one a line
        static readonly string[] PACK_ASSETS = { "tu1", "tu2", "tu3", "tu4" };

        readonly string mDataFolder;
        readonly StandInCharts mCharts;
        readonly object mLock = new object();

        HttpListener mListener;
        Thread mThread;
        ServerState mState = new ServerState();
        readonly Dictionary<string, Queue<string>> mFailNext = new Dictionary<string, Queue<string>>();
        readonly List<string> mReceived = new List<string>();

        // ---------------- settings (tests may set them) ----------------
        /// <summary>Login answers is_manage = "1" (server closed for maintenance).</summary>
        public bool Closed { get; set; }
        /// <summary>Latest app version (e.g. "1.0.11"); a client sending an older app_version gets is_update = "1". Null: no new version.</summary>
        public string LatestVersionCode { get; set; }
        /// <summary>False: the language pack answers 404.</summary>
        public bool PackAvailable { get; set; } = true;
        /// <summary>The draw of the gacha (and nothing else).</summary>
        public Random Random { get; set; } = new Random();

        public StandInServer(string dataFolder, string resourcesFolder)
        {
            mDataFolder = dataFolder;
            mCharts = new StandInCharts(resourcesFolder);
        }

        // ---------------- start / stop ----------------
        public string Url { get; private set; }
        /// <summary>The wallet (MPay) side: the same listener under "mpay/".</summary>
        public string MpayUrl { get { return Url == null ? null : Url + "mpay/"; } }
        /// <summary>The language pack host: any path under it answers the pack file.</summary>
        public string PackUrlHost { get { return Url == null ? null : Url + "files-domi/"; } }
        public bool IsRunning { get { return mListener != null && mListener.IsListening; } }

        public void Start(int port = 0)
        {
            if (IsRunning) return;
            Load();

            Exception last = null;
            for (int attempt = 0; attempt < 10; attempt++)
            {
                int p = port != 0 ? port : FreePort();
                var l = new HttpListener();
                l.Prefixes.Add("http://127.0.0.1:" + p + "/");
                try
                {
                    l.Start();
                }
                catch (Exception e)
                {
                    last = e;
                    l.Close();
                    if (port != 0) break;
                    continue;
                }
                mListener = l;
                Url = "http://127.0.0.1:" + p + "/";
                mThread = new Thread(Loop) { IsBackground = true, Name = "GameServer.StandIn" };
                mThread.Start(l);
                return;
            }
            throw new InvalidOperationException("The game server stand-in could not listen on 127.0.0.1", last);
        }

        public void Stop()
        {
            var l = mListener;
            mListener = null;
            if (l != null)
            {
                try { l.Stop(); } catch (Exception) { }
                try { l.Close(); } catch (Exception) { }
            }
            if (mThread != null && mThread != Thread.CurrentThread) mThread.Join(2000);
            mThread = null;
        }

        static int FreePort()
        {
            var t = new TcpListener(IPAddress.Loopback, 0);
            t.Start();
            int p = ((IPEndPoint)t.LocalEndpoint).Port;
            t.Stop();
            return p;
        }

        void Loop(object o)
        {
            var l = (HttpListener)o;
            while (l.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = l.GetContext(); }
                catch (Exception) { break; }
                ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
            }
        }

        void Serve(HttpListenerContext ctx)
        {
            try
            {
                if (ctx.Request.HttpMethod == "GET")
                {
                    ServePack(ctx);
                    return;
                }
                string body;
                using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
                string answer = HandleJson(body);
                Write(ctx, 200, "application/json", answer);
            }
            catch (Exception e)
            {
                try { Write(ctx, 500, "text/plain", e.Message); } catch (Exception) { }
            }
        }

        void ServePack(HttpListenerContext ctx)
        {
            lock (mLock) mReceived.Add("GET " + ctx.Request.Url.AbsolutePath);
            if (!PackAvailable)
            {
                Write(ctx, 404, "text/plain", "not found");
                return;
            }
            var text = string.Join("\n", PACK_ASSETS) + "\n";
            Write(ctx, 200, "application/octet-stream", text);
        }

        static void Write(HttpListenerContext ctx, int status, string type, string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = type;
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.OutputStream.Close();
        }

        /// <summary>Answers one request body (the SData_ JSON) with the RData_ JSON.</summary>
        string HandleJson(string body)
        {
            Req req;
            try { req = new Req(body); }
            catch (Exception)
            {
                return JsonSerializer.Serialize(new Dictionary<string, object> { { "result", RESULT_FAIL }, { "message", "Bad request." } }, sJsonOut);
            }
            Dictionary<string, object> answer;
            lock (mLock)
            {
                mReceived.Add(req.cmd);
                Queue<string> q;
                if (mFailNext.TryGetValue(req.cmd, out q) && q.Count > 0)
                {
                    answer = Fail(req.cmd, q.Dequeue());
                }
                else
                {
                    answer = Dispatch(req);
                }
            }
            return JsonSerializer.Serialize(answer, sJsonOut);
        }

        static readonly JsonSerializerOptions sJsonOut = new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        // ---------------- tests' helpers ----------------
        /// <summary>The next request with this cmd answers a failure with this message (once per call).</summary>
        public void FailNext(string cmd, string message = "The server stand-in was told to fail.")
        {
            lock (mLock)
            {
                Queue<string> q;
                if (!mFailNext.TryGetValue(cmd, out q)) mFailNext[cmd] = q = new Queue<string>();
                q.Enqueue(message);
            }
        }

        /// <summary>The cmd of each request received so far, in order ("GET /path" for the pack).</summary>
        public List<string> ReceivedCommands
        {
            get { lock (mLock) return new List<string>(mReceived); }
        }

        /// <summary>Copies of all players.</summary>
        public List<StandInPlayer> Players
        {
            get { lock (mLock) return mState.Players.Select(p => p.Copy()).ToList(); }
        }

        /// <summary>A copy of the player with this nickname, or null.</summary>
        public StandInPlayer FindPlayerByNickname(string name)
        {
            lock (mLock)
            {
                var p = mState.Players.FirstOrDefault(x => x.NickName == name);
                return p == null ? null : p.Copy();
            }
        }

        public StandInPlayer FindPlayerBySnsKey(string snsKey)
        {
            lock (mLock)
            {
                var p = mState.Players.FirstOrDefault(x => x.SnsKey == snsKey);
                return p == null ? null : p.Copy();
            }
        }

        /// <summary>Changes a player (e.g. its gold) as a test needs, then saves.</summary>
        public bool UpdatePlayer(string userCode, Action<StandInPlayer> change)
        {
            lock (mLock)
            {
                var p = FindUser(userCode);
                if (p == null) return false;
                change(p);
                Save();
                return true;
            }
        }

        // ---------------- persistence ----------------
        public string StateFilePath
        {
            get { return Path.Combine(mDataFolder ?? ".", STATE_FILE); }
        }

        void Load()
        {
            lock (mLock)
            {
                mState = new ServerState();
                if (File.Exists(StateFilePath))
                {
                    var s = JsonSerializer.Deserialize<ServerState>(File.ReadAllText(StateFilePath));
                    if (s != null) mState = s;
                }
            }
        }

        void Save()
        {
            if (!string.IsNullOrEmpty(mDataFolder)) Directory.CreateDirectory(mDataFolder);
            var tmp = StateFilePath + ".tmp";
            File.WriteAllText(tmp, JsonSerializer.Serialize(mState, new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
            File.Move(tmp, StateFilePath, true);
        }

        StandInPlayer FindUser(string userCode)
        {
            if (string.IsNullOrEmpty(userCode)) return null;
            return mState.Players.FirstOrDefault(x => x.UserCode == userCode);
        }

        /// <summary>What is saved: the players and the next user code.</summary>
        public class ServerState
        {
            public int NextUserCode { get; set; } = 100001;
            public List<StandInPlayer> Players { get; set; } = new List<StandInPlayer>();
        }

        /// <summary>A request's fields, every value read as a string (numbers as their text).</summary>
        class Req
        {
            public readonly string cmd;
            readonly Dictionary<string, string> mValues = new Dictionary<string, string>();

            public Req(string body)
            {
                body = (body ?? "").Trim();
                using (var doc = JsonDocument.Parse(body.Length == 0 ? "{}" : body))
                {
                    foreach (var p in doc.RootElement.EnumerateObject())
                    {
                        switch (p.Value.ValueKind)
                        {
                            case JsonValueKind.String: mValues[p.Name] = p.Value.GetString(); break;
                            case JsonValueKind.Null: mValues[p.Name] = ""; break;
                            case JsonValueKind.True: mValues[p.Name] = "1"; break;
                            case JsonValueKind.False: mValues[p.Name] = "0"; break;
                            default: mValues[p.Name] = p.Value.GetRawText(); break;
                        }
                    }
                }
                cmd = this["cmd"];
            }

            public string this[string name]
            {
                get
                {
                    string v;
                    return mValues.TryGetValue(name, out v) && v != null ? v : "";
                }
            }

            public int Int(string name, int fallback = 0)
            {
                int r;
                return int.TryParse(this[name], out r) ? r : fallback;
            }
        }
    }
}
