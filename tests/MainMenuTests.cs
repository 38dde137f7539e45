using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using SimpleJSON;
using SolteZo;
using UnityEngine;
using Xunit;

/// <summary>The tests' shared way in: the stand-in server on a free loopback port, then the intro as a new
/// player or with a save already on the device, into the main scene.</summary>
public static class MainScene
{
	public static GameServer Server(string data = null)
	{
		// Binding port 0 makes the system pick a free port; the listener is stopped at once so the
		// server can take that port.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		string file = null;
		// Seed data for the server, such as mails, goes through a temporary file; with no data the
		// server gets a null path.
		if (data != null) File.WriteAllText(file = Path.GetTempFileName(), data);
		GameServer server = new GameServer(port, file);
		server.Start();
		// The game reads the server address from GAME_SERVER, so this must be set before the intro
		// starts.
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port);
		return server;
	}

	public static void Stop(GameServer server)
	{
		server.Stop();
		// Later runs then find the closed port instead of a stopped server's address.
		Environment.SetEnvironmentVariable("GAME_SERVER", Isolated.NoServer);
	}

	/// <summary>A first start of the intro: both agreements closed in turn.</summary>
	public static void AcceptAgreements()
	{
		Host.Start("Intro");
		Host.Wait(1.5f);
		Host.Tap("UI Root/PopAgreement(Clone)/Window/BtnClose");
		Host.Wait(2.5f);
		Host.Tap("UI Root/PopPrivate(Clone)/Window/BtnClose");
		Host.Wait(1.5f);
	}

	/// <summary>Agrees, gets a user id, keeps the proposed nation and enters main.</summary>
	public static void NewPlayer()
	{
		// Keeps whatever nation the popup proposes; the waits give each popup and request time to
		// finish.
		AcceptAgreements();
		Host.Call("CIntroScreen.OnTouchScreen");
		Host.Wait(1.5f);
		Host.Tap("UI Root/PopSetNickname(Clone)/Window/BtnOK");
		Host.Wait(1.5f);
		EnterMain();
	}

	/// <summary>A registered player who saw the help and checked in today, changed by edit, saved; then the intro into main.</summary>
	public static void SavedPlayer(Action<BP2NetUser> edit)
	{
		// Encryption must be set up before SaveGameData, and the test also decrypts the save it
		// writes with it.
		CAES256.Init("YOUR_CRYPTION_KEY");
		BP2NetUser user = BP2NetUser.Instance;
		user.Init();
		// Both agreements and the main menu help are marked done, so the intro and main show none
		// of them.
		user.bFlagDisplayAgreement = user.bFlagDisplayPrivate = user.bFlagTutoMainMenu = true;
		user.uid_Server = 1;
		user.nickName = "pilot";
		// Attendance counts as taken today, so no reward popup is shown unless edit moves this
		// time back.
		user.timeAttendance = DateTime.UtcNow;
		// edit runs after the defaults, so a test can override any of them, such as the attendance
		// time.
		edit(user);
		// Written before Host.Start, so the intro loads this player instead of starting a new one.
		user.SaveGameData();
		Host.Start("Intro");
		Host.Wait(1f);
		EnterMain();
	}

	static void EnterMain()
	{
		Host.Call("CIntroScreen.OnTouchScreen");
		// Two seconds covers the fade; the assertion fails if the level has not changed to main.
		Host.Wait(2f);
		Assert.Equal("main", Application.loadedLevelName);
	}

	/// <summary>
	/// Reads the save file from disk, decrypts it and parses the JSON, so the checks see what was
	/// written rather than the in-memory user.
	/// </summary>
	public static JSONNode Save() { return JSON.Parse(CAES256.dec(CFileManager.readStringFromFile("savegame.dat"))); }
	/// <summary>
	/// False both when the popup was never created and when it exists but is inactive.
	/// </summary>
	public static bool Shown(string popup) { GameObject go = Host.Find("UI Root/" + popup + "(Clone)"); return go != null && go.activeInHierarchy; }
	public static Transform Grid(string path) { return Host.Find(path).transform; }

	/// <summary>A tap on a row of a list whose rows share one name.</summary>
	public static void TapRow(Transform grid, int i, string button = null)
	{
		Transform row = grid.GetChild(i);
		(button == null ? row : row.Find(button)).gameObject.SendMessage("OnClick");
		Host.Frames(1);
	}
}

/// <summary>The main scene's jobs: the hub, help and welcome reward, attendance, gift box.</summary>
public class MainMenuTests
{
	/// <summary>
	/// Prefix of every main menu path; children are appended directly to it.
	/// </summary>
	const string Menu = "UI Root/MainMenu(Clone)/";

	[Fact]
	public void HubShowsThePlayerAndTheTopBarRegeneratesLarvaUpToSixAndBackAsksToQuit()
	{
		if (Isolated.Run(this)) return;
		GameServer server = MainScene.Server();
		try
		{
			MainScene.SavedPlayer(u =>
			{
				u.exp = 100;
				u.larva = 3;
				// The test expects two larva regenerated since this time seven minutes past,
				// showing 5/6.
				u.nextLocalLarvaDateTime = DateTime.Now.AddMinutes(-7);
				// Slot arrays start at zero while the buttons start at 1, so index 1 is
				// Btn_MiniPet_Slot2.
				u.minipetslotunlock[1] = true;
				u.miniPetInventory.Add(new BP2NetUser.MiniPet { idx = 7, type = 2, level = 4 });
				u.currentMiniPet[1] = 7;
			});
			Assert.Equal("pilot", Host.Label(Menu + "User_name"));
			Assert.Equal("1", Host.Label(Menu + "User_Lv"));
			// 100 experience at level 1 fills the bar to 100 / 400 = 0.25.
			Assert.Equal(100f / 400f, Host.Find(Menu + "User_Lv_Bar").GetComponent<UISlider>().value);
			Assert.Equal("L_yuri_1", Host.Find(Menu + "CharImage").GetComponent<UISprite>().spriteName);
			Assert.Equal("L_roki_1", Host.Find(Menu + "PetImage").GetComponent<UISprite>().spriteName);
			Assert.Equal("Hicon", Host.Label(Menu + "MiniPetBG/Btn_MiniPet_Slot2/Name"));
			Assert.Equal("4", Host.Label(Menu + "MiniPetBG/Btn_MiniPet_Slot2/Lv_BG/MiniPet_level"));
			Assert.False(Host.Find(Menu + "MiniPetBG/Btn_MiniPet_Slot1/Lock").activeSelf);
			Assert.True(Host.Find(Menu + "MiniPetBG/Btn_MiniPet_Slot3/Lock").activeSelf);
			Assert.Equal("5/6", Host.Label(Menu + "TopMenu/Larva_count"));
			// Gold is shown with a thousands separator.
			Assert.Equal("1,000", Host.Label(Menu + "TopMenu/Gold_count"));
			Assert.Equal("10", Host.Label(Menu + "TopMenu/Jewelry_count"));

			// A regeneration time an hour past fills larva to the cap of 6 within two frames; at
			// the cap the label shows only 6, without /6.
			BP2NetUser.Instance.nextLocalLarvaDateTime = DateTime.Now.AddHours(-1);
			Host.Frames(2);
			Assert.Equal(6, BP2NetUser.Instance.larva);
			Assert.Equal("6", Host.Label(Menu + "TopMenu/Larva_count"));

			Host.Key(KeyCode.Escape);
			Host.Wait(1.5f);
			Assert.True(MainScene.Shown("Alert"));
			Assert.False(Engine.QuitRequested);
			Host.Tap("UI Root/Alert(Clone)/Window/BtnOk");
			Host.Wait(1.5f);
			Assert.True(Engine.QuitRequested);
		}
		finally { MainScene.Stop(server); }
	}

	[Fact]
	public void TheQuitAlertReadsInEnglishAlsoOnAJapaneseDevice()
	{
		// The server starts outside Isolated.Run; Run only sets GAME_SERVER when it is unset, so
		// both runs reach this server.
		GameServer server = MainScene.Server();
		try
		{
			Isolated.Run(this, nameof(QuitAlertOfANewPlayer));
			Environment.SetEnvironmentVariable("SYSTEM_LANGUAGE", "Japanese");
			Isolated.Run(this, nameof(QuitAlertOfANewPlayer));
		}
		finally { Environment.SetEnvironmentVariable("SYSTEM_LANGUAGE", null); MainScene.Stop(server); }
	}

	public void QuitAlertOfANewPlayer()
	{
		MainScene.NewPlayer();
		// Localisation follows the device, but the quit alert below must be English either way.
		Assert.Equal(Environment.GetEnvironmentVariable("SYSTEM_LANGUAGE") == "Japanese" ? "日本語" : "English", Localization.language);
		for (int i = 0; i < 5; i++) { Host.Key(KeyCode.Escape); Host.Wait(1.5f); }	// the attendance alert and popup, the help, its reward, then main's back
		Assert.Equal("Notice", Host.Label("UI Root/Alert(Clone)/Window/BG/TitleBG/Title"));
		Assert.Equal("Do you want to quit the game?", Host.Label("UI Root/Alert(Clone)/Window/Text"));
		Assert.Equal("Quit", Host.Label("UI Root/Alert(Clone)/Window/BtnOk/Title"));
		Assert.Equal("Cancel", Host.Label("UI Root/Alert(Clone)/Window/BtnCancel/Title"));
	}

	[Fact]
	public void FirstVisitShowsTheHelpAndItsTapGivesTheWelcomeReward()
	{
		if (Isolated.Run(this)) return;
		GameServer server = MainScene.Server();
		try
		{
			MainScene.NewPlayer();
			string help = Menu + "MainMenuOverlayHelp(Clone)";
			// A new player has the help overlay open on first entry to main.
			Assert.True(Host.Find(help).activeInHierarchy);
			int jewels = BP2NetUser.Instance.jewel;
			Host.Tap(help);
			Host.Wait(1.5f);
			Assert.Null(Host.Find(help));
			// Tapping the help removes it and gives 20 jewels, a level 1 mini-pet of type 6 and
			// the coupon popup; the flag and the jewels are also in the save.
			Assert.Equal(jewels + 20, BP2NetUser.Instance.jewel);
			BP2NetUser.MiniPet mp = BP2NetUser.Instance.miniPetInventory[0];
			Assert.Equal(6, mp.type);
			Assert.Equal(1, mp.level);
			Assert.True(MainScene.Shown("PopRewardCoupon"));
			Assert.True(MainScene.Save()["bFlagTutoMainMenu"].AsBool);
			Assert.Equal(jewels + 20, MainScene.Save()["jewel"].AsInt);
		}
		finally { MainScene.Stop(server); }
	}

	[Fact]
	public void ANewDayWrapsTheCounterCreditsTheRewardAndTheSameDayGivesNothing()
	{
		if (Isolated.Run(this)) return;
		GameServer server = MainScene.Server();
		try
		{
			MainScene.SavedPlayer(u =>
			{
				u.countAttendance = 7;
				// One second before today's UTC midnight is yesterday, so this start is a new day.
				u.timeAttendance = DateTime.UtcNow.Date.AddSeconds(-1);
			});
			Host.Wait(1.5f);
			// A count of 7 wraps to 1, and day 1 adds 500 gold to the 1000 the new user starts
			// with.
			Assert.Equal(1, BP2NetUser.Instance.countAttendance);
			Assert.Equal(1000 + 500, BP2NetUser.Instance.gold);
			Assert.Equal(1500, MainScene.Save()["gold"].AsInt);
			Assert.True(MainScene.Shown("PopAttendance"));
			Assert.Equal("Today's reward was added: Gold x500.", Host.Label("UI Root/Alert(Clone)/Window/Text"));

			Host.Key(KeyCode.Escape);
			Host.Wait(1.5f);
			// The first Back closes the reward alert, the second the attendance popup.
			Host.Key(KeyCode.Escape);
			Host.Wait(1.5f);
			Assert.False(MainScene.Shown("PopAttendance"));
			// The main menu shown again asks the server's time again: the same day.
			Host.Call("CMainMenu.OnClick_Handle_Char");
			Host.Wait(1f);
			Host.Call("CManagement.OnClick_Back");
			Host.Wait(2f);
			Assert.Equal(1, BP2NetUser.Instance.countAttendance);
			Assert.Equal(1500, BP2NetUser.Instance.gold);
			Assert.False(MainScene.Shown("PopAttendance"));
		}
		finally { MainScene.Stop(server); }
	}

	[Fact]
	public void ACheckInEarlyYesterdayKeepsTheStreakGoingToday()
	{
		if (Isolated.Run(this)) return;
		GameServer server = MainScene.Server();
		try
		{
			MainScene.SavedPlayer(u =>
			{
				u.countAttendance = 3;
				// Yesterday at midnight is more than 24 hours ago, yet 3 becomes 4, so the streak
				// follows calendar days, not elapsed hours.
				u.timeAttendance = DateTime.UtcNow.Date.AddDays(-1);
			});
			Host.Wait(1.5f);
			Assert.Equal(4, BP2NetUser.Instance.countAttendance);
		}
		finally { MainScene.Stop(server); }
	}

	[Fact]
	public void GiftBoxListsTheServersMailsAndReceivingOneCreditsItAndRemovesIt()
	{
		if (Isolated.Run(this)) return;
		// The server starts with two mails: 300 of reward type 2 and one of reward type 304.
		GameServer server = MainScene.Server("{\"mails\":[" +
			"{\"mailno\":11,\"type\":0,\"rewardtype\":2,\"rewardcnt\":300,\"time\":\"2030-12-31 23:59:59\",\"msg\":\"Gold for you\"}," +
			"{\"mailno\":12,\"type\":0,\"rewardtype\":304,\"rewardcnt\":1,\"time\":\"2030-12-31 23:59:59\",\"msg\":\"A mini-pet\"}]}");
		try
		{
			MainScene.NewPlayer();
			Host.Call("CMainMenu.OnClick_Gift");
			Host.Wait(1.5f);
			string grid = "UI Root/Gift_Case(Clone)/Window/2_ScrollLayout/Scroll/Grid";
			Assert.Equal("2", Host.Label("UI Root/Gift_Case(Clone)/Window/1_TopLayer/Num_Gift"));
			Assert.Equal("Gold for you", Host.Label(grid + "/0/BG/LblMent"));
			int gold = BP2NetUser.Instance.gold;
			Host.Tap(grid + "/0/BG/BtnReceive");
			Host.Wait(0.5f);
			// Receiving the gold mail credits 300 both in memory and in the save.
			Assert.Equal(gold + 300, BP2NetUser.Instance.gold);
			Assert.Equal(gold + 300, MainScene.Save()["gold"].AsInt);
			Assert.Equal("1", Host.Label("UI Root/Gift_Case(Clone)/Window/1_TopLayer/Num_Gift"));
			// The received row is removed, so the remaining mail moves up to row 0 and the count
			// drops to 1.
			Assert.Equal("A mini-pet", Host.Label(grid + "/0/BG/LblMent"));
			Host.Tap(grid + "/0/BG/BtnReceive");
			Host.Wait(0.5f);
			// Receiving the second mail adds a mini-pet of type 3 and leaves the grid empty.
			Assert.Contains(BP2NetUser.Instance.miniPetInventory, m => m.type == 3);
			Assert.Equal(0, MainScene.Grid(grid).childCount);

			// The server lists neither any more.
			Host.Tap("UI Root/Gift_Case(Clone)/Window/BGPanel/Title/BtnClose");
			Host.Wait(1.5f);
			Host.Call("CMainMenu.OnClick_Gift");
			Host.Wait(1.5f);
			// The list is fetched again on reopening, so 0 shows the server dropped both received
			// mails.
			Assert.Equal("0", Host.Label("UI Root/Gift_Case(Clone)/Window/1_TopLayer/Num_Gift"));
		}
		finally { MainScene.Stop(server); }
	}
}
