/*
 * Grows and animates a laser beam made of stacked blocks and cuts it at the first enemy it
 * touches. CBurusiLaserControlObject extends the beam by one block per frame until a hit or a
 * block limit, scrolls sprite IDs along the blocks, and keeps the collision effect at the current
 * tip. Each CBurusiLaserObject block reports its trigger events to the controller with its ID,
 * which cuts the beam at that block, and sends damage to the enemy itself. The controller's Init
 * must run before the blocks' Init, because the blocks read its transform.
 */
using UnityEngine;

public class CBurusiLaserControlObject : MonoBehaviour 
{
	public CFighter					m_Fighter;
	public Transform				m_Transform;
	public GameObject				m_This;
	public BurusiBulletData.CBurusiLaser
									m_LaserData;
	public bool						m_bCollision = false;
	public int						m_nCollisionLaserID = 0;
	public Collider2D				m_CollisionOther = null;

	private int						m_nLaserIndex = 0;

	public void Init()
	{
		m_This = gameObject;
		m_Transform = transform;
	}

	void OnEnable()
	{
		// Every enable restarts growth at block 0 and hides all existing blocks, so a reactivated
		// beam grows again instead of appearing at full length.
		m_bCollision = false;
		m_nCollisionLaserID = 0;
	
		if(m_LaserData != null)
		{
			for(int i=0; i<m_LaserData.m_LaserBlock.Length; ++i)
			{
				if(m_LaserData.m_LaserBlock[i] != null)
					m_LaserData.m_LaserBlock[i].m_This.SetActive(false);
			}
		}
	}

	void Update()
	{
		// Nothing happens while time is paused, which freezes both the growth and the sprite
		// scroll.
		if(Time.deltaTime == 0.0f)
			return;
			
		SetSprite();
	
		if(CGameSystem.Instance.IsUI == true)
		{
			// While the UI flag is set, the beam grows to at most three blocks (IDs 0 to 2).
			// Otherwise it stops one short of the array length; for example, a 10-block array
			// grows through blocks 0 to 8. Blocks are created the first time they are reached.
			if(m_bCollision == false && m_nCollisionLaserID < 3)
			{
				if(m_LaserData.m_LaserBlock[m_nCollisionLaserID] == null)
					m_LaserData.CreateBlock(m_nCollisionLaserID);
					
				if(m_LaserData.m_LaserBlock[m_nCollisionLaserID].m_This.activeSelf == false)
					m_LaserData.m_LaserBlock[m_nCollisionLaserID].m_This.SetActive(true);
				
				SetHeadPos();
				
				m_nCollisionLaserID += 1;
			}
		}
		else
		{
			if(m_bCollision == false && m_nCollisionLaserID < m_LaserData.m_LaserBlock.Length - 1)
			{
				if(m_LaserData.m_LaserBlock[m_nCollisionLaserID] == null)
					m_LaserData.CreateBlock(m_nCollisionLaserID);
					
				if(m_LaserData.m_LaserBlock[m_nCollisionLaserID].m_This.activeSelf == false)
					m_LaserData.m_LaserBlock[m_nCollisionLaserID].m_This.SetActive(true);
				
				SetHeadPos();
				
				m_nCollisionLaserID += 1;
			}
		}
		
		// Clears the hit when the stored collider is gone, disabled or inactive, so the beam
		// resumes growing on the next frame from the block where it was cut.
		if(m_CollisionOther == null || m_CollisionOther.GetComponent<Collider2D>().enabled == false || m_CollisionOther.gameObject.activeSelf == false || 
		   m_CollisionOther.GetComponent<Collider2D>() == null || !m_CollisionOther.GetComponent<Collider2D>())
		{
			m_bCollision = false;
			m_CollisionOther = null;
		}
	}

	private void SetHeadPos()
	{
		// Moves the collision effect onto the block at the current growth index, which is the tip
		// of the beam.
		m_LaserData.m_CollisionEffectData.m_CollisionEffect.transform.position = m_LaserData.m_LaserBlock[m_nCollisionLaserID].m_Transform.position;
	}
	
	private void SetSprite()
	{	
		// Block i takes the sprite ID stored by block (index + i) mod length, and the index drops
		// by one each frame and wraps around, so the pattern shifts by one block per frame. For
		// example, with 4 blocks and index 0, block 1 shows its own sprite; on the next frame the
		// index is 3 and block 1 shows block 0's sprite.
		for(int i=0; i<m_LaserData.m_LaserBlock.Length; ++i)
		{
			if(m_LaserData.m_LaserBlock[i] != null)
			{
		    	if(m_LaserData.m_LaserBlock[(m_nLaserIndex + i) % m_LaserData.m_LaserBlock.Length] != null)
			    	m_LaserData.m_LaserBlock[i].m_Sprite.SetSprite(m_LaserData.m_LaserBlock[(m_nLaserIndex + i) % m_LaserData.m_LaserBlock.Length].m_nSpriteID);
			}	
		}
	
		m_nLaserIndex -= 1;
	    if(m_nLaserIndex < 0)
	    	m_nLaserIndex = m_LaserData.m_LaserBlock.Length - 1;
	}
	
	public void OnCollisionEnemyEnter(int id, Collider2D other)
	{
		m_bCollision = true;
		m_nCollisionLaserID = id;
	
		for(int i=0; i<m_LaserData.m_LaserBlock.Length; ++i)
		{
			// Blocks up to the hit ID are created if missing and shown, and later blocks are
			// hidden, so the beam ends at the block that touched the enemy.
			if(i <= m_nCollisionLaserID)
			{
				if(m_LaserData.m_LaserBlock[i] == null)
					m_LaserData.CreateBlock(i);
					
				if(m_LaserData.m_LaserBlock[i].m_This.activeSelf == false)
					m_LaserData.m_LaserBlock[i].m_This.SetActive(true);
			}
		    else if(m_LaserData.m_LaserBlock[i] != null && m_LaserData.m_LaserBlock[i].m_This.activeSelf == true)
			    m_LaserData.m_LaserBlock[i].m_This.SetActive(false);				
		}
		
		m_CollisionOther = other;
		
		SetHeadPos();
	}
	
	public void OnCollisionEnemyStay(int id, Collider2D other)
	{
		m_bCollision = true;
		m_nCollisionLaserID = id;
	
		for(int i=0; i<m_LaserData.m_LaserBlock.Length; ++i)
		{
			// Same cut as on enter, repeated on every stay callback so the beam's end follows the
			// enemy as it moves.
			if(i <= m_nCollisionLaserID)
			{
				if(m_LaserData.m_LaserBlock[i] == null)
					m_LaserData.CreateBlock(i);
					
				if(m_LaserData.m_LaserBlock[i].m_This.activeSelf == false)
					m_LaserData.m_LaserBlock[i].m_This.SetActive(true);
			}
		    else if(m_LaserData.m_LaserBlock[i] != null && m_LaserData.m_LaserBlock[i].m_This.activeSelf == true)
			    m_LaserData.m_LaserBlock[i].m_This.SetActive(false);				
		}
		
		m_CollisionOther = other;
		
		SetHeadPos();
	}
	
	public void OnCollisionEnemyExit(int id)
	{
		// Only the hit state is cleared; the visible length stays, and Update grows the beam again
		// from the last hit ID.
		m_bCollision = false;
		
		m_CollisionOther = null;
	}
}

public class CBurusiLaserObject : MonoBehaviour 
{
	private const string g_strEnemyTag = "enemy";
	private static string g_strEnemyFlyTag = "enemyFly";
	private const string g_strFighterBulletTag = "fighterBullet";
	private const string g_strOnDamagedTag = "OnDamaged";
	private static string g_spriteTag = "burusi_laser03_0";
		
	public CBurusiLaserControlObject
									m_LaserCtrl;
	public tk2dSprite				m_Sprite;
	public GameObject				m_This;
	public Transform				m_Transform;
	public int						m_nID;
	public int						m_nSpriteID;
	public int						m_nDamage;
	
	public void Init(int nID, float fPositionX, float fPositionY)
	{
		m_Transform = transform;
		m_This = gameObject;
		m_Sprite = GetComponent<tk2dSprite>();

		m_nID = nID;
		m_This.name = m_nID + string.Empty;
		
		// Sprite names cycle through nine suffixes, 0 to 8, by ID; for example, ID 10 uses suffix
		// 1. The resolved sprite ID is stored so SetSprite can copy it to other blocks.
		m_Sprite.SetSprite(g_spriteTag + (m_nID%9));
		m_nSpriteID = m_Sprite.spriteId;
		
		// Blocks are stacked along y from the controller, one untrimmed sprite height apart, so
		// block n sits n heights above it.
		m_Transform.position = m_LaserCtrl.m_Transform.position + new Vector3(0.0f, m_Sprite.GetUntrimmedBounds().size.y * nID, 0.0f);
	}
	
	void OnTriggerEnter2D(Collider2D other) 
	{
		if(other.CompareTag(g_strEnemyTag) || other.CompareTag(g_strEnemyFlyTag))
		{
			m_LaserCtrl.OnCollisionEnemyEnter(m_nID, other);
			int DAM = m_nDamage;
            if (m_LaserCtrl.m_Fighter.m_Character.m_bIncreaseDamage)
            {
                // m_nIncreaseDamage acts as a percentage bonus and the result is truncated to int;
                // for example, 100 damage with a value of 25 becomes 125.
                DAM += (int)((float)DAM * m_LaserCtrl.m_Fighter.m_Character.m_nIncreaseDamage * 0.01f);
            }
			CUtil.SendDamage(other, DAM, m_LaserCtrl.m_Fighter.m_PlayerType);
        }
	}
	
	void OnTriggerStay2D(Collider2D other) 
	{
		// Damage is sent on every stay callback as well as on enter, so an enemy inside the beam
		// takes damage repeatedly.
		if(other.CompareTag(g_strEnemyTag) || other.CompareTag(g_strEnemyFlyTag))
		{
			m_LaserCtrl.OnCollisionEnemyStay(m_nID, other);
			int DAM = m_nDamage;
            if (m_LaserCtrl.m_Fighter.m_Character.m_bIncreaseDamage)
            {
                DAM += (int)((float)DAM * m_LaserCtrl.m_Fighter.m_Character.m_nIncreaseDamage * 0.01f);
            }
			CUtil.SendDamage(other, DAM, m_LaserCtrl.m_Fighter.m_PlayerType);
        }
	}
	
	void OnTriggerExit2D(Collider2D other) 
	{
		// Called for any collider that leaves, not only enemies, and clears the controller's hit
		// state.
		m_LaserCtrl.OnCollisionEnemyExit(m_nID);
	}
}
