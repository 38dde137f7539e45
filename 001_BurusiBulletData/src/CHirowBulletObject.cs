/*
 * Moves a pooled player bullet in a straight line that speeds up each frame and returns it to its
 * pool once it leaves the play area. On hitting an enemy-tagged collider, it sends scaled damage,
 * shows a hit effect from a second pool and returns itself. Init must run after the bullet is
 * taken from the pool, because it sets the heading, speed and damage rate. OnEnable clears the hit
 * flag so a reused bullet moves again.
 */
using HirowBulletData;
using UnityEngine;

public class CHirowBulletObject : CObject
{
    // Variable Declare

    // PrefabsObject Properties
    public CObjectPool m_CollisionObjectPool;

    public int m_nDamage;
    public CFighter m_Fighter;

    // Variable Declare for Private
    private float m_fSpeed;

    private float m_fVelocity;

    private Vector3 m_VectorDirection = Vector3.zero;

    // Check Collider
    private bool m_bTrigger = false;

    public Transform m_Sprite;

    // For GC.
    private static string g_strEnemyTag = "enemy";

    private static string g_strEnemyFlyTag = "enemyFly";
    private static string g_strFighterBulletTag = "fighterBullet";
    private static Vector2 g_VecTemp = Vector2.zero;
    /// <summary>
    /// These are shared scratch values for every bullet, and temp.z is never written, so MoveDirect
    /// always places the bullet at z = 0.
    /// </summary>
    private static Vector3 temp = Vector3.zero;
    private float m_fDamageRate;

    // Unity callback Function
    private void Start()
    {
        m_This.tag = g_strFighterBulletTag;
    }

    private void OnEnable()
    {
        m_bTrigger = false;
    }

    private void Update()
    {
        if (!m_bTrigger && Time.timeScale > 0.0f)
        {
            // Speed grows by three times the velocity every frame rather than per second, and
            // timeScale acts only as a pause check.
            m_fSpeed += m_fVelocity * 3.0f;
            MoveDirect(0.03f * m_fSpeed);

            g_VecTemp = m_Transform.position;
            // The upper limit is 3.5 while IsUI is set and 5 otherwise; x beyond ±3.5 or y below
            // -6 also sends the bullet back to the pool.
            if (g_VecTemp.x < -3.5f || g_VecTemp.x > 3.5f || g_VecTemp.y > (CGameSystem.Instance.IsUI ? 3.5f : 5f) || g_VecTemp.y < -6f)
            {
                m_ObjectPool.Push(this);
            }
        }
    }

    // Function
    private void MoveDirect(float fSpeed)
    {
        temp.x = m_Transform.position.x + m_VectorDirection.x * fSpeed;
        temp.y = m_Transform.position.y + m_VectorDirection.y * fSpeed;
        m_Transform.position = temp;
    }

    // Init Function
    public void Init(float nAngle, float fSpeed, float fVelocity, CObjectPool collisionObjectPool)
    {
        m_fSpeed = fSpeed;
        m_fVelocity = fVelocity;
        m_CollisionObjectPool = collisionObjectPool;

        // The angle is wrapped before indexing, so -90 gives 270, and the same rotation turns the
        // up vector (0,1) into the travel direction below.
        m_Transform.rotation = CUtil.m_EulerTable[((int)(360 + nAngle) % 360) % CUtil.m_EulerTable.Length];

        g_VecTemp.Set(0.0f, 1.0f);
        m_VectorDirection = CUtil.m_EulerTable[((int)(360 + nAngle) % 360) % CUtil.m_EulerTable.Length] * g_VecTemp;

        // Only pet IDs 2, 4 and 6 set the rate, and any other ID keeps the field's existing value.
        if (m_Fighter.m_Pet.m_nID == 2)
        {
            m_fDamageRate = 1f;
        }
        else if (m_Fighter.m_Pet.m_nID == 4)
        {
            m_fDamageRate = 1.15f;
        }
        else if (m_Fighter.m_Pet.m_nID == 6)
        {
            m_fDamageRate = 1.34f;
        }
    }

    // Collision Function
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag(g_strEnemyTag) || other.CompareTag(g_strEnemyFlyTag))
        {
            m_Fighter.PlayDamagedAudio(0);

            // For example, m_nDamage 100 at rate 1.34 gives 134, and a 20 percent increase then
            // adds (int)26.8 = 26, so 160 is sent.
            int damage = (int)(m_nDamage * m_fDamageRate);

            if (m_Fighter.m_Character.m_bIncreaseDamage)
            {
                damage += (int)(damage * m_Fighter.m_Character.m_nIncreaseDamage * 0.01f);
            }

            CUtil.SendDamage(other, damage, m_Fighter.m_PlayerType);

            // This is set before the bullet returns to the pool so that Update stops moving it
            // until OnEnable clears it.
            m_bTrigger = true;

            CObject Obj = m_CollisionObjectPool.Pop();
            // An empty collision pool gives null, and then no hit effect is shown.
            if (Obj != null)
            {
                Obj.m_Transform.position = m_Transform.position;
                Obj.m_Transform.rotation = m_Transform.rotation;
                Obj.m_This.SetActive(true);
            }

            m_ObjectPool.Push(this);
        }
    }
}
