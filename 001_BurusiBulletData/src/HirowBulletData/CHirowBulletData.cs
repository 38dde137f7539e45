/*
 * Builds the Hirow pet's attack data: muzzle flashes, shot lanes with their pools, laser hit
 * flashes, and the asset-path tables they read. Each public constructor takes one enum value for
 * one gun or laser style. It passes that value's int, with the matching path table or entry, to a
 * private constructor. The private constructor loads the asset through CSolteZo's asset bundle
 * manager. Each enum value is used directly as an array index, so enum order and table order must
 * stay the same. An index past the end of a table throws IndexOutOfRangeException.
 */
using UnityEngine;
using SolteZo;

namespace HirowBulletData
{
	/// <summary>
	/// Muzzle flash of one shot lane, spawned inactive; one overload per gun (A, B, D).
	/// </summary>
	public class CHirowFireEffectData
	{
		public int m_FireEffectType;
		public float m_fPositionX;
		public float m_fPositionY;
		public float m_fAngle;
		public GameObject m_FireEffect;

		/// <summary>
		/// Gun A's fire-effect table has four sizes (ss, s, m, l), while B and D have three (s, m,
		/// l).
		/// </summary>
		public CHirowFireEffectData(HIROW_SHOT_A_FIRE_EFFECT fireEffectType, float fPositionX, float fPositionY, float fAngle) : this((int)fireEffectType, CBulletPrefabsPath.g_hirow_shot_a_fire_effect, fPositionX, fPositionY, fAngle) { }
		public CHirowFireEffectData(HIROW_SHOT_B_FIRE_EFFECT fireEffectType, float fPositionX, float fPositionY, float fAngle) : this((int)fireEffectType, CBulletPrefabsPath.g_hirow_shot_b_fire_effect, fPositionX, fPositionY, fAngle) { }
		public CHirowFireEffectData(HIROW_SHOT_D_FIRE_EFFECT fireEffectType, float fPositionX, float fPositionY, float fAngle) : this((int)fireEffectType, CBulletPrefabsPath.g_hirow_shot_d_fire_effect, fPositionX, fPositionY, fAngle) { }

		CHirowFireEffectData(int fireEffectType, string[] paths, float fPositionX, float fPositionY, float fAngle)
		{
			// The type is stored first because it is the index into paths on the instantiate line.
			m_FireEffectType = fireEffectType;
			m_fPositionX = fPositionX;
			m_fPositionY = fPositionY;
			// Position and angle are only stored here; nothing in this class moves or turns the
			// effect object.
			m_fAngle = fAngle;
			m_FireEffect = GameObject.Instantiate(CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>(paths[m_FireEffectType]));
			m_FireEffect.SetActive(false);
		}
	}

	/// <summary>
	/// One shot lane: its motion and damage, with a pool of ten bullets and a pool of ten hit
	/// effects loaded from the gun's path tables.
	/// </summary>
	public class CHirowBulletData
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
		/// The chained private constructor runs first, with both paths already picked by the two
		/// enums. For gun A, bullet index 0 is the ss size but collision index 0 is the s size,
		/// because that table has no ss entry.
		/// </summary>
		public CHirowBulletData(int nDamage, HIROW_SHOT_A bulletType, HIROW_SHOT_A_COLLISION_EFFECT collisionType, float fSpeed, float fVelocity, float fPositionX, float fPositionY, float fAngle)
			: this(nDamage, CBulletPrefabsPath.g_hirow_shot_a[(int)bulletType], CBulletPrefabsPath.g_hirow_shot_a_collision_effect[(int)collisionType], fSpeed, fVelocity, fPositionX, fPositionY, fAngle)
		{
			// These ints are set only in the public constructors' bodies, after the private
			// constructor has finished.
			m_BulletType = (int)bulletType;
			m_CollisionType = (int)collisionType;
		}

		public CHirowBulletData(int nDamage, HIROW_SHOT_B bulletType, HIROW_SHOT_B_COLLISION_EFFECT collisionType, float fSpeed, float fVelocity, float fPositionX, float fPositionY, float fAngle)
			: this(nDamage, CBulletPrefabsPath.g_hirow_shot_b[(int)bulletType], CBulletPrefabsPath.g_hirow_shot_b_collision_effect[(int)collisionType], fSpeed, fVelocity, fPositionX, fPositionY, fAngle)
		{
			m_BulletType = (int)bulletType;
			m_CollisionType = (int)collisionType;
		}

		public CHirowBulletData(int nDamage, HIROW_SHOT_D bulletType, HIROW_SHOT_D_COLLISION_EFFECT collisionType, float fSpeed, float fVelocity, float fPositionX, float fPositionY, float fAngle)
			: this(nDamage, CBulletPrefabsPath.g_hirow_shot_d[(int)bulletType], CBulletPrefabsPath.g_hirow_shot_d_collision_effect[(int)collisionType], fSpeed, fVelocity, fPositionX, fPositionY, fAngle)
		{
			m_BulletType = (int)bulletType;
			m_CollisionType = (int)collisionType;
		}

		/// <summary>
		/// m_BulletType and m_CollisionType are left at 0 here; each public overload fills them in.
		/// </summary>
		CHirowBulletData(int nDamage, string bulletPath, string collisionPath, float fSpeed, float fVelocity, float fPositionX, float fPositionY, float fAngle)
		{
			m_nDamage = nDamage;
			m_fSpeed = fSpeed;
			m_fVelocity = fVelocity;
			m_fPositionX = fPositionX;
			m_fPositionY = fPositionY;
			m_fAngle = fAngle;

			m_BulletPool = new CObjectPool();
			// The prefab is loaded as its CHirowBulletObject component, and its name is reused for
			// the holder object.
			m_BulletPool.m_ObjectPrefab = CSolteZo.Instance.assetBundleManager.LoadObject<CHirowBulletObject>(bulletPath);
			// A new, empty GameObject is made to hold the ten pooled bullets under its transform.
			m_This = new GameObject(m_BulletPool.m_ObjectPrefab.name);
			m_BulletPool.CreatePool(m_This.transform, 10, false);

			// There is no Hirow hit-effect class: the hit effects play once and go back to their pool as
			// Roki's do.
			m_CollisionPool = new CObjectPool();
			m_CollisionPool.m_ObjectPrefab = CSolteZo.Instance.assetBundleManager.LoadObject<CRokiCollisionEffectObject>(collisionPath);
			// m_This is assigned again for the hit-effect holder, so once construction ends it
			// refers to that holder, not the bullet one.
			m_This = new GameObject(m_CollisionPool.m_ObjectPrefab.name);
			m_CollisionPool.CreatePool(m_This.transform, 10, false);
		}
	}

	/// <summary>
	/// Hit flash at the head of a laser beam; one overload per laser style.
	/// </summary>
	public class CHirowLaserCollisionEffectData
	{
		public int m_CollisionEffectType;
		public GameObject m_CollisionEffect;

		/// <summary>
		/// Each laser style has three sizes (s, m, l), so these enums index from 0 to 2.
		/// </summary>
		public CHirowLaserCollisionEffectData(HIROW_LASER_A_COLLISION_EFFECT collisionEffectType) : this((int)collisionEffectType, CBulletPrefabsPath.g_hirow_laser_a_collision_effect) { }
		public CHirowLaserCollisionEffectData(HIROW_LASER_B_COLLISION_EFFECT collisionEffectType) : this((int)collisionEffectType, CBulletPrefabsPath.g_hirow_laser_b_collision_effect) { }
		public CHirowLaserCollisionEffectData(HIROW_LASER_C_COLLISION_EFFECT collisionEffectType) : this((int)collisionEffectType, CBulletPrefabsPath.g_hirow_laser_c_collision_effect) { }

		CHirowLaserCollisionEffectData(int collisionEffectType, string[] paths)
		{
			m_CollisionEffectType = collisionEffectType;
			// Unlike the muzzle flashes, this object is not deactivated, so it keeps the active
			// state of its prefab.
			m_CollisionEffect = GameObject.Instantiate(CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>(paths[m_CollisionEffectType]));
		}
	}

	/// <summary>
	/// Asset paths as "collection:name", one entry per size in the order of the HIROW_* enums.
	/// </summary>
	public class CBulletPrefabsPath
	{
		/// <summary>
		/// Only gun A has the extra ss size, in its bullet and fire-effect tables. Its collision
		/// table starts at s, like guns B and D.
		/// </summary>
		public static string[] g_hirow_shot_a = { "PetAttack:hirow_shot_a_ss", "PetAttack:hirow_shot_a_s", "PetAttack:hirow_shot_a_m", "PetAttack:hirow_shot_a_l" };
		public static string[] g_hirow_shot_a_fire_effect = { "PetAttack:hirow_shot_a_fire_effect_ss", "PetAttack:hirow_shot_a_fire_effect_s", "PetAttack:hirow_shot_a_fire_effect_m", "PetAttack:hirow_shot_a_fire_effect_l" };
		public static string[] g_hirow_shot_a_collision_effect = { "PetAttack:hirow_shot_a_collision_effect_s", "PetAttack:hirow_shot_a_collision_effect_m", "PetAttack:hirow_shot_a_collision_effect_l" };
		public static string[] g_hirow_shot_b = { "PetAttack:hirow_shot_b_s", "PetAttack:hirow_shot_b_m", "PetAttack:hirow_shot_b_l" };
		public static string[] g_hirow_shot_b_fire_effect = { "PetAttack:hirow_shot_b_fire_effect_s", "PetAttack:hirow_shot_b_fire_effect_m", "PetAttack:hirow_shot_b_fire_effect_l" };
		public static string[] g_hirow_shot_b_collision_effect = { "PetAttack:hirow_shot_b_collision_effect_s", "PetAttack:hirow_shot_b_collision_effect_m", "PetAttack:hirow_shot_b_collision_effect_l" };
		public static string[] g_hirow_shot_d = { "PetAttack:hirow_shot_d_s", "PetAttack:hirow_shot_d_m", "PetAttack:hirow_shot_d_l" };
		public static string[] g_hirow_shot_d_fire_effect = { "PetAttack:hirow_shot_d_fire_effect_s", "PetAttack:hirow_shot_d_fire_effect_m", "PetAttack:hirow_shot_d_fire_effect_l" };
		public static string[] g_hirow_shot_d_collision_effect = { "PetAttack:hirow_shot_d_collision_effect_s", "PetAttack:hirow_shot_d_collision_effect_m", "PetAttack:hirow_shot_d_collision_effect_l" };

		/// <summary>
		/// Every laser style has three tables (beam, fire effect, hit effect), each with the s, m
		/// and l sizes in that order.
		/// </summary>
		public static string[] g_hirow_laser_a = { "PetAttack:hirow_laser_a_s", "PetAttack:hirow_laser_a_m", "PetAttack:hirow_laser_a_l" };
		public static string[] g_hirow_laser_a_fire_effect = { "PetAttack:hirow_laser_a_fire_effect_s", "PetAttack:hirow_laser_a_fire_effect_m", "PetAttack:hirow_laser_a_fire_effect_l" };
		public static string[] g_hirow_laser_a_collision_effect = { "PetAttack:hirow_laser_a_collision_effect_s", "PetAttack:hirow_laser_a_collision_effect_m", "PetAttack:hirow_laser_a_collision_effect_l" };
		public static string[] g_hirow_laser_b = { "PetAttack:hirow_laser_b_s", "PetAttack:hirow_laser_b_m", "PetAttack:hirow_laser_b_l" };
		public static string[] g_hirow_laser_b_fire_effect = { "PetAttack:hirow_laser_b_fire_effect_s", "PetAttack:hirow_laser_b_fire_effect_m", "PetAttack:hirow_laser_b_fire_effect_l" };
		public static string[] g_hirow_laser_b_collision_effect = { "PetAttack:hirow_laser_b_collision_effect_s", "PetAttack:hirow_laser_b_collision_effect_m", "PetAttack:hirow_laser_b_collision_effect_l" };
		public static string[] g_hirow_laser_c = { "PetAttack:hirow_laser_c_s", "PetAttack:hirow_laser_c_m", "PetAttack:hirow_laser_c_l" };
		public static string[] g_hirow_laser_c_fire_effect = { "PetAttack:hirow_laser_c_fire_effect_s", "PetAttack:hirow_laser_c_fire_effect_m", "PetAttack:hirow_laser_c_fire_effect_l" };
		public static string[] g_hirow_laser_c_collision_effect = { "PetAttack:hirow_laser_c_collision_effect_s", "PetAttack:hirow_laser_c_collision_effect_m", "PetAttack:hirow_laser_c_collision_effect_l" };
	}
}
