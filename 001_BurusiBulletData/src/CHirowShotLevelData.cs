/// <summary>
/// Holds per-level tuning numbers for three shot kinds, plus the three shot slots that each level
/// subclass fills in its constructor. Shot A takes its fire interval and speed from the M_
/// constants. Shot B takes them from the S_ constants, plus an extra S_Spd_Add value. Shot D takes
/// them from the B_ constants. The constructor for level n reads the constants suffixed Lv_n and
/// builds a HirowBulletData.CHirowBullet for each shot it fires; any slot that level does not build
/// is left unassigned. Damage reaches each constructor as its _damage argument.
/// </summary>
public class CHirowShotLevelData
{
	// 弾. 火力
	public const int HiroShot_Def = 40;
	public const int HiroShot_Add = 28;

	/// <summary>
	/// Each blank-line-separated block holds one level's damage figures, marked by its Lv_n suffix
	/// and by the same M, S and B prefixes that the speed and interval constants use.
	/// </summary>
	public const int HiroShot_M_1_Dmg_Lv_1 = 56;
	public const int HiroShot_M_1_Dmg_Lv_2 = 37;
	public const int HiroShot_S_1_Dmg_Lv_2 = 37;
	public const int HiroShot_M_010_Dmg_Lv_3 = 31;
	public const int HiroShot_S_101_Dmg_Lv_3 = 31;
	public const int HiroShot_M_010_Dmg_Lv_4 = 37;
	public const int HiroShot_S_101_Dmg_Lv_4 = 31;
	public const int HiroShot_B_010_Dmg_Lv_4 = 24;

	public const int HiroShot_M_00100_Dmg_Lv_5 = 32;
	public const int HiroShot_S_00100_Dmg_Lv_5 = 32;
	public const int HiroShot_S_01010_Dmg_Lv_5 = 20;
	public const int HiroShot_B_10001_Dmg_Lv_5 = 20;

	public const int HiroShot_M_00100_Dmg_Lv_6 = 43;
	public const int HiroShot_S_00100_Dmg_Lv_6 = 38;
	public const int HiroShot_S_01010_Dmg_Lv_6 = 24;
	public const int HiroShot_B_10001_Dmg_Lv_6 = 22;

	public const int HiroShot_M_0110_Dmg_Lv_7 = 36;
	public const int HiroShot_S_0110_Dmg_Lv_7 = 24;
	public const int HiroShot_S_1001_Dmg_Lv_7 = 14;
	public const int HiroShot_B_0110_Dmg_Lv_7 = 12;
	public const int HiroShot_B_1001_Dmg_Lv_7 = 12;

	public const int HiroShot_M_01010_Dmg_Lv_8 = 36;
	public const int HiroShot_S_00100_Dmg_Lv_8 = 31;
	public const int HiroShot_S_01010_Dmg_Lv_8 = 19;
	public const int HiroShot_S_10001_Dmg_Lv_8 = 17;
	public const int HiroShot_B_00100_Dmg_Lv_8 = 15;
	public const int HiroShot_B_01010_Dmg_Lv_8 = 15;

	public const int HiroShot_M_00100_Dmg_Lv_9 = 35;
	public const int HiroShot_M_01010_Dmg_Lv_9 = 29;
	public const int HiroShot_S_01010_Dmg_Lv_9 = 25;
	public const int HiroShot_S_10001_Dmg_Lv_9 = 17;
	public const int HiroShot_B_01010_Dmg_Lv_9 = 16;
	public const int HiroShot_B_10001_Dmg_Lv_9 = 16;

	public const int HiroShot_M_00100_Dmg_Lv_10 = 32;
	public const int HiroShot_M_01010_Dmg_Lv_10 = 27;
	public const int HiroShot_S_00100_Dmg_Lv_10 = 30;
	public const int HiroShot_S_01010_Dmg_Lv_10 = 18;
	public const int HiroShot_S_10001_Dmg_Lv_10 = 16;
	public const int HiroShot_B_00100_Dmg_Lv_10 = 14;
	public const int HiroShot_B_01010_Dmg_Lv_10 = 14;
	public const int HiroShot_B_10001_Dmg_Lv_10 = 14;

	// 弾. 速度
	public const float HiroShot_M_Def = 15.0f;
	/// <summary>
	/// Shot B has two speed figures per level, a base value and an S_Add value, and every shot B
	/// bullet receives both. Shots A and D pass 0.0f in the slot where shot B passes the add value.
	/// </summary>
	public const float HiroShot_S_Def = 0.05f;
	public const float HiroShot_S_Add_Def = 0.1f;
	public const float HiroShot_B_Def = 18.0f;
	/// <summary>
	/// These step sizes match the per-level tables below. M speed rises 0.5f every second level
	/// (15.0f at level 1, 15.5f at levels 2 and 3, 16.0f at 4 and 5, up to 17.5f at 10). S base and
	/// S add rise in 0.01f steps, and B rises in 0.2f steps (18.0f at level 4, 18.2f at 5, 18.4f at
	/// 6).
	/// </summary>
	public const float HiroShot_M_Add = 0.5f;
	public const float HiroShot_S_Add = 0.01f;
	public const float HiroShot_S_Add_Add = 0.01f;
	public const float HiroShot_B_Add = 0.2f;

	/// <summary>
	/// Only M has a level-1 speed, because the level-1 constructor builds shot A alone. S values
	/// begin at level 2 and B values at level 4, the first levels whose constructors build shot B
	/// and shot D.
	/// </summary>
	public const float HiroShot_M_Spd_Lv_1 = 15.0f;

	public const float HiroShot_M_Spd_Lv_2 = 15.5f;
	public const float HiroShot_S_Spd_Lv_2 = 0.05f;
	public const float HiroShot_S_Spd_Add_Lv_2 = 0.1f;

	public const float HiroShot_M_Spd_Lv_3 = 15.5f;
	/// <summary>
	/// This sits 0.01f above level 2's 0.05f, within float rounding; 0.120000005f and 0.099999994f
	/// below likewise stand for 0.12 and 0.1.
	/// </summary>
	public const float HiroShot_S_Spd_Lv_3 = 0.060000002f;
	public const float HiroShot_S_Spd_Add_Lv_3 = 0.11f;

	public const float HiroShot_M_Spd_Lv_4 = 16.0f;
	public const float HiroShot_S_Spd_Lv_4 = 0.07f;
	public const float HiroShot_S_Spd_Add_Lv_4 = 0.120000005f;
	public const float HiroShot_B_Spd_Lv_4 = 18.0f;

	public const float HiroShot_M_Spd_Lv_5 = 16.0f;
	public const float HiroShot_S_Spd_Lv_5 = 0.07f;
	public const float HiroShot_S_Spd_Add_Lv_5 = 0.120000005f;
	public const float HiroShot_B_Spd_Lv_5 = 18.2f;

	public const float HiroShot_M_Spd_Lv_6 = 16.5f;
	public const float HiroShot_S_Spd_Lv_6 = 0.08f;
	public const float HiroShot_S_Spd_Add_Lv_6 = 0.13f;
	public const float HiroShot_B_Spd_Lv_6 = 18.4f;

	public const float HiroShot_M_Spd_Lv_7 = 16.5f;
	public const float HiroShot_S_Spd_Lv_7 = 0.08f;
	public const float HiroShot_S_Spd_Add_Lv_7 = 0.13f;
	public const float HiroShot_B_Spd_Lv_7 = 18.4f;

	public const float HiroShot_M_Spd_Lv_8 = 17.0f;
	public const float HiroShot_S_Spd_Lv_8 = 0.09f;
	public const float HiroShot_S_Spd_Add_Lv_8 = 0.14f;
	public const float HiroShot_B_Spd_Lv_8 = 18.6f;

	public const float HiroShot_M_Spd_Lv_9 = 17.0f;
	public const float HiroShot_S_Spd_Lv_9 = 0.09f;
	public const float HiroShot_S_Spd_Add_Lv_9 = 0.14f;
	public const float HiroShot_B_Spd_Lv_9 = 18.6f;

	public const float HiroShot_M_Spd_Lv_10 = 17.5f;
	public const float HiroShot_S_Spd_Lv_10 = 0.099999994f;
	public const float HiroShot_S_Spd_Add_Lv_10 = 0.15f;
	public const float HiroShot_B_Spd_Lv_10 = 18.8f;

	// 弾. 発射間隔.
	public const float HiroShot_M_SInt_Def = 0.029f;
	public const float HiroShot_S_SInt_Def = 0.06f;
	public const float HiroShot_B_SInt_Def = 0.015f;

	/// <summary>
	/// Every level repeats the same interval per shot kind: 0.029f for M, 0.06f for S and 0.015f
	/// for B, equal to the _Def values. The level constructors pass these Lv_n constants, so a
	/// change for one level belongs here.
	/// </summary>
	public const float HiroShot_M_SInt_Lv_1 = 0.029f;

	public const float HiroShot_M_SInt_Lv_2 = 0.029f;
	public const float HiroShot_S_SInt_Lv_2 = 0.06f;

	public const float HiroShot_M_SInt_Lv_3 = 0.029f;
	public const float HiroShot_S_SInt_Lv_3 = 0.06f;

	public const float HiroShot_M_SInt_Lv_4 = 0.029f;
	public const float HiroShot_S_SInt_Lv_4 = 0.06f;
	public const float HiroShot_B_SInt_Lv_4 = 0.015f;

	public const float HiroShot_M_SInt_Lv_5 = 0.029f;
	public const float HiroShot_S_SInt_Lv_5 = 0.06f;
	public const float HiroShot_B_SInt_Lv_5 = 0.015f;

	public const float HiroShot_M_SInt_Lv_6 = 0.029f;
	public const float HiroShot_S_SInt_Lv_6 = 0.06f;
	public const float HiroShot_B_SInt_Lv_6 = 0.015f;

	public const float HiroShot_M_SInt_Lv_7 = 0.029f;
	public const float HiroShot_S_SInt_Lv_7 = 0.06f;
	public const float HiroShot_B_SInt_Lv_7 = 0.015f;

	public const float HiroShot_M_SInt_Lv_8 = 0.029f;
	public const float HiroShot_S_SInt_Lv_8 = 0.06f;
	public const float HiroShot_B_SInt_Lv_8 = 0.015f;

	public const float HiroShot_M_SInt_Lv_9 = 0.029f;
	public const float HiroShot_S_SInt_Lv_9 = 0.06f;
	public const float HiroShot_B_SInt_Lv_9 = 0.015f;

	public const float HiroShot_M_SInt_Lv_10 = 0.029f;
	public const float HiroShot_S_SInt_Lv_10 = 0.06f;
	public const float HiroShot_B_SInt_Lv_10 = 0.015f;

	/// <summary>
	/// Built from the M_ constants and assigned by each level constructor.
	/// </summary>
	public HirowBulletData.CHirowBullet m_ShotA;
	/// <summary>
	/// Built from the S_ constants and assigned from level 2 upward.
	/// </summary>
	public HirowBulletData.CHirowBullet m_ShotB;
	/// <summary>
	/// Built from the B_ constants and assigned from level 4 upward.
	/// </summary>
	public HirowBulletData.CHirowBullet m_ShotD;
}
