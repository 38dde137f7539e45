/*
 * Attaches itself to one of the registered object_st3_dansou instances, chosen by the low four
 * bits of m_nPostData, and completes its death steps as soon as health drops below zero.
 */
using UnityEngine;

public class object_st3_jigumosu : CEnemyBase	// じぐも糸
{

	void Start()
	{		
		InitEnemy( -2, 0 );
		
		// Value 2 links to slot 0 and value 3 to slot 1, which also sets m_bAppearMaxPower; any
		// other value stays unattached. The chosen slot must already be filled by that object's
		// Start.
		if( ( m_nPostData & 0x0000000f ) == 2 )
		{
			m_Transform.parent = object_st3_dansou.g_DansouList[ 0 ].m_SpriteTransform;
			tk2dSprite	objParent;
			
			objParent = object_st3_dansou.g_DansouList[ 0 ].m_SpriteTransform.GetComponent<tk2dSprite>();
			for( int ii = 0; ii < m_SpriteList.Length; ii++ )
			{
				// Places all sprites just below the parent in sorting order: with 3 sprites and a
				// parent order of 10 they get 6, 7 and 8.
				m_SpriteList[ ii ].SortingOrder = objParent.SortingOrder - m_SpriteList.Length - 1 + ii;
			}
			// Shifts X by the distance that slot has slid so far.
			m_Transform.position = new Vector3( m_Transform.position.x + object_st3_dansou.g_DansouDistanceList[ 0 ] - 0.15f, m_Transform.position.y + 0.18f, 0f );
		}
		else if( ( m_nPostData & 0x0000000f ) == 3 )
		{
			m_Transform.parent = object_st3_dansou.g_DansouList[ 1 ].m_SpriteTransform;
			tk2dSprite	objParent;
			
			m_bAppearMaxPower = true;
			objParent = object_st3_dansou.g_DansouList[ 1 ].m_SpriteTransform.GetComponent<tk2dSprite>();
			for( int ii = 0; ii < m_SpriteList.Length; ii++ )
			{
				m_SpriteList[ ii ].SortingOrder = objParent.SortingOrder - m_SpriteList.Length - 1 + ii;
			}
			m_Transform.position = new Vector3( m_Transform.position.x + object_st3_dansou.g_DansouDistanceList[ 1 ], m_Transform.position.y + 0.2f, 0f );
		}
	}
	
	
	// ダメージ受信
	public override void OnDamaged( int nDamage, CFighter.PLAYER_TYPE playerType )
	{
		m_nHealth -= nDamage;
		// Health of exactly 0 survives; m_bDie ensures the death steps run only once even if
		// damage keeps arriving.
		if( m_bDie == false && m_nHealth < 0 )
		{
			m_bDie = true;
			GetComponent<Collider2D>().enabled = false;
			m_EnemyInfoList[0].m_Sprite.SetSprite( "bg3s12_01" );
			m_EnemyInfoList[1].m_thisGameObject.SetActive( false );
			EnemyDie( playerType );
		}
	}
};
