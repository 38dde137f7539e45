using UnityEngine;

/// <summary>
/// An enemy bullet (minimal declaration from the game core, for the enemies and stages work to
/// complete): it can be removed from play.
/// </summary>
public class CBullet : MonoBehaviour
{
	public virtual void DestroyBullet(bool bAmber)
	{
		gameObject.SetActive(false);
	}
}
