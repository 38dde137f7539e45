/*
 * Runs one segmented laser beam frame by frame. While enabled and time is passing, each frame
 * reveals one more block until the beam hits something or reaches its length cap, and keeps the
 * collision effect on the head block. Every third frame it shifts sprite frames along the blocks.
 * Blocks report contacts through the OnCollisionEnemy methods, which cut the beam at the hit block
 * and lock its length. Update drops that lock once the stored collider is gone, disabled or
 * inactive, and growth resumes. Init must run first, and m_LaserData must be set before Update.
 */
using UnityEngine;
using BuriBulletData;

public class CBuriLaserControlObject : MonoBehaviour
{
    public CFighter                     m_Fighter;
	public Transform	                m_Transform;
    public GameObject	                m_This;
	public CBuriLaser	                m_LaserData;
	
	/// <summary>
	/// True while a block touches an enemy; it stops the beam from growing.
	/// </summary>
	public bool                         m_bCollision;
    /// <summary>
    /// Index of the head: the next block to reveal while growing, or the hit block during contact.
    /// </summary>
    public int                          m_nCollisionLaserID;
    public Collider2D                   m_CollisionOther;

    private Vector2                     m_vecTemp;
    /// <summary>
    /// Rotation offset used by SetSprite. It counts down and wraps to the last block.
    /// </summary>
    private int                         m_nLaserIndex;
    /// <summary>
    /// Cycles 0,1,2; sprites shift only on 0.
    /// </summary>
    private int                         m_nSpriteCheck;

    public void Init()
    {
        m_This = this.gameObject;
        m_Transform = this.transform;
    }

    /// <summary>
    /// Runs on each activation. It resets growth and hides every block. The null check covers the
    /// first enable, which AddComponent triggers before m_LaserData is assigned.
    /// </summary>
    void OnEnable()
    {
        m_bCollision = false;
        m_nCollisionLaserID = 0;

        if (m_LaserData != null)
        {
            for (int i = 0; i < m_LaserData.m_LaserBlock.Length; i++)
            {
                m_LaserData.m_LaserBlock[i].m_This.SetActive(false);
            }
        }
    }

    void Update()
    {
        // Does nothing when no time has passed, e.g. while timeScale is zero.
        if (Time.deltaTime == 0)
            return;

        if (m_nSpriteCheck == 0)
        {
            SetSprite();
        }

        m_nSpriteCheck = (m_nSpriteCheck + 1) % 3;

        // With IsUI set, growth reveals at most indices 0 to 3. Otherwise it stops at index
        // Length-2, e.g. 28 of 30 blocks.
        if(CGameSystem.Instance.IsUI == true)
        {
            if (m_bCollision == false && m_nCollisionLaserID < 4)
            {
                if (m_LaserData.m_LaserBlock[m_nCollisionLaserID].m_This.activeSelf == false)
                {
                    m_LaserData.m_LaserBlock[m_nCollisionLaserID].m_This.SetActive(true);
                }
                // The head effect goes on the block just revealed, before the index moves on.
                SetHeadPos();
                m_nCollisionLaserID ++;
            }
        }
        else
        {
            if (m_bCollision == false && m_nCollisionLaserID < m_LaserData.m_LaserBlock.Length - 1)
            {
                if (m_LaserData.m_LaserBlock[m_nCollisionLaserID].m_This.activeSelf == false)
                {
                    m_LaserData.m_LaserBlock[m_nCollisionLaserID].m_This.SetActive(true);
                }
                SetHeadPos();

                m_nCollisionLaserID ++;
            }
        }


        // Clears the contact lock once the touched collider is destroyed, disabled or inactive, so
        // growth continues from the current index.
        if (m_CollisionOther == null || !m_CollisionOther.gameObject.GetComponent<Collider2D>().enabled || !m_CollisionOther.gameObject.activeSelf || m_CollisionOther.gameObject.GetComponent<Collider2D>() == null || !m_CollisionOther.gameObject.GetComponent<Collider2D>())
        {
            m_bCollision = false;
            m_CollisionOther = null;
        }
    }

    /// <summary>
    /// Puts the collision effect at the top edge of the head block, e.g. a block at y 1.0 with
    /// height 0.2 gives 1.1. Routing the value through a Vector2 sets the effect's z to 0.
    /// </summary>
    private void SetHeadPos()
    {
        m_vecTemp = m_LaserData.m_LaserBlock[m_nCollisionLaserID].m_Transform.position;
        m_vecTemp.y +=  m_LaserData.m_LaserBlock[m_nCollisionLaserID].m_Sprite.GetBounds().size.y / 2f;
        m_LaserData.m_CollisionEffectData.m_CollisionEffect.transform.position = m_vecTemp;
    }

    /// <summary>
    /// Block i takes the original frame of block (offset+i) mod Length, and the offset then counts
    /// down. With 30 blocks, offset 29 gives block 1 the frame block 0 started with, so the pattern
    /// moves up the beam.
    /// </summary>
    private void SetSprite()
    {
        for (int i = 0; i < m_LaserData.m_LaserBlock.Length; i++)
        {
            m_LaserData.m_LaserBlock[i].m_Sprite.SetSprite(m_LaserData.m_LaserBlock[(int)(m_nLaserIndex + i) % m_LaserData.m_LaserBlock.Length].m_nSpriteID);
        }

        m_nLaserIndex --;
        if (m_nLaserIndex < 0)
        {
            m_nLaserIndex = m_LaserData.m_LaserBlock.Length - 1;
        }
    }

    /// <summary>
    /// Cuts the beam at the hit block: blocks up to id are shown and later ones are hidden. The
    /// index and lock then hold that length until the contact clears.
    /// </summary>
    public void OnCollisionEnemyEnter(int id, Collider2D other)
    {
        m_bCollision = true;
        m_nCollisionLaserID = id;

        for (int i = 0; i < m_LaserData.m_LaserBlock.Length; i++)
        {
            if (i <= m_nCollisionLaserID)
            {
                if (m_LaserData.m_LaserBlock[i].m_This.activeSelf == false)
                {
                    m_LaserData.m_LaserBlock[i].m_This.SetActive(true);
                }
            }
            else
            {
                if (m_LaserData.m_LaserBlock[i].m_This.activeSelf == true)
                {
                    m_LaserData.m_LaserBlock[i].m_This.SetActive(false);
                }
            }
        }

        m_CollisionOther = other;

        SetHeadPos();
    }

    /// <summary>
    /// Repeats the Enter handling for every contact report. If several blocks touch, the last one
    /// reported sets the length.
    /// </summary>
    public void OnCollisionEnemyStay(int id, Collider2D other)
    {
        m_bCollision = true;
        m_nCollisionLaserID = id;

        for (int i = 0; i < m_LaserData.m_LaserBlock.Length; i++)
        {
            if (i <= m_nCollisionLaserID)
            {
                if (m_LaserData.m_LaserBlock[i].m_This.activeSelf == false)
                {
                    m_LaserData.m_LaserBlock[i].m_This.SetActive(true);
                }
            }
            else
            {
                if (m_LaserData.m_LaserBlock[i].m_This.activeSelf == true)
                {
                    m_LaserData.m_LaserBlock[i].m_This.SetActive(false);
                }
            }
        }

        m_CollisionOther = other;

        SetHeadPos();
    }

    /// <summary>
    /// Any block's exit releases the lock; id is not read. A block still touching re-locks the beam
    /// on its next Stay report.
    /// </summary>
    public void OnCollisionEnemyExit(int id)
    {
        m_bCollision = false;
        m_CollisionOther = null;
    }
}
