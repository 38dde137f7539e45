using UnityEngine;

/// <summary>
/// The tiger beetle the stage 3 ground lets out: walks left or right along its layer.
/// </summary>
public class enemy_st3_hanmyou01 : CEnemyBase
{
	public bool m_bDirectionLeft;
	public float m_fSpeed = 1f;

	void Start()
	{
		InitEnemy(2, 0);
	}

	void Update()
	{
		if (!m_bDie)
		{
			m_Transform.Translate((m_bDirectionLeft ? -m_fSpeed : m_fSpeed) * Time.deltaTime, 0f, 0f, Space.World);
			if (Mathf.Abs(m_Transform.position.x) > 4f)
			{
				DestroyEnemy();
			}
		}
	}
}
