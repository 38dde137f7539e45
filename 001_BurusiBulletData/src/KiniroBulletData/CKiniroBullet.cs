/*
 * Builds Kiniro volley sets: a CKiniroBullet holds the delay between volleys, the muzzle flashes
 * and the bullet lanes of one set. Each flash constructor picks a prefab path by its enum index
 * from the matching CBulletPrefabsPath table, instantiates it through the CSolteZo asset-bundle
 * manager and leaves it inactive. Each lane constructor loads a bullet prefab and a hit-effect
 * prefab the same way and fills one pool of ten for each, under new holder objects. Release undoes
 * this by destroying every flash and releasing both pools of every lane.
 */
using UnityEngine;
using SolteZo;

namespace KiniroBulletData
{
	/// <summary>
	/// One volley set: the delay between volleys, the muzzle flashes and the bullet lanes.
	/// </summary>
	public class CKiniroBullet
	{
		public float m_fDelay;
		/// <summary>
		/// Release walks this array and the lane array without a null check, so both must be set,
		/// even if empty.
		/// </summary>
		public CKiniroFireEffectData[] m_FireEffectData;
		public CKiniroBulletData[] m_BulletData;

		public CKiniroBullet(float fDelay, CKiniroFireEffectData[] fireEffectData, CKiniroBulletData[] bulletData)
		{
			m_fDelay = fDelay;
			m_FireEffectData = fireEffectData;
			m_BulletData = bulletData;
		}

		/// <summary>
		/// Destroys the flashes and releases both pools of every lane.
		/// </summary>
		public void Release()
		{
			// Each flash is an instance made by its own constructor, so it is destroyed here
			// rather than returned to a pool.
			for (int i = 0; i < m_FireEffectData.Length; ++i)
				GameObject.Destroy(m_FireEffectData[i].m_FireEffect);
			for (int i = 0; i < m_BulletData.Length; ++i)
			{
				// The hit-effect pool is released before the bullet pool of the same lane.
				m_BulletData[i].m_CollisionPool.Release();
				m_BulletData[i].m_BulletPool.Release();
			}
		}
	}

	/// <summary>
	/// Muzzle flash of one lane, spawned inactive; one overload for shots and one for the laser.
	/// </summary>
	public class CKiniroFireEffectData
	{
		public int m_FireEffectType;
		public float m_fPositionX;
		public float m_fPositionY;
		public float m_fAngle;
		public GameObject m_FireEffect;

		/// <summary>
		/// The public overloads bind each enum to its own table, so KINIRO_SHOT_FIRE_EFFECT.M (1)
		/// reads entry 1 of g_kiniro_shot_fire_effect and never the laser table.
		/// </summary>
		public CKiniroFireEffectData(KINIRO_SHOT_FIRE_EFFECT fireEffectType, float fPositionX, float fPositionY, float fAngle) : this((int)fireEffectType, CBulletPrefabsPath.g_kiniro_shot_fire_effect, fPositionX, fPositionY, fAngle) { }
		public CKiniroFireEffectData(KINIRO_LASER_FIRE_EFFECT fireEffectType, float fPositionX, float fPositionY, float fAngle) : this((int)fireEffectType, CBulletPrefabsPath.g_kiniro_laser_fire_effect, fPositionX, fPositionY, fAngle) { }

		/// <summary>
		/// Private so only the enum overloads reach it, keeping an index and its table paired.
		/// </summary>
		CKiniroFireEffectData(int fireEffectType, string[] paths, float fPositionX, float fPositionY, float fAngle)
		{
			m_FireEffectType = fireEffectType;
			m_fPositionX = fPositionX;
			m_fPositionY = fPositionY;
			m_fAngle = fAngle;
			// An index beyond the table's length throws IndexOutOfRangeException before anything
			// is instantiated.
			m_FireEffect = GameObject.Instantiate(CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>(paths[m_FireEffectType]));
			// The flash stays hidden until the volley turns it on.
			m_FireEffect.SetActive(false);
		}
	}

	/// <summary>
	/// One bullet lane: its motion and damage, with a pool of ten bullets and a pool of ten hit
	/// effects; one overload each for shot A, shot B and the laser.
	/// </summary>
	public class CKiniroBulletData
	{
		public int m_BulletType;
		public int m_CollisionType;
		public float m_fSpeed;
		public float m_fVelocity;
		public float m_fPositionX;
		public float m_fPositionY;
		public float m_fAngle;
		public int m_nDamage;
		public CObjectPool m_BulletPool;
		public CObjectPool m_CollisionPool;
		public GameObject m_This;

		/// <summary>
		/// For example KINIRO_SHOT_A.L and KINIRO_SHOT_A_COLLISION_EFFECT.L are both 3, so entry 3
		/// of g_kiniro_shot_a and of its collision table are loaded.
		/// </summary>
		public CKiniroBulletData(int nDamage, KINIRO_SHOT_A bulletType, KINIRO_SHOT_A_COLLISION_EFFECT collisionType, float fSpeed, float fVelocity, float fPositionX, float fPositionY, float fAngle)
			: this(nDamage, (int)bulletType, (int)collisionType, CBulletPrefabsPath.g_kiniro_shot_a, CBulletPrefabsPath.g_kiniro_shot_a_collision_effect, fSpeed, fVelocity, fPositionX, fPositionY, fAngle) { }
		public CKiniroBulletData(int nDamage, KINIRO_SHOT_B bulletType, KINIRO_SHOT_B_COLLISION_EFFECT collisionType, float fSpeed, float fVelocity, float fPositionX, float fPositionY, float fAngle)
			: this(nDamage, (int)bulletType, (int)collisionType, CBulletPrefabsPath.g_kiniro_shot_b, CBulletPrefabsPath.g_kiniro_shot_b_collision_effect, fSpeed, fVelocity, fPositionX, fPositionY, fAngle) { }
		public CKiniroBulletData(int nDamage, KINIRO_LASER bulletType, KINIRO_LASER_COLLISION_EFFECT collisionType, float fSpeed, float fVelocity, float fPositionX, float fPositionY, float fAngle)
			: this(nDamage, (int)bulletType, (int)collisionType, CBulletPrefabsPath.g_kiniro_laser, CBulletPrefabsPath.g_kiniro_laser_collision_effect, fSpeed, fVelocity, fPositionX, fPositionY, fAngle) { }

		CKiniroBulletData(int nDamage, int bulletType, int collisionType, string[] bulletPaths, string[] collisionPaths, float fSpeed, float fVelocity, float fPositionX, float fPositionY, float fAngle)
		{
			m_nDamage = nDamage;
			m_BulletType = bulletType;
			m_CollisionType = collisionType;
			m_fSpeed = fSpeed;
			m_fVelocity = fVelocity;
			m_fPositionX = fPositionX;
			m_fPositionY = fPositionY;
			m_fAngle = fAngle;

			m_BulletPool = new CObjectPool();
			// The prefab is loaded as its CKiniroBulletObject component, and its name becomes the
			// holder object's name.
			m_BulletPool.m_ObjectPrefab = CSolteZo.Instance.assetBundleManager.LoadObject<CKiniroBulletObject>(bulletPaths[m_BulletType]);
			m_This = new GameObject(m_BulletPool.m_ObjectPrefab.name);
			// Ten bullets are made up front under the holder's transform.
			m_BulletPool.CreatePool(m_This.transform, 10, false);

			m_CollisionPool = new CObjectPool();
			m_CollisionPool.m_ObjectPrefab = CSolteZo.Instance.assetBundleManager.LoadObject<CKiniroCollisionEffectObject>(collisionPaths[m_CollisionType]);
			// m_This is assigned again here, so once construction ends it refers to the hit-effect
			// holder.
			m_This = new GameObject(m_CollisionPool.m_ObjectPrefab.name);
			// Ten hit effects are made under this second holder.
			m_CollisionPool.CreatePool(m_This.transform, 10, false);
		}
	}
}
