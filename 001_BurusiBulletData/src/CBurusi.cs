/*
 * Gives this pet two attack modes, a laser and a shot. Each mode is a CBurusiAttack that the
 * Create methods build for the pet's level, using a comma-separated damage list from BP2Net's pet
 * table. InitLaser and InitShot must both run before any Release, Attack or Stop call, because
 * those calls go straight into the two fields. AttackShot and AttackLaser each stop the other mode
 * before starting their own. The laser sound starts and stops with the laser mode.
 */
using UnityEngine;

public class CBurusi : CPet
{
	CBurusiAttack			m_LaserAttack;
	CBurusiAttack			m_ShotAttack;

	protected override void InitLaser( int nLaserLevel )
	{
		m_LaserAttack = CreateLaserAttack( nLaserLevel );
		m_LaserAttack.Init( this );
	}
	
	protected override void InitShot( int nShotLevel )
	{
		m_ShotAttack = CreateShotAttack( nShotLevel );
		m_ShotAttack.Init( this );
	}

	/// <summary>
	/// Releases both attacks, so both Init methods must have run first.
	/// </summary>
	public override void Release()
	{
		m_LaserAttack.Release();
		m_ShotAttack.Release();
	}

	public override void ReleaseLaser()
	{
		m_LaserAttack.Release();
	}

	public override void ReleaseShot()
	{
		m_ShotAttack.Release();
	}

	public override void AttackShot() { 
		m_LaserAttack.StopAttack();
		m_ShotAttack.StartAttack();
		CGameSystem.Instance.StopAudioLaser();
	}

	public override void AttackLaser() { 
		m_ShotAttack.StopAttack();
		m_LaserAttack.StartAttack(); 
		// Plays the first of the owning fighter's pet laser clips. AttackShot and StopAttack stop
		// this sound again.
		CGameSystem.Instance.PlayAudioLaser( m_Fighter.m_Pet.m_AudioClipLaser[0] );
	}

	public override void StopAttack() { 
		m_ShotAttack.StopAttack();
		m_LaserAttack.StopAttack();
		CGameSystem.Instance.StopAudioLaser();
	}


	CBurusiAttack CreateShotAttack( int nLevel )
	{
		CBurusiAttack		pAttack = null;
		// Level 0 is read as level 1, which keeps the lookup index nLevel-1 at 0 instead of -1.
		if ( nLevel == 0 ) { nLevel = 1;}// tutorial 
		var _level_damage = BP2Net.Instance.tblPet["Pets"][m_nID]["dmgShot"];
		string _damages = (string)_level_damage;
		// dmgShot holds one damage per level, separated by commas. For "10,20,30" and level 2,
		// index 1 gives 20. A level past the end of the list throws on the index, and a
		// non-numeric entry throws in int.Parse.
		string[] _levels = _damages.ToString().Split( ',' );
		int _damage = int.Parse(_levels[nLevel-1]);
		// Levels 1 to 10 map to the level-data class of the same number. Any other level that got
		// past the parse leaves pAttack null.
		switch ( nLevel-1 )
		{
		case 0: pAttack = new CBurusiShotAttack( new CBurusiShotLevelData_1(_damage) ); break;
		case 1: pAttack = new CBurusiShotAttack( new CBurusiShotLevelData_2(_damage) ); break;
		case 2: pAttack = new CBurusiShotAttack( new CBurusiShotLevelData_3(_damage) ); break;
		case 3: pAttack = new CBurusiShotAttack( new CBurusiShotLevelData_4(_damage) ); break;
		case 4: pAttack = new CBurusiShotAttack( new CBurusiShotLevelData_5(_damage) ); break;
		case 5: pAttack = new CBurusiShotAttack( new CBurusiShotLevelData_6(_damage) ); break;
		case 6: pAttack = new CBurusiShotAttack( new CBurusiShotLevelData_7(_damage) ); break;
		case 7: pAttack = new CBurusiShotAttack( new CBurusiShotLevelData_8(_damage) ); break;
		case 8: pAttack = new CBurusiShotAttack( new CBurusiShotLevelData_9(_damage) ); break;
		case 9: pAttack = new CBurusiShotAttack( new CBurusiShotLevelData_10(_damage) ); break;
		}
		return pAttack;
	}

	CBurusiAttack CreateLaserAttack( int nLevel )
	{
		CBurusiAttack		pAttack = null;
		if ( nLevel == 0 ) { nLevel = 1;} // tutorial 
		// Same lookup as CreateShotAttack, but it reads the dmgLaser entry.
		var _level_damage = BP2Net.Instance.tblPet["Pets"][m_nID]["dmgLaser"];
		string _damages = (string)_level_damage;
		string[] _levels = _damages.ToString().Split( ',' );
		int _damage = int.Parse(_levels[nLevel-1]);

		switch ( nLevel-1 )
		{
		case 0: pAttack = new CBurusiLaserAttack( new CBurusiLaserLevelData_1(_damage) ); break;
		case 1: pAttack = new CBurusiLaserAttack( new CBurusiLaserLevelData_2(_damage) ); break;
		case 2: pAttack = new CBurusiLaserAttack( new CBurusiLaserLevelData_3(_damage) ); break;
		case 3: pAttack = new CBurusiLaserAttack( new CBurusiLaserLevelData_4(_damage) ); break;
		case 4: pAttack = new CBurusiLaserAttack( new CBurusiLaserLevelData_5(_damage) ); break;
		case 5: pAttack = new CBurusiLaserAttack( new CBurusiLaserLevelData_6(_damage) ); break;
		case 6: pAttack = new CBurusiLaserAttack( new CBurusiLaserLevelData_7(_damage) ); break;
		case 7: pAttack = new CBurusiLaserAttack( new CBurusiLaserLevelData_8(_damage) ); break;
		case 8: pAttack = new CBurusiLaserAttack( new CBurusiLaserLevelData_9(_damage) ); break;
		case 9: pAttack = new CBurusiLaserAttack( new CBurusiLaserLevelData_10(_damage) ); break;
		}
		return pAttack;
	}

}
