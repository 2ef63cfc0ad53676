// Stand-in for the game's server (game-server.example, game-api.example, api.example).
// It is NOT the real server: it is a small local server written from what the game's
// scripts send and from how their readers parse the replies, so that the game can run
// without the real one. Its answers come from what was posted and from its own store
// (one JSON file, store.json, in the folder named by GAME_SERVER_DATA).
//
//   mono stubs/GameServer/bin/Debug/net48/GameServer.exe [PORT]     (default 8080)
//
// It listens on http://127.0.0.1:PORT/ only. The replies per path are in Handlers.cs.
using System;
using System.Threading;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web.Script.Serialization;

namespace GameServer
{
    /// <summary>A request the server cannot serve: answered with this HTTP status.</summary>
    public class HttpError : Exception
    {
        public readonly int Status;
        public HttpError(int status, string message) : base(message) { Status = status; }
    }

    /// <summary>One request: its path, its fields (form body and query string) and the store.</summary>
    public class Req
    {
        public string Path;
        public Dictionary<string, string> Fields = new Dictionary<string, string>();
        public Store Store;
        public byte[] Bytes;               // a reply sent as bytes (a file), in place of the text

        public bool Has(string name) => Fields.ContainsKey(name);

        /// <summary>A field that must be sent (400 if missing).</summary>
        public string Need(string name)
        {
            if (!Fields.TryGetValue(name, out var v)) throw new HttpError(400, "missing field " + name);
            return v;
        }

        public string Opt(string name, string fallback = "") => Fields.TryGetValue(name, out var v) ? v : fallback;

        public long NeedInt(string name) => ParseInt(name, Need(name));

        public long OptInt(string name, long fallback = 0)
        {
            var v = Opt(name);
            return v == "" ? fallback : ParseInt(name, v);
        }

        static long ParseInt(string name, string v)
        {
            if (!long.TryParse(v.Trim(), out var n)) throw new HttpError(400, "field " + name + " is not a number");
            return n;
        }

        /// <summary>The player named by the "uuid" field; a uuid not seen before gets a fresh record.</summary>
        public Player Player()
        {
            var uuid = Need("uuid").Trim();
            if (uuid == "") throw new HttpError(400, "empty uuid");
            return Store.GetOrCreate(uuid);
        }
    }

    /// <summary>One player (one uuid) as the store keeps it.</summary>
    public class Player
    {
        public string Uuid = "";
        public string Id = "";             // migration ID, set by add_setup.php ("" until registered)
        public string Password = "";       // migration password, set by add_setup.php
        public string Name = "";
        public long Gia;                   // the game's coins ("gia")
        public long ItemShots;             // the in-stage item (menu.player_item)
        public int CharaId = 1;            // the character in use
        public int PushCheck;              // notifications: 1 on, 2 off (push_check.php)
        public int Degree;                 // the title shown (set_degree.php), 0 = none
        public long StageClear;            // highest stage_id cleared
        public long RankupClear;           // highest rank-up stage cleared
        public List<string> ExamDays = new List<string>();   // the day (UTC, yyyy-MM-dd) of each rank-up exam lost
        public List<long> LifeRecoverAt = new List<long>();  // per life slot: unix time it comes back, 0 = there
        public bool LifeTakenAtStart;      // game_start_life took a life for the play under way
        public long StageGia;              // gia picked up in the play under way that a continue credited (GameEnd adds the rest)
        public Dictionary<string, long> Items = new Dictionary<string, long>();   // item id -> count
        public List<string> Charas = new List<string>();     // "id,gauge,requirement,level,exp,0,limit," (level from exp: GameEnd)
        public Dictionary<string, long> EventBest = new Dictionary<string, long>(); // event_stageid -> best score
        public long ScoutTickets;          // scout tickets (menu.player_gatya)
        public List<Mail> Mails;           // the mail box (null until first read: then a welcome notice and a present)
        public string LoginDay = "";       // the last day (UTC, yyyy-MM-dd) a login bonus was given
        public int LoginDays;              // days logged in (the daily bonus and the event stamp card count them)
        public int EventLivesLost;         // event lives lost (of Handlers.EventLives); all come back at EventLivesBackAt
        public long EventLivesBackAt;      // unix time the event lives come back
        public int EventCleared;           // event stages cleared (the next one is EventCleared % stages + 1)

        /// <summary>Credits what a present or a chest gives: 1-5 items, 6 coins (gia), 7 scout tickets.</summary>
        public void Credit(string id, long n)
        {
            if (id == "6") Gia += n;
            else if (id == "7") ScoutTickets += n;
            else Items[id] = (Items.TryGetValue(id, out var c) ? c : 0) + n;
        }
    }

    /// <summary>Everything the server keeps, saved as one JSON file after each request.</summary>
    public class Store
    {
        public const int MaxLives = 5;
        public const long LifeRecoverSeconds = 30 * 60;
        public const long EventSeconds = 7 * 24 * 3600;

        public Dictionary<string, Player> Players = new Dictionary<string, Player>();
        public Dictionary<string, long> EventEnds = new Dictionary<string, long>();  // event_stageid -> unix end time
        public List<News> News;            // the news articles (null until first read: then one welcome article)

        [ScriptIgnore] public string FilePath;

        public static long Now() => DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        /// <summary>Today (UTC) as the store keeps days: yyyy-MM-dd.</summary>
        public static string Today() => DateTimeOffset.FromUnixTimeSeconds(Now()).ToString("yyyy-MM-dd");

        public Player GetOrCreate(string uuid)
        {
            if (Players.TryGetValue(uuid, out var p)) return p;
            p = new Player { Uuid = uuid, Gia = 1000, ItemShots = 3, CharaId = 1 };
            for (int i = 0; i < MaxLives; i++) p.LifeRecoverAt.Add(0);
            for (int i = 1; i <= 5; i++) p.Items["" + i] = 1;
            p.Charas.Add(NewChara(1));
            Players[uuid] = p;
            return p;
        }

        /// <summary>A character record as a player first gets it (a new player's first character, a scouted one).</summary>
        public static string NewChara(long id) => id + ",10,0,1,0,0,0,";

        public Player FindById(string id) => Players.Values.FirstOrDefault(p => p.Id != "" && p.Id == id);

        // ---- lives: each used life comes back LifeRecoverSeconds after the one before it ----
        public static int Lives(Player p) => p.LifeRecoverAt.Count(t => t <= Now());

        public static bool TakeLife(Player p)
        {
            long now = Now();
            int slot = p.LifeRecoverAt.FindIndex(t => t <= now);
            if (slot < 0) return false;
            long last = Math.Max(now, p.LifeRecoverAt.Max());
            p.LifeRecoverAt[slot] = last + LifeRecoverSeconds;
            return true;
        }

        public static void GiveLifeBack(Player p)
        {
            long latest = p.LifeRecoverAt.Max();
            if (latest <= Now()) return;
            p.LifeRecoverAt[p.LifeRecoverAt.IndexOf(latest)] = 0;
        }

        // ---- the file ----
        static JavaScriptSerializer Json() => new JavaScriptSerializer { MaxJsonLength = int.MaxValue };

        public static Store Load(string folder)
        {
            Directory.CreateDirectory(folder);
            var path = System.IO.Path.Combine(folder, "store.json");
            var store = File.Exists(path) ? Json().Deserialize<Store>(File.ReadAllText(path, Encoding.UTF8)) : new Store();
            store.FilePath = path;
            return store;
        }

        public void Save()
        {
            var tmp = FilePath + ".tmp";
            File.WriteAllText(tmp, Json().Serialize(this), new UTF8Encoding(false));
            if (File.Exists(FilePath)) File.Delete(FilePath);
            File.Move(tmp, FilePath);
        }
    }

    /// <summary>Rijndael with 256-bit blocks, zero padding, CBC: how the scripts encrypt the migration ID and password.</summary>
    public static class Rj256
    {
        // The key/IV pairs that the scripts use for the migration fields:
        // title.player_number_setup (check_setup.php) and menu.player_number_setup (add_setup.php).
        static readonly string[][] Keys =
        {
            new[] { "REPLACE_WITH_32_CHAR_SECRET_KEY_", "REPLACE_WITH_32_CHAR_SECRET_IV__" },   // title.cs
            new[] { "YOUR_32_CHARACTER_ENCRYPTION_KEY", "YOUR_32_CHARACTER_ENCRYPTION_IV_" },   // menu.cs (add_setup)
        };

        /// <summary>Decrypt base64 text with the first key pair that yields clean text; 400 if none does.</summary>
        public static string Decrypt(string field, string base64)
        {
            byte[] data;
            try { data = Convert.FromBase64String(base64.Replace(' ', '+')); }
            catch (FormatException) { throw new HttpError(400, "field " + field + " is not base64"); }
            if (data.Length == 0) return "";
            foreach (var k in Keys)
            {
                var text = TryDecrypt(data, k[0], k[1]);
                if (text != null) return text;
            }
            throw new HttpError(400, "field " + field + " does not decrypt with the game's keys");
        }

        static string TryDecrypt(byte[] data, string key, string iv)
        {
            try
            {
                using (var r = new RijndaelManaged { Padding = PaddingMode.Zeros, Mode = CipherMode.CBC, KeySize = 256, BlockSize = 256 })
                using (var dec = r.CreateDecryptor(Encoding.UTF8.GetBytes(key), Encoding.UTF8.GetBytes(iv)))
                {
                    var plain = dec.TransformFinalBlock(data, 0, data.Length);
                    int n = plain.Length;
                    while (n > 0 && plain[n - 1] == 0) n--;
                    var text = new UTF8Encoding(false, true).GetString(plain, 0, n);
                    return text.Any(char.IsControl) ? null : text;
                }
            }
            catch (Exception e) when (e is CryptographicException || e is ArgumentException) { return null; }
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            var folder = Environment.GetEnvironmentVariable("GAME_SERVER_DATA");
            if (string.IsNullOrEmpty(folder)) folder = Path.Combine(Path.GetTempPath(), "game-server-data");
            Start(port, folder).Join();
            return 0;
        }

        /// <summary>Serves on 127.0.0.1:port from the store in folder, on a background thread.</summary>
        public static Thread Start(int port, string folder)
        {
            var store = Store.Load(folder);
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("GameServer (stand-in) on http://127.0.0.1:" + port + "/, store " + store.FilePath);
            var thread = new Thread(() => { while (true) Serve(listener.GetContext(), store); }) { IsBackground = true };
            thread.Start();
            return thread;
        }

        static void Serve(HttpListenerContext ctx, Store store)
        {
            int status = 200;
            string reply;
            var req = new Req { Store = store, Path = ctx.Request.Url.AbsolutePath };
            try
            {
                ReadFields(ctx.Request, req.Fields);
                var name = req.Path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).LastOrDefault() ?? "";
                if (!Handlers.Table.TryGetValue(name, out var handler)) handler = Handlers.Download;
                reply = handler(req);
                store.Save();
            }
            catch (HttpError e) { status = e.Status; reply = e.Message; }
            catch (Exception e) { status = 500; reply = e.GetType().Name + ": " + e.Message; }

            Console.WriteLine(ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery + " -> " + status + " " + reply);
            var bytes = req.Bytes ?? Encoding.UTF8.GetBytes(reply);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/plain; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        /// <summary>Query string fields, then form fields (application/x-www-form-urlencoded) of the body.</summary>
        static void ReadFields(HttpListenerRequest r, Dictionary<string, string> fields)
        {
            ParseUrlEncoded(r.Url.Query.TrimStart('?'), fields);
            if (!r.HasEntityBody) return;
            string body;
            using (var reader = new StreamReader(r.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            var type = r.ContentType ?? "";
            if (type != "" && !type.StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase))
                throw new HttpError(415, "form expected (application/x-www-form-urlencoded), got " + type);
            ParseUrlEncoded(body, fields);
        }

        static void ParseUrlEncoded(string s, Dictionary<string, string> fields)
        {
            foreach (var pair in s.Split('&'))
            {
                if (pair == "") continue;
                int eq = pair.IndexOf('=');
                var k = eq < 0 ? pair : pair.Substring(0, eq);
                var v = eq < 0 ? "" : pair.Substring(eq + 1);
                fields[Unescape(k)] = Unescape(v);
            }
        }

        static string Unescape(string s) => Uri.UnescapeDataString(s.Replace('+', ' '));
    }
}
