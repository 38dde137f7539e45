/*
 * Builds one laser's scene objects. The constructor creates a control GameObject that carries
 * CBuriLaserControlObject. It parents the fire and collision effect instances under that object,
 * then instantiates a row of laser block prefabs stacked upward from the start point, each linked
 * back to the controller. Each effect data class instantiates its prefab when constructed, picking
 * the asset by casting its enum to an index into the CBulletPrefabsPath tables. Those tables are
 * parallel arrays of ten entries, so every type index must fall in 0 to 9. The laser is left
 * inactive until an attack enables it.
 */
using UnityEngine;

namespace BuriBulletData
{
	public class CBuriLaser
	{
        /// <summary>
        /// Count of blocks built for this laser; it also fixes the length of m_LaserBlock.
        /// </summary>
        public int m_nLaserBlockSize;
		public float	m_fPositionX;
		public float	m_fPositionY;
		/// <summary>
		/// Enum value kept as an int so it can index the CBulletPrefabsPath tables directly.
		/// </summary>
		public int 	m_LaserType;
		public CBuriLaserFireEffectData  m_FireEffectData;
        public CBuriLaserCollisionEffectData  m_CollisionEffectData;
        public CBuriLaserObject[] m_LaserBlock;
        public CBuriLaserControlObject  m_LaserControlObject;

        /// <summary>
        /// nDamage is copied onto every block. The position is used here as a world point, and
        /// CBuriLaserAttack.Init later re-applies it as an offset from the owner. Both effect data
        /// objects must already hold instantiated effects.
        /// </summary>
        public CBuriLaser(int nDamage, float fPositionX, float fPositionY, int nLaserBlockSize, BURI_LASER laserType, 
            CBuriLaserFireEffectData fireEffectData, CBuriLaserCollisionEffectData collisionEffectData)
		{
			m_fPositionX = fPositionX;
			m_fPositionY = fPositionY;

			m_nLaserBlockSize = nLaserBlockSize;
			m_LaserType = (int)laserType;
			m_FireEffectData = fireEffectData;
            m_CollisionEffectData = collisionEffectData;

			GameObject gameObject = new GameObject("_BuriLaserControlObject");
			m_LaserControlObject = gameObject.AddComponent<CBuriLaserControlObject>();
            // Init caches transform and gameObject, so it has to run before m_Transform is read on
            // the next line.
            m_LaserControlObject.Init();
            m_LaserControlObject.m_Transform.position = new Vector3(m_fPositionX, m_fPositionY, 0f);
            // Parenting the effects under the controller makes them move with it and go inactive
            // with it.
            m_FireEffectData.m_FireEffect.transform.parent = m_LaserControlObject.transform;
            m_FireEffectData.m_FireEffect.transform.position = m_LaserControlObject.m_Transform.position;

            m_CollisionEffectData.m_CollisionEffect.transform.parent = m_LaserControlObject.transform;
            m_CollisionEffectData.m_CollisionEffect.transform.position = m_LaserControlObject.m_Transform.position;
            // This back-reference lets the controller's OnEnable, Update and collision handlers
            // walk m_LaserBlock.
            m_LaserControlObject.m_LaserData = this;

            m_LaserBlock = new CBuriLaserObject[m_nLaserBlockSize];
            for (int i = 0; i < m_LaserBlock.Length; i++)
            {
                // Each block is a new instance of the prefab for this laser type. The tag and
                // length are set before Init because Init uses them to choose the block's frame.
                // Init places block i at i block-heights above the start, e.g. with blocks 0.2
                // tall, block 3 sits 0.6 higher.
                m_LaserBlock[i] = Object.Instantiate(SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>(CBulletPrefabsPath.g_buri_laser[m_LaserType])).GetComponent<CBuriLaserObject>();
                m_LaserBlock[i].m_spriteTag = CBulletPrefabsPath.g_buri_laser_tag[(int)m_LaserType];
                m_LaserBlock[i].m_nSpriteLength = CBulletPrefabsPath.g_buri_laser_sprite_length[(int)m_LaserType];
                m_LaserBlock[i].Init(i, m_fPositionX, m_fPositionY);

                m_LaserBlock[i].m_nDamage = nDamage;
                // Parenting after Init keeps the stacked world position while the block follows
                // the controller.
                m_LaserBlock[i].m_Transform.parent = m_LaserControlObject.m_Transform;
                m_LaserBlock[i].m_LaserCtrl = m_LaserControlObject;
            }
            // The laser starts hidden. When StartAttack activates it, OnEnable hides every block
            // so the beam grows again from block 0.
            m_LaserControlObject.m_This.SetActive(false);
		}
	}

    /// <summary>
    /// Owns one fire effect instance, which the constructor loads and instantiates right away.
    /// </summary>
    public class CBuriLaserFireEffectData
    {
        public int   m_FireEffectType;
        public GameObject m_FireEffect;

        public CBuriLaserFireEffectData(BURI_LASER_FIRE_EFFECT fireEffectType)
        {
            m_FireEffectType = (int)fireEffectType;
            m_FireEffect = Object.Instantiate(SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>(CBulletPrefabsPath.g_buri_laser_fire_effect[(int)m_FireEffectType])) as GameObject;
        }
    }

    /// <summary>
    /// Owns one collision effect instance, which is instantiated on construction and later moved to
    /// the beam head by the controller.
    /// </summary>
    public class CBuriLaserCollisionEffectData
    {
        public int m_CollisionEffectType;
        public GameObject m_CollisionEffect;

        public CBuriLaserCollisionEffectData(BURI_LASER_COLLISION_EFFECT collisionEffectType)
        {
            m_CollisionEffectType = (int)collisionEffectType;
            m_CollisionEffect = Object.Instantiate(SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>(CBulletPrefabsPath.g_buri_laser_collision_effect[(int)m_CollisionEffectType])) as GameObject;
        }
    }

    /// <summary>
    /// Lookup tables indexed by a type cast to int. Every array has ten entries, so the index must
    /// stay in 0 to 9.
    /// </summary>
    public class CBulletPrefabsPath
    {
        /// <summary>
        /// Number of sprite frames per laser type. CBuriLaserObject.Init cycles a block's frame by
        /// index, e.g. a length of 3 gives frames 1,2,3,1,… along the beam.
        /// </summary>
        public static int[] g_buri_laser_sprite_length = new int[10] {2,2,2,3,3,3,4,4,4,5};
        /// <summary>
        /// Sprite name prefixes; a 1-based frame number is appended to form each block's sprite
        /// name.
        /// </summary>
        public static string[] g_buri_laser_tag = new string[10]  { "buri001_0", "buri002_0", "buri003_0", "buri004_0", "buri005_0", "buri006_0", "buri007_0", "buri008_0", "buri009_0", "buri010_0" };
        /// <summary>
        /// Asset bundle keys passed to LoadObject. Their order must match the enum values cast to
        /// int.
        /// </summary>
        public static string[] g_buri_laser_fire_effect = new string[10] 
        { 
            "MiniPetAttack:buri_laser_fire_effect_01", 
            "MiniPetAttack:buri_laser_fire_effect_02", 
            "MiniPetAttack:buri_laser_fire_effect_03", 
            "MiniPetAttack:buri_laser_fire_effect_04", 
            "MiniPetAttack:buri_laser_fire_effect_05", 
            "MiniPetAttack:buri_laser_fire_effect_06", 
            "MiniPetAttack:buri_laser_fire_effect_07", 
            "MiniPetAttack:buri_laser_fire_effect_08", 
            "MiniPetAttack:buri_laser_fire_effect_09", 
            "MiniPetAttack:buri_laser_fire_effect_10"
        };

        public static string[] g_buri_laser = new string[10] 
        { 
            "MiniPetAttack:buri_laser_01", 
            "MiniPetAttack:buri_laser_02", 
            "MiniPetAttack:buri_laser_03", 
            "MiniPetAttack:buri_laser_04", 
            "MiniPetAttack:buri_laser_05", 
            "MiniPetAttack:buri_laser_06", 
            "MiniPetAttack:buri_laser_07", 
            "MiniPetAttack:buri_laser_08", 
            "MiniPetAttack:buri_laser_09", 
            "MiniPetAttack:buri_laser_10"
        };

        public static string[] g_buri_laser_collision_effect = new string[10] 
        { 
            "MiniPetAttack:buri_laser_collision_effect_01", 
            "MiniPetAttack:buri_laser_collision_effect_02", 
            "MiniPetAttack:buri_laser_collision_effect_03", 
            "MiniPetAttack:buri_laser_collision_effect_04", 
            "MiniPetAttack:buri_laser_collision_effect_05", 
            "MiniPetAttack:buri_laser_collision_effect_06", 
            "MiniPetAttack:buri_laser_collision_effect_07", 
            "MiniPetAttack:buri_laser_collision_effect_08", 
            "MiniPetAttack:buri_laser_collision_effect_09", 
            "MiniPetAttack:buri_laser_collision_effect_10"
        };
    }
}
