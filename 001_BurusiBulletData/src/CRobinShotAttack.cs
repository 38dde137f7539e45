/*
 * Fires a CRobinShotLevelData bullet group from a coroutine running on the parent CRobin. Starting
 * shows the fire effects and spawns one volley per delay until stopped. Stopping halts the
 * coroutine and hides the effects.
 */
using UnityEngine;
using System.Collections;

public class CRobinShotAttack : CRobinAttack
{
	private CRobinShotLevelData m_LevelData;



	public CRobinShotAttack(CRobinShotLevelData levelData)
	{
		m_LevelData = levelData;
	}
	
	
	
	
	

	public override void Init(CRobin parent)
	{
		m_Parent	  = parent;
		m_bAttackRun = false;		
		
	}




	public override void StartAttack()
	{
		m_bAttackRun = true;


        // The coroutine runs on the parent CRobin, since this class is not a MonoBehaviour; when
        // m_ShotA is null nothing fires.
        if (m_LevelData.m_ShotA != null)
            m_Parent.StartCoroutine(Attack(m_LevelData.m_ShotA,false));
	}




	public override void StopAttack()
	{
		m_bAttackRun = false;

		// This stops every coroutine on the parent, so the cleanup after Attack's loop never runs;
		// the private StopAttack below hides the fire effects instead.
		m_Parent.StopAllCoroutines();

        if (m_LevelData.m_ShotA != null)
            StopAttack(m_LevelData.m_ShotA);
	}


    private void StopAttack(RobinBulletData.CRobinBullet bulletData)
    {
		
		for(int i=0; i<bulletData.m_FireEffectData.Length; ++i)
		{
			if(bulletData.m_FireEffectData[i] != null && bulletData.m_FireEffectData[i].m_FireEffect != null)
			{
				bulletData.m_FireEffectData[i].m_FireEffect.SetActive(false);
			}
		}
    }


	
	public override void Release()
	{
		if(m_LevelData.m_ShotA!=null)
		{
			m_LevelData.m_ShotA.Release();
		}
	}



    IEnumerator Attack(RobinBulletData.CRobinBullet bulletData ,bool bSound)
    {
		Vector3 tempPos = Vector3.zero;

		for(int i=0; i<bulletData.m_FireEffectData.Length; ++i)
		{
			// Fire effects are parented to the pet so they follow it, and turned by the negated
			// angle around Z.
			tempPos.Set(m_Parent.m_Transform.position.x + bulletData.m_FireEffectData[i].m_fPositionX, m_Parent.m_Transform.position.y + bulletData.m_FireEffectData[i].m_fPositionY, 0.0f);
			
			bulletData.m_FireEffectData[i].m_FireEffect.transform.parent   = m_Parent.m_Transform;
			bulletData.m_FireEffectData[i].m_FireEffect.transform.position = tempPos;
			bulletData.m_FireEffectData[i].m_FireEffect.transform.rotation = Quaternion.Euler(0,0,-bulletData.m_FireEffectData[i].m_fAngle);
			 
            bulletData.m_FireEffectData[i].m_FireEffect.SetActive(true);    	
		}
		 
		
		while(m_bAttackRun)
		{
			// The wait comes before each volley, so the first shots appear one delay after start,
			// 0.1 s for CRobin.
			yield return new WaitForSeconds(bulletData.m_fDelay);
			
			for(int i=0; i<bulletData.m_BulletData.Length; ++i)
			{
				
				// A null from Pop skips that bullet for this volley.
				CRobinBulletObject bullet = (CRobinBulletObject)bulletData.m_BulletData[i].m_BulletPool.Pop();
				
				if(bullet!=null)
				{
					bullet.m_Fighter = m_Parent.m_Fighter;

					
					tempPos.Set(m_Parent.m_Transform.position.x + bulletData.m_BulletData[i].m_fPositionX, m_Parent.m_Transform.position.y + bulletData.m_BulletData[i].m_fPositionY, 0.0f);
					bullet.m_Transform.position = tempPos;
					// Position is set before Init and activation comes last, so OnEnable clears
					// the hit flag on a bullet that is already placed and configured.
					bullet.Init(bulletData.m_BulletData[i].m_fAngle,bulletData.m_BulletData[i].m_fSpeed,bulletData.m_BulletData[i].m_fVelocity, bulletData.m_BulletData[i].m_CollisionPool);
					bullet.m_nDamage = bulletData.m_BulletData[i].m_nDamage;
					bullet.m_This.SetActive(true);
					
				}   
			}
			 
		}      

		for(int i=0; i<bulletData.m_FireEffectData.Length; ++i)
		{
			if(bulletData.m_FireEffectData[i] != null && bulletData.m_FireEffectData[i].m_FireEffect != null)
			{
				bulletData.m_FireEffectData[i].m_FireEffect.SetActive(false);
			}
		}
		
    }


	
	
	
	
	
	
	
	
}
