using System;
using SimpleJSON;
using UnityEngine;
using Xunit;

/// <summary>The Intro scene's jobs as a new player goes through them: the boot, the agreements, the device's
/// language, the back key, the user id and nation, the touch into main, the hidden menu.</summary>
public class IntroTests
{
	/// <summary>
	/// Path to the grid holding one row per nation in the nickname popup; each row carries a
	/// NationData with its code.
	/// </summary>
	const string Nations = "UI Root/PopSetNickname(Clone)/Window/Scroll View/Grid";

	// ---- helpers

	static string Centred() { return Host.Find(Nations).GetComponent<UICenterOnChild>().centeredObject.GetComponent<NationData>().m_strCode; }

	/// <summary>Taps the row of that nation in the nation popup, then OK.</summary>
	static void ChooseNation(string code)
	{
		// Every row whose code matches gets an OnClick. The assertion after the loop relies on
		// that click centring the row.
		foreach (Transform row in Host.Find(Nations).transform)
			if (row.GetComponent<NationData>().m_strCode == code) row.gameObject.SendMessage("OnClick");
		Assert.Equal(code, Centred());
		// OK registers the centred nation; the wait gives the registration time to finish.
		Host.Tap("UI Root/PopSetNickname(Clone)/Window/BtnOK");
		Host.Wait(1.5f);
	}

	/// <summary>
	/// Unlike MainScene.NewPlayer, stops after registration without entering main, and always picks
	/// KR instead of keeping the proposed nation.
	/// </summary>
	static void NewPlayer()
	{
		MainScene.AcceptAgreements();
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
		// Proves the tables were loaded on boot by reading the first character's ename.
		Assert.Equal("yuri_1", (string)BP2Net.Instance.tblCharacter["Characters"][0]["ename"]);
		UISprite touch = Host.Find("UI Root/Intro(Clone)/TouchScreen").GetComponent<UISprite>();
		Assert.True(touch.gameObject.activeInHierarchy);
		// The test expects the prompt to blink: the sprite has changed by 0.55 s and is back by
		// 1.05 s.
		string first = touch.spriteName;
		Host.Wait(0.55f);
		Assert.NotEqual(first, touch.spriteName);
		Host.Wait(0.5f);
		Assert.Equal(first, touch.spriteName);
	}

	[Fact]
	public void AgreementsOpenInTurnAreSavedAndNotAskedOnTheNextStart()
	{
		// The return values are ignored: this test only dispatches, and each named method gets its
		// own fresh context and data folder.
		Isolated.Run(this, nameof(FirstStartAgreements));
		Isolated.Run(this, nameof(SecondStartReadsTheSave));
	}

	public void FirstStartAgreements()
	{
		Host.Start("Intro");
		Host.Wait(1.5f);
		Assert.True(MainScene.Shown("PopAgreement"));
		// The agreements open in turn, so the privacy popup must not be up while the first one is.
		Assert.False(MainScene.Shown("PopPrivate"));
		Host.Tap("UI Root/PopAgreement(Clone)/Window/BtnClose");
		Host.Wait(2.5f);
		Assert.Null(Host.Find("UI Root/PopAgreement(Clone)"));
		Assert.True(MainScene.Shown("PopPrivate"));
		Host.Tap("UI Root/PopPrivate(Clone)/Window/BtnClose");
		Host.Wait(1.5f);
		Assert.Null(Host.Find("UI Root/PopPrivate(Clone)"));
		Assert.True(MainScene.Save()["bFlagDisplayAgreement"].AsBool);
		Assert.True(MainScene.Save()["bFlagDisplayPrivate"].AsBool);
		// Environment variables outlive the unloaded context, so this is how the second start
		// finds this run's save.
		Environment.SetEnvironmentVariable("INTRO_FIRST_DATA", Isolated.DataPath);
	}

	/// <summary>A fresh start on the same device: the save file is read back.</summary>
	public void SecondStartReadsTheSave()
	{
		// Run has just given this run a new empty folder; pointing it back at the first run's
		// folder before Host.Start makes the intro read that save.
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Environment.GetEnvironmentVariable("INTRO_FIRST_DATA"));
		Host.Start("Intro");
		Host.Wait(3f);
		Assert.True(BP2NetUser.Instance.bFlagDisplayAgreement && BP2NetUser.Instance.bFlagDisplayPrivate);
		Assert.Null(Host.Find("UI Root/PopAgreement(Clone)"));
		Assert.Null(Host.Find("UI Root/PopPrivate(Clone)"));
	}

	[Fact]
	public void TheDeviceLanguageIsTakenOnTheFirstStartAndTheSavedOneKeptOnTheNext()
	{
		// The finally clears SYSTEM_LANGUAGE even when a run fails, so later tests see the device
		// language unset.
		try
		{
			Environment.SetEnvironmentVariable("SYSTEM_LANGUAGE", "Japanese");
			Isolated.Run(this, nameof(FirstStartOnAJapaneseDevice));
			Environment.SetEnvironmentVariable("SYSTEM_LANGUAGE", "Korean");
			Isolated.Run(this, nameof(NextStartOnAKoreanDevice));
		}
		finally { Environment.SetEnvironmentVariable("SYSTEM_LANGUAGE", null); }
	}

	public void FirstStartOnAJapaneseDevice()
	{
		Host.Start("Intro");
		Host.Frames(1);
		// A Japanese device gives the save code "ja", the postfix "JA" and the localisation
		// language 日本語.
		Assert.Equal("ja", (string)MainScene.Save()["Language"]);
		Assert.Equal("JA", BP2NetUser.Instance.LanguagePostfix);
		Assert.Equal("日本語", Localization.language);
		Environment.SetEnvironmentVariable("INTRO_LANGUAGE_DATA", Isolated.DataPath);
	}

	/// <summary>The same save on a device now set to Korean: the saved language stays.</summary>
	public void NextStartOnAKoreanDevice()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Environment.GetEnvironmentVariable("INTRO_LANGUAGE_DATA"));
		Host.Start("Intro");
		Host.Frames(1);
		// The save is read before the device language, so the Korean setting changes nothing.
		Assert.Equal("ja", (string)MainScene.Save()["Language"]);
		Assert.Equal("JA", BP2NetUser.Instance.LanguagePostfix);
		Assert.Equal("日本語", Localization.language);
	}

	[Fact]
	public void BackKeyWithTheTermsNotAgreedAsksToQuitAndOkQuits()
	{
		if (Isolated.Run(this)) return;
		Host.Start("Intro");
		Host.Wait(1.5f);
		// Back before the terms are agreed asks to quit; the alert's title is Korean text, and
		// quitting waits for OK.
		Host.Key(KeyCode.Escape);
		Host.Wait(1.5f);
		Assert.True(MainScene.Shown("Alert"));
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
		GameServer server = MainScene.Server();
		try
		{
			MainScene.AcceptAgreements();
			Host.Call("CIntroScreen.OnTouchScreen");
			Host.Wait(1.5f);
			// A fresh server hands out user id 1 to the first device that asks.
			Assert.Equal(1, BP2NetUser.Instance.uid_Server);
			BP2NetUser.Instance.loadCountry();
			// loadCountry sets strCountryCode, and the popup must propose that nation by centring
			// it.
			Assert.Equal(BP2NetUser.Instance.strCountryCode, Centred());
			// Picks a nation other than the proposed one, so the saved code proves the choice was
			// taken: KR proposed gives JP, anything else gives KR.
			string other = Centred() == "KR" ? "JP" : "KR";
			ChooseNation(other);
			Assert.False(MainScene.Shown("PopSetNickname"));
			JSONNode save = MainScene.Save();
			Assert.Equal(1, save["uid_Server"].AsInt);
			// The nickname registered and saved is the device's unique identifier.
			Assert.Equal(SystemInfo.deviceUniqueIdentifier, (string)save["nickName"]);
			Assert.Equal(other, (string)save["strCountryCode"]);
			// The server ranks user 1 by nation under the nickname it holds.
			OtherDevice.Send("{\"ifid\":\"BP_UPDATESCORE\",\"userid\":\"1\",\"score\":\"10\"}");
			// Asked from another client, the nation ranking lists user 1 first under the device
			// identifier.
			JSONNode rank = OtherDevice.Send("{\"ifid\":\"BP_NAT_RANKLIST\",\"userid\":\"1\",\"nation\":\"" + other + "\"}");
			Assert.Equal(SystemInfo.deviceUniqueIdentifier, (string)rank["ranklist"][0]["name"]);
		}
		finally { MainScene.Stop(server); }
	}

	[Fact]
	public void ARegistrationTheServerRefusesOpensTheNationPopupAgain()
	{
		if (Isolated.Run(this)) return;
		GameServer server = MainScene.Server();
		try
		{
			// Another account already holds this device's nickname.
			OtherDevice.Send("{\"ifid\":\"BP_REQUSERID\",\"stuserid\":\"another-phone\"}");
			// The other account takes user id 1 and the nickname this device would register, so
			// its registration is refused.
			OtherDevice.Send("{\"ifid\":\"BP_REGNICKNAME\",\"userid\":\"1\",\"nation\":\"JP\",\"nickname\":\"" + SystemInfo.deviceUniqueIdentifier + "\"}");
			NewPlayer();
			// Being the second to ask, this device gets id 2; after the refusal the popup is open
			// again and the nickname stays empty in memory and in the save.
			Assert.Equal(2, BP2NetUser.Instance.uid_Server);
			Assert.True(MainScene.Shown("PopSetNickname"));
			Assert.Equal("", BP2NetUser.Instance.nickName);
			Assert.Equal("", (string)MainScene.Save()["nickName"]);
		}
		finally { MainScene.Stop(server); }
	}

	[Fact]
	public void TouchWithANicknameEntersMainOnceTheFadeEnds()
	{
		if (Isolated.Run(this)) return;
		GameServer server = MainScene.Server();
		try
		{
			NewPlayer();
			Assert.True(Social.localUser.authenticated);
			// Sign-in at the intro succeeded and the auto-login flag was saved.
			Assert.True(MainScene.Save()["bFlagAutoLoginGoogle"].AsBool);
			Host.Call("CIntroScreen.OnTouchScreen");
			// The second touch, now with a nickname, moves the carrier to START and hides the
			// prompt.
			Assert.Equal(CCarrier.STATE.START, CCarrier.Instance.State());
			Assert.False(Host.Find("UI Root/Intro(Clone)/TouchScreen").activeSelf);
			Host.Wait(0.5f);
			Assert.Equal("Intro", Application.loadedLevelName);
			// Half a second in, the scene is still Intro and the black fade is midway, with alpha
			// between 0.3 and 0.7; by 1.1 s main has loaded.
			Assert.InRange(Host.Find("UI Root/BlackFadeIn").GetComponent<TweenAlpha>().value, 0.3f, 0.7f);
			Host.Wait(0.6f);
			Assert.Equal("main", Application.loadedLevelName);
		}
		finally { MainScene.Stop(server); }
	}

	[Fact]
	public void HiddenButtons1143OpenTheMenuAndOtherOrdersDoNot()
	{
		if (Isolated.Run(this)) return;
		GameServer server = MainScene.Server();
		try
		{
			NewPlayer();
			// The buttons forward to the touch while the prompt shows; they count once it is gone.
			Host.Call("CIntroScreen.OnTouchScreen");
			foreach (string digit in new[] { "1", "4", "1", "3" }) Host.Tap("UI Root/HiddenMenu/" + digit);
			Assert.False(Host.Find("UI Root/HiddenMenu/Menu").activeSelf);
			// Restarting the intro gives the second sequence a start free of the first sequence's
			// digits.
			Host.Start("Intro");
			Host.Frames(1);
			Host.Call("CIntroScreen.OnTouchScreen");
			foreach (string digit in new[] { "1", "1", "4", "3" }) Host.Tap("UI Root/HiddenMenu/" + digit);
			Assert.True(Host.Find("UI Root/HiddenMenu/Menu").activeSelf);
		}
		finally { MainScene.Stop(server); }
	}
}
