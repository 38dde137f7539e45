/*
 * Wraps an object pool filled from the Levi prefab under this transform. CreatePool must run
 * before Push, Pop or Reset, which all forward to the pool.
 */
using UnityEngine;

[System.Serializable]
public class CLeviManager : MonoBehaviour 
{
	// Prefab
	public CObject m_LeviPrefab;

	// Object Pool
	private CObjectPool m_ObjectPool;

	public void CreatePool(int nCount )
	{
		m_ObjectPool = new CObjectPool();
		m_ObjectPool.m_ObjectPrefab = m_LeviPrefab;
		m_ObjectPool.CreatePool( this.transform, nCount, false );
	}

	// Push : 반환
	public void Push( CLevi leviObject )
	{
		m_ObjectPool.Push( leviObject );
	}

	// Pop : 접근
	public CLevi Pop()
	{
		// The pooled object is cast to CLevi, so the prefab must be a CLevi.
		return (CLevi)m_ObjectPool.Pop();
	}

	public void Reset()
	{
		m_ObjectPool.Reset();
	}
}
