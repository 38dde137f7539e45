/// <summary>
/// Builds all three shots for level 6 with M bullet, effect and collision types, in the same counts
/// as level 5: one bullet for A, three for B and two for D. Values come from the Lv_6 constants, so
/// the speeds rise to 16.5f for A, 0.08f with add 0.13f for B, and 18.4f for D.
/// </summary>
public class CHirowShotLevelData_6 : CHirowShotLevelData
{
	/// <summary>
	/// All six bullets receive the same _damage unchanged.
	/// </summary>
	public CHirowShotLevelData_6(int _damage)
	{
		// Shot A's bullet now starts at y 1.0f, 0.3f past its effect at 0.7f, and both sit further
		// out than level 5's 0.8f and 0.5f.
		m_ShotA = new HirowBulletData.CHirowBullet(
				// 弾1：発射感覚
				CHirowShotLevelData.HiroShot_M_SInt_Lv_6,

				// 弾1：発射エフェクト
				new HirowBulletData.CHirowFireEffectData[]{
						// M, 0.0f, 0.7f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_A_FIRE_EFFECT.M, 0.0f, 0.7f, 0.0f)
					},

				// 弾データ
				new HirowBulletData.CHirowBulletData[]{
						// M
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_A.M, HirowBulletData.HIROW_SHOT_A_COLLISION_EFFECT.M, CHirowShotLevelData.HiroShot_M_Spd_Lv_6, 0.0f, 0.0f, 1.0f, 0.0f)
					});

		// Shot B spreads wider than at level 5: the side bullets sit at x ±0.45f with last
		// arguments ±2.2f instead of ±1.7f, and the centre effect is at -0.8f with its bullet at
		// -0.5f.
		m_ShotB = new HirowBulletData.CHirowBullet(
				// 弾B：発射感覚
				CHirowShotLevelData.HiroShot_S_SInt_Lv_6,

				// 弾B：発射エフェクト
				new HirowBulletData.CHirowFireEffectData[]{
						// M, 0.0f, -0.8f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_B_FIRE_EFFECT.M, 0.0f, -0.8f, 0.0f),
						// M, -0.45f, -0.6f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_B_FIRE_EFFECT.M, -0.45f, -0.6f, 0.0f),
						// M, 0.45f, -0.6f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_B_FIRE_EFFECT.M, 0.45f, -0.6f, 0.0f)
					},

				// 弾B：攻撃データ
				new HirowBulletData.CHirowBulletData[]{
						// M, 0.0f, -0.5f, 0.0f
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_B.M, HirowBulletData.HIROW_SHOT_B_COLLISION_EFFECT.M, CHirowShotLevelData.HiroShot_S_Spd_Lv_6, CHirowShotLevelData.HiroShot_S_Spd_Add_Lv_6, 0.0f, -0.5f, 0.0f),
						// M, -0.45f, -0.3f, 2.2f
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_B.M, HirowBulletData.HIROW_SHOT_B_COLLISION_EFFECT.M, CHirowShotLevelData.HiroShot_S_Spd_Lv_6, CHirowShotLevelData.HiroShot_S_Spd_Add_Lv_6, -0.45f, -0.3f, 2.2f),
						// M, 0.45f, -0.3f, -2.2f
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_B.M, HirowBulletData.HIROW_SHOT_B_COLLISION_EFFECT.M, CHirowShotLevelData.HiroShot_S_Spd_Lv_6, CHirowShotLevelData.HiroShot_S_Spd_Add_Lv_6, 0.45f, -0.3f, -2.2f)
					});

		// Shot D's pair sits at x ±0.25f with last arguments ±3.5f, larger than level 5's ±2.5f.
		// As at level 5, x and that argument share a sign.
		m_ShotD = new HirowBulletData.CHirowBullet(
				// 弾D：発射感覚
				CHirowShotLevelData.HiroShot_B_SInt_Lv_6,

				// 弾D：発射エフェクト
				new HirowBulletData.CHirowFireEffectData[]{
						// M, -0.25f, 0.3f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_D_FIRE_EFFECT.M, -0.25f, 0.3f, 0.0f),
						// M, 0.25f, 0.3f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_D_FIRE_EFFECT.M, 0.25f, 0.3f, 0.0f)
					},

				// 弾D：攻撃データ
				new HirowBulletData.CHirowBulletData[]{
						// M, -0.25f, 0.6f, -3.5f
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_D.M, HirowBulletData.HIROW_SHOT_D_COLLISION_EFFECT.M, CHirowShotLevelData.HiroShot_B_Spd_Lv_6, 0.0f, -0.25f, 0.6f, -3.5f),
						// M, 0.25f, 0.6f, 3.5f
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_D.M, HirowBulletData.HIROW_SHOT_D_COLLISION_EFFECT.M, CHirowShotLevelData.HiroShot_B_Spd_Lv_6, 0.0f, 0.25f, 0.6f, 3.5f)
					});
	}
}
