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

/// <summary>The ranking screen's job: world and nation lists from the stand-in server.</summary>
public class RankingTests
{
	const string Ranking = "UI Root/RankingList(Clone)/";

	static string[] Rows(string label)
	{
		Transform grid = Host.Find(Ranking + "Window/Scroll View/Grid").transform;
		string[] rows = new string[grid.childCount];
		for (int i = 0; i < rows.Length; i++) rows[i] = grid.GetChild(i).Find(label).GetComponent<UILabel>().text;
		return rows;
	}

	static string[] Flags()
	{
		Transform grid = Host.Find(Ranking + "Window/Scroll View/Grid").transform;
		string[] rows = new string[grid.childCount];
		for (int i = 0; i < rows.Length; i++) rows[i] = grid.GetChild(i).Find("FlagBox/Flag").GetComponent<UISprite>().spriteName;
		return rows;
	}

	[Fact]
	public void WorldThenNationListInScoreOrderLocalTabOnlyThisNationAndCloseBackToMain()
	{
		if (Isolated.Run(this)) return;
		GameServer server = MainScene.Server();
		try
		{
			OtherDevice.Register("ace-device", "ace", "KR", 900);
			OtherDevice.Register("kenji-device", "kenji", "JP", 700);
			int id = OtherDevice.Register("pilot-device", "pilot", "KR");
			MainScene.SavedPlayer(u => { u.uid_Server = id; u.strCountryCode = "KR"; u.currentBestScore = 500; });
			Host.Call("CMainMenu.OnClick_Rank");
			Host.Wait(1.5f);
			Assert.True(Host.Find(Ranking).activeInHierarchy);
			Assert.False(Host.Find("UI Root/MainMenu(Clone)").activeSelf);
			Assert.Equal("pilot", Host.Label(Ranking + "Window/MyRankPanel/UserNick"));
			Assert.Equal("rank_3", Host.Find(Ranking + "Window/MyRankPanel/Rank_Box/Sprite").GetComponent<UISprite>().spriteName);
			Assert.Equal(new[] { "ace", "kenji", "pilot" }, Rows("UserNick"));
			Assert.Equal(new[] { "900", "700", "500" }, Rows("UserExp"));
			Assert.Equal(new[] { "KR", "JP", "KR" }, Flags());

			Host.Call("CRanking.OnClickTappedLocalRank");
			Assert.Equal(new[] { "ace", "pilot" }, Rows("UserNick"));
			Assert.Equal(new[] { "900", "500" }, Rows("UserExp"));
			Assert.Equal(new[] { "KR", "KR" }, Flags());
			Assert.Equal("rank_2", Host.Find(Ranking + "Window/MyRankPanel/Rank_Box/Sprite").GetComponent<UISprite>().spriteName);

			Host.Call("CRanking.OnClickTappedWorldRank");
			Assert.Equal(new[] { "ace", "kenji", "pilot" }, Rows("UserNick"));

			Host.Call("CRanking.OnClickBtnClose");
			Host.Wait(1f);
			Assert.False(Host.Find(Ranking).activeSelf);
			Assert.True(Host.Find("UI Root/MainMenu(Clone)").activeInHierarchy);
		}
		finally { MainScene.Stop(server); }
	}

	/// <summary>The code alerts a failed request only for BP_SAVESAVEDATA, BP_REQSAVEDATA, BP_RANKLIST, BP_MAILLIST
	/// and BP_MAILRECV; the ranking starts with BP_UPDATESCORE, so a dead server shows nothing and the list never opens.</summary>
	[Fact]
	public void ServerNotRunningKeepsTheMainMenuAndTheFailedScoreUpdateShowsNoAlert()
	{
		if (Isolated.Run(this)) return;
		GameServer server = MainScene.Server();
		try
		{
			MainScene.SavedPlayer(u => { u.currentBestScore = 500; });
			server.Stop();
			Host.Call("CMainMenu.OnClick_Rank");
			Host.Wait(2f);
			Assert.Null(Host.Find(Ranking));
			Assert.True(Host.Find("UI Root/MainMenu(Clone)").activeInHierarchy);
			Assert.False(CConnectingIndicator.Instance.bShow);
			Assert.False(MainScene.Shown("Alert"));
			Assert.Null(BP2NetTelvirix.Instance.jRankAll);
		}
		finally { MainScene.Stop(server); }
	}
}
