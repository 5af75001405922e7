// Stand-in for the leaderboard web server that VelrinorBoard (src/Velrinor.cs) posts to: answers its
// five requests from the names, e-mails and scores it has been sent, kept in memory. Not the real service.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace ScoreServer
{
	public class ScoreBoardServer
	{
		class Profile
		{
			public string userName;
			public List<string> email = new List<string>();
		}

		class Sent
		{
			public string device;
			public int score;
			public DateTime time;
		}

		class Row
		{
			public int rank;
			public string device;
			public int score;
		}

		static readonly JsonSerializerOptions writeOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		// The server's clock (UTC); a test may replace it to move time on.
		public Func<DateTime> Now = () => DateTime.UtcNow;

		readonly object gate = new object();
		readonly Dictionary<string, Profile> profiles = new Dictionary<string, Profile>();
		readonly Dictionary<string, List<Sent>> boards = new Dictionary<string, List<Sent>>();
		HttpListener listener;

		// Base address VelrinorBoard.baseUrl takes, e.g. http://127.0.0.1:5080/board (set by Start).
		public string Url { get; private set; }

		public void Start(int port)
		{
			Url = "http://127.0.0.1:" + port + "/board";
			listener = new HttpListener();
			listener.Prefixes.Add(Url + "/");
			listener.Start();
			Task.Run(Listen);
		}

		public void Stop()
		{
			if (listener == null)
			{
				return;
			}
			listener.Close();
			listener = null;
		}

		async Task Listen()
		{
			var l = listener;
			while (l != null && l.IsListening)
			{
				HttpListenerContext ctx;
				try
				{
					ctx = await l.GetContextAsync();
				}
				catch (Exception)
				{
					return;
				}
				_ = Task.Run(() => Serve(ctx));
			}
		}

		void Serve(HttpListenerContext ctx)
		{
			try
			{
				string body;
				using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
				{
					body = reader.ReadToEnd();
				}
				string path = ctx.Request.Url.AbsolutePath;
				string reply = Handle(path, FormField(body, "request"));
				ctx.Response.StatusCode = reply == null ? 404 : 200;
				ctx.Response.ContentType = "application/json; charset=utf-8";
				byte[] bytes = Encoding.UTF8.GetBytes(reply ?? "{}");
				ctx.Response.ContentLength64 = bytes.Length;
				ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("ScoreServer: " + e.Message);
			}
			finally
			{
				try { ctx.Response.Close(); } catch (Exception) { }
			}
		}

		static string FormField(string body, string name)
		{
			foreach (string pair in body.Split('&'))
			{
				int eq = pair.IndexOf('=');
				if (eq > 0 && WebUtility.UrlDecode(pair.Substring(0, eq)) == name)
				{
					return WebUtility.UrlDecode(pair.Substring(eq + 1));
				}
			}
			return null;
		}

		// The request handling: path (with or without the leading /board) and the JSON of the `request`
		// form field in, reply JSON out; null for a path the server does not serve.
		public string Handle(string path, string requestJson)
		{
			if (path.StartsWith("/board/"))
			{
				path = path.Substring("/board".Length);
			}
			path = path.TrimEnd('/');
			if (path != "/api/parse" && path != "/sendscoreapi/parse" && path != "/fetchScoreAndRankApi/parse" &&
				path != "/fetchscoreapi/parse" && path != "/updateuserapi/parse")
			{
				return null;
			}

			JsonElement data, request;
			string requestId, device;
			try
			{
				using (var doc = JsonDocument.Parse(requestJson ?? string.Empty))
				{
					data = doc.RootElement.GetProperty("data").Clone();
				}
				requestId = Text(data, "request_id") ?? string.Empty;
				device = Text(data, "deviceId");
				if (device == null && data.TryGetProperty("device_info", out JsonElement info))
				{
					device = Text(info, "deviceId");
				}
				if (!data.TryGetProperty("request", out request))
				{
					request = default;
				}
			}
			catch (Exception)
			{
				return Error("bad request");
			}
			if (string.IsNullOrEmpty(device))
			{
				return Error("no device id");
			}

			lock (gate)
			{
				Profile profile = ProfileOf(device);
				var reply = new JsonObject
				{
					["data"] = new JsonObject { ["code"] = "0000", ["result"] = "success", ["requestid"] = requestId },
					["deviceid"] = device,
				};
				JsonElement args = default;
				if (request.ValueKind == JsonValueKind.Object)
				{
					request.TryGetProperty("data", out args);
				}

				switch (path)
				{
					case "/api/parse":
						reply["userprofile"] = ProfileJson(profile);
						break;

					case "/updateuserapi/parse":
						if (args.ValueKind == JsonValueKind.Object)
						{
							string name = Text(args, "userName");
							if (!string.IsNullOrEmpty(name))
							{
								profile.userName = name;
							}
							if (args.TryGetProperty("email", out JsonElement emails) && emails.ValueKind == JsonValueKind.Array)
							{
								profile.email = emails.EnumerateArray().Select(e => e.ToString()).ToList();
							}
						}
						reply["userprofile"] = ProfileJson(profile);
						break;

					case "/sendscoreapi/parse":
					{
						if (args.ValueKind == JsonValueKind.Object && int.TryParse(Text(args, "score"), out int score))
						{
							Board(requestId).Add(new Sent { device = device, score = score, time = Now() });
						}
						// The top rows are of the 24-hour board, the one whose rank the client shows beside them.
						reply["scores"] = ScoresJson(requestId, device, "5top24hrsPlayers");
						break;
					}

					case "/fetchScoreAndRankApi/parse":
						// The client renames rankedPlayers to scores and topRankedPlayers to top24hrsPlayers.
						reply["rankedPlayers"] = ScoresJson(requestId, device, "topRankedPlayers");
						break;

					case "/fetchscoreapi/parse":
					{
						int from = 1, to = 5;
						bool day = true;
						if (args.ValueKind == JsonValueKind.Object)
						{
							int.TryParse(Text(args, "startingrank"), out from);
							int.TryParse(Text(args, "endingrank"), out to);
							day = Text(args, "scope") == "24hrs";
						}
						reply["rankedPlayers"] = RowsJson(Ranked(requestId, day).Where(r => r.rank >= from && r.rank <= to));
						break;
					}
				}
				return reply.ToJsonString(writeOptions);
			}
		}

		static string Error(string why)
		{
			return new JsonObject { ["data"] = new JsonObject { ["code"] = "1001", ["result"] = why } }.ToJsonString(writeOptions);
		}

		static string Text(JsonElement obj, string name)
		{
			if (obj.ValueKind != JsonValueKind.Object || !obj.TryGetProperty(name, out JsonElement v) || v.ValueKind == JsonValueKind.Null)
			{
				return null;
			}
			return v.ToString();
		}

		Profile ProfileOf(string device)
		{
			if (!profiles.TryGetValue(device, out Profile p))
			{
				p = new Profile { userName = "Player" + (profiles.Count + 1) };
				profiles[device] = p;
			}
			return p;
		}

		static JsonObject ProfileJson(Profile p)
		{
			return new JsonObject
			{
				["userName"] = p.userName,
				["email"] = new JsonArray(p.email.Select(e => (JsonNode)JsonValue.Create(e)).ToArray()),
			};
		}

		List<Sent> Board(string board)
		{
			if (!boards.TryGetValue(board, out List<Sent> list))
			{
				list = new List<Sent>();
				boards[board] = list;
			}
			return list;
		}

		// Each device's best score on the board (all time, or sent within the last 24 h), best first;
		// equal scores: the one reached earlier first.
		List<Row> Ranked(string board, bool last24h)
		{
			DateTime since = last24h ? Now().AddHours(-24) : DateTime.MinValue;
			var best = Board(board).Where(s => s.time >= since)
				.GroupBy(s => s.device)
				.Select(g => g.OrderByDescending(s => s.score).ThenBy(s => s.time).First())
				.OrderByDescending(s => s.score).ThenBy(s => s.time)
				.ToList();
			return best.Select((s, i) => new Row { rank = i + 1, device = s.device, score = s.score }).ToList();
		}

		static string RankText(List<Row> rows, string device)
		{
			Row mine = rows.FirstOrDefault(r => r.device == device);
			return (mine == null ? 0 : mine.rank) + "/" + rows.Count;
		}

		JsonObject ScoresJson(string board, string device, string topName)
		{
			List<Row> all = Ranked(board, false);
			List<Row> day = Ranked(board, true);
			return new JsonObject
			{
				["globalrank"] = RankText(all, device),
				["24hrsrank"] = RankText(day, device),
				[topName] = RowsJson(day.Take(5)),
			};
		}

		JsonArray RowsJson(IEnumerable<Row> rows)
		{
			var array = new JsonArray();
			foreach (Row r in rows)
			{
				array.Add(new JsonObject { ["rank"] = r.rank, ["userName"] = ProfileOf(r.device).userName, ["score"] = r.score.ToString() });
			}
			return array;
		}
	}
}
