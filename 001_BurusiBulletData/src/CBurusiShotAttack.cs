/*
 * Fires a level's shot patterns as coroutines. StartAttack runs one coroutine for each non-null
 * shot on the temporary object for the fighter's side. Each coroutine shows its fire effects and
 * then spawns pooled bullets after every delay until m_bAttackRun turns false. StopAttack clears
 * that flag, stops the coroutines and hides the effects, and Release releases both shots and nulls
 * them so later calls skip them.
 */
using UnityEngine;
using System.Collections;

public class CBurusiShotAttack : CBurusiAttack 
{
    private CBurusiShotLevelData				m_LevelData;

	public CBurusiShotAttack(CBurusiShotLevelData levelData)
	{
		m_LevelData = levelData;
	}
	
	public override void Init(CBurusi parent)
	{
    	m_Parent = parent;
		m_bAttackRun = false;
	}
	
	public override void StartAttack()
	{
		m_bAttackRun = true;
	
		if(m_LevelData.m_ShotA != null)
			CGameSystem.Instance.m_TemporaryObject[(int)(m_Parent.m_Fighter.m_PlayerType == EPlayerType.EPLAYER_TYPE_LEFT ? 0 : 1)].StartCoroutine(Attack(m_LevelData.m_ShotA, true));
		
		if(m_LevelData.m_ShotB != null)
			CGameSystem.Instance.m_TemporaryObject[(int)(m_Parent.m_Fighter.m_PlayerType == EPlayerType.EPLAYER_TYPE_LEFT ? 0 : 1)].StartCoroutine(Attack(m_LevelData.m_ShotB, false));
	}
	
	public override void StopAttack()
	{
		m_bAttackRun = false;
		// This stops every coroutine on that object, not only these, so the fire effects are
		// hidden here because the cleanup after each coroutine's loop will not run.
		CGameSystem.Instance.m_TemporaryObject[(int)(m_Parent.m_Fighter.m_PlayerType == EPlayerType.EPLAYER_TYPE_LEFT ? 0 : 1)].StopAllCoroutines();

		if(m_LevelData.m_ShotA != null)
			StopAttack(m_LevelData.m_ShotA);
			
		if(m_LevelData.m_ShotB != null)
			StopAttack(m_LevelData.m_ShotB);
	}
	
	private void StopAttack(BurusiBulletData.CBurusiBullet bulletData)
	{
		for(int i=0; i<bulletData.m_FireEffectData.Length; ++i)
		{
			if(bulletData.m_FireEffectData[i] != null && bulletData.m_FireEffectData[i].m_FireEffect != null)
				bulletData.m_FireEffectData[i].m_FireEffect.SetActive(false);
		}
	}
	
	public override void Release()
	{
		if(m_LevelData.m_ShotA != null)
		{
			m_LevelData.m_ShotA.Release();
			m_LevelData.m_ShotA = null;
		}
		
		if(m_LevelData.m_ShotB != null)
		{
			m_LevelData.m_ShotB.Release();
			m_LevelData.m_ShotB = null;
		}
	}
	
	private IEnumerator Attack(BurusiBulletData.CBurusiBullet bulletData, bool bSound)
	{
		Vector3 tempPos = Vector3.zero;
		
		for(int i=0; i<bulletData.m_FireEffectData.Length; ++i)
		{
			tempPos.Set(m_Parent.m_Fighter.m_Transform.position.x + bulletData.m_FireEffectData[i].m_fPositionX, m_Parent.m_Fighter.m_Transform.position.y + bulletData.m_FireEffectData[i].m_fPositionY, 0.0f);
			bulletData.m_FireEffectData[i].m_FireEffect.transform.parent = m_Parent.m_Fighter.m_Transform;
			bulletData.m_FireEffectData[i].m_FireEffect.transform.position = tempPos;
			// The z rotation is the negated angle.
			bulletData.m_FireEffectData[i].m_FireEffect.transform.rotation = Quaternion.Euler(0, 0, -bulletData.m_FireEffectData[i].m_fAngle);
			bulletData.m_FireEffectData[i].m_FireEffect.SetActive(true);
		}
		
		CBurusiBulletObject bullet = null;
		while(m_bAttackRun)
		{
		    // The wait comes first, so the first volley fires one delay after the start.
		    yield return new WaitForSeconds(bulletData.m_fDelay);
		    
		    if(bSound)
			    m_Parent.m_Fighter.m_Pet.PlayAttackShotSound(bulletData.m_fDelay);
			    
			for(int i=0; i<bulletData.m_BulletData.Length; ++i)
			{
			    // If the pool returns null, that bullet is skipped for this volley only.
			    bullet = (CBurusiBulletObject)bulletData.m_BulletData[i].m_BulletPool.Pop();
			    if(bullet != null)
			    {
			    	bullet.m_Fighter = m_Parent.m_Fighter;
					tempPos.Set(m_Parent.m_Fighter.m_Transform.position.x + bulletData.m_BulletData[i].m_fPositionX, m_Parent.m_Fighter.m_Transform.position.y + bulletData.m_BulletData[i].m_fPositionY, 0.0f);
					bullet.m_Transform.position = tempPos;
			    	// Position is set before Init and damage after it, and the bullet is activated
			    	// last, so its setup is complete by the time it enables.
			    	bullet.Init(bulletData.m_BulletData[i].m_fAngle, bulletData.m_BulletData[i].m_fSpeed, bulletData.m_BulletData[i].m_fVelocity, bulletData.m_BulletData[i].m_CollisionPool);
			    	bullet.m_nDamage = bulletData.m_BulletData[i].m_nDamage;
			    	bullet.m_This.SetActive(true);
			    }
			}
		}
		
		for(int i=0; i<bulletData.m_FireEffectData.Length; ++i)
		{
			if(bulletData.m_FireEffectData[i] != null && bulletData.m_FireEffectData[i].m_FireEffect != null)
				bulletData.m_FireEffectData[i].m_FireEffect.SetActive(false);
		}
	}
}
