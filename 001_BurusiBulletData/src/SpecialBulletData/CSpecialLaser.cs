/*
 * Builds a special laser as a hierarchy. A control GameObject at the given position owns the fire
 * effect, the collision effect and a column of instantiated laser segments, all loaded through the
 * asset bundle manager while the constructor runs. The type value picks the segment prefab, sprite
 * tag and frame count from this namespace's CBulletPrefabsPath. The whole laser starts inactive
 * under the control object.
 */
using UnityEngine;


namespace SpecialBulletData
{
    // =========================================================================
    // SpecialLaser
    // =========================================================================
	public class CSpecialLaser
	{
		public int					m_nLaserBlockSize;
		public float 				m_fPositionX;
		public float 				m_fPositionY;
		
		public int 					m_LaserType;
		public CSpecialLaserFireEffectData	 	m_FireEffectData;
		public CSpecialLaserCollisionEffectData	m_CollisionEffectData;
		
		public CSpecialLaserObject[] 		m_LaserBlock;
		public CSpecialLaserControlObject 	m_LaserControlObject;
		
		public CSpecialLaser(float fPositionX,float fPositionY, int nLaserBlockSize, SPECIAL_LASER laserType, CSpecialLaserFireEffectData fireEffectData, CSpecialLaserCollisionEffectData collisionEffectData)
		{
			
			m_fPositionX		= fPositionX;
			m_fPositionY		= fPositionY;
			
			// The block count depends only on the laser type: 32 below LV4_1 and 30 otherwise.
			if(laserType < SPECIAL_LASER.LV4_1)
			   m_nLaserBlockSize	= 32;
			else
               m_nLaserBlockSize	= 30;

			
			m_LaserType			= (int)laserType;
			m_FireEffectData	= fireEffectData;
			m_CollisionEffectData = collisionEffectData;
			
			
			GameObject temp = new GameObject("_SpecialLaserControlObject");
			
			m_LaserControlObject = temp.AddComponent(typeof(CSpecialLaserControlObject)) as CSpecialLaserControlObject;

			
			// m_Transform and m_This of the control object are read only after Init.
			m_LaserControlObject.Init();
			m_LaserControlObject.m_Transform.position = new Vector3(m_fPositionX,m_fPositionY,0.0f);			

			// Both effects become children of the control object at its position, so they move,
			// show and hide with it.
			m_FireEffectData.m_FireEffect.transform.parent   = m_LaserControlObject.transform;
            m_FireEffectData.m_FireEffect.transform.position = m_LaserControlObject.m_Transform.position;

			m_CollisionEffectData.m_CollisionEffect.transform.parent   = m_LaserControlObject.transform;
			m_CollisionEffectData.m_CollisionEffect.transform.position = m_LaserControlObject.m_Transform.position;

			
			// Gives the control object a reference back to this laser.
			m_LaserControlObject.m_LaserData = this;
			
			m_LaserBlock = new CSpecialLaserObject[m_nLaserBlockSize];
			
			
		    for(int i=0;i<m_LaserBlock.Length;++i)
			{
				 // Each segment is a fresh instance of the type's prefab; its sprite tag and frame
				 // count are assigned before Init is called.
				 m_LaserBlock[i] = GameObject.Instantiate(SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>(CBulletPrefabsPath.g_special_laser[m_LaserType])).GetComponent<CSpecialLaserObject>();
			     
	             m_LaserBlock[i].m_spriteTag       = CBulletPrefabsPath.g_special_laser_tag[m_LaserType];
				 m_LaserBlock[i].m_nSpriteLength   = CBulletPrefabsPath.g_special_laser_sprite_length[m_LaserType];

			     // Init receives the segment index together with the control object's position.
			     m_LaserBlock[i].Init(i,m_fPositionX,m_fPositionY);
			     // Damage is set to 0 after Init, and the segment then gets the control object as
			     // both parent and owner.
			     m_LaserBlock[i].m_nDamage	     = 0;
				 m_LaserBlock[i].m_Transform.parent = m_LaserControlObject.m_Transform;
				
				 m_LaserBlock[i].m_LaserCtrl	 = m_LaserControlObject;

			
		    }
			
			// Deactivating the control object hides the effects and every segment together until
			// it is activated.
			m_LaserControlObject.m_This.SetActive(false);
			
		}
		
	}


	
	
	
    // =========================================================================
    // CSpecialLaserFireEffectData
    // =========================================================================
	public class CSpecialLaserFireEffectData
	{
		
		public int         m_FireEffectType;        
		
		public GameObject  m_FireEffect;
		
		public CSpecialLaserFireEffectData(SPECIAL_LASER_FIRE_EFFECT fireEffectType)
	    {
			m_FireEffectType = (int)fireEffectType;        
		
		    // The effect type indexes the 8 fire-effect paths, so it must be 0 to 7. Unlike the
		    // Robin fire effect, the instance keeps its prefab's active state.
		    m_FireEffect	 = GameObject.Instantiate(SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>(CBulletPrefabsPath.g_special_laser_fire_effect[m_FireEffectType])) as GameObject;        
	    
		}
		
	}

	
	
	
	
	
	
	
	
	
    // =========================================================================
    // CSpecialLaserCollisionEffectData
    // =========================================================================
	public class CSpecialLaserCollisionEffectData
    {
        public int         m_CollisionEffectType;        
        
        public GameObject  m_CollisionEffect;
		
		public CSpecialLaserCollisionEffectData(SPECIAL_LASER_COLLISION_EFFECT collisionEffectType)
	    {
		    m_CollisionEffectType = (int)collisionEffectType;        
		
		    // The collision type indexes the 8 collision-effect paths, so it must be 0 to 7.
		    m_CollisionEffect	 = GameObject.Instantiate(SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>(CBulletPrefabsPath.g_special_laser_collision_effect[m_CollisionEffectType])) as GameObject;  
	        
		}
	}
	
	
	
	
	
	
	   



    // =========================================================================
    // CBulletPrefabsPath
    // =========================================================================
	
	
	public class CBulletPrefabsPath
	{
		
		/// <summary>
		/// This CBulletPrefabsPath is separate from the one in RobinBulletData; code in each
		/// namespace resolves the unqualified name to its own. Frame counts per laser type: the
		/// first four types cycle 4 frames, the last four 15.
		/// </summary>
		public static int[]	g_special_laser_sprite_length = 
			new int[] {4,4,4,4,15,15,15,15};		
		
		
		/// <summary>
		/// Sprite name prefixes per type, paired index for index with the frame counts above.
		/// </summary>
		public static string[] g_special_laser_tag = 
			new string[] {"reco_laser_","reco_laser_","reco_laser_","reco_laser_","palm_laser_y_","palm_laser_y_","palm_laser_y_","palm_laser_y_"};
		
		public static string[] g_special_laser_fire_effect = 
			new string[] {"SpecialAttack:special_laser_type1_fire_effect_01",
			"SpecialAttack:special_laser_type1_fire_effect_02",
			"SpecialAttack:special_laser_type1_fire_effect_03",
			"SpecialAttack:special_laser_type1_fire_effect_04",
			"SpecialAttack:special_laser_type2_fire_effect_01",
			"SpecialAttack:special_laser_type2_fire_effect_02",
			"SpecialAttack:special_laser_type2_fire_effect_03",
			"SpecialAttack:special_laser_type2_fire_effect_04"};
			
		/// <summary>
		/// Segment prefab paths per type; all four arrays in this class have 8 entries, so a type
		/// value must be 0 to 7.
		/// </summary>
		public static string[] g_special_laser = 
			new string[] {"SpecialAttack:special_laser_type1_01",
			"SpecialAttack:special_laser_type1_02",
			"SpecialAttack:special_laser_type1_03",
			"SpecialAttack:special_laser_type1_04",
			"SpecialAttack:special_laser_type2_01",
			"SpecialAttack:special_laser_type2_02",
			"SpecialAttack:special_laser_type2_03",
			"SpecialAttack:special_laser_type2_04"};
			
			public static string[] g_special_laser_collision_effect = 
			new string[] {"SpecialAttack:special_laser_type1_collision_effect_01",
			"SpecialAttack:special_laser_type1_collision_effect_02",
			"SpecialAttack:special_laser_type1_collision_effect_03",
			"SpecialAttack:special_laser_type1_collision_effect_04",
			"SpecialAttack:special_laser_type2_collision_effect_01",
			"SpecialAttack:special_laser_type2_collision_effect_02",
			"SpecialAttack:special_laser_type2_collision_effect_03",
			"SpecialAttack:special_laser_type2_collision_effect_04"};
		

	}
}
