// Stand-in for the game server: a plain HTTP server on 127.0.0.1 that answers the game's requests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ProtoBuf;

namespace GameServer
{
    /// <summary>
    /// Listens on the IP_Address of the game's server list (data/StreamingAssets/Res/Xml/ServerList.xml), where the
    /// client looks for its server.
    ///
    /// Answers:
    /// - GET  /api/user2/LoginByDevice?id=&amp;pwd=&amp;num= : Base64 of the protobuf User for account id;
    /// - GET  /api/user/IsGameStart : "true," (the server is open);
    /// - GET  /api/user2/Version : the version of the game data;
    /// - POST /api/exchange/{ExchangeMethod} (protobuf request body) : answers/{ExchangeMethod}.json
    ///   (JSON of the response object) in protobuf, else a new object of the response type (the empty
    ///   message); an error status with a UTF-8 message when the request cannot be served;
    /// - GET  /ResControl/{path} : the file of the sample resources (ResControl/: Version.xml, the list of the
    ///   files with their MD5, and the files it lists), which the game's resource check reads.
    /// WinToEnemy takes the damage it was sent off the boss's CurrHealth in the answers of GetEnemyList.
    /// CreateSociaty makes the guild of its answer the player's, with the name, description and icon sent (later
    /// GetSociatyByRoleId answers and the guild list carry it); SociatyDonation and SociatyUpdateScience change it
    /// and the player's contribution in GetSociatyMenberList, so that the guild keeps them until the next login.
    /// An answer file holding null answers "no content" (204), which the client reads as null.
    /// MakeNick and SetTutorialStep answer what they were sent; MakeNick also puts the new nick in
    /// place of the placeholder "未命名" (a Nick or Name) of the answers, so later answers carry the player's name
    /// until the next login, which reads the answers again.
    /// A file answers/{ExchangeMethod}-{request}.json answers only that request (GetStageList-301.json: the
    /// intrusion's enemies, asked as chapter 301); a request object without a text of its own is named by the values
    /// of its fields (WinTenTime-1,1,0,1.json: a single sweep of stage 1-1), or by the first of them where no file names
    /// them all (ShopItemBuy-BuyCoin.json: a gold buy, whatever stage is selected). A file
    /// answers/{ExchangeMethod}-{request}-{n}.json answers that request from its n-th time since the login on
    /// (GetNewCard-Coin-2.json: the coin draw after the free one, which the server alone tells apart).
    /// Each answer carries the server's clock in its HTTP Date header (HttpListener sends it); a role of an answer
    /// whose file leaves RecordFatigueTime 0 has its stamina counted at that clock, so that a point comes back each
    /// 4 minutes after the answer.
    /// Each request is printed with its decoded body.
    /// An argument names a second answers folder (beside answers/, or a full path) whose files take the place of
    /// the same-named files of answers/: answers-new-account/ holds the player who has not played the first battle.
    /// </summary>
    public static class Program
    {
        private const string DataVersion = "1";
        private const string NoNick = "未命名";

        private static string answersFolder;
        private static string overridesFolder;
        private static JObject answers;
        private static Dictionary<string, int> askedTimes = new Dictionary<string, int>();
        private static Dictionary<ExchangeMethod, Type[]> types;

        public static void Main(string[] args)
        {
            string address = ReadListAddress();
            answersFolder = Path.Combine(AppContext.BaseDirectory, "answers");
            if (args.Length > 0)
            {
                overridesFolder = Path.Combine(AppContext.BaseDirectory, args[0]);
            }
            answers = ReadAnswers();
            types = ExchangeTypes.Read();

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(address.TrimEnd('/') + "/");
            listener.Start();
            Console.WriteLine("Game server stand-in on " + address + " (" + types.Count + " exchange methods, answers from " + answersFolder + (overridesFolder == null ? "" : " and " + overridesFolder) + ")");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Serve(context);
                }
                catch (Exception e)
                {
                    Console.WriteLine("  error: " + e.Message);
                    try
                    {
                        Answer(context.Response, 500, Encoding.UTF8.GetBytes(e.Message));
                    }
                    catch (Exception)
                    {
                        // The listener has already answered (as it does a POST without a length).
                    }
                }
            }
        }

        // The sample answers: the JSON of each method's response, in a file named after the method; a file of the
        // second folder takes the place of the first's.
        private static JObject ReadAnswers()
        {
            JObject all = new JObject();
            foreach (string folder in new[] { answersFolder, overridesFolder })
            {
                if (folder == null)
                {
                    continue;
                }
                foreach (string file in Directory.GetFiles(folder, "*.json"))
                {
                    all[Path.GetFileNameWithoutExtension(file)] = JToken.Parse(File.ReadAllText(file));
                }
            }
            return all;
        }

        // The address of the server the client picks by default: the recommended one, else the first.
        private static string ReadListAddress()
        {
            string list = Path.Combine(AppContext.BaseDirectory, "ServerList.xml");
            List<XElement> servers = XDocument.Load(list).Root.Elements().ToList();
            XElement server = servers.FirstOrDefault(s => (string)s.Element("Recommend") == "1") ?? servers[0];
            return (string)server.Element("IP_Address");
        }

        private static void Serve(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath;
            Console.WriteLine(request.HttpMethod + " " + request.Url.PathAndQuery);
            if (path == "/api/user2/LoginByDevice")
            {
                string account = request.QueryString["id"];
                if (string.IsNullOrEmpty(account))
                {
                    Answer(context.Response, 406, Encoding.UTF8.GetBytes("请输入账号"));
                    return;
                }
                // Each login starts the sample player anew.
                answers = ReadAnswers();
                askedTimes.Clear();
                User user = new User { _id = account, name = account, IsActivation = true };
                Answer(context.Response, 200, Encoding.UTF8.GetBytes(Convert.ToBase64String(ToProtobuf(user))));
            }
            else if (path == "/api/user/IsGameStart")
            {
                Answer(context.Response, 200, Encoding.UTF8.GetBytes("true,"));
            }
            else if (path == "/api/user2/Version")
            {
                Answer(context.Response, 200, Encoding.UTF8.GetBytes(DataVersion));
            }
            else if (path.StartsWith("/api/exchange/"))
            {
                byte[] body;
                using (MemoryStream stream = new MemoryStream())
                {
                    request.InputStream.CopyTo(stream);
                    body = stream.ToArray();
                }
                Exchange(context.Response, path.Substring("/api/exchange/".Length), body);
            }
            else if (path.StartsWith("/ResControl/") && File.Exists(AppContext.BaseDirectory + path.Substring(1)))
            {
                Answer(context.Response, 200, File.ReadAllBytes(AppContext.BaseDirectory + path.Substring(1)));
            }
            else
            {
                Answer(context.Response, 404, Encoding.UTF8.GetBytes("Not found: " + path));
            }
        }

        private static void Exchange(HttpListenerResponse response, string name, byte[] body)
        {
            ExchangeMethod method;
            Type[] pair;
            if (!Enum.TryParse(name, out method) || !types.TryGetValue(method, out pair))
            {
                Answer(response, 404, Encoding.UTF8.GetBytes("Unknown exchange method: " + name));
                return;
            }
            object request = Serializer.NonGeneric.Deserialize(pair[0], new MemoryStream(body));
            Console.WriteLine("  " + method + " " + pair[0].Name + " " + ToJson(request));
            // A file named after the method and the request (GetStageList-301.json) answers that request alone; a
            // request object without a text of its own is named by the values of its fields (WinTenTime-1,1,0,1.json).
            string asked = request != null && request.ToString() == request.GetType().ToString() ? string.Join(",", request.GetType().GetFields().Select(f => f.GetValue(request)).Where(v => v != null)) : Convert.ToString(request);
            // Where no file names all the values, the first ones do (ShopItemBuy-BuyCoin.json: a gold buy from any stage).
            while (answers[name + "-" + asked] == null && asked.Contains(","))
            {
                asked = asked.Substring(0, asked.LastIndexOf(','));
            }
            if (answers[name + "-" + asked] != null)
            {
                name = name + "-" + asked;
                // A file with a count after the request (GetNewCard-Coin-2.json) answers it from that time on.
                int times;
                askedTimes.TryGetValue(name, out times);
                askedTimes[name] = ++times;
                while (times > 1 && answers[name + "-" + times] == null)
                {
                    times--;
                }
                if (times > 1)
                {
                    name = name + "-" + times;
                }
            }

            object answer = null;
            string source = "empty message";
            if (method == ExchangeMethod.WinToEnemy)
            {
                // "boss id,damage,boss's health left": the boss of the list loses the damage, which the next list shows.
                string[] fight = ((string)request).Split(',');
                foreach (JToken boss in answers["GetEnemyList"].Where(b => (string)b["_id"] == fight[0]))
                {
                    boss["CurrHealth"] = Math.Max(0, (double)boss["CurrHealth"] - int.Parse(fight[1]));
                }
            }
            if (method == ExchangeMethod.CreateSociaty)
            {
                // "name|||slogan|||description|||icon": the guild of the answer takes what was sent and is the player's
                // guild from then on (GetSociatyByRoleId) and in the guild list.
                string[] sent = ((string)request).Split(new[] { "|||" }, StringSplitOptions.None);
                JToken made = answers[name]["Key"];
                made["Name"] = sent[0];
                made["Slogan"] = sent[1];
                made["Desc"] = sent[2];
                made["IcoInfo"] = sent[3];
                answers["GetSociatyByRoleId"] = made.DeepClone();
                ((JArray)answers["GetSociatyList"]).Add(made.DeepClone());
            }
            else if (method == ExchangeMethod.SociatyDonation || method == ExchangeMethod.SociatyUpdateScience)
            {
                // A donation gives the player's guild its experience and the player its contribution; a skill's level
                // (the answer) is kept in the guild and costs the player the level's contribution. The donation's
                // answer carries the guild so.
                JToken guild = answers["GetSociatyByRoleId"];
                string role = (string)answers["GetRoleInfo"]["_id"];
                JToken member = answers["GetSociatyMenberList"].First(m => (string)m["_id"] == role);
                if (method == ExchangeMethod.SociatyDonation)
                {
                    JToken donation = answers["GetAllSociatyDonationList"].First(d => (string)d["_id"] == request.ToString());
                    guild["Exp"] = (double)guild["Exp"] + (int)donation["GetSociatyExp"];
                    member["Contribution"] = (int)member["Contribution"] + (int)donation["GetContributionExp"];
                    answers[name]["Key"] = guild.DeepClone();
                }
                else
                {
                    JToken science = answers["GetAllSociatyScienceList"].First(s => (string)s["_id"] == request.ToString());
                    JToken level = science["SociatyParame"][answers[name].ToString()];
                    guild["SociatyScience"][request.ToString()] = answers[name];
                    member["Contribution"] = (int)member["Contribution"] - (int)level["NeedContribution"];
                }
            }
            if (method == ExchangeMethod.MakeNick)
            {
                string nick = ((string)request).Split(',')[0];
                foreach (JToken placeholder in answers.SelectTokens("$..['Nick','Name']"))
                {
                    if ((string)placeholder == NoNick)
                    {
                        ((JValue)placeholder).Value = nick;
                    }
                }
                answer = nick;
                source = "the nick sent";
            }
            else if (method == ExchangeMethod.SetTutorialStep)
            {
                answer = request;
                source = "the step sent";
            }
            else if (answers[name] != null && answers[name].Type == JTokenType.Null)
            {
                // null: no such object (no guild of the name searched); the client reads no content as null.
                Console.WriteLine("  -> " + pair[1].Name + " null from answers/" + name + ".json (no content)");
                Answer(response, 204, new byte[0]);
                return;
            }
            else if (answers[name] != null)
            {
                // RoleInfo's setters write into the client's UIDataManager.
                UIDataManager.Instance = new UIDataManager();
                // A role whose file leaves the time of its stamina's count at 0 has it counted at this answer, by the
                // server's clock that the answer carries (its Date header).
                JToken sent = answers[name].DeepClone();
                List<JObject> roles = (sent as JContainer ?? new JArray()).DescendantsAndSelf().OfType<JObject>()
                    .Where(o => o["MaxFatigue"] != null && (long)(o["RecordFatigueTime"] ?? 0) == 0).ToList();
                foreach (JObject info in roles)
                {
                    info["RecordFatigueTime"] = DateTime.UtcNow.Ticks;
                }
                answer = sent.ToObject(pair[1]);
                source = "answers/" + name + ".json";
            }
            if (answer == null && pair[1].IsClass && pair[1].GetConstructor(Type.EmptyTypes) != null)
            {
                // A new object of the answer's type, so that a derived config carries its subtype on the wire.
                answer = Activator.CreateInstance(pair[1]);
            }
            byte[] bytes = answer == null ? new byte[0] : ToProtobuf(answer);
            Console.WriteLine("  -> " + pair[1].Name + " from " + source + " (" + bytes.Length + " bytes)");
            Answer(response, 200, bytes);
        }

        private static byte[] ToProtobuf(object value)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                Serializer.NonGeneric.Serialize(stream, value);
                return stream.ToArray();
            }
        }

        private static string ToJson(object value)
        {
            try
            {
                return JsonConvert.SerializeObject(value);
            }
            catch (Exception)
            {
                return value.ToString();
            }
        }

        private static void Answer(HttpListenerResponse response, int status, byte[] body)
        {
            response.StatusCode = status;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }
    }
}
