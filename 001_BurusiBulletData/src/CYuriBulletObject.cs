/*
 * A pooled straight-line projectile with three variants chosen by type. Init sets rotation and
 * direction from the angle and plays the clip for type 0, 1 or 2. Each unpaused frame it speeds
 * up, moves along its direction and returns to its pool once outside the bounds. Hitting an enemy
 * deals damage. Types 1 and 2 also destroy enemy bullets they touch. Either kind of hit plays the
 * first player's hit sound, shows a pooled hit effect and pushes the object back to its pool.
 */
using UnityEngine;

public class CYuriBulletObject : CObject
{
    private static string g_strEnemyFlyTag = "enemyFly";
    private static string g_strEnemyTag = "enemy";
    private static string g_strEnemyBullet = "enemyBullet";
    private static string g_strFighterBulletTag = "fighterBullet";

    public CObjectPool              m_CollisionObjectPool;
    public int                      m_nDamage;
    public CFighter                 m_Fighter;

    private int                     m_nType;
    private float                   m_fSpeed;
    private float                   m_fVelocity;

    /// <summary>
    /// Set on a hit so Update stops moving the object.
    /// </summary>
    private bool                    m_bTrigger = false;
    private tk2dSpriteAnimator      m_Animator;
    /// <summary>
    /// Static scratch vector shared by all instances.
    /// </summary>
    private static Vector3 temp = Vector3.zero;
    private Vector3 m_VectorDirection = Vector3.zero;

    // Use this for initialization
    void Start()
    {
        m_This.tag = g_strFighterBulletTag;
        // OnEnable can run before Start on first activation, so it fetches the animator too if it
        // is missing. Init needs it to play a clip.
        m_Animator = GetComponentInChildren<tk2dSpriteAnimator>();
    }

    void OnEnable()
    {
        m_bTrigger = false;

        if (m_Animator == null)
        {
            m_Animator = GetComponentInChildren<tk2dSpriteAnimator>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (m_bTrigger == false && Time.timeScale > 0f)
        {
            // Speed grows by 3 × velocity each frame, and each step moves 0.03 × speed. For
            // example, speed 2 and velocity 0.1 move 0.069, then 0.078.
            m_fSpeed += (m_fVelocity * 3f);
            MoveDirect(0.03f  * m_fSpeed);
            // Returns to the pool outside x −3.5 to 3.5 or y −5 to 4.
            if (m_Transform.position.x < -3.5f || m_Transform.position.x > 3.5f || m_Transform.position.y > 4.0f || m_Transform.position.y < -5.0f)
            {
                m_ObjectPool.Push(this);
            }
        }
    }

    void MoveDirect(float fSpeed)
    {
        temp.x = m_Transform.position.x + m_VectorDirection.x * fSpeed;
        temp.y = m_Transform.position.y + m_VectorDirection.y * fSpeed;
        m_Transform.position = temp;
    }

    /// <summary>
    /// The angle wraps as 360 plus the angle, modulo 360, so −45 maps to entry 315. Direction is
    /// that rotation applied to +y and normalized. Any type outside 0 to 2 plays no clip.
    /// </summary>
    public void Init(float nAngle, float fSpeed, float fVelocity, CObjectPool collisionObjectPool, int nType)
    {
        m_nType = nType;
        m_fSpeed = fSpeed;
        m_fVelocity = fVelocity;
        m_CollisionObjectPool = collisionObjectPool;
        m_Transform.rotation = CUtil.m_EulerTable[(int)(360f + nAngle) % 360 % CUtil.m_EulerTable.Length];

        m_VectorDirection = (CUtil.m_EulerTable[(int)(360f + nAngle) % 360 % CUtil.m_EulerTable.Length] * Vector3.up);
        m_VectorDirection = m_VectorDirection.normalized;

        if(m_nType == 0)
        {
            m_Animator.Play("yuri_skill_0");
        }
        else if(m_nType == 1)
        {
            m_Animator.Play("yuri_skill_1");
        }
        else if (m_nType == 2)
        {
            m_Animator.Play("yuri_skill_2");
        }
    }


    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag(g_strEnemyTag) || other.CompareTag(g_strEnemyFlyTag))
        {
            // The hit sound comes from the first player's fighter, while damage is credited to
            // m_Fighter's player type.
            CGameSystem.Instance.m_Fighter1P.PlayDamagedAudio(0);

            CUtil.SendDamage(other, m_nDamage, m_Fighter.m_PlayerType);

            m_bTrigger = true;

            // HIT effect
            CObject hit = m_CollisionObjectPool.Pop();
            if (hit != null)
            {
                hit.m_Transform.position = m_Transform.position;
                hit.m_Transform.rotation = m_Transform.rotation;
                hit.m_This.SetActive(true);
            }
            m_ObjectPool.Push(this);
        }
        else if(other.CompareTag(g_strEnemyBullet))
        {
            // Only types 1 and 2 cancel enemy bullets; type 0 passes through them. The enemy
            // bullet must carry CBulletCollision.
            if(m_nType == 1 || m_nType == 2)
            {
                other.GetComponent<CBulletCollision>().m_Parent.DestroyBullet(false);
                CGameSystem.Instance.m_Fighter1P.PlayDamagedAudio(0);

                m_bTrigger = true;

                // HIT effect
                CObject hit = m_CollisionObjectPool.Pop();
                if (hit != null)
                {
                    hit.m_Transform.position = m_Transform.position;
                    hit.m_Transform.rotation = m_Transform.rotation;
                    hit.m_This.SetActive(true);
                }
                m_ObjectPool.Push(this);
            }

        }
    }

}
