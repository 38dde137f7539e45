using UnityEngine;

/// <summary>
/// One block of a Hirow laser beam. It reports enemy contact to the control object that drives
/// its beam (the plain one, or the homing one for style C) and deals the beam's damage.
/// </summary>
public class CHirowLaserObject : MonoBehaviour
{
	private const string g_strEnemyTag = "enemy";
	private const string g_strEnemyFlyTag = "enemyFly";

	[System.NonSerialized] public CHirowLaserControlObject m_LaserCtrl;
	[System.NonSerialized] public CHirowHomingLaserControlObject m_HomingLaserCtrl;
	public GameObject m_This;
	public Transform m_Transform;
	public int m_nID;
	public int m_nDamage;

	CHirowLaserControlObject Ctrl { get { return m_LaserCtrl != null ? m_LaserCtrl : m_HomingLaserCtrl; } }

	/// <summary>
	/// Stacks the block nID sprite heights above the beam's origin.
	/// </summary>
	public void Init(int nID, float fPositionX, float fPositionY)
	{
		m_Transform = transform;
		m_This = gameObject;
		m_nID = nID;
		m_This.name = m_nID + "";
		m_Transform.position = new Vector3(fPositionX, fPositionY + GetComponent<tk2dSprite>().GetUntrimmedBounds().size.y * nID, 0.0f);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag(g_strEnemyTag) || other.CompareTag(g_strEnemyFlyTag))
		{
			Ctrl.OnCollisionEnemyEnter(m_nID, other);
			SendDamage(other);
		}
	}

	void OnTriggerStay2D(Collider2D other)
	{
		if (other.CompareTag(g_strEnemyTag) || other.CompareTag(g_strEnemyFlyTag))
		{
			Ctrl.OnCollisionEnemyStay(m_nID, other);
			SendDamage(other);
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		Ctrl.OnCollisionEnemyExit(m_nID);
	}

	/// <summary>
	/// The character's damage bonus is a percentage added on top, truncated.
	/// </summary>
	void SendDamage(Collider2D other)
	{
		CFighter fighter = Ctrl.m_LaserData.m_Fighter;
		int damage = m_nDamage;
		if (fighter.m_Character.m_bIncreaseDamage)
			damage += (int)(damage * fighter.m_Character.m_nIncreaseDamage * 0.01f);
		CUtil.SendDamage(other, damage, fighter.m_PlayerType);
	}
}
