/*
 * Base class for pooled objects: Init caches the transform, the GameObject and the owning pool.
 */
using UnityEngine;

public class CObject : MonoBehaviour 
{
	public Transform m_Transform;
	public GameObject m_This;
	public ushort m_nID;
	protected CObjectPool m_ObjectPool;

	public virtual void Init(CObjectPool pool)
	{
        m_ObjectPool = pool;
		m_Transform = transform;
		m_This = gameObject;
	}
}
