using UnityEngine;

/// <summary>
/// The collider part of an enemy bullet: it leads to the bullet it belongs to.
/// </summary>
public class CBulletCollision : MonoBehaviour
{
	public CBullet m_Parent;
}
