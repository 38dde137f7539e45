/*
 * Acts as one block of a laser beam. Init stacks the block above its control object and picks its
 * sprite frame. Its trigger callbacks report enemy contact to CRokiLaserControlObject and send
 * damage. Damage is sent on enter and again on every stay callback for as long as the overlap
 * lasts.
 */
using UnityEngine;

public class CRokiLaserObject : MonoBehaviour
{
    private const string g_strEnemyTag = "enemy";
    private const string g_strFighterBulletTag = "fighterBullet";
    private const string g_strOnDamagedTag = "OnDamaged";
    private static string g_strEnemyFlyTag = "enemyFly";
    private static string g_spriteTag = "laser04_m_";

    public CRokiLaserControlObject m_LaserCtrl;

    public tk2dSprite m_Sprite;
    public GameObject m_This;
    public Transform m_Transform;

    public int m_nID;
    public int m_nSpriteID;
    public int m_nDamage;

    public void Init(int nID, float fPositionX, float fPositionY)
    {
        m_Transform = transform;
        m_This = gameObject;
        m_Sprite = GetComponent<tk2dSprite>();

        m_nID = nID;
        m_This.name = m_nID + "";
        // The sprite name cycles through 16 frames: block 17 uses suffix 01, since 17 mod 16 is 1,
        // padded to two digits.
        m_Sprite.SetSprite(g_spriteTag + string.Format("{0:D2}", (m_nID % 16)));

        // Stored so the control object can copy this frame onto other blocks as it scrolls the
        // pattern.
        m_nSpriteID = m_Sprite.spriteId;

        // Blocks stack upward by whole sprite heights, so block 3 sits three untrimmed heights
        // above the control's position. m_LaserCtrl and its m_Transform must already be set.
        m_Transform.position = m_LaserCtrl.m_Transform.position +
            new Vector3(0, m_Sprite.GetUntrimmedBounds().size.y * nID, 0);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if((other.CompareTag(g_strEnemyTag)) || (other.CompareTag(g_strEnemyFlyTag)))
        {
            m_LaserCtrl.OnCollisionEnemyEnter(m_nID, other);

            int damage = m_nDamage;
            if (m_LaserCtrl.m_Fighter.m_Character.m_bIncreaseDamage)
            {
                // A percentage bonus, truncated: 93 damage with a bonus of 15 gives 93 +
                // (int)13.95 = 106.
                damage += (int)(damage * m_LaserCtrl.m_Fighter.m_Character.m_nIncreaseDamage * 0.01f);
            }

            CUtil.SendDamage(other, damage, m_LaserCtrl.m_Fighter.m_PlayerType);
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if((other.CompareTag(g_strEnemyTag)) || (other.CompareTag(g_strEnemyFlyTag)))
        {
            m_LaserCtrl.OnCollisionEnemyStay(m_nID, other);

            int damage = m_nDamage;
            if (m_LaserCtrl.m_Fighter.m_Character.m_bIncreaseDamage)
            {
                damage += (int)(damage * m_LaserCtrl.m_Fighter.m_Character.m_nIncreaseDamage * 0.01f);
            }

            CUtil.SendDamage(other, damage, m_LaserCtrl.m_Fighter.m_PlayerType);
        }
    }

    /// <summary>
    /// Any collider leaving, enemy or not, clears the controller's hit state.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {
        m_LaserCtrl.OnCollisionEnemyExit(m_nID);
    }
}
