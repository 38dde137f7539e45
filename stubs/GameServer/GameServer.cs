// Stand-in for the game's web server: the Telvirix page that BP2NetTelvirix.SendPacket posts SEED-wrapped JSON to
// (routed by "ifid") and the coupon check that BP2NetTelvirix.SendCoupon GETs (?coupon=<code>, plain text answer).
// Everything is kept in memory; mails and coupons come from a JSON file:
//   {"mails":[{"mailno":1,"type":0,"rewardtype":2,"rewardcnt":100,"time":"2030-12-31 23:59:59","msg":"..."}],
//    "coupons":[{"code":"WELCOME"}]}
// Every user sees every mail until it receives it; each coupon is accepted once (the check carries no user).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using SeedCs;

public class GameServer
{
	class User
	{
		public int id;
		public string nickname, nation;
		public long best = -1;	// -1: no score sent yet, so not ranked
		public HashSet<string> mailsReceived = new HashSet<string>();
	}

	readonly HttpListener listener = new HttpListener();
	readonly object gate = new object();
	readonly Dictionary<string, int> idsByClient = new Dictionary<string, int>();
	readonly Dictionary<int, User> users = new Dictionary<int, User>();
	readonly Dictionary<string, string> saves = new Dictionary<string, string>();	// social id -> save data
	readonly List<JsonObject> mails = new List<JsonObject>();
	readonly Dictionary<string, bool> couponUsed = new Dictionary<string, bool>();
	int nextId = 1;

	public GameServer(int port, string dataFile)
	{
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		if (string.IsNullOrEmpty(dataFile)) return;
		JsonNode data = JsonNode.Parse(File.ReadAllText(dataFile));
		foreach (JsonNode m in data["mails"]?.AsArray() ?? new JsonArray())
			mails.Add(m.AsObject());
		foreach (JsonNode c in data["coupons"]?.AsArray() ?? new JsonArray())
			couponUsed[Str(c, "code")] = false;
	}

	public void Start()
	{
		listener.Start();
		new Thread(Loop) { IsBackground = true }.Start();
	}

	public void Stop()
	{
		listener.Close();
	}

	void Loop()
	{
		while (true)
		{
			HttpListenerContext ctx;
			try { ctx = listener.GetContext(); }
			catch (Exception) { return; }	// stopped
			try { Serve(ctx); }
			catch (Exception e)
			{
				Console.Error.WriteLine("GameServer: " + e.Message);
				try { ctx.Response.StatusCode = 400; ctx.Response.Close(); } catch (Exception) { }
			}
		}
	}

	void Serve(HttpListenerContext ctx)
	{
		string answer;
		string coupon = ctx.Request.QueryString["coupon"];
		if (ctx.Request.HttpMethod == "GET" && coupon != null)
		{
			lock (gate) answer = CheckCoupon(coupon);
			Console.WriteLine("GameServer: coupon " + coupon + " -> " + answer);
		}
		else
		{
			string body;
			using (StreamReader r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
			JsonObject request = JsonNode.Parse(SEED.Decrypt(body)).AsObject();
			JsonObject reply;
			lock (gate) reply = Answer(request);
			Console.WriteLine("GameServer: " + request.ToJsonString() + " -> " + reply.ToJsonString());
			answer = SEED.Encrypt(reply.ToJsonString());
		}
		byte[] bytes = Encoding.UTF8.GetBytes(answer);
		ctx.Response.ContentType = "text/plain; charset=utf-8";
		ctx.Response.ContentLength64 = bytes.Length;
		ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
		ctx.Response.Close();
	}

	// The client writes every value as a JSON string (SimpleJSON does), so values are read as text.
	static string Str(JsonNode o, string key)
	{
		JsonNode n = o[key];
		if (n == null) return null;
		return n.GetValueKind() == JsonValueKind.String ? n.GetValue<string>() : n.ToJsonString();
	}

	static long Num(JsonNode o, string key)
	{
		long v;
		return long.TryParse(Str(o, key), out v) ? v : 0;
	}

	string CheckCoupon(string code)
	{
		bool used;
		if (!couponUsed.TryGetValue(code, out used)) return "ERR02";	// no such coupon
		if (used) return "ERR03";	// already used
		couponUsed[code] = true;
		return "OK01";
	}

	JsonObject Answer(JsonObject req)
	{
		string ifid = Str(req, "ifid");
		JsonObject reply = new JsonObject { ["ifid"] = ifid };
		User user;
		users.TryGetValue((int)Num(req, "userid"), out user);
		bool ok = false;
		switch (ifid)
		{
		case "BP_REQUSERID":
		{
			string client = Str(req, "stuserid") ?? "";
			int id;
			if (client == "" || !idsByClient.TryGetValue(client, out id) || !users.ContainsKey(id))
			{
				id = nextId++;
				users[id] = new User { id = id };
				if (client != "") idsByClient[client] = id;
			}
			reply["userid"] = id;
			ok = true;
			break;
		}
		case "BP_REGNICKNAME":
		{
			string nick = Str(req, "nickname");
			if (user != null && !users.Values.Any(u => u != user && u.nickname == nick))
			{
				user.nickname = nick;
				user.nation = Str(req, "nation");
				ok = true;
			}
			break;
		}
		case "BP_REQTIME":
			reply["curtime"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			ok = true;
			break;
		case "BP_SAVESAVEDATA":
			if (user != null)
			{
				saves[Str(req, "mailid") ?? ""] = Str(req, "savedata");
				ok = true;
			}
			break;
		case "BP_REQSAVEDATA":
		{
			string save;
			if (saves.TryGetValue(Str(req, "mailid") ?? "", out save))
			{
				reply["savedata"] = save;
				ok = true;
			}
			break;
		}
		case "BP_CONSAVEDATA":
			// the device takes on the saved user; the user it had before is dropped
			if (user != null)
			{
				int old = (int)Num(req, "deluserid");
				if (old != user.id) users.Remove(old);
				ok = true;
			}
			break;
		case "BP_UPDATESCORE":
			if (user != null)
			{
				user.best = Math.Max(user.best, Num(req, "score"));
				ok = true;
			}
			break;
		case "BP_RANKLIST":
		case "BP_NAT_RANKLIST":
			if (user != null)
			{
				bool world = ifid == "BP_RANKLIST";
				string nation = Str(req, "nation");
				List<User> ranked = users.Values.Where(u => u.best >= 0 && (world || u.nation == nation))
					.OrderByDescending(u => u.best).ThenBy(u => u.id).ToList();
				JsonArray list = new JsonArray();
				foreach (User u in ranked.Take(100))
				{
					JsonObject row = new JsonObject { ["name"] = u.nickname ?? "", ["score"] = u.best };
					if (world) row["nation"] = u.nation ?? "";
					list.Add(row);
				}
				reply["myrank"] = ranked.IndexOf(user) + 1;
				reply["ranklist"] = list;
				ok = true;
			}
			break;
		case "BP_MAILLIST":
			if (user != null)
			{
				JsonArray list = new JsonArray();
				foreach (JsonObject m in mails)
					if (!user.mailsReceived.Contains(Str(m, "mailno"))) list.Add(m.DeepClone());
				reply["maillist"] = list;
				ok = true;
			}
			break;
		case "BP_MAILRECV":
		{
			string no = Str(req, "mailno");
			if (user != null && !user.mailsReceived.Contains(no) && mails.Any(m => Str(m, "mailno") == no))
			{
				user.mailsReceived.Add(no);
				ok = true;
			}
			break;
		}
		}
		reply["result"] = ok ? 1 : 0;
		return reply;
	}
}
