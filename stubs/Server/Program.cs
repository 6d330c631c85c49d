// Stand-in for the CDN and the web API (HTTP on 127.0.0.1), and the entry point that starts the TCP servers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading;

public static class Program
{
	public static PlayerState s_state;
	public static int s_http_port = 18080;
	public static int s_lb_port = 18090;
	public static int s_game_port = 18091;
	public static int s_community_port = 18092;
	public static string s_assets;
	static PlayerState.AccountData s_last_login;

	public static void Log(string line)
	{
		Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + line);
	}

	public static int Main(string[] args)
	{
		Dictionary<string, string> opt = new Dictionary<string, string>();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			opt[args[i].TrimStart('-')] = args[i + 1];
		}
		string value;
		if (opt.TryGetValue("http", out value)) s_http_port = int.Parse(value);
		if (opt.TryGetValue("lb", out value)) s_lb_port = int.Parse(value);
		if (opt.TryGetValue("game", out value)) s_game_port = int.Parse(value);
		if (opt.TryGetValue("community", out value)) s_community_port = int.Parse(value);
		s_assets = opt.TryGetValue("assets", out value) ? Path.GetFullPath(value) : FindAssets();
		string data_dir = opt.TryGetValue("data", out value) ? value : Path.Combine(Path.GetTempPath(), "game-server-standin");
		s_state = PlayerState.Load(data_dir, Path.Combine(AppContext.BaseDirectory, "state.json"));

		Log("state " + s_state.p_path);
		Log("assets " + (s_assets ?? "(not found)"));

		GameServer.Listen(s_lb_port, "lb");
		GameServer.Listen(s_game_port, "game");
		GameServer.Listen(s_community_port, "community");

		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + s_http_port + "/");
		listener.Prefixes.Add("http://localhost:" + s_http_port + "/");
		listener.Start();
		Log("http 127.0.0.1:" + s_http_port + " (cdn + web api), tcp lb " + s_lb_port + ", game " + s_game_port + ", community " + s_community_port);
		while (true)
		{
			HttpListenerContext ctx = listener.GetContext();
			ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
		}
	}

	static string FindAssets()
	{
		foreach (string start in new string[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
		{
			for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
			{
				string candidate = Path.Combine(dir.FullName, "Assets");
				if (Directory.Exists(candidate))
				{
					return candidate;
				}
			}
		}
		return null;
	}

	static void Serve(HttpListenerContext ctx)
	{
		HttpListenerRequest req = ctx.Request;
		string path = Uri.UnescapeDataString(req.Url.AbsolutePath).TrimStart('/');
		int status = 200;
		byte[] body;
		try
		{
			string request_body = new StreamReader(req.InputStream, Encoding.UTF8).ReadToEnd();
			JsonNode json = Api(req.HttpMethod, path, request_body, req.Headers["Authorization"]);
			if (json != null)
			{
				body = Encoding.UTF8.GetBytes(json.ToJsonString());
				ctx.Response.ContentType = "application/json";
			}
			else
			{
				body = ReadAsset(path);
				if (body == null)
				{
					status = 404;
					body = Encoding.UTF8.GetBytes("not found");
				}
			}
		}
		catch (Exception e)
		{
			status = 500;
			body = Encoding.UTF8.GetBytes(e.Message);
		}
		Log("http " + req.HttpMethod + " /" + path + req.Url.Query + " -> " + status + " (" + body.Length + " bytes)");
		ctx.Response.StatusCode = status;
		ctx.Response.ContentLength64 = body.Length;
		ctx.Response.OutputStream.Write(body, 0, body.Length);
		ctx.Response.Close();
	}

	static byte[] ReadAsset(string path)
	{
		if (s_assets == null)
		{
			return null;
		}
		string full = Path.GetFullPath(Path.Combine(s_assets, path));
		if (!full.StartsWith(s_assets + Path.DirectorySeparatorChar) || !File.Exists(full))
		{
			return null;
		}
		// ver.txt names this machine's servers at the default port: it is served naming the port this server listens on.
		if (Path.GetFileName(full) == "ver.txt")
		{
			return Encoding.UTF8.GetBytes(File.ReadAllText(full).Replace("127.0.0.1:18080", "127.0.0.1:" + s_http_port));
		}
		return File.ReadAllBytes(full);
	}

	static JsonObject WorldJson(PlayerState.WorldData world)
	{
		return new JsonObject { ["No"] = world.No, ["Address"] = "127.0.0.1", ["Port"] = s_lb_port, ["Status"] = world.Status, ["Congestion"] = world.Congestion };
	}

	/// <summary>
	/// The web API routes, matched on the end of the path so that any base path in ver.txt works;
	/// null for anything else (served as a file).
	/// </summary>
	static JsonNode Api(string method, string path, string request_body, string authorization)
	{
		PlayerState state = s_state;
		Match m;
		lock (state)
		{
			if (method == "GET" && Regex.IsMatch(path, @"(^|/)maintenance/current$", RegexOptions.IgnoreCase))
			{
				return new JsonObject { ["Status"] = state.MaintenanceStatus };
			}
			if (method == "GET" && Regex.IsMatch(path, @"(^|/)world/current$", RegexOptions.IgnoreCase))
			{
				JsonArray worlds = new JsonArray(WorldJson(state.World));
				state.OtherWorlds.ForEach(world => worlds.Add(WorldJson(world)));
				return worlds;
			}
			if (method == "GET" && (m = Regex.Match(path, @"(^|/)World/(\d+)$", RegexOptions.IgnoreCase)).Success)
			{
				PlayerState.WorldData world = state.FindWorld(int.Parse(m.Groups[2].Value));
				// The world check carries no account: the world entered is the last one asked for after the account's login.
				if (world != null && s_last_login != null)
				{
					s_last_login.LastLoginWorldNo = world.No;
					state.Save();
				}
				return world != null ? WorldJson(world) : null;
			}
			if (method == "POST" && (m = Regex.Match(path, @"(^|/)Account/(\w+)/login$", RegexOptions.IgnoreCase)).Success)
			{
				JsonNode body = null;
				try { body = JsonNode.Parse(request_body); } catch (JsonException) { }
				string user = (string)(body?["Username"] ?? body?["UDID"] ?? body?["id_token"] ?? body?["InputToken"] ?? body?["playerId"]) ?? "";
				// Result 2 is neither Success nor Block: the client shows its own "try again" message.
				if (user.Trim().Length == 0)
				{
					return new JsonObject { ["Result"] = 2, ["Reason"] = 1, ["AccountNo"] = 0, ["Token"] = "", ["LastLoginWorldNo"] = 0 };
				}
				PlayerState.AccountData account = state.LoginAccount(m.Groups[2].Value + ":" + user);
				account.Token = Guid.NewGuid().ToString("N");
				if (state.FindWorld(account.LastLoginWorldNo) == null)
				{
					account.LastLoginWorldNo = state.World.No;
				}
				s_last_login = account;
				state.Save();
				return new JsonObject { ["Result"] = 0, ["Reason"] = 0, ["AccountNo"] = account.AccountNo, ["Token"] = account.Token, ["LastLoginWorldNo"] = account.LastLoginWorldNo };
			}
			JsonNode linked = GameServer.AccountApi(state, method, path, request_body, authorization);
			if (linked != null)
			{
				return linked;
			}
		}
		return null;
	}
}
