/*
 * Defines the shot layout for each of ten levels: which of the two shots, A and B, is present, how
 * many bullet packs each has, the float passed after the packs, and one fire effect per pack. The
 * base class holds damage constants, each a default plus a multiple of a step, and the two shot
 * slots. A slot left null is skipped by CBurusiShotAttack when starting, stopping or releasing.
 * Damage comes in through each constructor and is shared by every pack of that shot.
 */
using UnityEngine;
using BurusiBulletData;

public class CBurusiShotLevelData 
{
    public const int BuruShot_A_Def = 75;
    public const int BuruShot_A_Add = 4;
    /// <summary>
    /// Each level value is the default plus the step times a multiplier; for example, level 1 is 75
    /// + 4 * 2 = 83 and level 10 is 75 + 4 * 4 = 91. Levels 2 and 3 use a multiplier of 0, so they
    /// equal the default of 75.
    /// </summary>
    public const int BuruShop_A_Dmg_Lv_1 = BuruShot_A_Def + (BuruShot_A_Add * 2);
    public const int BuruShop_A_Dmg_Lv_2 = BuruShot_A_Def + (BuruShot_A_Add * 0);
    public const int BuruShop_A_Dmg_Lv_3 = BuruShot_A_Def + (BuruShot_A_Add * 0);
    public const int BuruShop_A_Dmg_Lv_4 = BuruShot_A_Def + (BuruShot_A_Add * 2);
    public const int BuruShop_A_Dmg_Lv_5 = BuruShot_A_Def + (BuruShot_A_Add * 2);
    public const int BuruShop_A_Dmg_Lv_6 = BuruShot_A_Def + (BuruShot_A_Add * 3);
    public const int BuruShop_A_Dmg_Lv_7 = BuruShot_A_Def + (BuruShot_A_Add * 2);
    public const int BuruShop_A_Dmg_Lv_8 = BuruShot_A_Def + (BuruShot_A_Add * 3);
    public const int BuruShop_A_Dmg_Lv_9 = BuruShot_A_Def + (BuruShot_A_Add * 3);
    public const int BuruShop_A_Dmg_Lv_10 = BuruShot_A_Def + (BuruShot_A_Add * 4);

    public const int BuruShot_B_Def = 75;
    public const int BuruShot_B_Add = 4;
    /// <summary>
    /// Uses the same formula for shot B with its own multipliers; for example, level 8 is 75 + 4 *
    /// 9 = 111, the highest here, and level 2 is 75 + 4 * 2 = 83.
    /// </summary>
    public const int BuruShop_B_Dmg_Lv_1 = BuruShot_B_Def + (BuruShot_B_Add * 3);
    public const int BuruShop_B_Dmg_Lv_2 = BuruShot_B_Def + (BuruShot_B_Add * 2);
    public const int BuruShop_B_Dmg_Lv_3 = BuruShot_B_Def + (BuruShot_B_Add * 4);
    public const int BuruShop_B_Dmg_Lv_4 = BuruShot_B_Def + (BuruShot_B_Add * 4);
    public const int BuruShop_B_Dmg_Lv_5 = BuruShot_B_Def + (BuruShot_B_Add * 4);
    public const int BuruShop_B_Dmg_Lv_6 = BuruShot_B_Def + (BuruShot_B_Add * 4);
    public const int BuruShop_B_Dmg_Lv_7 = BuruShot_B_Def + (BuruShot_B_Add * 4);
    public const int BuruShop_B_Dmg_Lv_8 = BuruShot_B_Def + (BuruShot_B_Add * 9);
    public const int BuruShop_B_Dmg_Lv_9 = BuruShot_B_Def + (BuruShot_B_Add * 7);
    public const int BuruShop_B_Dmg_Lv_10 = BuruShot_B_Def + (BuruShot_B_Add * 6);

	/// <summary>
	/// Either slot may stay null, because each level constructor fills only the shots it uses.
	/// </summary>
	public CBurusiBullet			m_ShotA;
	public CBurusiBullet			m_ShotB;
}

public class CBurusiShotLevelData_1 : CBurusiShotLevelData
{
	public CBurusiShotLevelData_1(int _damage_A)
	{
		CBurusiFireEffect pack_a = new CBurusiFireEffect(BURUSI_BULLET.A, BURUSI_SHOT_FIRE_EFFECT.SIZE);
		// One pack with zero for its second and third arguments, then 20 and -90; most packs below
		// repeat these settings.
		CBurusiBulletDataPack bulletData = new CBurusiBulletDataPack(_damage_A, 0.0f, 0.0f, 20.0f, -90.0f, BURUSI_SHOT_COLLISION_EFFECT.SIZE, BURUSI_BULLET.A);
		
		// One fire effect for the single pack, with 0.5 as the float after the packs.
		m_ShotA = new CBurusiBullet(new CBurusiBulletDataPack[]{bulletData}, 0.5f, new CBurusiFireEffect[]{pack_a});
	}
}

public class CBurusiShotLevelData_2 : CBurusiShotLevelData
{
	public CBurusiShotLevelData_2(int _damage_B)
	{
		// Like level 1 but fills only shot B, so this level fires no A bullets.
		CBurusiFireEffect pack_a = new CBurusiFireEffect(BURUSI_BULLET.B, BURUSI_SHOT_FIRE_EFFECT.SIZE);
		CBurusiBulletDataPack bulletData = new CBurusiBulletDataPack(_damage_B, 0.0f, 0.0f, 20.0f, -90.0f, BURUSI_SHOT_COLLISION_EFFECT.SIZE, BURUSI_BULLET.B);
		
		m_ShotB = new CBurusiBullet(new CBurusiBulletDataPack[]{bulletData}, 0.5f, new CBurusiFireEffect[]{pack_a});
	}
}

public class CBurusiShotLevelData_3 : CBurusiShotLevelData
{
	public CBurusiShotLevelData_3(int _damage_A)
	{
		// Same layout as level 1; the two levels differ only in the damage value the caller
		// passes.
		CBurusiFireEffect pack_a = new CBurusiFireEffect(BURUSI_BULLET.A, BURUSI_SHOT_FIRE_EFFECT.SIZE);
		CBurusiBulletDataPack bulletData = new CBurusiBulletDataPack(_damage_A, 0.0f, 0.0f, 20.0f, -90.0f, BURUSI_SHOT_COLLISION_EFFECT.SIZE, BURUSI_BULLET.A);
		
		m_ShotA = new CBurusiBullet(new CBurusiBulletDataPack[]{bulletData}, 0.5f, new CBurusiFireEffect[]{pack_a});
	}
}

public class CBurusiShotLevelData_4 : CBurusiShotLevelData
{
	public CBurusiShotLevelData_4(int _damage_A, int _damage_B)
	{
		// The first level with both shots, each a single centred pack with its own damage.
		CBurusiFireEffect pack_a = new CBurusiFireEffect(BURUSI_BULLET.A, BURUSI_SHOT_FIRE_EFFECT.SIZE);
		CBurusiBulletDataPack bulletData_a = new CBurusiBulletDataPack(_damage_A, 0.0f, 0.0f, 20.0f, -90.0f, BURUSI_SHOT_COLLISION_EFFECT.SIZE, BURUSI_BULLET.A);
		
		CBurusiFireEffect pack_b = new CBurusiFireEffect(BURUSI_BULLET.B, BURUSI_SHOT_FIRE_EFFECT.SIZE);
		CBurusiBulletDataPack bulletData_b = new CBurusiBulletDataPack(_damage_B, 0.0f, 0.0f, 20.0f, -90.0f, BURUSI_SHOT_COLLISION_EFFECT.SIZE, BURUSI_BULLET.B);
		
		m_ShotA = new CBurusiBullet(new CBurusiBulletDataPack[]{bulletData_a}, 0.5f, new CBurusiFireEffect[]{pack_a});
		m_ShotB = new CBurusiBullet(new CBurusiBulletDataPack[]{bulletData_b}, 0.5f, new CBurusiFireEffect[]{pack_b});
	}
}

public class CBurusiShotLevelData_5 : CBurusiShotLevelData
{
	public CBurusiShotLevelData_5(int _damage_A)
	{
		CBurusiFireEffect pack_a = new CBurusiFireEffect(BURUSI_BULLET.A, BURUSI_SHOT_FIRE_EFFECT.SIZE);
		CBurusiBulletDataPack bulletData = new CBurusiBulletDataPack(_damage_A, 0.0f, 0.0f, 20.0f, -90.0f, BURUSI_SHOT_COLLISION_EFFECT.SIZE, BURUSI_BULLET.A);
		
		// Level 1's single A pack, with the float after the packs lowered from 0.5 to 0.3.
		m_ShotA = new CBurusiBullet(new CBurusiBulletDataPack[]{bulletData}, 0.3f, new CBurusiFireEffect[]{pack_a});
	}
}

public class CBurusiShotLevelData_6 : CBurusiShotLevelData
{
	public CBurusiShotLevelData_6(int _damage_A)
	{
		// Two fire effects to match the two packs, keeping one effect per pack as in every level.
		CBurusiFireEffect[] pack_a = new CBurusiFireEffect[2];
		pack_a[0] = new CBurusiFireEffect(BURUSI_BULLET.A, BURUSI_SHOT_FIRE_EFFECT.SIZE);
		pack_a[1] = new CBurusiFireEffect(BURUSI_BULLET.A, BURUSI_SHOT_FIRE_EFFECT.SIZE);
		// A pair mirrored at -0.14 and 0.14 that share one damage value.
		CBurusiBulletDataPack bulletData_a = new CBurusiBulletDataPack(_damage_A, -0.14f, 0.0f, 20.0f, -90.0f, BURUSI_SHOT_COLLISION_EFFECT.SIZE, BURUSI_BULLET.A);
		CBurusiBulletDataPack bulletData_b = new CBurusiBulletDataPack(_damage_A, 0.14f, 0.0f, 20.0f, -90.0f, BURUSI_SHOT_COLLISION_EFFECT.SIZE, BURUSI_BULLET.A);
		
		m_ShotA = new CBurusiBullet(new CBurusiBulletDataPack[]{bulletData_a, bulletData_b}, 0.3f, pack_a);
	}
}

public class CBurusiShotLevelData_7 : CBurusiShotLevelData
{
	public CBurusiShotLevelData_7(int _damage_A)
	{
		CBurusiFireEffect[] pack_a = new CBurusiFireEffect[2];
		pack_a[0] = new CBurusiFireEffect(BURUSI_BULLET.A, BURUSI_SHOT_FIRE_EFFECT.SIZE);
		pack_a[1] = new CBurusiFireEffect(BURUSI_BULLET.A, BURUSI_SHOT_FIRE_EFFECT.SIZE);
		// A wider pair at -0.6 and 0.6, with the fifth argument also split: -120 for the left pack
		// and -60 for the right, instead of -90 for both.
		CBurusiBulletDataPack bulletData_a = new CBurusiBulletDataPack(_damage_A, -0.6f, 0.0f, 20.0f, -120.0f, BURUSI_SHOT_COLLISION_EFFECT.SIZE, BURUSI_BULLET.A);
		CBurusiBulletDataPack bulletData_b = new CBurusiBulletDataPack(_damage_A, 0.6f, 0.0f, 20.0f, -60.0f, BURUSI_SHOT_COLLISION_EFFECT.SIZE, BURUSI_BULLET.A);
		
		m_ShotA = new CBurusiBullet(new CBurusiBulletDataPack[]{bulletData_a, bulletData_b}, 0.3f, pack_a);
	}
}

public class CBurusiShotLevelData_8 : CBurusiShotLevelData
{
	public CBurusiShotLevelData_8(int _damage_A, int _damage_B)
	{
		// Three A effects for the three A packs, placed at the centre and at -0.4 and 0.4.
		CBurusiFireEffect[] pack_a = new CBurusiFireEffect[3];
		pack_a[0] = new CBurusiFireEffect(BURUSI_BULLET.A, BURUSI_SHOT_FIRE_EFFECT.SIZE);
		pack_a[1] = new CBurusiFireEffect(BURUSI_BULLET.A, BURUSI_SHOT_FIRE_EFFECT.SIZE);
		pack_a[2] = new CBurusiFireEffect(BURUSI_BULLET.A, BURUSI_SHOT_FIRE_EFFECT.SIZE);
		CBurusiBulletDataPack bulletData_a = new CBurusiBulletDataPack(_damage_A, 0.0f, 0.0f, 20.0f, -90.0f, BURUSI_SHOT_COLLISION_EFFECT.SIZE, BURUSI_BULLET.A);
		CBurusiBulletDataPack bulletData_b = new CBurusiBulletDataPack(_damage_A, 0.4f, 0.0f, 20.0f, -90.0f, BURUSI_SHOT_COLLISION_EFFECT.SIZE, BURUSI_BULLET.A);
		CBurusiBulletDataPack bulletData_c = new CBurusiBulletDataPack(_damage_A, -0.4f, 0.0f, 20.0f, -90.0f, BURUSI_SHOT_COLLISION_EFFECT.SIZE, BURUSI_BULLET.A);
		
		CBurusiFireEffect pack_b = new CBurusiFireEffect(BURUSI_BULLET.B, BURUSI_SHOT_FIRE_EFFECT.SIZE);
		CBurusiBulletDataPack bulletData_d = new CBurusiBulletDataPack(_damage_B, 0.0f, 0.0f, 20.0f, -90.0f, BURUSI_SHOT_COLLISION_EFFECT.SIZE, BURUSI_BULLET.B);
		
		m_ShotA = new CBurusiBullet(new CBurusiBulletDataPack[]{bulletData_a, bulletData_b, bulletData_c}, 0.2f, pack_a);
		// Shot B gets its own float, 0.15, separate from shot A's 0.2.
		m_ShotB = new CBurusiBullet(new CBurusiBulletDataPack[]{bulletData_d}, 0.15f, new CBurusiFireEffect[]{pack_b});
	}
}

public class CBurusiShotLevelData_9 : CBurusiShotLevelData
{
	public CBurusiShotLevelData_9(int _damage_A, int _damage_B)
	{
		CBurusiFireEffect[] pack_a = new CBurusiFireEffect[3];
		pack_a[0] = new CBurusiFireEffect(BURUSI_BULLET.A, BURUSI_SHOT_FIRE_EFFECT.SIZE);
		pack_a[1] = new CBurusiFireEffect(BURUSI_BULLET.A, BURUSI_SHOT_FIRE_EFFECT.SIZE);
		pack_a[2] = new CBurusiFireEffect(BURUSI_BULLET.A, BURUSI_SHOT_FIRE_EFFECT.SIZE);
		CBurusiBulletDataPack bulletData_a = new CBurusiBulletDataPack(_damage_A, 0.0f, 0.0f, 20.0f, -90.0f, BURUSI_SHOT_COLLISION_EFFECT.SIZE, BURUSI_BULLET.A);
		CBurusiBulletDataPack bulletData_b = new CBurusiBulletDataPack(_damage_A, 0.4f, 0.0f, 20.0f, -90.0f, BURUSI_SHOT_COLLISION_EFFECT.SIZE, BURUSI_BULLET.A);
		CBurusiBulletDataPack bulletData_c = new CBurusiBulletDataPack(_damage_A, -0.4f, 0.0f, 20.0f, -90.0f, BURUSI_SHOT_COLLISION_EFFECT.SIZE, BURUSI_BULLET.A);
		
		CBurusiFireEffect pack_b = new CBurusiFireEffect(BURUSI_BULLET.B, BURUSI_SHOT_FIRE_EFFECT.SIZE);
		CBurusiBulletDataPack bulletData_d = new CBurusiBulletDataPack(_damage_B, 0.0f, 0.0f, 20.0f, -90.0f, BURUSI_SHOT_COLLISION_EFFECT.SIZE, BURUSI_BULLET.B);
		
		// Level 8's layout with shot A's float cut from 0.2 to 0.18; shot B is unchanged.
		m_ShotA = new CBurusiBullet(new CBurusiBulletDataPack[]{bulletData_a, bulletData_b, bulletData_c}, 0.18f, pack_a);
		m_ShotB = new CBurusiBullet(new CBurusiBulletDataPack[]{bulletData_d}, 0.15f, new CBurusiFireEffect[]{pack_b});
	}
}

public class CBurusiShotLevelData_10 : CBurusiShotLevelData
{
	public CBurusiShotLevelData_10(int _damage_A, int _damage_B)
	{
		CBurusiFireEffect[] pack_a = new CBurusiFireEffect[3];
		pack_a[0] = new CBurusiFireEffect(BURUSI_BULLET.A, BURUSI_SHOT_FIRE_EFFECT.SIZE);
		pack_a[1] = new CBurusiFireEffect(BURUSI_BULLET.A, BURUSI_SHOT_FIRE_EFFECT.SIZE);
		pack_a[2] = new CBurusiFireEffect(BURUSI_BULLET.A, BURUSI_SHOT_FIRE_EFFECT.SIZE);
		CBurusiBulletDataPack bulletData_a = new CBurusiBulletDataPack(_damage_A, 0.0f, 0.0f, 20.0f, -90.0f, BURUSI_SHOT_COLLISION_EFFECT.SIZE, BURUSI_BULLET.A);
		// The side packs are pushed out to -0.7 and 0.7.
		CBurusiBulletDataPack bulletData_b = new CBurusiBulletDataPack(_damage_A, 0.7f, 0.0f, 20.0f, -90.0f, BURUSI_SHOT_COLLISION_EFFECT.SIZE, BURUSI_BULLET.A);
		CBurusiBulletDataPack bulletData_c = new CBurusiBulletDataPack(_damage_A, -0.7f, 0.0f, 20.0f, -90.0f, BURUSI_SHOT_COLLISION_EFFECT.SIZE, BURUSI_BULLET.A);
		
		CBurusiFireEffect[] pack_b = new CBurusiFireEffect[2];
		pack_b[0] = new CBurusiFireEffect(BURUSI_BULLET.B, BURUSI_SHOT_FIRE_EFFECT.SIZE);
		pack_b[1] = new CBurusiFireEffect(BURUSI_BULLET.B, BURUSI_SHOT_FIRE_EFFECT.SIZE);
		// Shot B becomes a pair at -0.2 and 0.2, with two fire effects to match.
		CBurusiBulletDataPack bulletData_d = new CBurusiBulletDataPack(_damage_B, -0.2f, 0.0f, 20.0f, -90.0f, BURUSI_SHOT_COLLISION_EFFECT.SIZE, BURUSI_BULLET.B);
		CBurusiBulletDataPack bulletData_e = new CBurusiBulletDataPack(_damage_B, 0.2f, 0.0f, 20.0f, -90.0f, BURUSI_SHOT_COLLISION_EFFECT.SIZE, BURUSI_BULLET.B);
		
		// The floats here are 0.14 for shot A and 0.15 for shot B.
		m_ShotA = new CBurusiBullet(new CBurusiBulletDataPack[]{bulletData_a, bulletData_b, bulletData_c}, 0.14f, pack_a);
		m_ShotB = new CBurusiBullet(new CBurusiBulletDataPack[]{bulletData_d, bulletData_e}, 0.15f, pack_b);
	}
}
