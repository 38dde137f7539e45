/*
 * Runs a gimmick in three chained coroutines. Start hides both lights and begins polling. Once
 * this object is below y = 2 and a player exists, the lights fade in and both parts start
 * animating. After that, copies of m_PrefabGA are spawned at random positions for about 2.4 s, at
 * a rate set by the stage level.
 */
using UnityEngine;
using System.Collections;

public class object_st3_musiyoke : CEnemyBase	// むしよけ
{

	public GameObject 			m_PrefabGA = null;
	public tk2dSprite[]			m_Light;

	private Vector3 			m_GaPos = Vector3.zero;
	private Color   			m_Alpha;
	private float[]				m_defaultAlpha = new float[2];


	/**
	 * 初期化
	 */
	void Start()
	{		
		InitEnemy( false, 60, 0 );
		
		m_Light[0].gameObject.SetActive( true );
		m_Light[1].gameObject.SetActive( true );
		
		// Each light's authored alpha is kept as its fade-in target before it is zeroed.
		m_defaultAlpha[0] = m_Light[0].color.a;
		m_defaultAlpha[1] = m_Light[1].color.a;
		
		m_Alpha = m_Light[0].color;
		m_Alpha.a = 0.0f;
		m_Light[0].color = m_Alpha;

		m_Alpha = m_Light[1].color;
		m_Alpha.a = 0.0f;
		m_Light[1].color = m_Alpha;
		
		StartCoroutine( MusiyokeImpl() );
	}
	
	
	/**
	 * 蚊取線香ギミックの実行
	 */
	private IEnumerator MusiyokeImpl()
	{
		bool	bRun = true;
		
		while( true )
		{
			yield return new WaitForSeconds( 0.05f );
			// bRun lets the light sequence start only once, although polling continues every 0.05
			// s for the object's whole lifetime.
			if( bRun && ( m_Player != null )  && ( m_Transform != null ) )
			{
				if( m_Transform.position.y < 2f )										// 近くに来た？
				{
					bRun = false;
					StartCoroutine( LightImpl() );
				}
			}
		}
	}
	
	
	/**
	 * 光の処理
	 */
    private IEnumerator LightImpl()
    {
        // 待ち
        yield return new WaitForSeconds( 0.5f );
        
        
        // 光の拡大
		for( int ii = 0; ii < 24; ii++ )
		{
			m_Alpha = m_Light[0].color;
			// Fades in over 24 steps of 1/24 s; the last step reaches 23/24 of the stored alpha.
			m_Alpha.a = ( m_defaultAlpha[0] / 24f * ii ) ;
			m_Light[0].color = m_Alpha;

			m_Alpha = m_Light[1].color;
			m_Alpha.a = ( m_defaultAlpha[1] / 24f * ii ) ;
			m_Light[1].color = m_Alpha;
	        yield return new WaitForSeconds( 0.04166666666f );
		}

        // Both parts must carry a tk2dSpriteAnimator.
        m_EnemyInfoList[0].m_thisGameObject.GetComponent<tk2dSpriteAnimator>().Play();
        m_EnemyInfoList[1].m_thisGameObject.GetComponent<tk2dSpriteAnimator>().Play();
        StartCoroutine( GaImpl() );
    }
    
    
    /**
     * やぶか発生
     */
    private IEnumerator GaImpl()
    {
        // 待ち
        yield return new WaitForSeconds( 0.5f );

        // Runs 24 ticks at 0.1 s each, about 2.4 s of spawning after the 0.5 s wait.
        for( int ii = 0; ii < 24; ii++ )
		{
	        yield return new WaitForSeconds( 0.1f );
	        GameObject	ga;
	        // Entry 298 of the ground's list is shared through CGameSystem and is never reset
	        // here, so later runs continue the pattern. Level 0 spawns on even counts, every other
	        // tick. Level 1 skips multiples of 4, so counts 0 to 3 spawn on 1, 2 and 3. Higher
	        // levels spawn on every tick.
	        if( 0 == CGameSystem.Instance.m_nStageLevel )
	        {
	        	// やぶか発生状況を見てやぶかを発生させる。
	        	if( CGameSystem.Instance.m_Ground.m_AppearCheckEnemyList[ 298 ] % 2 == 0 )
	        	{
	        		// Picks a random position with x in ±3.5, y in ±1.5 and z at 0; SetDest passes
	        		// this object's z order and part 0's transform to the copy.
	        		m_GaPos.Set( UnityEngine.Random.Range( -3.5f, 3.5f ), UnityEngine.Random.Range( -1.5f, 1.5f ), 0f );
					ga = Instantiate( m_PrefabGA, m_GaPos, m_PrefabGA.transform.rotation ) as GameObject;
					ga.GetComponent<enemy_st3_ga>().SetDest( m_nZOrder, m_EnemyInfoList[ 0 ].m_Transform );
				}
				CGameSystem.Instance.m_Ground.m_AppearCheckEnemyList[ 298 ]++;

	        }
	        else if( 1 == CGameSystem.Instance.m_nStageLevel )
	        {
	        	// やぶか発生状況を見てやぶかを発生させる。
	        	if( CGameSystem.Instance.m_Ground.m_AppearCheckEnemyList[ 298 ] % 4 != 0 )
	        	{
	        		m_GaPos.Set( UnityEngine.Random.Range( -3.5f, 3.5f ), UnityEngine.Random.Range( -1.5f, 1.5f ), 0f );
					ga = Instantiate( m_PrefabGA, m_GaPos, m_PrefabGA.transform.rotation ) as GameObject;
					ga.GetComponent<enemy_st3_ga>().SetDest( m_nZOrder, m_EnemyInfoList[ 0 ].m_Transform );
				}
				CGameSystem.Instance.m_Ground.m_AppearCheckEnemyList[ 298 ]++;
	        }
	        else
	        {
				// 常時発生
	        	m_GaPos.Set( UnityEngine.Random.Range( -3.5f, 3.5f ), UnityEngine.Random.Range( -1.5f, 1.5f ), 0f );
				ga = Instantiate( m_PrefabGA, m_GaPos, m_PrefabGA.transform.rotation ) as GameObject;
				ga.GetComponent<enemy_st3_ga>().SetDest( m_nZOrder, m_EnemyInfoList[ 0 ].m_Transform );
			}
        }
    }
};
