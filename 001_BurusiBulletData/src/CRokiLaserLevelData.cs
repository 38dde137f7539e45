/*
 * Defines the beam layout for each attack level. Each subclass constructor fills m_Laser with one
 * to three CRokiLaser entries, and every entry is built from the same _damage value. Each entry
 * pairs a ROKI_LASER size with the fire and collision effect data of that same size.
 * CRokiLaserAttack walks m_Laser to place, activate, deactivate and destroy each laser's control
 * object, adding each entry's m_fPositionX and m_fPositionY to the fighter's position. The public
 * integer constants take no part in the constructors shown here.
 */
using RokiBulletData;

public class CRokiLaserLevelData
{
    public const int RokiLaser_Def = 59;
    public const int RokiLaser_Add = 41;

    public const int RokiLaser_M_Dmg_Lv_1 = 93;
    public const int RokiLaser_M_Dmg_Lv_2 = 77;
    public const int RokiLaser_S_Dmg_Lv_2 = 29;
    public const int RokiLaser_M_Dmg_Lv_3 = 93;
    public const int RokiLaser_M_Dmg_Lv_4 = 86;
    public const int RokiLaser_S_Dmg_Lv_4 = 60;
    public const int RokiLaser_M_Dmg_Lv_5 = 88;
    public const int RokiLaser_L_Dmg_Lv_6 = 310;
    public const int RokiLaser_L_Dmg_Lv_7 = 191;
    public const int RokiLaser_S_Dmg_Lv_7 = 84;
    public const int RokiLaser_L_Dmg_Lv_8 = 208;
    public const int RokiLaser_M_Dmg_Lv_8 = 95;
    public const int RokiLaser_L_Dmg_Lv_9 = 217;
    public const int RokiLaser_L_Dmg_Lv_10 = 165;
    public const int RokiLaser_M_Dmg_Lv_10 = 142;

    /// <summary>
    /// Set once in each level constructor, with one element per beam, so its length is the number
    /// of lasers fired together at that level.
    /// </summary>
    public CRokiLaser[] m_Laser;
}

/**
 * Roki's Attack Level 1
 * Just Shooting
 */
public class CRokiLaserLevelData_1 : CRokiLaserLevelData
{
    /// <summary>
    /// Level 1 builds a single M-size laser. Every entry at every level passes 30 as its fourth
    /// argument, and level 1 passes 0.0 and 0.5 as its second and third.
    /// </summary>
    public CRokiLaserLevelData_1(int _damage)
    {
        m_Laser = new CRokiLaser[]
        {
            new CRokiLaser(_damage, 0.0f, 0.5f, 30, ROKI_LASER.M, 
                new CRokiLaserFireEffectData(ROKI_LASER_FIRE_EFFECT.M), 
                new CRokiLaserCollisionEffectData(ROKI_LASER_COLLISION_EFFECT.M)),
        };
    }
}

/**
 * Roki's Attack Level 2
 */
public class CRokiLaserLevelData_2 : CRokiLaserLevelData
{
    /// <summary>
    /// Level 2 has an M laser at 0.0 plus two S lasers whose second arguments, -0.23 and 0.23, form
    /// a mirrored pair. The S entries pass 0.4 as the third argument where the M entry passes 0.5.
    /// </summary>
    public CRokiLaserLevelData_2(int _damage)
    {
        m_Laser = new CRokiLaser[]
        {
            new CRokiLaser(_damage, 0.0f, 0.5f, 30, ROKI_LASER.M,
                new CRokiLaserFireEffectData(ROKI_LASER_FIRE_EFFECT.M), 
                new CRokiLaserCollisionEffectData(ROKI_LASER_COLLISION_EFFECT.M)),
            new CRokiLaser(_damage, -0.23f, 0.4f, 30, ROKI_LASER.S,
                new CRokiLaserFireEffectData(ROKI_LASER_FIRE_EFFECT.S), 
                new CRokiLaserCollisionEffectData(ROKI_LASER_COLLISION_EFFECT.S)),
            new CRokiLaser(_damage, 0.23f, 0.4f, 30, ROKI_LASER.S,
                new CRokiLaserFireEffectData(ROKI_LASER_FIRE_EFFECT.S), 
                new CRokiLaserCollisionEffectData(ROKI_LASER_COLLISION_EFFECT.S)),
        };
    }
}

/**
 * Roki's Attack Level 3
 */
public class CRokiLaserLevelData_3 : CRokiLaserLevelData
{
    /// <summary>
    /// Level 3 has two M lasers, mirrored at -0.14 and 0.14, and no entry at 0.0. Its array is
    /// therefore two long, one shorter than levels 2 and 4.
    /// </summary>
    public CRokiLaserLevelData_3(int _damage)
    {
        m_Laser = new CRokiLaser[]
        {
            new CRokiLaser(_damage, -0.14f, 0.5f, 30, ROKI_LASER.M,
                new CRokiLaserFireEffectData(ROKI_LASER_FIRE_EFFECT.M), 
                new CRokiLaserCollisionEffectData(ROKI_LASER_COLLISION_EFFECT.M)),
            new CRokiLaser(_damage, 0.14f, 0.5f, 30, ROKI_LASER.M,
                new CRokiLaserFireEffectData(ROKI_LASER_FIRE_EFFECT.M), 
                new CRokiLaserCollisionEffectData(ROKI_LASER_COLLISION_EFFECT.M)),
        };
    }
}

/**
 * Roki's Attack Level 4
 */
public class CRokiLaserLevelData_4 : CRokiLaserLevelData
{
    /// <summary>
    /// Level 4 swaps level 2's sizes: an S laser at 0.0 and the M lasers on the mirrored -0.23 and
    /// 0.23 pair. All three pass 0.5 as the third argument.
    /// </summary>
    public CRokiLaserLevelData_4(int _damage)
    {
        m_Laser = new CRokiLaser[]
        {
            new CRokiLaser(_damage, 0.0f, 0.5f, 30, ROKI_LASER.S,
                new CRokiLaserFireEffectData(ROKI_LASER_FIRE_EFFECT.S), 
                new CRokiLaserCollisionEffectData(ROKI_LASER_COLLISION_EFFECT.S)),
            new CRokiLaser(_damage, -0.23f, 0.5f, 30, ROKI_LASER.M,
                new CRokiLaserFireEffectData(ROKI_LASER_FIRE_EFFECT.M), 
                new CRokiLaserCollisionEffectData(ROKI_LASER_COLLISION_EFFECT.M)),
            new CRokiLaser(_damage, 0.23f, 0.5f, 30, ROKI_LASER.M,
                new CRokiLaserFireEffectData(ROKI_LASER_FIRE_EFFECT.M), 
                new CRokiLaserCollisionEffectData(ROKI_LASER_COLLISION_EFFECT.M)),
        };
    }
}

/**
 * Roki's Attack Level 5
 */
public class CRokiLaserLevelData_5 : CRokiLaserLevelData
{
    /// <summary>
    /// Level 5 uses three M lasers, with the mirrored pair spread further to -0.28 and 0.28 than in
    /// levels 2 and 4.
    /// </summary>
    public CRokiLaserLevelData_5(int _damage)
    {
        m_Laser = new CRokiLaser[]
        {
            new CRokiLaser(_damage, 0.0f, 0.5f, 30, ROKI_LASER.M,
                new CRokiLaserFireEffectData(ROKI_LASER_FIRE_EFFECT.M), 
                new CRokiLaserCollisionEffectData(ROKI_LASER_COLLISION_EFFECT.M)),
            new CRokiLaser(_damage, -0.28f, 0.5f, 30, ROKI_LASER.M,
                new CRokiLaserFireEffectData(ROKI_LASER_FIRE_EFFECT.M), 
                new CRokiLaserCollisionEffectData(ROKI_LASER_COLLISION_EFFECT.M)),
            new CRokiLaser(_damage, 0.28f, 0.5f, 30, ROKI_LASER.M,
                new CRokiLaserFireEffectData(ROKI_LASER_FIRE_EFFECT.M), 
                new CRokiLaserCollisionEffectData(ROKI_LASER_COLLISION_EFFECT.M)),
        };
    }
}

/**
 * Roki's Attack Level 6
 */
public class CRokiLaserLevelData_6 : CRokiLaserLevelData
{
    /// <summary>
    /// Level 6 returns to a single laser, now L size. It passes 0 where the other levels pass 0.0f
    /// in that position.
    /// </summary>
    public CRokiLaserLevelData_6(int _damage)
    {
        m_Laser = new CRokiLaser[]
        {
            new CRokiLaser(_damage, 0, 0.5f, 30, ROKI_LASER.L,
                new CRokiLaserFireEffectData(ROKI_LASER_FIRE_EFFECT.L), 
                new CRokiLaserCollisionEffectData(ROKI_LASER_COLLISION_EFFECT.L)),
        };
    }
}

/**
 * Roki's Attack Level 7
 */
public class CRokiLaserLevelData_7 : CRokiLaserLevelData
{
    /// <summary>
    /// Level 7 has an L laser at 0.0 with an S pair at -0.35 and 0.35.
    /// </summary>
    public CRokiLaserLevelData_7(int _damage)
    {
        m_Laser = new CRokiLaser[]
        {
            new CRokiLaser(_damage, 0.0f, 0.5f, 30, ROKI_LASER.L,
                new CRokiLaserFireEffectData(ROKI_LASER_FIRE_EFFECT.L), 
                new CRokiLaserCollisionEffectData(ROKI_LASER_COLLISION_EFFECT.L)),
            new CRokiLaser(_damage, -0.35f, 0.5f, 30, ROKI_LASER.S,
                new CRokiLaserFireEffectData(ROKI_LASER_FIRE_EFFECT.S), 
                new CRokiLaserCollisionEffectData(ROKI_LASER_COLLISION_EFFECT.S)),
            new CRokiLaser(_damage, 0.35f, 0.5f, 30, ROKI_LASER.S,
                new CRokiLaserFireEffectData(ROKI_LASER_FIRE_EFFECT.S), 
                new CRokiLaserCollisionEffectData(ROKI_LASER_COLLISION_EFFECT.S)),
        };
    }
}

/**
 * Roki's Attack Level 8
 */
public class CRokiLaserLevelData_8 : CRokiLaserLevelData
{
    /// <summary>
    /// Level 8 keeps the L laser at 0.0 and upgrades the pair to M size at -0.4 and 0.4.
    /// </summary>
    public CRokiLaserLevelData_8(int _damage)
    {
        m_Laser = new CRokiLaser[]
        {
            new CRokiLaser(_damage, 0.0f, 0.5f, 30, ROKI_LASER.L,
                new CRokiLaserFireEffectData(ROKI_LASER_FIRE_EFFECT.L), 
                new CRokiLaserCollisionEffectData(ROKI_LASER_COLLISION_EFFECT.L)),
            new CRokiLaser(_damage, -0.4f, 0.5f, 30, ROKI_LASER.M,
                new CRokiLaserFireEffectData(ROKI_LASER_FIRE_EFFECT.M), 
                new CRokiLaserCollisionEffectData(ROKI_LASER_COLLISION_EFFECT.M)),
            new CRokiLaser(_damage, 0.4f, 0.5f, 30, ROKI_LASER.M,
                new CRokiLaserFireEffectData(ROKI_LASER_FIRE_EFFECT.M), 
                new CRokiLaserCollisionEffectData(ROKI_LASER_COLLISION_EFFECT.M)),
        };
    }
}

/**
 * Roki's Attack Level 9
 */
public class CRokiLaserLevelData_9 : CRokiLaserLevelData
{
    /// <summary>
    /// Level 9 has two L lasers at -0.27 and 0.27 and no laser at 0.0, following the same two-entry
    /// pattern as level 3.
    /// </summary>
    public CRokiLaserLevelData_9(int _damage)
    {
        m_Laser = new CRokiLaser[]
        {
            new CRokiLaser(_damage, -0.27f, 0.5f, 30, ROKI_LASER.L,
                new CRokiLaserFireEffectData(ROKI_LASER_FIRE_EFFECT.L), 
                new CRokiLaserCollisionEffectData(ROKI_LASER_COLLISION_EFFECT.L)),
            new CRokiLaser(_damage, 0.27f, 0.5f, 30, ROKI_LASER.L,
                new CRokiLaserFireEffectData(ROKI_LASER_FIRE_EFFECT.L), 
                new CRokiLaserCollisionEffectData(ROKI_LASER_COLLISION_EFFECT.L)),
        };
    }
}

/**
 * Roki's Attack Level 10
 */
public class CRokiLaserLevelData_10 : CRokiLaserLevelData
{
    /// <summary>
    /// Level 10 has an M laser at 0.0 and an L pair at -0.55 and 0.55, the widest second-argument
    /// spread of any level. Because every entry receives the same _damage, laser size does not
    /// change the damage value passed within a level.
    /// </summary>
    public CRokiLaserLevelData_10(int _damage)
    {
        m_Laser = new CRokiLaser[]
        {
            new CRokiLaser(_damage, 0.0f, 0.5f, 30, ROKI_LASER.M,
                new CRokiLaserFireEffectData(ROKI_LASER_FIRE_EFFECT.M), 
                new CRokiLaserCollisionEffectData(ROKI_LASER_COLLISION_EFFECT.M)),
            new CRokiLaser(_damage, -0.55f, 0.5f, 30, ROKI_LASER.L,
                new CRokiLaserFireEffectData(ROKI_LASER_FIRE_EFFECT.L), 
                new CRokiLaserCollisionEffectData(ROKI_LASER_COLLISION_EFFECT.L)),
            new CRokiLaser(_damage, 0.55f, 0.5f, 30, ROKI_LASER.L,
                new CRokiLaserFireEffectData(ROKI_LASER_FIRE_EFFECT.L), 
                new CRokiLaserCollisionEffectData(ROKI_LASER_COLLISION_EFFECT.L)),
        };
    }
}
