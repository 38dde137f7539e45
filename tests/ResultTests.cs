using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Game over and the result: the new best score, the level up, the best-score share.</summary>
public class ResultTests
{
	const string Result = "UI Root/1P_Result_pop(Clone)/";
	const string Best = "UI Root/BestScore_pop(Clone)/Window/Anchor_Center/";

	/// <summary>A single play from the main menu's challenge button and GameMode's Original, through the loading
	/// scene into the game; the play's values set in CGameData, then the fighter's last life lost. Back in main.</summary>
	static void PlayToGameOver(ulong score, int amber1, int amber2, int amber3, int amber4)
	{
		Host.Call("CMainMenu.OnClickBtnChallengeMode");
		Host.Wait(1f);
		Host.Call("CGameMode.onClick_Original");
		Host.Wait(3f);
		Assert.Equal("game", Application.loadedLevelName);
		Assert.Null(Host.Find("UI Root/GameMode(Clone)"));	// main's UI is gone with its scene
		CPlayerData p = CGameData.Instance.m_1P;
		p.m_nScore = score;
		p.m_nAmber1 = amber1; p.m_nAmber2 = amber2; p.m_nAmber3 = amber3; p.m_nAmber4 = amber4;
		Host.Call("CFighter.Die");
		Host.Wait(8f);
		Assert.Equal("main", Application.loadedLevelName);
	}

	[Fact]
	public void GameOverEndsInTheResultWithANewBestScoreStoredAndSent()
	{
		if (Isolated.Run(this)) return;
		GameServer server = MainScene.Server();
		try
		{
			MainScene.NewPlayer();
			int gold = BP2NetUser.Instance.gold;
			string log = SettingsTests.Printed(() => PlayToGameOver(300, 1, 2, 3, 4));
			Assert.Equal("300", Host.Label(Result + "Score_Main"));
			Assert.Equal("300", Host.Label(Result + "Best_Score"));
			Assert.Equal(new[] { "1", "2", "3", "4" }, new[] { 1, 2, 3, 4 }.Select(i => Host.Label(Result + "Score" + i)));
			Assert.Equal("180", Host.Label(Result + "Gold_Score"));	// 30, 10, 30, 10 an amber
			Assert.Equal("+3 ( 1% )", Host.Label(Result + "LevelBonus"));
			Assert.Equal("300", Host.Label(Best + "ScoreBox/Score"));
			Assert.Contains("[social] local-player scores 300", log);
			SimpleJSON.JSONNode save = MainScene.Save();
			Assert.Equal(300, save["currentBestScore"].AsInt);
			Assert.Equal(6, save["larva"].AsInt);
			Assert.Equal(gold + 180, save["gold"].AsInt);
			Assert.Equal(303, save["exp"].AsInt);
			Host.Call("C1P_ResultPop.onClick_Again");
			Host.Wait(1f);
			Assert.True(Host.Find("UI Root/GameMode(Clone)").activeInHierarchy);
			// Back: the best-score popup closes first, then GameMode's help, then GameMode goes back to the main menu;
			// a second play starts.
			for (int i = 0; i < 3; i++) { Host.Key(KeyCode.Escape); Host.Wait(1f); }
			Assert.True(Host.Find("UI Root/MainMenu(Clone)").activeInHierarchy);
			PlayToGameOver(100, 0, 0, 0, 0);
			Assert.Equal("100", Host.Label(Result + "Score_Main"));
			// The server ranks the player with the score it was sent.
			BP2NetTelvirix.Instance.SendRequestAllRankList();
			Host.Wait(1f);
			Assert.Equal(300, BP2NetTelvirix.Instance.jRankAll["ranklist"][0]["score"].AsInt);
		}
		finally { MainScene.Stop(server); }
	}

	[Fact]
	public void ALevelUpListsAndCreditsEachLevelsRewardsStepByStep()
	{
		if (Isolated.Run(this)) return;
		GameServer server = MainScene.Server();
		try
		{
			MainScene.NewPlayer();
			BP2NetUser u = BP2NetUser.Instance;
			int gold = u.gold, jewel = u.jewel;
			// 1000 and its 1% bonus make 1010 exp: past level 2 (400) and 3 (900).
			PlayToGameOver(1000, 0, 0, 0, 0);
			Assert.Equal(3, MainScene.Save()["level"].AsInt);
			Assert.Equal(gold + 1000 + 1500, MainScene.Save()["gold"].AsInt);
			Assert.Equal(jewel + 2 + 2, MainScene.Save()["jewel"].AsInt);
			Host.Call("C1P_ResultPop.onClick_Confirm");
			Host.Wait(1f);
			const string Up = "UI Root/Level_Up(Clone)/";
			Assert.Equal("2", Host.Label(Up + "Anchor_Top/Count_Level"));
			Assert.Equal("FULL", Host.Label(Up + "Reward/Reward_Item1/Panel_Desc/Label"));
			Assert.Equal("1000", Host.Label(Up + "Reward/Reward_Item2/Panel_Desc/Label"));
			Assert.Equal("2", Host.Label(Up + "Reward/Reward_Item3/Panel_Desc/Label"));
			Assert.Equal("+1.5", Host.Label(Up + "Reward/Reward_Item4/Panel_Desc/Label"));
			Host.Call("CLevelUp.onClick_Confirm");
			Assert.Equal("3", Host.Label(Up + "Anchor_Top/Count_Level"));
			Assert.Equal("1500", Host.Label(Up + "Reward/Reward_Item2/Panel_Desc/Label"));
			Host.Call("CLevelUp.onClick_Confirm");
			Host.Wait(1f);
			Assert.True(Host.Find("UI Root/GameMode(Clone)").activeInHierarchy);
		}
		finally { MainScene.Stop(server); }
	}

	[Fact]
	public void SharingTheBestScoreGivesTwoJewelsOnceUntilTheNextDaysAttendance()
	{
		if (Isolated.Run(this)) return;
		GameServer server = MainScene.Server();
		try
		{
			MainScene.NewPlayer();
			int jewel = BP2NetUser.Instance.jewel;
			PlayToGameOver(300, 0, 0, 0, 0);
			Host.Tap(Best + "BtnBoast");
			Host.Tap(Best + "BtnBoast");
			Assert.Equal(jewel + 2, MainScene.Save()["jewel"].AsInt);
			Assert.True(MainScene.Save()["bFlagRewardBoast"].AsBool);
			// The next day: the attendance check in main clears the flag.
			MainScene.SavedPlayer(u => u.timeAttendance = DateTime.UtcNow.AddDays(-1));
			Assert.False(MainScene.Save()["bFlagRewardBoast"].AsBool);
		}
		finally { MainScene.Stop(server); }
	}
}
