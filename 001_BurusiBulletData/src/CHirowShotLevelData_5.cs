/// <summary>
/// Builds all three shots for level 5 from the Lv_5 constants. Shot A keeps one S bullet but moves
/// it out to y 0.8f, shot B widens to three bullets, and shot D becomes a pair.
/// </summary>
public class CHirowShotLevelData_5 : CHirowShotLevelData
{
	/// <summary>
	/// Each effect array and its bullet array list their entries in the same order with matching x.
	/// In every entry the bullet's y is the effect's y plus 0.3f: 0.5f becomes 0.8f, -0.7f becomes
	/// -0.4f, and 0.3f becomes 0.6f.
	/// </summary>
	public CHirowShotLevelData_5(int _damage)
	{
		// Shot A's bullet starts 0.2f further along y than at level 4, which used 0.6f.
		m_ShotA = new HirowBulletData.CHirowBullet(
				// 弾1：発射感覚
				CHirowShotLevelData.HiroShot_M_SInt_Lv_5,

				// 弾1：発射エフェクト
				new HirowBulletData.CHirowFireEffectData[]{
						// S, 0.0f, 0.5f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_A_FIRE_EFFECT.S, 0.0f, 0.5f, 0.0f)
					},

				// 弾データ
				new HirowBulletData.CHirowBulletData[]{
						// S
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_A.S, HirowBulletData.HIROW_SHOT_A_COLLISION_EFFECT.S, CHirowShotLevelData.HiroShot_M_Spd_Lv_5, 0.0f, 0.0f, 0.8f, 0.0f)
					});

		// Shot B keeps a centre bullet with last argument 0.0f and adds a mirrored pair at x
		// ±0.35f with last arguments ±1.7f. As at levels 3 and 4, each side bullet's last argument
		// has the opposite sign to its x.
		m_ShotB = new HirowBulletData.CHirowBullet(
				// 弾B：発射感覚
				CHirowShotLevelData.HiroShot_S_SInt_Lv_5,

				// 弾B：発射エフェクト
				new HirowBulletData.CHirowFireEffectData[]{
						// S, 0.0f, -0.7f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_B_FIRE_EFFECT.S, 0.0f, -0.70000005f, 0.0f),
						// S, -0.35f, -0.5f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_B_FIRE_EFFECT.S, -0.35f, -0.5f, 0.0f),
						// S, 0.35f, -0.5f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_B_FIRE_EFFECT.S, 0.35f, -0.5f, 0.0f)
					},

				// 弾B：攻撃データ
				new HirowBulletData.CHirowBulletData[]{
						// S, 0.0f, -0.4f, 0.0f
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_B.S, HirowBulletData.HIROW_SHOT_B_COLLISION_EFFECT.S, CHirowShotLevelData.HiroShot_S_Spd_Lv_5, CHirowShotLevelData.HiroShot_S_Spd_Add_Lv_5, 0.0f, -0.4f, 0.0f),
						// S, -0.35f, -0.2f, 1.7f
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_B.S, HirowBulletData.HIROW_SHOT_B_COLLISION_EFFECT.S, CHirowShotLevelData.HiroShot_S_Spd_Lv_5, CHirowShotLevelData.HiroShot_S_Spd_Add_Lv_5, -0.35f, -0.2f, 1.7f),
						// S, 0.35f, -0.2f, -1.7f
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_B.S, HirowBulletData.HIROW_SHOT_B_COLLISION_EFFECT.S, CHirowShotLevelData.HiroShot_S_Spd_Lv_5, CHirowShotLevelData.HiroShot_S_Spd_Add_Lv_5, 0.35f, -0.2f, -1.7f)
					});

		// In shot D's pair, x and the last argument share a sign (-0.2f goes with -2.5f), the
		// reverse of shot B's pattern. Level 6 follows the same rule.
		m_ShotD = new HirowBulletData.CHirowBullet(
				// 弾D：発射感覚
				CHirowShotLevelData.HiroShot_B_SInt_Lv_5,

				// 弾D：発射エフェクト
				new HirowBulletData.CHirowFireEffectData[]{
						// S, -0.2f, 0.3f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_D_FIRE_EFFECT.S, -0.2f, 0.3f, 0.0f),
						// S, 0.2f, 0.3f, 0.0f
						new HirowBulletData.CHirowFireEffectData(HirowBulletData.HIROW_SHOT_D_FIRE_EFFECT.S, CHirowShotLevelData.HiroShot_B_Add, 0.3f, 0.0f)
					},

				// 弾D：攻撃データ
				new HirowBulletData.CHirowBulletData[]{
						// S, -0.2f, 0.6f, -2.5f
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_D.S, HirowBulletData.HIROW_SHOT_D_COLLISION_EFFECT.S, CHirowShotLevelData.HiroShot_B_Spd_Lv_5, 0.0f, -0.2f, 0.6f, -2.5f),
						// S, 0.2f, 0.6f, 2.5f
						new HirowBulletData.CHirowBulletData(_damage, HirowBulletData.HIROW_SHOT_D.S, HirowBulletData.HIROW_SHOT_D_COLLISION_EFFECT.S, CHirowShotLevelData.HiroShot_B_Spd_Lv_5, 0.0f, CHirowShotLevelData.HiroShot_B_Add, 0.6f, 2.5f)
					});
	}
}
