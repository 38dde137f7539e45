// ------------------------------------------------------
// Hiro cLaser 데이터
// ------------------------------------------------------
using UnityEngine;
using HirowBulletData;

/// <summary>
/// Base for the per-level laser layouts. It holds damage constants that subclasses read without
/// qualification, and the m_Laser array that each subclass constructor fills.
/// </summary>
public class CHirowLaserLevelData
{
    //-------------------------------------------------------------------------
	public const int	HiroLaser_Def		= 70;
    public const int	HiroLaser_Add		= 49;
	//-------------------------------------------------------------------------
	public const int HiroLaser_AS_Dmg_Lv_1  = 105;
    //---------------------------------------
    public const int HiroLaser_AS_Dmg_Lv_2  = 69;
    public const int HiroLaser_BS_Dmg_Lv_2  = 36;
    //---------------------------------------
    public const int HiroLaser_AS_Dmg_Lv_3  = 93;
    public const int HiroLaser_CS_Dmg_Lv_3  = 49;
    //---------------------------------------
    public const int HiroLaser_AM_Dmg_Lv_4  = 119;
    public const int HiroLaser_BM_Dmg_Lv_4  = 62;
    //---------------------------------------
    public const int HiroLaser_AM_Dmg_Lv_5  = 105;
    public const int HiroLaser_BM_Dmg_Lv_5  = 45;
    //---------------------------------------
    public const int HiroLaser_AM_Dmg_Lv_6  = 127;
    public const int HiroLaser_BM_Dmg_Lv_6  = 53;
    //---------------------------------------
    public const int HiroLaser_AM_Dmg_Lv_7  = 149;
    public const int HiroLaser_BL_Dmg_Lv_7  = 61;
    //---------------------------------------
    public const int HiroLaser_AL_Dmg_Lv_8  = 171;
    public const int HiroLaser_BL_Dmg_Lv_8  = 68;
    //---------------------------------------
    public const int HiroLaser_AL_Dmg_Lv_9  = 193;
    public const int HiroLaser_CL_Dmg_Lv_9  = 76;
    //---------------------------------------
    public const int HiroLaser_AL_Dmg_Lv_10 = 200;
    public const int HiroLaser_BL_Dmg_Lv_10 = 84;

    //------------------------------
    public CHirowLaser[] m_Laser;
}

/// <summary>
/// Level 4 layout: a centre HIROW_LASER_A.M entry plus one HIROW_LASER_B.M pair, mirrored by
/// negating the first and third floats (±0.350, ±1.3).
/// </summary>
public class CHirowLaserLevelData_4 : CHirowLaserLevelData
{
    /// <summary>
    /// Every entry here, the A one included, takes _damage. From level 5 on, the A entry uses a
    /// fixed constant instead.
    /// </summary>
    public CHirowLaserLevelData_4(int _damage)
    {
        m_Laser = new CHirowLaser[]
        {
            new CHirowLaser(_damage,	    0.000f,	0.5f,	0,	HIROW_LASER_A.M, new CHirowLaserFireEffectData(HIROW_LASER_A_FIRE_EFFECT.M), new CHirowLaserCollisionEffectData(HIROW_LASER_A_COLLISION_EFFECT.M)),

            new CHirowLaser(_damage,	   -0.350f,	0.5f,	1.3f,	1,	HIROW_LASER_B.M, new CHirowLaserFireEffectData(HIROW_LASER_B_FIRE_EFFECT.M), new CHirowLaserCollisionEffectData(HIROW_LASER_B_COLLISION_EFFECT.M)),
            new CHirowLaser(_damage,	    0.350f,	0.5f,  -1.3f,	1,	HIROW_LASER_B.M, new CHirowLaserFireEffectData(HIROW_LASER_B_FIRE_EFFECT.M), new CHirowLaserCollisionEffectData(HIROW_LASER_B_COLLISION_EFFECT.M)),
        };
    }
}

/// <summary>
/// Level 5 adds an outer B.M pair at ±0.600 with 0.3, ±2.7 and a trailing 0 instead of 1. The five
/// entries run centre, inner pair, outer pair.
/// </summary>
public class CHirowLaserLevelData_5 : CHirowLaserLevelData
{
    /// <summary>
    /// _damage reaches the four B entries only; the centre entry always deals HiroLaser_AM_Dmg_Lv_5
    /// = 105, whatever is passed.
    /// </summary>
    public CHirowLaserLevelData_5(int _damage)
    {
        m_Laser = new CHirowLaser[]
        {							 
            new CHirowLaser(HiroLaser_AM_Dmg_Lv_5,	    0.000f,	0.5f,	0,	HIROW_LASER_A.M, new CHirowLaserFireEffectData(HIROW_LASER_A_FIRE_EFFECT.M), new CHirowLaserCollisionEffectData(HIROW_LASER_A_COLLISION_EFFECT.M)),

            new CHirowLaser(_damage,	   -0.350f,	0.5f,	1.3f,	1,	HIROW_LASER_B.M, new CHirowLaserFireEffectData(HIROW_LASER_B_FIRE_EFFECT.M), new CHirowLaserCollisionEffectData(HIROW_LASER_B_COLLISION_EFFECT.M)),
            new CHirowLaser(_damage,	    0.350f,	0.5f,  -1.3f,	1,	HIROW_LASER_B.M, new CHirowLaserFireEffectData(HIROW_LASER_B_FIRE_EFFECT.M), new CHirowLaserCollisionEffectData(HIROW_LASER_B_COLLISION_EFFECT.M)),
                                                                                     
            new CHirowLaser(_damage,	   -0.600f,	0.3f,	2.7f,	0,	HIROW_LASER_B.M, new CHirowLaserFireEffectData(HIROW_LASER_B_FIRE_EFFECT.M), new CHirowLaserCollisionEffectData(HIROW_LASER_B_COLLISION_EFFECT.M)),
            new CHirowLaser(_damage,	    0.600f,	0.3f, -2.7f,	0,	HIROW_LASER_B.M, new CHirowLaserFireEffectData(HIROW_LASER_B_FIRE_EFFECT.M), new CHirowLaserCollisionEffectData(HIROW_LASER_B_COLLISION_EFFECT.M)),
        };
    }
}

/// <summary>
/// Level 6 has the same geometry and types as level 5; only the centre damage differs,
/// HiroLaser_AM_Dmg_Lv_6 = 127 instead of 105.
/// </summary>
public class CHirowLaserLevelData_6 : CHirowLaserLevelData
{
    public CHirowLaserLevelData_6(int _damage)
    {
        m_Laser = new CHirowLaser[]
        {							 
            new CHirowLaser(HiroLaser_AM_Dmg_Lv_6,	    0.000f,	0.5f,	0,	HIROW_LASER_A.M, new CHirowLaserFireEffectData(HIROW_LASER_A_FIRE_EFFECT.M), new CHirowLaserCollisionEffectData(HIROW_LASER_A_COLLISION_EFFECT.M)),

            new CHirowLaser(_damage,	   -0.350f,	0.5f,	1.3f,	1,	HIROW_LASER_B.M, new CHirowLaserFireEffectData(HIROW_LASER_B_FIRE_EFFECT.M), new CHirowLaserCollisionEffectData(HIROW_LASER_B_COLLISION_EFFECT.M)),
            new CHirowLaser(_damage,	    0.350f,	0.5f,  -1.3f,	1,	HIROW_LASER_B.M, new CHirowLaserFireEffectData(HIROW_LASER_B_FIRE_EFFECT.M), new CHirowLaserCollisionEffectData(HIROW_LASER_B_COLLISION_EFFECT.M)),
                                                                                     
            new CHirowLaser(_damage,	   -0.600f,	0.3f,	2.7f,	0,	HIROW_LASER_B.M, new CHirowLaserFireEffectData(HIROW_LASER_B_FIRE_EFFECT.M), new CHirowLaserCollisionEffectData(HIROW_LASER_B_COLLISION_EFFECT.M)),
            new CHirowLaser(_damage,	    0.600f,	0.3f, -2.7f,	0,	HIROW_LASER_B.M, new CHirowLaserFireEffectData(HIROW_LASER_B_FIRE_EFFECT.M), new CHirowLaserCollisionEffectData(HIROW_LASER_B_COLLISION_EFFECT.M)),
        };
    }
}

/// <summary>
/// Level 7 keeps the centre at A.M with damage 149. It moves both B pairs and their effects to the
/// L size, raises the third float to ±1.5 and ±3.0, and widens the outer offset to ±0.700.
/// </summary>
public class CHirowLaserLevelData_7 : CHirowLaserLevelData
{
    public CHirowLaserLevelData_7(int _damage)
    {
        m_Laser = new CHirowLaser[]
        {							
            new CHirowLaser(HiroLaser_AM_Dmg_Lv_7,	    0.000f,	0.5f,	0,	HIROW_LASER_A.M, new CHirowLaserFireEffectData(HIROW_LASER_A_FIRE_EFFECT.M), new CHirowLaserCollisionEffectData(HIROW_LASER_A_COLLISION_EFFECT.M)),

            new CHirowLaser(_damage,	   -0.350f,	0.5f,	1.5f,	1,	HIROW_LASER_B.L, new CHirowLaserFireEffectData(HIROW_LASER_B_FIRE_EFFECT.L), new CHirowLaserCollisionEffectData(HIROW_LASER_B_COLLISION_EFFECT.L)),
            new CHirowLaser(_damage,	    0.350f,	0.5f,  -1.5f,	1,	HIROW_LASER_B.L, new CHirowLaserFireEffectData(HIROW_LASER_B_FIRE_EFFECT.L), new CHirowLaserCollisionEffectData(HIROW_LASER_B_COLLISION_EFFECT.L)),
                                                                                     
            new CHirowLaser(_damage,	   -0.700f,	0.3f,	3.0f,	0,	HIROW_LASER_B.L, new CHirowLaserFireEffectData(HIROW_LASER_B_FIRE_EFFECT.L), new CHirowLaserCollisionEffectData(HIROW_LASER_B_COLLISION_EFFECT.L)),
            new CHirowLaser(_damage,	    0.700f,	0.3f, -3.0f,	0,	HIROW_LASER_B.L, new CHirowLaserFireEffectData(HIROW_LASER_B_FIRE_EFFECT.L), new CHirowLaserCollisionEffectData(HIROW_LASER_B_COLLISION_EFFECT.L)),
        };
    }
}

/// <summary>
/// Level 8 switches the centre to A.L with damage 171. It spreads the B.L pairs out to ±0.500 and
/// ±0.850 and keeps the level 7 third-float values.
/// </summary>
public class CHirowLaserLevelData_8 : CHirowLaserLevelData
{
    public CHirowLaserLevelData_8(int _damage)
    {
        m_Laser = new CHirowLaser[]
        {							
            new CHirowLaser(HiroLaser_AL_Dmg_Lv_8,	    0.000f,	0.5f,	0,	HIROW_LASER_A.L, new CHirowLaserFireEffectData(HIROW_LASER_A_FIRE_EFFECT.L), new CHirowLaserCollisionEffectData(HIROW_LASER_A_COLLISION_EFFECT.L)),

            new CHirowLaser(_damage,	   -0.500f,	0.5f,	1.5f,	1,	HIROW_LASER_B.L, new CHirowLaserFireEffectData(HIROW_LASER_B_FIRE_EFFECT.L), new CHirowLaserCollisionEffectData(HIROW_LASER_B_COLLISION_EFFECT.L)),
            new CHirowLaser(_damage,	    0.500f,	0.5f,  -1.5f,	1,	HIROW_LASER_B.L, new CHirowLaserFireEffectData(HIROW_LASER_B_FIRE_EFFECT.L), new CHirowLaserCollisionEffectData(HIROW_LASER_B_COLLISION_EFFECT.L)),
                                                                                     
            new CHirowLaser(_damage,	   -0.850f,	0.3f,	3.0f,	0,	HIROW_LASER_B.L, new CHirowLaserFireEffectData(HIROW_LASER_B_FIRE_EFFECT.L), new CHirowLaserCollisionEffectData(HIROW_LASER_B_COLLISION_EFFECT.L)),
            new CHirowLaser(_damage,	    0.850f,	0.3f, -3.0f,	0,	HIROW_LASER_B.L, new CHirowLaserFireEffectData(HIROW_LASER_B_FIRE_EFFECT.L), new CHirowLaserCollisionEffectData(HIROW_LASER_B_COLLISION_EFFECT.L)),
        };
    }
}

/// <summary>
/// Level 9 replaces every B entry with HIROW_LASER_C.L, built with three numbers before the type.
/// The sign pattern flips relative to B, so each negative offset takes the negative value (-0.850
/// with -20.0, -0.500 with -8.0). The centre A.L damage is 193.
/// </summary>
public class CHirowLaserLevelData_9 : CHirowLaserLevelData
{
    public CHirowLaserLevelData_9(int _damage)
    {
        m_Laser = new CHirowLaser[]
        {							
            new CHirowLaser(HiroLaser_AL_Dmg_Lv_9,	    0.000f,	0.5f,	0,	HIROW_LASER_A.L, new CHirowLaserFireEffectData(HIROW_LASER_A_FIRE_EFFECT.L), new CHirowLaserCollisionEffectData(HIROW_LASER_A_COLLISION_EFFECT.L)),

            new CHirowLaser(_damage,	   -0.850f,	0.3f,	-20.0f,	HIROW_LASER_C.L, new CHirowLaserFireEffectData(HIROW_LASER_C_FIRE_EFFECT.L), new CHirowLaserCollisionEffectData(HIROW_LASER_C_COLLISION_EFFECT.L)),
            new CHirowLaser(_damage,	    0.850f,	0.3f,   20.0f,	HIROW_LASER_C.L, new CHirowLaserFireEffectData(HIROW_LASER_C_FIRE_EFFECT.L), new CHirowLaserCollisionEffectData(HIROW_LASER_C_COLLISION_EFFECT.L)),
                                                                                           
            new CHirowLaser(_damage,	   -0.500f,	0.3f,	-8.0f,	HIROW_LASER_C.L, new CHirowLaserFireEffectData(HIROW_LASER_C_FIRE_EFFECT.L), new CHirowLaserCollisionEffectData(HIROW_LASER_C_COLLISION_EFFECT.L)),
            new CHirowLaser(_damage,	    0.500f,	0.3f,    8.0f,	HIROW_LASER_C.L, new CHirowLaserFireEffectData(HIROW_LASER_C_FIRE_EFFECT.L), new CHirowLaserCollisionEffectData(HIROW_LASER_C_COLLISION_EFFECT.L)),
        };
    }
}
