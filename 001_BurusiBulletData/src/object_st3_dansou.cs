/*
 * Slides part 0 toward m_fDestPosX at 3 units per second. It publishes the instance and its signed
 * travelled distance in static three-slot tables, which other objects read to follow it.
 */
using UnityEngine;

public class object_st3_dansou : CEnemyBase	// かだん
{
	
	public static float[]				g_DansouDistanceList = new float[ 3 ];
	public static object_st3_dansou[] 	g_DansouList = new object_st3_dansou[ 3 ];


	public float 			m_fDestPosX;
	public int				m_nDansouID;
	public Transform		m_SpriteTransform;
	
	
	void Start()
	{
		InitEnemy();
		m_fDestroyPosTop	= 10.0f;
		m_fDestroyPos		= -10.0f;
		// m_nDansouID must be 0 to 2; a later instance with the same ID overwrites the slot.
		g_DansouDistanceList[ m_nDansouID ]	= 0.0f;
		g_DansouList[ m_nDansouID ]			= this;
	}


	protected override void SetAniSprite( int nDirection )
	{
		// The 0.07 dead zone stops movement near the target instead of stepping back and forth
		// across it.
		if( 0.07f < Mathf.Abs( m_EnemyInfoList[ 0 ].m_Transform.position.x - m_fDestPosX ) )
		{
			float	fMoveDelta = Time.deltaTime * 3f;
			if( m_EnemyInfoList[ 0 ].m_Transform.position.x < m_fDestPosX )
			{
				g_DansouDistanceList[ m_nDansouID ] += fMoveDelta;
				m_EnemyInfoList[ 0 ].m_Transform.Translate( fMoveDelta, 0, 0 );
			}
			else
			{
				g_DansouDistanceList[ m_nDansouID ] += -fMoveDelta;
				m_EnemyInfoList[ 0 ].m_Transform.Translate( -fMoveDelta, 0, 0 );
			}
		}
	}
	
	
	private void OnDestroy()
	{
		// Empties the slot and its distance so the tables no longer point at this object.
		g_DansouList[ m_nDansouID ]			= null;
		g_DansouDistanceList[ m_nDansouID ]	= 0.0f;
	}
}
