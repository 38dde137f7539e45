/*
 * Describes one bullet line of a shot pattern and builds the two object pools it fires from, one
 * for bullets and one for hit effects. The constructor overload chosen by the enum types sets a
 * private kind, 0 for shot and 2 for laser. Both pool builders switch on that kind to pick a
 * prefab path table. CBulletPrefabsPath supplies those tables, each listing s, m and l variants.
 */
using UnityEngine;
using SolteZo;

namespace RokiBulletData
{
    public class CRokiBulletData
    {
        /// <summary>
        /// Index into a path table; which table is used depends on m_nBulletType.
        /// </summary>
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

        /// <summary>
        /// Kind selector read by both pool builders; the constructors set it before building any
        /// pool.
        /// </summary>
        private int m_nBulletType;
        public GameObject m_This;

        public CRokiBulletData(int nDamage, ROKI_SHOT bulletType,
        ROKI_SHOT_COLLISION_EFFECT collisionType,
        float fSpeed, float fVelocity, float fPositionX, float fPositionY, float fAngle)
        {
            m_nBulletType = 0;

            m_BulletType = (int)bulletType;
            m_CollisionType = (int)collisionType;
            m_fSpeed = fSpeed;
            m_fVelocity = fVelocity;
            m_fPositionX = fPositionX;
            m_fPositionY = fPositionY;
            m_fAngle = fAngle;
            m_nDamage = nDamage;

            // The pools are built last because they read m_nBulletType, m_BulletType and
            // m_CollisionType, which are set above.
            CreateBulletPool();
            CreateCollisionPool();
        }

        public CRokiBulletData(int nDamage, ROKI_LASER bulletType,
        ROKI_LASER_COLLISION_EFFECT collisionType,
        float fSpeed, float fVelocity, float fPositionX, float fPositionY, float fAngle)
        {
            m_nBulletType = 2;

            m_BulletType = (int)bulletType;
            m_CollisionType = (int)collisionType;
            m_fSpeed = fSpeed;
            m_fVelocity = fVelocity;
            m_fPositionX = fPositionX;
            m_fPositionY = fPositionY;
            m_fAngle = fAngle;
            m_nDamage = nDamage;

            CreateBulletPool();
            CreateCollisionPool();
        }

        /// <summary>
        /// Loads the prefab from the table chosen by kind, indexed by m_BulletType. It then creates
        /// a new empty GameObject named after the prefab and builds a pool of 10 under it.
        /// </summary>
        public void CreateBulletPool()
        {
            m_BulletPool = new CObjectPool();

            switch (m_nBulletType)
            {
            case 0:
                m_BulletPool.m_ObjectPrefab = CSolteZo.Instance.assetBundleManager.LoadObject<CRokiBulletObject>(CBulletPrefabsPath.g_roki_shot[m_BulletType]);
                break;
            case 1:
                m_BulletPool.m_ObjectPrefab = CSolteZo.Instance.assetBundleManager.LoadObject<CRokiBulletObject>(CBulletPrefabsPath.g_roki_shot[m_BulletType]);
                break;
            case 2:
                m_BulletPool.m_ObjectPrefab = CSolteZo.Instance.assetBundleManager.LoadObject<CRokiBulletObject>(CBulletPrefabsPath.g_roki_laser[m_BulletType]);
                break;
            }

            m_This = new GameObject(m_BulletPool.m_ObjectPrefab.name);
            m_BulletPool.CreatePool(m_This.transform, 10, false);
        }

        /// <summary>
        /// Same steps as CreateBulletPool for the hit effect, indexed by m_CollisionType, so each
        /// CRokiBulletData creates two holder GameObjects.
        /// </summary>
        public void CreateCollisionPool()
        {
            m_CollisionPool = new CObjectPool();

            switch (m_nBulletType)
            {
            case 0:
                m_CollisionPool.m_ObjectPrefab = CSolteZo.Instance.assetBundleManager.LoadObject<CRokiCollisionEffectObject>(CBulletPrefabsPath.g_roki_shot_collision_effect[m_CollisionType]);
                break;
            case 1:
                m_CollisionPool.m_ObjectPrefab = CSolteZo.Instance.assetBundleManager.LoadObject<CRokiCollisionEffectObject>(CBulletPrefabsPath.g_roki_shot_collision_effect[m_CollisionType]);
                break;
            case 2:
                m_CollisionPool.m_ObjectPrefab = CSolteZo.Instance.assetBundleManager.LoadObject<CRokiCollisionEffectObject>(CBulletPrefabsPath.g_roki_laser_collision_effect[m_CollisionType]);
                break;
            }

            m_This = new GameObject(m_CollisionPool.m_ObjectPrefab.name);
            m_CollisionPool.CreatePool(m_This.transform, 10, false);
        }
    }

    /// <summary>
    /// Each table lists the s, m and l variants in that order, so any enum value used as an index
    /// must be 0, 1 or 2.
    /// </summary>
    public class CBulletPrefabsPath
    {
        public static string[] g_roki_shot_fire_effect = new string[]{ "PetAttack:roki_shot_fire_effect_s", "PetAttack:roki_shot_fire_effect_m",
            "PetAttack:roki_shot_fire_effect_l"};

        public static string[] g_roki_shot_collision_effect = new string[]{ "PetAttack:roki_shot_collision_effect_s", "PetAttack:roki_shot_collision_effect_m",
            "PetAttack:roki_shot_collision_effect_l"};

        public static string[] g_roki_shot = new string[]{ "PetAttack:roki_shot_s", "PetAttack:roki_shot_m", "PetAttack:roki_shot_l"};

        public static string[] g_roki_laser_fire_effect = new string[]{ "PetAttack:roki_laser_fire_effect_s", "PetAttack:roki_laser_fire_effect_m",
            "PetAttack:roki_laser_fire_effect_l"};

        public static string[] g_roki_laser = new string[]{ "PetAttack:roki_laser_s", "PetAttack:roki_laser_m", "PetAttack:roki_laser_l"};

        public static string[] g_roki_laser_collision_effect = new string[]{ "PetAttack:roki_laser_collision_effect_s", "PetAttack:roki_laser_collision_effect_m",
            "PetAttack:roki_laser_collision_effect_l"};
    };
}
