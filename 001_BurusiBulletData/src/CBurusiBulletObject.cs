/*
 * Moves a player bullet each frame along its fired angle, with a speed that grows by three times
 * its velocity on every frame. When the bullet leaves the play area it returns to its pool. On
 * touching an enemy it sends damage, shows a pooled collision effect and returns itself to its
 * pool.
 */
using UnityEngine;

public class CBurusiBulletObject : CObject
{
	private static string g_strEnemyFlyTag = "enemyFly";
	private static string g_strEnemyTag = "enemy";
	private static string g_strFighterBulletTag = "fighterBullet";

	public CObjectPool m_CollisionObjectPool;

	public int m_nDamage;

	public CFighter m_Fighter;

	void Start()
    {
        m_This.tag = g_strFighterBulletTag;
    }

    private float m_fSpeed = 0.0f;
    private float m_fVelocity = 0.0f;

    Vector3 m_VectorDirection = Vector3.zero;
	/// <summary>
	/// This vector is shared by every bullet. Its z is never written, so each move sets the
	/// bullet's z to 0.
	/// </summary>
	static Vector3 temp = Vector3.zero;
	
	/// <summary>
	/// Set on a hit so that Update stops moving the bullet. OnEnable clears it when the pooled
	/// bullet is reused.
	/// </summary>
	bool m_bTrigger;

    void OnEnable()
    {
        m_bTrigger = false;
    }
	void Update() 
    {
        if( m_bTrigger == false && Time.timeScale > 0 )
        {
            m_fSpeed += m_fVelocity * 3f;
            // Distance is per frame and not scaled by deltaTime. Time.timeScale only halts
            // movement when it is 0 or less.
            MoveDirect( 0.03f * m_fSpeed );

            // The upper limit is 3.5 while CGameSystem.Instance.IsUI is true and 5.0 otherwise.
            if( m_Transform.position.x < -3.5f || m_Transform.position.x > 3.5f || m_Transform.position.y > ( CGameSystem.Instance.IsUI ? 3.5f : 5.0f ) || m_Transform.position.y < -6.0f )
                m_ObjectPool.Push( this );
        }  
	}

    void MoveDirect(float fSpeed)
    {
        temp.x = m_Transform.position.x + m_VectorDirection.x * fSpeed;
        temp.y = m_Transform.position.y + m_VectorDirection.y * fSpeed;
        m_Transform.position = temp;
    }

    public void Init( float nAngle, float fSpeed, float fVelocity, CObjectPool collisionObjectPool)
    {
        m_fSpeed = fSpeed;
		m_fVelocity = fVelocity;
		m_CollisionObjectPool = collisionObjectPool;

        // The angle is wrapped before indexing the table: -90 gives 270 % 360 = 270, and 450 gives
        // 810 % 360 = 90.
        m_Transform.rotation = CUtil.m_EulerTable[(int)(360f + nAngle) % 360 % CUtil.m_EulerTable.Length];
        m_VectorDirection = CUtil.m_EulerTable[(int)(360f + nAngle) % 360 % CUtil.m_EulerTable.Length] * Vector3.up;
        m_VectorDirection = m_VectorDirection.normalized;
    }
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag(g_strEnemyTag) || other.CompareTag(g_strEnemyFlyTag))
		{
			CGameSystem.Instance.m_Fighter1P.PlayDamagedAudio(0);

			int nDamage = m_nDamage;

			// The bonus is a percentage: damage 100 with m_nIncreaseDamage 20 gives 100 +
			// (int)(100 * 20 * 0.01) = 120.
			if( m_Fighter.m_Character.m_bIncreaseDamage )
				nDamage += (int)( nDamage * m_Fighter.m_Character.m_nIncreaseDamage * 0.01f );

			CUtil.SendDamage( other, nDamage, m_Fighter.m_PlayerType );
			
			m_bTrigger = true;
			
			CObject collision = m_CollisionObjectPool.Pop();
			
			// If Pop returns null, the bullet is still returned to its pool, just without an
			// effect.
			if( collision != null )
			{
				collision.m_Transform.position = m_Transform.position;
				collision.m_Transform.rotation = m_Transform.rotation;
				collision.m_This.SetActive( true );
			}
			
			m_ObjectPool.Push( this );
		}
	}
}
