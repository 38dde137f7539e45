/*
 * Data objects for a shot from several emitters. CHiconBullet groups a delay with fire effect and
 * bullet data, and its Release destroys the fire effects and releases both pools of each bullet
 * entry. CHiconFireEffectData instantiates its effect prefab hidden. CHiconBulletData records
 * spawn parameters and builds a bullet pool and a hit effect pool of ten objects, each under a new
 * empty holder named after its prefab.
 */
using UnityEngine;
using HiconBulletData;

namespace HiconBulletData
{
    public class CHiconBullet
    {
        public float     m_fDelay;
        public CHiconFireEffectData[]  m_FireEffectData;
        public CHiconBulletData[]  m_BulletData;

        public CHiconBullet(float fDelay, CHiconFireEffectData[] fireEffectData, CHiconBulletData[] bulletData)
        {
            m_fDelay = fDelay;
            m_FireEffectData = fireEffectData;
            m_BulletData = bulletData;
        }

        /// <summary>
        /// Effect objects are destroyed directly, while pooled bullets and hits are left to each
        /// pool's Release.
        /// </summary>
        public void Release()
        {
            for (int i = 0; i < m_FireEffectData.Length; i++)
            {
                Object.Destroy(m_FireEffectData[i].m_FireEffect);
            }

            for (int i = 0; i < m_BulletData.Length; i++)
            {
                m_BulletData[i].m_CollisionPool.Release();
                m_BulletData[i].m_BulletPool.Release();
            }
        }
    }

    public class CHiconFireEffectData
    {
        public int   m_FireEffectType;
        public float m_fPositionX;
        public float m_fPositionY;
        public float m_fAngle;
        public GameObject m_FireEffect;

        public CHiconFireEffectData(HICON_SHOT_FIRE_EFFECT fireEffectType, float fPositionX, float fPositionY, float fAngle)
        {
            m_FireEffectType = (int)fireEffectType;
            m_fPositionX = fPositionX;
            m_fPositionY = fPositionY;
            m_fAngle = fAngle;
            m_FireEffect = GameObject.Instantiate(SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>(CBulletPrefabsPath.g_hicon_shot_fire_effect[m_FireEffectType])) as GameObject;
            // Created inactive so the effect stays hidden until a shot shows it.
            m_FireEffect.SetActive(false);
        }
    }

    public class CHiconBulletData
    {
        /// <summary>
        /// The constructor sets this to 0, which selects the case 0 prefab in both pool builders.
        /// </summary>
        private int m_nBulletType;

        /// <summary>
        /// Enum values kept as ints to index the prefab path tables.
        /// </summary>
        public int m_BulletType;
        public int m_CollisionType;

        public float m_fSpeed;
        public float m_fVelocity;
        public float m_fPositionX;
        public float m_fPositionY;
        public float m_fAngle;
        public int  m_nDamage;
        public CObjectPool  m_BulletPool;
        public CObjectPool  m_CollisionPool;
        public GameObject m_This;

        /// <summary>
        /// Both pools are built at once, so the assets must be loadable at construction.
        /// </summary>
        public CHiconBulletData(int nDamage, HICON_SHOT bulletType, HICON_SHOT_COLLISION_EFFECT collisionType, float fSpeed, float fVelocity, float fPositionX, float fPositionY, float fAngle)
        {
            m_nDamage = nDamage;
            m_nBulletType = 0;

            m_BulletType = (int)bulletType;
            m_CollisionType = (int)collisionType;
            m_fSpeed = fSpeed;
            m_fVelocity = fVelocity;
            m_fPositionX = fPositionX;
            m_fPositionY = fPositionY;
            m_fAngle = fAngle;

            // The bullet pool is built first. The collision pool then reassigns m_This, so
            // afterwards m_This is the collision holder.
            CreateBulletPool();
            CreateCollisionPool();
        }

        public void CreateBulletPool()
        {
            m_BulletPool = new CObjectPool();
            switch (m_nBulletType)
            {
                case 0:
                m_BulletPool.m_ObjectPrefab = SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<CHiconBulletObject>(CBulletPrefabsPath.g_hicon_shot[m_BulletType]);
                    break;

            }
            
            // A holder object for the pooled bullets; CreatePool receives its transform and a
            // count of 10.
            m_This = new GameObject(m_BulletPool.m_ObjectPrefab.name);
            m_BulletPool.CreatePool(m_This.transform, 10, false);
        }

        public void CreateCollisionPool()
        {
            m_CollisionPool = new CObjectPool();
            switch (m_nBulletType)
            {
                case 0:
                    m_CollisionPool.m_ObjectPrefab = SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<CHiconCollisionEffectObject>(CBulletPrefabsPath.g_hicon_shot_collision_effect[m_CollisionType]);
                    break;

                case 1:
                    m_CollisionPool.m_ObjectPrefab = SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<CHiconCollisionEffectObject>(CBulletPrefabsPath.g_hicon_shot_collision_effect[m_CollisionType]);
                    break;
            }

            // Reassigns m_This to the hit effect holder, replacing the bullet holder reference.
            m_This = new GameObject(m_CollisionPool.m_ObjectPrefab.name);
            m_CollisionPool.CreatePool(m_This.transform, 10, false);
        }
    }
}
