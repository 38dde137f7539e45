/// <summary>
/// Builds shot A for level 2 as at level 1, but at the level-2 speed of 15.5f. It adds shot B, a
/// single S bullet using the level-2 S speed and add values, and leaves m_ShotD unassigned.
/// </summary>
public class CHirowShotLevelData_2 : CHirowShotLevelData
{
	public CHirowShotLevelData_2(int _damage)
	{
		m_ShotA = new HirowBulletData.CHirowBullet(
				// 弾1：発射感覚
				CHirowShotLevelData.HiroShot_M_SInt_Lv_2,

				// 弾1：発射エフェクト
				new HirowBulletData.CHirowFireEffectData[]{
						// SS, 0.0f, 0.5f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_A_FIRE_EFFECT.SS, 0.0f, 0.5f, 0.0f)
					},

				// 弾データ
				new HirowBulletData.CHirowBulletData[]{
						// SS
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_A.SS, HirowBulletData.HIROW_SHOT_A_COLLISION_EFFECT.S, CHirowShotLevelData.HiroShot_M_Spd_Lv_2, 0.0f, 0.0f, 0.6f, 0.0f)
					});

		// Shot B alone passes a nonzero fifth argument, HiroShot_S_Spd_Add_Lv_2 (0.1f). Its effect
		// and bullet sit at negative y (-0.7f and -0.4f), where shot A's are positive.
		m_ShotB = new HirowBulletData.CHirowBullet(
				// 弾B：発射感覚
				CHirowShotLevelData.HiroShot_S_SInt_Lv_2,

				// 弾B：発射エフェクト
				new HirowBulletData.CHirowFireEffectData[]{
						// S, 0.0f, -0.7f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_B_FIRE_EFFECT.S, 0.0f, -0.70000005f, 0.0f)
					},

				// 弾B：攻撃データ
				new HirowBulletData.CHirowBulletData[]{
						// S, 0.0f, -0.4f, 0.0f
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_B.S, HirowBulletData.HIROW_SHOT_B_COLLISION_EFFECT.S, CHirowShotLevelData.HiroShot_S_Spd_Lv_2, CHirowShotLevelData.HiroShot_S_Spd_Add_Lv_2, 0.0f, -0.4f, 0.0f)
					});
	}
}
