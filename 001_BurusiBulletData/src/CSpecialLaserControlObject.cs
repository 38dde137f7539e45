/*
 * Grows a special laser by one block per frame, scrolls the block sprites and cuts the laser short
 * at the first block touching an enemy. Blocks report trigger enter, stay and exit through the
 * OnCollisionEnemy methods. Those methods set m_bCollision and the hit block index, which Update
 * and SetHeadPos share. While there is no hit, Update shows the block at m_nCollisionLaserID,
 * moves the collision effect to that block's top and advances the index.
 */
using UnityEngine;

using SpecialBulletData;

public class CSpecialLaserControlObject : MonoBehaviour
{
	public CFighter m_Fighter;

	// 트랜스폼.
	public Transform m_Transform;

	// 게임 오브젝트.
	public GameObject m_This;

	// 스페셜 레이저 데이터.
	public CSpecialLaser m_LaserData;

	// 충돌 상태.
	public bool m_bCollision;
	// 충돌 적 ID.
	public int m_nCollisionLaserID;
	//충돌한 충돌자
	public Collider2D m_CollisionOther = null;

	/// <summary>
	/// Each activation restarts the laser from block 0 with every block hidden. m_LaserData is null
	/// until the data object assigns it, which is why it is checked here.
	/// </summary>
	private void OnEnable()
	{
		m_bCollision = false;
		m_nCollisionLaserID = 0;

		if (m_LaserData != null)
			for (int i = 0; i < m_LaserData.m_LaserBlock.Length; ++i)
				m_LaserData.m_LaserBlock[i].m_This.SetActive(false);
	}

	Vector2 m_vecTemp = new Vector2();
	// 레이저 오브젝트 초기화.
	public void Init()
	{
		m_This = gameObject;
		m_Transform = transform;
	}
	
	int m_nLaserIndex = 0;
	int m_nSpriteCheck = 0;

	// Update is called once per frame
	void Update()
	{
		// 시간이 흐르지 않을 때.
		if( Time.deltaTime == 0.0f )
			return;

		if( m_nSpriteCheck == 0 )
			SetSprite();

		// The counter cycles 0, 1, 2, so SetSprite runs on every third frame.
		m_nSpriteCheck++;
		m_nSpriteCheck %= 3;

		if( CGameSystem.Instance.IsUI)
		{
			// In UI mode, growth stops after blocks 0 to 3. Otherwise it covers indices 0 to
			// Length-2, for example 0 to 30 with 32 blocks.
			if (false == m_bCollision && m_nCollisionLaserID < 4)
			{
				if (m_LaserData.m_LaserBlock[m_nCollisionLaserID].m_This.activeSelf == false)
					m_LaserData.m_LaserBlock[m_nCollisionLaserID].m_This.SetActive(true);

				SetHeadPos();

				m_nCollisionLaserID++;
			}
		}
		else
		{
			if( false == m_bCollision && m_nCollisionLaserID < m_LaserData.m_LaserBlock.Length - 1 )
			{
				if( m_LaserData.m_LaserBlock[m_nCollisionLaserID].m_This.activeSelf == false )
					m_LaserData.m_LaserBlock[m_nCollisionLaserID].m_This.SetActive( true );

				SetHeadPos();

				m_nCollisionLaserID++;
			}
		}

		// Drops the hit when the stored collider is gone, disabled or on an inactive object, so
		// growth resumes from the hit index.
		if( null == m_CollisionOther || false ==m_CollisionOther.GetComponent <Collider2D>().enabled || false == m_CollisionOther.gameObject.activeSelf || null == m_CollisionOther.GetComponent<Collider2D>() || false == m_CollisionOther.GetComponent<Collider2D>() )
		{
			m_bCollision = false;
			m_CollisionOther = null;
		}
	}


	//레이저 첫번째 오브젝트 위치 이동 
	//스프라이트의 rendering center를 0으로 놓기떄문에 Vector3.up만큼 올려줘야 한다 
	void SetHeadPos()
	{
		m_vecTemp = m_LaserData.m_LaserBlock[m_nCollisionLaserID].m_Transform.position;

		// y값을 레이저 스프라이트의 1/2 만큼 증가.
		m_vecTemp.y += m_LaserData.m_LaserBlock[m_nCollisionLaserID].m_Sprite.GetBounds().size.y / 2;

		// m_vecTemp is a Vector2, so the effect's z becomes 0 when it is assigned.
		m_LaserData.m_CollisionEffectData.m_CollisionEffect.transform.position = m_vecTemp;
	}

	void SetSprite()
	{
		for( int i = 0; i < m_LaserData.m_LaserBlock.Length; i++ )
		{
			// Each call shifts the pattern by one block. With 32 blocks and m_nLaserIndex at 31,
			// block 0 takes block 31's sprite and block 1 takes block 0's, so the pattern moves up
			// the laser.
			int nSpriteIndex = ( m_nLaserIndex + i ) % m_LaserData.m_LaserBlock.Length;
			m_LaserData.m_LaserBlock[i].m_Sprite.SetSprite( m_LaserData.m_LaserBlock[nSpriteIndex].m_nSpriteID );
		}

		m_nLaserIndex--;
		if( m_nLaserIndex < 0 )
			m_nLaserIndex = m_LaserData.m_LaserBlock.Length - 1;
	}

	public void OnCollisionEnemyEnter( int id ,Collider2D other)
	{
		m_bCollision = true;
		m_nCollisionLaserID = id;

		// Blocks up to the hit index are shown and every block beyond it is hidden, so the laser
		// ends at the hit block.
		for( int i = 0; i < m_LaserData.m_LaserBlock.Length; ++i )
		{
			if( i <= m_nCollisionLaserID )
			{
				if( m_LaserData.m_LaserBlock[i].m_This.activeSelf == false )
					m_LaserData.m_LaserBlock[i].m_This.SetActive( true );
			}
			else
			{
				if( m_LaserData.m_LaserBlock[i].m_This.activeSelf == true )
					m_LaserData.m_LaserBlock[i].m_This.SetActive( false );
			}
		}

		m_CollisionOther = other;
		SetHeadPos();
	}

	/// <summary>
	/// Repeats the Enter handling on each physics step while the enemy stays, keeping the cut at
	/// the most recently reported block.
	/// </summary>
	public void OnCollisionEnemyStay( int id ,Collider2D other)
	{
		m_bCollision = true;
		m_nCollisionLaserID = id;

		for( int i = 0; i < m_LaserData.m_LaserBlock.Length; ++i )
		{
			if( i <= m_nCollisionLaserID )
			{
				if( m_LaserData.m_LaserBlock[i].m_This.activeSelf == false )
					m_LaserData.m_LaserBlock[i].m_This.SetActive( true );
			}
			else
			{
				if( m_LaserData.m_LaserBlock[i].m_This.activeSelf == true )
					m_LaserData.m_LaserBlock[i].m_This.SetActive( false );
			}
		}

		m_CollisionOther = other;
		SetHeadPos();
	}

	public void OnCollisionEnemyExit( int id )
	{
		// Only clears the hit. Update then grows the laser again from the last hit index.
		m_bCollision = false;
		m_CollisionOther = null;
	}
}
