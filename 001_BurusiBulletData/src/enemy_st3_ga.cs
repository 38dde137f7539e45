using UnityEngine;

/// <summary>
/// A mosquito of the insect-repellent object's swarm: flies from where it appears to the light it
/// is given and circles it.
/// </summary>
public class enemy_st3_ga : CEnemyBase
{
	public float m_fSpeed = 1.5f;

	Transform m_Dest;
	float m_fAngle;

	public void SetDest(int nZOrder, Transform dest)
	{
		m_nZOrder = nZOrder;
		m_Dest = dest;
	}

	void Start()
	{
		InitEnemy(1, 0);
	}

	void Update()
	{
		if (m_Dest == null || m_bDie)
		{
			return;
		}
		// Circles half a unit around the light, closing in at its own speed.
		m_fAngle += Time.deltaTime * 180f;
		Vector3 vecAim = m_Dest.position + Quaternion.Euler(0f, 0f, m_fAngle) * Vector3.up * 0.5f;
		m_Transform.position = Vector3.MoveTowards(m_Transform.position, vecAim, m_fSpeed * Time.deltaTime);
	}
}
