/*
 * Builds and drives a pet's two attacks, a shot and a laser, from a level number. Per-level
 * constructors fill two shot slots (A and B) with matching fire-effect and bullet entries.
 * CreateShotAttack and CreateLaserAttack read this pet's comma-separated damage string from the
 * pet table and pick the entry for the level. They pass that damage to the level data constructor,
 * which gives the same value to every bullet, and call Init with this pet right after creating
 * each attack. Starting either attack stops the other first, while Release and StopAttack act on
 * both.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Level 6 pattern. In each slot the i-th fire effect has the same three trailing numbers as the
/// i-th bullet entry. Side entries come in mirror pairs whose first and last numbers flip sign
/// together, for example -0.3/-3 and 0.3/3. The damage passed in goes unchanged to every bullet in
/// both slots.
/// </summary>
public class CKiniroShotLevelData_6 : CKiniroShotLevelData
{
    public CKiniroShotLevelData_6(int _damage)
    {
        // Slot A has three bullets: one M-sized in the centre (0, 0.8, angle 0) and two S-sized
        // ones flanking it at x ±0.3, y 0.5, angle ±3. The fourth bullet argument, 15.05, is
        // shared by every bullet at this level.
        m_ShotA = new KiniroBulletData.CKiniroBullet(0.03f,
            new KiniroBulletData.CKiniroFireEffectData[]
			{
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.M,  0f,    0.8f,  0f),
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S, -0.3f,  0.5f, -3f),
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,  0.3f,  0.5f,  3f)
            },
            new KiniroBulletData.CKiniroBulletData[]
			{
                new KiniroBulletData.CKiniroBulletData(_damage, KiniroBulletData.KINIRO_SHOT_A.M, KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.M, 15.05f, 0f,  0f,   0.8f,  0f),
                new KiniroBulletData.CKiniroBulletData(_damage, KiniroBulletData.KINIRO_SHOT_A.S, KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.S, 15.05f, 0f, -0.3f, 0.5f, -3f),
                new KiniroBulletData.CKiniroBulletData(_damage, KiniroBulletData.KINIRO_SHOT_A.S, KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.S, 15.05f, 0f,  0.3f, 0.5f,  3f)
            }
        );

        // Slot B has four M bullets and no centre line: an inner pair at ±0.15/±1.8 and an outer
        // pair further out and lower at ±0.4, y 0.2, ±4.7, so the outer pair spreads wider.
        m_ShotB = new KiniroBulletData.CKiniroBullet(0.03f,
            new KiniroBulletData.CKiniroFireEffectData[]
			{
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.M, -0.15f, 0.4f, -1.8f),
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.M,  0.15f, 0.4f,  1.8f),
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.M, -0.4f,  0.2f, -4.7f),
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.M,  0.4f,  0.2f,  4.7f)
            },
            new KiniroBulletData.CKiniroBulletData[]
			{
                new KiniroBulletData.CKiniroBulletData(_damage,KiniroBulletData.KINIRO_SHOT_B.M, KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.M, 15.05f,  0f, -0.15f, 0.4f, -1.8f),
                new KiniroBulletData.CKiniroBulletData(_damage,KiniroBulletData.KINIRO_SHOT_B.M, KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.M, 15.05f,  0f,  0.15f, 0.4f,  1.8f),
                new KiniroBulletData.CKiniroBulletData(_damage,KiniroBulletData.KINIRO_SHOT_B.M, KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.M, 15.05f,  0f, -0.4f,  0.2f, -4.7f),
                new KiniroBulletData.CKiniroBulletData(_damage,KiniroBulletData.KINIRO_SHOT_B.M, KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.M, 15.05f,  0f,  0.4f,  0.2f,  4.7f)
            }
        );
    }
}

/// <summary>
/// Level 7 keeps level 6's layout, but both slots now hold four bullets and the spread widens. Slot
/// A splits its centre into a pair at ±0.08/±1.2, and slot B's angles grow from ±1.8/±4.7 to
/// ±2.8/±6.5.
/// </summary>
public class CKiniroShotLevelData_7 : CKiniroShotLevelData
{
    public CKiniroShotLevelData_7(int _damage)
    {
        // The inner pair uses M-sized shot A bullets and the outer pair S-sized ones, each with a
        // fire effect of matching size.
        m_ShotA = new KiniroBulletData.CKiniroBullet(0.03f,
            new KiniroBulletData.CKiniroFireEffectData[]
			{
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.M, -0.08f,  0.8f, -1.2f),
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.M,  0.08f,  0.8f,  1.2f),
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S, -0.3f,   0.5f, -4.7f),
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,  0.3f,   0.5f,  4.7f)
            },
            new KiniroBulletData.CKiniroBulletData[]
			{
                new KiniroBulletData.CKiniroBulletData(_damage,KiniroBulletData.KINIRO_SHOT_A.M, KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.M, 15.05f,  0f, -0.08f, 0.8f, -1.2f),
                new KiniroBulletData.CKiniroBulletData(_damage,KiniroBulletData.KINIRO_SHOT_A.M, KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.M, 15.05f,  0f,  0.08f, 0.8f,  1.2f),
                new KiniroBulletData.CKiniroBulletData(_damage,KiniroBulletData.KINIRO_SHOT_A.S, KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.S, 15.05f,  0f, -0.3f,  0.5f, -4.7f),
                new KiniroBulletData.CKiniroBulletData(_damage,KiniroBulletData.KINIRO_SHOT_A.S, KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.S, 15.05f,  0f,  0.3f,  0.5f,  4.7f)
            }
        );

        // Same shape as level 6's slot B, with positions moved out to ±0.2 and ±0.4 and wider
        // angles.
        m_ShotB = new KiniroBulletData.CKiniroBullet(0.03f,
            new KiniroBulletData.CKiniroFireEffectData[]
			{
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.M, -0.2f, 0.5f, -2.8f),
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.M,  0.2f, 0.5f,  2.8f),
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.M, -0.4f, 0.2f, -6.5f),
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.M,  0.4f, 0.2f,  6.5f)
            },
            new KiniroBulletData.CKiniroBulletData[]
			{
                new KiniroBulletData.CKiniroBulletData(_damage,KiniroBulletData.KINIRO_SHOT_B.M, KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.M, 15.05f,  0f, -0.2f, 0.5f, -2.8f),
                new KiniroBulletData.CKiniroBulletData(_damage,KiniroBulletData.KINIRO_SHOT_B.M, KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.M, 15.05f,  0f,  0.2f, 0.5f,  2.8f),
                new KiniroBulletData.CKiniroBulletData(_damage,KiniroBulletData.KINIRO_SHOT_B.M, KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.M, 15.05f,  0f, -0.4f, 0.2f, -6.5f),
                new KiniroBulletData.CKiniroBulletData(_damage,KiniroBulletData.KINIRO_SHOT_B.M, KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.M, 15.05f,  0f,  0.4f, 0.2f,  6.5f)
            }
        );
    }
}

/// <summary>
/// Level 8 raises the fourth bullet argument from 15.05 to 15.9 for every bullet. It is the first
/// level shown where all slot A bullets are M-sized.
/// </summary>
public class CKiniroShotLevelData_8 : CKiniroShotLevelData
{
    public CKiniroShotLevelData_8(int _damage)
    {
        m_ShotA = new KiniroBulletData.CKiniroBullet(0.03f,
            new KiniroBulletData.CKiniroFireEffectData[]
			{
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.M, -0.1f,  0.8f, -2.4f),
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.M,  0.1f,  0.8f,  2.4f),
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.M, -0.28f, 0.5f, -7.4f),
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.M,  0.28f, 0.5f,  7.4f)
            },
            new KiniroBulletData.CKiniroBulletData[]
			{
                new KiniroBulletData.CKiniroBulletData(_damage,KiniroBulletData.KINIRO_SHOT_A.M, KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.M, 15.9f,  0f, -0.1f,  0.8f, -2.4f),
                new KiniroBulletData.CKiniroBulletData(_damage,KiniroBulletData.KINIRO_SHOT_A.M, KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.M, 15.9f,  0f,  0.1f,  0.8f,  2.4f),
                new KiniroBulletData.CKiniroBulletData(_damage,KiniroBulletData.KINIRO_SHOT_A.M, KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.M, 15.9f,  0f, -0.28f, 0.5f, -7.4f),
                new KiniroBulletData.CKiniroBulletData(_damage,KiniroBulletData.KINIRO_SHOT_A.M, KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.M, 15.9f,  0f,  0.28f, 0.5f,  7.4f)
            }
        );

        // Slot B grows to five lines: a centre bullet at angle 0 plus two mirrored pairs reaching
        // ±9.4. Here the fire effects are S-sized while the bullets are shot B M-sized, so
        // fire-effect size and bullet size are set independently.
        m_ShotB = new KiniroBulletData.CKiniroBullet(0.03f,
            new KiniroBulletData.CKiniroFireEffectData[]
			{
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S, 0f,    0.8f,  0f),
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S, -0.22f, 0.5f, -4.5f),
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,  0.22f, 0.5f,  4.5f),
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S, -0.38f, 0.2f, -9.4f),
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.S,  0.38f, 0.2f,  9.4f)
            },
            new KiniroBulletData.CKiniroBulletData[]
			{
                new KiniroBulletData.CKiniroBulletData(_damage,KiniroBulletData.KINIRO_SHOT_B.M, KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.M, 15.9f,  0f,  0f,   0.8f,  0f),
                new KiniroBulletData.CKiniroBulletData(_damage,KiniroBulletData.KINIRO_SHOT_B.M, KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.M, 15.9f,  0f, -0.22f, 0.5f, -4.5f),
                new KiniroBulletData.CKiniroBulletData(_damage,KiniroBulletData.KINIRO_SHOT_B.M, KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.M, 15.9f,  0f,  0.22f, 0.5f,  4.5f),
                new KiniroBulletData.CKiniroBulletData(_damage,KiniroBulletData.KINIRO_SHOT_B.M, KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.M, 15.9f,  0f, -0.38f, 0.2f, -9.4f),
                new KiniroBulletData.CKiniroBulletData(_damage,KiniroBulletData.KINIRO_SHOT_B.M, KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.M, 15.9f,  0f,  0.38f, 0.2f,  9.4f)
            }
        );
    }
}

/// <summary>
/// Level 9 brings in L-sized entries. Slot A has an L centre bullet at y 1.1 plus M pairs reaching
/// ±11, and slot B is L for all four bullets.
/// </summary>
public class CKiniroShotLevelData_9 : CKiniroShotLevelData
{
    public CKiniroShotLevelData_9(int _damage)
    {
        m_ShotA = new KiniroBulletData.CKiniroBullet(0.03f,
            new KiniroBulletData.CKiniroFireEffectData[]
			{
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.L,  0f,    1.1f,  0f),
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.M, -0.25f, 0.8f, -5.5f),
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.M,  0.25f, 0.8f,  5.5f),
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.M, -0.5f,  0.5f, -11f),
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.M,  0.5f,  0.5f,  11f)
            },
            new KiniroBulletData.CKiniroBulletData[]
			{
                new KiniroBulletData.CKiniroBulletData(_damage,KiniroBulletData.KINIRO_SHOT_A.L, KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.L, 15.9f,  0f,  0f,   1.1f,  0f),
                new KiniroBulletData.CKiniroBulletData(_damage,KiniroBulletData.KINIRO_SHOT_A.M, KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.M, 15.9f,  0f, -0.25f, 0.8f, -5.5f),
                new KiniroBulletData.CKiniroBulletData(_damage,KiniroBulletData.KINIRO_SHOT_A.M, KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.M, 15.9f,  0f,  0.25f, 0.8f,  5.5f),
                new KiniroBulletData.CKiniroBulletData(_damage,KiniroBulletData.KINIRO_SHOT_A.M, KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.M, 15.9f,  0f, -0.5f,  0.5f, -11f),
                new KiniroBulletData.CKiniroBulletData(_damage,KiniroBulletData.KINIRO_SHOT_A.M, KiniroBulletData.KINIRO_SHOT_A_COLLISION_EFFECT.M, 15.9f,  0f,  0.5f,  0.5f,  11f)
            }
        );

        // Slot B keeps the same two-pair shape as earlier levels, at ±2.9 and ±8.4, with every
        // entry L-sized.
        m_ShotB = new KiniroBulletData.CKiniroBullet(0.03f,
            new KiniroBulletData.CKiniroFireEffectData[]
			{
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.L, -0.1f, 0.5f, -2.9f),
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.L,  0.1f, 0.5f,  2.9f),
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.L, -0.3f, 0.2f, -8.4f),
                new KiniroBulletData.CKiniroFireEffectData(KiniroBulletData.KINIRO_SHOT_FIRE_EFFECT.L,  0.3f, 0.2f,  8.4f)
            },
            new KiniroBulletData.CKiniroBulletData[]
			{
                new KiniroBulletData.CKiniroBulletData(_damage,KiniroBulletData.KINIRO_SHOT_B.L, KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.L, 15.9f,  0f, -0.1f, 0.5f, -2.9f),
                new KiniroBulletData.CKiniroBulletData(_damage,KiniroBulletData.KINIRO_SHOT_B.L, KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.L, 15.9f,  0f,  0.1f, 0.5f,  2.9f),
                new KiniroBulletData.CKiniroBulletData(_damage,KiniroBulletData.KINIRO_SHOT_B.L, KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.L, 15.9f,  0f, -0.3f, 0.2f, -8.4f),
                new KiniroBulletData.CKiniroBulletData(_damage,KiniroBulletData.KINIRO_SHOT_B.L, KiniroBulletData.KINIRO_SHOT_B_COLLISION_EFFECT.L, 15.9f,  0f,  0.3f, 0.2f,  8.4f)
            }
        );
    }
}

/// <summary>
/// Shared base for the pet's shot and laser attacks. CKiniro calls Init once right after
/// constructing a subclass, switches it with StartAttack and StopAttack, and frees it with Release.
/// m_Parent and m_bAttackRun are protected, so only subclasses set or read them.
/// </summary>
public abstract class CKiniroAttack
{
    protected CKiniro m_Parent;
    /// <summary>
    /// Starts false for every new attack instance.
    /// </summary>
    protected bool m_bAttackRun = false;

    public abstract void Init(CKiniro parent);
    public abstract void StartAttack();
    public abstract void StopAttack();
    public abstract void Release();
};

/// <summary>
/// Pet that owns one laser attack and one shot attack, each built from a level number by the
/// factory methods at the end.
/// </summary>
public class CKiniro : CPet
{
    /// <summary>
    /// Assigned in InitLaser. Release, ReleaseLaser, AttackShot, AttackLaser and StopAttack all
    /// call into it without a null check, so InitLaser must have run first.
    /// </summary>
    private CKiniroAttack m_LaserAttack;
    /// <summary>
    /// Assigned in InitShot. The same methods call into it without a null check, so InitShot must
    /// have run first.
    /// </summary>
    private CKiniroAttack m_ShotAttack;

    public override void Init(CFighter fighter, int nPetLevel, int nPetShotLevel, int nPetLaserLevel)
    {
        base.Init(fighter, nPetLevel, nPetShotLevel, nPetLaserLevel);
    }

    protected override void InitLaser(int nLaserLevel)
    {
        // Init receives this pet as parent immediately after creation, before any attack can be
        // started.
        m_LaserAttack = CreateLaserAttack(nLaserLevel);
        m_LaserAttack.Init(this);
    }

    protected override void InitShot(int nShotLevel)
    {
        m_ShotAttack = CreateShotAttack(nShotLevel);
        m_ShotAttack.Init(this);
    }

    /// <summary>
    /// Releases both attacks; the fields keep their references afterwards.
    /// </summary>
    public override void Release()
    {
        m_LaserAttack.Release();
        m_ShotAttack.Release();
    }

    public override void ReleaseLaser()
    {
        m_LaserAttack.Release();
    }

    public override void ReleaseShot()
    {
        m_ShotAttack.Release();
    }

    public override void AttackShot()
    {
        // The laser is stopped before the shot starts, so switching from laser to shot does not
        // leave both running. AttackLaser does the mirror image.
        m_LaserAttack.StopAttack();
        m_ShotAttack.StartAttack();
    }

    public override void AttackLaser()
    {
        m_ShotAttack.StopAttack();
        m_LaserAttack.StartAttack();
    }

    public override void StopAttack()
    {
        // Stops both attacks whichever one was active; StopAttack is still called on each even if
        // neither is running.
        m_ShotAttack.StopAttack();
        m_LaserAttack.StopAttack();
    }

    /// <summary>
    /// Turns a shot level into an attack. Level 0 is treated as level 1. Damage comes from this
    /// pet's dmgShot entry, a comma-separated list with one value per level. For "10,12,15" at
    /// level 2, the split gives three strings, index 1 yields "12", and the damage is 12. Levels 1
    /// to 10 map to CKiniroShotLevelData_1 through _10; any other level leaves attack null.
    /// </summary>
    private CKiniroAttack CreateShotAttack(int nLevel)
    {
        CKiniroAttack attack = null;

        if (nLevel == 0)
        {
            // Lets level 0 reuse level 1's data instead of indexing the list at -1.
            nLevel = 1;
        }
        // m_nID selects this pet's entry under "Pets". The node is cast to string before being
        // split.
        JSONNode dmgShot = BP2Net.Instance.tblPet["Pets"][m_nID]["dmgShot"];
        string strDmg = (string)dmgShot;
        string[] strDmgList = strDmg.ToString().Split(',');
        // int.Parse throws on a non-numeric entry, though spaces around a number are accepted. A
        // level beyond the list's length throws an index exception here, before the switch is
        // reached.
        int nDmg = int.Parse(strDmgList[nLevel - 1]);

        // The switch uses the zero-based index, so case 0 is level 1 and case 9 is level 10.
        switch (nLevel - 1)
        {
            case 0:
                attack = new CKiniroShotAttack(new CKiniroShotLevelData_1(nDmg));
                break;
			case 1:
				attack = new CKiniroShotAttack(new CKiniroShotLevelData_2(nDmg));
				break;
			case 2:
				attack = new CKiniroShotAttack(new CKiniroShotLevelData_3(nDmg));
				break;
			case 3:
				attack = new CKiniroShotAttack(new CKiniroShotLevelData_4(nDmg));
				break;
			case 4:
				attack = new CKiniroShotAttack(new CKiniroShotLevelData_5(nDmg));
				break;
			case 5:
				attack = new CKiniroShotAttack(new CKiniroShotLevelData_6(nDmg));
				break;
			case 6:
				attack = new CKiniroShotAttack(new CKiniroShotLevelData_7(nDmg));
				break;
			case 7:
				attack = new CKiniroShotAttack(new CKiniroShotLevelData_8(nDmg));
				break;
			case 8:
				attack = new CKiniroShotAttack(new CKiniroShotLevelData_9(nDmg));
				break;
			case 9:
				attack = new CKiniroShotAttack(new CKiniroShotLevelData_10(nDmg));
				break;
            default:
                break;
        }

        return attack;
	}
    
    /// <summary>
    /// Same steps as CreateShotAttack, but reads the dmgLaser list and builds CKiniroLaserAttack
    /// with the laser level data classes. Level 0 again maps to level 1, and levels outside 1 to 10
    /// leave attack null.
    /// </summary>
    private CKiniroAttack CreateLaserAttack(int nLevel)
    {
        CKiniroAttack attack = null;

        if (nLevel == 0)
        {
            nLevel = 1;
        }
        // The local is named dmgShot but holds the dmgLaser entry.
        JSONNode dmgShot = BP2Net.Instance.tblPet["Pets"][m_nID]["dmgLaser"];
        string strDmg = (string)dmgShot;
        string[] strDmgList = strDmg.ToString().Split(',');
        int nDmg = int.Parse(strDmgList[nLevel - 1]);

        switch (nLevel - 1)
        {
            case 0:
                attack = new CKiniroLaserAttack(new CKiniroLaserLevelData_1(nDmg));
                break;
			case 1:
				attack = new CKiniroLaserAttack(new CKiniroLaserLevelData_2(nDmg));
				break;
			case 2:
				attack = new CKiniroLaserAttack(new CKiniroLaserLevelData_3(nDmg));
				break;
			case 3:
				attack = new CKiniroLaserAttack(new CKiniroLaserLevelData_4(nDmg));
				break;
			case 4:
				attack = new CKiniroLaserAttack(new CKiniroLaserLevelData_5(nDmg));
				break;
			case 5:
				attack = new CKiniroLaserAttack(new CKiniroLaserLevelData_6(nDmg));
				break;
			case 6:
				attack = new CKiniroLaserAttack(new CKiniroLaserLevelData_7(nDmg));
				break;
			case 7:
				attack = new CKiniroLaserAttack(new CKiniroLaserLevelData_8(nDmg));
				break;
			case 8:
				attack = new CKiniroLaserAttack(new CKiniroLaserLevelData_9(nDmg));
				break;
			case 9:
				attack = new CKiniroLaserAttack(new CKiniroLaserLevelData_10(nDmg));
				break;
            default:
                break;
        }

        return attack;
    }
};
