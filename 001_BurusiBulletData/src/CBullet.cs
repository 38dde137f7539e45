using UnityEngine;

/// <summary>
/// An enemy bullet from CBulletManager's pools. Angles are degrees clockwise from straight up;
/// speed is in units a second, velocity its change a second, angle velocity the turn a second.
/// A bullet given a division count splits into that many, fanned by the division angle, after
/// the division time.
/// </summary>
public class CBullet : CObject
{
	public int m_nBulletIndex;
	public int m_nDamage;
	public CEnemyBase m_Enemy;
	public bool m_bBoss;

	float m_fAngle;
	float m_fSpeed;
	float m_fVelocity;
	float m_fAngleVelocity;
	int m_nDivisionCount;
	int m_nDivisionAngle;
	float m_fDivisionTime;
	float m_fTime;

	public void Set(CEnemyBase enemy, int nBulletIndex, int nDamage, ref Vector2 vecDir, float fSpeed, float fVelocity, int nDivisionCount, int nDivisionAngle, float fDivisionTime)
	{
		Set(enemy, nBulletIndex, nDamage, -Mathf.Atan2(-vecDir.x, vecDir.y) * Mathf.Rad2Deg, fSpeed, fVelocity, nDivisionCount, nDivisionAngle, fDivisionTime);
	}

	public void Set(CEnemyBase enemy, int nBulletIndex, int nDamage, float fAngle, float fSpeed, float fVelocity, int nDivisionCount, int nDivisionAngle, float fDivisionTime)
	{
		Set(enemy, nBulletIndex, nDamage, fAngle, fSpeed, fVelocity, 0f);
		m_nDivisionCount = nDivisionCount;
		m_nDivisionAngle = nDivisionAngle;
		m_fDivisionTime = fDivisionTime;
	}

	public void Set(CEnemyBase enemy, int nBulletIndex, int nDamage, float fAngle, float fSpeed, float fVelocity)
	{
		Set(enemy, nBulletIndex, nDamage, fAngle, fSpeed, fVelocity, 0f);
	}

	public void Set(CEnemyBase enemy, int nBulletIndex, int nDamage, float fAngle, float fSpeed, float fVelocity, float fAngleVelocity)
	{
		m_Enemy = enemy;
		m_nBulletIndex = nBulletIndex;
		m_nDamage = nDamage;
		m_fAngle = fAngle;
		m_fSpeed = fSpeed;
		m_fVelocity = fVelocity;
		m_fAngleVelocity = fAngleVelocity;
		m_nDivisionCount = 0;
		m_fTime = 0f;
	}

	void Update()
	{
		float dt = Time.deltaTime;
		m_fSpeed += m_fVelocity * dt;
		m_fAngle += m_fAngleVelocity * dt;
		float fRad = m_fAngle * Mathf.Deg2Rad;
		m_Transform.position += new Vector3(Mathf.Sin(fRad), Mathf.Cos(fRad), 0f) * (m_fSpeed * dt);

		m_fTime += dt;
		if (m_nDivisionCount > 0 && m_fTime >= m_fDivisionTime)
		{
			for (int i = 0; i < m_nDivisionCount; i++)
			{
				CBullet bullet = (CBullet)CBulletManager.Instance.Pop(m_bBoss);
				if (bullet != null)
				{
					bullet.m_Transform.position = m_Transform.position;
					bullet.Set(m_Enemy, m_nBulletIndex, m_nDamage, m_fAngle + (i - (m_nDivisionCount - 1) * 0.5f) * m_nDivisionAngle, m_fSpeed, m_fVelocity);
					bullet.m_This.SetActive(true);
				}
			}
			DestroyBullet(false);
			return;
		}

		Vector3 pos = m_Transform.position;
		if (pos.x < -4f || pos.x > 4f || pos.y < -6f || pos.y > 7f)
		{
			DestroyBullet(false);
		}
	}

	/// <summary>Back to the pool; with bAmber the bullet leaves a small sky amber where it was.</summary>
	public void DestroyBullet(bool bAmber)
	{
		if (!m_This.activeSelf)
		{
			return;
		}
		if (bAmber)
		{
			CGameSystem.Instance.m_AmberManager.ShowInBullet(m_Transform.position, 0, 1, 0);
		}
		m_ObjectPool.Push(this);
	}
}
