/*
 * Drives a chain of laser blocks owned by a KioBulletData.CKioLaser. The last block is the head
 * and chases a target or points straight up, while inner blocks are smoothed between their
 * neighbours and each block is rotated along the chain. Blocks are revealed one per update until a
 * block reports an enemy hit, and then blocks past the hit are hidden and the collision effect
 * sits on the farthest visible block. Init and m_LaserData must both be set before the object is
 * enabled.
 */
using UnityEngine;

public class CKioLaserControlObject : MonoBehaviour
{
	public CFighter m_Fighter = null;
	public Transform m_Transform = null;
	public GameObject m_This = null;
	
	public KioBulletData.CKioLaser m_LaserData = null;
	
	public bool m_bCollision = false;
	public int m_nCollisionLaserID = 0;
	public Collider2D m_CollisionOther = null;
	
	Vector2 m_vecTemp;
	Vector2 m_vecTemp2;
	int m_nSpriteCheck = 0;
	int m_nCheckFrame = 0;
	Transform m_Target = null;
	float m_fCheckEnemyTime = 0;
	
	public void Init()
	{
		m_This = base.gameObject;
		m_Transform = base.transform;
	}
	
	/// <summary>
	/// Each activation restarts growth, hiding all blocks so the laser extends again from block 0.
	/// </summary>
	void OnEnable()
	{
		m_bCollision = false;
		m_nCollisionLaserID = 0;
		
		if(m_LaserData != null)
		{
			for(int i=0;i<m_LaserData.m_LaserBlock.Length;++i)
			{
				m_LaserData.m_LaserBlock[i].m_This.SetActive(false);
			}
		}
	}
	
	void Update()
	{
		if(Time.deltaTime == 0) return;

		// The counter runs 1, 2, 3, so two of every three frames do work, and the third resets to
		// 0 and skips.
		if(++m_nCheckFrame%3 != 0)
		{
			Move();
			CheckCollision();
			SetHeadPos();
			SetRotation();
			SetSprite();
		}
		else {
			m_nCheckFrame = 0;
		}
	}
	
	/// <summary>
	/// Returns the first listed enemy with an enabled collider that is above pos and has x strictly
	/// between -4 and 4. It prefers that enemy's child CGameObjectCenter transform if one exists,
	/// and returns null when no enemy matches.
	/// </summary>
	Transform FindEnemy(Vector3 pos)
	{
		Transform enemy = null;
		
		for(int i=0;i<CEnemyBase.enemyList.Count;++i)
		{
			if(CEnemyBase.enemyList[i].m_Collider != null && CEnemyBase.enemyList[i].m_Collider.enabled)
			{
				if(CEnemyBase.enemyList[i].m_Transform.position.y > pos.y &&
				   CEnemyBase.enemyList[i].m_Transform.position.x > -4f &&
				   CEnemyBase.enemyList[i].m_Transform.position.x < 4f)
				{
					enemy = CEnemyBase.enemyList[i].m_Collider.transform;
					break;
				}
			}
		}
		
		if(enemy != null)
		{
			CGameObjectCenter gameObjectCenter = enemy.GetComponentInChildren<CGameObjectCenter>();
			if(gameObjectCenter != null)
			{
				return gameObjectCenter.transform;
			}
			else return enemy;
		}
		else return enemy;
	}
	
	/// <summary>
	/// With no target, this asks for a search at once. Otherwise it rechecks at most once a second
	/// and retargets when the target is below block 0, when block 0 has left the x range -2.5 to
	/// 2.5, or when the target lacks an enabled CEnemyBase collider.
	/// </summary>
	bool IsCheckEnemy()
	{
		m_fCheckEnemyTime += Time.deltaTime;
		
		if(m_Target == null) return true;
		if(m_fCheckEnemyTime < 1) return false;
		m_fCheckEnemyTime = 0;
		
		if(m_LaserData.m_LaserBlock[0].m_Transform.position.y > m_Target.position.y)
		{
			return true;
		}
		
		if(m_LaserData.m_LaserBlock[0].m_Transform.position.x < -2.5f ||
		   m_LaserData.m_LaserBlock[0].m_Transform.position.x > 2.5f)
		{
			return true;
		}
		
		CEnemyBase enemyBase = m_Target.GetComponent<CEnemyBase>();
		if(enemyBase == null) return true;
		if(enemyBase.m_Collider == null) return true;
		if(!enemyBase.m_Collider.enabled) return true;
		
		return false;
	}
	
	void Move()
	{
		if(IsCheckEnemy())
		{
			m_Target = FindEnemy(m_LaserData.m_LaserBlock[0].m_Transform.position);
		}
		
		// The head moves at 15 units per second (10 × 1.5). With no target, it aims 0.36 per block
		// gap above block 0, so 11 blocks aim 3.6 units up.
		m_vecTemp = m_LaserData.m_LaserBlock[m_LaserData.m_LaserBlock.Length-1].m_Transform.position;
		if(m_Target != null)
		{
			m_vecTemp2 = m_Target.position;
		}
		else {
			m_vecTemp2.Set(m_LaserData.m_LaserBlock[0].m_Transform.position.x, m_LaserData.m_LaserBlock[0].m_Transform.position.y+(0.36f*(m_LaserData.m_LaserBlock.Length-1)));
		}
		
		m_vecTemp = Vector2.MoveTowards(m_vecTemp, m_vecTemp2, Time.deltaTime * 10 * 1.5f);
		m_LaserData.m_LaserBlock[m_LaserData.m_LaserBlock.Length-1].m_Transform.position = m_vecTemp;
		
		// Three relaxation passes set each inner block to the midpoint of its neighbours, running
		// from the head side down, while blocks 0 and the head stay fixed.
		for(int i=0;i<3;++i)
		{
			for(int j=m_LaserData.m_LaserBlock.Length-2;j>0;--j)
			{
				m_vecTemp.Set(
					(m_LaserData.m_LaserBlock[j-1].m_Transform.position.x+m_LaserData.m_LaserBlock[j+1].m_Transform.position.x)/2,
					(m_LaserData.m_LaserBlock[j-1].m_Transform.position.y+m_LaserData.m_LaserBlock[j+1].m_Transform.position.y)/2);
				m_LaserData.m_LaserBlock[j].m_Transform.position = m_vecTemp;
			}
		}
	}
	
	void SetRotation()
	{
		float angle = 0;
		for(int i=0;i<m_LaserData.m_LaserBlock.Length-1;++i)
		{
			m_vecTemp = m_LaserData.m_LaserBlock[i+1].m_Transform.position - m_LaserData.m_LaserBlock[i].m_Transform.position;
			angle = Mathf.Atan2(-m_vecTemp.x, m_vecTemp.y) * Mathf.Rad2Deg;
			// Atan2(-x, y) is the counterclockwise angle from up, and 360 minus it wraps into
			// 0-359. For example, a segment pointing right gives -90, so 450 % 360 = 90. The head
			// keeps its own rotation.
			m_LaserData.m_LaserBlock[i].m_Transform.rotation = CUtil.m_EulerTable[((int)(360-angle)%360)%CUtil.m_EulerTable.Length];
		}
	}
	
	/// <summary>
	/// Returns the clockwise angle from +y in degrees. For example, (1,1) gives 45, (1,-1) gives
	/// 135, (-1,-1) gives 225 and (-1,1) gives 315.
	/// </summary>
	public static float Angle(Vector3 direction)
	{
		float angle = Mathf.Atan(direction.y/direction.x) * Mathf.Rad2Deg;
		float tempAngle = Mathf.Abs(angle);
		if(direction.x>0)
		{
			if(direction.y>0)
			{
				angle = 90-angle;
			}else
			{
				angle = 90+tempAngle;
			}
		}
		else if(direction.y>0)
		{
			angle = 270+tempAngle;
		}else
		{
			angle = 180+(90-tempAngle);
		}
		
		return angle;
	}
	
	void CheckCollision()
	{
		m_nSpriteCheck = ++m_nSpriteCheck % 3;
		if(CGameSystem.Instance.IsUI)
		{
			// In UI mode, growth stops after blocks 0-3, so the chain needs at least four blocks
			// there. Otherwise it reveals up to block Length-2.
			if(!m_bCollision && m_nCollisionLaserID < 4)
			{
				if(!m_LaserData.m_LaserBlock[m_nCollisionLaserID].m_This.activeSelf)
				{
					m_LaserData.m_LaserBlock[m_nCollisionLaserID].m_This.SetActive(true);
				}
				++m_nCollisionLaserID;
			}
		}
		else if(!m_bCollision && m_nCollisionLaserID < m_LaserData.m_LaserBlock.Length-1)
		{
			if(!m_LaserData.m_LaserBlock[m_nCollisionLaserID].m_This.activeSelf)
			{
				m_LaserData.m_LaserBlock[m_nCollisionLaserID].m_This.SetActive(true);
			}
			++m_nCollisionLaserID;
		}
		
		// Forgets a hit whose collider or object is no longer active, so growth resumes on the
		// next update.
		if(m_CollisionOther == null || (!m_CollisionOther.GetComponent<Collider2D>().enabled || !m_CollisionOther.gameObject.activeSelf || m_CollisionOther.GetComponent<Collider2D>()==null || !m_CollisionOther.GetComponent<Collider2D>()))
		{
			m_bCollision = false;
			m_CollisionOther = null;
		}
	}
	
	/// <summary>
	/// The collision effect goes to the last active block in array order, or to the head if none is
	/// active.
	/// </summary>
	void SetHeadPos()
	{
		Transform tempTransform = null;
		for(int i=0;i<m_LaserData.m_LaserBlock.Length;++i)
		{
			if(m_LaserData.m_LaserBlock[i].m_This.activeSelf)
			{
				tempTransform = m_LaserData.m_LaserBlock[i].m_Transform;
			}
		}
		
		if(tempTransform != null)
		{
			m_LaserData.m_CollisionEffectData.m_CollisionEffect.transform.position = tempTransform.position;
			m_LaserData.m_CollisionEffectData.m_CollisionEffect.transform.rotation = tempTransform.rotation;
		}
		else {
			m_LaserData.m_CollisionEffectData.m_CollisionEffect.transform.position = m_LaserData.m_LaserBlock[m_LaserData.m_LaserBlock.Length-1].m_Transform.position;
			m_LaserData.m_CollisionEffectData.m_CollisionEffect.transform.rotation = m_LaserData.m_LaserBlock[m_LaserData.m_LaserBlock.Length-1].m_Transform.rotation;
		}
	}
	
	void SetSprite()
	{
		return;
	}
	
	/// <summary>
	/// A hit on block id shows blocks 0 to id and hides the rest, so the laser looks cut at the
	/// enemy. For example, id 3 of 10 shows blocks 0-3.
	/// </summary>
	public void OnCollisionEnemyEnter(int id, Collider2D other)
	{
		m_bCollision = true;
		m_nCollisionLaserID = id;
		
		for(int i=0;i<m_LaserData.m_LaserBlock.Length;++i)
		{
			if(i <= m_nCollisionLaserID)
			{
				if(!m_LaserData.m_LaserBlock[i].m_This.activeSelf)
				{
					m_LaserData.m_LaserBlock[i].m_This.SetActive(true);
				}
			}
			else {
				if(m_LaserData.m_LaserBlock[i].m_This.activeSelf)
				{
					m_LaserData.m_LaserBlock[i].m_This.SetActive(false);
				}
			}
		}
		
		m_CollisionOther = other;
		
		SetHeadPos();
	}
	
	public void OnCollisionEnemyStay(int id, Collider2D other)
	{
		m_bCollision = true;
		m_nCollisionLaserID = id;
		
		for(int i=0;i<m_LaserData.m_LaserBlock.Length;++i)
		{
			if(i <= m_nCollisionLaserID)
			{
				if(!m_LaserData.m_LaserBlock[i].m_This.activeSelf)
				{
					m_LaserData.m_LaserBlock[i].m_This.SetActive(true);
				}
			}
			else {
				if(m_LaserData.m_LaserBlock[i].m_This.activeSelf)
				{
					m_LaserData.m_LaserBlock[i].m_This.SetActive(false);
				}
			}
		}
		
		m_CollisionOther = other;
		
		SetHeadPos();
	}
	
	/// <summary>
	/// m_nCollisionLaserID keeps the hit index, so growth continues from that block rather than
	/// from 0.
	/// </summary>
	public void OnCollisionEnemyExit(int id)
	{
		m_bCollision = false;
		m_CollisionOther = null;
	}
}
