/// <summary>
/// Builds only shot A for level 1: one SS bullet at speed 15.0f with one fire effect. m_ShotB and
/// m_ShotD are left unassigned.
/// </summary>
public class CHirowShotLevelData_1 : CHirowShotLevelData
{
	/// <summary>
	/// The single bullet receives _damage unchanged.
	/// </summary>
	public CHirowShotLevelData_1(int _damage)
	{
		m_ShotA = new HirowBulletData.CHirowBullet(
				// 弾1：発射感覚
				CHirowShotLevelData.HiroShot_M_SInt_Lv_1,

				// 弾1：発射エフェクト
				new HirowBulletData.CHirowFireEffectData[]{
						// SS, 0.0f, 0.5f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_A_FIRE_EFFECT.SS, 0.0f, 0.5f, 0.0f)
					},

				// 弾データ
				new HirowBulletData.CHirowBulletData[]{
						// SS
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_A.SS, HirowBulletData.HIROW_SHOT_A_COLLISION_EFFECT.S, CHirowShotLevelData.HiroShot_M_Spd_Lv_1, 0.0f, 0.0f, 0.6f, 0.0f)
					});
	}
}
