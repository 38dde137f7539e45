using UnityEngine;

/// <summary>
/// Pet that holds one shot and one laser attack, built for its shot and laser levels; only one of
/// the two fires at a time. Shot levels 7 to 9 have no pattern of their own and use level 6's;
/// laser levels 1 to 3 use level 4's and level 10 uses level 9's.
/// </summary>
public class CHirow : CPet
{
	CHirowAttack m_LaserAttack;
	CHirowAttack m_ShotAttack;

	protected override void InitLaser(int nLaserLevel)
	{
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
		m_LaserAttack.StopAttack();
		m_ShotAttack.StartAttack();
		CGameSystem.Instance.StopAudioLaser();
	}

	public override void AttackLaser()
	{
		m_ShotAttack.StopAttack();
		m_LaserAttack.StartAttack();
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
	CHirowAttack CreateShotAttack(int nLevel)
	{
		if (nLevel == 0) nLevel = 1;
		int nDamage = BP2Net.Instance.GetIntFromSplitString((string)BP2Net.Instance.tblPet["Pets"][m_nID]["dmgShot"], nLevel - 1);
		switch (nLevel)
		{
		case 1: return new CHirowShotAttack(new CHirowShotLevelData_1(nDamage));
		case 2: return new CHirowShotAttack(new CHirowShotLevelData_2(nDamage));
		case 3: return new CHirowShotAttack(new CHirowShotLevelData_3(nDamage));
		case 4: return new CHirowShotAttack(new CHirowShotLevelData_4(nDamage));
		case 5: return new CHirowShotAttack(new CHirowShotLevelData_5(nDamage));
		case 6: case 7: case 8: case 9: return new CHirowShotAttack(new CHirowShotLevelData_6(nDamage));
		case 10: return new CHirowShotAttack(new CHirowShotLevelData_10(nDamage));
		}
		return null;
	}

	/// <summary>
	/// The same lookup over the "dmgLaser" list.
	/// </summary>
	CHirowAttack CreateLaserAttack(int nLevel)
	{
		if (nLevel == 0) nLevel = 1;
		int nDamage = BP2Net.Instance.GetIntFromSplitString((string)BP2Net.Instance.tblPet["Pets"][m_nID]["dmgLaser"], nLevel - 1);
		switch (nLevel)
		{
		case 1: case 2: case 3: case 4: return new CHirowLaserAttack(new CHirowLaserLevelData_4(nDamage));
		case 5: return new CHirowLaserAttack(new CHirowLaserLevelData_5(nDamage));
		case 6: return new CHirowLaserAttack(new CHirowLaserLevelData_6(nDamage));
		case 7: return new CHirowLaserAttack(new CHirowLaserLevelData_7(nDamage));
		case 8: return new CHirowLaserAttack(new CHirowLaserLevelData_8(nDamage));
		case 9: case 10: return new CHirowLaserAttack(new CHirowLaserLevelData_9(nDamage));
		}
		return null;
	}
}
