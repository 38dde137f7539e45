/*
 * Holds the data for a pet's laser and shot attacks and creates their scene objects when the data
 * is built. A laser gets one hidden control object at its fire position, with its fire and
 * collision effects parented under it. Laser blocks are created later, one index at a time, into a
 * 32-slot array. A shot pattern bundles fire effects with per-bullet data, and its Release
 * destroys the effect objects and releases each bullet's pools. Every effect data constructor
 * instantiates its prefab immediately.
 */
using UnityEngine;
using SolteZo;

namespace RokiBulletData
{
    public class CRokiLaser
    {
        public int m_nLaserBlockSize;
        public float m_fPositionX;
        public float m_fPositionY;
        public int m_LaserType;
        public CRokiLaserFireEffectData m_FireEffectData;
        public CRokiLaserCollisionEffectData m_CollisionEffectData;
        public CRokiLaserObject[] m_LaserBlock;
        public CRokiLaserControlObject m_LaserControlObject;
        public int m_nDamage;

        /// <summary>
        /// Both effect data objects must be built before this is called, because their GameObjects
        /// already exist and are re-parented here.
        /// </summary>
        public CRokiLaser(int nDamage, float fPositionX, float fPositionY, int nLaserBlockSize, ROKI_LASER laserType, CRokiLaserFireEffectData fireEffectData, CRokiLaserCollisionEffectData collisionEffectData)
		{
            m_fPositionX = fPositionX;
            m_fPositionY = fPositionY;
            m_nDamage = nDamage;
            // The size is fixed at 32 here, so m_LaserBlock always has 32 slots and CreateBlock
            // accepts indexes 0 to 31.
            m_nLaserBlockSize = 32;
            m_LaserType = (int)laserType;
            m_FireEffectData = fireEffectData;
            m_CollisionEffectData = collisionEffectData;

            GameObject controlObject = new GameObject("_RokiLaserControlObject");
            m_LaserControlObject = controlObject.AddComponent<CRokiLaserControlObject>();
            m_LaserControlObject.Init();
            m_LaserControlObject.m_Transform.position = new Vector3(m_fPositionX, m_fPositionY, 0);
            // Assigning transform.parent keeps the world position, so the position is set again to
            // snap each effect onto the control object.
            m_FireEffectData.m_FireEffect.transform.parent = m_LaserControlObject.transform;
            m_FireEffectData.m_FireEffect.transform.position = m_LaserControlObject.m_Transform.position;
            m_CollisionEffectData.m_CollisionEffect.transform.parent = m_LaserControlObject.transform;
            m_CollisionEffectData.m_CollisionEffect.transform.position = m_LaserControlObject.m_Transform.position;

            // Back reference so the control object can reach this laser's data.
            m_LaserControlObject.m_LaserData = this;

            m_LaserBlock = new CRokiLaserObject[m_nLaserBlockSize];

            // The control object, and with it both effects, starts hidden.
            m_LaserControlObject.m_This.SetActive(false);
        }

        /// <summary>
        /// Fills one slot: instantiates the laser prefab chosen by m_LaserType, links it to the
        /// control object, parents it there, copies the damage and leaves it hidden.
        /// </summary>
        public void CreateBlock(int nIndex)
        {
            m_LaserBlock[nIndex] = ((GameObject)GameObject.Instantiate(CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>(CBulletPrefabsPath.g_roki_laser[m_LaserType]))).GetComponent<CRokiLaserObject>();
            m_LaserBlock[nIndex].m_LaserCtrl = m_LaserControlObject;
            m_LaserBlock[nIndex].Init(nIndex, m_fPositionX, m_fPositionY);
            m_LaserBlock[nIndex].m_Transform.parent = m_LaserControlObject.m_Transform;
            m_LaserBlock[nIndex].m_nDamage = m_nDamage;
            m_LaserBlock[nIndex].m_This.SetActive(false);
        }
    }

    public class CRokiLaserFireEffectData
    {
        public int m_FireEffectType;
        public GameObject m_FireEffect;

        /// <summary>
        /// The instance is created right away and left active, unlike those made by
        /// CRokiFireEffectData.
        /// </summary>
        public CRokiLaserFireEffectData(ROKI_LASER_FIRE_EFFECT fireEffectType)
        {
            m_FireEffectType = (int)fireEffectType;
            m_FireEffect = (GameObject)GameObject.Instantiate(CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>(CBulletPrefabsPath.g_roki_laser_fire_effect[m_FireEffectType]));
        }
    }

    public class CRokiLaserCollisionEffectData
    {
        public int m_CollisionEffectType;
        public GameObject m_CollisionEffect;

        public CRokiLaserCollisionEffectData(ROKI_LASER_COLLISION_EFFECT collisionEffectType)
        {
            m_CollisionEffectType = (int)collisionEffectType;
            m_CollisionEffect = (GameObject)GameObject.Instantiate(CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>(CBulletPrefabsPath.g_roki_laser_collision_effect[m_CollisionEffectType]));
        }
    }

    public class CRokiBullet
    {
        public float m_fDelay;
        public CRokiFireEffectData[] m_FireEffectData;
        public CRokiBulletData[] m_BulletData;

        public CRokiBullet(float fDelay, CRokiFireEffectData[] fireEffectData, CRokiBulletData[] bulletData)
        {
            m_fDelay = fDelay;
            m_FireEffectData = fireEffectData;
            m_BulletData = bulletData;
        }

        /// <summary>
        /// Undoes what the parts' constructors created: destroys each fire effect object and
        /// releases both pools of each bullet entry.
        /// </summary>
        public void Release()
        {
            for (int i = 0; i < m_FireEffectData.Length; ++i)
            {
                GameObject.Destroy(m_FireEffectData[i].m_FireEffect);
            }

            for (int i = 0; i < m_BulletData.Length; ++i)
            {
                m_BulletData[i].m_CollisionPool.Release();
                m_BulletData[i].m_BulletPool.Release();
            }
        }
    }

    public class CRokiFireEffectData
    {
        public int m_FireEffectType;
        public float m_fPositionX;
        public float m_fPositionY;
        public float m_fAngle;
        public GameObject m_FireEffect;

        /// <summary>
        /// The two overloads differ only in which path table the enum indexes, laser or shot fire
        /// effects. Both store the offset and angle and keep the instance hidden until it is used.
        /// </summary>
        public CRokiFireEffectData(ROKI_LASER_FIRE_EFFECT fireEffectType, float fPositionX, float fPositionY, float fAngle)
        {
            m_FireEffectType = (int)fireEffectType;
            m_fPositionX = fPositionX;
            m_fPositionY = fPositionY;
            m_fAngle = fAngle;
            m_FireEffect = (GameObject)GameObject.Instantiate(CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>(CBulletPrefabsPath.g_roki_laser_fire_effect[m_FireEffectType]));
            m_FireEffect.SetActive(false);
        }

        public CRokiFireEffectData(ROKI_SHOT_FIRE_EFFECT fireEffectType, float fPositionX, float fPositionY, float fAngle)
        {
            m_FireEffectType = (int)fireEffectType;
            m_fPositionX = fPositionX;
            m_fPositionY = fPositionY;
            m_fAngle = fAngle;
            m_FireEffect = (GameObject)GameObject.Instantiate(CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>(CBulletPrefabsPath.g_roki_shot_fire_effect[m_FireEffectType]));
            m_FireEffect.SetActive(false);
        }
    }
}
