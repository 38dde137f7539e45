/*
 * Drives the management screen the way a player would, by calling handlers, tapping object paths
 * and letting simulated time pass, then checks the result in three places: the on-screen labels,
 * the in-memory BP2NetUser and the JSON that MainScene.Save returns. Each test first goes through
 * Isolated.Run, so its body runs in a fresh load context with its own empty data folder. Open gets
 * a GameServer, edits the saved player and opens a tab from the main menu. Each test hands that
 * server to MainScene.Stop in its finally block, even when an assertion fails.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The management screen's jobs, from the main menu: character and pet upgrades, the mini-pet merge,
/// spirits, the bag and slots, the guide.</summary>
public class ManagementTests
{
	/// <summary>
	/// Every path on the management screen starts from this clone under the UI root.
	/// </summary>
	const string Screen = "UI Root/Management(Clone)/";

	/// <summary>
	/// The edit runs on the saved player before the menu handler is called, so the screen is built
	/// from the edited values.
	/// </summary>
	static GameServer Open(string tab, System.Action<BP2NetUser> edit)
	{
		GameServer server = MainScene.Server();
		MainScene.SavedPlayer(edit);
		// Tab is appended to the handler name, so "Char", "Pet" and "mPet" pick different handlers
		// on CMainMenu.
		Host.Call("CMainMenu.OnClick_Handle_" + tab);
		Host.Wait(1f);
		return server;
	}

	/// <summary>From the main menu, a single play: the fighter once its opening is over.</summary>
	static CFighter Play()
	{
		// Goes to challenge mode, starts the original mode and checks that the game level has
		// loaded before touching the fighter.
		Host.Call("CMainMenu.OnClickBtnChallengeMode");
		Host.Wait(1f);
		Host.Call("CGameMode.onClick_Original");
		Host.Wait(2f);
		Assert.Equal("game", Application.loadedLevelName);
		CGameSystem.Instance.m_Fighter1P.m_bCheat = true;
		// The three seconds let the fighter's opening finish before the caller inspects it.
		Host.Wait(3f);
		return CGameSystem.Instance.m_Fighter1P;
	}

	/// <summary>
	/// A purchase takes two taps: the popup's button, then after 1.5 s the OK icon of the alert
	/// that follows it.
	/// </summary>
	static void Buy(string popupButton)
	{
		Host.Tap(popupButton);
		Host.Wait(1.5f);
		Host.Tap("UI Root/Alert(Clone)/Window/BtnOkIcon");
		Host.Wait(1.5f);
	}

	[Fact]
	public void CharacterUpgradeTakesTheGoldRaisesTheLevelAndSaves()
	{
		// Outside the fresh context this reruns the test inside it and returns true, so the outer
		// call stops here. Inside it returns false and the body runs.
		if (Isolated.Run(this)) return;
		// With 1200 gold and an upgrade price of 500, the purchase leaves 700 gold and takes
		// character 0 from level 1 to level 2.
		GameServer server = Open("Char", u => u.gold = 1200);
		try
		{
			Assert.Equal("1", Host.Label(Screen + "CharList/Grid/0/Level"));
			Assert.Equal("500", Host.Label(Screen + "CharList/Grid/0/Btn_Upgrade/Price"));
			Host.Tap(Screen + "CharList/Grid/0/Btn_Upgrade");
			Host.Wait(1.5f);
			Buy("UI Root/Upgrade_Char(Clone)/Window/03_Btn_Upgrade");
			Assert.Equal(700, BP2NetUser.Instance.gold);
			Assert.Equal(2, BP2NetUser.Instance.FindCharacterInInventory(0).level);
			// The saved JSON is checked as well as memory, so the new level must have been written
			// out.
			Assert.Equal(2, MainScene.Save()["characterInventory"][0]["level"].AsInt);
			Assert.True(MainScene.Shown("Lucky_Result"));
			Assert.Equal("2", Host.Label(Screen + "CharList/Grid/0/Level"));
		}
		finally { MainScene.Stop(server); }
	}

	[Fact]
	public void UpgradeWithoutEnoughJewelsShowsTheStoreAlertAndTakesNothing()
	{
		if (Isolated.Run(this)) return;
		// Character type 5 is added with only 2 jewels, too few for its upgrade.
		GameServer server = Open("Char", u => { u.jewel = 2; u.characterInventory.Add(new BP2NetUser.Character { type = 5, inventoryIdx = 1, level = 1 }); });
		try
		{
			Host.Tap(Screen + "CharList/Grid/5/Btn_Upgrade");
			Host.Wait(1.5f);
			Host.Tap("UI Root/Upgrade_Char(Clone)/Window/03_Btn_Upgrade");
			Host.Wait(1.5f);
			Assert.True(MainScene.Shown("Alert"));
			Assert.Equal("You don't have enough Jewels. Go to the shop for more Jewels?", Host.Label("UI Root/Alert(Clone)/Window/Text"));
			// Nothing is taken on refusal: jewels stay at 2 and the level stays at 1.
			Assert.Equal(2, BP2NetUser.Instance.jewel);
			Assert.Equal(1, BP2NetUser.Instance.FindCharacterInInventory(5).level);
			// Its BUY opens the store on jewels.
			Host.Tap("UI Root/Alert(Clone)/Window/BtnOk");
			Host.Wait(1.5f);
			Assert.True(MainScene.Shown("Buy_pop"));
		}
		finally { MainScene.Stop(server); }
	}

	[Fact]
	public void PetShotAndLaserGoUpForTheTablesGoldAndStopAtTen()
	{
		if (Isolated.Run(this)) return;
		// Shot starts one level below the cap of 10 and laser two below it.
		GameServer server = Open("Pet", u => { u.gold = 5000; u.petInventory[0].shotLevel = 9; u.petInventory[0].laserLevel = 8; });
		try
		{
			Host.Tap(Screen + "PetList/Grid/0/Btn_Upgrade");
			Host.Wait(1.5f);
			Buy("UI Root/Upgrade_Pet(Clone)/Window/02_PetBox/Btn_Shot");
			Assert.Equal(10, BP2NetUser.Instance.petInventory[0].shotLevel);
			// Shot 9 to 10 costs 1800 gold, leaving 3200.
			Assert.Equal(5000 - 1800, BP2NetUser.Instance.gold);
			Host.Wait(1.5f);
			Host.Tap(Screen + "PetList/Grid/0/Btn_Upgrade");
			Host.Wait(1.5f);
			Buy("UI Root/Upgrade_Pet(Clone)/Window/02_PetBox/Btn_Laser");
			Assert.Equal(9, BP2NetUser.Instance.petInventory[0].laserLevel);
			// Laser 8 to 9 costs 1600 more: 5000 - 1800 - 1600 = 1600 gold, read from the save.
			Assert.Equal(5000 - 1800 - 1600, MainScene.Save()["gold"].AsInt);
			Host.Wait(1.5f);
			Host.Tap(Screen + "PetList/Grid/0/Btn_Upgrade");
			Host.Wait(1.5f);
			// At level 10 the shot button is disabled.
			Assert.False(Host.Find("UI Root/Upgrade_Pet(Clone)/Window/02_PetBox/Btn_Shot").GetComponent<UIButton>().enabled);
			// Tapping the disabled button changes nothing and raises no alert.
			Host.Tap("UI Root/Upgrade_Pet(Clone)/Window/02_PetBox/Btn_Shot");
			Host.Wait(1.5f);
			Assert.Equal(10, BP2NetUser.Instance.petInventory[0].shotLevel);
			Assert.False(MainScene.Shown("Alert"));
		}
		finally { MainScene.Stop(server); }
	}

	[Fact]
	public void MiniPetMergeSortsThenAbsorbsTheMaterialsForTheTablesGold()
	{
		if (Isolated.Run(this)) return;
		// Three mini-pets of different types and levels are added: Robin at level 1 (type 0), Kio
		// at level 3 (type 3), Buri at level 2 (type 1).
		GameServer server = Open("mPet", u =>
		{
			u.gold = 1000;
			u.miniPetInventory.Add(new BP2NetUser.MiniPet { idx = 1, type = 0, level = 1 });
			u.miniPetInventory.Add(new BP2NetUser.MiniPet { idx = 2, type = 3, level = 3 });
			u.miniPetInventory.Add(new BP2NetUser.MiniPet { idx = 3, type = 1, level = 2 });
		});
		try
		{
			Host.Call("CManagement.OnClick_mPetUpgrade");
			Host.Wait(1.5f);
			string view = "UI Root/Upgrade_mPet(Clone)/Window/AnchorTop/View_MiniPet/";
			Transform grid = MainScene.Grid("UI Root/Upgrade_mPet(Clone)/Window/Scroll/Grid");
			// Reads the grid's row names in child order, so a re-sort shows up as a new string.
			System.Func<string> order = () => string.Join(",", grid.Cast<Transform>().Select(t => t.Find("Name").GetComponent<UILabel>().text));
			Host.Tap(view + "Btn_SortName");
			// The name sort places them Robin, Kio, Buri.
			Assert.Equal("Robin,Kio,Buri", order());
			Host.Tap(view + "Btn_SortLevel");
			// The level sort places them highest first: Kio (3), Buri (2), Robin (1).
			Assert.Equal("Kio,Buri,Robin", order());

			// The first row tapped becomes the merge target. After the level sort Robin is row 2,
			// and rows 0 and 1 become the materials.
			MainScene.TapRow(grid, 2);	// Robin, the target
			MainScene.TapRow(grid, 0);
			MainScene.TapRow(grid, 1);
			Assert.Equal("400", Host.Label("UI Root/Upgrade_mPet(Clone)/Window/AnchorTop/Btn_Upgrade/Box/Price"));
			Host.Tap("UI Root/Upgrade_mPet(Clone)/Window/AnchorTop/Btn_Upgrade");
			Host.Wait(4f);
			// 1000 gold less the price of 400 leaves 600.
			Assert.Equal(600, BP2NetUser.Instance.gold);
			// Single asserts that both materials were absorbed and only Robin, still idx 1,
			// remains.
			BP2NetUser.MiniPet robin = BP2NetUser.Instance.miniPetInventory.Single();
			Assert.Equal(1, robin.idx);
			Assert.Equal(62 + 35, robin.point);
			Assert.True(MainScene.Shown("MiniPet_Upgrade_Success"));
			Assert.Equal(1, MainScene.Save()["miniPetInventory"].Count);
		}
		finally { MainScene.Stop(server); }
	}

	[Fact]
	public void AMergeThatReachesTheTopLevelStopsThereAndShowsTheSuccess()
	{
		if (Isolated.Run(this)) return;
		GameServer server = Open("mPet", u =>
		{
			u.gold = 5000;
			// The target starts at level 8 with 8000 points, and the material adds 100 points.
			u.miniPetInventory.Add(new BP2NetUser.MiniPet { idx = 1, type = 0, level = 8, point = 8000 });
			u.miniPetInventory.Add(new BP2NetUser.MiniPet { idx = 2, type = 0, level = 1, point = 100 });
		});
		try
		{
			Host.Call("CManagement.OnClick_mPetUpgrade");
			Host.Wait(1.5f);
			Transform grid = MainScene.Grid("UI Root/Upgrade_mPet(Clone)/Window/Scroll/Grid");
			MainScene.TapRow(grid, 0);
			MainScene.TapRow(grid, 1);
			// The price label shows thousands separators, and the merge costs 1600: 5000 - 1600 =
			// 3400.
			Assert.Equal("1,600", Host.Label("UI Root/Upgrade_mPet(Clone)/Window/AnchorTop/Btn_Upgrade/Box/Price"));
			Host.Tap("UI Root/Upgrade_mPet(Clone)/Window/AnchorTop/Btn_Upgrade");
			Host.Wait(4f);
			BP2NetUser.MiniPet top = BP2NetUser.Instance.miniPetInventory.Single();
			// The merge ends at level 9 and the success popup still shows.
			Assert.Equal(9, top.level);
			Assert.Equal(3400, BP2NetUser.Instance.gold);
			Assert.True(MainScene.Shown("MiniPet_Upgrade_Success"));
		}
		finally { MainScene.Stop(server); }
	}

	[Fact]
	public void SpiritsMountUpToFourOnTheCurrentPetAndAreSaved()
	{
		if (Isolated.Run(this)) return;
		// Five spirits of types 0 to 4 are added, one more than the slots hold.
		GameServer server = Open("Pet", u => { for (int i = 0; i < 5; i++) u.spiritInventory.Add(new BP2NetUser.Spirit { type = i }); });
		try
		{
			Host.Call("CManagement.OnClick_Spirit");
			Host.Wait(1.5f);
			Transform grid = MainScene.Grid("UI Root/SetSpirit(Clone)/Window/Scroll/Grid");
			// Tapping from row 4 down to row 0 mounts types 4, 3, 2 and 1. The fifth tap, type 0,
			// is refused.
			for (int i = 4; i >= 0; i--) MainScene.TapRow(grid, i, "Btn");
			Assert.Equal(new[] { 4, 3, 2, 1 }, BP2NetUser.Instance.currentPetInfo().spiritSlot);
			// Quotes and spaces are stripped, so the check does not depend on how the JSON writer
			// quotes or spaces the numbers.
			Assert.Equal("[4,3,2,1]", MainScene.Save()["petInventory"][0]["spiritSlot"].ToString().Replace("\"", "").Replace(" ", ""));
			Host.Wait(1.5f);
			// The refused fifth tap leaves this alert.
			Assert.Equal("No more spirits can be set.", Host.Label("UI Root/Alert(Clone)/Window/Text"));
		}
		finally { MainScene.Stop(server); }
	}

	[Fact]
	public void BagExpandsForTheNextBagsJewelsAndTheSlotOfferedIsTheSlotBought()
	{
		if (Isolated.Run(this)) return;
		// Jewels pay for the bag. Gold pays for the first locked slot.
		GameServer server = Open("mPet", u => { u.jewel = 100; u.gold = 6000; });
		try
		{
			Assert.Equal("0/20", Host.Label(Screen + "mPetList/Count"));
			Host.Call("CManagement.OnClick_mPetExtension");
			Host.Wait(1.5f);
			Host.Tap("UI Root/PopMpetBoxUpgrade(Clone)/Window/BtnOK");
			Host.Wait(1.5f);
			// The bag takes the mini-pet cap from 20 to 30 and costs 15 jewels: 100 - 15 = 85.
			Assert.Equal(30, BP2NetUser.Instance.cntMaxInvenMPet);
			Assert.Equal(85, MainScene.Save()["jewel"].AsInt);
			Assert.Equal("0/30", Host.Label(Screen + "mPetList/Count"));

			// Whichever locked slot is tapped, the next locked one is offered at its price, and bought.
			Assert.True(Host.Find(Screen + "mPetList/MiniPetBG/Btn_MiniPet_Slot2/Lock").activeSelf);
			// Slot 3 is tapped while slot 2 is still locked, yet slot 2 is what is offered and
			// bought.
			Host.Tap(Screen + "mPetList/MiniPetBG/Btn_MiniPet_Slot3");
			Host.Wait(1.5f);
			Assert.Equal("5,000", Host.Label("UI Root/Buy_mPetSlot(Clone)/Window/Btn_Buy/Price"));
			Host.Tap("UI Root/Buy_mPetSlot(Clone)/Window/Btn_Buy");
			Host.Wait(1.5f);
			// Slot 2 costs 5000 gold: 6000 - 5000 = 1000.
			Assert.Equal(1000, BP2NetUser.Instance.gold);
			// Index 1 is slot 2. Index 2, slot 3, stays locked.
			Assert.True(MainScene.Save()["minipetslotunlock"][1].AsBool);
			Assert.False(MainScene.Save()["minipetslotunlock"][2].AsBool);
			Assert.False(Host.Find(Screen + "mPetList/MiniPetBG/Btn_MiniPet_Slot2/Lock").activeSelf);
			Host.Tap("UI Root/Alert(Clone)/Window/BtnOkIcon");
			Host.Wait(1.5f);
			// Slot 4 is tapped now, and slot 3 is offered instead at 30 jewels: 85 - 30 = 55.
			Host.Tap(Screen + "mPetList/MiniPetBG/Btn_MiniPet_Slot4");
			Host.Wait(1.5f);
			Assert.Equal("30", Host.Label("UI Root/Buy_mPetSlot(Clone)/Window/Btn_Buy/Price"));
			Host.Tap("UI Root/Buy_mPetSlot(Clone)/Window/Btn_Buy");
			Host.Wait(1.5f);
			Assert.Equal(55, BP2NetUser.Instance.jewel);
			Assert.Equal(new[] { true, true, true, false }, BP2NetUser.Instance.minipetslotunlock);
		}
		finally { MainScene.Stop(server); }
	}

	[Fact]
	public void ABagSoldForGoldTakesGoldAndTheTopBagsCloseKeepsTheBag()
	{
		if (Isolated.Run(this)) return;
		GameServer server = Open("mPet", u => { u.jewel = 100; u.gold = 6000; });
		try
		{
			// Changes the first bag in the loaded market table to a gold price, so the same
			// purchase now charges gold.
			BP2Net.Instance.tblMarket["Bags"][0]["typeBuy"].AsInt = (int)CBuyManager.BUYTYPE.GOLD;
			Host.Call("CManagement.OnClick_mPetExtension");
			Host.Wait(1.5f);
			Host.Tap("UI Root/PopMpetBoxUpgrade(Clone)/Window/BtnOK");
			Host.Wait(1.5f);
			Assert.Equal(30, BP2NetUser.Instance.cntMaxInvenMPet);
			// The bag costs 15 gold: 6000 - 15 = 5985. Jewels stay at 100.
			Assert.Equal(5985, BP2NetUser.Instance.gold);
			Assert.Equal(100, MainScene.Save()["jewel"].AsInt);

			// With the cap set to 70 the popup offers no bag, and its button reads Close.
			BP2NetUser.Instance.cntMaxInvenMPet = 70;
			Host.Call("CManagement.OnClick_mPetExtension");
			Host.Wait(1.5f);
			Assert.Equal("Close", Host.Label("UI Root/PopMpetBoxUpgrade(Clone)/Window/BtnOK/Title"));
			Host.Tap("UI Root/PopMpetBoxUpgrade(Clone)/Window/BtnOK");
			Host.Wait(1.5f);
			// Close only shuts the popup. The cap stays at 70.
			Assert.False(MainScene.Shown("PopMpetBoxUpgrade"));
			Assert.Equal(70, BP2NetUser.Instance.cntMaxInvenMPet);
		}
		finally { MainScene.Stop(server); }
	}

	[Fact]
	public void ChosenCharacterPetAndMiniPetFlyAndTheMainMenuShowsThem()
	{
		if (Isolated.Run(this)) return;
		GameServer server = Open("Char", u =>
		{
			u.bFlagTutoGameMode = true;
			u.characterInventory.Add(new BP2NetUser.Character { type = 1, inventoryIdx = 1, level = 2 });
			u.petInventory.Add(new BP2NetUser.Pet { type = 1, inventoryIdx = 1, level = 1, shotLevel = 1, laserLevel = 1 });
			u.miniPetInventory.Add(new BP2NetUser.MiniPet { idx = 5, type = 0, level = 1 });
		});
		try
		{
			Assert.True(Host.Find(Screen + "CharList/Grid/0/Checkmark").activeSelf);
			// Tapping a row selects it at once, with no wait. The save records the choice, and the
			// checkmark moves from row 0 to row 1.
			Host.Tap(Screen + "CharList/Grid/1");
			Assert.Equal(1, MainScene.Save()["currentCharacter"].AsInt);
			Assert.False(Host.Find(Screen + "CharList/Grid/0/Checkmark").activeSelf);
			Assert.True(Host.Find(Screen + "CharList/Grid/1/Checkmark").activeSelf);
			Host.Call("CManagement.OnClick_PetTab");
			Host.Tap(Screen + "PetList/Grid/1");
			Assert.Equal(1, MainScene.Save()["currentPet"].AsInt);
			// Choosing pet 1 swaps the sprite shown for the fighter.
			Assert.Equal("L_burusi_1", Host.Find(Screen + "Fighter").GetComponent<UISprite>().spriteName);
			Host.Call("CManagement.OnClick_mPetTab");
			Host.Tap(Screen + "mPetList/Grid/5");
			// Choosing mini-pet idx 5 puts it in the first slot, and slot 1 shows its type-0 name,
			// Robin.
			Assert.Equal(5, MainScene.Save()["currentMiniPet"][0].AsInt);
			Assert.Equal("Robin", Host.Label(Screen + "mPetList/MiniPetBG/Btn_MiniPet_Slot1/Name"));
			Host.Call("CManagement.OnClick_Back");
			Host.Wait(1f);
			Assert.Equal("Miki", Host.Label("UI Root/MainMenu(Clone)/CharName"));
			Assert.Equal("Burusi", Host.Label("UI Root/MainMenu(Clone)/PetName"));
			Assert.Equal("Robin", Host.Label("UI Root/MainMenu(Clone)/MiniPetBG/Btn_MiniPet_Slot1/Name"));

			// The real game then builds fighters from those choices: Miki, Burusi and a single
			// Robin.
			CFighter fighter = Play();
			CPlayerData p1 = CGameData.Instance.m_1P;
			Assert.Equal(1, p1.m_nCharacterIndex);
			Assert.Equal(1, (int)p1.m_CurrentPet.m_nPetIndex);
			Assert.IsType<CMiki>(fighter.m_Character);
			Assert.IsType<CBurusi>(fighter.m_Pet);
			Assert.IsType<CRobin>(fighter.m_MiniPetList.Single());
		}
		finally { MainScene.Stop(server); }
	}

	[Fact]
	public void AMiniPetGoesIntoTheFirstOpenEmptySlotOnceAndATakenOutOneStaysHome()
	{
		if (Isolated.Run(this)) return;
		GameServer server = Open("mPet", u =>
		{
			u.bFlagTutoGameMode = true;
			// Slots 2 and 3 are unlocked, and slot 1 already holds mini-pet 5.
			u.minipetslotunlock[1] = u.minipetslotunlock[2] = true;
			u.miniPetInventory.Add(new BP2NetUser.MiniPet { idx = 5, type = 0, level = 1 });
			u.miniPetInventory.Add(new BP2NetUser.MiniPet { idx = 6, type = 3, level = 1 });
			u.currentMiniPet[0] = 5;
		});
		try
		{
			string slots = Screen + "mPetList/MiniPetBG/Btn_MiniPet_Slot";
			Host.Tap(Screen + "mPetList/Grid/6");
			// The second tap on mini-pet 6 does not add it again: it stays only in slot 2.
			Host.Tap(Screen + "mPetList/Grid/6");
			// int.MaxValue marks an empty slot. The first open empty slot was index 1.
			Assert.Equal(new[] { 5, 6, int.MaxValue, int.MaxValue }, BP2NetUser.Instance.currentMiniPet);
			// Tapping a filled slot empties it at once, with no info popup.
			Host.Tap(slots + "1");
			Assert.Equal(int.MaxValue, MainScene.Save()["currentMiniPet"][0].AsInt);
			Assert.False(Host.Find(slots + "1/Name").activeSelf);
			Assert.False(MainScene.Shown("Info_mPet_Slot"));
			// Tapping the same slot again, now empty, opens the slot info popup.
			Host.Tap(slots + "1");
			Host.Wait(1f);
			Assert.True(MainScene.Shown("Info_mPet_Slot"));
			Host.Key(KeyCode.Escape);
			Host.Call("CManagement.OnClick_Back");
			Host.Wait(1f);
			// Only Kio, type 3, is carried into the game. Robin, taken out of its slot, stays
			// home.
			Assert.IsType<CKio>(Play().m_MiniPetList.Single());
		}
		finally { MainScene.Stop(server); }
	}

	[Fact]
	public void GuideListsEveryMiniPetOfTheTable()
	{
		if (Isolated.Run(this)) return;
		GameServer server = Open("mPet", u => { });
		try
		{
			Host.Call("CManagement.OnClick_mPetGuide");
			Host.Wait(1.5f);
			Transform grid = MainScene.Grid("UI Root/mPet_Guide(Clone)/Window/Scroll/Grid");
			// The guide has one row per entry of the loaded MiniPets table.
			Assert.Equal(BP2Net.Instance.tblMiniPet["MiniPets"].Count, grid.childCount);
			Assert.Equal("Robin", grid.GetChild(0).Find("Name").GetComponent<UILabel>().text);
			Assert.Equal("robin_1", grid.GetChild(0).Find("mPet_Img").GetComponent<UISprite>().spriteName);
		}
		finally { MainScene.Stop(server); }
	}
}
