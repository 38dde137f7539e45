/*
 * Tests the game mode screen reached from the main menu, each against a GameServer from
 * MainScene.Server that the finally block always stops, after MainScene.SavedPlayer has seeded the
 * player's save. OpenGameMode opens the screen and asserts it is shown, Item builds the path of a
 * boost slot, and Locked reads a mode's Lock child; ClearTheLastStage plays a whole run through to
 * main's result. Most tests check both the in-memory BP2NetUser.Instance and what MainScene.Save
 * returns, so a value that changes on screen but is never written fails them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Game mode select, boost items and the loading scene, from the main menu's challenge button;
/// the last stage cleared opens the next difficulty.</summary>
public class GameModeTests
{
	/// <summary>
	/// Path prefix ending in a slash, so that Mode + "02_Single/..." gives a full child path.
	/// </summary>
	const string Mode = "UI Root/GameMode(Clone)/";

	/// <summary>
	/// One second of simulated time after the click lets the screen come up before the assert.
	/// </summary>
	static void OpenGameMode()
	{
		Host.Call("CMainMenu.OnClickBtnChallengeMode");
		Host.Wait(1f);
		Assert.True(Host.Find(Mode).activeInHierarchy);
	}

	/// <summary>
	/// For example Item(2) gives "UI Root/GameMode(Clone)/02_Single/Items/Item2".
	/// </summary>
	static string Item(int i) { return Mode + "02_Single/Items/Item" + i; }

	[Fact]
	public void OriginalWithABoostTakesOneLarvaAndTheLoadingSceneFillsPlayerOneFromTheSaveThenLoadsTheGame()
	{
		if (Isolated.Run(this)) return;
		GameServer server = MainScene.Server();
		try
		{
			// Seeds player level 3, a type-2 character at level 4 as current, and mini pet idx 7
			// (type 5, level 3) in the first mini pet slot; the loading scene checks below read
			// these back.
			MainScene.SavedPlayer(u =>
			{
				u.level = 3;
				u.characterInventory.Add(new BP2NetUser.Character { type = 2, inventoryIdx = 2, level = 4 });
				u.currentCharacter = 2;
				u.miniPetInventory.Add(new BP2NetUser.MiniPet { idx = 7, type = 5, level = 3 });
				u.currentMiniPet[0] = 7;
			});
			OpenGameMode();
			// The Count labels read x 1, x 2 and x 3 for Original, Maniac and God; Original's x 1
			// matches the one larva its start takes below, 6 to 5.
			Assert.Equal("x 1", Host.Label(Mode + "02_Single/Mode_Original/Box/Count"));
			Assert.Equal("x 2", Host.Label(Mode + "02_Single/Mode_Maniac/Box/Count"));
			Assert.Equal("x 3", Host.Label(Mode + "02_Single/Mode_God/Box/Count"));
			Assert.True(Host.Find(Mode + "02_Single/Mode_Maniac/Lock").activeSelf);
			Assert.True(Host.Find(Mode + "02_Single/Mode_God/Lock").activeSelf);
			// Maniac is still locked, so this click must leave the larva at 6.
			Host.Call("CGameMode.onClick_Maniac");
			Assert.Equal(6, BP2NetUser.Instance.larva);

			// The first visit shows the help; a tap closes it for good.
			Host.Tap(Mode + "GameModeOverlayHelp(Clone)");
			Host.Frames(1);
			Assert.Null(Host.Find(Mode + "GameModeOverlayHelp(Clone)"));
			Assert.True(MainScene.Save()["bFlagTutoGameMode"].AsBool);

			Assert.Equal("1", Host.Label(Item(2) + "/NameBG/LblName"));
			Host.Tap(Item(2));
			// Picking the boost lowers the shown stock from 1 to 0 at once, while the saved amount
			// is checked only after the start below.
			Assert.Equal("0", Host.Label(Item(2) + "/NameBG/LblName"));
			Assert.Equal(new[] { 2 }, BP2NetUser.Instance.currentItem.ToArray());

			Host.Call("CGameMode.onClick_Original");
			Assert.Equal(5, BP2NetUser.Instance.larva);
			// Original runs at map difficulty 0.
			Assert.Equal(0, CCarrier.Instance.mapDifficulty);
			Host.Wait(0.55f);
			Assert.Equal("loading", Application.loadedLevelName);
			Assert.Equal(CCarrier.STATE.INGAME_SINGLE_PLAY, CCarrier.Instance.State());
			// The boost's saved stock drops to 0 and the larva to 5 by the time the loading scene
			// is up.
			Assert.Equal(0, MainScene.Save()["itemInventory"][1]["amount"].AsInt);
			Assert.Equal(5, MainScene.Save()["larva"].AsInt);

			Host.Frames(2);
			string tip = Host.Find("UI Root/Loading(Clone)/m_lblLoadingTip").GetComponent<UILabel>().text;
			// The tip must be one of the 22 language texts numbered 291 to 312.
			Assert.Contains(tip, Enumerable.Range(291, 22).Select(i => BP2Net.Instance.GetLangText(i)));
			Assert.Matches("^background[0-4]$", Host.Find("UI Root/Loading(Clone)/m_txtBackground").GetComponent<UITexture>().mainTexture.name);
			CPlayerData p1 = Singleton<CGameData>.Instance.m_1P;
			Assert.Equal(2, p1.m_nCharacterIndex);
			Assert.Equal(4, p1.m_nCharacterLevel);
			Assert.Equal(0, (int)p1.m_CurrentPet.m_nPetIndex);
			Assert.Equal(3, p1.m_nFighterLevel);
			Assert.Equal(5, (int)p1.m_MiniPet[0].m_nMiniPetIndex);
			// The saved mini pet level 3 arrives as 2 here, while character level 4 and player
			// level 3 stay as saved.
			Assert.Equal(2, (int)p1.m_MiniPet[0].m_nMiniPetLevel);
			Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Singleton<CGameData>.Instance.m_nStageSequence);
			Host.Wait(1f);
			Assert.Equal("game", Application.loadedLevelName);
		}
		finally { MainScene.Stop(server); }
	}

	[Fact]
	public void ABoostPickedAndLeftBehindIsNotSpentByTheNextStart()
	{
		if (Isolated.Run(this)) return;
		GameServer server = MainScene.Server();
		try
		{
			MainScene.SavedPlayer(u => { u.bFlagTutoGameMode = true; });
			OpenGameMode();
			Host.Tap(Item(2));
			Assert.Equal(new[] { 2 }, BP2NetUser.Instance.currentItem.ToArray());
			// Going back to main with a boost picked, then reopening, shows the stock as 1 again;
			// after the next start the saved amount must still be 1.
			Host.Call("CGameMode.OnClickBackToMain");
			Host.Wait(1f);
			OpenGameMode();
			Assert.Equal("1", Host.Label(Item(2) + "/NameBG/LblName"));
			Host.Call("CGameMode.onClick_Original");
			Host.Wait(0.55f);
			Assert.Equal("loading", Application.loadedLevelName);
			Assert.Equal(1, MainScene.Save()["itemInventory"][1]["amount"].AsInt);
		}
		finally { MainScene.Stop(server); }
	}

	[Fact]
	public void TheFourBoostsTakeEffectInThePlayTheyStart()
	{
		if (Isolated.Run(this)) return;
		GameServer server = MainScene.Server();
		try
		{
			MainScene.SavedPlayer(u => u.bFlagTutoGameMode = true);
			OpenGameMode();
			// Taps the first four slots, picking all four boosts.
			for (int i = 1; i <= 4; i++) Host.Tap(Item(i));
			Host.Call("CGameMode.onClick_Original");
			while (Application.loadedLevelName != "game") Host.Frames(1);
			Host.Frames(1);
			CFighter fighter = CGameSystem.Instance.m_Fighter1P;
			fighter.m_bCheat = true;
			Host.Wait(3f);

			// Power Up, Bomb Plus, Magnet, then the Shield takes one bullet and the next costs the life.
			Assert.Equal(BP2NetUser.Instance.FindPetInInventory(BP2NetUser.Instance.currentPet).shotLevel + 1, (int)fighter.m_PlayerData.m_CurrentPet.m_nPetShotLevel);
			Assert.Equal("2", Host.Label("GameUI/1P/Bomb"));
			Assert.True(fighter.IsMagnetic());
			StageTests.ShootAtFighter(fighter);
			Assert.True(fighter.m_bAlive);
			// The Shield takes the first hit: the fighter stays alive with one life.
			Assert.Equal(1, fighter.m_nLife);
			Host.Wait(1f);
			Assert.False(fighter.m_Shield.gameObject.activeSelf);
			StageTests.ShootAtFighter(fighter);
			// After a second, with the shield gone, the next hit costs the last life.
			Assert.False(fighter.m_bAlive);
			Assert.Equal(0, fighter.m_nLife);
			Assert.Empty(Engine.Exceptions);
		}
		finally { MainScene.Stop(server); }
	}

	[Fact]
	public void OriginalWithoutLarvaShowsTheStoreAlertWhoseBuyOpensTheLarvaStore()
	{
		if (Isolated.Run(this)) return;
		GameServer server = MainScene.Server();
		try
		{
			// Zero larva, and nextLocalLarvaDateTime an hour after now, so that time is not
			// reached while the test runs.
			MainScene.SavedPlayer(u => { u.larva = 0; u.bFlagTutoGameMode = true; u.nextLocalLarvaDateTime = DateTime.Now.AddHours(1); });
			OpenGameMode();
			Host.Call("CGameMode.onClick_Original");
			Host.Wait(1.5f);
			// Without larva the start does not happen: the scene stays main, the Blink child is
			// off and an Alert is shown.
			Assert.Equal("main", Application.loadedLevelName);
			Assert.False(Host.Find(Mode + "02_Single/Mode_Original/Blink").activeSelf);
			Assert.True(MainScene.Shown("Alert"));
			Host.Tap("UI Root/Alert(Clone)/Window/BtnOk");
			Host.Wait(1.5f);
			Assert.True(MainScene.Shown("Buy_pop"));
			Assert.True(Host.Find("UI Root/Buy_pop(Clone)/Window/LarvaScroll").activeSelf);
			// Opening the store buys nothing: the larva stays at 0.
			Assert.Equal(0, BP2NetUser.Instance.larva);
		}
		finally { MainScene.Stop(server); }
	}

	[Fact]
	public void BoostWithNoneInStockIsBoughtWithGoldAndSaved()
	{
		if (Isolated.Run(this)) return;
		GameServer server = MainScene.Server();
		try
		{
			// With the first boost's stock at 0 the slot shows its price, 300, and the buy-type
			// image instead of a count.
			MainScene.SavedPlayer(u => { u.itemInventory[0].amount = 0; u.bFlagTutoGameMode = true; });
			OpenGameMode();
			Assert.Equal("300", Host.Label(Item(1) + "/NameBG/LblName"));
			Assert.True(Host.Find(Item(1) + "/NameBG/ImgBuyType").activeSelf);
			Host.Tap(Item(1));
			// Tapping spends the price; gold reaching 700 after 300 means the seeded save held
			// 1000, and the bought boost is picked at once.
			Assert.Equal(700, BP2NetUser.Instance.gold);
			Assert.Equal(1, BP2NetUser.Instance.itemInventory[0].amount);
			Assert.Equal(new[] { 1 }, BP2NetUser.Instance.currentItem.ToArray());
			Assert.Equal(700, MainScene.Save()["gold"].AsInt);
			Assert.Equal(1, MainScene.Save()["itemInventory"][0]["amount"].AsInt);
		}
		finally { MainScene.Stop(server); }
	}

	[Fact]
	public void FullMiniPetInventoryWarnsOnceThenTheGameStarts()
	{
		if (Isolated.Run(this)) return;
		GameServer server = MainScene.Server();
		try
		{
			MainScene.SavedPlayer(u =>
			{
				u.bFlagTutoGameMode = true;
				// Fills the mini pet inventory to exactly cntMaxInvenMPet entries.
				for (int i = 0; i < u.cntMaxInvenMPet; i++) u.miniPetInventory.Add(new BP2NetUser.MiniPet { idx = i + 1, type = 1, level = 1 });
			});
			OpenGameMode();
			Host.Call("CGameMode.onClick_Original");
			Host.Wait(1.5f);
			// The first start takes no larva, shows the alert titled with language text 282 and
			// sets bFlagCheckInventoryMPet.
			Assert.Equal(6, BP2NetUser.Instance.larva);
			Assert.Equal(BP2Net.Instance.GetLangText(282), Host.Label("UI Root/Alert(Clone)/Window/BG/TitleBG/Title"));
			Assert.True(BP2NetUser.Instance.bFlagCheckInventoryMPet);
			Host.Tap("UI Root/Alert(Clone)/Window/BtnOk");
			Host.Wait(1f);
			Host.Call("CGameMode.onClick_Original");
			// With the flag set, the second start goes ahead and takes one larva.
			Assert.Equal(5, BP2NetUser.Instance.larva);
			Host.Wait(0.55f);
			Assert.Equal("loading", Application.loadedLevelName);
		}
		finally { MainScene.Stop(server); }
	}

	/// <summary>Plays the mode, goes on to stage 5 (the rounds before it as their bosses' clears start them), kills its
	/// boss, then the fighter's last life lost; from main's result (and the levels it gives) on to GameMode.</summary>
	static void ClearTheLastStage(string mode)
	{
		Host.Call("CGameMode." + mode);
		Host.Wait(3f);
		Assert.Equal("game", Application.loadedLevelName);
		CGameSystem.Instance.m_Fighter1P.m_bCheat = true;
		CGround ground = CGameSystem.Instance.m_Ground;
		// Four calls to Next(false) step the ground on four times, from the first round to the
		// fifth.
		for (int i = 0; i < 4; i++) ground.Next(false);
		ground.m_GroundData[ground.m_nMainLayer].m_fRealPos = 1740f;
		Host.Wait(2f);
		Assert.Equal("st05_boss_f(Clone)", ground.m_Boss.name);
		// Sends damage equal to the boss's whole health, with the user as the source.
		CUtil.SendDamage(ground.m_Boss.m_Collider, ground.m_Boss.m_nHealth, CFighter.PLAYER_TYPE.USER);
		Host.Frames(2);
		Host.Call("CFighter.Die");
		Host.Wait(8f);
		Host.Call("C1P_ResultPop.onClick_Again");
		Host.Wait(1f);
		// Confirms each Level_Up popup in turn until none is shown.
		while (MainScene.Shown("Level_Up"))
		{
			Host.Call("CLevelUp.onClick_Confirm");
			Host.Wait(1f);
		}
	}

	/// <summary>
	/// A mode counts as locked while its Lock child is active.
	/// </summary>
	static bool Locked(string mode) { return Host.Find(Mode + "02_Single/Mode_" + mode + "/Lock").activeSelf; }

	[Fact]
	public void TheLastStageClearedInOriginalOpensManiacAndInManiacGodForGood()
	{
		if (Isolated.Run(this)) return;
		GameServer server = MainScene.Server();
		try
		{
			MainScene.SavedPlayer(u => u.bFlagTutoGameMode = true);
			OpenGameMode();
			ClearTheLastStage("onClick_Original");
			Assert.False(Locked("Maniac"));
			Assert.True(Locked("God"));

			// The next start reads it from the save; Maniac's last stage opens God.
			MainScene.SavedPlayer(u => { });
			OpenGameMode();
			Assert.False(Locked("Maniac"));
			ClearTheLastStage("onClick_Maniac");
			Assert.False(Locked("God"));
			// God's unlock must also reach the save, not just the screen.
			Assert.True(MainScene.Save()["bFlagOpenGod"].AsBool);
		}
		finally { MainScene.Stop(server); }
	}
}
