/*
 * Creates a pet's shot and laser attacks from its levels and the damage lists in the pet table,
 * then switches between them on command. InitShot and InitLaser each build an attack and hand it
 * this pet. AttackShot and AttackLaser each stop the other attack before starting their own, and
 * keep the laser sound in step. StopAttack halts both. Release, ReleaseShot and ReleaseLaser call
 * into the stored attacks, so the matching Init calls must have run first.
 */
using UnityEngine;

/// <summary>
/// Pet that holds one shot and one laser attack, built for its shot and laser levels; only one of
/// the two fires at a time.
/// </summary>
public class CRoki : CPet
{
	CRokiAttack m_LaserAttack;
	CRokiAttack m_ShotAttack;

	protected override void InitLaser(int nLaserLevel)
	{
		// Init(this) ties the new attack to this pet before it can be started.
		m_LaserAttack = CreateLaserAttack(nLaserLevel);
		m_LaserAttack.Init(this);
	}

	protected override void InitShot(int nShotLevel)
	{
		m_ShotAttack = CreateShotAttack(nShotLevel);
		m_ShotAttack.Init(this);
	}

	public override void Release()
	{
		m_LaserAttack.Release();
		m_ShotAttack.Release();
	}

	public override void ReleaseLaser() { m_LaserAttack.Release(); }
	public override void ReleaseShot() { m_ShotAttack.Release(); }

	public override void AttackShot()
	{
		// The laser is stopped first, so that only the shot runs afterwards; its sound goes with
		// it.
		m_LaserAttack.StopAttack();
		m_ShotAttack.StartAttack();
		CGameSystem.Instance.StopAudioLaser();
	}

	public override void AttackLaser()
	{
		m_ShotAttack.StopAttack();
		m_LaserAttack.StartAttack();
		// The sound is the first laser clip of m_Fighter.m_Pet, played through the game system so
		// StopAudioLaser can silence it.
		CGameSystem.Instance.PlayAudioLaser(m_Fighter.m_Pet.m_AudioClipLaser[0]);
	}

	public override void StopAttack()
	{
		m_ShotAttack.StopAttack();
		m_LaserAttack.StopAttack();
		CGameSystem.Instance.StopAudioLaser();
	}

	/// <summary>
	/// Level 0 (tutorial) is level 1; the damage is the level's entry of the pet's "dmgShot" list.
	/// </summary>
	CRokiAttack CreateShotAttack(int nLevel)
	{
		// For example, level 0 or 1 reads damage entry 0 and builds LevelData_1, and level 10
		// reads entry 9 and builds LevelData_10.
		if (nLevel == 0) nLevel = 1;
		int nDamage = BP2Net.Instance.GetIntFromSplitString((string)BP2Net.Instance.tblPet["Pets"][m_nID]["dmgShot"], nLevel - 1);
		// The switch uses the same zero-based index as the damage entry; a level above 10 or below
		// 0 matches no case and returns null.
		switch (nLevel - 1)
		{
		case 0: return new CRokiShotAttack(new CRokiShotLevelData_1(nDamage));
		case 1: return new CRokiShotAttack(new CRokiShotLevelData_2(nDamage));
		case 2: return new CRokiShotAttack(new CRokiShotLevelData_3(nDamage));
		case 3: return new CRokiShotAttack(new CRokiShotLevelData_4(nDamage));
		case 4: return new CRokiShotAttack(new CRokiShotLevelData_5(nDamage));
		case 5: return new CRokiShotAttack(new CRokiShotLevelData_6(nDamage));
		case 6: return new CRokiShotAttack(new CRokiShotLevelData_7(nDamage));
		case 7: return new CRokiShotAttack(new CRokiShotLevelData_8(nDamage));
		case 8: return new CRokiShotAttack(new CRokiShotLevelData_9(nDamage));
		case 9: return new CRokiShotAttack(new CRokiShotLevelData_10(nDamage));
		}
		return null;
	}

	/// <summary>
	/// The same lookup over the "dmgLaser" list.
	/// </summary>
	CRokiAttack CreateLaserAttack(int nLevel)
	{
		// The mapping is the same as for shots: level 0 counts as 1, and levels 1 to 10 pick
		// LaserLevelData_1 to _10.
		if (nLevel == 0) nLevel = 1;
		int nDamage = BP2Net.Instance.GetIntFromSplitString((string)BP2Net.Instance.tblPet["Pets"][m_nID]["dmgLaser"], nLevel - 1);
		switch (nLevel - 1)
		{
		case 0: return new CRokiLaserAttack(new CRokiLaserLevelData_1(nDamage));
		case 1: return new CRokiLaserAttack(new CRokiLaserLevelData_2(nDamage));
		case 2: return new CRokiLaserAttack(new CRokiLaserLevelData_3(nDamage));
		case 3: return new CRokiLaserAttack(new CRokiLaserLevelData_4(nDamage));
		case 4: return new CRokiLaserAttack(new CRokiLaserLevelData_5(nDamage));
		case 5: return new CRokiLaserAttack(new CRokiLaserLevelData_6(nDamage));
		case 6: return new CRokiLaserAttack(new CRokiLaserLevelData_7(nDamage));
		case 7: return new CRokiLaserAttack(new CRokiLaserLevelData_8(nDamage));
		case 8: return new CRokiLaserAttack(new CRokiLaserLevelData_9(nDamage));
		case 9: return new CRokiLaserAttack(new CRokiLaserLevelData_10(nDamage));
		}
		return null;
	}
}
