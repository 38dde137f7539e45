/*
 * Creates a pool of 6 number sprites under this object at Start.
 */
using UnityEngine;

public class CPlusNumManager : MonoBehaviour 
{
	public CObject m_Prefab;
	public CObjectPool m_ObjectPool = new CObjectPool();
	
	private void Start()
	{
		m_ObjectPool.m_ObjectPrefab = m_Prefab;
		m_ObjectPool.CreatePool(transform, 6);
	}
}
