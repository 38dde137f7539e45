/*
 * Fires a CHiconBullet setup from a coroutine hosted on the parent pet. StartAttack raises the run
 * flag and starts Attack, which places and shows the fire effects and then repeatedly waits
 * m_fDelay before spawning one volley from the bullet pools. StopAttack clears the flag and stops
 * the coroutine, then hides the fire effects itself. Release frees the bullet setup and nulls it,
 * so later Start and Stop calls skip it.
 */
using UnityEngine;
using System.Collections;

public class CHiconShotAttack : CHiconAttack
{
	CHiconShotLevelData m_LevelData = null;

	public CHiconShotAttack(CHiconShotLevelData levelData)
	{
		m_LevelData = levelData;
	}

	public override void Init (CHicon parent)
	{
		m_Parent = parent;
		m_bAttackRun = false;
	}

	public override void StartAttack ()
	{
		m_bAttackRun = true;

		if(m_LevelData.m_ShotA != null)
		{
			m_Parent.StartCoroutine(Attack(m_LevelData.m_ShotA, false));
		}
	}

	public override void StopAttack ()
	{
		m_bAttackRun = false;
		
		// This stops every coroutine on the parent pet, so the hide loop after Attack's while
		// never runs, and the hide step below stands in for it.
		m_Parent.StopAllCoroutines();

		if(m_LevelData.m_ShotA != null)
		{
			StopAttack(m_LevelData.m_ShotA);
		}
	}

	void StopAttack(HiconBulletData.CHiconBullet bulletData)
	{
		for(int i = 0; i < bulletData.m_FireEffectData.Length; ++i)
		{
			if(bulletData.m_FireEffectData[i] != null && bulletData.m_FireEffectData[i].m_FireEffect != null)
			{
				bulletData.m_FireEffectData[i].m_FireEffect.SetActive(false);
			}
		}
	}

	public override void Release ()
	{
		if(m_LevelData.m_ShotA!=null)
		{
			m_LevelData.m_ShotA.Release();
			// Nulling the shot makes later StartAttack and StopAttack calls skip it.
			m_LevelData.m_ShotA = null;
		}
	}
	
	IEnumerator Attack(HiconBulletData.CHiconBullet bulletData, bool bSound)
	{
		Vector3 tempPos = Vector3.zero;

		for(int i = 0; i < bulletData.m_FireEffectData.Length; ++i)
		{
			tempPos.Set(m_Parent.m_Transform.position.x + bulletData.m_FireEffectData[i].m_fPositionX, 
									m_Parent.m_Transform.position.y + bulletData.m_FireEffectData[i].m_fPositionY, 0);
			// The effects are parented to the pet so they follow it. The angle is negated, so a
			// positive m_fAngle turns clockwise.
			bulletData.m_FireEffectData[i].m_FireEffect.transform.parent = m_Parent.m_Transform;
			bulletData.m_FireEffectData[i].m_FireEffect.transform.position = tempPos;
			bulletData.m_FireEffectData[i].m_FireEffect.transform.rotation = Quaternion.Euler(0, 0, -bulletData.m_FireEffectData[i].m_fAngle);
			bulletData.m_FireEffectData[i].m_FireEffect.SetActive(true);
		}

		// The flag is checked only after each volley. With m_fDelay 0.1, the loop fires about ten
		// volleys per second while running.
		while(m_bAttackRun)
		{
			yield return new WaitForSeconds(bulletData.m_fDelay);
			for(int i = 0; i < bulletData.m_BulletData.Length; ++i)
			{
				CHiconBulletObject hiconBulletObject = (CHiconBulletObject)bulletData.m_BulletData[i].m_BulletPool.Pop();
				// A null from Pop skips this bullet for this volley only.
				if(hiconBulletObject != null)
				{
					hiconBulletObject.m_Fighter = m_Parent.m_Fighter;

					tempPos.Set(m_Parent.m_Transform.position.x + bulletData.m_BulletData[i].m_fPositionX, 
											m_Parent.m_Transform.position.y + bulletData.m_BulletData[i].m_fPositionY, 0);
					hiconBulletObject.m_Transform.position = tempPos;
					// Position, motion, collision pool and damage are all set before SetActive, so
					// the bullet appears already placed and armed.
					hiconBulletObject.Init(bulletData.m_BulletData[i].m_fAngle, bulletData.m_BulletData[i].m_fSpeed, bulletData.m_BulletData[i].m_fVelocity, bulletData.m_BulletData[i].m_CollisionPool);
					hiconBulletObject.m_nDamage = bulletData.m_BulletData[i].m_nDamage;
					
					hiconBulletObject.m_This.SetActive(true);
				}
			}
		}

		for(int i = 0; i < bulletData.m_FireEffectData.Length; ++i)
		{
			if(bulletData.m_FireEffectData[i] != null && bulletData.m_FireEffectData[i].m_FireEffect != null)
			{
				bulletData.m_FireEffectData[i].m_FireEffect.SetActive(false);
			}
		}
	}
}
