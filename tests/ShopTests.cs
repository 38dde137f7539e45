using System;
using UnityEngine;
using Xunit;

/// <summary>The shop's gacha and the currency store, from the main menu.</summary>
public class ShopTests
{
	/// <summary>
	/// Shop widget paths are built on this prefix.
	/// </summary>
	const string Shop = "UI Root/Shop(Clone)/Window/";

	[Fact]
	public void GachaCharacterRaisesTheOnlyCharacterBelowMaxAndItsRewardDuplicateAtMaxPays100Jewels()
	{
		if (Isolated.Run(this)) return;
		GameServer server = MainScene.Server();
		try
		{
			MainScene.SavedPlayer(u =>
			{
				u.jewel = 50;
				u.characterInventory.Clear();
				// Twelve characters, with type 0 at level 9 and the rest at 10, make type 0 the
				// only one the draw can raise.
				for (int i = 0; i < 12; i++) u.characterInventory.Add(new BP2NetUser.Character { type = i, inventoryIdx = i, level = i == 0 ? 9 : 10 });
			});
			Host.Call("CMainMenu.OnClick_Shop");
			Host.Wait(1f);
			// The price label reads 30; with 50 jewels the draw leaves 20, and type 0 reaches
			// level 10.
			Assert.Equal("30", Host.Label(Shop + "Gacha_Character/PriceBox/BG_Box/LB_Price"));
			Host.Tap(Shop + "Gacha_Character");
			Host.Wait(1f);
			Assert.Equal(20, BP2NetUser.Instance.jewel);
			Assert.Equal(10, BP2NetUser.Instance.FindCharacterInInventory(0).level);
			Assert.True(MainScene.Shown("Lucky_Result"));
			Assert.Equal(10, MainScene.Save()["characterInventory"][0]["level"].AsInt);
			Assert.Equal("Lv10", Host.Label("UI Root/Lucky_Result(Clone)/Window/Char_Upgrade/Card_Current/AbilityBox/Next_Level"));

			// Yuri's reward at level 10 is Miki (typeReward 102), already at max: the code pays 100 jewels.
			Host.Tap("UI Root/Lucky_Result(Clone)/Window/Btn_Confirm");
			Host.Wait(1f);
			Assert.False(MainScene.Shown("Lucky_Result"));
			Assert.True(MainScene.Shown("PopLvupBonus"));
			Assert.Equal("x100", Host.Label("UI Root/PopLvupBonus(Clone)/Window/FrameReward/LB_Amount"));
			// The 20 left after the draw plus the 100 paid give 120, both live and saved.
			Assert.Equal(120, BP2NetUser.Instance.jewel);
			Assert.Equal(120, MainScene.Save()["jewel"].AsInt);
		}
		finally { MainScene.Stop(server); }
	}

	[Fact]
	public void GachaPetGivesTheOnlyPetNotAtMaxAtShotAndLaserOne()
	{
		if (Isolated.Run(this)) return;
		GameServer server = MainScene.Server();
		try
		{
			MainScene.SavedPlayer(u =>
			{
				u.jewel = 25;
				u.petInventory.Clear();
				for (int i = 0; i < 8; i++)
					if (i != 3) u.petInventory.Add(new BP2NetUser.Pet { type = i, inventoryIdx = i, shotLevel = 10, laserLevel = 10 });
			});
			Host.Call("CMainMenu.OnClick_Shop");
			Host.Wait(1f);
			Host.Tap(Shop + "Gacha_Pet");
			Host.Wait(1f);
			// 25 jewels less the draw leave 5, so a pet draw costs 20.
			Assert.Equal(5, BP2NetUser.Instance.jewel);
			BP2NetUser.Pet pet = BP2NetUser.Instance.FindPetInInventory(3);
			// The new pet starts at shot and laser level 1.
			Assert.Equal(1, pet.shotLevel);
			Assert.Equal(1, pet.laserLevel);
			Assert.True(MainScene.Shown("Lucky_Result"));
			Assert.Equal("Lv1", Host.Label("UI Root/Lucky_Result(Clone)/Window/Pet_Upgrade/Card_Current/WeaponBox/Next_Level"));
			Assert.Equal(5, MainScene.Save()["jewel"].AsInt);
		}
		finally { MainScene.Stop(server); }
	}

	[Fact]
	public void GachaWithoutEnoughJewelsShowsTheStoreAlertWhoseBuyOpensTheJewelStore()
	{
		if (Isolated.Run(this)) return;
		GameServer server = MainScene.Server();
		try
		{
			MainScene.SavedPlayer(u => { });
			Host.Call("CMainMenu.OnClick_Shop");
			Host.Wait(1f);
			Host.Tap(Shop + "Gacha_Character");
			Host.Wait(1f);
			// The default player's 10 jewels fall short of the 30 price, so the draw is refused,
			// and the jewels and the single character stay unchanged.
			Assert.Equal(10, BP2NetUser.Instance.jewel);
			Assert.Single(BP2NetUser.Instance.characterInventory);
			Assert.True(MainScene.Shown("Alert"));
			// The alert's OK opens the store on its jewel list, not the gold one.
			Host.Tap("UI Root/Alert(Clone)/Window/BtnOk");
			Host.Wait(1f);
			Assert.True(MainScene.Shown("Buy_pop"));
			Assert.True(Host.Find("UI Root/Buy_pop(Clone)/Window/JewelScroll").activeSelf);
			Assert.False(Host.Find("UI Root/Buy_pop(Clone)/Window/GoldScroll").activeSelf);
		}
		finally { MainScene.Stop(server); }
	}

	const string Store = "UI Root/Buy_pop(Clone)/Window/";

	[Fact]
	public void StoreGoldPackTakesJewelsAddsTheGoldAndSaves()
	{
		if (Isolated.Run(this)) return;
		GameServer server = MainScene.Server();
		try
		{
			MainScene.SavedPlayer(u => { });
			Host.Call("CTopMenu.OnClick_Gold_Btn");
			Host.Wait(1f);
			Assert.True(Host.Find(Store + "GoldScroll").activeSelf);
			Transform grid = MainScene.Grid(Store + "GoldScroll/Grid");
			// The second row costs 10 jewels, all the default player has, so the balance ends at 0
			// while gold reaches 3100.
			Assert.Equal("10", grid.GetChild(1).Find("Btn_Buy/BuyCost").GetComponent<UILabel>().text);
			MainScene.TapRow(grid, 1, "Btn_Buy");
			Host.Wait(1f);
			Assert.Equal(3100, BP2NetUser.Instance.gold);
			Assert.Equal(0, BP2NetUser.Instance.jewel);
			Assert.Equal("Your purchase is complete.", Host.Label("UI Root/Alert(Clone)/Window/Text"));
			Assert.Equal(3100, MainScene.Save()["gold"].AsInt);
			Assert.Equal(0, MainScene.Save()["jewel"].AsInt);
		}
		finally { MainScene.Stop(server); }
	}

	/// <summary>Buys the first jewel pack through the billing stand-in; answers what it printed.</summary>
	static string BuyJewels()
	{
		Host.Call("CTopMenu.OnClick_Jewelry_Btn");
		Host.Wait(1f);
		Assert.True(Host.Find(Store + "JewelScroll").activeSelf);
		string output = SettingsTests.Printed(() => MainScene.TapRow(MainScene.Grid(Store + "JewelScroll/Grid"), 0, "Btn_Buy"));
		// The connecting indicator must be shown as soon as the tap returns and hidden after 3.5
		// seconds; only the tap's own output is captured.
		Assert.True(CConnectingIndicator.Instance.bShow);
		Host.Wait(3.5f);
		Assert.False(CConnectingIndicator.Instance.bShow);
		return output;
	}

	[Fact]
	public void StoreJewelPackIsAnsweredUnpaidByTheBillingStandInAndNothingIsCredited()
	{
		if (Isolated.Run(this)) return;
		GameServer server = MainScene.Server();
		try
		{
			MainScene.SavedPlayer(u => { });
			Assert.Contains("[billing] bp_jewel_1: payment declined", BuyJewels());
			Assert.Equal(10, BP2NetUser.Instance.jewel);
			Assert.Equal(10, MainScene.Save()["jewel"].AsInt);
		}
		finally { MainScene.Stop(server); }
	}
}
