/*
 * Keeps the spawn settings for one enemy's trail effect. On every second LeviImpl call it pops a
 * CLevi from the manager and places it at the target transform. It sets the sorting layer and
 * look, then pushes the sprite roughly along the enemy's direction. The shorter InitLevi overloads
 * pass bRot true and upLevi false by default.
 */
using UnityEngine;

public class CLeviCtrl 
{
	private CEnemyBase m_Enemy;
	private int m_nType;
	private int m_nLayer;
	private int m_nMinZorder;
	private float m_r;
	private float m_g;
	private float m_b;
	private float m_a;
	private float m_scale;
	private bool m_bRot;
	private Transform m_Target;
	private CLevi m_Levi;
	private int m_nCheck = 0;
	private Vector3 m_VecTemp = Vector3.zero;

	public void InitLevi(CEnemyBase enemy, int nType, int nLeviCount, int nLayer, int nMinZorder, float r, float g, float b, float a, float scale, Transform target)
	{
		InitLevi (enemy, nType, nLeviCount, nLayer, nMinZorder, r, g, b, a, scale, target, true, false);
	}
	
	public void InitLevi(CEnemyBase enemy, int nType, int nLeviCount, int nLayer, int nMinZorder, float r, float g, float b, float a, float scale, Transform target, bool bRot)
	{
		InitLevi (enemy, nType, nLeviCount, nLayer, nMinZorder, r, g, b, a, scale, target, bRot, false);
	}

	public void InitLevi(CEnemyBase enemy, int nType, int nLeviCount, int nLayer, int nMinZorder, float r, float g, float b, float a, float scale, Transform target, bool bRot, bool upLevi)
	{
		m_Enemy = enemy;
		m_nType = nType;
		m_nLayer = nLayer;
		m_nMinZorder = nMinZorder;
		m_r = r;
		m_g = g;
		m_b = b;
		// Alpha has a floor of 0.4, so a requested 0.2 becomes 0.4.
		if (a < 0.4f)
		{
			a = 0.4f;
		}
		m_a = a;
		m_scale = scale;
		m_bRot = bRot;
		m_Target = target;
	}
	
	public void LeviImpl()
	{
		// m_nCheck alternates 0 and 1, so only every other call spawns.
		if (m_nCheck == 0)	// 2번 중 1번만 출현하게
		{
			m_Levi = CGameSystem.Instance.m_LeviManager.Pop();
			if (m_Levi != null && m_Enemy != null)
			{
				
				m_Levi.m_Transform.position = m_Target.position;
				m_Levi.gameObject.SetActive(true);
				m_Levi.GetComponent<Renderer>().sortingLayerName = FlyLayer.g_strFlyLeviLayer[m_nLayer];
				// The sort order sits 100 above the minimum, and a random start frame spreads out
				// the animations.
				m_Levi.Set(m_nType, Random.Range(0, 16), m_nMinZorder + 100, m_r, m_g, m_b, m_a, m_scale, m_bRot);
				// A NaN direction falls back to table entry 0.
				if (float.IsNaN(m_Enemy.m_fEnemyDir))
				{
					m_VecTemp = CUtil.m_EulerTable[0] * Vector3.up;
				}
				else
				{
					// Adding 360 keeps the angle positive before the modulo. For example, a
					// direction of 350 plus an offset of 20 gives 730 % 360 = 10.
					m_VecTemp = CUtil.m_EulerTable[(int)(360f + m_Enemy.m_fEnemyDir + Random.Range(-30, 30)) % 360 % CUtil.m_EulerTable.Length] * Vector3.up;
				}
				// The integer Random.Range excludes its upper bound, so the force magnitude is 5
				// to 9.
				m_Levi.GetComponent<Rigidbody2D>().AddForce(m_VecTemp * Random.Range(5, 10));
			}
		}
		m_nCheck++;
		m_nCheck %= 2;
	}

	public void DestroyLevi()
	{
	}
	
	public void SetLeviPos(int nType)
	{
	}
}
