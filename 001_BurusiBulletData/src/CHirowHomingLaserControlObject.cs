using UnityEngine;

/// <summary>
/// Drives a homing (style C) beam: block 0 stays at the muzzle, the last block is steered toward
/// the first enemy above the beam (or along m_fBaseAngle when there is none), the blocks between
/// are relaxed into a curve and turned along it, and the beam grows as the plain one does.
/// </summary>
public class CHirowHomingLaserControlObject : CHirowLaserControlObject
{
	Transform m_Target = null;
	float m_fCheckEnemyTime = 0;
	Vector2 m_vecTemp;
	Vector2 m_vecTemp2;

	protected override void Update()
	{
		if (Time.deltaTime == 0) return;
		Move();
		SetRotation();
		Grow();
	}

	/// <summary>
	/// The first enemy in list order above pos with an enabled collider, aimed at its
	/// CGameObjectCenter when it has one.
	/// </summary>
	Transform FindEnemy(Vector3 pos)
	{
		for (int i = 0; i < CEnemyBase.enemyList.Count; ++i)
		{
			CEnemyBase enemy = CEnemyBase.enemyList[i];
			if (enemy.m_Collider != null && enemy.m_Collider.enabled && enemy.m_Transform.position.y > pos.y &&
				enemy.m_Transform.position.x > -4f && enemy.m_Transform.position.x < 4f)
			{
				CGameObjectCenter center = enemy.m_Collider.GetComponentInChildren<CGameObjectCenter>();
				return center != null ? center.transform : enemy.m_Collider.transform;
			}
		}
		return null;
	}

	/// <summary>
	/// A live target is rechecked once a second: it is dropped when it falls below the muzzle or
	/// its collider is off.
	/// </summary>
	bool IsCheckEnemy()
	{
		m_fCheckEnemyTime += Time.deltaTime;
		if (m_Target == null) return true;
		if (m_fCheckEnemyTime < 1) return false;
		m_fCheckEnemyTime = 0;
		if (m_LaserData.m_LaserBlock[0].m_Transform.position.y > m_Target.position.y) return true;
		Collider2D collider = m_Target.GetComponent<Collider2D>();
		return collider == null || !collider.enabled;
	}

	/// <summary>
	/// The head moves at most 15 units a second toward its goal; three passes set each inner block
	/// to the midpoint of its neighbours.
	/// </summary>
	void Move()
	{
		CHirowLaserObject[] blocks = m_LaserData.m_LaserBlock;
		if (IsCheckEnemy())
			m_Target = FindEnemy(blocks[0].m_Transform.position);

		if (m_Target != null)
			m_vecTemp2 = m_Target.position;
		else
		{
			float fRad = m_fBaseAngle * Mathf.Deg2Rad;
			m_vecTemp2 = (Vector2)blocks[0].m_Transform.position + new Vector2(Mathf.Sin(fRad), Mathf.Cos(fRad)) * (0.36f * (blocks.Length - 1));
		}
		m_vecTemp = Vector2.MoveTowards(blocks[blocks.Length - 1].m_Transform.position, m_vecTemp2, Time.deltaTime * 15f);
		blocks[blocks.Length - 1].m_Transform.position = m_vecTemp;

		for (int i = 0; i < 3; ++i)
			for (int j = blocks.Length - 2; j > 0; --j)
				blocks[j].m_Transform.position = (blocks[j - 1].m_Transform.position + blocks[j + 1].m_Transform.position) / 2;
	}

	/// <summary>
	/// Each block turns along the segment to the next one (0 is straight up, angles run clockwise).
	/// </summary>
	void SetRotation()
	{
		CHirowLaserObject[] blocks = m_LaserData.m_LaserBlock;
		for (int i = 0; i < blocks.Length - 1; ++i)
		{
			m_vecTemp = blocks[i + 1].m_Transform.position - blocks[i].m_Transform.position;
			float angle = Mathf.Atan2(-m_vecTemp.x, m_vecTemp.y) * Mathf.Rad2Deg;
			blocks[i].m_Transform.rotation = CUtil.m_EulerTable[((int)(360 - angle) % 360) % CUtil.m_EulerTable.Length];
		}
	}
}
