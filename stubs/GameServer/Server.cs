// Stand-in for the game's server: the routes the game calls under /1, with users, installations,
// game results and daily scores kept in memory. Ranks and player counts come from the stored scores.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace GameServer
{
    public class Server
    {
        public const int DaysShown = 30;
        readonly HttpListener listener = new HttpListener();
        readonly object gate = new object();
        public readonly Dictionary<string, JsonObject> users = new Dictionary<string, JsonObject>();
        public readonly List<JsonObject> installations = new List<JsonObject>();
        public readonly List<JsonObject> gameResults = new List<JsonObject>();
        /// <summary>Best time in seconds by day (yyyy-MM-dd) and user id.</summary>
        public readonly Dictionary<string, Dictionary<string, int>> dailyScores = new Dictionary<string, Dictionary<string, int>>();
        /// <summary>The headers of the last request.</summary>
        public System.Collections.Specialized.NameValueCollection lastHeaders;

        public Server(int port)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/1/");
        }

        public void Start()
        {
            listener.Start();
            Task.Run(Listen);
        }

        public void Stop()
        {
            listener.Close();
        }

        async Task Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                Serve(context);
            }
        }

        void Serve(HttpListenerContext context)
        {
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            JsonNode reply;
            int status = 200;
            lock (gate)
            {
                lastHeaders = context.Request.Headers;
                try
                {
                    reply = Route(context.Request.HttpMethod, context.Request.Url.AbsolutePath, body, ref status);
                }
                catch (Exception e)
                {
                    status = 400;
                    reply = Error(107, e.Message);
                }
            }
            byte[] bytes = Encoding.UTF8.GetBytes(reply.ToJsonString());
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        JsonNode Route(string method, string path, string body, ref int status)
        {
            switch (method + " " + path)
            {
                case "POST /1/login":
                    JsonObject credentials = Parse(body);
                    return Login((string)credentials["username"], (string)credentials["password"], ref status);
                case "POST /1/users":
                    return SignUp(Parse(body), ref status);
                case "POST /1/installations":
                    return Store(installations, Parse(body), ref status);
                case "POST /1/classes/gameResult":
                    return Store(gameResults, Parse(body), ref status);
                case "POST /1/functions/getServerTime":
                    return new JsonObject { ["result"] = new JsonObject { ["__type"] = "Date", ["iso"] = Now() } };
                case "POST /1/functions/setDailyScore":
                    return SetDailyScore(Parse(body));
                case "POST /1/functions/getDailyScores":
                    return GetDailyScores((string)Parse(body)["userId"]);
            }
            status = 404;
            return Error(119, "unknown route " + method + " " + path);
        }

        JsonNode Login(string username, string password, ref int status)
        {
            JsonObject user;
            if (username == null || !users.TryGetValue(username, out user) || (string)user["password"] != password)
            {
                status = 404;
                return Error(101, "Invalid username/password.");
            }
            return Public(user);
        }

        JsonNode SignUp(JsonObject request, ref int status)
        {
            string username = (string)request["username"];
            if (users.ContainsKey(username))
            {
                status = 400;
                return Error(202, "Account already exists for this username.");
            }
            request["objectId"] = NewId();
            request["sessionToken"] = "r:" + NewId() + NewId();
            request["createdAt"] = Now();
            users[username] = request;
            status = 201;
            return new JsonObject { ["objectId"] = (string)request["objectId"], ["createdAt"] = (string)request["createdAt"], ["sessionToken"] = (string)request["sessionToken"] };
        }

        JsonNode Store(List<JsonObject> table, JsonObject row, ref int status)
        {
            row["objectId"] = NewId();
            row["createdAt"] = Now();
            table.Add(row);
            status = 201;
            return new JsonObject { ["objectId"] = (string)row["objectId"], ["createdAt"] = (string)row["createdAt"] };
        }

        /// <summary>
        /// Keeps the user's best (lowest) time of the day.
        /// </summary>
        JsonNode SetDailyScore(JsonObject request)
        {
            string day = Day(DateTime.Parse((string)request["date"], CultureInfo.InvariantCulture));
            string userId = (string)request["userId"];
            int score = (int)request["score"];
            Dictionary<string, int> scores;
            if (!dailyScores.TryGetValue(day, out scores)) dailyScores[day] = scores = new Dictionary<string, int>();
            int best;
            if (!scores.TryGetValue(userId, out best) || score < best) scores[userId] = score;
            return new JsonObject { ["result"] = "ok" };
        }

        /// <summary>
        /// The recent days, newest first: how many played each and the user's rank (0 when the user
        /// has no score that day).
        /// </summary>
        public JsonNode GetDailyScores(string userId)
        {
            var result = new JsonArray();
            for (int i = 0; i < DaysShown; i++)
            {
                string day = Day(DateTime.Now.AddDays(-i));
                Dictionary<string, int> scores;
                dailyScores.TryGetValue(day, out scores);
                scores = scores ?? new Dictionary<string, int>();
                int best;
                int rank = userId != null && scores.TryGetValue(userId, out best) ? 1 + scores.Values.Count(s => s < best) : 0;
                result.Add(new JsonObject { ["date"] = day, ["rank"] = rank, ["playerCount"] = scores.Count });
            }
            return new JsonObject { ["result"] = result };
        }

        static JsonObject Parse(string body)
        {
            return JsonNode.Parse(body).AsObject();
        }

        static JsonObject Public(JsonObject user)
        {
            var copy = JsonNode.Parse(user.ToJsonString()).AsObject();
            copy.Remove("password");
            return copy;
        }

        static JsonObject Error(int code, string message)
        {
            return new JsonObject { ["code"] = code, ["error"] = message };
        }

        static string Day(DateTime date)
        {
            return date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        static string Now()
        {
            return DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);
        }

        static string NewId()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 10);
        }
    }
}
