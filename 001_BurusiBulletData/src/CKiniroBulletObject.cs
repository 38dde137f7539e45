using UnityEngine;

/// <summary>
/// Pooled pet bullet: it flies along its angle with growing speed, damages the first enemy it
/// hits, shows a pooled hit effect and goes back to its pool, also when it leaves the play area.
/// </summary>
public class CKiniroBulletObject : CObject
{
	private static string g_strEnemyTag = "enemy";
	private static string g_strEnemyFlyTag = "enemyFly";
	private static string g_strFighterBulletTag = "fighterBullet";

	public CObjectPool m_CollisionObjectPool;
	public int m_nDamage;
	public CFighter m_Fighter;

	private float m_fSpeed;
	private float m_fVelocity;
	private bool m_bTrigger;
	private Vector3 m_VectorDirection = Vector3.zero;

	void Start()
	{
		m_This.tag = g_strFighterBulletTag;
	}

	void OnEnable()
	{
		m_bTrigger = false;
	}

	/// <summary>
	/// Speed grows by three times the velocity each frame and the step is 0.03 of the speed.
	/// </summary>
	void Update()
	{
		if (!m_bTrigger && Time.timeScale > 0f)
		{
			m_fSpeed += m_fVelocity * 3f;
			m_Transform.position += m_VectorDirection * (0.03f * m_fSpeed);
			if (m_Transform.position.x < -3.5f || m_Transform.position.x > 3.5f ||
				m_Transform.position.y > (CGameSystem.Instance.IsUI ? 3.5f : 5f) || m_Transform.position.y < -6f)
				m_ObjectPool.Push(this);
		}
	}

	/// <summary>
	/// Angle 0 is straight up; positive angles turn clockwise (-3 uses table entry 357).
	/// </summary>
	public void Init(float nAngle, float fSpeed, float fVelocity, CObjectPool collisionObjectPool)
	{
		m_fSpeed = fSpeed;
		m_fVelocity = fVelocity;
		m_CollisionObjectPool = collisionObjectPool;
		m_Transform.rotation = CUtil.m_EulerTable[(int)(360 + nAngle) % 360 % CUtil.m_EulerTable.Length];
		m_VectorDirection = (m_Transform.rotation * Vector3.up).normalized;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag(g_strEnemyTag) || other.CompareTag(g_strEnemyFlyTag))
		{
			m_Fighter.PlayDamagedAudio(0);
			int nDamage = m_nDamage;
			if (m_Fighter.m_Character.m_bIncreaseDamage)
				nDamage += (int)(nDamage * m_Fighter.m_Character.m_nIncreaseDamage * 0.01f);
			CUtil.SendDamage(other, nDamage, m_Fighter.m_PlayerType);
			m_bTrigger = true;

			CObject collision = m_CollisionObjectPool.Pop();
			if (collision != null)
			{
				collision.m_Transform.position = m_Transform.position;
				collision.m_Transform.rotation = m_Transform.rotation;
				collision.m_This.SetActive(true);
			}
			m_ObjectPool.Push(this);
		}
	}
}
