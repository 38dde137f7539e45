/*
 * Fires rings of pooled bullets while the skill runs. Init builds the bullet and hit-effect pools,
 * and Skill starts FireCircleShot by name so that SkillEnd can stop it by name. Each of the
 * m_nShotCount bursts sends one ring from the fighter's position, then waits m_fShotDelay.
 */
using UnityEngine;
using System.Collections;

public class CYuri : CCharacter
{
    public CObject m_BulletPrefab;
    public CObject m_CollisionEffectPrefab;
    private CObjectPool m_BulletPool;
    private CObjectPool m_CollisionEffectPool;

    public override void Init(CFighter fighter, int nCharacterIndex, int nCharacterLevel)
    {
        base.Init(fighter, nCharacterIndex, nCharacterLevel);

        m_BulletPool = new CObjectPool();
        m_BulletPool.m_ObjectPrefab = m_BulletPrefab;
        // Each pool is created with 100 objects, and the hit-effect pool is handed to every
        // bullet.
        m_BulletPool.CreatePool(null, 100, false);

        m_CollisionEffectPool = new CObjectPool();
        m_CollisionEffectPool.m_ObjectPrefab = m_CollisionEffectPrefab;
        m_CollisionEffectPool.CreatePool(null, 100, false);
    }

    protected override void Skill()
    {
        base.Skill();

        m_bSkillRun = true;
        StartCoroutine("FireCircleShot");
    }

    protected override void SkillEnd(bool bDirect)
    {
        base.SkillEnd(bDirect);

        m_bSkillRun = false;
        StopCoroutine("FireCircleShot");        
    }

    IEnumerator FireCircleShot()
    {
        int nType = 0;
        int nBulletCount = 20;
        // Character index 8 uses bullet type 1 with 15 bullets, and index 9 uses type 2 with 30.
        // Any other index uses type 0 with 20.
        if (m_nCharacterIndex == 8)
        {
            nType = 1;
            nBulletCount = 15;
        }
        else if (m_nCharacterIndex == 9)
        {
            nType = 2;
            nBulletCount = 30;
        }
        // The spacing uses integer division: 20 bullets give 18 degrees, 15 give 24 and 30 give
        // 12, so each ring covers the full 360.
        int nAngle = 360 / nBulletCount;
        for(int i = 0; i < m_nShotCount; i++)
        {
            // Each ring starts at a random whole-degree angle from 0 to 359.
            int nDir = Random.Range(0, 360);
            for (int j = 0; j < nBulletCount; j++)
            {
                CYuriBulletObject bullet = (CYuriBulletObject)m_BulletPool.Pop();
                // When Pop yields null, that bullet is skipped, so a ring can come out with gaps.
                // Damage is set before the bullet is activated.
                if (bullet != null)
                {
                    bullet.m_Fighter = m_Fighter;
                    bullet.m_Transform.position = m_Fighter.m_Transform.position;
                    bullet.Init(nDir + j * nAngle, 5.0f, 0.0f, m_CollisionEffectPool, nType);
                    bullet.m_nDamage = m_nShotDamage;
                    bullet.m_This.SetActive(true);
                }
            }
            yield return new WaitForSeconds(m_fShotDelay);
        }
    }
}
