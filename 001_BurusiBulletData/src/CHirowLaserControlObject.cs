using UnityEngine;

/// <summary>
/// Drives one laser beam: it shows one more block each frame until a block touches an enemy, then
/// cuts the beam at that block. The beam points m_fBaseAngle degrees clockwise from straight up.
/// </summary>
public class CHirowLaserControlObject : MonoBehaviour
{
	public Transform m_Transform;
	public GameObject m_This;
	public HirowBulletData.CHirowLaser m_LaserData;
	public float m_fBaseAngle;

	public bool m_bCollision = false;
	public int m_nCollisionLaserID = 0;
	public Collider2D m_CollisionOther;

	public void Init()
	{
		m_This = gameObject;
		m_Transform = transform;
	}

	/// <summary>
	/// Each activation hides every block, so the beam grows again from block 0.
	/// </summary>
	void OnEnable()
	{
		m_bCollision = false;
		m_nCollisionLaserID = 0;
		if (m_LaserData != null)
			for (int i = 0; i < m_LaserData.m_LaserBlock.Length; i++)
				m_LaserData.m_LaserBlock[i].m_This.SetActive(false);
	}

	protected virtual void Update()
	{
		if (Time.deltaTime == 0) return;
		Grow();
	}

	/// <summary>
	/// In UI mode the beam grows to three blocks at most; in play to all but the last block, which
	/// shows only when a hit reaches it. A hit whose collider is gone or off lets it grow again.
	/// </summary>
	protected void Grow()
	{
		int nMax = CGameSystem.Instance.IsUI ? 3 : m_LaserData.m_LaserBlock.Length - 1;
		if (!m_bCollision && m_nCollisionLaserID < nMax)
		{
			m_LaserData.m_LaserBlock[m_nCollisionLaserID].m_This.SetActive(true);
			SetHeadPos(m_nCollisionLaserID);
			m_nCollisionLaserID++;
		}

		if (m_CollisionOther == null || !m_CollisionOther.enabled || !m_CollisionOther.gameObject.activeSelf)
		{
			m_bCollision = false;
			m_CollisionOther = null;
		}
	}

	protected void SetHeadPos(int id)
	{
		m_LaserData.m_CollisionEffectData.m_CollisionEffect.transform.position = m_LaserData.m_LaserBlock[id].m_Transform.position;
		m_LaserData.m_CollisionEffectData.m_CollisionEffect.transform.rotation = m_LaserData.m_LaserBlock[id].m_Transform.rotation;
	}

	/// <summary>
	/// Blocks up to the hit one are shown and those beyond it hidden, so the beam ends at the enemy.
	/// </summary>
	public void OnCollisionEnemyEnter(int id, Collider2D other)
	{
		m_bCollision = true;
		m_nCollisionLaserID = id;
		for (int i = 0; i < m_LaserData.m_LaserBlock.Length; i++)
			m_LaserData.m_LaserBlock[i].m_This.SetActive(i <= id);
		m_CollisionOther = other;
		SetHeadPos(id);
	}

	public void OnCollisionEnemyStay(int id, Collider2D other)
	{
		OnCollisionEnemyEnter(id, other);
	}

	public void OnCollisionEnemyExit(int id)
	{
		m_bCollision = false;
		m_CollisionOther = null;
	}
}
