public class CHirowShotLevelData_10 : CHirowShotLevelData
{
	/// <summary>
	/// Top level. A fires three bullets, B five and D five. Each fire-effect entry sits at the same
	/// x offset as a bullet, and each flash is drawn a little behind its bullet in y.
	/// </summary>
	public CHirowShotLevelData_10(int _damage)
	{
		// The large centre bullet is flanked by two medium ones at ±0.28. Their last argument is
		// ±1.5 with the same sign as x, so the side bullets lean outward.
		m_ShotA = new HirowBulletData.CHirowBullet(
				// 弾A：発射感覚
				CHirowShotLevelData.HiroShot_M_SInt_Lv_10,

				// 弾A：発射エフェクト
				new HirowBulletData.CHirowFireEffectData[]{
						// L, 0.0f, 0.9f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_A_FIRE_EFFECT.L, 0.0f, 0.90000004f, 0.0f),
						// M, 0.28f, 0.3f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_A_FIRE_EFFECT.M, 0.28f, 0.3f, 0.0f),
						// M, -0.28f, 0.3f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_A_FIRE_EFFECT.M, -0.28f, 0.3f, 0.0f)
					},

				// 弾A：攻撃データ
				new HirowBulletData.CHirowBulletData[]{
						// L, 0.0f, 1.2f, 0.0f
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_A.L, HirowBulletData.HIROW_SHOT_A_COLLISION_EFFECT.L, CHirowShotLevelData.HiroShot_M_Spd_Lv_10, 0.0f, 0.0f, 1.2f, 0.0f),
						// M, 0.28f, 0.6f, 1.5f
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_A.M, HirowBulletData.HIROW_SHOT_A_COLLISION_EFFECT.M, CHirowShotLevelData.HiroShot_M_Spd_Lv_10, 0.0f, 0.28f, 0.6f, 1.5f),
						// M, -0.28f, 0.6f, -1.5f
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_A.M, HirowBulletData.HIROW_SHOT_A_COLLISION_EFFECT.M, CHirowShotLevelData.HiroShot_M_Spd_Lv_10, 0.0f, -0.28f, 0.6f, -1.5f),
					});

		// B has negative y offsets, which places it on the opposite side from A and D. Its last
		// argument has the opposite sign to x (-0.55 goes with 2.8), unlike A and D.
		m_ShotB = new HirowBulletData.CHirowBullet(
				// 弾B：発射感覚
				CHirowShotLevelData.HiroShot_S_SInt_Lv_10,

				// 弾B：発射エフェクト
				new HirowBulletData.CHirowFireEffectData[]{
						// L, 0.0f, -1.1f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_B_FIRE_EFFECT.L, 0.0f, -1.1f, 0.0f),
						// L, -0.55f, -0.95f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_B_FIRE_EFFECT.L, -0.55f, -0.95000005f, 0.0f),
						// L, 0.55f, -0.95f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_B_FIRE_EFFECT.L, 0.55f, -0.95000005f, 0.0f),
						// M, -0.95f, -0.7f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_B_FIRE_EFFECT.M, -0.95f, -0.7f, 0.0f),
						// M, 0.95f, -0.7f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_B_FIRE_EFFECT.M, 0.95f, -0.7f, 0.0f)
					},

				// 弾B：攻撃データ
				new HirowBulletData.CHirowBulletData[]{
						// L, 0.0f, -0.5f, 0.0f
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_B.L, HirowBulletData.HIROW_SHOT_B_COLLISION_EFFECT.L, CHirowShotLevelData.HiroShot_S_Spd_Lv_10, CHirowShotLevelData.HiroShot_S_Spd_Add_Lv_10, 0.0f, -0.5f, 0.0f),
						// L, -0.55f, -0.35f, 2.8f
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_B.L, HirowBulletData.HIROW_SHOT_B_COLLISION_EFFECT.L, CHirowShotLevelData.HiroShot_S_Spd_Lv_10, CHirowShotLevelData.HiroShot_S_Spd_Add_Lv_10, -0.55f, -0.35f, 2.8f),
						// L, 0.55f, -0.35f, -2.8f
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_B.L, HirowBulletData.HIROW_SHOT_B_COLLISION_EFFECT.L, CHirowShotLevelData.HiroShot_S_Spd_Lv_10, CHirowShotLevelData.HiroShot_S_Spd_Add_Lv_10, 0.55f, -0.35f, -2.8f),
						// M, -0.95f, -0.2f, 3.4f
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_B.M, HirowBulletData.HIROW_SHOT_B_COLLISION_EFFECT.M, CHirowShotLevelData.HiroShot_S_Spd_Lv_10, CHirowShotLevelData.HiroShot_S_Spd_Add_Lv_10, -0.95f, -0.2f, 3.4f),
						// M, 0.95f, -0.2f, -3.4f
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_B.M, HirowBulletData.HIROW_SHOT_B_COLLISION_EFFECT.M, CHirowShotLevelData.HiroShot_S_Spd_Lv_10, CHirowShotLevelData.HiroShot_S_Spd_Add_Lv_10, 0.95f, -0.2f, -3.4f)
					});

		// B and D both use a slot after speed. B fills it with its Add constant, while D passes 0,
		// so D bullets get only the base speed.
		m_ShotD = new HirowBulletData.CHirowBullet(
				// 弾D：発射感覚
				CHirowShotLevelData.HiroShot_B_SInt_Lv_10,

				// 弾D：発射エフェクト
				new HirowBulletData.CHirowFireEffectData[]{
						// L, 0.0f, 1.1f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_D_FIRE_EFFECT.L, 0.0f, 1.1f, 0.0f),
						// L, -0.68f, 0.5f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_D_FIRE_EFFECT.L, -0.68f, 0.5f, 0.0f),
						// L, 0.68f, 0.5f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_D_FIRE_EFFECT.L, 0.68f, 0.5f, 0.0f),
						// L, -0.75f, -0.2f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_D_FIRE_EFFECT.L, -0.75f, -0.19999999f, 0.0f),
						// L, 0.75f, -0.2f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_D_FIRE_EFFECT.L, 0.75f, -0.19999999f, 0.0f),
					},

				// 弾D：攻撃データ
				new HirowBulletData.CHirowBulletData[]{
						// L, 0.0f, 1.6f, 0.0f
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_D.L, HirowBulletData.HIROW_SHOT_D_COLLISION_EFFECT.L, CHirowShotLevelData.HiroShot_B_Spd_Lv_10, 0.0f, 0.0f, 1.6f, 0.0f),
						// L, -0.68f, 1.0f, -1.5f
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_D.L, HirowBulletData.HIROW_SHOT_D_COLLISION_EFFECT.L, CHirowShotLevelData.HiroShot_B_Spd_Lv_10, 0.0f, -0.68f, 1.0f, -1.5f),
						// L, 0.68f, 1.0f, 1.5f
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_D.L, HirowBulletData.HIROW_SHOT_D_COLLISION_EFFECT.L, CHirowShotLevelData.HiroShot_B_Spd_Lv_10, 0.0f, 0.68f, 1.0f, 1.5f),
						// L, -0.75f, 0.3f, -4.5f
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_D.L, HirowBulletData.HIROW_SHOT_D_COLLISION_EFFECT.L, CHirowShotLevelData.HiroShot_B_Spd_Lv_10, 0.0f, -0.75f, 0.3f, -4.5f),
						// L, 0.75f, 0.3f, 4.5f
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_D.L, HirowBulletData.HIROW_SHOT_D_COLLISION_EFFECT.L, CHirowShotLevelData.HiroShot_B_Spd_Lv_10, 0.0f, 0.75f, 0.3f, 4.5f),
					});
	}
}
