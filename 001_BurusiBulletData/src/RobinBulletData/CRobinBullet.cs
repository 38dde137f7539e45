/*
 * Data classes for the Robin shot that load their assets as soon as they are constructed. A
 * fire-effect entry instantiates its effect inactive, and a bullet entry builds a bullet pool and
 * a collision-effect pool. A CRobinBullet groups these with a fire delay and releases them
 * together. Enum values passed in serve directly as indices into the path arrays of this
 * namespace's CBulletPrefabsPath.
 */
using UnityEngine;

namespace RobinBulletData
{
// ===================================================
// RobinShotEffect
// ===================================================
public class CRobinFireEffectData
{
    public int          m_FireEffectType;
	
	public float		m_fPositionX;
	public float		m_fPositionY;
	public float		m_fAngle;
	
	public GameObject   m_FireEffect;
   
    public CRobinFireEffectData(ROBIN_SHOT_FIRE_EFFECT fireEffectType, float fPositionX,float fPositionY, float fAngle)
    {
	    m_FireEffectType = (int)fireEffectType;
		
		m_fPositionX	 = fPositionX;
	    m_fPositionY	 = fPositionY;
	    m_fAngle		 = fAngle;
	
		// The fire effect type indexes the 10 fire-effect paths, so it must be 0 to 9. The effect
		// stays inactive until the attack coroutine places and shows it.
		m_FireEffect = GameObject.Instantiate(SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>(CBulletPrefabsPath.g_robin_shot_fire_effect[m_FireEffectType])) as GameObject;
        m_FireEffect.SetActive(false);     
    }
}






// ===================================================
// RobinBullet group
// ===================================================
public class CRobinBullet
{
    /// <summary>
    /// Seconds between volleys, waited before each one.
    /// </summary>
    public float m_fDelay;
    
	public CRobinFireEffectData[] m_FireEffectData;
    public CRobinBulletData[] m_BulletData;
    
    public CRobinBullet(float fDelay, CRobinFireEffectData[] fireEffectData, CRobinBulletData[] bulletData)
    {
        m_fDelay        = fDelay;
        m_FireEffectData     = fireEffectData;
        m_BulletData    = bulletData;
    }

    /// <summary>
    /// Destroys every fire effect and releases both pools of every bullet entry; both arrays must
    /// be non-null.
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




// ===================================================
// RobinBullet
// ===================================================
public class CRobinBulletData
{
    public int          m_BulletType;
    public int          m_CollisionType;

    public float        m_fSpeed;
    public float        m_fVelocity;

	public float		m_fPositionX;
	public float		m_fPositionY;
	public float		m_fAngle;
	public int     		m_nDamage;
    public CObjectPool  m_BulletPool;
    public CObjectPool  m_CollisionPool;

    /// <summary>
    /// Selects the branch taken in the two pool creators; the constructor sets it to 0.
    /// </summary>
    private int         m_nBulletType;
    public GameObject           m_This;

    public CRobinBulletData(int nDamage,ROBIN_SHOT bulletType, ROBIN_SHOT_COLLISION_EFFECT collisionType, float fSpeed, float fVelocity, float fPositionX, float fPositionY, float fAngle)
    {
        m_nDamage				= nDamage;
		m_nBulletType           = 0;

        m_BulletType            = (int)bulletType;
        m_CollisionType         = (int)collisionType;

        m_fSpeed                = fSpeed;
        m_fVelocity             = fVelocity;
        
        m_fPositionX            = fPositionX;
        m_fPositionY            = fPositionY;
        m_fAngle                = fAngle;

        // Both pools are created inside the constructor, so building this data already loads
        // prefabs from the asset bundle manager.
        CreateBulletPool();
        CreateCollisionPool();
    }

    public void CreateBulletPool()
    {
        m_BulletPool = new CObjectPool();


        switch (m_nBulletType)
        {
        case 0: 
			// The bullet type indexes the 10 shot paths, so it must be 0 to 9.
			m_BulletPool.m_ObjectPrefab = SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<CRobinBulletObject>(CBulletPrefabsPath.g_robin_shot[m_BulletType]);
            break;
        }
        

        // A new empty GameObject named after the prefab is passed to CreatePool along with a count
        // of 10.
        m_This = new GameObject(m_BulletPool.m_ObjectPrefab.name);
        m_BulletPool.CreatePool(m_This.transform, 10, false);        
    }

    public void CreateCollisionPool()
    {
        m_CollisionPool = new CObjectPool();

        
        switch (m_nBulletType)
        {
        case 0: 
			// The collision type indexes the 4 collision-effect paths, so it must be 0 to 3.
			m_CollisionPool.m_ObjectPrefab = SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<CRobinCollisionEffectObject>(CBulletPrefabsPath.g_robin_shot_collision_effect[m_CollisionType]);
            break;
        case 1:
			m_CollisionPool.m_ObjectPrefab = SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<CRobinCollisionEffectObject>(CBulletPrefabsPath.g_robin_shot_collision_effect[m_CollisionType]);
            break;
        }
        

        
        m_This = new GameObject(m_CollisionPool.m_ObjectPrefab.name);
        m_CollisionPool.CreatePool(m_This.transform, 10, false);        
    }
}




// ===================================================
// CBulletPrefabsPath
// ===================================================
public class CBulletPrefabsPath
{
	/// <summary>
	/// Ten fire-effect asset paths, indexed by ROBIN_SHOT_FIRE_EFFECT value.
	/// </summary>
	public static string[]		g_robin_shot_fire_effect = 
								{	"MiniPetAttack:rovin_shot_fire_effect_01",
									"MiniPetAttack:rovin_shot_fire_effect_02",
									"MiniPetAttack:rovin_shot_fire_effect_03",
									"MiniPetAttack:rovin_shot_fire_effect_04",
									"MiniPetAttack:rovin_shot_fire_effect_05",
									"MiniPetAttack:rovin_shot_fire_effect_06",
									"MiniPetAttack:rovin_shot_fire_effect_07",
									"MiniPetAttack:rovin_shot_fire_effect_08",
									"MiniPetAttack:rovin_shot_fire_effect_09",
									"MiniPetAttack:rovin_shot_fire_effect_10"
								};
	
	/// <summary>
	/// Four collision-effect paths; the S, M, L and LL choices made in CRobin land here by enum
	/// value.
	/// </summary>
	public static string[]		g_robin_shot_collision_effect = 
								{	"MiniPetAttack:rovin_shot_collision_effect_s",
									"MiniPetAttack:rovin_shot_collision_effect_m",
									"MiniPetAttack:rovin_shot_collision_effect_l",
									"MiniPetAttack:rovin_shot_collision_effect_ll"
								};
	
	/// <summary>
	/// Ten shot prefab paths, indexed by ROBIN_SHOT value.
	/// </summary>
	public static string[]		g_robin_shot = 
								{
									"MiniPetAttack:rovin_shot_01",
									"MiniPetAttack:rovin_shot_02",
									"MiniPetAttack:rovin_shot_03",
									"MiniPetAttack:rovin_shot_04",
									"MiniPetAttack:rovin_shot_05",
									"MiniPetAttack:rovin_shot_06",
									"MiniPetAttack:rovin_shot_07",
									"MiniPetAttack:rovin_shot_08",
									"MiniPetAttack:rovin_shot_09",
									"MiniPetAttack:rovin_shot_10"
								};

}

}
