/*
 * Runs stage play from the test menu and checks scroll-driven enemy appearance, scoring on a kill,
 * item pickup, life loss and game over, a save file left alone by test-menu play, and the boss
 * clear that leads into the next stage. StartStage writes the stage and added lives into CGameData
 * before TestMenu.Play, which starts play in cheat mode and waits until the fighter has appeared.
 * The tests then advance time with Host.Wait or Host.Frames and inspect the game singletons.
 * ShootAtFighter turns cheat mode off so the bullet can hit, and callers turn it back on when the
 * fighter must be left alone.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests
{
	/// <summary>The test menu starts the stage with those added lives; the fighter has appeared.</summary>
	static CGround StartStage(int nStage, int nAddLives = 0)
	{
		// Set before Play so the stage starts with this stage number and these added lives.
		CGameData.Instance.m_nStage = nStage;
		CGameData.Instance.m_nAddHPValue = nAddLives;
		TestMenu.Play(null);
		return CGameSystem.Instance.m_Ground;
	}

	/// <summary>An enemy bullet shot down at the fighter from just above it.</summary>
	internal static CBullet ShootAtFighter(CFighter fighter)
	{
		fighter.m_bCheat = false;
		CBullet bullet = (CBullet)CBulletManager.Instance.Pop(false);
		// One unit above the fighter; the 0.3 second wait gives the bullet time to reach it.
		bullet.m_Transform.position = fighter.m_Transform.position + new Vector3(0f, 1f, 0f);
		bullet.Set(null, 0, 1, 180f, 5f, 0f);
		bullet.m_This.SetActive(true);
		Host.Wait(0.3f);
		return bullet;
	}

	[Fact]
	public void EnemiesAppearWhenTheScrollReachesTheirRow()
	{
		if (Isolated.Run(this)) return;
		CGround ground = StartStage(1);
		CGroundData main = ground.m_GroundData[ground.m_nMainLayer];
		// due counts enemy-17 rows the main layer's scroll has already reached; the appear-check
		// counter must match it.
		System.Func<int> due = () => main.m_AttachData.Count(r => r.m_nEnemyID == 17 && r.m_nPos <= main.m_fRealPos);
		Assert.Equal(due(), ground.m_AppearCheckEnemyList[17]);

		// next is the first row still ahead; stepping one frame at a time, the counter must not
		// change until the scroll reaches it.
		ATTACH_DATA next = main.m_AttachData.First(r => r.m_nEnemyID == 17 && r.m_nPos > main.m_fRealPos);
		int before = ground.m_AppearCheckEnemyList[17];
		while (main.m_fRealPos < next.m_nPos)
		{
			Assert.Equal(before, ground.m_AppearCheckEnemyList[17]);
			Host.Frames(1);
		}
		Assert.Equal(due(), ground.m_AppearCheckEnemyList[17]);
		// The row's x is read as a signed 16-bit value scaled by 0.02 from -2.8, so a raw 140
		// gives 0; the new enemy must also still be high, above y 5.
		float x = -2.8f + (short)next.m_nX * 0.02f;
		Assert.Contains(CEnemyBase.enemyList, e => e.name == "st01_zakoAS_N(Clone)" && Mathf.Abs(e.transform.position.x - x) < 0.05f && e.transform.position.y > 5f);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AKilledEnemyRaisesScoreAndKillCountAndDropsAmbers()
	{
		if (Isolated.Run(this)) return;
		StartStage(1);
		CEnemyBase enemy = CEnemyBase.enemyList.First(e => e is enemy_zako && e.tag == "enemyFly");
		ulong score = CGameData.Instance.m_1P.m_nScore;
		int kills = CGameData.Instance.m_1P.m_nKillCount;

		// Score and kill count must rise at once, before any frame passes.
		CUtil.SendDamage(enemy.m_Collider, 1000, CFighter.PLAYER_TYPE.USER);
		Assert.Equal(score + (ulong)enemy.m_nScore, CGameData.Instance.m_1P.m_nScore);
		Assert.Equal(kills + 1, CGameData.Instance.m_1P.m_nKillCount);
		Assert.NotEmpty(Object.FindObjectsOfType<CExplosionCtrl>());
		Host.Frames(5);
		// Five frames later the enemy object is destroyed, which Unity's overloaded == reports as
		// null.
		Assert.True(enemy == null);
		Assert.True(Object.FindObjectsOfType<CAmber>().Length >= enemy.m_nAmber[0] + enemy.m_nAmber[1]);
	}

	[Fact]
	public void TheFighterPicksUpABombAndAShotPowerItem()
	{
		if (Isolated.Run(this)) return;
		StartStage(1);
		CFighter fighter = CGameSystem.Instance.m_Fighter1P;
		GameObject prefab = SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>("EnemyCommon:item_power");
		int bombs = fighter.m_PlayerData.m_nBombCount, shot = fighter.m_PlayerData.m_CurrentPet.m_nPetShotLevel;
		// Each item spawns on the fighter and must be gone after three frames; together the two
		// types add one bomb and one shot level.
		foreach (int type in new[] { 1, 2 })
		{
			item_power item = ((GameObject)Object.Instantiate(prefab, fighter.m_Transform.position, Quaternion.identity)).GetComponent<item_power>();
			item.m_nType = type;
			Host.Frames(3);
			Assert.True(item == null);
		}
		Assert.Equal(bombs + 1, fighter.m_PlayerData.m_nBombCount);
		Assert.Equal(shot + 1, (int)fighter.m_PlayerData.m_CurrentPet.m_nPetShotLevel);
	}

	[Fact]
	public void AnEnemyBulletCostsTheFighterALifeAndTheLastLifeLostEndsThePlay()
	{
		if (Isolated.Run(this)) return;
		// With one added life, the first hit leaves m_nLife at 1 and the fighter not alive until
		// it comes back.
		StartStage(2, 1);
		CFighter fighter = CGameSystem.Instance.m_Fighter1P;
		CBullet bullet = ShootAtFighter(fighter);
		// Cheat mode goes back on so nothing else in the stage costs a further life.
		fighter.m_bCheat = true;
		Assert.False(bullet.m_This.activeSelf);
		Assert.Equal(1, fighter.m_nLife);
		Assert.False(fighter.m_bAlive);
		Host.Wait(3);
		Assert.False(CGameSystem.Instance.IsGameOver);

		// Back in play with its last life, the next bullet ends the play.
		Host.Wait(1.5f);
		Assert.True(fighter.m_bAlive);
		ShootAtFighter(fighter);
		Host.Wait(3);
		Assert.True(CGameSystem.Instance.IsGameOver);
	}

	[Fact]
	public void ATestMenuPlayEndsBackInTheTestMenuAndLeavesTheSavedPlayerAlone()
	{
		if (Isolated.Run(this)) return;
		SolteZo.CAES256.Init("YOUR_CRYPTION_KEY");
		// A known player is saved first and its file text kept to compare after play.
		new BP2NetUser { currentBestScore = 300, gold = 500 }.SaveGameData();
		string save = SolteZo.CFileManager.readStringFromFile("savegame.dat");
		string log = SettingsTests.Printed(() =>
		{
			TestMenu.Play(null);
			CGameData.Instance.m_1P.m_nScore = 1000;
			// The fighter dies with a score of 1000; play must return to TestGameMenu with the
			// save file unchanged and no BP_UPDATESCORE printed.
			Host.Call("CFighter.Die");
			Host.Wait(8);
		});
		Assert.Equal("TestGameMenu", Application.loadedLevelName);
		Assert.Equal(save, SolteZo.CFileManager.readStringFromFile("savegame.dat"));
		Assert.DoesNotContain("BP_UPDATESCORE", log);
	}

	[Fact]
	public void TheBossKilledClearsTheRoundAndTheNextStageStarts()
	{
		if (Isolated.Run(this)) return;
		CGround ground = StartStage(2);
		// Moving the main layer's scroll to 590 brings the boss up within two seconds.
		ground.m_GroundData[ground.m_nMainLayer].m_fRealPos = 590f;
		Host.Wait(2);
		CEnemyBase boss = ground.m_Boss;
		Assert.Equal("st02_boss_f(Clone)", boss.name);
		CGameUIBossHP bar = CGameUI.Instance.m_BossHP;
		Assert.True(bar.gameObject.activeSelf);

		// The bar follows the health the fighter's shots and this hit leave.
		float fMax = CAttachEnemyList.GetEnemyPrefab(289).GetComponent<CEnemyBase>().m_nHealth;
		CUtil.SendDamage(boss.m_Collider, (int)fMax / 2, CFighter.PLAYER_TYPE.USER);
		Host.Wait(1.5f);
		Assert.True(bar.m_Progressbar.Value <= 0.5f);
		Assert.InRange(bar.m_Progressbar.Value - boss.m_nHealth / fMax, -0.02f, 0.02f);
		// A hit equal to the remaining health kills the boss, and the clear object is active
		// within two frames.
		CUtil.SendDamage(boss.m_Collider, boss.m_nHealth, CFighter.PLAYER_TYPE.USER);
		Host.Frames(2);
		Assert.True(ground.m_StageClear.activeSelf);

		Host.Wait(3.5f);
		// After the clear, the round reads 1 and the stage has moved on to 3; three seconds later
		// stage-3 enemies are in play.
		Assert.Equal(1, ground.m_nRound);
		Assert.Equal(3, CGameData.Instance.m_nStage);
		Host.Wait(3);
		Assert.Contains(CEnemyBase.enemyList, e => e.name.StartsWith("st03_"));
		Assert.Empty(Engine.Exceptions);
	}
}
