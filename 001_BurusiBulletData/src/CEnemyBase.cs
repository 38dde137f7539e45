using UnityEngine;

/// <summary>
/// Base of the enemies (minimal declaration from the game core, for the enemies and stages work to
/// complete): health, the boss flag, and damage taken from a player's weapons.
/// </summary>
public class CEnemyBase : MonoBehaviour
{
	public int m_nHealth;
	public bool IsBoss;

	public virtual void OnDamaged(int nDamage, CFighter.PLAYER_TYPE playerType)
	{
		m_nHealth -= nDamage;
	}
}
