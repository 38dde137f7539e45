/*
 * Creates the pool of 40 score popups under this object at Start; CAmber pops from it.
 */
using UnityEngine;

public class CAmberScoreManager : MonoBehaviour 
{
	public CObject m_Prefab;
	public CObjectPool m_ObjectPool = new CObjectPool();
	
	private void Start()
	{
		m_ObjectPool.m_ObjectPrefab = m_Prefab;
		m_ObjectPool.CreatePool(transform, 40);
	}
}
