/*
 * Destroys any enemy bullet that enters this trigger by calling DestroyBullet(false) on the
 * bullet's collision parent.
 */
using UnityEngine;

public class CPetProtector : MonoBehaviour
{
    static private string g_Bullet = "enemyBullet";

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag(g_Bullet))
        {
            other.GetComponent<CBulletCollision>().m_Parent.DestroyBullet(false);
        }
    }
}
