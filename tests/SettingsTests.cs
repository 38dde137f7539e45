using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The settings screen's jobs, from the main menu's OnClick_GameSetting: sound and vibration, language,
/// button layout, nation, coupon, sign-in, cloud save and load.</summary>
public class SettingsTests
{
	/// <summary>
	/// Every settings widget path below is built on this prefix.
	/// </summary>
	const string Setting = "UI Root/GameSetting(Clone)/Anchor_Center/";

	static void OpenSettings()
	{
		// Opening goes through the main menu's own click handler, and the one-second wait lets the
		// popup appear before its active state is asserted.
		Host.Call("CMainMenu.OnClick_GameSetting");
		Host.Wait(1f);
		Assert.True(Host.Find("UI Root/GameSetting(Clone)").activeInHierarchy);
	}

	/// <summary>
	/// Answers the checked state of the UIToggle on a box, given as its child path below
	/// 01_Box_Setting.
	/// </summary>
	static bool Toggle(string box) { return Host.Find(Setting + "01_Box_Setting/" + box).GetComponent<UIToggle>().value; }

	/// <summary>Answers what the game printed while running the action.</summary>
	public static string Printed(Action action)
	{
		// The current writer is kept so the finally block can put it back even when the action
		// throws; otherwise later output elsewhere would stay captured.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(console); }
		// Only what was written while the action ran is answered.
		return output.ToString();
	}

	[Fact]
	public void SoundAndVibrationBoxesAreSavedAndReadBackOnTheNextStart()
	{
		// Both steps share one server, so the second start sees whatever the first step left on
		// it.
		GameServer server = MainScene.Server();
		try
		{
			Isolated.Run(this, nameof(SoundAndVibrationFirstStart));
			Isolated.Run(this, nameof(SoundAndVibrationNextStart));
		}
		finally { MainScene.Stop(server); }
	}

	public void SoundAndVibrationFirstStart()
	{
		// Volumes of 1 and 0.3 both show as checked boxes, and a vibration of false shows as
		// unchecked.
		MainScene.SavedPlayer(u => { u.volumeBgm = 1f; u.volumeEffect = 0.3f; u.isVibrate = false; });
		OpenSettings();
		Assert.True(Toggle("01_ChkBGM") && Toggle("02_ChkEGM") && !Toggle("03_ChkVib"));
		// Unchecking BGM has to zero both the user field and the AudioSource on UI Root/Camera,
		// with no save step in between.
		Host.Tap(Setting + "01_Box_Setting/01_ChkBGM");
		Assert.Equal(0f, BP2NetUser.Instance.volumeBgm);
		Assert.Equal(0f, Host.Find("UI Root/Camera").GetComponent<AudioSource>().volume);
		Host.Tap(Setting + "01_Box_Setting/02_ChkEGM");
		Assert.Equal(0f, BP2NetUser.Instance.volumeEffect);
		Assert.Equal(0f, Host.Find("BGM").GetComponent<AudioSource>().volume);
		// Checking vibration must print a vibrate line and set isVibrate to true.
		Assert.Contains("[vibrate]", Printed(() => Host.Tap(Setting + "01_Box_Setting/03_ChkVib")));
		Assert.True(BP2NetUser.Instance.isVibrate);
		// The three values are also read back from the save, not only from the live user object.
		Assert.Equal(0f, MainScene.Save()["volumeBgm"].AsFloat);
		Assert.Equal(0f, MainScene.Save()["volumeEffect"].AsFloat);
		Assert.True(MainScene.Save()["isVibrate"].AsBool);
		// Hands this step's data path on, and the next step points PERSISTENT_DATA_PATH at it so
		// that its start reads this save.
		Environment.SetEnvironmentVariable("SETTINGS_FIRST_DATA", Isolated.DataPath);
	}

	public void SoundAndVibrationNextStart()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Environment.GetEnvironmentVariable("SETTINGS_FIRST_DATA"));
		Host.Start("Intro");
		Host.Wait(1f);
		// The volumes are already zero at the Intro scene, before any settings screen opens, so
		// they can only have come from the save.
		Assert.Equal(0f, BP2NetUser.Instance.volumeBgm);
		Assert.Equal(0f, BP2NetUser.Instance.volumeEffect);
		Host.Call("CIntroScreen.OnTouchScreen");
		Host.Wait(2f);
		OpenSettings();
		// After touching through to the main menu, the boxes show the saved values: BGM and effect
		// off, vibration on.
		Assert.False(Toggle("01_ChkBGM"));
		Assert.False(Toggle("02_ChkEGM"));
		Assert.True(Toggle("03_ChkVib"));
	}

	[Fact]
	public void LanguageOfTheListIsSavedAndThePlaceholderEntryChangesNothing()
	{
		if (Isolated.Run(this)) return;
		GameServer server = MainScene.Server();
		try
		{
			MainScene.SavedPlayer(u => { u.Language = "en"; });
			OpenSettings();
			string list = Setting + "03_Box_Language/LanguageBox/Language";
			// The first tap lands on the "Language" placeholder entry and leaves the language at
			// "en"; three more taps reach 日本語, which sets "ja" and saves it.
			Host.Tap(list);
			Assert.Equal("Language", Host.Find(list).GetComponent<UIPopupList>().value);
			Assert.Equal("en", BP2NetUser.Instance.Language);
			Host.Tap(list);
			Host.Tap(list);
			Host.Tap(list);
			Assert.Equal("日本語", Host.Find(list).GetComponent<UIPopupList>().value);
			Assert.Equal("ja", BP2NetUser.Instance.Language);
			Assert.Equal("ja", (string)MainScene.Save()["Language"]);
			Host.Wait(0.2f);
			// The Google caption is read after a 0.2 second wait and still shows the signed-in
			// state as "Log out".
			Assert.Equal("Log out", Host.Label(Setting + "05_Box_Account/01_Btn_Google/Btn_Title"));
		}
		finally { MainScene.Stop(server); }
	}

	[Fact]
	public void ButtonLayoutChoiceIsSavedAndClosingWithoutAChoiceKeepsIt()
	{
		if (Isolated.Run(this)) return;
		GameServer server = MainScene.Server();
		try
		{
			MainScene.SavedPlayer(u => { u.btnLayoutType = 0; });
			OpenSettings();
			string title = Setting + "02_Box_Layout/BtnLayout/Title";
			// A saved btnLayoutType of 0 shows as TYPE A, and choosing BtnTypeC stores 2 and shows
			// TYPE C.
			Assert.Equal("TYPE A", Host.Label(title));
			Host.Call("CGameSetting.OnClickBtnLayout");
			Host.Wait(1f);
			Host.Tap("UI Root/PopBtnLayout(Clone)/Window/BtnTypeC");
			Host.Wait(1f);
			Assert.Null(Host.Find("UI Root/PopBtnLayout(Clone)"));
			Assert.Equal(2, BP2NetUser.Instance.btnLayoutType);
			Assert.Equal(2, MainScene.Save()["btnLayoutType"].AsInt);
			Assert.Equal("TYPE C", Host.Label(title));

			Host.Call("CGameSetting.OnClickBtnLayout");
			Host.Wait(1f);
			// Closing without a choice leaves both the saved value and the title at 2 and TYPE C.
			Host.Tap("UI Root/PopBtnLayout(Clone)/Window/BtnClose");
			Host.Wait(1f);
			Assert.Null(Host.Find("UI Root/PopBtnLayout(Clone)"));
			Assert.Equal(2, MainScene.Save()["btnLayoutType"].AsInt);
			Assert.Equal("TYPE C", Host.Label(title));
		}
		finally { MainScene.Stop(server); }
	}

	[Fact]
	public void NationPopupOpensOnTheCurrentNation()
	{
		if (Isolated.Run(this)) return;
		GameServer server = MainScene.Server();
		try
		{
			MainScene.SavedPlayer(u => { u.strCountryCode = "FR"; });
			OpenSettings();
			Host.Call("CGameSetting.OnClickSelectNation");
			Host.Wait(1.5f);
			// When the popup opens, the grid's UICenterOnChild must already be centered on the
			// entry whose NationData code is the saved FR, with no scrolling.
			GameObject centered = Host.Find("UI Root/PopNationSelect(Clone)/Window/ScrollView/Grid").GetComponent<UICenterOnChild>().centeredObject;
			Assert.Equal("FR", centered.GetComponent<NationData>().m_strCode);
			Host.Tap("UI Root/PopNationSelect(Clone)/Window/BtnOK");
			Host.Wait(1f);
			Assert.Null(Host.Find("UI Root/PopNationSelect(Clone)"));
			// Pressing OK without picking another nation keeps FR.
			Assert.Equal("FR", BP2NetUser.Instance.strCountryCode);
		}
		finally { MainScene.Stop(server); }
	}

	[Fact]
	public void CouponGives20JewelsAndAMiniPetThenTheSameAndAnUnknownCodeShowTheirErrors()
	{
		if (Isolated.Run(this)) return;
		// The server starts out knowing a single coupon, WELCOME.
		GameServer server = MainScene.Server("{\"coupons\":[{\"code\":\"WELCOME\"}]}");
		try
		{
			// An empty seed keeps the player's defaults, which start at 10 jewels, so the coupon's
			// 20 make the 30 asserted below.
			MainScene.SavedPlayer(u => { });
			OpenSettings();
			Host.Call("CGameSetting.OnClickBtnCoupon");
			Host.Wait(1f);
			string input = "UI Root/PopCoupon(Clone)/Window/Background/Input/";
			Host.Type(input + "Input01", "WELCOME");
			Host.Tap(input + "BtnOK");
			Host.Wait(1f);
			Assert.Equal(30, BP2NetUser.Instance.jewel);
			// The coupon also adds a mini-pet of type 6.
			Assert.Contains(BP2NetUser.Instance.miniPetInventory, m => m.type == 6);
			Assert.True(MainScene.Shown("PopRewardCoupon"));
			Assert.Equal("Coupon", Host.Label("UI Root/PopRewardCoupon(Clone)/Window/BG/TitleBG/LB_Title"));
			Assert.Equal(30, MainScene.Save()["jewel"].AsInt);
			Host.Tap("UI Root/PopRewardCoupon(Clone)/Window/BtnClose");
			Host.Wait(1f);

			// The input still holds WELCOME, so pressing OK again resends a used code and must
			// raise the already-used alert.
			Host.Tap(input + "BtnOK");
			Host.Wait(1f);
			Assert.Equal("This coupon was already used.", Host.Label("UI Root/Alert(Clone)/Window/Text"));
			Host.Tap("UI Root/Alert(Clone)/Window/BG/TitleBG/BtnClose");
			Host.Wait(1f);
			Host.Type(input + "Input01", "NOSUCHCODE");
			Host.Tap(input + "BtnOK");
			Host.Wait(1f);
			Assert.Equal("This coupon does not exist.", Host.Label("UI Root/Alert(Clone)/Window/Text"));
			// Neither failed code changes the balance, which stays at 30.
			Assert.Equal(30, BP2NetUser.Instance.jewel);
		}
		finally { MainScene.Stop(server); }
	}

	[Fact]
	public void GoogleAndFacebookButtonsSignInAndOutAndTheirCaptionsFollow()
	{
		if (Isolated.Run(this)) return;
		GameServer server = MainScene.Server();
		try
		{
			MainScene.SavedPlayer(u => { });
			OpenSettings();
			string google = Setting + "05_Box_Account/01_Btn_Google/Btn_Title", facebook = Setting + "05_Box_Account/02_Btn_FaceBook/Btn_Title";
			// The intro signed in to Google once the player had a nickname.
			Assert.Equal("Log out", Host.Label(google));
			// Each call flips the sign-in: the first one signs out to "Log in", the second signs
			// back in and also saves bFlagAutoLoginGoogle as true.
			Host.Call("CGameSetting.OnClickBtnGoogleLogin");
			Assert.Equal("Log in", Host.Label(google));
			Host.Call("CGameSetting.OnClickBtnGoogleLogin");
			Assert.True(MainScene.Save()["bFlagAutoLoginGoogle"].AsBool);
			Assert.Equal("Log out", Host.Label(google));

			// Facebook starts signed out and flips the same way.
			Assert.Equal("Log in", Host.Label(facebook));
			Host.Call("CGameSetting.OnClickBtnFacebookLogin");
			Assert.Equal("Log out", Host.Label(facebook));
			Host.Call("CGameSetting.OnClickBtnFacebookLogin");
			Assert.Equal("Log in", Host.Label(facebook));
		}
		finally { MainScene.Stop(server); }
	}

	[Fact]
	public void CloudSaveSendsTheSaveAndWipesAndLoadOnAFreshDeviceBringsItBack()
	{
		// As with sound, one server spans both steps, so the cloud copy saved in the first step is
		// there for the second.
		GameServer server = MainScene.Server();
		try
		{
			Isolated.Run(this, nameof(CloudSaveOnTheFirstDevice));
			Isolated.Run(this, nameof(CloudLoadOnASecondDevice));
		}
		finally { MainScene.Stop(server); }
	}

	public void CloudSaveOnTheFirstDevice()
	{
		MainScene.NewPlayer();
		for (int i = 0; i < 2; i++) { Host.Key(KeyCode.Escape); Host.Wait(1.5f); }	// the day's attendance alert and popup
		// These are values a fresh player would not have, so the load step can tell restored data
		// from defaults.
		BP2NetUser.Instance.gold = 4321;
		BP2NetUser.Instance.jewel = 55;
		// The nickname is passed on through an environment variable, the only channel between the
		// two steps.
		Environment.SetEnvironmentVariable("CLOUD_FIRST_NICKNAME", BP2NetUser.Instance.nickName);
		OpenSettings();
		Host.Call("CGameSetting.OnClickBtnSaveGame");
		Host.Wait(1f);
		// The save asks for confirmation first; once it is confirmed, the local user is wiped,
		// leaving the nickname null and the gold back at 1000.
		Host.Tap("UI Root/Alert(Clone)/Window/BtnOk");
		Host.Wait(1f);
		Assert.Equal("Your data was saved.", Host.Label("UI Root/Alert(Clone)/Window/Text"));
		Assert.Null(BP2NetUser.Instance.nickName);
		Assert.Equal(1000, BP2NetUser.Instance.gold);
		// Two alerts say so; closing the restart one starts the game again.
		Host.Tap("UI Root/Alert(Clone)/Window/BG/TitleBG/BtnClose");
		Host.Wait(1f);
		Host.Tap("UI Root/Alert(Clone)/Window/BG/TitleBG/BtnClose");
		Host.Wait(2f);
		Assert.Equal("Intro", Application.loadedLevelName);
	}

	public void CloudLoadOnASecondDevice()
	{
		// A new player on this device registers the device's own id as its nickname.
		MainScene.NewPlayer();
		// The first device's nickname is read before the checks so the two nicknames can be
		// compared.
		string first = Environment.GetEnvironmentVariable("CLOUD_FIRST_NICKNAME");
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, BP2NetUser.Instance.nickName);
		Assert.NotEqual(first, BP2NetUser.Instance.nickName);
		for (int i = 0; i < 2; i++) { Host.Key(KeyCode.Escape); Host.Wait(1.5f); }
		OpenSettings();
		// Loading also asks for confirmation; after it, the first device's nickname, 4321 gold and
		// 55 jewels are live, and the nickname is saved locally.
		Host.Call("CGameSetting.OnClickBtnLoadGame");
		Host.Wait(1f);
		Host.Tap("UI Root/Alert(Clone)/Window/BtnOk");
		Host.Wait(1.5f);
		Assert.Equal("Your data was loaded.", Host.Label("UI Root/Alert(Clone)/Window/Text"));
		Assert.Equal(first, BP2NetUser.Instance.nickName);
		Assert.Equal(4321, BP2NetUser.Instance.gold);
		Assert.Equal(55, BP2NetUser.Instance.jewel);
		Assert.Equal(first, (string)MainScene.Save()["nickName"]);
	}
}
