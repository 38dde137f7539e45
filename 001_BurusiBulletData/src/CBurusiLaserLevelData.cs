/*
 * Defines the laser layout for each of ten levels as an array of beams. Each beam gets the damage
 * passed to the level's constructor, an offset, and one size shared by the beam, its fire effect
 * and its collision effect. The base class holds integer damage constants next to the beam array,
 * and CBurusiLaserAttack walks that array to place, enable and destroy the beams. The levels
 * differ only in beam count, sizes and offsets, and all beams in one level share the same damage
 * value.
 */
using UnityEngine;
using BurusiBulletData;

public class CBurusiLaserLevelData 
{
    /// <summary>
    /// Named integer constants kept with the level data. The per-level constants carry a laser size
    /// in their names, and levels 8, 9 and 10 each have two of them, one for each size used at that
    /// level.
    /// </summary>
    public const int BuruLaser_Def = 62;
    public const int BuruLaser_Add = 43;

    public const int BuruLaser_S_Dmg_Lv_1 = 99;
    public const int BuruLaser_S_Dmg_Lv_2 = 73;
    public const int BuruLaser_M_Dmg_Lv_3 = 199;
    public const int BuruLaser_S_Dmg_Lv_4 = 80;
    public const int BuruLaser_L_Dmg_Lv_5 = 285;
    public const int BuruLaser_S_Dmg_Lv_6 = 81;
    public const int BuruLaser_M_Dmg_Lv_7 = 187;
    public const int BuruLaser_L_Dmg_Lv_8 = 219;
    public const int BuruLaser_S_Dmg_Lv_8 = 100;
    public const int BuruLaser_L_Dmg_Lv_9 = 159;
    public const int BuruLaser_S_Dmg_Lv_9 = 73;
    public const int BuruLaser_L_Dmg_Lv_10 = 250;
    public const int BuruLaser_M_Dmg_Lv_10 = 123;

	/// <summary>
	/// Holds one entry per beam, and its length is the beam count that CBurusiLaserAttack loops
	/// over. It stays null until a derived constructor fills it.
	/// </summary>
	public CBurusiLaser[]							m_Laser;
}

public class CBurusiLaserLevelData_1 : CBurusiLaserLevelData
{
	public CBurusiLaserLevelData_1(int _damage)
	{
		m_Laser = new CBurusiLaser[1];
		// The arguments after the damage are the same for every beam in every level except the
		// second one and the size; 0.5 and 30 never change.
		m_Laser[0] = new CBurusiLaser(_damage, 0.0f, 0.5f, 30, BURUSI_LASER.S, new CBurusiLaserFireEffectData(BURUSI_LASER_FIRE_EFFECT.S), new CBurusiLaserCollisionEffectData(BURUSI_LASER_COLLISION_EFFECT.S));
	}
}

public class CBurusiLaserLevelData_2 : CBurusiLaserLevelData
{
	public CBurusiLaserLevelData_2(int _damage)
	{
		m_Laser = new CBurusiLaser[2];
		// Two small beams whose second arguments mirror each other at -0.08 and 0.08, so they sit
		// 0.16 apart.
		m_Laser[0] = new CBurusiLaser(_damage, -0.08f, 0.5f, 30, BURUSI_LASER.S, new CBurusiLaserFireEffectData(BURUSI_LASER_FIRE_EFFECT.S), new CBurusiLaserCollisionEffectData(BURUSI_LASER_COLLISION_EFFECT.S));
		m_Laser[1] = new CBurusiLaser(_damage, 0.08f, 0.5f, 30, BURUSI_LASER.S, new CBurusiLaserFireEffectData(BURUSI_LASER_FIRE_EFFECT.S), new CBurusiLaserCollisionEffectData(BURUSI_LASER_COLLISION_EFFECT.S));
	}
}

public class CBurusiLaserLevelData_3 : CBurusiLaserLevelData
{
	public CBurusiLaserLevelData_3(int _damage)
	{
		m_Laser = new CBurusiLaser[1];
		m_Laser[0] = new CBurusiLaser(_damage, 0.0f, 0.5f, 30, BURUSI_LASER.M, new CBurusiLaserFireEffectData(BURUSI_LASER_FIRE_EFFECT.M), new CBurusiLaserCollisionEffectData(BURUSI_LASER_COLLISION_EFFECT.M));
	}
}

public class CBurusiLaserLevelData_4 : CBurusiLaserLevelData
{
	public CBurusiLaserLevelData_4(int _damage)
	{
		// One shared spacing places the side beams symmetrically at -0.16 and 0.16 around the
		// centre beam at 0.
		float dist = 0.16f;
		m_Laser = new CBurusiLaser[3];
		
		m_Laser[0] = new CBurusiLaser(_damage, 0.0f, 0.5f, 30, BURUSI_LASER.S, new CBurusiLaserFireEffectData(BURUSI_LASER_FIRE_EFFECT.S), new CBurusiLaserCollisionEffectData(BURUSI_LASER_COLLISION_EFFECT.S));
		m_Laser[1] = new CBurusiLaser(_damage, -dist, 0.5f, 30, BURUSI_LASER.S, new CBurusiLaserFireEffectData(BURUSI_LASER_FIRE_EFFECT.S), new CBurusiLaserCollisionEffectData(BURUSI_LASER_COLLISION_EFFECT.S));
		m_Laser[2] = new CBurusiLaser(_damage, dist, 0.5f, 30, BURUSI_LASER.S, new CBurusiLaserFireEffectData(BURUSI_LASER_FIRE_EFFECT.S), new CBurusiLaserCollisionEffectData(BURUSI_LASER_COLLISION_EFFECT.S));
	}
}

public class CBurusiLaserLevelData_5 : CBurusiLaserLevelData
{
	public CBurusiLaserLevelData_5(int _damage)
	{
		m_Laser = new CBurusiLaser[1];
		// A single large beam, the first level where the beam and both effects use the L size.
		m_Laser[0] = new CBurusiLaser(_damage, 0.0f, 0.5f, 30, BURUSI_LASER.L, new CBurusiLaserFireEffectData(BURUSI_LASER_FIRE_EFFECT.L), new CBurusiLaserCollisionEffectData(BURUSI_LASER_COLLISION_EFFECT.L));
	}
}

public class CBurusiLaserLevelData_6 : CBurusiLaserLevelData
{
	public CBurusiLaserLevelData_6(int _damage)
	{
		m_Laser = new CBurusiLaser[4];
		// Four small beams at -0.24, -0.08, 0.08 and 0.24, so neighbouring beams are 0.16 apart.
		// The array lists the inner pair first, not the beams from left to right.
		m_Laser[0] = new CBurusiLaser(_damage, -0.08f, 0.5f, 30, BURUSI_LASER.S, new CBurusiLaserFireEffectData(BURUSI_LASER_FIRE_EFFECT.S), new CBurusiLaserCollisionEffectData(BURUSI_LASER_COLLISION_EFFECT.S));
		m_Laser[1] = new CBurusiLaser(_damage, 0.08f, 0.5f, 30, BURUSI_LASER.S, new CBurusiLaserFireEffectData(BURUSI_LASER_FIRE_EFFECT.S), new CBurusiLaserCollisionEffectData(BURUSI_LASER_COLLISION_EFFECT.S));
		m_Laser[2] = new CBurusiLaser(_damage, -0.24f, 0.5f, 30, BURUSI_LASER.S, new CBurusiLaserFireEffectData(BURUSI_LASER_FIRE_EFFECT.S), new CBurusiLaserCollisionEffectData(BURUSI_LASER_COLLISION_EFFECT.S));
		m_Laser[3] = new CBurusiLaser(_damage, 0.24f, 0.5f, 30, BURUSI_LASER.S, new CBurusiLaserFireEffectData(BURUSI_LASER_FIRE_EFFECT.S), new CBurusiLaserCollisionEffectData(BURUSI_LASER_COLLISION_EFFECT.S));
	}
}

public class CBurusiLaserLevelData_7 : CBurusiLaserLevelData
{
	public CBurusiLaserLevelData_7(int _damage)
	{
		m_Laser = new CBurusiLaser[2];
		// Two medium beams mirrored at -0.16 and 0.16, with no centre beam.
		m_Laser[0] = new CBurusiLaser(_damage, -0.16f, 0.5f, 30, BURUSI_LASER.M, new CBurusiLaserFireEffectData(BURUSI_LASER_FIRE_EFFECT.M), new CBurusiLaserCollisionEffectData(BURUSI_LASER_COLLISION_EFFECT.M));
		m_Laser[1] = new CBurusiLaser(_damage, 0.16f, 0.5f, 30, BURUSI_LASER.M, new CBurusiLaserFireEffectData(BURUSI_LASER_FIRE_EFFECT.M), new CBurusiLaserCollisionEffectData(BURUSI_LASER_COLLISION_EFFECT.M));
	}
}

public class CBurusiLaserLevelData_8 : CBurusiLaserLevelData
{
	public CBurusiLaserLevelData_8(int _damage)
	{
		m_Laser = new CBurusiLaser[3];
		// A large centre beam flanked by small beams at -0.35 and 0.35, so sizes are mixed within
		// one level.
		m_Laser[0] = new CBurusiLaser(_damage, 0.0f, 0.5f, 30, BURUSI_LASER.L, new CBurusiLaserFireEffectData(BURUSI_LASER_FIRE_EFFECT.L), new CBurusiLaserCollisionEffectData(BURUSI_LASER_COLLISION_EFFECT.L));
		m_Laser[1] = new CBurusiLaser(_damage, -0.35f, 0.5f, 30, BURUSI_LASER.S, new CBurusiLaserFireEffectData(BURUSI_LASER_FIRE_EFFECT.S), new CBurusiLaserCollisionEffectData(BURUSI_LASER_COLLISION_EFFECT.S));
		m_Laser[2] = new CBurusiLaser(_damage, 0.35f, 0.5f, 30, BURUSI_LASER.S, new CBurusiLaserFireEffectData(BURUSI_LASER_FIRE_EFFECT.S), new CBurusiLaserCollisionEffectData(BURUSI_LASER_COLLISION_EFFECT.S));
	}
}

public class CBurusiLaserLevelData_9 : CBurusiLaserLevelData
{
	public CBurusiLaserLevelData_9(int _damage)
	{
		m_Laser = new CBurusiLaser[5];
		// Extends the level 8 layout with a second small pair at -0.5 and 0.5, for five beams in
		// all.
		m_Laser[0] = new CBurusiLaser(_damage, 0.0f, 0.5f, 30, BURUSI_LASER.L, new CBurusiLaserFireEffectData(BURUSI_LASER_FIRE_EFFECT.L), new CBurusiLaserCollisionEffectData(BURUSI_LASER_COLLISION_EFFECT.L));
		m_Laser[1] = new CBurusiLaser(_damage, -0.35f, 0.5f, 30, BURUSI_LASER.S, new CBurusiLaserFireEffectData(BURUSI_LASER_FIRE_EFFECT.S), new CBurusiLaserCollisionEffectData(BURUSI_LASER_COLLISION_EFFECT.S));
		m_Laser[2] = new CBurusiLaser(_damage, 0.35f, 0.5f, 30, BURUSI_LASER.S, new CBurusiLaserFireEffectData(BURUSI_LASER_FIRE_EFFECT.S), new CBurusiLaserCollisionEffectData(BURUSI_LASER_COLLISION_EFFECT.S));
		m_Laser[3] = new CBurusiLaser(_damage, -0.5f, 0.5f, 30, BURUSI_LASER.S, new CBurusiLaserFireEffectData(BURUSI_LASER_FIRE_EFFECT.S), new CBurusiLaserCollisionEffectData(BURUSI_LASER_COLLISION_EFFECT.S));
		m_Laser[4] = new CBurusiLaser(_damage, 0.5f, 0.5f, 30, BURUSI_LASER.S, new CBurusiLaserFireEffectData(BURUSI_LASER_FIRE_EFFECT.S), new CBurusiLaserCollisionEffectData(BURUSI_LASER_COLLISION_EFFECT.S));
	}
}

public class CBurusiLaserLevelData_10 : CBurusiLaserLevelData
{
	public CBurusiLaserLevelData_10(int _damage)
	{
		m_Laser = new CBurusiLaser[3];
		// A large centre beam with medium side beams at -0.42 and 0.42.
		m_Laser[0] = new CBurusiLaser(_damage, 0.0f, 0.5f, 30, BURUSI_LASER.L, new CBurusiLaserFireEffectData(BURUSI_LASER_FIRE_EFFECT.L), new CBurusiLaserCollisionEffectData(BURUSI_LASER_COLLISION_EFFECT.L));
		m_Laser[1] = new CBurusiLaser(_damage, -0.42f, 0.5f, 30, BURUSI_LASER.M, new CBurusiLaserFireEffectData(BURUSI_LASER_FIRE_EFFECT.M), new CBurusiLaserCollisionEffectData(BURUSI_LASER_COLLISION_EFFECT.M));
		m_Laser[2] = new CBurusiLaser(_damage, 0.42f, 0.5f, 30, BURUSI_LASER.M, new CBurusiLaserFireEffectData(BURUSI_LASER_FIRE_EFFECT.M), new CBurusiLaserCollisionEffectData(BURUSI_LASER_COLLISION_EFFECT.M));
	}
}
