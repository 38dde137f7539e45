/*
 * Builds the runtime objects for Burusi laser and shot patterns by indexing prefab path tables
 * with enum values and loading them through CSolteZo's asset bundle manager. CBurusiLaser creates
 * a hidden control GameObject and parents its fire and collision effects to it. Its block array
 * starts empty and is filled one index at a time by CreateBlock. CBurusiBullet groups fire-effect
 * data with bullet data and tears both down in Release. CBurusiBulletData picks its path tables
 * from whichever constructor ran and fills a bullet pool and a collision-effect pool, each under
 * its own new holder GameObject.
 */
using UnityEngine;

using BurusiBulletData;
using SolteZo;

/**
 * 버러시 레이저 탄막 데이터.
 */
namespace BurusiBulletData
{
	/**
	 * 버러시 레이저 샷 데이터.
	 */
	public class CBurusiLaser
	{
		// 레이저 블록 개수.
		public int m_nLaserBlockSize;
		
		// 버러시 포지션.
		public float m_fPositionX;
		public float m_fPositionY;
		
		// 레이저 타입.
		public int m_LaserType;

		// 발사 이펙트 데이터.
		public CBurusiLaserFireEffectData m_FireEffectData;
		
		// 충돌 이펙트 데이터.
		public CBurusiLaserCollisionEffectData m_CollisionEffectData;
		
		// 레이저 블럭 목록.
		public CBurusiLaserObject[] m_LaserBlock;
		// 레이저 관리 객체.
		public CBurusiLaserControlObject m_LaserControlObject;

		// 데이지.
		public int m_nDamage;

		// 생성자.
		public CBurusiLaser( int nDamage, float fPositionX, float fPositionY, int nLaserBlockSize, BURUSI_LASER laserType, CBurusiLaserFireEffectData fireEffectData, CBurusiLaserCollisionEffectData collisionEffectData )
		{
			m_fPositionX		= fPositionX;
			m_fPositionY		= fPositionY;

			m_nDamage = nDamage;
			m_nLaserBlockSize = 27;
			m_LaserType = (int)laserType;
			m_FireEffectData = fireEffectData;
			m_CollisionEffectData = collisionEffectData;

			// The control object is created first so that the effects and blocks can all be
			// parented to one transform.
			GameObject laserControlObj = new GameObject( "_BurusiLaserControlObject" );
			m_LaserControlObject = laserControlObj.AddComponent<CBurusiLaserControlObject>();
			m_LaserControlObject.Init();
			// m_Transform is read only after Init(). The control object is placed at the laser's
			// world position before the effects copy that position.
			m_LaserControlObject.m_Transform.position = new Vector3( m_fPositionX, m_fPositionY, 0 );

			// Assigning Transform.parent keeps the effect's world position, so the effect is then
			// moved onto the control object explicitly. From here on, both effects follow the
			// control object.
			m_FireEffectData.m_FireEffect.transform.parent = m_LaserControlObject.transform;
			m_FireEffectData.m_FireEffect.transform.position = m_LaserControlObject.m_Transform.position;

			m_CollisionEffectData.m_CollisionEffect.transform.parent = m_LaserControlObject.transform;
			m_CollisionEffectData.m_CollisionEffect.transform.position = m_LaserControlObject.m_Transform.position;

			m_LaserControlObject.m_LaserData = this;

			// Entries stay null until CreateBlock runs for each index. An index at or above the
			// array length throws IndexOutOfRangeException.
			m_LaserBlock = new CBurusiLaserObject[m_nLaserBlockSize];
			// The laser starts hidden until something activates the control object.
			m_LaserControlObject.m_This.SetActive( false );
		}

		public void CreateBlock( int nIndex )
		{
			// The block prefab is taken from g_burusi_laser at m_LaserType, the same index that
			// came from the constructor's laser type.
			m_LaserBlock[nIndex] = Object.Instantiate( CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>( CBulletPrefabsPath.g_burusi_laser[m_LaserType] ) ).GetComponent<CBurusiLaserObject>();
			m_LaserBlock[nIndex].m_LaserCtrl = m_LaserControlObject;
			// Init places the block from the laser's base position and index. Parenting afterwards
			// keeps the world position that Init gave it.
			m_LaserBlock[nIndex].Init( nIndex, m_fPositionX, m_fPositionY );
			m_LaserBlock[nIndex].m_Transform.parent = m_LaserControlObject.m_Transform;
			m_LaserBlock[nIndex].m_nDamage = m_nDamage;
			// Each block carries the full laser damage and starts inactive.
			m_LaserBlock[nIndex].m_This.SetActive( false );
		}
	}

	/* ------------------------------ 낙하 이펙트 데이터 ------------------------------ */
	/**
	 * 버러시 레이저용 발사 이펙트 데이터.
	 */
	public class CBurusiLaserFireEffectData
	{
		// 파이어 이펙트 타입.
		public int m_FireEffectType;
		// 파이어 이펙트.
		public GameObject m_FireEffect;

		// 생성자.
		public CBurusiLaserFireEffectData( BURUSI_LASER_FIRE_EFFECT fireEffectType )
		{
			// 파이어 이펙트 생성.
			m_FireEffectType = (int)fireEffectType;
			// The effect is instantiated active and unparented. CBurusiLaser's constructor
			// reparents it and moves it onto the control object.
			m_FireEffect = Object.Instantiate( CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>( CBulletPrefabsPath.g_burusi_laser_fire_effect[m_FireEffectType] ) );
		}
	}

	/**
	 * 버러시 레이저용 충돌 이펙트 데이터.
	 */
	public class CBurusiLaserCollisionEffectData
	{
		// 충돌 이펙트 타입.
		public int m_CollisionEffectType;
		// 충돌 이펙트.
		public GameObject m_CollisionEffect;

		// 생성자.
		public CBurusiLaserCollisionEffectData( BURUSI_LASER_COLLISION_EFFECT collisionEffectType )
		{
			// 충돌 이펙트 생성.
			m_CollisionEffectType = (int)collisionEffectType;
			m_CollisionEffect = Object.Instantiate( CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>( CBulletPrefabsPath.g_burusi_laser_collision_effect[m_CollisionEffectType] ) );
		}
	}

	/**
	 * 버러시 일반 총알 데이터.
	 */
	public class CBurusiBullet
	{
		// 발사 지연 시간.
		public float m_fDelay;

		// 낙하 피격 이펙트 데이터.
		public CBurusiFireEffectData[] m_FireEffectData;
		// 낙하 콜리전 탄막 데이터.
		public CBurusiBulletData[] m_BulletData;

		// 생성자.
		public CBurusiBullet( float fDelay, CBurusiFireEffectData[] fireEffectData, CBurusiBulletData[] bulletData )
		{
			m_fDelay = fDelay;

			// 낙하 피격 이펙트 데이터.
			m_FireEffectData = fireEffectData;

			// 낙하 탄막 데이터.
			m_BulletData = bulletData;
		}

		/// <summary>
		/// Destroys every fire-effect GameObject and releases both pools of every bullet-data
		/// entry. Both arrays must be non-null, since their Length is read directly.
		/// </summary>
		public void Release()
		{
			for( int i = 0; i < m_FireEffectData.Length; ++i )
				GameObject.Destroy( m_FireEffectData[i].m_FireEffect );

			for( int i = 0; i < m_BulletData.Length; ++i )
			{
				m_BulletData[i].m_CollisionPool.Release();
				m_BulletData[i].m_BulletPool.Release();
			}

		}
	}
	/**
	 * 버러시 일반 총알 이펙트 데이터.
	 */
	public class CBurusiFireEffectData
	{
		// 낙하 이펙트 타입.
		public int m_FireEffectType;
		// 낙하 이펙트 X 좌표.
		public float m_fPositionX;
		// 낙하 이펙트 Y 좌표.
		public float m_fPositionY;
		// 낙하 이펙트 각도.
		public float m_fAngle;
		
		// 낙하 이펙트.
		public GameObject m_FireEffect;
		
		// 버러시 레이저 생성자.
		public CBurusiFireEffectData( BURUSI_LASER_FIRE_EFFECT fireEffectType, float fPositionX, float fPositionY, float fAngle )
		{
			// 낙하 이펙트 생성.
			m_FireEffectType = (int)fireEffectType;
			m_fPositionX = fPositionX;
			m_fPositionY = fPositionY;
			m_fAngle = fAngle;
			// This overload reads the laser fire-effect table, and the BURUSI_SHOT_FIRE_EFFECT
			// overload reads the shot table. The stored int alone does not say which table it
			// indexes.
			m_FireEffect = Object.Instantiate( CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>( CBulletPrefabsPath.g_burusi_laser_fire_effect[m_FireEffectType] ) );
			// Unlike CBurusiLaserFireEffectData, the effect is hidden until something activates
			// it.
			m_FireEffect.SetActive(false);
		}

		public CBurusiFireEffectData( BURUSI_SHOT_FIRE_EFFECT fireEffectType, float fPositionX, float fPositionY, float fAngle )
		{
			// 낙하 이펙트 생성.
			m_FireEffectType = (int)fireEffectType;
			m_fPositionX = fPositionX;
			m_fPositionY = fPositionY;
			m_fAngle = fAngle;
			m_FireEffect = Object.Instantiate( CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>( CBulletPrefabsPath.g_burusi_shot_fire_effect[m_FireEffectType] ) );
			m_FireEffect.SetActive(false);
		}
	}

	/**
	 * 버러시 일반 총알 데이터.
	 */
	public class CBurusiBulletData
	{
		// 총알 타입.
		public int m_BulletType;
		// 충돌 타입.
		public int m_CollisionType;
		
		// 총알 속도.
		public float m_fSpeed;
		// 총알 가속도.
		public float m_fVelocity;
		
		// 총알 X 좌표.
		public float m_fPositionX;
		// 총알 Y 좌표.
		public float m_fPositionY;
		// 총알 각도.
		public float m_fAngle;

		// 데이지.
		public int m_nDamage;
		
		// 객체 풀.
		public CObjectPool m_BulletPool;
		// 콜리전 객체 풀.
		public CObjectPool m_CollisionPool;
		
		// 버러시 Type_A 생성자.
		public CBurusiBulletData( int nDamage, BURUSI_SHOT_A bulletType, BURUSI_SHOT_COLLISION_EFFECT collisionType, float fSpeed, float fVelocity, float fPositionX, float fPositionY, float fAngle )
		{
			// m_nBulletType selects the prefab tables in CreateBulletPool and CreateCollisionPool,
			// so it has to be set before those calls: 0 for shot A, 1 for shot B, 2 for laser.
			m_nBulletType = 0;
			m_BulletType	 = (int)bulletType;
			m_CollisionType	 = (int)collisionType;
			
			m_fSpeed		 = fSpeed;
			m_fVelocity		 = fVelocity;
			m_fPositionX	 = fPositionX;
			m_fPositionY	 = fPositionY;
			m_fAngle		 = fAngle;

			m_nDamage = nDamage;
			
			// Every CBurusiBulletData loads its prefabs and fills both pools as soon as it is
			// constructed.
			CreateBulletPool();
			CreateCollisionPool();
		}
		
		// 버러시 Type_B 생성자.
		public CBurusiBulletData( int nDamage, BURUSI_SHOT_B bulletType, BURUSI_SHOT_COLLISION_EFFECT collisionType, float fSpeed, float fVelocity, float fPositionX, float fPositionY, float fAngle )
		{
			m_nBulletType = 1;
			m_BulletType		 = (int)bulletType;
			m_CollisionType		 = (int)collisionType;
			
			m_fSpeed		 = fSpeed;
			m_nDamage = nDamage;

			m_fVelocity		 = fVelocity;
			m_fPositionX	 = fPositionX;
			m_fPositionY	 = fPositionY;
			m_fAngle		 = fAngle;
			
			CreateBulletPool();
			CreateCollisionPool();
		}
		
		// 버러시 레이저 생성자.
		public CBurusiBulletData( int nDamage, BURUSI_LASER bulletType, BURUSI_LASER_COLLISION_EFFECT collisionType, float fSpeed, float fVelocity, float fPositionX, float fPositionY, float fAngle )
		{
			// Value 2 routes the two pools to g_burusi_laser and g_burusi_laser_collision_effect.
			m_nBulletType = 2;
			m_BulletType		 = (int)bulletType;
			m_CollisionType		 = (int)collisionType;
			
			m_fSpeed		 = fSpeed;
			m_fVelocity		 = fVelocity;
			m_fPositionX	 = fPositionX;
			m_fPositionY	 = fPositionY;
			m_fAngle		 = fAngle;
			m_nDamage = nDamage;

			CreateBulletPool();
			CreateCollisionPool();
		}

		/// <summary>
		/// Holds the holder of the most recently built pool. CreateCollisionPool runs second, so
		/// after construction this field refers to the collision pool's holder.
		/// </summary>
		public GameObject m_This;
		int m_nBulletType = 0;
		
		// 총알 생성.
		public void CreateBulletPool()
		{
			// 객체풀 생성.
			m_BulletPool = new CObjectPool();
			
			switch( m_nBulletType )
			{
			case 0: m_BulletPool.m_ObjectPrefab = CSolteZo.Instance.assetBundleManager.LoadObject<CBurusiBulletObject>( CBulletPrefabsPath.g_burusi_shot_a[m_BulletType] ); break;
			case 1: m_BulletPool.m_ObjectPrefab = CSolteZo.Instance.assetBundleManager.LoadObject<CBurusiBulletObject>( CBulletPrefabsPath.g_burusi_shot_b[m_BulletType] ); break;
			case 2: m_BulletPool.m_ObjectPrefab = CSolteZo.Instance.assetBundleManager.LoadObject<CBurusiBulletObject>( CBulletPrefabsPath.g_burusi_laser[m_BulletType] ); break;
			}
        
			
			// Each pool gets a new empty GameObject named after its prefab, and that object's
			// transform is passed to CreatePool.
			m_This = new GameObject( m_BulletPool.m_ObjectPrefab.name );
			// 객체풀 적재.
			m_BulletPool.CreatePool( m_This.transform, 10, false );
		}
		
		// 총알 콜리전 생성.
		public void CreateCollisionPool()
		{
			// 콜리전 객체풀 생성.
			m_CollisionPool = new CObjectPool();
			
			switch( m_nBulletType )
			{
			// Types 0 and 1 share the shot collision-effect table, which is indexed by
			// m_CollisionType rather than m_BulletType.
			case 0: m_CollisionPool.m_ObjectPrefab = CSolteZo.Instance.assetBundleManager.LoadObject<CBurusiCollisionEffectObject>( CBulletPrefabsPath.g_burusi_shot_collision_effect[m_CollisionType] ); break;
			case 1: m_CollisionPool.m_ObjectPrefab = CSolteZo.Instance.assetBundleManager.LoadObject<CBurusiCollisionEffectObject>( CBulletPrefabsPath.g_burusi_shot_collision_effect[m_CollisionType] ); break;
			case 2: m_CollisionPool.m_ObjectPrefab = CSolteZo.Instance.assetBundleManager.LoadObject<CBurusiCollisionEffectObject>( CBulletPrefabsPath.g_burusi_laser_collision_effect[m_CollisionType] ); break;
			}
			
			m_This = new GameObject( m_CollisionPool.m_ObjectPrefab.name );
			// 객체풀 적재.
			m_CollisionPool.CreatePool( m_This.transform, 10, false );
		}
	}
}
