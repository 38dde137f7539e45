/*
 * Runs a continuous two-set shooting attack from level data. StartAttack sets the run flag and
 * starts one coroutine for each non-null shot set. Both coroutines run on a shared temporary
 * object chosen by side: index 0 for the ally, 1 otherwise. Only ShotA plays sound. Each coroutine
 * shows the muzzle effects, then fires pooled bullets at every interval. StopAttack clears the
 * flag, stops every coroutine on that object and hides the effects, and Init must run first
 * because m_Parent is used throughout.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// キニロ通常射撃
/// </summary>
public class CKiniroShotAttack : CKiniroAttack
{
	private	CKiniroShotLevelData	m_LevelData;

	//	コンストラクタ
	public	CKiniroShotAttack( CKiniroShotLevelData levelData )
	{
		m_LevelData = levelData;
	}
	
	//	初期化
	public	override void Init( CKiniro parent )
	{
		m_Parent = parent;
		
		m_bAttackRun = false;
	}
	
	//	攻撃開始
	public	override void StartAttack()
	{
		m_bAttackRun = true;
		
		if( m_LevelData.m_ShotA != null )
		{
			// ShotA and ShotB share this object, so the StopAllCoroutines call in StopAttack ends
			// both together.
			CGameSystem.Instance.m_TemporaryObject[( m_Parent.m_Fighter.m_PlayerType == CLogic.PLAYER_ALLY ) ? 0 : 1].StartCoroutine( Attack( m_LevelData.m_ShotA, true ) );
		}
		if( m_LevelData.m_ShotB != null )
		{
			CGameSystem.Instance.m_TemporaryObject[( m_Parent.m_Fighter.m_PlayerType == CLogic.PLAYER_ALLY ) ? 0 : 1].StartCoroutine( Attack( m_LevelData.m_ShotB, false ) );
		}
	}
	
	//	攻撃停止
	public	override void StopAttack()
	{
		m_bAttackRun = false;
		// Stopping the coroutines skips their hide step after the loop, so the effects are hidden
		// explicitly below.
		CGameSystem.Instance.m_TemporaryObject[( m_Parent.m_Fighter.m_PlayerType == CLogic.PLAYER_ALLY ) ? 0 : 1].StopAllCoroutines();

		if( m_LevelData.m_ShotA != null )
		{
			StopAttack( m_LevelData.m_ShotA );
		}
		if( m_LevelData.m_ShotB != null )
		{
			StopAttack( m_LevelData.m_ShotB );
		}
	}
	private	void	StopAttack( KiniroBulletData.CKiniroBullet bulletData )
	{
		// Skips null entries or effects.
		for( int i = 0; i < bulletData.m_FireEffectData.Length; ++ i )
		{
			if( bulletData.m_FireEffectData[i] != null && bulletData.m_FireEffectData[i].m_FireEffect != null )
			{
				bulletData.m_FireEffectData[i].m_FireEffect.SetActive( false );
			}
		}
	}
	
	//	解放
	public	override void	Release()
	{
		if( m_LevelData.m_ShotA != null )
		{
			m_LevelData.m_ShotA.Release();
			// Clearing the field makes StartAttack and StopAttack skip this set afterwards.
			m_LevelData.m_ShotA = null;
		}
		if( m_LevelData.m_ShotB != null )
		{
			m_LevelData.m_ShotB.Release();
			m_LevelData.m_ShotB = null;
		}
	}

	//	弾発射コルーチン
	private	IEnumerator		Attack( KiniroBulletData.CKiniroBullet bulletData, bool bSound )
	{
		//	発射エフェクト
		Vector3		tempPos = Vector3.zero;
		
		for( int i = 0; i < bulletData.m_FireEffectData.Length; ++ i )
		{
			tempPos.Set( m_Parent.m_Fighter.m_Transform.position.x + bulletData.m_FireEffectData[i].m_fPositionX, m_Parent.m_Fighter.m_Transform.position.y + bulletData.m_FireEffectData[i].m_fPositionY, 0.0f );
			// Parenting makes the effect follow the fighter. Position is then set in world space.
			bulletData.m_FireEffectData[i].m_FireEffect.transform.parent  = m_Parent.m_Fighter.m_Transform;
			bulletData.m_FireEffectData[i].m_FireEffect.transform.position = tempPos;
			// The angle is negated, so m_fAngle 1.0 gives a Z rotation of -1.
			bulletData.m_FireEffectData[i].m_FireEffect.transform.rotation = Quaternion.Euler( 0.0f, 0.0f, -bulletData.m_FireEffectData[i].m_fAngle );
			bulletData.m_FireEffectData[i].m_FireEffect.SetActive( true );
		}
		while( m_bAttackRun == true )
		{
			// The wait comes first, so the first volley fires one delay after start. Clearing
			// m_bAttackRun ends the loop at the next check.
			yield return new WaitForSeconds( bulletData.m_fDelay );
			
			if( bSound == true )
			{
				m_Parent.m_Fighter.m_Pet.PlayAttackShotSound(bulletData.m_fDelay);				
			}
			for( int i = 0; i < bulletData.m_BulletData.Length; ++ i )
			{
				CKiniroBulletObject bulletObject = (CKiniroBulletObject)bulletData.m_BulletData[i].m_BulletPool.Pop();
				// If Pop returns null, that bullet is skipped for this volley only.
				if( bulletObject != null )
				{
					bulletObject.m_Fighter = m_Parent.m_Fighter;

					// For example, a fighter at (2, 1) with offset (0.08, 0.2) gives (2.08, 1.2,
					// 0).
					tempPos.Set( m_Parent.m_Fighter.m_Transform.position.x + bulletData.m_BulletData[i].m_fPositionX, m_Parent.m_Fighter.m_Transform.position.y + bulletData.m_BulletData[i].m_fPositionY, 0.0f );
					bulletObject.m_Transform.position = tempPos;
					bulletObject.Init( bulletData.m_BulletData[i].m_fAngle, bulletData.m_BulletData[i].m_fSpeed, bulletData.m_BulletData[i].m_fVelocity, bulletData.m_BulletData[i].m_CollisionPool );
					bulletObject.m_nDamage = bulletData.m_BulletData[i].m_nDamage;

					// The bullet is activated only after all its fields are set.
					bulletObject.m_This.SetActive( true );
				}
			}
		}
		
		//	発射エフェクト
		for( int i = 0; i < bulletData.m_FireEffectData.Length; ++ i )
		{
			if( bulletData.m_FireEffectData[i] != null && bulletData.m_FireEffectData[i].m_FireEffect != null )
			{
				bulletData.m_FireEffectData[i].m_FireEffect.SetActive( false );
			}
		}
	}
	
}
