/// <summary>
/// Builds all three shots for level 4. Shot A moves from SS to S bullet and effect types, shot B
/// keeps the level-3 mirrored pair but wider, at x ±0.3f, and shot D appears as a single S bullet
/// driven by the B_ constants.
/// </summary>
public class CHirowShotLevelData_4 : CHirowShotLevelData
{
	public CHirowShotLevelData_4(int _damage)
	{
		// Here the effect, bullet and collision effect all use S; at levels 1 to 3 the effect and
		// bullet were SS while the collision effect was already S.
		m_ShotA = new HirowBulletData.CHirowBullet(
				// 弾1：発射感覚
				CHirowShotLevelData.HiroShot_M_SInt_Lv_4,

				// 弾1：発射エフェクト
				new HirowBulletData.CHirowFireEffectData[]{
						// S, 0.0f, 0.5f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_A_FIRE_EFFECT.S, 0.0f, 0.5f, 0.0f)
					},

				// 弾データ
				new HirowBulletData.CHirowBulletData[]{
						// S
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_A.S, HirowBulletData.HIROW_SHOT_A_COLLISION_EFFECT.S, CHirowShotLevelData.HiroShot_M_Spd_Lv_4, 0.0f, 0.0f, 0.6f, 0.0f)
					});

		// The last arguments ±1.4f follow the level-3 rule: the negative-x bullet takes the
		// positive value.
		m_ShotB = new HirowBulletData.CHirowBullet(
				// 弾B：発射感覚
				CHirowShotLevelData.HiroShot_S_SInt_Lv_4,

				// 弾B：発射エフェクト
				new HirowBulletData.CHirowFireEffectData[]{
						// S, -0.3f, -0.7f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_B_FIRE_EFFECT.S, -0.3f, -0.70000005f, 0.0f),
						// S, 0.3f, -0.7f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_B_FIRE_EFFECT.S, 0.3f, -0.70000005f, 0.0f)
					},

				// 弾B：攻撃データ
				new HirowBulletData.CHirowBulletData[]{
						// S, -0.3f, -0.4f, 1.4f
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_B.S, HirowBulletData.HIROW_SHOT_B_COLLISION_EFFECT.S, CHirowShotLevelData.HiroShot_S_Spd_Lv_4, CHirowShotLevelData.HiroShot_S_Spd_Add_Lv_4, -0.3f, -0.4f, 1.4f),
						// S, 0.3f, -0.4f, -1.4f
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_B.S, HirowBulletData.HIROW_SHOT_B_COLLISION_EFFECT.S, CHirowShotLevelData.HiroShot_S_Spd_Lv_4, CHirowShotLevelData.HiroShot_S_Spd_Add_Lv_4, 0.3f, -0.4f, -1.4f)
					});

		// Shot D fires along the centre line at positive y, with its effect at 0.5f and its bullet
		// at 0.8f, speed 18.0f and interval 0.015f. Like shot A, it passes 0.0f as the fifth
		// argument.
		m_ShotD = new HirowBulletData.CHirowBullet(
				// 弾D：発射感覚
				CHirowShotLevelData.HiroShot_B_SInt_Lv_4,

				// 弾D：発射エフェクト
				new HirowBulletData.CHirowFireEffectData[]{
						// S, 0.0f, 0.5f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_D_FIRE_EFFECT.S, 0.0f, 0.5f, 0.0f)
					},

				// 弾D：攻撃データ
				new HirowBulletData.CHirowBulletData[]{
						// S, 0.0f, 0.8f, 0.0f
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_D.S, HirowBulletData.HIROW_SHOT_D_COLLISION_EFFECT.S, CHirowShotLevelData.HiroShot_B_Spd_Lv_4, 0.0f, 0.0f, 0.8f, 0.0f)
					});
	}
}
