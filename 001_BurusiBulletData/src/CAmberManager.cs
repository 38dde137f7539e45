/*
 * Owns the amber pool and spawns bursts of ambers through coroutines, one amber per frame. Each
 * amber's fields are filled in before SetActive(true), so CAmber.OnEnable can use them to place
 * itself. Show spawns sky ambers with random force and ground ambers around a parent-relative
 * point. ShowInBullet spawns only sky ambers, with no force, at the exact point. CreatePool must
 * run before Pop, Push or Reset.
 */
using UnityEngine;
using System.Collections;

public class CAmberManager : MonoBehaviour 
{
	public CObject m_Prefab;
    private CObjectPool m_ObjectPool;
    /// <summary>
    /// Big-amber offsets, multiplied by 0.40 when used.
    /// </summary>
    private static Vector3[] g_BigAmberPosTable = new Vector3[] { new Vector3(0f, 0f),
													new Vector3(-1f, -1f), new Vector3(1, -1), new Vector3(-1f, 1f), new Vector3(1f, 1f),
                                                    new Vector3(2f, 0f), new Vector3(0, -2f), new Vector3(-2f, 0f), new Vector3(0, 2f), new Vector3(2f, -2f), new Vector3(-2, -2),

                                                    new Vector3(-1f, 0f), new Vector3(1, 0), new Vector3(1, -2), new Vector3(-1, -2), new Vector3(0, -1f)
													};
    /// <summary>
    /// Small-amber offsets, multiplied by 0.20 when used.
    /// </summary>
    private static Vector3[] g_SmallAmberPosTable = new Vector3[] { new Vector3(0f, 0f),
													new Vector3(-1f, -1f), new Vector3(1, -1), new Vector3(-1f, 1f), new Vector3(1f, 1f),
                                                    new Vector3(-2f, 0f), new Vector3(2f, 0f), new Vector3(0, -2f), new Vector3(-2, -2), new Vector3(2f, -2f)
													};

	public void CreatePool(int nCount)
	{
		m_ObjectPool = new CObjectPool();
        m_ObjectPool.m_ObjectPrefab = m_Prefab;
		// Pooled ambers get no parent from the pool. nCount caps how many can be active at once,
		// and Pop returns null beyond that.
		m_ObjectPool.CreatePool(null, nCount);
	}

	public void Push(CAmber amberObject)
	{
		m_ObjectPool.Push(amberObject);
	}

	public void Reset ()
	{
		// Stopping the spawn coroutines keeps a burst in progress from activating ambers after the
		// pool resets.
		StopAllCoroutines();
		m_ObjectPool.Reset();
	}
	
	public CAmber Pop()
	{
		// The prefab's CObject component must be a CAmber for this cast. A null from an empty pool
		// passes through unchanged.
		return (CAmber)m_ObjectPool.Pop();
	}
	
	public void Show(Transform parent, Vector3 position, int nZorder, int nAmberSkySmall, int nAmberSkyBig, int nAmberGroundSmall, int nAmberGroundBig)
	{
		StartCoroutine(MakeAmber(parent, position, nZorder, nAmberSkySmall, nAmberSkyBig, nAmberGroundSmall, nAmberGroundBig));
	}
	public void ShowInBullet (Vector3 position, int nZorder, int nAmberSkySmall, int nAmberSkyBig)
	{
		StartCoroutine(MakeAmber2(position, nZorder, nAmberSkySmall, nAmberSkyBig));
	}
	
	private IEnumerator MakeAmber(Transform parent, Vector3 position, int nZorder, int nAmberSkySmall, int nAmberSkyBig, int nAmberGroundSmall, int nAmberGroundBig)
	{
		for (int i = 0; i < nAmberSkyBig; i++)
		{
			// One spawn per frame, so 3 big and 2 small sky ambers take 5 frames.
			yield return null;
			CAmber amber = Pop();
			// When the pool is empty this amber is skipped, but the loop keeps yielding for the
			// remaining count.
			if (amber != null)
			{
				amber.m_nType = 0;
				amber.m_bRandomForce = true;
				amber.m_TargetTransform = null;
				if (parent != null)
				{
					amber.m_TargetPos = parent.position + position;
				}
				else
				{
					amber.m_TargetPos = position;
				}
				amber.m_TargetPos.z = 0f;
                amber.m_Animator.Sprite.SortingOrder = nZorder;
				amber.m_AmberPos = g_BigAmberPosTable[Random.Range(0, g_BigAmberPosTable.Length - 1)] * 0.40f;
				amber.gameObject.SetActive(true);
			}
		}
		for (int i = 0; i < nAmberSkySmall; i++)
		{
			yield return null;
			CAmber amber = Pop();
			if (amber != null)
			{
				amber.m_nType = 1;
				amber.m_bRandomForce = true;
				amber.m_TargetTransform = null;
				if (parent != null)
				{
					amber.m_TargetPos = parent.position + position;
				}
				else
				{
					amber.m_TargetPos = position;
				}
                amber.m_Animator.Sprite.SortingOrder = nZorder;
				amber.m_AmberPos = g_SmallAmberPosTable[Random.Range(0, g_SmallAmberPosTable.Length - 1)] * 0.20f;
				amber.gameObject.SetActive(true);
			}
		}

		for (int i = 0; i < nAmberGroundBig; i++)
		{
			yield return null;
			CAmber amber = Pop();
			if (amber != null)
			{
				// The ground loops read parent.position, so Show needs a non-null parent whenever
				// ground counts are above zero.
				amber.m_nType = 2;

				if (parent != null)
				{
					amber.m_TargetTransform = parent;
				}
				
				amber.m_Animator.Sprite.SortingOrder = nZorder;
                amber.m_TargetPos = parent.position + position;
				// Ground layouts are fixed rather than random. For example, the 17th big ground
				// amber (i = 16) wraps to index 0, the centre.
				amber.m_AmberPos = g_BigAmberPosTable[i % g_BigAmberPosTable.Length] * 0.40f;
				amber.gameObject.SetActive(true);
			}
		}
		
		for (int i = 0; i < nAmberGroundSmall; i++)
		{
			yield return null;
			CAmber amber = Pop();
			if (amber != null)
			{
				amber.m_nType = 3;
                
				if (parent != null)
				{
					amber.m_TargetTransform = parent;
				}
				
				amber.m_Animator.Sprite.SortingOrder = nZorder;
				amber.m_TargetPos = parent.position + position;
				amber.m_AmberPos = g_SmallAmberPosTable[i % g_SmallAmberPosTable.Length] * 0.20f;
				amber.gameObject.SetActive(true);
			}
		}
	}
	
	private IEnumerator MakeAmber2(Vector3 position, int nZorder, int nAmberSkySmall, int nAmberSkyBig)
	{
		for (int i = 0; i < nAmberSkyBig; i++)
		{
			yield return null;
			CAmber amber = Pop();
			if (amber != null)
			{
				amber.m_nType = 0;
				amber.m_bRandomForce = false;
				amber.m_TargetTransform = null;
				amber.m_TargetPos = position;
				amber.m_Animator.Sprite.SortingOrder = nZorder;
				// Table entry 0 is zero, so these ambers appear exactly at position with no force
				// and then fall under the 0.4 gravity.
				amber.m_AmberPos = g_BigAmberPosTable[0] * 0.40f;
				amber.gameObject.SetActive(true);
			}
		}
		for (int i = 0; i < nAmberSkySmall; i++)
		{
			yield return null;
			CAmber amber = Pop();
			if (amber != null)
			{
				amber.m_nType = 1;
				amber.m_bRandomForce = false;
				amber.m_TargetTransform = null;
				amber.m_TargetPos = position;
                amber.m_Animator.Sprite.SortingOrder = nZorder;
				amber.m_AmberPos = g_SmallAmberPosTable[0] * 0.20f;
				amber.gameObject.SetActive(true);
			}
		}
	}
}
