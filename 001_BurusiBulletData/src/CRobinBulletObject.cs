/*
 * A pooled shot that flies in a straight line, speeding up each frame, until it leaves the play
 * area or hits an enemy. On a hit it sends damage, activates a collision effect taken from its
 * collision pool and returns itself to its own pool.
 */
using UnityEngine;

public class CRobinBulletObject : CObject
{
	public CObjectPool	m_CollisionObjectPool;

	public int			m_nDamage;
	public CFighter		m_Fighter;

	private float		m_fSpeed;
	private float		m_fVelocity;

	/// <summary>
	/// Set on a hit so Update stops moving and pushing the bullet; OnEnable clears it for the next
	/// reuse.
	/// </summary>
	private bool		m_bTrigger;
	private Vector3 	m_VectorDirection = Vector3.zero;
	



	// =========================================================================
	// static
	// =========================================================================
	
	private const string	g_strEnemyTag = "enemy";
	private const string	g_strEnemyFlyTag = "enemyFly";
	private const string	g_strFighterBulletTag = "fighterBullet";

	
	
	void Start()
	{
		m_This.tag = g_strFighterBulletTag;
	}
	
	
	void OnEnable()
	{
		m_bTrigger = false;
	}
	
	
	
	
    private static Vector3 temp	              = Vector3.zero;
	
	void Update()
	{
		if(!m_bTrigger&&0<Time.timeScale)
		{

			// Speed grows by three times m_fVelocity each frame, not scaled by deltaTime. With
			// speed 3.0 and velocity 0.2 the first frame moves 0.03 × 3.6 = 0.108 and the next
			// 0.03 × 4.2 = 0.126.
			m_fSpeed+=m_fVelocity*3.0f;
			MoveDirect(0.03f*m_fSpeed);
			
			
			
			// Check for erase
			if(m_Transform.position.x<-3.5f||3.5f<m_Transform.position.x||5.0f<m_Transform.position.y||m_Transform.position.y <-6.0f)
			{
				m_ObjectPool.Push(this);
			}
		}
	}






    void MoveDirect(float fSpeed)
	{
	    temp.x = m_Transform.position.x + m_VectorDirection.x*fSpeed;
		temp.y = m_Transform.position.y + m_VectorDirection.y*fSpeed;
		
		m_Transform.position = temp;
	}




	
	public void Init(float nAngle,float fSpeed,float fVelocity, CObjectPool collisionObjectPool)
	{
		
	
		m_fSpeed	 = fSpeed;
		m_fVelocity  = fVelocity;
		m_CollisionObjectPool = collisionObjectPool;
		
		// Angles from -360 upward wrap into 0 to 359 (for example -30 gives 330). The direction is
		// that table rotation applied to Vector3.up.
		m_Transform.rotation = CUtil.m_EulerTable[(int)(360.0f+nAngle)%360%CUtil.m_EulerTable.Length];
		m_VectorDirection = CUtil.m_EulerTable[(int)(360.0f+nAngle)%360%CUtil.m_EulerTable.Length] * Vector3.up;
		m_VectorDirection = m_VectorDirection.normalized;

	
	}














	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.CompareTag(g_strEnemyTag)||other.CompareTag(g_strEnemyFlyTag))
		{
            CGameSystem.Instance.m_Fighter1P.PlayDamagedAudio(0);
			CUtil.SendDamage(other,m_nDamage,m_Fighter.m_PlayerType);

		
			m_bTrigger = true;

			
			CObject collisionEffect = m_CollisionObjectPool.Pop();
			if(collisionEffect!=null)
			{
				// Placed before activation so the effect appears where the bullet hit; a null from
				// Pop means no effect is shown.
				collisionEffect.m_Transform.position = m_Transform.position;
				collisionEffect.m_Transform.rotation = m_Transform.rotation;
				collisionEffect.m_This.SetActive(true);			
			}
			
			
			m_ObjectPool.Push(this);
			
		}
	}
	














}
