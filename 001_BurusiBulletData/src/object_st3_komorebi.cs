/*
 * Pulses part 0's alpha between 0.1 and 0.45 at 0.1 per second, so each direction takes 3.5 s;
 * Start detaches the object from its parent.
 */
using UnityEngine;

public class object_st3_komorebi : CEnemyBase	// こもれび
{
	
	Color m_alpha = new Color( 1f, 1f, 1f, 1.0f );
	private int dir = 1;

	
	/**
	 * 初期化
	 */
	void Start()
	{
		InitEnemy( false, 50, 0 );
		m_Transform.parent = null;
	}
	
	
	/**
	 * 更新
	 */
	void Update()
	{
		m_alpha.a += ( dir * Time.deltaTime * 0.1f );
		if( 0.45f <= m_alpha.a )
		{
			dir = -1;
			m_alpha.a = 0.45f;
		}
		else if( m_alpha.a <= 0.1f )
		{
			dir = 1;
			m_alpha.a = 0.1f;
		}

		m_EnemyInfoList[0].m_Sprite.color = m_alpha;
	}
};
