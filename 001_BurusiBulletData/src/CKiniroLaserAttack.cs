/*
 * Fires a levelled laser for a fighter's pet. StartAttack sets the run flag and starts Attack on a
 * per-player CGameSystem temporary object. Attack shows the level's fire effects on the fighter,
 * then fires one volley of pooled bullets per delay while the flag holds. StopAttack clears the
 * flag, stops that host's coroutines and hides the effects. Init must set the parent before either
 * is called.
 */
using System.Collections;

using UnityEngine;

using KiniroBulletData;

public class CKiniroLaserAttack : CKiniroAttack
{
    private CKiniroLaserLevelData m_LevelData;

    #region 생성자
    public CKiniroLaserAttack(CKiniroLaserLevelData levelData)
    {
        m_LevelData = levelData;
    }
    #endregion


    #region virtual 함수
    public override void Init(CKiniro parent)
    {
        m_Parent = parent;
        m_bAttackRun = false;
    }

    public override void StartAttack()
    {
        m_bAttackRun = true;
        if (null != m_LevelData.m_Laser)
        {
            // Player 1 uses host index 0 and any other player type uses index 1, so both players'
            // lasers can run at once; StopAttack picks the same index.
            CGameSystem.Instance.m_TemporaryObject[
                (FIGHTER_PLAYER_TYPE.PLAYER_1 == m_Parent.m_Fighter.m_PlayerType)
                 ? 0 : 1]
                .StartCoroutine(Attack(m_LevelData.m_Laser));
        }
    }

    public override void StopAttack()
    {
        m_bAttackRun = false;
        // This stops every coroutine on the host, not only this attack's Attack.
        CGameSystem.Instance.m_TemporaryObject[
            (FIGHTER_PLAYER_TYPE.PLAYER_1 == m_Parent.m_Fighter.m_PlayerType)
             ? 0 : 1]
            .StopAllCoroutines();

        // Stopping the coroutine mid-wait skips Attack's own closing loop, so without this call
        // the fire effects would stay visible.
        if (null != m_LevelData.m_Laser)
        {
            StopAttack(m_LevelData.m_Laser);
        }
    }

    void StopAttack(CKiniroBullet bulletData)
    {
        for (uint i = 0; i < bulletData.m_FireEffectData.Length; ++i)
        {
            if ((null != bulletData.m_FireEffectData[i]) &&
                (null != bulletData.m_FireEffectData[i].m_FireEffect))
            {
                bulletData.m_FireEffectData[i].m_FireEffect.SetActive(false);
            }
        }
    }

    public override void Release()
    {
        if (null != m_LevelData.m_Laser)
        {
            // After this m_Laser is null, so a later StartAttack only sets the flag and fires
            // nothing.
            m_LevelData.m_Laser.Release();
            m_LevelData.m_Laser = null;
        }
    }
    #endregion

    IEnumerator Attack(CKiniroBullet bulletData)
    {
        Vector3 tempPos = Vector3.zero;
        for (uint i = 0; i < bulletData.m_FireEffectData.Length; ++i)
        {
            tempPos.Set(
                m_Parent.m_Fighter.m_Transform.position.x +
                    bulletData.m_FireEffectData[i].m_fPositionX,
                m_Parent.m_Fighter.m_Transform.position.y +
                    bulletData.m_FireEffectData[i].m_fPositionY, 0);

            // Parenting comes first so the effect then follows the fighter. The world position is
            // then the fighter's position plus the offsets: a fighter at (2, -3) with offsets -0.1
            // and 0.25 gives (1.9, -2.75, 0).
            bulletData.m_FireEffectData[i].m_FireEffect.transform.parent = m_Parent.m_Fighter.m_Transform;
            bulletData.m_FireEffectData[i].m_FireEffect.transform.position = tempPos;
            // The angle is negated into a z rotation in degrees, so an m_fAngle of 0.62 gives
            // -0.62.
            bulletData.m_FireEffectData[i].m_FireEffect.transform.rotation = Quaternion.Euler(
                                                                                0.0f,
                                                                                0.0f,
                                                                                -bulletData.m_FireEffectData[i].m_fAngle);
            bulletData.m_FireEffectData[i].m_FireEffect.SetActive(true);
        }

        // The flag is checked only before each wait, so clearing it during a wait still lets that
        // volley fire.
        while (m_bAttackRun)
        {
            //당기는 시간
            yield return new WaitForSeconds(bulletData.m_fDelay);
            m_Parent.m_Fighter.m_Pet.PlayAttackShotSound(bulletData.m_fDelay);
            for (uint i = 0; i < bulletData.m_BulletData.Length; ++i)
            {
                CKiniroBulletObject kiniroBulletObject =
                    (CKiniroBulletObject)bulletData.m_BulletData[i].m_BulletPool.Pop();
                if (null != kiniroBulletObject)
                {
                    kiniroBulletObject.m_Fighter = m_Parent.m_Fighter;

                    tempPos.Set(
                        m_Parent.m_Fighter.m_Transform.position.x +
                            bulletData.m_BulletData[i].m_fPositionX,
                        m_Parent.m_Fighter.m_Transform.position.y +
                            bulletData.m_BulletData[i].m_fPositionY, 0);

                    kiniroBulletObject.m_Transform.position = tempPos;

                    kiniroBulletObject.Init(bulletData.m_BulletData[i].m_fAngle,
                                                bulletData.m_BulletData[i].m_fSpeed,
                                                bulletData.m_BulletData[i].m_fVelocity,
                                                bulletData.m_BulletData[i].m_CollisionPool);

                    kiniroBulletObject.m_nDamage = bulletData.m_BulletData[i].m_nDamage;

                    // Activation comes last, so the bullet appears only after its fighter,
                    // position, Init data and damage are set.
                    kiniroBulletObject.m_This.SetActive(true);
                }
            }
        }

        for (uint i = 0; i < bulletData.m_FireEffectData.Length; ++i)
        {
            if ((null != bulletData.m_FireEffectData[i]) &&
                (null != bulletData.m_FireEffectData[i].m_FireEffect))
            {
                bulletData.m_FireEffectData[i].m_FireEffect.SetActive(false);
            }
        }
    }
}
