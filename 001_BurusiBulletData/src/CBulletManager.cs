using UnityEngine;

/// <summary>
/// The enemy bullets' two pools, normal and boss. Made from its prefab the first time a shooter
/// asks for it in a scene.
/// </summary>
public class CBulletManager : MonoBehaviour
{
	const string g_strPrefab = "GameSystem/BulletManager";
	static CBulletManager s_Instance;

	public CObject m_BulletPrefab;
	public CObject m_BossBulletPrefab;
	public int m_nPoolSize = 256;

	CObjectPool m_Pool = new CObjectPool();
	CObjectPool m_BossPool = new CObjectPool();

	public static CBulletManager Instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = ((GameObject)Instantiate(Resources.Load(g_strPrefab))).GetComponent<CBulletManager>();
			}
			return s_Instance;
		}
	}

	void Awake()
	{
		s_Instance = this;
		m_Pool.m_ObjectPrefab = m_BulletPrefab;
		m_Pool.CreatePool(transform, m_nPoolSize);
		m_BossPool.m_ObjectPrefab = m_BossBulletPrefab;
		m_BossPool.CreatePool(transform, m_nPoolSize);
	}

	/// <summary>An inactive bullet, or null when the pool is spent.</summary>
	public CObject Pop(bool bBoss)
	{
		CBullet bullet = (CBullet)(bBoss ? m_BossPool : m_Pool).Pop();
		if (bullet != null)
		{
			bullet.m_bBoss = bBoss;
		}
		return bullet;
	}
}
