// Stand-in for the game's server: an HttpListener on this machine (GAME_SERVER_URL, default below) that keeps cloud saves by id, gift code uses and leaderboard entries in the file GAME_SERVER_DATA (default gameserver.json in the data folder), and checks codes against its own small table.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static class Server
    {
        const string DefaultUrl = "http://127.0.0.1:47850/";
        static HttpListener listener;

        // code -> type (0 one player only, 1 once for each player) and the rewards, item name -> count.
        static readonly JObject codes = JObject.Parse(@"{
            'WELCOME': { type: 1, reward: '{""GOLD_SMALL_AMOUNT"":1000,""CRYSTAL_SMALL_AMOUNT"":20}' },
            'FIRSTPILOT': { type: 0, reward: '{""CRYSTAL_MEDIUM_AMOUNT"":100}' }
        }");

        static string Url
        {
            get { return Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? DefaultUrl; }
        }

        public static void Start()
        {
            if (listener != null) return;
            listener = new HttpListener();
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context = listener.GetContext();
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    string reply = Answer(context.Request.Url.AbsolutePath.Trim('/'), JObject.Parse(body)).ToString();
                    byte[] bytes = Encoding.UTF8.GetBytes(reply);
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
        }

        static JObject Answer(string path, JObject request)
        {
            string file = Environment.GetEnvironmentVariable("GAME_SERVER_DATA") ?? Path.Combine(UnityEngine.Application.persistentDataPath, "gameserver.json");
            JObject db = File.Exists(file) ? JObject.Parse(File.ReadAllText(file)) : new JObject { ["saves"] = new JObject(), ["used"] = new JObject(), ["board"] = new JObject() };
            JObject reply = new JObject { ["status"] = 0 };
            string id = (string)request["id"];
            switch (path)
            {
                case "sync":
                    // type 0 loads the save kept under id, 1 keeps data under its id.
                    if ((int)request["type"] == 0) reply["data"] = db["saves"][id];
                    else db["saves"][(string)request["data"]["id"]] = request["data"];
                    break;
                case "giftcode":
                    string code = (string)request["code"];
                    JArray used = (JArray)db["used"][code] ?? new JArray();
                    if (codes[code] == null) reply["status"] = -1;
                    else if (used.Any(u => (string)u == id)) reply["status"] = -3;
                    else if ((int)codes[code]["type"] == 0 && used.Count > 0) reply["status"] = -2;
                    else
                    {
                        used.Add(id);
                        db["used"][code] = used;
                        reply["data"] = new JObject { ["code"] = code, ["type"] = codes[code]["type"], ["reward"] = codes[code]["reward"] };
                    }
                    break;
                case "transfer":
                    // The entry kept under the device's id moves to the account's id.
                    JToken entry = db["board"][id];
                    if (entry != null)
                    {
                        ((JObject)db["board"]).Remove(id);
                        db["board"][(string)request["newId"]] = entry;
                    }
                    break;
                case "leaderboard":
                    // Keeps the sender's entry, then answers every entry and those of its country, most stars first.
                    db["board"][id] = new JObject { ["country"] = request["country"], ["profile"] = request["profile"] };
                    var all = ((JObject)db["board"]).Properties().Select(p => p.Value).OrderByDescending(e => int.Parse((string)e["profile"]["stars"])).ToList();
                    reply["global"] = new JArray(all.Select(e => e["profile"]));
                    reply["country"] = new JArray(all.Where(e => (string)e["country"] == (string)request["country"]).Select(e => e["profile"]));
                    break;
            }
            File.WriteAllText(file, db.ToString());
            return reply;
        }
    }
}
