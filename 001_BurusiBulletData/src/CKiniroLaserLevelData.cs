/*
 * Holds the tuning for each level of a pet's laser. A base class carries shared damage, speed and
 * interval constants and one CKiniroBullet field, and ten subclasses each fill that field in their
 * constructor with a list of fire effects and a matching list of bullets. Within a level the two
 * lists have the same length and order, so index i of one pairs with index i of the other.
 * CKiniroLaserAttack takes one of these objects, runs its m_Laser in a coroutine and later
 * releases it. The damage given to a level constructor goes unchanged to every bullet of that
 * level, whatever its size.
 */
using KiniroBulletData;

/// <summary>
/// Base for the ten level classes. Its implicit constructor leaves m_Laser null, so only a derived
/// constructor gives it a value. From level 1 to 10 the widest side entry moves out from ±0.1 to
/// ±0.92, and its last number grows from ±0.62 to ±6.2, rising at every level.
/// </summary>
public class CKiniroLaserLevelData
{
    #region 키니로 레이저 공격 데미지
    /// <summary>
    /// A single 50 and 35 pair serves all sizes here, while the speed region below keeps one Def
    /// and one Add per size letter.
    /// </summary>
    public const int KinLaser_Def = 50;
    public const int KinLaser_Add = 35;

    /// <summary>
    /// Per-level damage values exist only for the size letters that level's bullets use. Level 1
    /// builds SS bullets and has only an SS value, level 4 builds M and S and has M 65 and S 44,
    /// and level 10 builds L only and has L 73.
    /// </summary>
    public const int KinLaser_SS_Dmg_Lv_1 = 25;
    /// <summary>
    /// Levels 2 and 3 each have an S and an SS value, and SS is the lower of the two in both, 26
    /// against 30 and 26 against 33.
    /// </summary>
    public const int KinLaser_S_Dmg_Lv_2 = 30;
    public const int KinLaser_SS_Dmg_Lv_2 = 26;
    public const int KinLaser_S_Dmg_Lv_3 = 33;
    public const int KinLaser_SS_Dmg_Lv_3 = 26;
    /// <summary>
    /// Level 4 is the first with an M value; levels 5 and 6 keep M only, at 62 and 55.
    /// </summary>
    public const int KinLaser_M_Dmg_Lv_4 = 65;
    public const int KinLaser_S_Dmg_Lv_4 = 44;
    public const int KinLaser_M_Dmg_Lv_5 = 62;
    public const int KinLaser_M_Dmg_Lv_6 = 55;
    /// <summary>
    /// L values first appear at level 7 and run 114, 78, 71, 73 through level 10, while M runs 72,
    /// 54, 57 from level 7 to 9. A larger level number does not mean a larger value here.
    /// </summary>
    public const int KinLaser_L_Dmg_Lv_7 = 114;
    public const int KinLaser_M_Dmg_Lv_7 = 72;
    public const int KinLaser_L_Dmg_Lv_8 = 78;
    public const int KinLaser_M_Dmg_Lv_8 = 54;
    public const int KinLaser_L_Dmg_Lv_9 = 71;
    public const int KinLaser_M_Dmg_Lv_9 = 57;
    public const int KinLaser_L_Dmg_Lv_10 = 73;
    #endregion

    #region 속도
    /// <summary>
    /// Def speeds climb by one per size step: SS 17, S 18, M 19, L 20.
    /// </summary>
    public const float KinLaser_L_Def = 20.0f;
    public const float KinLaser_M_Def = 19.0f;
    public const float KinLaser_S_Def = 18.0f;
    public const float KinLaser_SS_Def = 17.0f;

    /// <summary>
    /// All four Add values are 0.0, so adding any of them to a speed leaves it unchanged.
    /// </summary>
    public const float KinLaser_L_Add = 0.0f;
    public const float KinLaser_M_Add = 0.0f;
    public const float KinLaser_S_Add = 0.0f;
    public const float KinLaser_SS_Add = 0.0f;

    /// <summary>
    /// Each per-level speed equals the Def speed of its size letter, so a bullet's speed depends
    /// only on its size: level 7's L bullet gets 20 and its M bullets 19. They are separate
    /// literals, so changing a size's Def does not change them.
    /// </summary>
    public const float KinLaser_SS_Spd_Lv_1 = 17.0f;
    public const float KinLaser_S_Spd_Lv_2 = 18.0f;
    public const float KinLaser_SS_Spd_Lv_2 = 17.0f;
    public const float KinLaser_S_Spd_Lv_3 = 18.0f;
    public const float KinLaser_SS_Spd_Lv_3 = 17.0f;
    public const float KinLaser_M_Spd_Lv_4 = 19.0f;
    public const float KinLaser_S_Spd_Lv_4 = 18.0f;
    public const float KinLaser_M_Spd_Lv_5 = 19.0f;
    public const float KinLaser_M_Spd_Lv_6 = 19.0f;
    /// <summary>
    /// L speed stays at 20 for every level from 7 to 10.
    /// </summary>
    public const float KinLaser_L_Spd_Lv_7 = 20.0f;
    public const float KinLaser_M_Spd_Lv_7 = 19.0f;
    public const float KinLaser_L_Spd_Lv_8 = 20.0f;
    public const float KinLaser_M_Spd_Lv_8 = 19.0f;
    public const float KinLaser_L_Spd_Lv_9 = 20.0f;
    public const float KinLaser_M_Spd_Lv_9 = 19.0f;
    public const float KinLaser_L_Spd_Lv_10 = 20.0f;
    #endregion

    #region 시간
    /// <summary>
    /// Every interval, the Def one included, is 0.02. Each level constructor passes its own Lv
    /// constant as the first CKiniroBullet argument, so one level's pacing can be changed on its
    /// own.
    /// </summary>
    public const float KinLaser_SInt_Def = 0.02f;
    public const float KinLaser_SInt_Lv_1 = 0.02f;
    public const float KinLaser_SInt_Lv_2 = 0.02f;
    public const float KinLaser_SInt_Lv_3 = 0.02f;
    public const float KinLaser_SInt_Lv_4 = 0.02f;
    public const float KinLaser_SInt_Lv_5 = 0.02f;
    public const float KinLaser_SInt_Lv_6 = 0.02f;
    public const float KinLaser_SInt_Lv_7 = 0.02f;
    public const float KinLaser_SInt_Lv_8 = 0.02f;
    public const float KinLaser_SInt_Lv_9 = 0.02f;
    public const float KinLaser_SInt_Lv_10 = 0.02f;
    #endregion

    /// <summary>
    /// Only the derived constructors set this. CKiniroLaserAttack skips firing while it is null,
    /// and its Release releases it and sets it back to null.
    /// </summary>
    public CKiniroBullet m_Laser;
}


#region 레이저 공격 레벨 1
/// <summary>
/// Level 1 is the smallest spread: two SS bullets, one each side of centre, with no centre entry.
/// Each is paired with an S fire effect, because no level here gives a fire effect the SS size.
/// </summary>
public class CKiniroLaserLevelData_1 : CKiniroLaserLevelData
{
    /// <summary>
    /// _damage goes unchanged into both bullet entries; this constructor applies no size or level
    /// scaling, so the value passed is what each bullet receives.
    /// </summary>
    public CKiniroLaserLevelData_1(int _damage)
    {
        // Entries pair by index. Each bullet copies its fire effect's first and last numbers and
        // lifts the middle one by 0.3, so -0.1, 0.25, 0.62 becomes -0.1, 0.55, 0.62. The second
        // entry of each list negates the first one's outer numbers, mirroring it.
        m_Laser = new CKiniroBullet(
            KinLaser_SInt_Lv_1,
            new CKiniroFireEffectData[]
                {
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.S,
                                        -0.1f, 0.25f, 0.62f),
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.S,
                                        0.1f, 0.25f, -0.62f)
                },
            new CKiniroBulletData[]
               {
                                    //Bullet.SS A2
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.SS,
                                        KINIRO_LASER_COLLISION_EFFECT.S,
                                        KinLaser_SS_Spd_Lv_1,
                                        0.0f,
                                        -0.1f, 0.55f, 0.62f),
                                    //Bullet.SS A6
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.SS,
                                        KINIRO_LASER_COLLISION_EFFECT.S,
                                        KinLaser_SS_Spd_Lv_1,
                                        0.0f,
                                        0.1f, 0.55f, -0.62f),
               }
             );
    }
}
#endregion

#region 레이저 공격 레벨 10
/// <summary>
/// Level 10 fires the widest fan of the ten: five L bullets with five L fire effects, first numbers
/// 0, ±0.46, ±0.92 and last numbers 0, ±3.3, ±6.2.
/// </summary>
public class CKiniroLaserLevelData_10 : CKiniroLaserLevelData
{
    /// <summary>
    /// All five bullets carry the same _damage, the two outer ones included.
    /// </summary>
    public CKiniroLaserLevelData_10(int _damage)
    {
        // Middle numbers drop toward the sides: centre 0.7, inner pair 0.3 and outer pair -0.2 for
        // the fire effects, with each bullet 0.3 higher at 1.0, 0.6 and 0.1. The outer first
        // numbers are exactly twice the inner ones, 0.92 = 2 × 0.46, while the last numbers go
        // from 3.3 to 6.2, not quite double.
        m_Laser = new CKiniroBullet(
            KinLaser_SInt_Lv_10,
            new CKiniroFireEffectData[]
                {
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.L,
                                        0.0f, 0.7f, 0.0f),
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.L,
                                        -0.46f, 0.3f, 3.3f),
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.L,
                                        0.46f, 0.3f, -3.3f),
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.L,
                                        -0.92f, -0.2f, 6.2f),
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.L,
                                        0.92f, -0.2f, -6.2f)
                },
            new CKiniroBulletData[]
               {
                                    //Bullet.L A3
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.L,
                                        KINIRO_LASER_COLLISION_EFFECT.L,
                                        KinLaser_L_Spd_Lv_10,
                                        0.0f,
                                        0.0f, 1.0f, 0.0f),
                                    //Bullet.L A4
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.L,
                                        KINIRO_LASER_COLLISION_EFFECT.L,
                                        KinLaser_L_Spd_Lv_10,
                                        0.0f,
                                        -0.46f, 0.6f,  3.3f),
                                    //Bullet.L A7
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.L,
                                        KINIRO_LASER_COLLISION_EFFECT.L,
                                        KinLaser_L_Spd_Lv_10,
                                        0.0f,
                                        0.46f, 0.6f, -3.3f),
                                    //Bullet.L A5
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.L,
                                        KINIRO_LASER_COLLISION_EFFECT.L,
                                        KinLaser_L_Spd_Lv_10,
                                        0.0f,
                                        -0.92f, 0.1f, 6.2f),
                                    //Bullet.L A8
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.L,
                                        KINIRO_LASER_COLLISION_EFFECT.L,
                                        KinLaser_L_Spd_Lv_10,
                                        0.0f,
                                        0.92f, 0.1f, -6.2f),
               }
             );
    }
}
#endregion

#region 레이저 공격 레벨 2
/// <summary>
/// Level 2 adds a centre entry: an S bullet with 0 for its first and last numbers, between two SS
/// bullets at ±0.2 and ±1.2.
/// </summary>
public class CKiniroLaserLevelData_2 : CKiniroLaserLevelData
{
    /// <summary>
    /// The centre and side bullets all take the one _damage value, even though the centre one is S
    /// and the sides are SS.
    /// </summary>
    public CKiniroLaserLevelData_2(int _damage)
    {
        // All three fire effects are S. The centre effect sits at middle 0.3 and the side effects
        // at 0.0, and each bullet sits 0.3 above its effect, at 0.6 and 0.3.
        m_Laser = new CKiniroBullet(
            KinLaser_SInt_Lv_2,
            new CKiniroFireEffectData[]
                {
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.S,
                                        0.0f, 0.3f,  0.0f),
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.S,
                                        -0.2f, 0.0f, 1.2f),
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.S,
                                          0.2f, 0.0f, -1.2f)
                },
            new CKiniroBulletData[]
               {
                                    //Bullet.S A3
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.S,
                                        KINIRO_LASER_COLLISION_EFFECT.S,
                                        KinLaser_S_Spd_Lv_2,
                                        0.0f,
                                        0.0f, 0.6f, 0.0f),
                                    //Bullet.SS A4
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.SS,
                                        KINIRO_LASER_COLLISION_EFFECT.S,
                                        KinLaser_SS_Spd_Lv_2,
                                        0.0f,
                                        -0.2f, 0.3f, 1.2f),
                                    //Bullet.SS A7
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.SS,
                                        KINIRO_LASER_COLLISION_EFFECT.S,
                                        KinLaser_SS_Spd_Lv_2,
                                        0.0f,
                                        0.2f, 0.3f, -1.2f)
               }
             );
    }
}
#endregion

#region 레이저 공격 레벨 3
/// <summary>
/// Level 3 fires four bullets with no centre entry: an inner S pair at ±0.1 and ±0.8 and an outer
/// SS pair at ±0.3 and ±2.0.
/// </summary>
public class CKiniroLaserLevelData_3 : CKiniroLaserLevelData
{
    /// <summary>
    /// The same _damage goes to both the S and the SS pair.
    /// </summary>
    public CKiniroLaserLevelData_3(int _damage)
    {
        // The outer pair's first number is three times the inner one, 0.3 = 3 × 0.1, but its last
        // number is 2.5 times, 2.0 against 0.8. Fire effects sit at middle 0.3 and 0.0, and the
        // bullets 0.3 above them at 0.6 and 0.3.
        m_Laser = new CKiniroBullet(
            KinLaser_SInt_Lv_3,
            new CKiniroFireEffectData[]
                {
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.S,
                                        -0.1f, 0.3f, 0.8f),
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.S,
                                        0.1f, 0.3f, -0.8f),
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.S,
                                        -0.3f, 0.0f, 2.0f),
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.S,
                                        0.3f, 0.0f, -2.0f)
                },
            new CKiniroBulletData[]
               {
                                    //Bullet.S A2
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.S,
                                        KINIRO_LASER_COLLISION_EFFECT.S,
                                        KinLaser_S_Spd_Lv_3,
                                        0.0f,
                                        -0.1f, 0.6f, 0.8f),
                                    //Bullet.S A6
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.S,
                                        KINIRO_LASER_COLLISION_EFFECT.S,
                                        KinLaser_S_Spd_Lv_3,
                                        0.0f,
                                        0.1f, 0.6f, -0.8f),
                                    //Bullet.SS A3
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.SS,
                                        KINIRO_LASER_COLLISION_EFFECT.S,
                                        KinLaser_SS_Spd_Lv_3,
                                        0.0f,
                                        -0.3f, 0.3f, 2.0f),
                                    //Bullet.SS A7
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.SS,
                                        KINIRO_LASER_COLLISION_EFFECT.S,
                                        KinLaser_SS_Spd_Lv_3,
                                        0.0f,
                                        0.3f, 0.3f, -2.0f)
               }
             );
    }
}
#endregion

#region 레이저 공격 레벨 4
/// <summary>
/// Level 4 is the first to use M: an M centre bullet with an M fire effect, flanked by S bullets at
/// ±0.4 and ±2.8.
/// </summary>
public class CKiniroLaserLevelData_4 : CKiniroLaserLevelData
{
    /// <summary>
    /// One _damage value serves the M bullet and both S bullets alike.
    /// </summary>
    public CKiniroLaserLevelData_4(int _damage)
    {
        // This is back to three entries after level 3's four, but the side pair sits wider than
        // any earlier entry, 0.4 against level 3's 0.3, and turns further, 2.8 against 2.0.
        m_Laser = new CKiniroBullet(
            KinLaser_SInt_Lv_4,
            new CKiniroFireEffectData[]
                {
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.M,
                                        0.0f, 0.3f, 0.0f),
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.S,
                                        -0.4f, 0.0f, 2.8f),
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.S,
                                        0.4f, 0.0f, -2.8f)
                },
            new CKiniroBulletData[]
               {
                                    //Bullet.M A3
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.M,
                                        KINIRO_LASER_COLLISION_EFFECT.M,
                                        KinLaser_M_Spd_Lv_4,
                                        0.0f,
                                        0.0f, 0.6f,  0.0f),
                                    //Bullet.S A4
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.S,
                                        KINIRO_LASER_COLLISION_EFFECT.S,
                                        KinLaser_S_Spd_Lv_4,
                                        0.0f,
                                        -0.4f, 0.3f, 2.8f),
                                    //Bullet.S A7
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.S,
                                        KINIRO_LASER_COLLISION_EFFECT.S,
                                        KinLaser_S_Spd_Lv_4,
                                        0.0f,
                                        0.4f, 0.3f, -2.8f)
               }
             );
    }
}
#endregion

#region 레이저 공격 레벨 5
/// <summary>
/// Level 5 keeps level 4's centre-plus-pair shape but makes all three bullets and fire effects M.
/// </summary>
public class CKiniroLaserLevelData_5 : CKiniroLaserLevelData
{
    /// <summary>
    /// _damage is copied into each of the three M bullets.
    /// </summary>
    public CKiniroLaserLevelData_5(int _damage)
    {
        // The side pair moves out to ±0.45 and ±3.5 from level 4's ±0.4 and ±2.8. The middle
        // numbers match level 4: 0.3 and 0.0 for the effects, 0.6 and 0.3 for the bullets.
        m_Laser = new CKiniroBullet(
            KinLaser_SInt_Lv_5,
            new CKiniroFireEffectData[]
                {
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.M,
                                        0.0f, 0.3f, 0.0f),
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.M,
                                        -0.45f, 0.0f, 3.5f),
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.M,
                                        0.45f, 0.0f, -3.5f)
                },
            new CKiniroBulletData[]
               {
                                    //Bullet.M C3
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.M,
                                        KINIRO_LASER_COLLISION_EFFECT.M,
                                        KinLaser_M_Spd_Lv_5,
                                        0.0f,
                                        0.0f, 0.6f,  0.0f),
                                    //Bullet.M C4
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.M,
                                        KINIRO_LASER_COLLISION_EFFECT.M,
                                        KinLaser_M_Spd_Lv_5,
                                        0.0f,
                                        -0.45f, 0.3f, 3.5f),
                                    //Bullet.M C7
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.M,
                                        KINIRO_LASER_COLLISION_EFFECT.M,
                                        KinLaser_M_Spd_Lv_5,
                                        0.0f,
                                        0.45f, 0.3f, -3.5f)
               }
             );
    }
}
#endregion

#region 레이저 공격 레벨 6
/// <summary>
/// Level 6 drops the centre entry again and fires four M bullets in two mirrored pairs.
/// </summary>
public class CKiniroLaserLevelData_6 : CKiniroLaserLevelData
{
    /// <summary>
    /// Each of the four M bullets receives _damage unchanged.
    /// </summary>
    public CKiniroLaserLevelData_6(int _damage)
    {
        // The outer pair is exactly three times the inner pair in both first and last numbers:
        // 0.48 = 3 × 0.16 and 3.6 = 3 × 1.2. Inner effects sit at middle 0.3 and outer effects at
        // 0.0, with each bullet 0.3 above its effect.
        m_Laser = new CKiniroBullet(
            KinLaser_SInt_Lv_6,
            new CKiniroFireEffectData[]
                {
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.M,
                                        -0.16f, 0.3f, 1.2f),
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.M,
                                          0.16f, 0.3f, -1.2f),
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.M,
                                        -0.48f, 0.0f, 3.6f),
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.M,
                                        0.48f, 0.0f, -3.6f)
                },
            new CKiniroBulletData[]
               {
                                    //Bullet.M C2
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.M,
                                        KINIRO_LASER_COLLISION_EFFECT.M,
                                        KinLaser_M_Spd_Lv_6,
                                        0.0f,
                                        -0.16f, 0.6f, 1.2f),
                                    //Bullet.M C6
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.M,
                                        KINIRO_LASER_COLLISION_EFFECT.M,
                                        KinLaser_M_Spd_Lv_6,
                                        0.0f,
                                          0.16f, 0.6f, -1.2f),
                                    //Bullet.M C4
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.M,
                                        KINIRO_LASER_COLLISION_EFFECT.M,
                                        KinLaser_M_Spd_Lv_6,
                                        0.0f,
                                        -0.48f, 0.3f, 3.6f),
                                    //Bullet.M C7
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.M,
                                        KINIRO_LASER_COLLISION_EFFECT.M,
                                        KinLaser_M_Spd_Lv_6,
                                        0.0f,
                                        0.48f, 0.3f, -3.6f),
               }
             );
    }
}
#endregion

#region 레이저 공격 레벨 7
/// <summary>
/// Level 7 brings in L: an L centre bullet with an L fire effect, between two M bullets at ±0.55
/// and ±3.7.
/// </summary>
public class CKiniroLaserLevelData_7 : CKiniroLaserLevelData
{
    /// <summary>
    /// _damage goes to the L centre and both M sides alike.
    /// </summary>
    public CKiniroLaserLevelData_7(int _damage)
    {
        // The centre entries sit higher than at earlier levels, effect 0.6 and bullet 0.9 against
        // 0.3 and 0.6 before. The side effects stay at 0.0 with their bullets at 0.3.
        m_Laser = new CKiniroBullet(
            KinLaser_SInt_Lv_7,
            new CKiniroFireEffectData[]
                {
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.L,
                                        0.0f, 0.6f, 0.0f),
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.M,
                                        -0.55f, 0.0f, 3.7f),
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.M,
                                        0.55f, 0.0f, -3.7f)
                },
            new CKiniroBulletData[]
               {
                                    //Bullet.L C1
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.L,
                                        KINIRO_LASER_COLLISION_EFFECT.L,
                                        KinLaser_L_Spd_Lv_7,
                                        0.0f,
                                        0.0f, 0.9f, 0.0f),
                                    //Bullet.M C3
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.M,
                                        KINIRO_LASER_COLLISION_EFFECT.M,
                                        KinLaser_M_Spd_Lv_7,
                                        0.0f,
                                        -0.55f, 0.3f,  3.7f),
                                    //Bullet.M C7
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.M,
                                        KINIRO_LASER_COLLISION_EFFECT.M,
                                        KinLaser_M_Spd_Lv_7,
                                        0.0f,
                                        0.55f, 0.3f, -3.7f),
               }
             );
    }
}

#endregion

#region 레이저 공격 레벨 8
/// <summary>
/// Level 8 is the first five-bullet level: an L centre and four M bullets in two mirrored pairs.
/// </summary>
public class CKiniroLaserLevelData_8 : CKiniroLaserLevelData
{
    /// <summary>
    /// The same _damage goes to all five bullets.
    /// </summary>
    public CKiniroLaserLevelData_8(int _damage)
    {
        // Outer first numbers are twice the inner ones, 0.7 = 2 × 0.35, with last numbers 2.2 and
        // 5.0. The centre and outer bullets sit 0.3 above their effects (0.6 to 0.9, -0.1 to 0.2),
        // but the inner pair sits 0.4 above (0.2 to 0.6), so each middle number has to be edited
        // on its own rather than through one fixed gap.
        m_Laser = new CKiniroBullet(
            KinLaser_SInt_Lv_8,
            new CKiniroFireEffectData[]
                {
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.L,
                                        0.0f, 0.6f, 0.0f),
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.M,
                                        -0.35f, 0.2f, 2.2f),
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.M,
                                        0.35f, 0.2f, -2.2f),
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.M,
                                        -0.7f, -0.1f, 5.0f),
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.M,
                                        0.7f, -0.1f, -5.0f)
                },
            new CKiniroBulletData[]
               {
                                    //Bullet.L C1
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.L,
                                        KINIRO_LASER_COLLISION_EFFECT.L,
                                        KinLaser_L_Spd_Lv_8,
                                        0.0f,
                                        0.0f, 0.9f, 0.0f),
                                    //Bullet.M C3
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.M,
                                        KINIRO_LASER_COLLISION_EFFECT.M,
                                        KinLaser_M_Spd_Lv_8,
                                        0.0f,
                                        -0.35f, 0.6f, 2.2f),
                                    //Bullet.M C7
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.M,
                                        KINIRO_LASER_COLLISION_EFFECT.M,
                                        KinLaser_M_Spd_Lv_8,
                                        0.0f,
                                        0.35f, 0.6f, -2.2f),
                                    //Bullet.M C5
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.M,
                                        KINIRO_LASER_COLLISION_EFFECT.M,
                                        KinLaser_M_Spd_Lv_8,
                                        0.0f,
                                        -0.7f, 0.2f, 5.0f),
                                    //Bullet.M C8
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.M,
                                        KINIRO_LASER_COLLISION_EFFECT.M,
                                        KinLaser_M_Spd_Lv_8,
                                        0.0f,
                                        0.7f, 0.2f, -5.0f),
               }
             );
    }
}
#endregion

#region 레이저 공격 레벨 9
/// <summary>
/// Level 9 fires an L centre, an L inner pair at ±0.43 and ±2.8, and an M outer pair at ±0.86 and
/// ±5.8, with fire effects of the same sizes.
/// </summary>
public class CKiniroLaserLevelData_9 : CKiniroLaserLevelData
{
    /// <summary>
    /// _damage is shared by the three L bullets and the two M bullets.
    /// </summary>
    public CKiniroLaserLevelData_9(int _damage)
    {
        // Outer first numbers are twice the inner ones, 0.86 = 2 × 0.43. Middle numbers fall from
        // centre to edge: effects at 0.6, 0.25 and -0.2, and bullets 0.3 above them at 0.9, 0.55
        // and 0.1.
        m_Laser = new CKiniroBullet(
            KinLaser_SInt_Lv_9,
            new CKiniroFireEffectData[]
                {
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.L,
                                          0.0f, 0.6f, 0.0f),
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.L,
                                        -0.43f, 0.25f, 2.8f),
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.L,
                                        0.43f, 0.25f, -2.8f),
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.M,
                                        -0.86f, -0.2f, 5.8f),
                    new CKiniroFireEffectData(
                                        KINIRO_LASER_FIRE_EFFECT.M,
                                        0.86f, -0.2f, -5.8f)
                },
            new CKiniroBulletData[]
               {
                                    //Bullet.L C1
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.L,
                                        KINIRO_LASER_COLLISION_EFFECT.L,
                                        KinLaser_M_Spd_Lv_9,
                                        0.0f,
                                        0.0f, 0.9f, 0.0f),
                                    //Bullet.L C3
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.L,
                                        KINIRO_LASER_COLLISION_EFFECT.L,
                                        KinLaser_L_Spd_Lv_9,
                                        0.0f,
                                        -0.43f, 0.55f,  2.8f),
                                    //Bullet.L C6
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.L,
                                        KINIRO_LASER_COLLISION_EFFECT.L,
                                        KinLaser_L_Spd_Lv_9,
                                        0.0f,
                                        0.43f, 0.55f, -2.8f),
                                    //Bullet.M C4
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.M,
                                        KINIRO_LASER_COLLISION_EFFECT.M,
                                        KinLaser_M_Spd_Lv_9,
                                        0.0f,
                                        -0.86f, 0.1f, 5.8f),
                                    //Bullet.M C7
                                    new CKiniroBulletData(_damage,
                                        KINIRO_LASER.M,
                                        KINIRO_LASER_COLLISION_EFFECT.M,
                                        KinLaser_M_Spd_Lv_9,
                                        0.0f,
                                        0.86f, 0.1f, -5.8f),
               }
             );
    }
}
#endregion
