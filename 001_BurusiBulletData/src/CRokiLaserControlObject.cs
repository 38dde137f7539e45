/*
 * Grows, trims and animates a laser beam made of stacked blocks kept in m_LaserData. While nothing
 * is hit, Update activates one more block per frame, creating it if needed, and moves the
 * collision effect to the newest block. The blocks report enemy contact through the
 * OnCollisionEnemy methods, which cut the beam off at the block that was hit. SetSprite shifts the
 * block sprites along the beam every frame to animate it. Init must run before the owning attack
 * uses m_Transform or m_This.
 */
using UnityEngine;

public class CRokiLaserControlObject : MonoBehaviour
{
    public CFighter m_Fighter;
    public Transform m_Transform;
    public GameObject m_This;
    public RokiBulletData.CRokiLaser m_LaserData;

    /// <summary>
    /// Offset of the scrolling sprite pattern; it is counted down and wrapped on every Update.
    /// </summary>
    private int m_nLaserIndex = 0;

    public bool m_bCollision = false;
    /// <summary>
    /// Index of the next block to grow, or of the block last hit. Exit does not reset it, so growth
    /// resumes from the hit block.
    /// </summary>
    public int m_nCollisionLaserID = 0;
    public Collider2D m_CollisionOther;

	public void Init()
	{
		m_This = gameObject;
		m_Transform = transform;
	}

    /// <summary>
    /// Hides every existing block and resets the growth index, so each activation starts the beam
    /// again from block 0.
    /// </summary>
    void OnEnable()
    {
        m_bCollision = false;
        m_nCollisionLaserID = 0;

        if(m_LaserData != null)
        {
            for(int i = 0; i < m_LaserData.m_LaserBlock.Length; i++)
            {
                if(m_LaserData.m_LaserBlock[i] != null)
                {
                    m_LaserData.m_LaserBlock[i].m_This.SetActive(false);
                }
            }
        }
    }

    void Update()
    {
		// A zero frame time, as in a paused game, freezes both growth and animation.
		if(Time.deltaTime == 0)
		{
			return ;
		}

        SetSprite();

        if(CGameSystem.Instance.IsUI)
        {
            if(!m_bCollision)
            {
                // In UI mode growth stops after three blocks, indices 0 to 2.
                if(m_nCollisionLaserID < 3)
                {
                    if(m_LaserData.m_LaserBlock[m_nCollisionLaserID] == null)
                    {
                        m_LaserData.CreateBlock(m_nCollisionLaserID);
                    }

                    if(!m_LaserData.m_LaserBlock[m_nCollisionLaserID].m_This.activeSelf)
                    {
                        m_LaserData.m_LaserBlock[m_nCollisionLaserID].m_This.SetActive(true);
                    }

                    // This runs before the increment, so the effect sits on the block that was
                    // just activated.
                    SetHeadPos();

                    m_nCollisionLaserID++;
                }
            }
        }
        else
        {
            if(!m_bCollision)
            {
                // Outside UI mode growth stops at index Length - 2. The last block is reached only
                // through a hit report.
                if(m_nCollisionLaserID < (m_LaserData.m_LaserBlock.Length - 1))
                {
                    if(m_LaserData.m_LaserBlock[m_nCollisionLaserID] == null)
                    {
                        m_LaserData.CreateBlock(m_nCollisionLaserID);
                    }

                    if(!m_LaserData.m_LaserBlock[m_nCollisionLaserID].m_This.activeSelf)
                    {
                        m_LaserData.m_LaserBlock[m_nCollisionLaserID].m_This.SetActive(true);
                    }

                    SetHeadPos();

                    m_nCollisionLaserID++;
                }
            }
        }

        // Drops the stored target once it is gone, disabled or inactive, so growth resumes on the
        // next frame.
        if (m_CollisionOther == null || !m_CollisionOther.GetComponent<Collider2D>().enabled || !m_CollisionOther.gameObject.activeSelf || 
			m_CollisionOther.GetComponent<Collider2D>() == null || !m_CollisionOther.GetComponent<Collider2D>())
        {
            m_bCollision = false;
            m_CollisionOther = null;
        }
    }

    private void SetHeadPos()
    {
        m_LaserData.m_CollisionEffectData.m_CollisionEffect.transform.position =
        m_LaserData.m_LaserBlock[m_nCollisionLaserID].m_Transform.position;
    }

    /// <summary>
    /// Block i takes the fixed sprite of block (offset + i) mod Length. With 30 blocks, offset 0
    /// gives each block its own sprite. On the next frame offset 29 gives block 5 the sprite of
    /// block 4, so the pattern moves one block toward higher indices per frame. A missing source
    /// block leaves block i's sprite as it was.
    /// </summary>
    private void SetSprite()
    {
        for(int i = 0; i < m_LaserData.m_LaserBlock.Length; i++)
        {
            if(m_LaserData.m_LaserBlock[i] != null)
            {
                if(m_LaserData.m_LaserBlock[(m_nLaserIndex + i) % m_LaserData.m_LaserBlock.Length] != null)
                {
                    m_LaserData.m_LaserBlock[i].m_Sprite.SetSprite(m_LaserData.m_LaserBlock[(m_nLaserIndex + i) % m_LaserData.m_LaserBlock.Length].m_nSpriteID);
                }
            }
        }

        m_nLaserIndex--;
        if(m_nLaserIndex < 0)
        {
            m_nLaserIndex = m_LaserData.m_LaserBlock.Length - 1;
        }
    }

    /// <summary>
    /// Shows blocks 0 through id, creating any that are missing, and hides every later block. The
    /// beam then ends at the block that touched the enemy, and the effect moves there.
    /// </summary>
    public void OnCollisionEnemyEnter(int id, Collider2D other)
    {
        m_bCollision = true;
        m_nCollisionLaserID = id;

        for(int i = 0; i < m_LaserData.m_LaserBlock.Length; i++)
        {
            if(i <= m_nCollisionLaserID)
            {
                if(m_LaserData.m_LaserBlock[i] == null)
                {
                    m_LaserData.CreateBlock(i);
                }

                if(!m_LaserData.m_LaserBlock[i].m_This.activeSelf)
                {
                    m_LaserData.m_LaserBlock[i].m_This.SetActive(true);
                }
            }
            else
            {
                if(m_LaserData.m_LaserBlock[i] != null)
                {
                    if(m_LaserData.m_LaserBlock[i].m_This.activeSelf)
                    {
                        m_LaserData.m_LaserBlock[i].m_This.SetActive(false);
                    }
                }
            }
        }

        m_CollisionOther = other;
        SetHeadPos();
    }

    /// <summary>
    /// Same trimming as the enter handler, repeated on every physics step while the overlap lasts,
    /// so the cut point follows whichever block last reported contact.
    /// </summary>
    public void OnCollisionEnemyStay(int id, Collider2D other)
    {
        m_bCollision = true;
        m_nCollisionLaserID = id;

        for(int i = 0; i < m_LaserData.m_LaserBlock.Length; i++)
        {
            if(i <= m_nCollisionLaserID)
            {
                if(m_LaserData.m_LaserBlock[i] == null)
                {
                    m_LaserData.CreateBlock(i);
                }

                if(!m_LaserData.m_LaserBlock[i].m_This.activeSelf)
                {
                    m_LaserData.m_LaserBlock[i].m_This.SetActive(true);
                }
            }
            else
            {
                if(m_LaserData.m_LaserBlock[i] != null)
                {
                    if(m_LaserData.m_LaserBlock[i].m_This.activeSelf)
                    {
                        m_LaserData.m_LaserBlock[i].m_This.SetActive(false);
                    }
                }
            }
        }

        m_CollisionOther = other;
        SetHeadPos();
    }

    /// <summary>
    /// Clears only the hit state. The id argument is ignored, and the blocks stay as they are until
    /// Update regrows them one per frame.
    /// </summary>
    public void OnCollisionEnemyExit(int id)
    {
        m_bCollision = false;
        m_CollisionOther = null;
    }
}
