/*
 * Drives one pooled amber pickup from spawn to collection. Types 0 and 1 are sky ambers: they fall
 * under gravity and may get a random launch force. Types 2 and 3 are ground ambers: they ride on a
 * parent transform with no gravity. FixedUpdate steers the amber to the player in two cases: when
 * the player's attack matches the amber's kind and the player is near, or while the fighter is
 * magnetic. The Check coroutine returns ambers that fall below the screen to the pool.
 * CollisionPlayer adds the counters and score, shows a floating popup, and pushes the amber back
 * to its pool.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class CAmber : CObject 
{
	private const string g_strSkyLayer = "Explosion";
	private const string g_strGroundLayer = "Default";
	private const string g_PlayerTag = "Player";
	/// <summary>
	/// Indexed by m_nType, so the order must stay sky big, sky small, ground big, ground small.
	/// </summary>
	private static string[] g_AmberClip = { "SkyAmberBig", "SkyAmberSmall", "GroundAmberBig", "GroundAmberSmall" };
	/// <summary>
	/// Any value above 1 takes the ground path in OnEnable.
	/// </summary>
	public int m_nType = 0;
	public Transform m_TargetTransform;
	public Vector3 m_TargetPos = Vector3.zero;
	public Vector3 m_AmberPos = Vector3.zero;
	public bool m_bRandomForce = false;
    public tk2dSpriteAnimator m_Animator;
	public Transform m_Player;
	private Rigidbody2D m_Rigidbody;
	private float speed;
	private Vector2 m_vecPower;
	/// <summary>
	/// Magnet state: 0 not yet pulled, 1 homing while magnetic, 2 released and falling until the
	/// magnet returns.
	/// </summary>
	private int m_nStat = 0;
	/// <summary>
	/// Once set, attack-triggered homing lasts until the amber is pooled; OnEnable clears it.
	/// </summary>
	private bool m_bCheck = false;

	private void OnEnable()
	{
		m_bCheck = false;
		m_Transform = transform;
		// OnEnable reads fields that CAmberManager assigns before SetActive(true), so those
		// assignments must come first.
		m_Transform.position = m_TargetPos + m_AmberPos;
        m_Animator.Play(g_AmberClip[m_nType]);
		// Needs a Player-tagged object in the scene, or the .transform access throws.
		m_Player = GameObject.FindGameObjectWithTag(g_PlayerTag).transform;
		m_Rigidbody = GetComponent<Rigidbody2D>();
		if (m_nType > 1)
		{
			m_Rigidbody.gravityScale = 0;
			// Parenting makes ground ambers move with the object they sit on.
			m_Transform.parent = m_TargetTransform;
            m_Animator.GetComponent<Renderer>().sortingLayerName = g_strGroundLayer;
        }
        else
        {
			m_Transform.parent = null;
			m_Rigidbody.gravityScale = 0.4f;
            m_Animator.GetComponent<Renderer>().sortingLayerName = g_strSkyLayer;
			if (m_bRandomForce)
			{
				// The x push leans away from the target centre, and y is always upward. For
				// example, (-0.15, 0.75) * 30 gives a force of (-4.5, 22.5).
				if (m_Transform.position.x < m_TargetPos.x)
				{
					m_Rigidbody.AddForce(new Vector2(Random.Range(-0.3f, 0), Random.Range(0.5f, 1f)) * 30f);
				}
				else
				{
					m_Rigidbody.AddForce(new Vector2(Random.Range(0, 0.3f), Random.Range(0.5f, 1f)) * 30f);
				}
			}
		}
		m_nStat = 0;
		// Deactivating the GameObject stops this coroutine, so each reuse starts a single fresh
		// Check loop.
		StartCoroutine(Check());
    }
	
	private void FixedUpdate()
	{
		// While the game is over or the fighter is dead, nothing changes the velocity, so physics
		// alone moves the amber.
		if (CGameSystem.Instance.IsGameOver)
		{
			return;
		}
		if (!CGameSystem.Instance.m_Fighter1P.m_bAlive)
		{
			return;
		}
		if (!m_bCheck)
		{
			// && binds tighter than ||, so this reads (SHOT and sky type) or (LASER and ground
			// type).
			if (CGameSystem.Instance.m_Fighter1P.m_AttackStatus == CFighter.ST_ATTACK.SHOT && m_nType < 2 ||
				CGameSystem.Instance.m_Fighter1P.m_AttackStatus == CFighter.ST_ATTACK.LASER && m_nType >= 2)
			{
				float fDistance = Vector2.Distance(m_Player.position, m_Transform.position);
				if (fDistance < 1.5f)
				{
					if (m_Transform.parent != null)
					{
						m_Transform.parent = null;
					}
					m_Animator.GetComponent<Renderer>().sortingLayerName = g_strSkyLayer;
					speed = m_Rigidbody.velocity.magnitude;
					// Attack-triggered homing always starts at speed 3.
					speed = 3f;
					m_Rigidbody.gravityScale = 0;
					m_bCheck = true;
				}
			}
		}
		if (m_bCheck)
		{
			// The field velocity is a per-step speed increase, so speed goes 3, 3.5, 4 and reaches
			// the cap of 6 after six steps.
			speed = speed + velocity;

			if (speed > 6f)
			{
				speed = 6f;
			}

			Vector2 vecTarget = (m_Player.position - m_Transform.position).normalized * speed;
			// MoveTowards changes the velocity by at most 20 * deltaTime each step, so the amber
			// curves toward the player instead of snapping to it.
			m_Rigidbody.velocity = Vector3.MoveTowards(m_Rigidbody.velocity, vecTarget, Time.deltaTime * 20f);
		}
		else
		{
			if (CGameSystem.Instance.m_Fighter1P.IsMagnetic() && m_nStat == 0)
			{
				// The magnet only grabs ambers that are falling or at rest, so sky ambers still
				// rising from their launch force are left alone.
				if (m_Rigidbody.velocity.y <= 0)
				{
					if (m_Transform.parent != null)
					{
						m_Transform.parent = null;
					}
					m_Animator.GetComponent<Renderer>().sortingLayerName = g_strSkyLayer;
					speed = m_Rigidbody.velocity.magnitude;
					if (speed < 4f)
					{
						speed = 4f;
					}
					m_Rigidbody.gravityScale = 0;
					m_nStat = 1;
					// Returning here means magnet homing starts on the next physics step.
					return;
				}
			}
			if (m_nStat == 1)
			{
				speed = speed + velocity;

				if (speed > 7f)
				{
					speed = 7f;
				}

				// Unlike the attack path, this sets the velocity directly, so the direction points
				// at the player every step.
				m_Rigidbody.velocity = (m_Player.position - m_Transform.position).normalized * speed;
				if (!CGameSystem.Instance.m_Fighter1P.IsMagnetic())
				{
					m_nStat = 2;
					// With gravity back, the amber keeps its last velocity and then falls until
					// magnetism resumes in state 2.
					m_Rigidbody.gravityScale = 0.4f;
				}
			}
			else if (m_nStat == 2)
			{
				if (CGameSystem.Instance.m_Fighter1P.IsMagnetic())
				{
					speed = m_Rigidbody.velocity.magnitude;
					// On re-grab, speed starts at no less than 2 and then grows again toward 7 in
					// state 1.
					if (speed < 2f)
					{
						speed = 2f;
					}
					m_Rigidbody.gravityScale = 0;
					m_nStat = 1;
				}
			}
		}
	}
	
	private float velocity = 0.5f;

	private IEnumerator Check()
	{
		while (true)
		{
			yield return new WaitForSeconds(0.5f);
			// Checked every 0.5 s rather than every frame; Push deactivates the amber, which ends
			// this loop.
			if (m_Transform.position.y < -4.5f)
			{
				CGameSystem.Instance.m_AmberManager.Push(this);
			}
		}
	}

	public void CollisionPlayer(Vector3 pos)
	{
		ulong nValue = 0;
		// In this block integer arithmetic wraps instead of throwing.
		unchecked
		{
			uint nAmberValue = 0;
			float fScale = 1f;
			switch (m_nType)
			{
				case 0:	// 파, 큰 호박
					CGameSystem.Instance.m_Fighter1P.m_PlayerData.m_nAmber1++;
					CGameSystem.Instance.m_Fighter1P.m_PlayerData.m_nAddAmber1++;
					// The table index does not follow m_nType: type 0 reads index 1, type 1 reads
					// 0, type 2 reads 3 and type 3 reads 2.
					nAmberValue = Singleton<CGameData>.Instance.m_nAmberValue[1];
					nValue = Singleton<CGameData>.Instance.m_nAmberScoreValue[1];
					break;
				case 1:	// 파, 작은 호박
					CGameSystem.Instance.m_Fighter1P.m_PlayerData.m_nAmber2++;
					CGameSystem.Instance.m_Fighter1P.m_PlayerData.m_nAddAmber2++;
					nAmberValue = Singleton<CGameData>.Instance.m_nAmberValue[0];
					nValue = Singleton<CGameData>.Instance.m_nAmberScoreValue[0];
					break;

				case 2:
					CGameSystem.Instance.m_Fighter1P.m_PlayerData.m_nAmber3++;
					CGameSystem.Instance.m_Fighter1P.m_PlayerData.m_nAddAmber3++;
					nValue = Singleton<CGameData>.Instance.m_nAmberScoreValue[3];
					nAmberValue = Singleton<CGameData>.Instance.m_nAmberValue[3];
					break;
				case 3:
					CGameSystem.Instance.m_Fighter1P.m_PlayerData.m_nAmber4++;
					CGameSystem.Instance.m_Fighter1P.m_PlayerData.m_nAddAmber4++;
					nValue = Singleton<CGameData>.Instance.m_nAmberScoreValue[2];
					nAmberValue = Singleton<CGameData>.Instance.m_nAmberValue[2];
					break;
				// An unknown type adds no amber value and no score, but it still shows a popup and
				// is pooled.
				default:
					break;
			}

			// If the popup pool is empty, Pop returns null and no popup appears, but the score
			// below is still added.
			CAmberScore amberScore = CGameSystem.Instance.m_AmberScoreManager.m_ObjectPool.Pop() as CAmberScore;
			if (amberScore != null)
			{
			    // The popup counts toward the new total, capped at 9999. For example, 9500 + 800
			    // shows 9999.
			    ulong nTo = CGameSystem.Instance.m_Fighter1P.m_PlayerData.m_nAmberScore + nAmberValue;
			    if (nTo > 9999)
			    {
			        nTo = 9999;
			    }
				amberScore.Set(CGameSystem.Instance.m_Fighter1P.m_PlayerData.m_nAmberScore, nTo, pos);
				pos.x += 0.3f;
				pos.y += 0.3f;
				amberScore.m_Transform.position = pos;
				amberScore.m_This.SetActive(true);
			}

			// This update comes after the popup setup, which read the old total.
			CGameSystem.Instance.m_Fighter1P.m_PlayerData.m_nAmberScore += nAmberValue;
            if (CGameSystem.Instance.m_Fighter1P.m_PlayerData.m_nAmberScore
                    > 9999)
            {
                CGameSystem.Instance.m_Fighter1P.m_PlayerData.m_nAmberScore =
                    9999;
            }

			// The multiplier depends on the thousands digit of this pickup's value, not the total.
			// For example, 2500 / 1000 = 2 gives 1.2, and values of 9999 or more give 2.
			if (nAmberValue < 9999)
			{
				switch (nAmberValue / 1000)
				{
					case 0:	// 1000
					case 1:	// 1000
						fScale = 1;
						break;
					case 2:	// 2000
					case 3:	// 3000
						fScale = 1.2f;
						break;
					case 4:	// 4000
					case 5:	// 5000
						fScale = 1.4f;
						break;
					case 6:	// 6000
					case 7:	// 7000
						fScale = 1.6f;
						break;
					case 8:	// 8000
					case 9:	// 9000
						fScale = 1.8f;
						break;
					default:
						break;
				}
			}
			else
			{
				fScale = 2f;
			}
			// The cast truncates, so nValue 105 * 1.2 = 126.0 gives 126.
			int nAmberScore = (int)(nValue * fScale);
			
			// Each stage-level branch sets the multiplier to 1, so the added score equals
			// nAmberScore.
			int nPlusCount = 1;
			if (CGameSystem.Instance.m_nStageLevel == 0)
			{
                nPlusCount = 1;
			}
			else if (CGameSystem.Instance.m_nStageLevel == 1)
            {
                nPlusCount = 1;
			}
			else
            {
                nPlusCount = 1;
			}
			CGameSystem.Instance.m_Fighter1P.m_PlayerUIData.AddScore(nAmberScore * nPlusCount);
		}
		// Pushing deactivates the amber, which also stops its Check coroutine.
		CGameSystem.Instance.m_AmberManager.Push(this);
	}
}
