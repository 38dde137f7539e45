/*
 * Defines the eight preset special-laser levels. Each subclass constructor fills m_Laser with
 * exactly one CSpecialLaser built from the same arguments 0.0f, 0.1f and 32. Each also passes a
 * laser type plus fire and collision effect data whose enum members share one name.
 * CSpecialLaserSkill.CreateLaserAttack maps levels 0 to 3 to the Type_1 classes and levels 4 to 7
 * to the Type_2 classes. CSpecialLaserAttack then iterates m_Laser.
 */
using SpecialBulletData;

// 스페셜 레이저 기본 데이터.
public class CSpecialLaserLevelData
{
	// 레이저 스프라이트 스페셜 공격.
	public CSpecialLaser[] m_Laser;
}

/* ------------------------------ Defalt 공격 ------------------------------ */
// Type_1///

// 스페셜 레이저 데이터 Type_1_1
public class CSpecialLaserLevelData_Type_1_1 : CSpecialLaserLevelData
{
	public CSpecialLaserLevelData_Type_1_1()
	{
		m_Laser = new CSpecialLaser[1];
		// Level 0. Constructing this object builds its laser and effect data immediately, so
		// CreateLaserAttack builds data only for the level it picks.
		m_Laser[0] = new CSpecialLaser(0.0f, 0.1f, 32, SpecialBulletData.SPECIAL_LASER.SPECIAL_TYPE_1_01, new CSpecialLaserFireEffectData( SPECIAL_LASER_FIRE_EFFECT.SPECIAL_TYPE_1_01 ), new CSpecialLaserCollisionEffectData( SPECIAL_LASER_COLLISION_EFFECT.SPECIAL_TYPE_1_01 ) );
	}
}

// 스페셜 레이저 데이터 Type_1_2
public class CSpecialLaserLevelData_Type_1_2 : CSpecialLaserLevelData
{
	public CSpecialLaserLevelData_Type_1_2()
	{
		m_Laser = new CSpecialLaser[1];
		// Level 1. Only the enum members differ from Type_1_1.
		m_Laser[0] = new CSpecialLaser(0.0f, 0.1f, 32, SpecialBulletData.SPECIAL_LASER.SPECIAL_TYPE_1_02, new CSpecialLaserFireEffectData( SPECIAL_LASER_FIRE_EFFECT.SPECIAL_TYPE_1_02 ), new CSpecialLaserCollisionEffectData( SPECIAL_LASER_COLLISION_EFFECT.SPECIAL_TYPE_1_02 ) );
	}
}

// 스페셜 레이저 데이터 Type_1_3
public class CSpecialLaserLevelData_Type_1_3 : CSpecialLaserLevelData
{
	public CSpecialLaserLevelData_Type_1_3()
	{
		m_Laser = new CSpecialLaser[1];
		// Level 2.
		m_Laser[0] = new CSpecialLaser(0.0f, 0.1f, 32, SpecialBulletData.SPECIAL_LASER.SPECIAL_TYPE_1_03, new CSpecialLaserFireEffectData( SPECIAL_LASER_FIRE_EFFECT.SPECIAL_TYPE_1_03 ), new CSpecialLaserCollisionEffectData( SPECIAL_LASER_COLLISION_EFFECT.SPECIAL_TYPE_1_03 ) );
	}
}

// 스페셜 레이저 데이터 Type_1_4
public class CSpecialLaserLevelData_Type_1_4 : CSpecialLaserLevelData
{
	public CSpecialLaserLevelData_Type_1_4()
	{
		m_Laser = new CSpecialLaser[1];
		// Level 3, the last Type_1 level.
		m_Laser[0] = new CSpecialLaser(0.0f, 0.1f, 32, SpecialBulletData.SPECIAL_LASER.SPECIAL_TYPE_1_04, new CSpecialLaserFireEffectData( SPECIAL_LASER_FIRE_EFFECT.SPECIAL_TYPE_1_04 ), new CSpecialLaserCollisionEffectData( SPECIAL_LASER_COLLISION_EFFECT.SPECIAL_TYPE_1_04 ) );
	}
}
// Type_2 ///

// 스페셜 레이저 데이터 Type_2_1
public class CSpecialLaserLevelData_Type_2_1 : CSpecialLaserLevelData
{
	public CSpecialLaserLevelData_Type_2_1()
	{
		m_Laser = new CSpecialLaser[1];
		// Level 4, the first Type_2 level. As in every level, the laser, fire-effect and
		// collision-effect members use the same name.
		m_Laser[0] = new CSpecialLaser(0.0f, 0.1f, 32, SpecialBulletData.SPECIAL_LASER.SPECIAL_TYPE_2_01, new CSpecialLaserFireEffectData( SPECIAL_LASER_FIRE_EFFECT.SPECIAL_TYPE_2_01 ), new CSpecialLaserCollisionEffectData( SPECIAL_LASER_COLLISION_EFFECT.SPECIAL_TYPE_2_01 ) );
	}
}

// 스페셜 레이저 데이터 Type_2_2
public class CSpecialLaserLevelData_Type_2_2 : CSpecialLaserLevelData
{
	public CSpecialLaserLevelData_Type_2_2()
	{
		m_Laser = new CSpecialLaser[1];
		// Level 5.
		m_Laser[0] = new CSpecialLaser(0.0f, 0.1f, 32, SpecialBulletData.SPECIAL_LASER.SPECIAL_TYPE_2_02, new CSpecialLaserFireEffectData( SPECIAL_LASER_FIRE_EFFECT.SPECIAL_TYPE_2_02 ), new CSpecialLaserCollisionEffectData( SPECIAL_LASER_COLLISION_EFFECT.SPECIAL_TYPE_2_02 ) );
	}
}

// 스페셜 레이저 데이터 Type_2_3
public class CSpecialLaserLevelData_Type_2_3 : CSpecialLaserLevelData
{
	public CSpecialLaserLevelData_Type_2_3()
	{
		m_Laser = new CSpecialLaser[1];
		// Level 6.
		m_Laser[0] = new CSpecialLaser(0.0f, 0.1f, 32, SpecialBulletData.SPECIAL_LASER.SPECIAL_TYPE_2_03, new CSpecialLaserFireEffectData( SPECIAL_LASER_FIRE_EFFECT.SPECIAL_TYPE_2_03 ), new CSpecialLaserCollisionEffectData( SPECIAL_LASER_COLLISION_EFFECT.SPECIAL_TYPE_2_03 ) );
	}
}

// 스페셜 레이저 데이터 Type_2_4
public class CSpecialLaserLevelData_Type_2_4 : CSpecialLaserLevelData
{
	public CSpecialLaserLevelData_Type_2_4()
	{
		m_Laser = new CSpecialLaser[1];
		// Level 7, the highest level that CreateLaserAttack maps.
		m_Laser[0] = new CSpecialLaser(0.0f, 0.1f, 32, SpecialBulletData.SPECIAL_LASER.SPECIAL_TYPE_2_04, new CSpecialLaserFireEffectData( SPECIAL_LASER_FIRE_EFFECT.SPECIAL_TYPE_2_04 ), new CSpecialLaserCollisionEffectData( SPECIAL_LASER_COLLISION_EFFECT.SPECIAL_TYPE_2_04 ) );
	}
}
