using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using SimpleJSON;
using UnityEngine;
using Xunit;

/// <summary>Other players' devices: they talk to the stand-in server as the game does (SEED-wrapped JSON).</summary>
public static class OtherDevice
{
	// SEED is built into both the stand-ins and the server: the stand-ins' one is the game's.
	static string Seed(string method, string text) { return (string)typeof(GameObject).Assembly.GetType("SeedCs.SEED").GetMethod(method).Invoke(null, new object[] { text }); }

	public static JSONNode Send(string json)
	{
		using (HttpClient http = new HttpClient())
		{
			string url = Environment.GetEnvironmentVariable("GAME_SERVER") + "/Games/BugPrincess.aspx";
			HttpResponseMessage reply = http.PostAsync(url, new StringContent(Seed("Encrypt", json))).Result;
			return JSON.Parse(Seed("Decrypt", reply.Content.ReadAsStringAsync().Result));
		}
	}

	/// <summary>Registers a user with a nickname and nation, sends its best score when it has one; answers its id.</summary>
	public static int Register(string client, string nickname, string nation, int score = -1)
	{
		int id = Send("{\"ifid\":\"BP_REQUSERID\",\"stuserid\":\"" + client + "\"}")["userid"].AsInt;
		Send("{\"ifid\":\"BP_REGNICKNAME\",\"userid\":" + id + ",\"nation\":\"" + nation + "\",\"nickname\":\"" + nickname + "\"}");
		if (score >= 0) Send("{\"ifid\":\"BP_UPDATESCORE\",\"userid\":" + id + ",\"score\":" + score + "}");
		return id;
	}
}
