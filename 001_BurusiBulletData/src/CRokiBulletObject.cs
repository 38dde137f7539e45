/*
 * Moves one pooled projectile in a straight line, damages the first enemy it touches and returns
 * itself to its pool. Init sets the angle, speed and hit-effect pool. Update then moves the
 * projectile each frame until it leaves the play area or a hit sets m_bTrigger. OnEnable clears
 * that flag when the pool reuses the object.
 */
using UnityEngine;
using SimpleJSON;

public class CRokiBulletObject : CObject
{
    public CObjectPool m_CollisionObjectPool;
    public int m_nDamage;
    public CFighter m_Fighter;

    private float m_fSpeed;
    private float m_fVelocity;
    private bool m_bTrigger = false;
    private Vector3 m_VectorDirection = Vector3.zero;
    public Transform m_Sprite;

    private static string g_strEnemyTag = "enemy";
    private static string g_strEnemyFlyTag = "enemyFly";
    private static string g_strFighterBulletTag = "fighterBullet";

    private static Vector3 temp = Vector3.zero;

    void Start()
    {
        m_This.tag = g_strFighterBulletTag;
    }

    void OnEnable()
    {
        m_bTrigger = false;
    }

    void Update()
    {
        if (!m_bTrigger && Time.timeScale > 0f)
        {
            // Speed grows by three times the velocity each frame, and the step is 0.03 × speed.
            // With speed 15 and velocity 0.1, the first step is 0.03 × 15.3 = 0.459 units.
            m_fSpeed += m_fVelocity * 3f;
            MoveDirect(0.03f * m_fSpeed);
            // The upper edge is 3.5 while CGameSystem.Instance.IsUI is true, and 5 otherwise.
            if (m_Transform.position.x < -3.5f || m_Transform.position.x > 3.5f ||
                m_Transform.position.y > (CGameSystem.Instance.IsUI ? 3.5f : 5f) || m_Transform.position.y < -6f)
            {
                m_ObjectPool.Push(this);
            }
        }
    }

    private void MoveDirect(float fSpeed)
    {
        // temp is static and its z is never assigned, so the bullet is always placed at z 0.
        temp.x = m_Transform.position.x + (m_VectorDirection.x * fSpeed);
        temp.y = m_Transform.position.y + (m_VectorDirection.y * fSpeed);
        m_Transform.position = temp;
    }

    public void Init(float nAngle, float fSpeed, float fVelocity, CObjectPool collisionObjectPool)
    {
        m_fSpeed = fSpeed;
        m_fVelocity = fVelocity;
        m_CollisionObjectPool = collisionObjectPool;
        // The index wraps the angle. For example, -3 gives (int)357 % 360 = 357, which is then
        // taken modulo the table length. An angle of -361 or below gives a negative index.
        m_Transform.rotation = CUtil.m_EulerTable[(int)(360 + nAngle) % 360 % CUtil.m_EulerTable.Length];
        // Rotation and travel direction come from the same table entry, so the sprite faces the
        // way it moves.
        m_VectorDirection = (CUtil.m_EulerTable[(int)(360 + nAngle) % 360 % CUtil.m_EulerTable.Length] * Vector3.up);
        m_VectorDirection = m_VectorDirection.normalized;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag(g_strEnemyTag) || other.CompareTag(g_strEnemyFlyTag))
        {
            m_Fighter.PlayDamagedAudio(0);
            int nDamage = m_nDamage;
            if (m_Fighter.m_Character.m_bIncreaseDamage)
            {
                // Adds a truncated percentage bonus: 100 damage with a bonus of 25 gives 100 + 25
                // = 125.
                nDamage += (int)(nDamage * m_Fighter.m_Character.m_nIncreaseDamage * 0.01f);
            }
            CUtil.SendDamage(other, nDamage, m_Fighter.m_PlayerType);
            m_bTrigger = true;
            CObject collision = m_CollisionObjectPool.Pop();

            if (collision != null)
            {
                collision.m_Transform.position = m_Transform.position;
                collision.m_Transform.rotation = m_Transform.rotation;
                collision.m_This.SetActive(true);
            }

            m_ObjectPool.Push(this);
        }
    }
}
