/*
 * A mini-pet with a single laser attack. InitAttack builds the attack for a level and binds it to
 * this pet, and the attack overrides forward to it.
 */
using UnityEngine;
using BuriBulletData;

public class CBuri : CMiniPet {

    private CBuriAttack m_LaserAttack = null;

    /// <summary>
    /// Must run before Attack, StopAttack or Release, since all three dereference m_LaserAttack.
    /// </summary>
    protected override void InitAttack(int nAttackLevel)
    {
        m_LaserAttack = CreateLaserAttack(nAttackLevel);
        m_LaserAttack.Init(this);
    }

    public override void Release()
    {
        m_LaserAttack.Release();
    }

    public override void Attack()
    {
        m_LaserAttack.StartAttack();
    }

    public override void StopAttack()
    {
        m_LaserAttack.StopAttack();
    }

    private CBuriAttack CreateLaserAttack(int nLevel)
    {
        CBuriAttack buriAttack = null;

		// Damage comes from the entry at index 1 of the MiniPets table: its damage string is
		// passed with nLevel to GetIntFromSplitString.
		int nDamage = BP2Net.Instance.GetIntFromSplitString((string)BP2Net.Instance.tblMiniPet["MiniPets"][1]["damage"], nLevel);
        
        // Builds one laser of 30 blocks, offset 0.1 above the pet. The level is added to each
        // enum's first value, so level 0 picks ATK001, FIRE001 and COLLISION001. The sums must
        // stay inside the ten-entry prefab tables.
        buriAttack = new CBuriLaserAttack(new CBuriLaserLevelData()
        {
            m_Laser = new CBuriLaser[]
            {  
                new CBuriLaser(nDamage, 0f, 0.1f, 30, (BURI_LASER)(BURI_LASER.ATK001 + nLevel), new CBuriLaserFireEffectData((BURI_LASER_FIRE_EFFECT)(BURI_LASER_FIRE_EFFECT.FIRE001 + nLevel)), new CBuriLaserCollisionEffectData((BURI_LASER_COLLISION_EFFECT)(BURI_LASER_COLLISION_EFFECT.COLLISION001 + nLevel)) )
            }
        });
        
        return buriAttack;
    }

}
