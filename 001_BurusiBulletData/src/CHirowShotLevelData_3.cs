/// <summary>
/// Builds shot A for level 3 as the same single SS bullet, now from the Lv_3 constants, and grows
/// shot B to a mirrored pair; shot D is not built.
/// </summary>
public class CHirowShotLevelData_3 : CHirowShotLevelData
{
	/// <summary>
	/// Every bullet of both shots receives the same _damage, with no per-bullet scaling.
	/// </summary>
	public CHirowShotLevelData_3(int _damage)
	{
		m_ShotA = new HirowBulletData.CHirowBullet(
				// 弾1：発射感覚
				CHirowShotLevelData.HiroShot_M_SInt_Lv_3,

				// 弾1：発射エフェクト
				new HirowBulletData.CHirowFireEffectData[]{
						// SS, 0.0f, 0.5f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_A_FIRE_EFFECT.SS, 0.0f, 0.5f, 0.0f)
					},

				// 弾データ
				new HirowBulletData.CHirowBulletData[]{
						// SS
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_A.SS, HirowBulletData.HIROW_SHOT_A_COLLISION_EFFECT.S, CHirowShotLevelData.HiroShot_M_Spd_Lv_3, 0.0f, 0.0f, 0.6f, 0.0f)
					});

		// The two shot B bullets mirror each other: x goes from -0.22f to 0.22f while the last
		// argument goes from 1.0f to -1.0f, so within a pair those two values always have opposite
		// signs. Each fire effect shares the x of its bullet.
		m_ShotB = new HirowBulletData.CHirowBullet(
				// 弾B：発射感覚
				CHirowShotLevelData.HiroShot_S_SInt_Lv_3,

				// 弾B：発射エフェクト
				new HirowBulletData.CHirowFireEffectData[]{
						// S, -0.22f, -0.7f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_B_FIRE_EFFECT.S, -0.22f, -0.70000005f, 0.0f),
						// S, 0.22f, -0.7f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_B_FIRE_EFFECT.S, 0.22f, -0.70000005f, 0.0f)
					},

				// 弾B：攻撃データ
				new HirowBulletData.CHirowBulletData[]{
						// S, -0.22f, -0.4f, 1.0f
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_B.S, HirowBulletData.HIROW_SHOT_B_COLLISION_EFFECT.S, CHirowShotLevelData.HiroShot_S_Spd_Lv_3, CHirowShotLevelData.HiroShot_S_Spd_Add_Lv_3, -0.22f, -0.4f, 1.0f),
						// S, 0.22f, -0.4f, -1.0f
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_B.S, HirowBulletData.HIROW_SHOT_B_COLLISION_EFFECT.S, CHirowShotLevelData.HiroShot_S_Spd_Lv_3, CHirowShotLevelData.HiroShot_S_Spd_Add_Lv_3, 0.22f, -0.4f, -1.0f)
					});
	}
}
