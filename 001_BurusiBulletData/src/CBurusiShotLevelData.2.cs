/*
 * Holds the shot patterns for the pet's ten shot levels. Each level subclass fills m_ShotA, and
 * levels 4 to 10 also fill m_ShotB. Each pattern is a CBurusiBullet built from an interval
 * constant, an array of fire-effect placements and an array of bullet data.
 * CBurusi.CreateShotAttack picks the subclass by level and passes in the damage read from the pet
 * table. The constructor gives that one damage value to every bullet entry in both patterns.
 * Besides that argument, the patterns are fixed, so changing a level means editing its constructor
 * or the constants it reads.
 */
using UnityEngine;

/// <summary>
/// Base for the level classes: it holds the shared constants and the two pattern fields. It assigns
/// neither pattern itself, so a bare instance has both fields null.
/// </summary>
public class CBurusiShotLevelData
{
	public const int	BuruShot_Def				= 50;
	public const int	BuruShot_Add				= 35;

	public const int	BuruShot_M_1_Dmg_Lv_1		= 71;
	public const int	BuruShot_M_1_Dmg_Lv_2		= 43;
	public const int	BuruShot_M_1_Dmg_Lv_3		= 102;
	public const int	BuruShot_M_0110_Dmg_Lv_4	= 35;
	public const int	BuruShot_S_1001_Dmg_Lv_4	= 22;
	public const int	BuruShot_M_00100_Dmg_Lv_5	= 31;
	public const int	BuruShot_M_01010_Dmg_Lv_5	= 29;
	public const int	BuruShot_S_10001_Dmg_Lv_5	= 23;
	public const int	BuruShot_M_010_Dmg_Lv_6		= 73;
	public const int	BuruShot_S_101_Dmg_Lv_6		= 47;
	public const int	BuruShot_M_0110_Dmg_Lv_7	= 60;
	public const int	BuruShot_S_1001_Dmg_Lv_7	= 36;
	public const int	BuruShot_M_0110_Dmg_Lv_8	= 68;
	public const int	BuruShot_S_1001_Dmg_Lv_8	= 40;
	public const int	BuruShot_M_00100_Dmg_Lv_9	= 73;
	public const int	BuruShot_M_01010_Dmg_Lv_9	= 47;
	public const int	BuruShot_S_10001_Dmg_Lv_9	= 39;
	public const int	BuruShot_M_0001000_Dmg_Lv_10 = 54;
	public const int	BuruShot_M_0010100_Dmg_Lv_10 = 40;
	public const int	BuruShot_S_0100010_Dmg_Lv_10 = 40;
	public const int	BuruShot_S_1000001_Dmg_Lv_10 = 33;

	public const float BuruShot_M_Def		= 17.0f;
	public const float BuruShot_S_Def		= 17.0f;
	public const float BuruShot_M_Add		= 0.8f;
	public const float BuruShot_S_Add		= 0.8f;

	/// <summary>
	/// Speeds by level. m_ShotA bullets read the M_Spd constant of their level and m_ShotB bullets
	/// read the S_Spd one. Levels 1 to 3 have only an M value because they build no m_ShotB. For
	/// example, level 4 gives m_ShotA 18.6 and m_ShotB 17.0.
	/// </summary>
	public const float BuruShot_M_Spd_Lv_1 = 17.0f;
	public const float BuruShot_M_Spd_Lv_2 = 17.8f;
	public const float BuruShot_M_Spd_Lv_3 = 17.8f;
	public const float BuruShot_M_Spd_Lv_4 = 18.6f;
	public const float BuruShot_S_Spd_Lv_4 = 17.0f;
	public const float BuruShot_M_Spd_Lv_5 = 18.6f;
	public const float BuruShot_S_Spd_Lv_5 = 17.8f;
	public const float BuruShot_M_Spd_Lv_6 = 19.4f;
	public const float BuruShot_S_Spd_Lv_6 = 18.6f;
	public const float BuruShot_M_Spd_Lv_7 = 19.4f;
	public const float BuruShot_S_Spd_Lv_7 = 18.6f;
	public const float BuruShot_M_Spd_Lv_8 = 20.2f;
	public const float BuruShot_S_Spd_Lv_8 = 19.4f;
	public const float BuruShot_M_Spd_Lv_9 = 20.2f;
	public const float BuruShot_S_Spd_Lv_9 = 19.4f;
	public const float BuruShot_M_Spd_Lv_10 = 21.0f;
	public const float BuruShot_S_Spd_Lv_10 = 20.2f;

	public const float BuruShot_M_SInt_Def = 0.03f;
	public const float BuruShot_S_SInt_Def = 0.03f;

	/// <summary>
	/// These are passed as the first CBurusiBullet argument, with M for m_ShotA and S for m_ShotB.
	/// All of them equal 0.03f, so every level and both patterns share one value until one of these
	/// is edited.
	/// </summary>
	public const float BuruShot_M_SInt_Lv_1 = 0.03f;
	public const float BuruShot_M_SInt_Lv_2 = 0.03f;
	public const float BuruShot_M_SInt_Lv_3 = 0.03f;
	public const float BuruShot_M_SInt_Lv_4 = 0.03f;
	public const float BuruShot_S_SInt_Lv_4 = 0.03f;
	public const float BuruShot_M_SInt_Lv_5 = 0.03f;
	public const float BuruShot_S_SInt_Lv_5 = 0.03f;
	public const float BuruShot_M_SInt_Lv_6 = 0.03f;
	public const float BuruShot_S_SInt_Lv_6 = 0.03f;
	public const float BuruShot_M_SInt_Lv_7 = 0.03f;
	public const float BuruShot_S_SInt_Lv_7 = 0.03f;
	public const float BuruShot_M_SInt_Lv_8 = 0.03f;
	public const float BuruShot_S_SInt_Lv_8 = 0.03f;
	public const float BuruShot_M_SInt_Lv_9 = 0.03f;
	public const float BuruShot_S_SInt_Lv_9 = 0.03f;
	public const float BuruShot_M_SInt_Lv_10 = 0.03f;
	public const float BuruShot_S_SInt_Lv_10 = 0.03f;

	/// <summary>
	/// First pattern. Every level subclass sets it.
	/// </summary>
	public BurusiBulletData.CBurusiBullet m_ShotA;
	/// <summary>
	/// Second pattern. Only levels 4 to 10 set it, and it stays null for levels 1 to 3, so anything
	/// reading it must allow for null.
	/// </summary>
	public BurusiBulletData.CBurusiBullet m_ShotB;
}
#region ─ LV.1 ───────────────────────────────────────────
/// <summary>
/// Level 1: a single centred entry in m_ShotA, and no m_ShotB.
/// </summary>
public class CBurusiShotLevelData_1 : CBurusiShotLevelData
{
	public CBurusiShotLevelData_1(int _damage) {
		// One S fire effect and one bullet, both with first and third trailing values of 0. The
		// bullet's second value is 0.6 and the effect's is 0.5. The bullet type is BURUSI_SHOT_B.S
		// even though it fills m_ShotA. Level 2 does the same, while levels 3 to 10 use
		// BURUSI_SHOT_A in m_ShotA.
		m_ShotA = new BurusiBulletData.CBurusiBullet(
			BuruShot_M_SInt_Lv_1
			, new BurusiBulletData.CBurusiFireEffectData[]	{
				// ビーム発射エフェクト配置データ(Sサイズ)
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.S
					, 0.0f, 0.5f, 0.0f
				),
			}
			, new BurusiBulletData.CBurusiBulletData[]		{
				// ビーム物理データ(Sサイズ:Mサイズ統一)
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_B.S
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.S
					, BuruShot_M_Spd_Lv_1, 0.0f
					, 0.0f, 0.6f, 0.0f
				),
			}
		);
	}
}
#endregion ─────────────────────────────────────────────


#region ─ LV.10 ──────────────────────────────────────────
/// <summary>
/// Level 10 sits between levels 1 and 2 in this file. The order has no effect, because
/// CreateShotAttack names each class directly.
/// </summary>
public class CBurusiShotLevelData_10 : CBurusiShotLevelData
{
	/// <summary>
	/// Builds the widest pattern: three M entries in m_ShotA and four in m_ShotB, seven bullet
	/// entries in all, each dealing _damage.
	/// </summary>
	public CBurusiShotLevelData_10(int _damage) {
		// A centre entry plus a mirrored pair. The pair negates the first and third values
		// (-0.32/-2.3 and 0.32/2.3) and keeps the second value the same. Each bullet repeats its
		// effect's first and third values and sits higher on the second value, for example the
		// centre goes from 0.6 to 1.1. Level 9 has the same layout with ±2.2 as the third value.
		m_ShotA = new BurusiBulletData.CBurusiBullet(
			BuruShot_M_SInt_Lv_10
			, new BurusiBulletData.CBurusiFireEffectData[]	{
				// ビーム発射エフェクト配置データ(Mサイズ)
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.M
					, 0.0f, 0.6f, 0.0f
				),
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.M
					, -0.32f, 0.39999998f, -2.3f
				),
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.M
					, 0.32f, 0.39999998f, 2.3f
				),
			}
			, new BurusiBulletData.CBurusiBulletData[]		{
				// ビーム物理データ(Mサイズ)
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_A.M
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.M
					, BuruShot_M_Spd_Lv_10, 0.0f
					, 0.0f, 1.1f, 0.0f
				),
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_A.M
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.M
					, BuruShot_M_Spd_Lv_10, 0.0f
					, -0.32f, 0.9f, -2.3f
				),
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_A.M
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.M
					, BuruShot_M_Spd_Lv_10, 0.0f
					, 0.32f, 0.9f, 2.3f
				),
			}
		);
		// Two mirrored pairs: an inner one at ±0.54/±3.7 and an outer one at ±0.75/±5.0. They use
		// BURUSI_SHOT_B.M, M collision effects, BuruShot_S_Spd_Lv_10 (20.2) and the S interval.
		// The bullets keep their effects' first and third values and use second values 0.3 and
		// 0.7.
		m_ShotB = new BurusiBulletData.CBurusiBullet(
			BuruShot_S_SInt_Lv_10
			, new BurusiBulletData.CBurusiFireEffectData[]	{
				// ビーム発射エフェクト配置データ(Mサイズ)
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.M
					, -0.54f, 0.0f, -3.7f
				),
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.M
					, 0.54f, 0.0f, 3.7f
				),
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.M
					, -0.75f, 0.29999998f, -5.0f
				),
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.M
					, 0.75f, 0.29999998f, 5.0f
				),
			}
			, new BurusiBulletData.CBurusiBulletData[]		{
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_B.M
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.M
					, BuruShot_S_Spd_Lv_10, 0.0f
					, -0.54f, 0.3f, -3.7f
				),
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_B.M
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.M
					, BuruShot_S_Spd_Lv_10, 0.0f
					, 0.54f, 0.3f, 3.7f
				),
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_B.M
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.M
					, BuruShot_S_Spd_Lv_10, 0.0f
					, -0.75f, 0.7f, -5.0f
				),
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_B.M
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.M
					, BuruShot_S_Spd_Lv_10, 0.0f
					, 0.75f, 0.7f, 5.0f
				),
			}
		);
	}
}
#endregion ─────────────────────────────────────────────

#region ─ LV.2 ───────────────────────────────────────────
/// <summary>
/// Level 2: only m_ShotA, as a mirrored pair of S entries.
/// </summary>
public class CBurusiShotLevelData_2 : CBurusiShotLevelData
{
	/// <summary>
	/// As at level 1, both bullets use BURUSI_SHOT_B.S together with the M speed constant, so
	/// changing level 2's speed means editing BuruShot_M_Spd_Lv_2.
	/// </summary>
	public CBurusiShotLevelData_2(int _damage) {
		// The pair sits at -0.12/-0.8 and 0.12/0.8. The effects use second value 0.5 and the
		// bullets 0.6, the same heights as level 1's single entry.
		m_ShotA = new BurusiBulletData.CBurusiBullet(
			BuruShot_M_SInt_Lv_2
			, new BurusiBulletData.CBurusiFireEffectData[]	{
				// ビーム発射エフェクト配置データ(Sサイズ)
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.S
					, -0.12f, 0.5f, -0.8f
				),
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.S
					, 0.12f, 0.5f, 0.8f
				),
			}
			, new BurusiBulletData.CBurusiBulletData[]		{
				// ビーム物理データ(Sサイズ:Mサイズ統一)
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_B.S
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.S
					, BuruShot_M_Spd_Lv_2, 0.0f
					, -0.12f, 0.6f, -0.8f
				),
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_B.S
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.S
					, BuruShot_M_Spd_Lv_2, 0.0f
					, 0.12f, 0.6f, 0.8f
				),
			}
		);
	}
}
#endregion ─────────────────────────────────────────────

#region ─ LV.3 ───────────────────────────────────────────
/// <summary>
/// Level 3: one centred entry again, now with an M fire effect, a BURUSI_SHOT_A.M bullet and an M
/// collision effect.
/// </summary>
public class CBurusiShotLevelData_3 : CBurusiShotLevelData
{
	public CBurusiShotLevelData_3(int _damage) {
		// The bullet's second value is 0.9 and the effect's is 0.55. m_ShotB stays null, as at
		// levels 1 and 2.
		m_ShotA = new BurusiBulletData.CBurusiBullet(
			BuruShot_M_SInt_Lv_3
			, new BurusiBulletData.CBurusiFireEffectData[]	{
				// ビーム発射エフェクト配置データ(Mサイズ)
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.M
					, 0.0f, 0.55f, 0.0f
				),
			}
			, new BurusiBulletData.CBurusiBulletData[]		{
				// ビーム物理データ(Mサイズ)
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_A.M
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.M
					, BuruShot_M_Spd_Lv_3, 0.0f
					, 0.0f, 0.9f, 0.0f
				),
			}
		);
	}
}
#endregion ─────────────────────────────────────────────

#region ─ LV.4 ───────────────────────────────────────────
/// <summary>
/// Level 4 is the first level to fill m_ShotB, so from here on the attack carries two patterns,
/// each with its own interval and speed constant.
/// </summary>
public class CBurusiShotLevelData_4 : CBurusiShotLevelData
{
	public CBurusiShotLevelData_4(int _damage) {
		// A mirrored S pair. The bullets use first values ±0.1 and the fire effects use ±0.18. The
		// second value (0.4) and the third values (±1.1) are the same for effects and bullets.
		m_ShotA = new BurusiBulletData.CBurusiBullet(
			BuruShot_M_SInt_Lv_4
			, new BurusiBulletData.CBurusiFireEffectData[]	{
				// ビーム発射エフェクト配置データ(Sサイズ)
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.S
					, -0.18f, 0.4f,  -1.1f
				),
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.S
					, 0.18f, 0.4f,  1.1f
				),
			}
			, new BurusiBulletData.CBurusiBulletData[]		{
				// ビーム物理データ(Sサイズ)
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_A.S
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.S
					, BuruShot_M_Spd_Lv_4, 0.0f
					, -0.1f, 0.4f, -1.1f
				),
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_A.S
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.S
					, BuruShot_M_Spd_Lv_4, 0.0f
					, 0.1f, 0.4f, 1.1f
				),
			}
		);
		// An outer S pair at ±0.28/±2.0 using BURUSI_SHOT_B.S and BuruShot_S_Spd_Lv_4. The effects
		// use second value 0.1 and the bullets 0.2.
		m_ShotB = new BurusiBulletData.CBurusiBullet(
			BuruShot_S_SInt_Lv_4
			, new BurusiBulletData.CBurusiFireEffectData[]	{
				// ビーム発射エフェクト配置データ(Sサイズ)
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.S
					, -0.28f, 0.1f, -2.0f
				),
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.S
					, 0.28f, 0.1f, 2.0f
				),
			}
			, new BurusiBulletData.CBurusiBulletData[]		{
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_B.S
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.S
					, BuruShot_S_Spd_Lv_4, 0.0f
					, -0.28f, 0.2f, -2.0f
				),
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_B.S
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.S
					, BuruShot_S_Spd_Lv_4, 0.0f
					, 0.28f, 0.2f, 2.0f
				),
			}
		);
	}
}
#endregion ─────────────────────────────────────────────

#region ─ LV.5 ───────────────────────────────────────────
/// <summary>
/// Level 5: three S entries in m_ShotA and a wider S pair in m_ShotB, five bullet entries in all.
/// </summary>
public class CBurusiShotLevelData_5 : CBurusiShotLevelData
{
	public CBurusiShotLevelData_5(int _damage) {
		// A centre entry plus a pair at ±0.18/±1.4. The centre bullet's second value rises to 0.7,
		// while the side bullets keep their effects' 0.4. The +0.18f literal equals 0.18f.
		m_ShotA = new BurusiBulletData.CBurusiBullet(
			BuruShot_M_SInt_Lv_5
			, new BurusiBulletData.CBurusiFireEffectData[]	{
				// ビーム発射エフェクト配置データ(Sサイズ)
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.S
					, 0.0f, 0.5f, 0.0f
				),
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.S
					, -0.18f, 0.4f, -1.4f
				),
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.S
					, +0.18f, 0.4f, 1.4f
				),
			}
			, new BurusiBulletData.CBurusiBulletData[]		{
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_A.S
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.S
					, BuruShot_M_Spd_Lv_5, 0.0f
					, 0.0f, 0.7f, 0.0f
				),
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_A.S
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.S
					, BuruShot_M_Spd_Lv_5, 0.0f
					, -0.18f, 0.4f, -1.4f
				),
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_A.S
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.S
					, BuruShot_M_Spd_Lv_5, 0.0f
					, 0.18f, 0.4f, 1.4f
				),
			}
		);
		// A pair at ±0.32/±2.6, with effects at 0.1 and bullets at 0.2. The layout is like level
		// 4's m_ShotB but spread further on both the first and third values.
		m_ShotB = new BurusiBulletData.CBurusiBullet(
			BuruShot_S_SInt_Lv_5
			, new BurusiBulletData.CBurusiFireEffectData[]	{
				// ビーム発射エフェクト配置データ(Sサイズ)
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.S
					, -0.32f, 0.1f, -2.6f
				),
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.S
					, 0.32f, 0.1f, 2.6f
				),
			}
			, new BurusiBulletData.CBurusiBulletData[]		{
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_B.S
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.S
					, BuruShot_S_Spd_Lv_5, 0.0f
					, -0.32f, 0.2f, -2.6f
				),
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_B.S
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.S
					, BuruShot_S_Spd_Lv_5, 0.0f
					, 0.32f, 0.2f, 2.6f
				),
			}
		);
	}
}
#endregion ─────────────────────────────────────────────

#region ─ LV.6 ───────────────────────────────────────────
/// <summary>
/// Level 6 moves both patterns to M fire and collision effects: one centred BURUSI_SHOT_A.M entry
/// plus a BURUSI_SHOT_B.M pair.
/// </summary>
public class CBurusiShotLevelData_6 : CBurusiShotLevelData
{
	public CBurusiShotLevelData_6(int _damage) {
		// A single centre bullet at second value 1.0 over an effect at 0.6. The mirrored entries
		// of level 5 are dropped from m_ShotA.
		m_ShotA = new BurusiBulletData.CBurusiBullet(
			BuruShot_M_SInt_Lv_6
			, new BurusiBulletData.CBurusiFireEffectData[]	{
				// ビーム発射エフェクト配置データ(Mサイズ)
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.M
					, 0.0f, 0.6f, 0.0f
				),
			}
			, new BurusiBulletData.CBurusiBulletData[]		{
				// ビーム物理データ(Mサイズ)
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_A.M
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.M
					, BuruShot_M_Spd_Lv_6, 0.0f
					, 0.0f, 1.0f, 0.0f
				),
			}
		);
		// A pair at ±0.42/±1.5, with effects at 0.3 and bullets at 0.4. Its BuruShot_S_Spd_Lv_6
		// (18.6) is below m_ShotA's 19.4.
		m_ShotB = new BurusiBulletData.CBurusiBullet(
			BuruShot_S_SInt_Lv_6
			, new BurusiBulletData.CBurusiFireEffectData[]	{
				// ビーム発射エフェクト配置データ(Mサイズ)
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.M
					, -0.42f, 0.3f, -1.5f
				),
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.M
					, 0.42f, 0.3f, 1.5f
				),
			}
			, new BurusiBulletData.CBurusiBulletData[]		{
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_B.M
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.M
					, BuruShot_S_Spd_Lv_6, 0.0f
					, -0.42f, 0.4f, -1.5f
				),
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_B.M
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.M
					, BuruShot_S_Spd_Lv_6, 0.0f
					, 0.42f, 0.4f, 1.5f
				),
			}
		);
	}
}
#endregion ─────────────────────────────────────────────

#region ─ LV.7 ───────────────────────────────────────────
/// <summary>
/// Level 7: m_ShotA becomes an M pair with no centre entry. m_ShotB goes back to S fire effects,
/// bullets and collisions after level 6's M.
/// </summary>
public class CBurusiShotLevelData_7 : CBurusiShotLevelData
{
	public CBurusiShotLevelData_7(int _damage) {
		// A pair at ±0.24/±0.7. The bullets sit at second value 0.9, above their effects.
		m_ShotA = new BurusiBulletData.CBurusiBullet(
			BuruShot_M_SInt_Lv_7
			, new BurusiBulletData.CBurusiFireEffectData[]	{
				// ビーム発射エフェクト配置データ(Mサイズ)
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.M
					, -0.24f, 0.39999998f, -0.7f
				),
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.M
					, 0.24f, 0.39999998f, 0.7f
				),
			}
			, new BurusiBulletData.CBurusiBulletData[]		{
				// ビーム物理データ(Mサイズ)
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_A.M
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.M
					, BuruShot_M_Spd_Lv_7, 0.0f
					, -0.24f, 0.9f, -0.7f
				),
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_A.M
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.M
					, BuruShot_M_Spd_Lv_7, 0.0f
					, 0.24f, 0.9f, 0.7f
				),
			}
		);
		// A pair at ±0.52/±1.7 using BuruShot_S_Spd_Lv_7. The bullets sit at second value 0.5.
		m_ShotB = new BurusiBulletData.CBurusiBullet(
			BuruShot_S_SInt_Lv_7
			, new BurusiBulletData.CBurusiFireEffectData[]	{
				// ビーム発射エフェクト配置データ(Sサイズ)
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.S
					, -0.52f, 0.19999999f, -1.7f
				),
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.S
					, 0.52f, 0.19999999f, 1.7f
				),
			}
			, new BurusiBulletData.CBurusiBulletData[]		{
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_B.S
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.S
					, BuruShot_S_Spd_Lv_7, 0.0f
					, -0.52f, 0.5f, -1.7f
				),
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_B.S
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.S
					, BuruShot_S_Spd_Lv_7, 0.0f
					, 0.52f, 0.5f, 1.7f
				),
			}
		);
	}
}
#endregion ─────────────────────────────────────────────

#region ─ LV.8 ───────────────────────────────────────────
/// <summary>
/// Level 8 keeps level 7's layout with slightly wider spacing and faster speeds, and puts m_ShotB
/// back to M size.
/// </summary>
public class CBurusiShotLevelData_8 : CBurusiShotLevelData
{
	public CBurusiShotLevelData_8(int _damage) {
		// Apart from BuruShot_M_Spd_Lv_8 (20.2 against level 7's 19.4), only the third values
		// differ from level 7: ±0.9 instead of ±0.7.
		m_ShotA = new BurusiBulletData.CBurusiBullet(
			BuruShot_M_SInt_Lv_8
			, new BurusiBulletData.CBurusiFireEffectData[]	{
				// ビーム発射エフェクト配置データ(Mサイズ)
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.M
					, -0.24f, 0.39999998f, -0.9f
				),
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.M
					, 0.24f, 0.39999998f, 0.9f
				),
			}
			, new BurusiBulletData.CBurusiBulletData[]		{
				// ビーム物理データ(Mサイズ)
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_A.M
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.M
					, BuruShot_M_Spd_Lv_8, 0.0f
					, -0.24f, 0.9f, -0.9f
				),
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_A.M
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.M
					, BuruShot_M_Spd_Lv_8, 0.0f
					, 0.24f, 0.9f, 0.9f
				),
			}
		);
		// A pair at ±0.54/±1.9 with M bullets and M collision effects. The bullets sit at second
		// value 0.5.
		m_ShotB = new BurusiBulletData.CBurusiBullet(
			BuruShot_S_SInt_Lv_8
			, new BurusiBulletData.CBurusiFireEffectData[]	{
				// ビーム発射エフェクト配置データ(Mサイズ)
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.M
					, -0.54f, 0.19999999f, -1.9f
				),
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.M
					, 0.54f, 0.19999999f, 1.9f
				),
			}
			, new BurusiBulletData.CBurusiBulletData[]		{
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_B.M
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.M
					, BuruShot_S_Spd_Lv_8, 0.0f
					, -0.54f, 0.5f, -1.9f
				),
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_B.M
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.M
					, BuruShot_S_Spd_Lv_8, 0.0f
					, 0.54f, 0.5f, 1.9f
				),
			}
		);
	}
}
#endregion ─────────────────────────────────────────────

#region ─ LV.9 ───────────────────────────────────────────
/// <summary>
/// Level 9: the same m_ShotA shape as level 10, but m_ShotB has a single outer pair instead of two.
/// </summary>
public class CBurusiShotLevelData_9 : CBurusiShotLevelData
{
	public CBurusiShotLevelData_9(int _damage) {
		// A centre entry plus a pair at ±0.32/±2.2. The centre bullet is at second value 1.1 and
		// the side bullets at 0.9.
		m_ShotA = new BurusiBulletData.CBurusiBullet(
			BuruShot_M_SInt_Lv_9
			, new BurusiBulletData.CBurusiFireEffectData[]	{
				// ビーム発射エフェクト配置データ(Mサイズ)
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.M
					, 0.0f, 0.6f, 0.0f
				),
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.M
					, -0.32f, 0.39999998f, -2.2f
				),
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.M
					, 0.32f, 0.39999998f, 2.2f
				),
			}
			, new BurusiBulletData.CBurusiBulletData[]		{
				// ビーム物理データ(Mサイズ)
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_A.M
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.M
					, BuruShot_M_Spd_Lv_9, 0.0f
					, 0.0f, 1.1f, 0.0f
				),
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_A.M
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.M
					, BuruShot_M_Spd_Lv_9, 0.0f
					, -0.32f, 0.9f, -2.2f
				),
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_A.M
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.M
					, BuruShot_M_Spd_Lv_9, 0.0f
					, 0.32f, 0.9f, 2.2f
				),
			}
		);
		// A pair at ±0.55/±3.7 with M bullets at second value 0.5, using BuruShot_S_Spd_Lv_9
		// (19.4).
		m_ShotB = new BurusiBulletData.CBurusiBullet(
			BuruShot_S_SInt_Lv_9
			, new BurusiBulletData.CBurusiFireEffectData[]	{
				// ビーム発射エフェクト配置データ(Mサイズ)
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.M
					, -0.55f, 0.19999999f, -3.7f
				),
				new BurusiBulletData.CBurusiFireEffectData(
					BurusiBulletData.BURUSI_SHOT_FIRE_EFFECT.M
					, 0.55f, 0.19999999f, 3.7f
				),
			}
			, new BurusiBulletData.CBurusiBulletData[]		{
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_B.M
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.M
					, BuruShot_S_Spd_Lv_9, 0.0f
					, -0.55f, 0.5f, -3.7f
				),
				new BurusiBulletData.CBurusiBulletData(
					_damage
					, BurusiBulletData.BURUSI_SHOT_B.M
					, BurusiBulletData.BURUSI_SHOT_COLLISION_EFFECT.M
					, BuruShot_S_Spd_Lv_9, 0.0f
					, 0.55f, 0.5f, 3.7f
				),
			}
		);
	}
}
#endregion ─────────────────────────────────────────────
