/*
 * Animates a ground section in two phases inside one coroutine that Start launches. First part 0
 * shakes with a random jitter that decays step by step. Then every part moves about one unit up or
 * down. Finally, if m_HanmyouPrefab is set, one instance of it is spawned next to part 1.
 */
using UnityEngine;
using System.Collections;

public class object_st3_ground : CEnemyBase					// ステージ3の地面
{
	
	public bool				m_bDown;							// 下方向か？	
	public float			m_fMoveDistance = 0;				// 移動距離
	
	public bool				m_bShake;							// 揺れているか？
	private float			ShakeDecay;							// 揺れの減少量
	private float			ShakeIntensity;						// 揺れる幅
	private Vector3			OriginalPos;						// 揺れる前の位置
	private Quaternion		OriginalRot;						// 揺れる前の向き

	public bool				m_bMove;
	
	public CEnemyBase		m_HanmyouPrefab;					// 反厘
	public Vector3			m_HanmyouPos;						// 反厘の発生オフセット	
	
	
	/**
	 * 初期化
	 */
	void Start()
	{
		m_fDestroyPosTop = 10f;
		InitEnemy( false, -1, 0 );
		m_fDestroyPos = -10f;
		
		m_bShake = false;
		Shake();
	}
	
	
	/**
	 * 揺らす
	 */
	private void Shake()
	{
		// The offset is stored relative to this transform, so the shake stays centred even if the
		// object itself moves.
		OriginalPos = m_EnemyInfoList[0].m_Transform.position - m_Transform.position;
		OriginalRot = m_EnemyInfoList[0].m_Transform.rotation;
		ShakeIntensity = 0.05F;
		// Intensity starts at 0.05 and falls by 0.0005 per step, giving about 100 steps; at one
		// step per 1/30 s the shake lasts roughly 3.3 s.
		ShakeDecay = 0.0005f;
		
		m_bShake = true;
		m_fMoveDistance = 0;
		
		StartCoroutine( ShakeImp( 0.033333335f ) );
	}
	
	
	/**
	 * 実行
	 */
	private IEnumerator ShakeImp( float delayTime )
	{
		while( m_bShake )
		{
        	yield return new WaitForSeconds( delayTime );
		
			if( 0 < ShakeIntensity )
			{
				m_EnemyInfoList[0].m_Transform.position = m_Transform.position + OriginalPos + UnityEngine.Random.insideUnitSphere * ShakeIntensity;
				// Each quaternion component is offset by up to ±0.1 × the current intensity, so
				// the tilt shrinks along with the shake.
				m_EnemyInfoList[0].m_Transform.rotation = new Quaternion( OriginalRot.x + UnityEngine.Random.Range( -ShakeIntensity, ShakeIntensity ) * 0.1f, OriginalRot.y + UnityEngine.Random.Range(-ShakeIntensity, ShakeIntensity) * 0.1f, OriginalRot.z + UnityEngine.Random.Range(-ShakeIntensity, ShakeIntensity) * 0.1f, OriginalRot.w + UnityEngine.Random.Range(-ShakeIntensity, ShakeIntensity) * 0.1f);
				ShakeIntensity -= ShakeDecay;
			}
			else
			{
				// 処理終了の時に元の場所に戻す
				m_EnemyInfoList[0].m_Transform.position = m_Transform.position + OriginalPos;
				// Part 0 returns to its recorded offset and rotation before the movement phase
				// starts.
				m_EnemyInfoList[0].m_Transform.rotation = OriginalRot;
				
				// 動かす
				m_bShake = false;
				m_bMove = true;
				break;
			}
		}
		
		// 移動制御
		while( m_bMove )
		{
        	yield return new WaitForSeconds( delayTime );
        
			// まだ動ける
			if( m_fMoveDistance < 1f )
			{
				// 動かす
				m_fMoveDistance	+= Time.deltaTime;
				// Each step adds the frame's Time.deltaTime to both the counter and the
				// translation, so the parts travel exactly as far as m_fMoveDistance, stopping
				// just past 1 unit; m_bDown makes the travel downward.
				if( m_bDown == false )
				{
					for( int ii = 0; ii < m_EnemyInfoList.Length; ii++ )
					{
						m_EnemyInfoList[ ii ].m_Transform.Translate( 0f, Time.deltaTime, 0f );
					}
				}
				else
				{
					for( int ii = 0; ii < m_EnemyInfoList.Length; ii++ )
					{
						m_EnemyInfoList[ ii ].m_Transform.Translate( 0f, -Time.deltaTime, 0f );
					}
				}
			}
			else
			{
				// 移動終了
				m_bMove = false;
				
				// 反厘の生成
				if( m_HanmyouPrefab != null )
				{
					// The enemy spawns at part 1's position plus m_HanmyouPos, and the prefab must
					// carry enemy_st3_hanmyou01 for the next lookup to succeed.
					GameObject	objObj = Instantiate( m_HanmyouPrefab.gameObject, m_EnemyInfoList[1].m_Transform.position + m_HanmyouPos, m_HanmyouPrefab.transform.rotation ) as GameObject;
					enemy_st3_hanmyou01	objHanmyou = objObj.GetComponent<enemy_st3_hanmyou01>();
					// A positive X offset sets m_bDirectionLeft; a zero or negative offset clears
					// it.
					if( 0 < m_HanmyouPos.x )
					{
						objHanmyou.m_bDirectionLeft = true;
					}
					else
					{
						objHanmyou.m_bDirectionLeft = false;
					}
					// The spawned object shares this object's parent and inherits its z order and
					// m_bReverseMove.
					objHanmyou.transform.parent = m_Transform.parent;
					objHanmyou.SetDefaultData( null, m_nZOrder, m_bReverseMove, 0x00000000 );
				}
			}
		}
    }
}
