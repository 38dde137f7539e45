/*
 * Builds the scene objects for one Kio laser. The CKioLaser constructor creates a control
 * GameObject with CKioLaserControlObject, moves both effects under it, instantiates
 * nLaserBlockSize block prefabs for the laser type, and cross-links the blocks, the control and
 * this data. It then deactivates the control so nothing runs until an owner enables it. The effect
 * data classes instantiate their prefab when constructed, and CBulletPrefabsPath maps each type
 * index to asset keys and sprite data, ten entries each.
 */
using UnityEngine;
using SolteZo;

namespace KioBulletData
{
	public class CKioLaser
	{
		/// <summary>
		/// Sets the block count. The control object indexes block 0 and the last block, so it needs
		/// at least one block.
		/// </summary>
		public int m_nLaserBlockSize = 0;
		public float m_fPositionX = 0;
		public float m_fPositionY = 0;
		public CKioLaserObject[] m_LaserBlock = null;
		public CKioLaserControlObject m_LaserControlObject = null;
		public int m_LaserType = 0;
		public CKioLaserFireEffectData m_FireEffectData = null;
		public CKioLaserCollisionEffectData m_CollisionEffectData = null;
		public CKioLaser(int nDamage,
			float fPositionX, float fPositionY, int nLaserBlockSize, 
			KIO_LASER laserType,
			CKioLaserFireEffectData fireEffectData, CKioLaserCollisionEffectData collisionEffectData)
		{
			m_fPositionX = fPositionX;
			m_fPositionY = fPositionY;
			m_nLaserBlockSize = nLaserBlockSize;

			m_LaserType = (int)laserType;
			m_FireEffectData = fireEffectData;
			m_CollisionEffectData = collisionEffectData;

			// Init must follow AddComponent right away, because m_Transform and m_This are used on
			// the next lines.
			GameObject laserControl = new GameObject("_KioLaserControlObject");
			m_LaserControlObject = laserControl.AddComponent<CKioLaserControlObject>();
			m_LaserControlObject.Init();
			m_LaserControlObject.m_Transform.position = new Vector3(m_fPositionX, m_fPositionY, 0);

			// Both effect data objects must be non-null here, and the effects start at the control
			// origin.
			m_FireEffectData.m_FireEffect.transform.parent = m_LaserControlObject.transform;
			m_FireEffectData.m_FireEffect.transform.position = m_LaserControlObject.m_Transform.position;

			m_CollisionEffectData.m_CollisionEffect.transform.parent = m_LaserControlObject.transform;
			m_CollisionEffectData.m_CollisionEffect.transform.position = m_LaserControlObject.m_Transform.position;

			// AddComponent on the active new object already ran OnEnable while m_LaserData was
			// null, and that method's null check allows it.
			m_LaserControlObject.m_LaserData = this;

			m_LaserBlock = new CKioLaserObject[m_nLaserBlockSize];
			for(int i=0;i<m_LaserBlock.Length;++i)
			{
				// Each block loads the prefab for m_LaserType and is given its index i. Damage is
				// stored only on the blocks.
				m_LaserBlock[i] = GameObject.Instantiate(CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>(CBulletPrefabsPath.g_kio_laser[m_LaserType])).GetComponent<CKioLaserObject>();
				m_LaserBlock[i].m_spriteTag = CBulletPrefabsPath.g_kio_laser_tag[m_LaserType];
				m_LaserBlock[i].m_nSpriteLength = CBulletPrefabsPath.g_kio_laser_sprite_length[m_LaserType];
				m_LaserBlock[i].Init(i, m_fPositionX, m_fPositionY);
				m_LaserBlock[i].m_nDamage = nDamage;
				m_LaserBlock[i].m_Transform.parent = m_LaserControlObject.m_Transform;
				m_LaserBlock[i].m_LaserCtrl = m_LaserControlObject;
			}
			// Deactivating the control also hides its child blocks and effects. Enabling it later
			// runs OnEnable, which hides the blocks so growth restarts.
			m_LaserControlObject.m_This.SetActive(false);
		}
	}
	
	public class CKioLaserFireEffectData
	{
		public int m_FireEffectType = 0;
		public GameObject m_FireEffect = null;

		public CKioLaserFireEffectData(KIO_LASER_FIRE_EFFECT fireEffectType)
		{
			m_FireEffectType = (int)fireEffectType;
			// The effect type's integer value indexes the path table, so it must be 0-9.
			m_FireEffect = GameObject.Instantiate(CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>(CBulletPrefabsPath.g_kio_laser_fire_effect[m_FireEffectType])) as GameObject;
		}
	}
	
	public class CKioLaserCollisionEffectData
	{
		public int m_CollisionEffectType = 0;
		public GameObject m_CollisionEffect = null;
		public CKioLaserCollisionEffectData(KIO_LASER_COLLISION_EFFECT collisionEffectType)
		{
			m_CollisionEffectType = (int)collisionEffectType;
			m_CollisionEffect = GameObject.Instantiate(CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>(CBulletPrefabsPath.g_kio_laser_collision_effect[m_CollisionEffectType])) as GameObject;
		}
	}

	public class CBulletPrefabsPath
	{
		/// <summary>
		/// The per-type sprite length and tag are copied onto each block in the CKioLaser
		/// constructor.
		/// </summary>
		public static int[] g_kio_laser_sprite_length = new int[]
			{
				4, 4, 4, 4, 4, 4, 4, 4, 4, 4
			};

		public static string[] g_kio_laser_tag = new string[]
			{
				"Cc_sshot_Mb_g/",
				"Cc_sshot_Mb_g/",
				"Cc_sshot_Mb_g/",
				"Cc_sshot_Mb_g/",
				"Cc_sshot_Mb_g/",
				"Cc_sshot_Mb_g/",
				"Cc_sshot_Mb_g/",
				"Cc_sshot_Mb_g/",
				"Cc_sshot_Mb_g/",
				"Cc_sshot_Mb_g/"
			};


		public static string[] g_kio_laser_fire_effect = new string[]
		{
			"MiniPetAttack:kio_laser_fire_effect_01",
			"MiniPetAttack:kio_laser_fire_effect_02",
			"MiniPetAttack:kio_laser_fire_effect_03",
			"MiniPetAttack:kio_laser_fire_effect_04",
			"MiniPetAttack:kio_laser_fire_effect_05",
			"MiniPetAttack:kio_laser_fire_effect_06",
			"MiniPetAttack:kio_laser_fire_effect_07",
			"MiniPetAttack:kio_laser_fire_effect_08",
			"MiniPetAttack:kio_laser_fire_effect_09",
			"MiniPetAttack:kio_laser_fire_effect_10"
		};
		
		public static string[] g_kio_laser = new string[]
		{
			"MiniPetAttack:kio_laser_01",
			"MiniPetAttack:kio_laser_02",
			"MiniPetAttack:kio_laser_03",
			"MiniPetAttack:kio_laser_04",
			"MiniPetAttack:kio_laser_05",
			"MiniPetAttack:kio_laser_06",
			"MiniPetAttack:kio_laser_07",
			"MiniPetAttack:kio_laser_08",
			"MiniPetAttack:kio_laser_09",
			"MiniPetAttack:kio_laser_10"
		};
		
		public static string[] g_kio_laser_collision_effect = new string[]
		{
			"MiniPetAttack:kio_laser_collision_effect_01",
			"MiniPetAttack:kio_laser_collision_effect_02",
			"MiniPetAttack:kio_laser_collision_effect_03",
			"MiniPetAttack:kio_laser_collision_effect_04",
			"MiniPetAttack:kio_laser_collision_effect_05",
			"MiniPetAttack:kio_laser_collision_effect_06",
			"MiniPetAttack:kio_laser_collision_effect_07",
			"MiniPetAttack:kio_laser_collision_effect_08",
			"MiniPetAttack:kio_laser_collision_effect_09",
			"MiniPetAttack:kio_laser_collision_effect_10",
		};
		
	}
}
