/*
 * One laser segment. Init names it by index, picks its sprite frame, raises its sorting order and
 * stacks it above the given position. Its trigger callbacks report enemy contact to the owning
 * control object and send damage for that object's fighter.
 */
using UnityEngine;

public class CKioLaserObject : MonoBehaviour
{
	// =========================================================================
	// static
	// =========================================================================
	
	private const string	g_strEnemyTag = "enemy";
	private const string	g_strEnemyFlyTag = "enemyFly";
	private const string	g_strFighterBulletTag = "fighterBullet";
	private const string g_strOnDamagedTag = "OnDamaged";


	/// <summary>
	/// Owning control object; it must be set before any trigger fires, because every callback reads
	/// it and its m_Fighter.
	/// </summary>
	public CKioLaserControlObject	m_LaserCtrl;
	
	public tk2dSprite				m_Sprite;
	
	public GameObject				m_This;
	public Transform				m_Transform;

	public int						m_nID;
	public int						m_nSpriteID;
	public int						m_nSpriteLength;
	public string					m_spriteTag;

	public int						m_nDamage;




	public void Init(int nID,float fPositionX,float fPositionY)
	{
		m_Transform = transform;
		m_This		= gameObject;
		
		if(m_Sprite==null)
		{
			m_Sprite = this.GetComponent<tk2dSprite>();
		}
		
		m_nID=nID;
		m_This.name = m_nID+"";

		// The frame cycles with the index: with m_nSpriteLength 4, IDs 0 to 7 pick suffixes
		// 0,1,2,3,0,1,2,3. A length of 0 throws on the modulo.
		m_Sprite.SetSprite(m_spriteTag+m_nID%m_nSpriteLength);
		m_nSpriteID = m_Sprite.spriteId;

		tk2dSprite[] sprites = this.GetComponentsInChildren<tk2dSprite>();
		for(int i=0; i<sprites.Length; i++)
		{
			// Adding the index to every child sprite's order draws later segments over earlier
			// ones.
			sprites[i].SortingOrder += m_nID;
		}

		
		// Segment nID sits nID untrimmed sprite heights above fPositionY, so segments form a
		// continuous column. For example, height 0.5 and ID 3 give an offset of +1.5.
		m_Transform.position = new Vector3(fPositionX,fPositionY+(m_Sprite.GetUntrimmedBounds().size.y*nID),0.0f);
	}
	


	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.CompareTag(g_strEnemyTag)||other.CompareTag(g_strEnemyFlyTag))
		{
			// =====================================================================
			// Send Enemy Info
			// =====================================================================
			m_LaserCtrl.OnCollisionEnemyEnter(m_nID,other);

			// =====================================================================
			// Send Damage
			// =====================================================================
			CUtil.SendDamage(other,m_nDamage,m_LaserCtrl.m_Fighter.m_PlayerType);
		}
	}






	/// <summary>
	/// Damage is sent on every stay callback as well as on enter, so an enemy inside the beam is
	/// hit on each physics step it overlaps, not once.
	/// </summary>
	void OnTriggerStay2D(Collider2D other)
	{

		if(other.CompareTag(g_strEnemyTag)||other.CompareTag(g_strEnemyFlyTag))
		{
			// =====================================================================
			// Send Enemy Info
			// =====================================================================
			m_LaserCtrl.OnCollisionEnemyStay(m_nID,other);


			// =====================================================================
			// Send Damage
			// =====================================================================
			CUtil.SendDamage(other,m_nDamage,m_LaserCtrl.m_Fighter.m_PlayerType);
		}
	}





	void OnTriggerExit2D (Collider2D other)
	{

		m_LaserCtrl.OnCollisionEnemyExit(m_nID);

	}
}
