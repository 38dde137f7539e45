/*
 * One block of a laser beam. Init picks its sprite frame and stacks it above the start by its
 * index. Its trigger callbacks report enemy contact to the controller and send damage.
 */
using UnityEngine;

public class CBuriLaserObject : MonoBehaviour
{
	private const string g_strEnemyTag = "enemy";
	private const string g_strFighterBulletTag = "fighterBullet";
	private const string g_strOnDamagedTag = "OnDamaged";
    private static string g_strEnemyFlyTag = "enemyFly";


    public CBuriLaserControlObject          m_LaserCtrl;
    public tk2dSprite                       m_Sprite;
	public GameObject	                    m_This;
	public Transform	                    m_Transform;
    public int                              m_nID;
    public int                              m_nSpriteID;
    public int                              m_nSpriteLength;
    public string                           m_spriteTag;
    public int                              m_nDamage;
	
	/// <summary>
	/// m_spriteTag and m_nSpriteLength must be set first. The frame number is 1-based and cycles by
	/// id, e.g. length 3 and id 4 give frame 2. The recorded sprite id is what the controller later
	/// rotates between blocks.
	/// </summary>
	public void Init(int nID, float fPositionX, float fPositionY)
	{
		m_Transform = this.transform;
		m_This = this.gameObject;
        m_Sprite = this.GetComponent<tk2dSprite>();
        m_nID = nID;
        // Names the object after its index.
        m_This.name = m_nID + string.Empty;

        m_Sprite.SetSprite(m_spriteTag + ((m_nID % m_nSpriteLength) + 1));
        m_nSpriteID = m_Sprite.spriteId;
        m_Transform.position = new Vector3(fPositionX, fPositionY + m_Sprite.GetUntrimmedBounds().size.y * nID, 0f);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
        // Only colliders tagged enemy or enemyFly count. The controller is told first, then damage
        // is sent using the fighter's player type.
        if (other.CompareTag(g_strEnemyTag) || other.CompareTag(g_strEnemyFlyTag))
        {
            m_LaserCtrl.OnCollisionEnemyEnter(m_nID, other);
            // enemy
            CUtil.SendDamage(other, m_nDamage, m_LaserCtrl.m_Fighter.m_PlayerType);
        }
	}

	void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag(g_strEnemyTag) || other.CompareTag(g_strEnemyFlyTag))
        {
            // Damage is sent on every Stay report as well as on Enter, so an enemy staying in the
            // beam takes m_nDamage repeatedly.
            m_LaserCtrl.OnCollisionEnemyStay(m_nID, other);

            // enemy
            CUtil.SendDamage(other, m_nDamage, m_LaserCtrl.m_Fighter.m_PlayerType);
        }
	}

	void OnTriggerExit2D(Collider2D other)
	{
        // Fires for any collider that leaves, with no tag check.
        m_LaserCtrl.OnCollisionEnemyExit(m_nID);
	}
}
