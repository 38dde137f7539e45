using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using SimpleJSON;
using SolteZo;
using UnityEngine;
using Xunit;

/// <summary>The Intro scene's jobs as a new player goes through them (issues 3 and 4).</summary>
public class IntroTests
{
	const string Nations = "UI Root/PopSetNickname(Clone)/Window/Scroll View/Grid";

	// ---- helpers

	/// <summary>The stand-in server on a free loopback port; GAME_SERVER points the game at it.</summary>
	static GameServer StartServer()
	{
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		GameServer server = new GameServer(port, null);
		server.Start();
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port);
		return server;
	}

	static void StopServer(GameServer server)
	{
		server.Stop();
		Environment.SetEnvironmentVariable("GAME_SERVER", Isolated.NoServer);
	}

	/// <summary>A request of our own to the stand-in server, SEED-wrapped as the game sends them.</summary>
	static JSONNode Ask(string json)
	{
		Type seed = typeof(GameServer).Assembly.GetType("SeedCs.SEED");
		Func<string, string, string> run = (m, s) => (string)seed.GetMethod(m).Invoke(null, new object[] { s });
		using (HttpClient http = new HttpClient())
		{
			HttpResponseMessage res = http.PostAsync(Environment.GetEnvironmentVariable("GAME_SERVER"), new StringContent(run("Encrypt", json))).Result;
			return JSON.Parse(run("Decrypt", res.Content.ReadAsStringAsync().Result));
		}
	}

	static JSONNode Saved() { return JSON.Parse(CAES256.dec(CFileManager.readStringFromFile("savegame.dat"))); }
	static bool Shown(string popup) { GameObject go = Host.Find("UI Root/" + popup + "(Clone)"); return go != null && go.activeInHierarchy; }

	static void AcceptAgreements()
	{
		Host.Start("Intro");
		Host.Wait(1.5f);
		Host.Tap("UI Root/PopAgreement(Clone)/Window/BtnClose");
		Host.Wait(2.5f);
		Host.Tap("UI Root/PopPrivate(Clone)/Window/BtnClose");
		Host.Wait(1.5f);
	}

	static string Centred() { return Host.Find(Nations).GetComponent<UICenterOnChild>().centeredObject.GetComponent<NationData>().m_strCode; }

	/// <summary>Taps the row of that nation in the nation popup, then OK.</summary>
	static void ChooseNation(string code)
	{
		foreach (Transform row in Host.Find(Nations).transform)
			if (row.GetComponent<NationData>().m_strCode == code) row.gameObject.SendMessage("OnClick");
		Assert.Equal(code, Centred());
		Host.Tap("UI Root/PopSetNickname(Clone)/Window/BtnOK");
		Host.Wait(1.5f);
	}

	static void NewPlayer()
	{
		AcceptAgreements();
		Host.Call("CIntroScreen.OnTouchScreen");
		Host.Wait(1.5f);
		ChooseNation("KR");
	}

	// ---- jobs

	[Fact]
	public void BootShowsVersionLoadsTablesAndBlinksTouchPrompt()
	{
		if (Isolated.Run(this)) return;
		Host.Start("Intro");
		Host.Frames(1);
		Assert.Equal("Version : 1.0.0_rev_alpha_1", Host.Label("UI Root/Version"));
		Assert.Equal("yuri_1", (string)BP2Net.Instance.tblCharacter["Characters"][0]["ename"]);
		UISprite touch = Host.Find("UI Root/Intro(Clone)/TouchScreen").GetComponent<UISprite>();
		Assert.True(touch.gameObject.activeInHierarchy);
		string first = touch.spriteName;
		Host.Wait(0.55f);
		Assert.NotEqual(first, touch.spriteName);
		Host.Wait(0.5f);
		Assert.Equal(first, touch.spriteName);
	}

	[Fact]
	public void AgreementsOpenInTurnAreSavedAndNotAskedOnTheNextStart()
	{
		Isolated.Run(this, nameof(FirstStartAgreements));
		Isolated.Run(this, nameof(SecondStartReadsTheSave));
	}

	public void FirstStartAgreements()
	{
		Host.Start("Intro");
		Host.Wait(1.5f);
		Assert.True(Shown("PopAgreement"));
		Assert.False(Shown("PopPrivate"));
		Host.Tap("UI Root/PopAgreement(Clone)/Window/BtnClose");
		Host.Wait(2.5f);
		Assert.Null(Host.Find("UI Root/PopAgreement(Clone)"));
		Assert.True(Shown("PopPrivate"));
		Host.Tap("UI Root/PopPrivate(Clone)/Window/BtnClose");
		Host.Wait(1.5f);
		Assert.Null(Host.Find("UI Root/PopPrivate(Clone)"));
		Assert.True(Saved()["bFlagDisplayAgreement"].AsBool);
		Assert.True(Saved()["bFlagDisplayPrivate"].AsBool);
		Environment.SetEnvironmentVariable("INTRO_FIRST_DATA", Isolated.DataPath);
	}

	/// <summary>A fresh start on the same device: the save file is read back.</summary>
	public void SecondStartReadsTheSave()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Environment.GetEnvironmentVariable("INTRO_FIRST_DATA"));
		Host.Start("Intro");
		Host.Wait(3f);
		Assert.True(BP2NetUser.Instance.bFlagDisplayAgreement && BP2NetUser.Instance.bFlagDisplayPrivate);
		Assert.Null(Host.Find("UI Root/PopAgreement(Clone)"));
		Assert.Null(Host.Find("UI Root/PopPrivate(Clone)"));
	}

	[Fact]
	public void BackKeyWithTheTermsNotAgreedAsksToQuitAndOkQuits()
	{
		if (Isolated.Run(this)) return;
		Host.Start("Intro");
		Host.Wait(1.5f);
		Host.Key(KeyCode.Escape);
		Host.Wait(1.5f);
		Assert.True(Shown("Alert"));
		Assert.Equal("서비스 이용 약관", Host.Label("UI Root/Alert(Clone)/Window/BG/TitleBG/Title"));
		Assert.False(Engine.QuitRequested);
		Host.Tap("UI Root/Alert(Clone)/Window/BtnOk");
		Host.Wait(1.5f);
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void NewPlayerGetsAUserIdAndRegistersTheChosenNation()
	{
		if (Isolated.Run(this)) return;
		GameServer server = StartServer();
		try
		{
			AcceptAgreements();
			Host.Call("CIntroScreen.OnTouchScreen");
			Host.Wait(1.5f);
			Assert.Equal(1, BP2NetUser.Instance.uid_Server);
			BP2NetUser.Instance.loadCountry();
			Assert.Equal(BP2NetUser.Instance.strCountryCode, Centred());
			string other = Centred() == "KR" ? "JP" : "KR";
			ChooseNation(other);
			Assert.False(Shown("PopSetNickname"));
			JSONNode save = Saved();
			Assert.Equal(1, save["uid_Server"].AsInt);
			Assert.Equal(SystemInfo.deviceUniqueIdentifier, (string)save["nickName"]);
			Assert.Equal(other, (string)save["strCountryCode"]);
			// The server ranks user 1 by nation under the nickname it holds.
			Ask("{\"ifid\":\"BP_UPDATESCORE\",\"userid\":\"1\",\"score\":\"10\"}");
			JSONNode rank = Ask("{\"ifid\":\"BP_NAT_RANKLIST\",\"userid\":\"1\",\"nation\":\"" + other + "\"}");
			Assert.Equal(SystemInfo.deviceUniqueIdentifier, (string)rank["ranklist"][0]["name"]);
		}
		finally { StopServer(server); }
	}

	[Fact]
	public void ARegistrationTheServerRefusesOpensTheNationPopupAgain()
	{
		if (Isolated.Run(this)) return;
		GameServer server = StartServer();
		try
		{
			// Another account already holds this device's nickname.
			Ask("{\"ifid\":\"BP_REQUSERID\",\"stuserid\":\"another-phone\"}");
			Ask("{\"ifid\":\"BP_REGNICKNAME\",\"userid\":\"1\",\"nation\":\"JP\",\"nickname\":\"" + SystemInfo.deviceUniqueIdentifier + "\"}");
			NewPlayer();
			Assert.Equal(2, BP2NetUser.Instance.uid_Server);
			Assert.True(Shown("PopSetNickname"));
			Assert.Equal("", BP2NetUser.Instance.nickName);
			Assert.Equal("", (string)Saved()["nickName"]);
		}
		finally { StopServer(server); }
	}

	[Fact]
	public void TouchWithANicknameEntersMainOnceTheFadeEnds()
	{
		if (Isolated.Run(this)) return;
		GameServer server = StartServer();
		try
		{
			NewPlayer();
			Assert.True(Social.localUser.authenticated);
			Assert.True(Saved()["bFlagAutoLoginGoogle"].AsBool);
			Host.Call("CIntroScreen.OnTouchScreen");
			Assert.Equal(CCarrier.STATE.START, CCarrier.Instance.State());
			Assert.False(Host.Find("UI Root/Intro(Clone)/TouchScreen").activeSelf);
			Host.Wait(0.5f);
			Assert.Equal("Intro", Application.loadedLevelName);
			Assert.InRange(Host.Find("UI Root/BlackFadeIn").GetComponent<TweenAlpha>().value, 0.3f, 0.7f);
			Host.Wait(0.6f);
			Assert.Equal("main", Application.loadedLevelName);
		}
		finally { StopServer(server); }
	}

	[Fact]
	public void HiddenButtons1143OpenTheMenuAndOtherOrdersDoNot()
	{
		if (Isolated.Run(this)) return;
		GameServer server = StartServer();
		try
		{
			NewPlayer();
			// The buttons forward to the touch while the prompt shows; they count once it is gone.
			Host.Call("CIntroScreen.OnTouchScreen");
			foreach (string digit in new[] { "1", "4", "1", "3" }) Host.Tap("UI Root/HiddenMenu/" + digit);
			Assert.False(Host.Find("UI Root/HiddenMenu/Menu").activeSelf);
			Host.Start("Intro");
			Host.Frames(1);
			Host.Call("CIntroScreen.OnTouchScreen");
			foreach (string digit in new[] { "1", "1", "4", "3" }) Host.Tap("UI Root/HiddenMenu/" + digit);
			Assert.True(Host.Find("UI Root/HiddenMenu/Menu").activeSelf);
		}
		finally { StopServer(server); }
	}
}
