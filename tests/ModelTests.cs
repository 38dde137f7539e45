/*
 * Checks the user model without any scene: a save written by one BP2NetUser is read back whole by
 * a new instance, and a single-mode purchase the player cannot afford answers an error and leaves
 * the user unchanged.
 */
using System;
using SolteZo;
using Xunit;

public class ModelTests
{
	[Fact]
	public void SavedUserLoadsTheSameInAFreshStart()
	{
		if (Isolated.Run(this)) return;
		CAES256.Init("YOUR_CRYPTION_KEY");	// what the intro scene's onAwake gives the framework
		BP2NetUser user = BP2NetUser.Instance;
		user.Init();
		user.gold = 1234;
		user.nickName = "pilot";
		user.volumeBgm = 0.5f;
		user.timeAttendance = new DateTime(2024, 5, 6, 7, 8, 9);
		user.AddNewMiniPet(3);
		user.currentMiniPet[0] = user.miniPetInventory[0].idx;
		// Spirit slot 1 of the first pet is set to 2; the others stay -1, the empty value the
		// round trip must keep.
		user.petInventory[0].spiritSlot[1] = 2;
		user.SaveGameData();

		// A new instance rather than Instance, so every value below must come from the save file
		// that Init reads.
		BP2NetUser fresh = new BP2NetUser();
		fresh.Init();
		Assert.Equal(user.strUID_Client, fresh.strUID_Client);
		Assert.Equal(1234, fresh.gold);
		Assert.Equal("pilot", fresh.nickName);
		// Language was never set, so it must come back as null, not as the device language.
		Assert.Null(fresh.Language);
		Assert.Equal(0.5f, fresh.volumeBgm);
		Assert.Equal(user.timeAttendance, fresh.timeAttendance);
		Assert.Equal(3, fresh.FindMiniPetInInventory(fresh.currentMiniPet[0]).type);
		Assert.Equal(new[] { -1, 2, -1, -1 }, fresh.petInventory[0].spiritSlot);
		Assert.Equal(user.itemInventory.Count, fresh.itemInventory.Count);
	}

	[Fact]
	public void PurchaseWithoutEnoughGoldAnswersTheErrorAndChangesNothing()
	{
		if (Isolated.Run(this)) return;
		CAES256.Init("YOUR_CRYPTION_KEY");
		BP2NetUser.Instance.Init();
		bool loaded = false;
		// Loads the single-mode tables; the callback reports whether that succeeded.
		BP2Net.Instance.InitializeSingleMode(ok => loaded = ok);
		Assert.True(loaded);
		int gold = BP2NetUser.Instance.gold;
		// Precondition: a new user's gold is below the price of unlocking mini-pet slot 1.
		Assert.True(gold < BP2Net.Instance.baseData["static_tbl_minipet_unlockslotdata"][1]["buyValue"].AsInt);

		int ret = 0;
		BP2Net.Instance.UnlockMiniPetSlot(code => ret = code);
		// The failure comes back as NOT_ENOUGH_GOLD through the callback; gold and the slot's lock
		// stay as they were.
		Assert.Equal((int)BP2Net.ERRORCODE.NOT_ENOUGH_GOLD, ret);
		Assert.Equal(gold, BP2NetUser.Instance.gold);
		Assert.False(BP2NetUser.Instance.minipetslotunlock[1]);
	}
}
