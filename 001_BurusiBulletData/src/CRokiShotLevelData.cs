/// <summary>
/// Builds the bullet patterns for each level of a shot attack. The base class carries tuning
/// constants and three slots, m_ShotA, m_ShotB and m_ShotC, each a RokiBulletData.CRokiBullet built
/// from a timing constant, an array of fire-effect entries and an array of bullet entries. The
/// numbered subclasses fill slots in their constructors and leave the rest null. CRokiShotAttack
/// runs one firing loop per filled slot and reads both arrays on every volley. Levels 1, 2 and 4
/// fill only slot A, levels 3, 5 and 6 fill A and B, and levels 7 to 10 fill all three.
/// </summary>
public class CRokiShotLevelData {
	public const int RokiShot_Def = 50;
	public const int RokiShot_Add = 35;
	/// <summary>
	/// These are fixed damage values keyed by level. Level 6 slot A passes 59 from here, and level
	/// 9 takes 88, 66 and 54 for its three slots in place of the constructor's _damage argument.
	/// </summary>
	public const int RokiShot_M_1_Dmg_Lv_1 = 33;
	public const int RokiShot_M_1_Dmg_Lv_2 = 48;
	public const int RokiShot_M_010_Dmg_Lv_3 = 48;
	public const int RokiShot_S_101_Dmg_Lv_3 = 34;
	public const int RokiShot_M_010_Dmg_Lv_4 = 65;
	public const int RokiShot_M_101_Dmg_Lv_4 = 44;
	public const int RokiShot_M_010_Dmg_Lv_5 = 81;
	public const int RokiShot_S_101_Dmg_Lv_5 = 53;
	public const int RokiShot_M_00100_Dmg_Lv_6 = 59;
	public const int RokiShot_S_01010_Dmg_Lv_6 = 41;
	public const int RokiShot_S_10001_Dmg_Lv_6 = 41;
	public const int RokiShot_M_00100_Dmg_Lv_7 = 77;
	public const int RokiShot_S_01010_Dmg_Lv_7 = 47;
	public const int RokiShot_T_10001_Dmg_Lv_7 = 43;
	public const int RokiShot_M_01010_Dmg_Lv_8 = 68;
	public const int RokiShot_S_10001_Dmg_Lv_8 = 49;
	public const int RokiShot_T_00100_Dmg_Lv_8 = 59;
	public const int RokiShot_M_00100_Dmg_Lv_9 = 88;
	public const int RokiShot_M_01010_Dmg_Lv_9 = 66;
	public const int RokiShot_S_10001_Dmg_Lv_9 = 54;
	public const int RokiShot_M_0001000_Dmg_Lv_10 = 70;
	public const int RokiShot_M_0010100_Dmg_Lv_10 = 56;
	public const int RokiShot_S_0100010_Dmg_Lv_10 = 47;
	public const int RokiShot_T_1000001_Dmg_Lv_10 = 43;
	/// <summary>
	/// The speed rows further down equal Def plus a whole number of Add steps. For example, M level
	/// 10 is 11.0 + 5 × 0.45 = 13.25 and S level 10 is 6.0 + 4 × 0.45 = 7.80. Those rows are
	/// written as literals, so editing Def or Add here does not change them.
	/// </summary>
	public const float RokiShot_M_Def = 11.0F;
	public const float RokiShot_S_Def = 6.0F;
	public const float RokiShot_T_Def = 4.0F;
	public const float RokiShot_M_Add = 0.45F;
	public const float RokiShot_S_Add = 0.45F;
	public const float RokiShot_T_Add = 0.45F;
	/// <summary>
	/// Every bullet entry passes one of these as its fifth argument. Slot A always uses the M value
	/// 0.07 and slot B always uses the S value 0.15. Slot C uses the T value 0.16 except at level
	/// 9, which uses the S value.
	/// </summary>
	public const float RokiShot_M_Add_Def = 0.07F;
	public const float RokiShot_S_Add_Def = 0.15F;
	public const float RokiShot_T_Add_Def = 0.16F;
	/// <summary>
	/// Bullet entries pass these speed values as their fourth argument. Slot A reads the M row,
	/// slot B the S row, and slot C the T row, except level 9, whose slot C reads S_Spd_Lv_9. The M
	/// row rises by 0.45 at every even level, from 11.0 at level 1 to 13.25 at level 10, and stays
	/// flat on the odd level after.
	/// </summary>
	public const float RokiShot_M_Spd_Lv_1 = 11.0F;
	public const float RokiShot_M_Spd_Lv_2 = 11.45F;
	public const float RokiShot_M_Spd_Lv_3 = 11.45F;
	public const float RokiShot_S_Spd_Lv_3 = 6.0F;
	public const float RokiShot_M_Spd_Lv_4 = 11.90F;
	public const float RokiShot_M_Spd_Lv_5 = 11.90F;
	public const float RokiShot_S_Spd_Lv_5 = 6.45F;
	public const float RokiShot_M_Spd_Lv_6 = 12.35F;
	public const float RokiShot_S_Spd_Lv_6 = 6.90F;
	public const float RokiShot_M_Spd_Lv_7 = 12.35F;
	public const float RokiShot_S_Spd_Lv_7 = 6.90F;
	public const float RokiShot_T_Spd_Lv_7 = 4.0F;
	public const float RokiShot_M_Spd_Lv_8 = 12.80F;
	public const float RokiShot_S_Spd_Lv_8 = 7.35F;
	public const float RokiShot_T_Spd_Lv_8 = 4.45F;
	public const float RokiShot_M_Spd_Lv_9 = 12.80F;
	public const float RokiShot_S_Spd_Lv_9 = 7.35F;
	public const float RokiShot_M_Spd_Lv_10 = 13.25F;
	public const float RokiShot_S_Spd_Lv_10 = 7.80F;
	public const float RokiShot_T_Spd_Lv_10 = 4.90F;
	/// <summary>
	/// Each slot passes its level's SInt constant as the first CRokiBullet argument. Every one of
	/// them is 0.034, so all slots at all levels get the same value there, and retuning a level
	/// means editing that level's own constant.
	/// </summary>
	public const float RokiShot_M_SInt_Def = 0.034F;
	public const float RokiShot_S_SInt_Def = 0.034F;
	public const float RokiShot_T_SInt_Def = 0.034F;
	public const float RokiShot_M_SInt_Lv_1 = 0.034F;
	public const float RokiShot_M_SInt_Lv_2 = 0.034F;
	public const float RokiShot_M_SInt_Lv_3 = 0.034F;
	public const float RokiShot_S_SInt_Lv_3 = 0.034F;
	public const float RokiShot_M_SInt_Lv_4 = 0.034F;
	public const float RokiShot_M_SInt_Lv_5 = 0.034F;
	public const float RokiShot_S_SInt_Lv_5 = 0.034F;
	public const float RokiShot_M_SInt_Lv_6 = 0.034F;
	public const float RokiShot_S_SInt_Lv_6 = 0.034F;
	public const float RokiShot_M_SInt_Lv_7 = 0.034F;
	public const float RokiShot_S_SInt_Lv_7 = 0.034F;
	public const float RokiShot_T_SInt_Lv_7 = 0.034F;
	public const float RokiShot_M_SInt_Lv_8 = 0.034F;
	public const float RokiShot_S_SInt_Lv_8 = 0.034F;
	public const float RokiShot_T_SInt_Lv_8 = 0.034F;
	public const float RokiShot_M_SInt_Lv_9 = 0.034F;
	public const float RokiShot_S_SInt_Lv_9 = 0.034F;
	public const float RokiShot_M_SInt_Lv_10 = 0.034F;
	public const float RokiShot_S_SInt_Lv_10 = 0.034F;
	public const float RokiShot_T_SInt_Lv_10 = 0.034F;

	/// <summary>
	/// CRokiShotAttack skips null slots in StartAttack, StopAttack and Release, so a level may fill
	/// any subset. The initialisers leave all three null, and each subclass constructor sets only
	/// the ones it uses.
	/// </summary>
	public RokiBulletData.CRokiBullet m_ShotA = null;
	public RokiBulletData.CRokiBullet m_ShotB = null;
	public RokiBulletData.CRokiBullet m_ShotC = null;
}

#region Basic
/// <summary>
/// In each CRokiFireEffectData the effect kind is followed by three numbers. In each
/// CRokiBulletData the damage, shot kind, collision-effect kind, a speed constant and an Add_Def
/// constant are followed by three numbers. Here slot A holds a left/right pair whose first and last
/// numbers differ only in sign: ±0.1, then 0.3 for effects and 0.6 for bullets, then 0.
/// </summary>
public class CRokiShotLevelData_1 : CRokiShotLevelData {
	/// <summary>
	/// Every bullet entry in this level copies _damage.
	/// </summary>
	public CRokiShotLevelData_1(int _damage) {
		m_ShotA = new RokiBulletData.CRokiBullet(CRokiShotLevelData.RokiShot_M_SInt_Lv_1,
			new RokiBulletData.CRokiFireEffectData[] {
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.S, -0.1F, 0.3F, 0.0F),
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.S, 0.1F, 0.3F, 0.0F)
			},
			new RokiBulletData.CRokiBulletData[] {
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.S, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.S, CRokiShotLevelData.RokiShot_M_Spd_Lv_1, CRokiShotLevelData.RokiShot_M_Add_Def, -0.1F, 0.6F, 0.0F),
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.S, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.S, CRokiShotLevelData.RokiShot_M_Spd_Lv_1, CRokiShotLevelData.RokiShot_M_Add_Def, 0.1F, 0.6F, 0.0F)
			});
	}
}

public class CRokiShotLevelData_2 : CRokiShotLevelData {
	/// <summary>
	/// This has the same two-entry layout as level 1, but with M kinds, a wider ±0.14, and a last
	/// number of ±0.8 instead of 0. Speed is M level 2, which is 11.45.
	/// </summary>
	public CRokiShotLevelData_2(int _damage) {
		m_ShotA = new RokiBulletData.CRokiBullet(CRokiShotLevelData.RokiShot_M_SInt_Lv_2,
			new RokiBulletData.CRokiFireEffectData[] {
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.M, -0.14F, 0.3F, -0.8F),
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.M, 0.14F, 0.3F, 0.8F)
			},
			new RokiBulletData.CRokiBulletData[] {
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.M, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.M, CRokiShotLevelData.RokiShot_M_Spd_Lv_2, CRokiShotLevelData.RokiShot_M_Add_Def, -0.14F, 0.6F, -0.8F),
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.M, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.M, CRokiShotLevelData.RokiShot_M_Spd_Lv_2, CRokiShotLevelData.RokiShot_M_Add_Def, 0.14F, 0.6F, 0.8F)
			});
	}
}

public class CRokiShotLevelData_3 : CRokiShotLevelData {
	/// <summary>
	/// This is the first level to fill slot B. Slot A is a single entry whose first and last
	/// numbers are 0. Slot B is an S pair at ±0.28 with last numbers ±1.0, using the slower S row
	/// at 6.0.
	/// </summary>
	public CRokiShotLevelData_3(int _damage) {
		m_ShotA = new RokiBulletData.CRokiBullet(CRokiShotLevelData.RokiShot_M_SInt_Lv_3,
			new RokiBulletData.CRokiFireEffectData[] {
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.M, 0.0F, 0.39999998F, 0.0F)
			},
			new RokiBulletData.CRokiBulletData[] {
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.M, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.M, CRokiShotLevelData.RokiShot_M_Spd_Lv_3, CRokiShotLevelData.RokiShot_M_Add_Def, 0.0F, 0.9F, 0.0F)
			});
		m_ShotB = new RokiBulletData.CRokiBullet(CRokiShotLevelData.RokiShot_S_SInt_Lv_3,
			new RokiBulletData.CRokiFireEffectData[] {
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.S, -0.28F, 0.3F, -1.0F),
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.S, 0.28F, 0.3F, 1.0F)
			},
			new RokiBulletData.CRokiBulletData[] {
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.S, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.S, CRokiShotLevelData.RokiShot_S_Spd_Lv_3, CRokiShotLevelData.RokiShot_S_Add_Def, -0.28F, 0.6F, -1.0F),
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.S, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.S, CRokiShotLevelData.RokiShot_S_Spd_Lv_3, CRokiShotLevelData.RokiShot_S_Add_Def, 0.28F, 0.6F, 1.0F)
			});
	}
}

public class CRokiShotLevelData_4 : CRokiShotLevelData {
	/// <summary>
	/// Only slot A is filled, but each array holds three entries: one centred and a ±0.34 pair. The
	/// two arrays match in length here, yet CRokiShotAttack loops over them separately, and level
	/// 10 shows they may differ.
	/// </summary>
	public CRokiShotLevelData_4(int _damage) {
		m_ShotA = new RokiBulletData.CRokiBullet(CRokiShotLevelData.RokiShot_M_SInt_Lv_4,
			new RokiBulletData.CRokiFireEffectData[] {
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.M, 0.0F, 0.39999998F, 0.0F),
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.M, -0.34F, 0.099999994F, -1.4F),
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.M, 0.34F, 0.099999994F, 1.4F)
			},
			new RokiBulletData.CRokiBulletData[] {
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.M, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.M, CRokiShotLevelData.RokiShot_M_Spd_Lv_4, CRokiShotLevelData.RokiShot_M_Add_Def, 0.0F, 0.9F, 0.0F),
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.M, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.M, CRokiShotLevelData.RokiShot_M_Spd_Lv_4, CRokiShotLevelData.RokiShot_M_Add_Def, -0.34F, 0.4F, -1.4F),
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.M, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.M, CRokiShotLevelData.RokiShot_M_Spd_Lv_4, CRokiShotLevelData.RokiShot_M_Add_Def, 0.34F, 0.4F, 1.4F)
			});
	}
}

public class CRokiShotLevelData_5 : CRokiShotLevelData {
	/// <summary>
	/// Slot A's single entry moves up to the L kind. Slot B is an M-kind pair at ±0.48 with last
	/// numbers ±2.8, driven by the S-row speed 6.45 and the S Add_Def 0.15.
	/// </summary>
	public CRokiShotLevelData_5(int _damage) {
		m_ShotA = new RokiBulletData.CRokiBullet(CRokiShotLevelData.RokiShot_M_SInt_Lv_5,
			new RokiBulletData.CRokiFireEffectData[] {
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.L, 0.0F, 0.39999998F, 0.0F)
			},
			new RokiBulletData.CRokiBulletData[] {
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.L, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.L, CRokiShotLevelData.RokiShot_M_Spd_Lv_5, CRokiShotLevelData.RokiShot_M_Add_Def, 0.0F, 0.9F, 0.0F)
			});
		m_ShotB = new RokiBulletData.CRokiBullet(CRokiShotLevelData.RokiShot_S_SInt_Lv_5,
			new RokiBulletData.CRokiFireEffectData[] {
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.M, -0.48F, 0.3F, -2.8F),
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.M, 0.48F, 0.3F, 2.8F)
			},
			new RokiBulletData.CRokiBulletData[] {
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.M, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.M, CRokiShotLevelData.RokiShot_S_Spd_Lv_5, CRokiShotLevelData.RokiShot_S_Add_Def, -0.48F, 0.6F, -2.8F),
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.M, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.M, CRokiShotLevelData.RokiShot_S_Spd_Lv_5, CRokiShotLevelData.RokiShot_S_Add_Def, 0.48F, 0.6F, 2.8F)
			});
	}
}

public class CRokiShotLevelData_6 : CRokiShotLevelData {
	/// <summary>
	/// Slot A's damage is the fixed 59 rather than _damage, while slot B's four S entries still use
	/// _damage. Slot B holds two mirrored pairs in each array: ±0.42 with ±1.5 and ±0.56 with ±5.0.
	/// </summary>
	public CRokiShotLevelData_6(int _damage) {
		m_ShotA = new RokiBulletData.CRokiBullet(CRokiShotLevelData.RokiShot_M_SInt_Lv_6,
			new RokiBulletData.CRokiFireEffectData[] {
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.L, 0.0F, 0.49999997F, 0.0F)
			},
			new RokiBulletData.CRokiBulletData[] {
				new RokiBulletData.CRokiBulletData(CRokiShotLevelData.RokiShot_M_00100_Dmg_Lv_6, RokiBulletData.ROKI_SHOT.L, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.L, CRokiShotLevelData.RokiShot_M_Spd_Lv_6, CRokiShotLevelData.RokiShot_M_Add_Def, 0.0F, 0.9F, 0.0F)
			});
		m_ShotB = new RokiBulletData.CRokiBullet(CRokiShotLevelData.RokiShot_S_SInt_Lv_6,
			new RokiBulletData.CRokiFireEffectData[] {
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.S, -0.42F, 0.2F, -1.5F),
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.S, 0.42F, 0.2F, 1.5F),
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.S, -0.56F, -0.1F, -5.0F),
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.S, 0.56F, -0.1F, 5.0F)
			},
			new RokiBulletData.CRokiBulletData[] {
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.S, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.S, CRokiShotLevelData.RokiShot_S_Spd_Lv_6, CRokiShotLevelData.RokiShot_S_Add_Def, -0.42F, 0.4F, -1.5F),
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.S, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.S, CRokiShotLevelData.RokiShot_S_Spd_Lv_6, CRokiShotLevelData.RokiShot_S_Add_Def, 0.42F, 0.4F, 1.5F),
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.S, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.S, CRokiShotLevelData.RokiShot_S_Spd_Lv_6, CRokiShotLevelData.RokiShot_S_Add_Def, -0.56F, -0.1F, -5.0F),
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.S, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.S, CRokiShotLevelData.RokiShot_S_Spd_Lv_6, CRokiShotLevelData.RokiShot_S_Add_Def, 0.56F, -0.1F, 5.0F)
			});
	}
}

public class CRokiShotLevelData_7 : CRokiShotLevelData {
	/// <summary>
	/// This is the first level with slot C, a T-row pair with speed 4.0, Add_Def 0.16 and its own T
	/// SInt constant. In slot C the fire effects carry last numbers ±6.0 while the bullets carry
	/// ±7.0, and each array is read on its own.
	/// </summary>
	public CRokiShotLevelData_7(int _damage) {
		m_ShotA = new RokiBulletData.CRokiBullet(CRokiShotLevelData.RokiShot_M_SInt_Lv_7,
			new RokiBulletData.CRokiFireEffectData[] {
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.L, 0.0F, 0.49999997F, 0.0F)
			},
			new RokiBulletData.CRokiBulletData[] {
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.L, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.L, CRokiShotLevelData.RokiShot_M_Spd_Lv_7, CRokiShotLevelData.RokiShot_M_Add_Def, 0.0F, 0.9F, 0.0F)
			});
		m_ShotB = new RokiBulletData.CRokiBullet(CRokiShotLevelData.RokiShot_S_SInt_Lv_7,
			new RokiBulletData.CRokiFireEffectData[] {
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.M, -0.44F, 0.2F, -3.0F),
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.M, 0.44F, 0.2F, 3.0F)
			},
			new RokiBulletData.CRokiBulletData[] {
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.M, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.M, CRokiShotLevelData.RokiShot_S_Spd_Lv_7, CRokiShotLevelData.RokiShot_S_Add_Def, -0.44F, 0.4F, -3.0F),
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.M, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.M, CRokiShotLevelData.RokiShot_S_Spd_Lv_7, CRokiShotLevelData.RokiShot_S_Add_Def, 0.44F, 0.4F, 3.0F)
			});
		m_ShotC = new RokiBulletData.CRokiBullet(CRokiShotLevelData.RokiShot_T_SInt_Lv_7,
			new RokiBulletData.CRokiFireEffectData[] {
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.S, -0.64F, -0.1F, -6.0F),
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.S, 0.64F, -0.1F, 6.0F)
			},
			new RokiBulletData.CRokiBulletData[] {
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.S, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.S, CRokiShotLevelData.RokiShot_T_Spd_Lv_7, CRokiShotLevelData.RokiShot_T_Add_Def, -0.64F, -0.1F, -7.0F),
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.S, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.S, CRokiShotLevelData.RokiShot_T_Spd_Lv_7, CRokiShotLevelData.RokiShot_T_Add_Def, 0.64F, -0.1F, 7.0F)
			});
	}
}

public class CRokiShotLevelData_8 : CRokiShotLevelData {
	/// <summary>
	/// Slot A becomes an L pair at ±0.4 with last numbers ±2.2 instead of a single centred entry.
	/// Slot B is an M pair at ±0.64 with ±8.0. Slot C is a single entry whose first number is 0.
	/// </summary>
	public CRokiShotLevelData_8(int _damage) {
		m_ShotA = new RokiBulletData.CRokiBullet(CRokiShotLevelData.RokiShot_M_SInt_Lv_8,
			new RokiBulletData.CRokiFireEffectData[] {
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.L, -0.4F, 0.49999997F, -2.2F),
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.L, 0.4F, 0.49999997F, 2.2F)
			},
			new RokiBulletData.CRokiBulletData[] {
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.L, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.L, CRokiShotLevelData.RokiShot_M_Spd_Lv_8, CRokiShotLevelData.RokiShot_M_Add_Def, -0.4F, 0.9F, -2.2F),
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.L, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.L, CRokiShotLevelData.RokiShot_M_Spd_Lv_8, CRokiShotLevelData.RokiShot_M_Add_Def, 0.4F, 0.9F, 2.2F)
			});
		m_ShotB = new RokiBulletData.CRokiBullet(CRokiShotLevelData.RokiShot_S_SInt_Lv_8,
			new RokiBulletData.CRokiFireEffectData[] {
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.M, -0.64F, -0.1F, -8.0F),
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.M, 0.64F, -0.1F, 8.0F)
			},
			new RokiBulletData.CRokiBulletData[] {
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.M, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.M, CRokiShotLevelData.RokiShot_S_Spd_Lv_8, CRokiShotLevelData.RokiShot_S_Add_Def, -0.64F, 0.1F, -8.0F),
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.M, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.M, CRokiShotLevelData.RokiShot_S_Spd_Lv_8, CRokiShotLevelData.RokiShot_S_Add_Def, 0.64F, 0.1F, 8.0F)
			});
		m_ShotC = new RokiBulletData.CRokiBullet(CRokiShotLevelData.RokiShot_T_SInt_Lv_8,
			new RokiBulletData.CRokiFireEffectData[] {
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.S, 0.0F, 0.8F, 6.0F)
			},
			new RokiBulletData.CRokiBulletData[] {
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.S, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.S, CRokiShotLevelData.RokiShot_T_Spd_Lv_8, CRokiShotLevelData.RokiShot_T_Add_Def, 0.0F, 0.8F, 0.0F)
			});
	}
}

public class CRokiShotLevelData_9 : CRokiShotLevelData {
	/// <summary>
	/// This level ignores _damage entirely: slots A, B and C use 88, 66 and 54. Slot C reads the
	/// S-row speed, Add_Def and SInt constants instead of T ones, so it shares slot B's values
	/// apart from damage, kinds and positions.
	/// </summary>
	public CRokiShotLevelData_9(int _damage) {
		m_ShotA = new RokiBulletData.CRokiBullet(CRokiShotLevelData.RokiShot_M_SInt_Lv_9,
			new RokiBulletData.CRokiFireEffectData[] {
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.L, 0.0F, 0.5F, 0.0F)
			},
			new RokiBulletData.CRokiBulletData[] {
				new RokiBulletData.CRokiBulletData(CRokiShotLevelData.RokiShot_M_00100_Dmg_Lv_9, RokiBulletData.ROKI_SHOT.L, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.L, CRokiShotLevelData.RokiShot_M_Spd_Lv_9, CRokiShotLevelData.RokiShot_M_Add_Def, 0.0F, 0.9F, 0.0F)
			});
		m_ShotB = new RokiBulletData.CRokiBullet(CRokiShotLevelData.RokiShot_S_SInt_Lv_9,
			new RokiBulletData.CRokiFireEffectData[] {
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.M, -0.44F, 0.2F, -3.0F),
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.M, 0.44F, 0.2F, 3.0F)
			},
			new RokiBulletData.CRokiBulletData[] {
				new RokiBulletData.CRokiBulletData(CRokiShotLevelData.RokiShot_M_01010_Dmg_Lv_9, RokiBulletData.ROKI_SHOT.M, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.M, CRokiShotLevelData.RokiShot_S_Spd_Lv_9, CRokiShotLevelData.RokiShot_S_Add_Def, -0.44F, 0.4F, -3.0F),
				new RokiBulletData.CRokiBulletData(CRokiShotLevelData.RokiShot_M_01010_Dmg_Lv_9, RokiBulletData.ROKI_SHOT.M, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.M, CRokiShotLevelData.RokiShot_S_Spd_Lv_9, CRokiShotLevelData.RokiShot_S_Add_Def, 0.44F, 0.4F, 3.0F)
			});
		m_ShotC = new RokiBulletData.CRokiBullet(CRokiShotLevelData.RokiShot_S_SInt_Lv_9,
			new RokiBulletData.CRokiFireEffectData[] {
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.S, -0.64F, -0.1F, -6.0F),
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.S, 0.64F, -0.1F, 6.0F)
			},
			new RokiBulletData.CRokiBulletData[] {
				new RokiBulletData.CRokiBulletData(CRokiShotLevelData.RokiShot_S_10001_Dmg_Lv_9, RokiBulletData.ROKI_SHOT.S, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.S, CRokiShotLevelData.RokiShot_S_Spd_Lv_9, CRokiShotLevelData.RokiShot_S_Add_Def, -0.64F, -0.1F, -6.0F),
				new RokiBulletData.CRokiBulletData(CRokiShotLevelData.RokiShot_S_10001_Dmg_Lv_9, RokiBulletData.ROKI_SHOT.S, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.S, CRokiShotLevelData.RokiShot_S_Spd_Lv_9, CRokiShotLevelData.RokiShot_S_Add_Def, 0.64F, -0.1F, 6.0F)
			});
	}
}

public class CRokiShotLevelData_10 : CRokiShotLevelData {
	/// <summary>
	/// Slot A pairs one fire effect with three bullet entries, so each of its volleys shows a
	/// single effect but spawns three bullets. Slot C's pair has the largest spread, at ±0.84 with
	/// last numbers ±10.0, on the T row at 4.90.
	/// </summary>
	public CRokiShotLevelData_10(int _damage) {
		m_ShotA = new RokiBulletData.CRokiBullet(CRokiShotLevelData.RokiShot_M_SInt_Lv_10,
			new RokiBulletData.CRokiFireEffectData[] {
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.L, 0.0F, 0.50000006F, 0.0F)
			},
			new RokiBulletData.CRokiBulletData[] {
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.L, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.L, CRokiShotLevelData.RokiShot_M_Spd_Lv_10, CRokiShotLevelData.RokiShot_M_Add_Def, 0.0F, 1.2F, 0.0F),
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.L, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.L, CRokiShotLevelData.RokiShot_M_Spd_Lv_10, CRokiShotLevelData.RokiShot_M_Add_Def, -0.25F, 0.9F, -1.5F),
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.L, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.L, CRokiShotLevelData.RokiShot_M_Spd_Lv_10, CRokiShotLevelData.RokiShot_M_Add_Def, 0.25F, 0.9F, 1.5F)
			});
		m_ShotB = new RokiBulletData.CRokiBullet(CRokiShotLevelData.RokiShot_S_SInt_Lv_10,
			new RokiBulletData.CRokiFireEffectData[] {
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.M, -0.64F, 0.10000001F, -4.0F),
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.M, 0.64F, 0.10000001F, 4.0F)
			},
			new RokiBulletData.CRokiBulletData[] {
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.M, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.M, CRokiShotLevelData.RokiShot_S_Spd_Lv_10, CRokiShotLevelData.RokiShot_S_Add_Def, -0.64F, 0.3F, -4.0F),
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.M, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.M, CRokiShotLevelData.RokiShot_S_Spd_Lv_10, CRokiShotLevelData.RokiShot_S_Add_Def, 0.64F, 0.3F, 4.0F)
			});
		m_ShotC = new RokiBulletData.CRokiBullet(CRokiShotLevelData.RokiShot_T_SInt_Lv_10,
			new RokiBulletData.CRokiFireEffectData[] {
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.S, -0.84F, -0.1F, -10.0F),
				new RokiBulletData.CRokiFireEffectData(RokiBulletData.ROKI_SHOT_FIRE_EFFECT.S, 0.84F, -0.1F, 10.0F)
			},
			new RokiBulletData.CRokiBulletData[] {
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.S, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.S, CRokiShotLevelData.RokiShot_T_Spd_Lv_10, CRokiShotLevelData.RokiShot_T_Add_Def, -0.84F, -0.1F, -10.0F),
				new RokiBulletData.CRokiBulletData(_damage, RokiBulletData.ROKI_SHOT.S, RokiBulletData.ROKI_SHOT_COLLISION_EFFECT.S, CRokiShotLevelData.RokiShot_T_Spd_Lv_10, CRokiShotLevelData.RokiShot_T_Add_Def, 0.84F, -0.1F, 10.0F)
			});
	}
}
#endregion
