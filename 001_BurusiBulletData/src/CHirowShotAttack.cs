/*
 * Drives a repeating shot attack. StartAttack launches one coroutine for each non-null shot (A, B,
 * D) on a per-player host object held by CGameSystem. Each coroutine first places and activates
 * that shot's fire effects around the fighter. It then fires a volley from the shot's bullet pools
 * every m_fDelay seconds while m_bAttackRun stays true. StopAttack clears the flag, stops the
 * host's coroutines and hides the effects itself, and Release frees the shots and removes them
 * from the level data; Init must run first because every other method reads m_Parent.
 */
using HirowBulletData;
using UnityEngine;
using System.Collections;

public class CHirowShotAttack : CHirowAttack
{
    //------------------------------
    private CHirowShotLevelData m_LevelData = null;

    public CHirowShotAttack(CHirowShotLevelData levelData)
    {
        // The level data is kept by reference, so when Release nulls its shot fields, any other
        // holder of the same object sees them cleared too.
        m_LevelData = levelData;
    }
    public override void Init(CHirow parent)
    {
        m_Parent = parent;
        // The attack starts idle; the coroutines loop only while this flag is true, so StartAttack
        // sets it before it launches them.
        m_bAttackRun = false;
    }
    public override void StartAttack()
    {
        m_bAttackRun = true;

        // Host index 0 is used for PLAYER_1 and 1 for every other player type. Only shot A passes
        // true, so the volley sound follows shot A's timing alone.
        if (m_LevelData.m_ShotA != null) CGameSystem.Instance.m_TemporaryObject[m_Parent.m_Fighter.m_PlayerType == CGameData.ePlayerType.PLAYER_1 ? 0 : 1].StartCoroutine(Attack(m_LevelData.m_ShotA, true));
        if (m_LevelData.m_ShotB != null) CGameSystem.Instance.m_TemporaryObject[m_Parent.m_Fighter.m_PlayerType == CGameData.ePlayerType.PLAYER_1 ? 0 : 1].StartCoroutine(Attack(m_LevelData.m_ShotB, false));
        if (m_LevelData.m_ShotD != null) CGameSystem.Instance.m_TemporaryObject[m_Parent.m_Fighter.m_PlayerType == CGameData.ePlayerType.PLAYER_1 ? 0 : 1].StartCoroutine(Attack(m_LevelData.m_ShotD, false));
    }
    public override void StopAttack()
    {
        m_bAttackRun = false;

        // This halts every coroutine on the host, not only this attack's. A coroutine stopped here
        // never reaches its own cleanup after the loop, which is why the effects are hidden
        // explicitly below.
        CGameSystem.Instance.m_TemporaryObject[m_Parent.m_Fighter.m_PlayerType == CGameData.ePlayerType.PLAYER_1 ? 0 : 1].StopAllCoroutines();

        if (m_LevelData.m_ShotA != null) StopAttack(m_LevelData.m_ShotA);
        if (m_LevelData.m_ShotB != null) StopAttack(m_LevelData.m_ShotB);
        if (m_LevelData.m_ShotD != null) StopAttack(m_LevelData.m_ShotD);
    }

    /// <summary>
    /// Deactivates each fire effect of one shot; null slots and null effect objects are skipped.
    /// </summary>
    private void StopAttack(CHirowBullet bulletData)
    {
        for (int i = 0; i < bulletData.m_FireEffectData.Length; ++i)
        {
            if (bulletData.m_FireEffectData[i] != null)
            {
                if (bulletData.m_FireEffectData[i].m_FireEffect != null) bulletData.m_FireEffectData[i].m_FireEffect.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Each shot is released once and its field is then nulled, so a second Release or a later
    /// StartAttack skips it.
    /// </summary>
    public override void Release()
    {
        if (m_LevelData.m_ShotA != null)
        {
            m_LevelData.m_ShotA.Release();
            m_LevelData.m_ShotA = null;
        }

        if (m_LevelData.m_ShotB != null)
        {
            m_LevelData.m_ShotB.Release();
            m_LevelData.m_ShotB = null;
        }

        if (m_LevelData.m_ShotD != null)
        {
            m_LevelData.m_ShotD.Release();
            m_LevelData.m_ShotD = null;
        }
    }

    /// <summary>
    /// Coroutine for a single shot: it sets up the effects, fires volleys in a loop, and hides the
    /// effects once it finds the flag false.
    /// </summary>
    private IEnumerator Attack(CHirowBullet bulletData, bool bSound)
    {
        //---------------------------------------
        Vector3 tempPos = Vector3.zero;
        {
            for (int i = 0; i < bulletData.m_FireEffectData.Length; ++i)
            {
                // Effect positions are offsets from the fighter's current position, with z forced
                // to 0. Unlike the cleanup loops, this loop does not check entries for null.
                tempPos.Set(m_Parent.m_Fighter.m_Transform.position.x + bulletData.m_FireEffectData[i].m_fPositionX, m_Parent.m_Fighter.m_Transform.position.y + bulletData.m_FireEffectData[i].m_fPositionY, 0.0f);

                // The effect is parented first and then given its world position, so it keeps that
                // offset while it follows the fighter.
                bulletData.m_FireEffectData[i].m_FireEffect.transform.parent = m_Parent.m_Fighter.m_Transform;
                bulletData.m_FireEffectData[i].m_FireEffect.transform.position = tempPos;
                // The angle is truncated to an int and reduced modulo the table length; with a
                // 360-entry table, for example, 370.5 becomes 370 and then index 10.
                bulletData.m_FireEffectData[i].m_FireEffect.transform.rotation = CUtil.m_EulerTable[(int)bulletData.m_FireEffectData[i].m_fAngle % CUtil.m_EulerTable.Length];

                bulletData.m_FireEffectData[i].m_FireEffect.SetActive(true);
            }
        }

        // The flag is tested only before each wait, so if it is cleared during a wait, the volley
        // after that wait still fires unless the coroutine has been stopped.
        while (m_bAttackRun)
        {
            //---------------------------------------
            yield return new WaitForSeconds(bulletData.m_fDelay);
            //---------------------------------------

            if (bSound)
            {
                // The shot's delay is passed along with the sound request.
                m_Parent.m_Fighter.m_Pet.PlayAttackShotSound(bulletData.m_fDelay);
            }

            for (int i = 0; i < bulletData.m_BulletData.Length; ++i)
            {
                //---------------------------------------
                // 총알 생성
                CHirowBulletObject bullet = (CHirowBulletObject)(System.Object)bulletData.m_BulletData[i].m_BulletPool.Pop();
                //---------------------------------------
                if (bullet != null)
                {
                    {
                        tempPos.Set(m_Parent.m_Fighter.m_Transform.position.x + bulletData.m_BulletData[i].m_fPositionX, m_Parent.m_Fighter.m_Transform.position.y + bulletData.m_BulletData[i].m_fPositionY, 0.0f);

                        bullet.m_Transform.position = tempPos;
                        bullet.m_Fighter            = m_Parent.m_Fighter;

                        if (bullet.m_Sprite != null)
                        {
                            // Bullets with a negative x offset get their sprite turned 180° about
                            // Y. Zero and positive offsets use table entry 0 for both rotations.
                            if (bulletData.m_BulletData[i].m_fPositionX < 0.0f)
                            {
                                bullet.m_Transform.rotation   = CUtil.m_EulerTable[0];
                                bullet.m_Sprite.rotation      = CUtil.m_EulerY180;
                            }
                            else
                            {
                                bullet.m_Transform.rotation = CUtil.m_EulerTable[0];
                                bullet.m_Sprite.rotation    = CUtil.m_EulerTable[0];
                            }
                        }

                        // Init receives the collision pool, then the damage is assigned and the
                        // object is activated last, so the bullet is fully set up before it goes
                        // live.
                        bullet.Init(bulletData.m_BulletData[i].m_fAngle, bulletData.m_BulletData[i].m_fSpeed, bulletData.m_BulletData[i].m_fVelocity, bulletData.m_BulletData[i].m_CollisionPool);
                        bullet.m_nDamage = bulletData.m_BulletData[i].m_nDamage;
                        bullet.m_This.SetActive(true);
                    }
                }
            }
        }

        {
            // This runs only when the loop ends by itself, and it repeats the hiding done by
            // StopAttack(CHirowBullet).
            for (int i = 0; i < bulletData.m_FireEffectData.Length; ++i)
            {
                if (bulletData.m_FireEffectData[i] != null)
                {
                    if (bulletData.m_FireEffectData[i].m_FireEffect != null) bulletData.m_FireEffectData[i].m_FireEffect.SetActive(false);
                }
            }
        }
    }
}
