/*
 * Player-owned bomb area that damages enemies for the fighter's player type and removes enemy
 * bullets it touches, both on first contact and on every physics step the overlap lasts. Start can
 * move all its renderers to the "Bullet" sorting layer. While m_bCheckUpdate is set, Update keeps
 * the glow's alpha matched to the animation and destroys the bomb after m_fDestroyTime seconds.
 */
using UnityEngine;

public class CCharacterBomb : MonoBehaviour {
	/// <summary>
	/// Damage per contact call. Stay repeats it, so the total grows with how long an enemy
	/// overlaps.
	/// </summary>
	public int m_nDamage;
	public tk2dSprite 	m_Ani;
	public tk2dSprite	m_Glow;

	public float m_fDestroyTime;

	Color m_Alpha = new Color (1.0f, 1.0f, 1.0f, 1.0f);

	public CFighter m_Fighter;

	public bool m_bCheckUpdate;
	public bool m_bSetRenderer;

	float checkTime;

	static string g_strEnemyTag = "enemy";
	static string g_strEnemyFlyTag = "enemyFly";
	static string g_strEnemyBulletTag = "enemyBullet";
	
	void OnTriggerEnter2D( Collider2D other )
	{
		if (other != null)
		{
			if ( other.CompareTag(g_strEnemyTag) || other.CompareTag(g_strEnemyFlyTag) )
			{
				// CEnemyBase is preferred. enemy_damaged is tried only when no CEnemyBase is
				// present.
				CEnemyBase WarpEnemy = other.GetComponent<CEnemyBase>();
				if (WarpEnemy != null)
				{
					WarpEnemy.OnDamaged (m_nDamage, m_Fighter.m_PlayerType);
				}
				else
				{
					enemy_damaged WarpDmg = other.GetComponent<enemy_damaged>();
					if (WarpDmg != null)
					{
						WarpDmg.OnDamaged (m_nDamage, m_Fighter.m_PlayerType);
					}
				}

			}

			if ( other.CompareTag(g_strEnemyBulletTag) )
			{
				other.GetComponent<CBulletCollision>().m_Parent.DestroyBullet (false);
			}
		}
	}

	void Start()
	{
		if (m_bSetRenderer == true) {
			Renderer[] WarpRenderer = GetComponentsInChildren<Renderer>();
			for (int nCnt = 0; nCnt < WarpRenderer.Length; nCnt++) {
				WarpRenderer [nCnt].sortingLayerName = "Bullet";
			}

			if (transform.GetComponent<Renderer>() != null) {
				transform.GetComponent<Renderer>().sortingLayerName = "Bullet";
			}
		}
	}


	/// <summary>
	/// Runs every physics step while overlapping, so damage here repeats rather than landing once.
	/// </summary>
	void OnTriggerStay2D ( Collider2D other )
	{
		if (other != null) {
			if ( other.CompareTag(g_strEnemyTag) || other.CompareTag(g_strEnemyFlyTag) )
			{
				CEnemyBase WarpEnemy = other.GetComponent<CEnemyBase>();
				if (WarpEnemy != null)
				{
					WarpEnemy.OnDamaged (m_nDamage, m_Fighter.m_PlayerType);
				}
				else
				{
					enemy_damaged WarpDmg = other.GetComponent<enemy_damaged>();
					if (WarpDmg != null)
					{
						WarpDmg.OnDamaged (m_nDamage, m_Fighter.m_PlayerType);
					}
				}
			}

			if ( other.CompareTag(g_strEnemyBulletTag) )
			{
				other.GetComponent<CBulletCollision>().m_Parent.DestroyBullet (false);
			}
		}
	}

	void Update()
	{
		if ( m_bCheckUpdate == true )
		{
			if ( m_Glow != null && m_Ani != null )
			{
				// Keeps the glow's own RGB and copies only the animation's alpha, so the glow
				// fades with it.
				m_Alpha = m_Glow.color;
				m_Alpha.a = m_Ani.color.a;
				m_Glow.color = m_Alpha;
			}

			// Zero or less disables timed destruction. With 2, the bomb is destroyed on the first
			// frame the accumulated time exceeds 2 seconds, counted only while m_bCheckUpdate is
			// true.
			if ( m_fDestroyTime > 0 )
			{
				checkTime+= Time.deltaTime;
				if ( checkTime > m_fDestroyTime )
				{
					Destroy (gameObject);
				}
			}
		}


	}
}
