/*
 * Builds the object trees for three laser styles and holds the effect and bullet data used when
 * firing. Each CHirowLaser constructor does the following: it creates a new control GameObject,
 * parents the fire and collision effects to it at the firing position, instantiates the laser
 * block prefabs chosen by laser type, links each block back to the control with its damage, and
 * then deactivates the control so the whole tree starts hidden. Styles A and B use
 * CHirowLaserControlObject with 32 blocks, while style C uses CHirowHomingLaserControlObject with
 * 16 blocks, and in every constructor only the control matching the style is non-null.
 * CHirowBullet.Release destroys a pattern's fire effects and releases its pools.
 */
using UnityEngine;

namespace HirowBulletData
{
    public class CHirowLaser
    {
        /// <summary>
        /// Each constructor sets this to 32 for styles A and B or 16 for style C, and it sizes
        /// m_LaserBlock.
        /// </summary>
        public int m_nLaserBlockSize;
        public float m_fPositionX;
        public float m_fPositionY;

        /// <summary>
        /// This is the style-specific enum stored as an int, and it indexes g_hirow_laser_a, _b or
        /// _c according to the constructor used.
        /// </summary>
        public int m_LaserType;
        public HIROW_LASER_STYLE m_LaserStyle;
        /// <summary>
        /// Only the style B constructor takes this from its argument; styles A and C leave it at 0.
        /// </summary>
        public int m_InsideIdx;
        public CHirowLaserFireEffectData m_FireEffectData;
        public CHirowLaserCollisionEffectData m_CollisionEffectData;
        public CHirowLaserObject[] m_LaserBlock;
        public CHirowLaserControlObject m_LaserControlObject;
        public CHirowHomingLaserControlObject m_HomingLaserControlObject;
        /// <summary>
        /// This is false for style A and true for styles B and C.
        /// </summary>
        public bool m_bFollow;
        public CFighter m_Fighter;

        public CHirowLaser(int nDamage, float fPositionX, float fPositionY, int nLaserBlockSize, HIROW_LASER_A laserType,
            CHirowLaserFireEffectData fireEffectData, CHirowLaserCollisionEffectData collisionEffectData)
        {
            m_fPositionX = fPositionX;
            m_fPositionY = fPositionY;

            m_nLaserBlockSize = 32;
            m_LaserType = (int)laserType;
            m_LaserStyle = HIROW_LASER_STYLE.A;

            m_InsideIdx = 0;

            m_FireEffectData = fireEffectData;
            m_CollisionEffectData = collisionEffectData;

            m_bFollow = false;

            // A fresh GameObject is made per laser, and its control component becomes the parent
            // of both effects and all blocks.
            GameObject go = new GameObject("_HirowLaserControlObject");

            m_HomingLaserControlObject = null;
            m_LaserControlObject = go.AddComponent<CHirowLaserControlObject>();
            m_LaserControlObject.Init();
            m_LaserControlObject.m_Transform.position = new Vector3(m_fPositionX, m_fPositionY, 0.0f);
            // The effects are parented first and then moved onto the control position, so both
            // start at the firing point.
            m_FireEffectData.m_FireEffect.transform.parent = m_LaserControlObject.transform;
            m_FireEffectData.m_FireEffect.transform.position = m_LaserControlObject.m_Transform.position;
            m_CollisionEffectData.m_CollisionEffect.transform.parent = m_LaserControlObject.transform;
            m_CollisionEffectData.m_CollisionEffect.transform.position = m_LaserControlObject.m_Transform.position;
            // This back-reference lets the control reach this object's blocks, style and effect
            // data.
            m_LaserControlObject.m_LaserData = this;

            m_LaserBlock = new CHirowLaserObject[m_nLaserBlockSize];
            for (int i = 0; i < m_LaserBlock.Length; ++i)
            {
                m_LaserBlock[i] = GameObject.Instantiate(SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>(CBulletPrefabsPath.g_hirow_laser_a[m_LaserType])).GetComponent<CHirowLaserObject>();
                // Each block receives its index and the firing position before it is parented, and
                // Unity keeps the world position when the parent is assigned.
                m_LaserBlock[i].Init(i, m_fPositionX, m_fPositionY);
                m_LaserBlock[i].m_Transform.parent = m_LaserControlObject.m_Transform;

                m_LaserBlock[i].m_LaserCtrl = m_LaserControlObject;
                // Style A blocks link only to the plain control, so the homing link is cleared.
                m_LaserBlock[i].m_HomingLaserCtrl = null;

                m_LaserBlock[i].m_nDamage = nDamage;
            }
            // Deactivating the control also hides every child block and effect, so the laser
            // starts inactive.
            m_LaserControlObject.m_This.SetActive(false);
        }

        public CHirowLaser(int nDamage, float fPositionX, float fPositionY, float fRotation, int insideIdx, HIROW_LASER_B laserType,
            CHirowLaserFireEffectData fireEffectData, CHirowLaserCollisionEffectData collisionEffectData)
        {
            m_fPositionX = fPositionX;
            m_fPositionY = fPositionY;

            m_nLaserBlockSize = 32;
            m_LaserType = (int)laserType;
            m_LaserStyle = HIROW_LASER_STYLE.B;

            m_InsideIdx = insideIdx;

            m_FireEffectData = fireEffectData;
            m_CollisionEffectData = collisionEffectData;

            m_bFollow = true;

            GameObject go = new GameObject("_HirowLaserControlObject");

            m_HomingLaserControlObject = null;
            m_LaserControlObject = go.AddComponent<CHirowLaserControlObject>();
            m_LaserControlObject.Init();
            m_LaserControlObject.m_Transform.position = new Vector3(m_fPositionX, m_fPositionY, 0.0f);
            // This value is stored as the base angle and is also applied below as a z rotation of
            // -fRotation, so a positive value turns clockwise; for example, 90 points the up axis
            // to the right.
            m_LaserControlObject.m_fBaseAngle = fRotation;
            m_FireEffectData.m_FireEffect.transform.parent = m_LaserControlObject.transform;
            m_FireEffectData.m_FireEffect.transform.position = m_LaserControlObject.m_Transform.position;
            m_CollisionEffectData.m_CollisionEffect.transform.parent = m_LaserControlObject.transform;
            m_CollisionEffectData.m_CollisionEffect.transform.position = m_LaserControlObject.m_Transform.position;
            m_LaserControlObject.m_LaserData = this;

            m_LaserBlock = new CHirowLaserObject[m_nLaserBlockSize];
            for (int i = 0; i < m_LaserBlock.Length; ++i)
            {
                m_LaserBlock[i] = GameObject.Instantiate(SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>(CBulletPrefabsPath.g_hirow_laser_b[m_LaserType])).GetComponent<CHirowLaserObject>();
                m_LaserBlock[i].Init(i, m_fPositionX, m_fPositionY);
                m_LaserBlock[i].m_Transform.parent = m_LaserControlObject.m_Transform;

                m_LaserBlock[i].m_LaserCtrl = m_LaserControlObject;
                m_LaserBlock[i].m_HomingLaserCtrl = null;

                m_LaserBlock[i].m_nDamage = nDamage;
            }
            m_LaserControlObject.m_This.SetActive(false);

            // The rotation is applied after the blocks are parented, so it turns the whole tree
            // around the control's position.
            m_LaserControlObject.m_Transform.rotation = Quaternion.Euler(0.0f, 0.0f, -fRotation);
        }

        public CHirowLaser(int nDamage, float fPositionX, float fPositionY, float fRotation, HIROW_LASER_C laserType,
            CHirowLaserFireEffectData fireEffectData, CHirowLaserCollisionEffectData collisionEffectData)
        {
            m_fPositionX = fPositionX;
            m_fPositionY = fPositionY;

            m_nLaserBlockSize = 16;
            m_LaserType = (int)laserType;
            m_LaserStyle = HIROW_LASER_STYLE.C;

            m_InsideIdx = 0;

            m_FireEffectData = fireEffectData;
            m_CollisionEffectData = collisionEffectData;

            m_bFollow = true;

            GameObject go = new GameObject("_HirowLaserControlObject");

            m_LaserControlObject = null;
            // Style C uses the homing control and m_LaserControlObject stays null, so code using
            // this laser has to pick the control by m_LaserStyle.
            m_HomingLaserControlObject = go.AddComponent<CHirowHomingLaserControlObject>();
            m_HomingLaserControlObject.Init();
            m_HomingLaserControlObject.m_Transform.position = new Vector3(m_fPositionX, m_fPositionY, 0.0f);
            m_FireEffectData.m_FireEffect.transform.parent = m_HomingLaserControlObject.transform;
            m_FireEffectData.m_FireEffect.transform.position = m_HomingLaserControlObject.m_Transform.position;
            m_HomingLaserControlObject.m_fBaseAngle = fRotation;
            m_CollisionEffectData.m_CollisionEffect.transform.parent = m_HomingLaserControlObject.transform;
            m_CollisionEffectData.m_CollisionEffect.transform.position = m_HomingLaserControlObject.m_Transform.position;
            m_HomingLaserControlObject.m_LaserData = this;

            m_LaserBlock = new CHirowLaserObject[m_nLaserBlockSize];
            for (int i = 0; i < m_LaserBlock.Length; ++i)
            {
                m_LaserBlock[i] = GameObject.Instantiate(SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>(CBulletPrefabsPath.g_hirow_laser_c[m_LaserType])).GetComponent<CHirowLaserObject>();
                m_LaserBlock[i].Init(i, m_fPositionX, m_fPositionY);
                m_LaserBlock[i].m_Transform.parent = m_HomingLaserControlObject.m_Transform;

                // Blocks link only to the homing control and the plain link is null, which is the
                // reverse of styles A and B.
                m_LaserBlock[i].m_LaserCtrl = null;
                m_LaserBlock[i].m_nDamage = nDamage;

                m_LaserBlock[i].m_HomingLaserCtrl = m_HomingLaserControlObject;
            }
            m_HomingLaserControlObject.m_This.SetActive(false);

            // As in style B, the negated angle makes positive values turn clockwise, and the
            // rotation is applied to the already parented blocks and effects.
            m_HomingLaserControlObject.m_Transform.rotation = Quaternion.Euler(0.0f, 0.0f, -fRotation);
        }
    }


    // LaserFireEffectData
    public class CHirowLaserFireEffectData
    {
        /// <summary>
        /// This is the effect enum stored as an int, and it indexes the prefab path array that
        /// matches the constructor's enum type.
        /// </summary>
        public int m_FireEffectType;
        public GameObject m_FireEffect;

        public CHirowLaserFireEffectData(HIROW_LASER_A_FIRE_EFFECT fireEffectType)
        {
            m_FireEffectType = (int)fireEffectType;
            // The effect is instantiated immediately from the loaded prefab and stays unparented
            // until a CHirowLaser constructor attaches it to its control.
            m_FireEffect = GameObject.Instantiate(SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>(CBulletPrefabsPath.g_hirow_laser_a_fire_effect[m_FireEffectType]));
        }

        public CHirowLaserFireEffectData(HIROW_LASER_B_FIRE_EFFECT fireEffectType)
        {
            m_FireEffectType = (int)fireEffectType;
            m_FireEffect = GameObject.Instantiate(SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>(CBulletPrefabsPath.g_hirow_laser_b_fire_effect[m_FireEffectType]));
        }

        public CHirowLaserFireEffectData(HIROW_LASER_C_FIRE_EFFECT fireEffectType)
        {
            m_FireEffectType = (int)fireEffectType;
            m_FireEffect = GameObject.Instantiate(SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>(CBulletPrefabsPath.g_hirow_laser_c_fire_effect[m_FireEffectType]));
        }
    }
    /// <summary>
    /// Groups one firing pattern: a delay, its fire effect data, and bullet data that each own a
    /// bullet pool and a collision pool.
    /// </summary>
    public class CHirowBullet
    {
        public float m_fDelay;
        public CHirowFireEffectData[] m_FireEffectData;
        public CHirowBulletData[] m_BulletData;

        public CHirowBullet(float fDelay, CHirowFireEffectData[] fireEffectData, CHirowBulletData[] bulletData)
        {
            m_fDelay = fDelay;
            m_FireEffectData = fireEffectData;
            m_BulletData = bulletData;
        }

        public void Release()
        {
            // Every fire effect object is destroyed first; both arrays must be non-null, or these
            // loops throw.
            for (int i = 0; i < m_FireEffectData.Length; ++i)
            {
                GameObject.Destroy(m_FireEffectData[i].m_FireEffect);
            }
            for (int j = 0; j < m_BulletData.Length; ++j)
            {
                // For each bullet data entry, the collision pool is released before the bullet
                // pool.
                m_BulletData[j].m_CollisionPool.Release();
                m_BulletData[j].m_BulletPool.Release();
            }
        }
    }
}
