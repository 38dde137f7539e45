using UnityEngine;


//	キニロ通常射撃レベル別データ
public class CKiniroShotLevelData
{
	//	Lv.1
	public	const	int			KinShot_Def						=	50;	//	射撃力 (初期値)
	/// <summary>
	/// Listed beside KinShot_Def as a growth value. Each level constructor receives its damage as
	/// _damage and gives that one value to every bullet it builds.
	/// </summary>
	public	const	int			KinShot_Add						=	35;	//	射撃力 (成長値)

	/// <summary>
	/// Per-level, per-pattern damage values. The suffix names the pattern and level.
	/// </summary>
	public	const	int			KinShot_M_010_Dmg_Lv_1			=	25;	//	射撃力 (M_010 / レベル1)
	public	const	int			KinShot_S_101_Dmg_Lv_1			=	16;	//	射撃力 (S_101 / レベル1)
	public	const	int			KinShot_M_0110_Dmg_Lv_2			=	22;	//	射撃力 (M_0110 / レベル2)
	public	const	int			KinShot_S_1001_Dmg_Lv_2			=	19;	//	射撃力 (S_1001 / レベル2)
	public	const	int			KinShot_M_01010_Dmg_Lv_3		=	26;	//	射撃力 (M_01010 / レベル3)
	public	const	int			KinShot_S_00100_Dmg_Lv_3		=	24;	//	射撃力 (S_00100 / レベル3)
	public	const	int			KinShot_S_10001_Dmg_Lv_3		=	21;	//	射撃力 (S_10001 / レベル3)
	public	const	int			KinShot_M_01010_Dmg_Lv_4		=	35;	//	射撃力 (M_01010 / レベル4)
	public	const	int			KinShot_S_00100_Dmg_Lv_4		=	31;	//	射撃力 (S_00100 / レベル4)
	public	const	int			KinShot_S_10001_Dmg_Lv_4		=	26;	//	射撃力 (S_10001 / レベル4)
	public	const	int			KinShot_M_00100_Dmg_Lv_5		=	49;	//	射撃力 (M_00100 / レベル5)
	public	const	int			KinShot_M_01010_Dmg_Lv_5		=	38;	//	射撃力 (M_01010 / レベル5)
	public	const	int			KinShot_S_10001_Dmg_Lv_5		=	32;	//	射撃力 (S_10001 / レベル5)
	public	const	int			KinShot_M_0001000_Dmg_Lv_6		=	42;	//	射撃力 (M_0001000 / レベル6)
	public	const	int			KinShot_M_0010100_Dmg_Lv_6		=	34;	//	射撃力 (M_0010100 / レベル6)
	public	const	int			KinShot_S_0010100_Dmg_Lv_6		=	29;	//	射撃力 (S_0010100 / レベル6)
	public	const	int			KinShot_S_1000001_Dmg_Lv_6		=	27;	//	射撃力 (S_1000001 / レベル6)
	public	const	int			KinShot_M_00011000_Dmg_Lv_7		=	43;	//	射撃力 (M_00011000 / レベル7)
	public	const	int			KinShot_M_00100100_Dmg_Lv_7		=	34;	//	射撃力 (M_00100100 / レベル7)
	public	const	int			KinShot_S_01000010_Dmg_Lv_7		=	29;	//	射撃力 (S_01000010 / レベル7)
	public	const	int			KinShot_S_10000001_Dmg_Lv_7		=	27;	//	射撃力 (S_10000001 / レベル7)
	public	const	int			KinShot_M_000101000_Dmg_Lv_8	=	42;	//	射撃力 (M_000101000 / レベル8)
	public	const	int			KinShot_M_001000100_Dmg_Lv_8	=	39;	//	射撃力 (M_001000100 / レベル8)
	public	const	int			KinShot_S_000010000_Dmg_Lv_8	=	32;	//	射撃力 (S_000010000 / レベル8)
	public	const	int			KinShot_S_010000010_Dmg_Lv_8	=	29;	//	射撃力 (S_010000010 / レベル8)
	public	const	int			KinShot_S_100000001_Dmg_Lv_8	=	26;	//	射撃力 (S_100000001 / レベル8)
	public	const	int			KinShot_M_000010000_Dmg_Lv_9	=	55;	//	射撃力 (M_000010000 / レベル9)
	public	const	int			KinShot_M_000101000_Dmg_Lv_9	=	44;	//	射撃力 (M_000101000 / レベル9)
	public	const	int			KinShot_M_001000100_Dmg_Lv_9	=	41;	//	射撃力 (M_001000100 / レベル9)
	public	const	int			KinShot_S_010000010_Dmg_Lv_9	=	33;	//	射撃力 (S_010000010 / レベル9)
	public	const	int			KinShot_S_100000001_Dmg_Lv_9	=	29;	//	射撃力 (S_100000001 / レベル9)
	public	const	int			KinShot_M_000010000_Dmg_Lv_10	=	61;	//	射撃力 (M_000010000 / レベル10)
	public	const	int			KinShot_M_000101000_Dmg_Lv_10	=	49;	//	射撃力 (M_000101000 / レベル10)
	public	const	int			KinShot_M_001000100_Dmg_Lv_10	=	45;	//	射撃力 (M_001000100 / レベル10)
	public	const	int			KinShot_S_010000010_Dmg_Lv_10	=	36;	//	射撃力 (S_010000010 / レベル10)
	public	const	int			KinShot_S_100000001_Dmg_Lv_10	=	33;	//	射撃力 (S_100000001 / レベル10)
							 
	/// <summary>
	/// The M and S base speeds are equal, so both bullet families start at the same speed.
	/// </summary>
	public	const	float		KinShot_M_Def					=	12.5f;	//	M・高速弾の速度 (初期値)
	public	const	float		KinShot_S_Def					=	12.5f;	//	S・高速弾の速度 (初期値)
	/// <summary>
	/// The per-step speed growth added to the base speed.
	/// </summary>
	public	const	float		KinShot_M_Add					=	0.85f;	//	M・高速弾の速度 (成長値)
	public	const	float		KinShot_S_Add					=	0.85f;	//	S・高速弾の速度 (成長値)
							 
	/// <summary>
	/// Speed rises one step every two levels: speed = 12.5 + 0.85 * floor(level / 2). For example,
	/// level 5 gives 12.5 + 0.85 * 2 = 14.2, and level 10 gives 12.5 + 0.85 * 5 = 16.75.
	/// </summary>
	public	const	float		KinShot_M_010_Spd_Lv_1			=	12.5f;	//	x M・高速弾の速度 (M/レベル1)
	public	const	float		KinShot_S_101_Spd_Lv_1			=	12.5f;	//	x S・高速弾の速度 (S/レベル1)
	public	const	float		KinShot_M_0110_Spd_Lv_2			=	13.35f;	//	x M・高速弾の速度 (M/レベル2)
	public	const	float		KinShot_S_1001_Spd_Lv_2			=	13.35f;	//	x S・高速弾の速度 (S/レベル2)
	public	const	float		KinShot_M_01010_Spd_Lv_3		=	13.35f;	//	x M・高速弾の速度 (M/レベル3)
	public	const	float		KinShot_S_00100_Spd_Lv_3		=	13.35f;	//	x S・高速弾の速度 (S/レベル3)
	public	const	float		KinShot_S_10001_Spd_Lv_3		=	13.35f;	//	x S・高速弾の速度 (S/レベル3)
	public	const	float		KinShot_M_01010_Spd_Lv_4		=	14.2f;	//	x M・高速弾の速度 (M/レベル4)
	public	const	float		KinShot_S_00100_Spd_Lv_4		=	14.2f;	//	x S・高速弾の速度 (S/レベル4)
	public	const	float		KinShot_S_10001_Spd_Lv_4		=	14.2f;	//	x S・高速弾の速度 (S/レベル4)
	public	const	float		KinShot_M_00100_Spd_Lv_5		=	14.2f;	//	x M・高速弾の速度 (M/レベル5)
	public	const	float		KinShot_M_01010_Spd_Lv_5		=	14.2f;	//	x M・高速弾の速度 (M/レベル5)
	public	const	float		KinShot_S_00100_Spd_Lv_5		=	14.2f;	//	x S・高速弾の速度 (S/レベル5)
	public	const	float		KinShot_S_10001_Spd_Lv_5		=	14.2f;	//	x S・高速弾の速度 (S/レベル5)
	public	const	float		KinShot_M_0001000_Spd_Lv_6		=	15.05f;	//	x M・高速弾の速度 (M/レベル6)
	public	const	float		KinShot_M_0010100_Spd_Lv_6		=	15.05f;	//	x M・高速弾の速度 (M/レベル6)
	public	const	float		KinShot_S_0010100_Spd_Lv_6		=	15.05f;	//	x S・高速弾の速度 (S/レベル6)
	public	const	float		KinShot_S_1000001_Spd_Lv_6		=	15.05f;	//	x S・高速弾の速度 (S/レベル6)
	public	const	float		KinShot_M_00011000_Spd_Lv_7		=	15.05f;	//	x M・高速弾の速度 (M/レベル7)
	public	const	float		KinShot_M_00100100_Spd_Lv_7		=	15.05f;	//	x M・高速弾の速度 (M/レベル7)
	public	const	float		KinShot_S_01000010_Spd_Lv_7		=	15.05f;	//	x S・高速弾の速度 (S/レベル7)
	public	const	float		KinShot_S_10000001_Spd_Lv_7		=	15.05f;	//	x S・高速弾の速度 (S/レベル7)
	public	const	float		KinShot_M_000101000_Spd_Lv_8	=	15.9f;	//	x M・高速弾の速度 (M/レベル8)
	public	const	float		KinShot_M_001000100_Spd_Lv_8	=	15.9f;	//	x M・高速弾の速度 (M/レベル8)
	public	const	float		KinShot_S_000010000_Spd_Lv_8	=	15.9f;	//	x S・高速弾の速度 (S/レベル8)
	public	const	float		KinShot_S_010000010_Spd_Lv_8	=	15.9f;	//	x S・高速弾の速度 (S/レベル8)
	public	const	float		KinShot_S_100000001_Spd_Lv_8	=	15.9f;	//	x S・高速弾の速度 (S/レベル8)
	public	const	float		KinShot_M_000010000_Spd_Lv_9	=	15.9f;	//	x M・高速弾の速度 (M/レベル9)
	public	const	float		KinShot_M_000101000_Spd_Lv_9	=	15.9f;	//	x M・高速弾の速度 (M/レベル9)
	public	const	float		KinShot_M_001000100_Spd_Lv_9	=	15.9f;	//	x M・高速弾の速度 (M/レベル9)
	public	const	float		KinShot_S_010000010_Spd_Lv_9	=	15.9f;	//	x S・高速弾の速度 (S/レベル9)
	public	const	float		KinShot_S_100000001_Spd_Lv_9	=	15.9f;	//	x S・高速弾の速度 (S/レベル9)
	public	const	float		KinShot_M_000010000_Spd_Lv_10	=	16.75f;	//	x M・高速弾の速度 (M/レベル10)
	public	const	float		KinShot_M_000101000_Spd_Lv_10	=	16.75f;	//	x M・高速弾の速度 (M/レベル10)
	public	const	float		KinShot_M_001000100_Spd_Lv_10	=	16.75f;	//	x M・高速弾の速度 (M/レベル10)
	public	const	float		KinShot_S_010000010_Spd_Lv_10	=	16.75f;	//	x S・高速弾の速度 (S/レベル10)
	public	const	float		KinShot_S_100000001_Spd_Lv_10	=	16.75f;	//	x S・高速弾の速度 (S/レベル10)

	/// <summary>
	/// This is the WaitForSeconds interval between volleys, and it is the same 0.03 at every level.
	/// WaitForSeconds cannot resume more than once per frame, so at frame rates below about 33 per
	/// second the volley rate follows the frame rate instead.
	/// </summary>
	public	const	float		KinShot_M_SInt_Def				=	0.03f;	//	M・発射間隔 (初期値)
	public	const	float		KinShot_S_SInt_Def				=	0.03f;	//	S・発射間隔 (初期値)
	public	const	float		KinShot_M_SInt_Lv_1				=	0.03f;	//	M・発射間隔 (レベル1)
	public	const	float		KinShot_S_SInt_Lv_1				=	0.03f;	//	S・発射間隔 (レベル1)
	public	const	float		KinShot_M_SInt_Lv_2				=	0.03f;	//	M・発射間隔 (レベル2)
	public	const	float		KinShot_S_SInt_Lv_2				=	0.03f;	//	S・発射間隔 (レベル2)
	public	const	float		KinShot_M_SInt_Lv_3				=	0.03f;	//	M・発射間隔 (レベル3)
	public	const	float		KinShot_S_SInt_Lv_3				=	0.03f;	//	S・発射間隔 (レベル3)
	public	const	float		KinShot_M_SInt_Lv_4				=	0.03f;	//	M・発射間隔 (レベル4)
	public	const	float		KinShot_S_SInt_Lv_4				=	0.03f;	//	S・発射間隔 (レベル4)
	public	const	float		KinShot_M_SInt_Lv_5				=	0.03f;	//	M・発射間隔 (レベル5)
	public	const	float		KinShot_S_SInt_Lv_5				=	0.03f;	//	S・発射間隔 (レベル5)
	public	const	float		KinShot_M_SInt_Lv_6				=	0.03f;	//	M・発射間隔 (レベル6)
	public	const	float		KinShot_S_SInt_Lv_6				=	0.03f;	//	S・発射間隔 (レベル6)
	public	const	float		KinShot_M_SInt_Lv_7				=	0.03f;	//	M・発射間隔 (レベル7)
	public	const	float		KinShot_S_SInt_Lv_7				=	0.03f;	//	S・発射間隔 (レベル7)
	public	const	float		KinShot_M_SInt_Lv_8				=	0.03f;	//	M・発射間隔 (レベル8)
	public	const	float		KinShot_S_SInt_Lv_8				=	0.03f;	//	S・発射間隔 (レベル8)
	public	const	float		KinShot_M_SInt_Lv_9				=	0.03f;	//	M・発射間隔 (レベル9)
	public	const	float		KinShot_S_SInt_Lv_9				=	0.03f;	//	S・発射間隔 (レベル9)
	public	const	float		KinShot_M_SInt_Lv_10			=	0.03f;	//	M・発射間隔 (レベル10)
	public	const	float		KinShot_S_SInt_Lv_10			=	0.03f;	//	S・発射間隔 (レベル10)
	

	//	中央弾
	public	KiniroBulletData.CKiniroBullet	m_ShotA;
	//	左右弾
	public	KiniroBulletData.CKiniroBullet	m_ShotB;
}




//	Lv.1
public	class CKiniroShotLevelData_1	:	CKiniroShotLevelData
{
	/// <summary>
	/// Level 1 fires 3 bullets per volley, all size SS. ShotA is one straight bullet at height 0.5.
	/// ShotB is a pair at x ±0.08, height 0.2, angle ±1. In each bullet entry, the last three
	/// values repeat its muzzle effect's three values, so effect and bullet leave from the same
	/// point and angle.
	/// </summary>
	public	CKiniroShotLevelData_1( int _damage )
	{
		//	パターン：010
		m_ShotA		=	new KiniroBulletData.CKiniroBullet
		(
			KinShot_S_SInt_Lv_1,
			new KiniroBulletData.CKiniroFireEffectData[]
			{
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					0.0f, 0.5f, 0.0f
				),
			},
			new KiniroBulletData.CKiniroBulletData[]
			{
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_A.SS,
					KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.SS,
					KinShot_S_101_Spd_Lv_1,
					0.0f, 0.0f,
					0.5f, 0.0f
				),
			}
		);
		
		//	パターン：101
		m_ShotB		=	new KiniroBulletData.CKiniroBullet
		(
			KinShot_S_SInt_Lv_1,
			new KiniroBulletData.CKiniroFireEffectData[]
			{
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					-0.08f, 0.2f, -1.0f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					0.08f, 0.2f, 1.0f
				),
			},
			new KiniroBulletData.CKiniroBulletData[]
			{
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_B.SS,
					KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.SS,
					KinShot_S_101_Spd_Lv_1,
					0.0f, -0.08f,
					0.2f, -1.0f
				),
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_B.SS,
					KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.SS,
					KinShot_S_101_Spd_Lv_1,
					0.0f, 0.08f,
					0.2f, 1.0f
				),
			}
		);
	}
}


//	Lv.2
public	class CKiniroShotLevelData_2	:	CKiniroShotLevelData
{
	/// <summary>
	/// Level 2 fires 4 SS bullets. ShotA is a pair at x ±0.07, height 0.5, angle ±0.5. ShotB is a
	/// pair at x ±0.16, height 0.2, angle ±1.2. The angle's sign always follows the X offset's
	/// sign, keeping the spread mirrored left to right.
	/// </summary>
	public	CKiniroShotLevelData_2( int _damage )
	{
		//	パターン：0110
		m_ShotA		=	new KiniroBulletData.CKiniroBullet
		(
			KinShot_S_SInt_Lv_2,
			new KiniroBulletData.CKiniroFireEffectData[]
			{
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					-0.07f, 0.5f, -0.5f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					0.07f, 0.5f, 0.5f
				),
			},
			new KiniroBulletData.CKiniroBulletData[]
			{
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_A.SS,
					KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.SS,
					KinShot_S_1001_Spd_Lv_2,
					0.0f, -0.07f,
					0.5f, -0.5f
				),
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_A.SS,
					KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.SS,
					KinShot_S_1001_Spd_Lv_2,
					0.0f, 0.07f,
					0.5f, 0.5f
				),
			}
		);

		//	パターン：1001
		m_ShotB		=	new KiniroBulletData.CKiniroBullet
		(
			KinShot_S_SInt_Lv_2,
			new KiniroBulletData.CKiniroFireEffectData[]
			{
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					-0.16f, 0.2f, -1.2f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					0.16f, 0.2f, 1.2f
				),
			},
			new KiniroBulletData.CKiniroBulletData[]
			{
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_B.SS,
					KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.SS,
					KinShot_S_1001_Spd_Lv_2,
					0.0f, -0.16f,
					0.2f, -1.2f
				),
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_B.SS,
					KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.SS,
					KinShot_S_1001_Spd_Lv_2,
					0.0f, 0.16f,
					0.2f, 1.2f
				),
			}
		);
	}
}


//	Lv.3
public	class CKiniroShotLevelData_3	:	CKiniroShotLevelData
{
	/// <summary>
	/// Level 3 fires 5 SS bullets. ShotA is a pair at ±0.1, height 0.5, angle ±1.2. ShotB is a
	/// straight center bullet at height 0.5 plus a pair at ±0.25, height 0.2, angle ±2.0. Because
	/// ShotB has three muzzle effects, Attack positions three effects for it.
	/// </summary>
	public	CKiniroShotLevelData_3( int _damage )
	{
		//	パターン：01010
		m_ShotA		=	new KiniroBulletData.CKiniroBullet
		(
			KinShot_S_SInt_Lv_3,
			new KiniroBulletData.CKiniroFireEffectData[]
			{
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					-0.1f, 0.5f, -1.2f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					0.1f, 0.5f, 1.2f
				),
			},
			new KiniroBulletData.CKiniroBulletData[]
			{
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_A.SS,
					KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.SS,
					KinShot_M_01010_Spd_Lv_3,
					0.0f, -0.1f,
					0.5f, -1.2f
				),
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_A.SS,
					KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.SS,
					KinShot_M_01010_Spd_Lv_3,
					0.0f, 0.1f,
					0.5f, 1.2f
				),
			}
		);

		//	パターン：00100
		m_ShotB		=	new KiniroBulletData.CKiniroBullet
		(
			KinShot_S_SInt_Lv_3,
			new KiniroBulletData.CKiniroFireEffectData[]
			{
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					0.0f, 0.5f, 0.0f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					-0.25f, 0.2f, -2.0f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					0.25f, 0.2f, 2.0f
				),
			},
			new KiniroBulletData.CKiniroBulletData[]
			{
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_B.SS,
					KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.SS,
					KinShot_S_00100_Spd_Lv_3,
					0.0f, 0.0f,
					0.5f, 0.0f
				),
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_B.SS,
					KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.SS,
					KinShot_S_00100_Spd_Lv_3,
					0.0f, -0.25f,
					0.2f, -2.0f
				),
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_B.SS,
					KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.SS,
					KinShot_S_00100_Spd_Lv_3,
					0.0f, 0.25f,
					0.2f, 2.0f
				),
			}
		);
	}
}


//	Lv.4
public	class CKiniroShotLevelData_4	:	CKiniroShotLevelData
{
	/// <summary>
	/// Level 4 keeps the level 3 layout of 5 bullets but moves from size SS to S for bullets,
	/// collision effects and muzzle effects alike. The spread widens: ShotA to ±0.15 / ±1.5 and
	/// ShotB's side pair to ±0.3 / ±2.5.
	/// </summary>
	public	CKiniroShotLevelData_4( int _damage )
	{
		//	パターン：01010
		m_ShotA		=	new KiniroBulletData.CKiniroBullet
		(
			KinShot_S_SInt_Lv_4,
			new KiniroBulletData.CKiniroFireEffectData[]
			{
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					-0.15f, 0.5f, -1.5f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					0.15f, 0.5f, 1.5f
				),
			},
			new KiniroBulletData.CKiniroBulletData[]
			{
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_A.S,
					KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.S,
					KinShot_S_00100_Spd_Lv_4,
					0.0f, -0.15f,
					0.5f, -1.5f
				),
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_A.S,
					KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.S,
					KinShot_S_00100_Spd_Lv_4,
					0.0f, 0.15f,
					0.5f, 1.5f
				),
			}
		);

		//	パターン：00100
		m_ShotB		=	new KiniroBulletData.CKiniroBullet
		(
			KinShot_S_SInt_Lv_4,
			new KiniroBulletData.CKiniroFireEffectData[]
			{
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					0.0f, 0.5f, 0.0f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					-0.3f, 0.2f, -2.5f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					0.3f, 0.2f, 2.5f
				),
			},
			new KiniroBulletData.CKiniroBulletData[]
			{
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_B.S,
					KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.S,
					KinShot_S_00100_Spd_Lv_4,
					0.0f, 0.0f,
					0.5f, 0.0f
				),
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_B.S,
					KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.S,
					KinShot_S_00100_Spd_Lv_4,
					0.0f, -0.3f,
					0.2f, -2.5f
				),
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_B.S,
					KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.S,
					KinShot_S_00100_Spd_Lv_4,
					0.0f, 0.3f,
					0.2f, 2.5f
				),
			}
		);
	}
}

//	Lv.5
public	class CKiniroShotLevelData_5	:	CKiniroShotLevelData
{
	/// <summary>
	/// Level 5 fires 5 S bullets. The center bullet moves into ShotA at height 0.8, with a side
	/// pair at ±0.15, height 0.5, angle ±2.0. ShotB keeps only an outer pair at ±0.32, height 0.2,
	/// angle ±3.3. Since only ShotA plays sound, the center bullet now fires with the sound.
	/// </summary>
	public	CKiniroShotLevelData_5( int _damage )
	{
		//	パターン：00100
		m_ShotA		=	new KiniroBulletData.CKiniroBullet
		(
			KinShot_S_SInt_Lv_5,
			new KiniroBulletData.CKiniroFireEffectData[]
			{
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					0.0f, 0.8f, 0.0f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					-0.15f, 0.5f, -2.0f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					0.15f, 0.5f, 2.0f
				),
			},
			new KiniroBulletData.CKiniroBulletData[]
			{
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_A.S,
					KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.S,
					KinShot_S_00100_Spd_Lv_5,
					0.0f, 0.0f,
					0.8f, 0.0f
				),
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_A.S,
					KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.S,
					KinShot_S_00100_Spd_Lv_5,
					0.0f, -0.15f,
					0.5f, -2.0f
				),
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_A.S,
					KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.S,
					KinShot_S_00100_Spd_Lv_5,
					0.0f, 0.15f,
					0.5f, 2.0f
				),
			}
		);
		
		//	パターン：10001
		m_ShotB		=	new KiniroBulletData.CKiniroBullet
		(
			KinShot_S_SInt_Lv_5,
			new KiniroBulletData.CKiniroFireEffectData[]
			{
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					-0.32f, 0.2f, -3.3f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					0.32f, 0.2f, 3.3f
				),
			},
			new KiniroBulletData.CKiniroBulletData[]
			{
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_B.S,
					KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.S,
					KinShot_S_00100_Spd_Lv_5,
					0.0f, -0.32f,
					0.2f, -3.3f
				),
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_B.S,
					KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.S,
					KinShot_S_00100_Spd_Lv_5,
					0.0f, 0.32f,
					0.2f, 3.3f
				),
			}
		);
	}
}



#if KINIRO_SHOT_LV6_9_COPY // levels 6 to 9 are built from CKiniro.cs; this copy is left out
//	Lv.6
public	class CKiniroShotLevelData_6	:	CKiniroShotLevelData
{
	/// <summary>
	/// Level 6 uses the same positions, angles and counts as level 5, 5 S bullets. It differs only
	/// in the speed constants, which give 15.05 instead of 14.2.
	/// </summary>
	public	CKiniroShotLevelData_6( int _damage )
	{
		//	パターン：0001000
		m_ShotA		=	new KiniroBulletData.CKiniroBullet
		(
			KinShot_S_SInt_Lv_6,
			new KiniroBulletData.CKiniroFireEffectData[]
			{
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					0.0f, 0.8f, 0.0f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					-0.15f, 0.5f, -2.0f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					0.15f, 0.5f, 2.0f
				),
			},
			new KiniroBulletData.CKiniroBulletData[]
			{
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_A.S,
					KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.S,
					KinShot_S_0010100_Spd_Lv_6,
					0.0f, 0.0f,
					0.8f, 0.0f
				),
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_A.S,
					KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.S,
					KinShot_S_0010100_Spd_Lv_6,
					0.0f, -0.15f,
					0.5f, -2.0f
				),
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_A.S,
					KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.S,
					KinShot_S_0010100_Spd_Lv_6,
					0.0f, 0.15f,
					0.5f, 2.0f
				),
			}
		);

		//	パターン：1000001
		m_ShotB		=	new KiniroBulletData.CKiniroBullet
		(
			KinShot_S_SInt_Lv_6,
			new KiniroBulletData.CKiniroFireEffectData[]
			{
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					-0.32f, 0.2f, -3.3f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					0.32f, 0.2f, 3.3f
				),
			},
			new KiniroBulletData.CKiniroBulletData[]
			{
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_B.S,
					KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.S,
					KinShot_S_1000001_Spd_Lv_6,
					0.0f, -0.32f,
					0.2f, -3.3f
				),
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_B.S,
					KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.S,
					KinShot_S_1000001_Spd_Lv_6,
					0.0f, 0.32f,
					0.2f, 3.3f
				),
			}
		);
	}
}



//	Lv.7
public	class CKiniroShotLevelData_7	:	CKiniroShotLevelData
{
	/// <summary>
	/// Level 7 fires 4 S bullets. ShotA fires only the side pair at ±0.15, height 0.5, angle ±2.0,
	/// while its effect list still has three entries with a center one. ShotB is the outer pair at
	/// ±0.32, angle ±3.3.
	/// </summary>
	public	CKiniroShotLevelData_7( int _damage )
	{
		//	パターン：00011000
		m_ShotA		=	new KiniroBulletData.CKiniroBullet
		(
			KinShot_S_SInt_Lv_7,
			new KiniroBulletData.CKiniroFireEffectData[]
			{
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					0.0f, 0.8f, 0.0f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					-0.15f, 0.5f, -2.0f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					0.15f, 0.5f, 2.0f
				),
			},
			new KiniroBulletData.CKiniroBulletData[]
			{
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_A.S,
					KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.S,
					KinShot_S_01000010_Spd_Lv_7,
					0.0f, -0.15f,
					0.5f, -2.0f
				),
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_A.S,
					KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.S,
					KinShot_S_01000010_Spd_Lv_7,
					0.0f, 0.15f,
					0.5f, 2.0f
				),
			}
		);

		//	パターン：10000001
		m_ShotB		=	new KiniroBulletData.CKiniroBullet
		(
			KinShot_S_SInt_Lv_7,
			new KiniroBulletData.CKiniroFireEffectData[]
			{
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					-0.32f, 0.2f, -3.3f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					0.32f, 0.2f, 3.3f
				),
			},
			new KiniroBulletData.CKiniroBulletData[]
			{
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_B.S,
					KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.S,
					KinShot_S_10000001_Spd_Lv_7,
					0.0f, -0.32f,
					0.2f, -3.3f
				),
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_B.S,
					KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.S,
					KinShot_S_10000001_Spd_Lv_7,
					0.0f, 0.32f,
					0.2f, 3.3f
				),
			}
		);
	}
}


//	Lv.8
public	class CKiniroShotLevelData_8	:	CKiniroShotLevelData
{
	/// <summary>
	/// Level 8 fires 5 S bullets. ShotA is the inner pair at ±0.15 / ±2.0. ShotB has a center
	/// bullet at height 0.8 placed between its outer pair at ±0.32 / ±3.3. Muzzle effects and
	/// bullets are looped separately, so their array order need not match, though here it does.
	/// </summary>
	public	CKiniroShotLevelData_8( int _damage )
	{
		//	パターン：000101000
		m_ShotA		=	new KiniroBulletData.CKiniroBullet
		(
			KinShot_S_SInt_Lv_8,
			new KiniroBulletData.CKiniroFireEffectData[]
			{
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					0.0f, 0.8f, 0.0f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					-0.15f, 0.5f, -2.0f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					0.15f, 0.5f, 2.0f
				),
			},
			new KiniroBulletData.CKiniroBulletData[]
			{
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_A.S,
					KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.S,
					KinShot_S_010000010_Spd_Lv_8,
					0.0f, -0.15f,
					0.5f, -2.0f
				),
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_A.S,
					KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.S,
					KinShot_S_010000010_Spd_Lv_8,
					0.0f, 0.15f,
					0.5f, 2.0f
				),
			}
		);

		//	パターン：100000001
		m_ShotB		=	new KiniroBulletData.CKiniroBullet
		(
			KinShot_S_SInt_Lv_8,
			new KiniroBulletData.CKiniroFireEffectData[]
			{
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					-0.32f, 0.2f, -3.3f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					0.0f, 0.8f, 0.0f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					0.32f, 0.2f, 3.3f
				),
			},
			new KiniroBulletData.CKiniroBulletData[]
			{
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_B.S,
					KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.S,
					KinShot_S_100000001_Spd_Lv_8,
					0.0f, -0.32f,
					0.2f, -3.3f
				),
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_B.S,
					KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.S,
					KinShot_S_100000001_Spd_Lv_8,
					0.0f, 0.0f,
					0.8f, 0.0f
				),
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_B.S,
					KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.S,
					KinShot_S_100000001_Spd_Lv_8,
					0.0f, 0.32f,
					0.2f, 3.3f
				),
			}
		);
	}
}


//	Lv.9
public	class CKiniroShotLevelData_9	:	CKiniroShotLevelData
{
	/// <summary>
	/// Level 9 fires 6 S bullets, and both sets carry a center bullet at height 0.8. ShotA adds the
	/// pair at ±0.15 / ±2.0, and ShotB adds the pair at ±0.32 / ±3.3. The two center bullets start
	/// from the same point with the same angle and speed.
	/// </summary>
	public	CKiniroShotLevelData_9( int _damage )
	{
		//	パターン：010101010
		m_ShotA		=	new KiniroBulletData.CKiniroBullet
		(
			KinShot_S_SInt_Lv_9,
			new KiniroBulletData.CKiniroFireEffectData[]
			{
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					0.0f, 0.8f, 0.0f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					-0.15f, 0.5f, -2.0f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					0.15f, 0.5f, 2.0f
				),
			},
			new KiniroBulletData.CKiniroBulletData[]
			{
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_A.S,
					KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.S,
					KinShot_S_010000010_Spd_Lv_9,
					0.0f, 0.0f,
					0.8f, 0.0f
				),
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_A.S,
					KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.S,
					KinShot_S_010000010_Spd_Lv_9,
					0.0f, -0.15f,
					0.5f, -2.0f
				),
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_A.S,
					KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.S,
					KinShot_S_010000010_Spd_Lv_9,
					0.0f, 0.15f,
					0.5f, 2.0f
				),
			}
		);

		//	パターン：100000001
		m_ShotB		=	new KiniroBulletData.CKiniroBullet
		(
			KinShot_S_SInt_Lv_9,
			new KiniroBulletData.CKiniroFireEffectData[]
			{
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					-0.32f, 0.2f, -3.3f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					0.0f, 0.8f, 0.0f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,
					0.32f, 0.2f, 3.3f
				),
			},
			new KiniroBulletData.CKiniroBulletData[]
			{
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_B.S,
					KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.S,
					KinShot_S_100000001_Spd_Lv_9,
					0.0f, -0.32f,
					0.2f, -3.3f
				),
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_B.S,
					KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.S,
					KinShot_S_100000001_Spd_Lv_9,
					0.0f, 0.0f,
					0.8f, 0.0f
				),
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_B.S,
					KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.S,
					KinShot_S_100000001_Spd_Lv_9,
					0.0f, 0.32f,
					0.2f, 3.3f
				),
			}
		);
	}
}
#endif


//	Lv.10
public	class CKiniroShotLevelData_10	:	CKiniroShotLevelData
{
	/// <summary>
	/// Level 10 switches everything to size L and fires 9 bullets. ShotA has a center bullet at
	/// height 1.1 plus pairs at ±0.28 / ±7.5 and ±0.56 / ±15. ShotB has pairs at ±0.14 / ±3.55 and
	/// ±0.34 / ±11. The widest angle goes from 3.3 to 15, much more than any earlier level step.
	/// </summary>
	public	CKiniroShotLevelData_10( int _damage )
	{
		//	パターン：010101010
		m_ShotA		=	new KiniroBulletData.CKiniroBullet
		(
			KinShot_S_SInt_Lv_10,
			new KiniroBulletData.CKiniroFireEffectData[]
			{
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.L,
					0.0f, 1.1f, 0.0f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.L,
					-0.28f, 0.8f, -7.5f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.L,
					0.28f, 0.8f, 7.5f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.L,
					-0.56f, 0.5f, -15f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.L,
					0.56f, 0.5f, 15f
				),
			},
			new KiniroBulletData.CKiniroBulletData[]
			{
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_A.L,
					KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.L,
					KinShot_S_010000010_Spd_Lv_10,
					0.0f, 0.0f,
					1.1f, 0.0f
				),
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_A.L,
					KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.L,
					KinShot_S_010000010_Spd_Lv_10,
					0.0f, -0.28f,
					0.8f, -7.5f
				),
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_A.L,
					KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.L,
					KinShot_S_010000010_Spd_Lv_10,
					0.0f, 0.28f,
					0.8f, 7.5f
				),
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_A.L,
					KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.L,
					KinShot_S_010000010_Spd_Lv_10,
					0.0f, -0.56f,
					0.5f, -15f
				),
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_A.L,
					KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.L,
					KinShot_S_010000010_Spd_Lv_10,
					0.0f, 0.56f,
					0.5f, 15f
				),
			}
		);
		
		//	パターン：000101000
		m_ShotB		=	new KiniroBulletData.CKiniroBullet
		(
			KinShot_S_SInt_Lv_10,
			new KiniroBulletData.CKiniroFireEffectData[]
			{
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.L,
					-0.14f, 0.5f, -3.55f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.L,
					0.14f, 0.5f, 3.55f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.L,
					-0.34f, 0.2f, -11f
				),
				new KiniroBulletData.CKiniroFireEffectData
				(
					KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.L,
					0.34f, 0.2f, 11f
				),
			},
			new KiniroBulletData.CKiniroBulletData[]
			{
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_B.L,
					KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.L,
					KinShot_S_010000010_Spd_Lv_10,
					0.0f, -0.14f,
					0.5f, -3.55f
				),
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_B.L,
					KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.L,
					KinShot_S_010000010_Spd_Lv_10,
					0.0f, 0.14f,
					0.5f, 3.55f
				),
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_B.L,
					KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.L,
					KinShot_S_010000010_Spd_Lv_10,
					0.0f, -0.34f,
					0.2f, -11f
				),
				new KiniroBulletData.CKiniroBulletData
				(
					_damage,
					KiniroBulletData.KINIRO_SHOT_B.L,
					KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.L,
					KinShot_S_010000010_Spd_Lv_10,
					0.0f, 0.34f,
					0.2f, 11f
				),
			}
		);
	}
}
