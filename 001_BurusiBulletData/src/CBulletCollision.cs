using UnityEngine;

/// <summary>
/// The collider part of an enemy bullet (minimal declaration from the game core, for the enemies
/// and stages work to complete): it leads to the bullet it belongs to.
/// </summary>
public class CBulletCollision : MonoBehaviour
{
	public CBullet m_Parent;
}
