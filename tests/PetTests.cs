using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PetTests
{
	static readonly string[] g_Pet = { "roki_1", "burusi_1", "hirow_1", "kiniro_1", "hirow_2", "kiniro_2", "hirow_3", "kiniro_3" };

	/// <summary>The class-name part of a pet: "hirow_2" gives "Hirow".</summary>
	static string Name(int nPet) { return char.ToUpper(g_Pet[nPet][0]) + g_Pet[nPet].Substring(1, g_Pet[nPet].IndexOf('_') - 1); }

	/// <summary>Starts the game from the test menu with that pet at those levels (as a save's pet would be).</summary>
	static CFighter StartGame(int nPet, int nShotLevel, int nLaserLevel)
	{
		return TestMenu.Play(g_Pet[nPet], () => CGameData.Instance.m_1P.SetPetData(nPet, 0, nShotLevel, nLaserLevel));
	}

	/// <summary>The lanes firing (a pool each) and their angles, clockwise from up, from the live bullets.</summary>
	static List<int> FiredAngles(Type bulletType)
	{
		return Object.FindObjectsOfType(bulletType).Cast<Component>().GroupBy(b => b.transform.parent)
			.Select(g => Mathf.RoundToInt(CUtil.Angle(g.First().transform.rotation * Vector3.up))).OrderBy(a => a).ToList();
	}

	/// <summary>The lanes of a level's data (each volley set's bullet data) and their angles as the angle table turns them.</summary>
	static List<int> DataAngles(object levelData)
	{
		return levelData.GetType().GetFields().Select(f => f.GetValue(levelData)).Where(v => v != null && v.GetType().GetField("m_BulletData") != null)
			.SelectMany(v => ((Array)v.GetType().GetField("m_BulletData").GetValue(v)).Cast<object>())
			.Select(d => ((int)(360f + (float)d.GetType().GetField("m_fAngle").GetValue(d)) + 180) % 360 - 180).OrderBy(a => a).ToList();
	}

	[Fact]
	public void EachPetFiresItsShotLevelData()
	{
		if (Isolated.Run(this)) return;
		for (int nPet = 0; nPet < 8; nPet++)
			foreach (int nLevel in new[] { 1, 5, 10 })
			{
				StartGame(nPet, nLevel, 1);
				List<int> fired = FiredAngles(Type.GetType("C" + Name(nPet) + "BulletObject, Game"));
				object data = Activator.CreateInstance(Type.GetType("C" + Name(nPet) + "ShotLevelData_" + nLevel + ", Game"), 10);
				Assert.Equal(DataAngles(data), fired);
			}
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>The clockwise angles of the active laser beams (their control objects).</summary>
	static List<int> Beams(IEnumerable<Component> controls)
	{
		return controls.Select(c => Mathf.RoundToInt(CUtil.Angle(c.transform.rotation * Vector3.up))).OrderBy(a => a).ToList();
	}

	[Fact]
	public void EachPetFiresItsLaserLevelData()
	{
		if (Isolated.Run(this)) return;
		for (int nPet = 0; nPet < 8; nPet++)
			foreach (int nLevel in new[] { 5, 9 })
			{
				StartGame(nPet, 1, nLevel);
				Host.Tap("GameUI/Laser");
				Host.Wait(1);
				object data = Activator.CreateInstance(Type.GetType("C" + Name(nPet) + "LaserLevelData_" + nLevel + ", Game"), 10);
				object lasers = data.GetType().GetField("m_Laser").GetValue(data);
				if (lasers is Array)
				{
					// Beams of blocks: one control object a beam (Hirow's homing ones derive from its plain one).
					IEnumerable<Component> expected = ((Array)lasers).Cast<object>().Select(l => (Component)(l.GetType().GetField("m_LaserControlObject").GetValue(l) ?? l.GetType().GetField("m_HomingLaserControlObject").GetValue(l)));
					Assert.Equal(Beams(expected), Beams(Object.FindObjectsOfType(Type.GetType("C" + Name(nPet) + "LaserControlObject, Game")).Cast<Component>()));
				}
				else
					Assert.Equal(DataAngles(data), FiredAngles(typeof(CKiniroBulletObject)));
			}
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void FourMiniPetSlotsFireAndTheSpecialLaserSkillRuns()
	{
		if (Isolated.Run(this)) return;
		// Robin, Buri, Hicon and Kio in slots 0 to 3, at level 5 (as a save's mini-pets would be).
		CFighter fighter = TestMenu.Play("reco_3", () =>
		{
			for (int i = 0; i < 4; i++)
				CGameData.Instance.m_1P.m_MiniPet[i].SetData(i, 4, i);
		});
		Assert.Equal(4, fighter.m_MiniPetList.Count);
		Assert.NotEmpty(Object.FindObjectsOfType<CRobinBulletObject>());
		Assert.NotEmpty(Object.FindObjectsOfType<CHiconBulletObject>());
		Assert.Single(Object.FindObjectsOfType<CBuriLaserControlObject>());
		Assert.Single(Object.FindObjectsOfType<CKioLaserControlObject>());

		// The third Reco's skill fires the special laser once its cool time is over.
		Assert.Empty(Object.FindObjectsOfType<CSpecialLaserControlObject>());
		Host.Wait(30);
		Host.Tap("GameUI/DoubleTab");
		Host.Wait(0.5f);
		Assert.Single(Object.FindObjectsOfType<CSpecialLaserControlObject>());
		Assert.NotEmpty(Object.FindObjectsOfType<CSpecialLaserObject>());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void HirowHomingLaserTurnsTowardAnEnemy()
	{
		if (Isolated.Run(this)) return;
		// Laser level 9: a straight beam and four homing beams, the outer ones leaning out by 20 degrees.
		CFighter fighter = StartGame(2, 1, 9);
		foreach (CEnemyBase other in CEnemyBase.enemyList.ToArray())
			other.gameObject.SetActive(false);
		GameObject go = new GameObject("enemy");
		go.tag = "enemy";
		go.transform.position = fighter.m_Transform.position + new Vector3(2.5f, 4f, 0f);
		enemy_zako enemy = go.AddComponent<enemy_zako>();
		enemy.m_Collider = go.AddComponent<BoxCollider2D>();
		enemy.m_SpriteList = new tk2dSprite[0];
		enemy.m_nHealth = 1000000;
		Host.Tap("GameUI/Laser");
		Host.Wait(1);

		CHirowHomingLaserControlObject[] beams = Object.FindObjectsOfType<CHirowHomingLaserControlObject>();
		Assert.Equal(4, beams.Length);
		foreach (CHirowHomingLaserControlObject beam in beams)
		{
			CHirowLaserObject[] blocks = beam.m_LaserData.m_LaserBlock;
			// The head has reached the enemy and the beam leaves the muzzle turned toward it (to the right).
			Assert.True(Vector2.Distance(blocks[blocks.Length - 1].m_Transform.position, go.transform.position) < 0.01f);
			Assert.True(CUtil.Angle(blocks[0].m_Transform.rotation * Vector3.up) > 20f);
		}
		// The beams' blocks touching it damage it.
		Assert.True(enemy.m_nHealth < 1000000);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void HirowsSkillRaisesTheFightersDamageByItsPercentOnceItRuns()
	{
		if (Isolated.Run(this)) return;
		Host.Start("TestGameMenu");
		Host.Tap("hirow_1");
		Host.Tap("Start");
		Host.Wait(1);
		CFighter fighter = CGameSystem.Instance.m_Fighter1P;
		fighter.m_bCheat = true;
		CEnemyBase enemy = CEnemyBase.enemyList.First(e => e is enemy_zako);
		enemy.m_nHealth = 1000000;

		// Still appearing, the skill has not started: the hit takes 100. Once in play it takes 7 percent
		// more (hirow_1's ability at pet level 0).
		Assert.False(fighter.m_PlayerUIData.m_bSkill);
		CUtil.SendDamage(enemy.m_Collider, 100, CFighter.PLAYER_TYPE.USER);
		Assert.Equal(1000000 - 100, enemy.m_nHealth);
		Host.Wait(2);
		Assert.True(fighter.m_PlayerUIData.m_bSkill);
		int nHealth = enemy.m_nHealth;
		CUtil.SendDamage(enemy.m_Collider, 100, CFighter.PLAYER_TYPE.USER);
		Assert.Equal(nHealth - 107, enemy.m_nHealth);
		Assert.Empty(Engine.Exceptions);
	}
}
