/*
 * Builds a pool of 100 m_Prefab copies under this transform at Start; explosions pop fragments
 * from it.
 */
using UnityEngine;

public class CFragmentManager : MonoBehaviour 
{ 
    public CObject      m_Prefab;

    public CObjectPool  m_ObjectPool = new CObjectPool();

    void Start()
    {
        m_ObjectPool.m_ObjectPrefab = m_Prefab;
        m_ObjectPool.CreatePool(transform, 100, false);
    }
}
