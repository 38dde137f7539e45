/*
 * A pooled homing projectile. Init sets rotation from the angle, then picks a target: the first
 * enemy in CEnemyBase.enemyList with an enabled collider, preferring a CGameObjectCenter child, or
 * else a point 5 units above the start. Each unpaused frame it steers toward that target via
 * CUtil.MoveHoming, and it returns to its pool once outside the bounds. On hitting an enemy it
 * sends damage, plays the fighter's hit sound, shows a pooled hit effect and pushes itself back to
 * its pool.
 */
using UnityEngine;

public class CHiconBulletObject : CObject
{
    private static string g_strEnemyFlyTag = "enemyFly";
    private static string g_strEnemyTag = "enemy";
    private static string g_strFighterBulletTag = "fighterBullet";

    public CObjectPool              m_CollisionObjectPool;
    public int                      m_nDamage;
    public CFighter                 m_Fighter;

    private float                   m_fSpeed;
    private float                   m_fVelocity;

    /// <summary>
    /// Set on a hit so Update stops moving the object.
    /// </summary>
    private bool                    m_bTrigger = false;
    /// <summary>
    /// Static scratch vector shared by all instances.
    /// </summary>
    private static Vector3 temp = Vector3.zero;
    private Vector3 m_vecPos;
    /// <summary>
    /// Passed to MoveHoming. It becomes true near the target and is reset by InitHoming.
    /// </summary>
    private bool m_bDirectMove;
    private Transform m_Target;
    private Vector3 m_vecTargetPos = Vector3.zero;

    private Vector3 m_VectorDirection = Vector3.zero;
    private Vector2 m_vecDir = Vector2.zero;
    /// <summary>
    /// Passed to MoveHoming. OnEnable resets it to 3 and each moving frame adds 0.01.
    /// </summary>
    private float m_Angle = 10.0f;
	/// <summary>
	/// Multiplies the step passed to MoveHoming.
	/// </summary>
	private float m_Speed = 6.0f;

    // Use this for initialization
    void Start()
    {
        m_This.tag = g_strFighterBulletTag;
    }

    /// <summary>
    /// Resets per-use state when the pool reactivates the object. Init must still be called to aim
    /// it.
    /// </summary>
    void OnEnable()
    {
        m_bTrigger = false;
        m_Angle = 3.0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_bTrigger == false && Time.timeScale > 0f)
        {
            m_fSpeed += (m_fVelocity * 3f);
            MoveCurve(0.03f,  m_fSpeed);
            // Returns to the pool outside x −3.5 to 3.5 or y −6 to 5.
            if (m_Transform.position.x < -3.5f || m_Transform.position.x > 3.5f || m_Transform.position.y > 5.0f || m_Transform.position.y < -6.0f)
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
    /// The angle wraps into a table index: 360 is added before the int cast and modulo, so −30
    /// becomes 330.
    /// </summary>
    public void Init(float nAngle, float fSpeed, float fVelocity, CObjectPool collisionObjectPool)
    {
        m_fSpeed = fSpeed;
        m_fVelocity = fVelocity;
        m_CollisionObjectPool = collisionObjectPool;
        m_Transform.rotation = CUtil.m_EulerTable[(int)(360f + nAngle) % 360 % CUtil.m_EulerTable.Length];

        m_VectorDirection = (CUtil.m_EulerTable[(int)(360f + nAngle) % 360 % CUtil.m_EulerTable.Length] * Vector3.up);
        m_VectorDirection = m_VectorDirection.normalized;
        // The target search uses the current position, so the object must already be placed before
        // Init.
        InitHoming();
    }

    /// <summary>
    /// Each frame it refreshes the target point, steers with step frameRate × m_Speed (0.18 at the
    /// defaults), and raises m_Angle. It switches to direct movement once CUtil.DistanceNoSqrt
    /// returns under 0.5, then faces m_vecDir.
    /// </summary>
    private void MoveCurve(float frameRate, float fSpeed)
    {
        m_vecPos = m_Transform.position;
        if (m_Target != null)
        {
            // If the target is lost, the last known point is kept.
            m_vecTargetPos = m_Target.position;
        }

        CUtil.MoveHoming(ref m_vecPos, ref m_vecDir, m_vecTargetPos, frameRate * m_Speed, m_Angle, m_bDirectMove);
        m_Transform.position = m_vecPos;
        m_Angle += 0.01f;
        float fDistance = CUtil.DistanceNoSqrt(m_vecTargetPos.x, m_vecTargetPos.y, m_vecPos.x, m_vecPos.y);

        if (fDistance < 0.5f)
        {
            m_bDirectMove = true;
        }

        // Atan2(−x, y) gives the heading from +y, e.g. (0,1) gives 0 and (−1,0) gives 90. It is
        // then wrapped into a table index the same way Init does.
        float angle = Mathf.Atan2(-m_vecDir.x, m_vecDir.y) * Mathf.Rad2Deg;
        m_Transform.rotation = CUtil.m_EulerTable[(int)(360f + angle) % 360 % CUtil.m_EulerTable.Length];
    }

    /// <summary>
    /// Without a target, the bullet aims at a fixed point 5 units above its start.
    /// </summary>
    private void InitHoming()
    {
        //Target Check
        m_Target = FindEnemy(m_Transform.position);
        if (m_Target == null)
        {
            m_vecTargetPos.Set(m_Transform.position.x, m_Transform.position.y + 5.0f, 0);
        }

        // Steering always begins straight up, whatever angle Init was given.
        m_vecDir.Set(0.0f, 1.0f);
        m_bDirectMove = false;
        m_vecDir.Normalize();
    }

    /// <summary>
    /// Returns the first enemy in list order with an enabled collider, not the closest one by
    /// distance.
    /// </summary>
    Transform FindEnemy(Vector3 pos)
    {
        Transform nearestObject = null;

        if (CEnemyBase.enemyList.Count > 0)
        {
            int nTemp = 0;
            for (int i=0; i < CEnemyBase.enemyList.Count; i++)
            {

                if (CEnemyBase.enemyList[i].m_Collider != null && CEnemyBase.enemyList[i].m_Collider.enabled == true)
                {
                    nearestObject = CEnemyBase.enemyList[i].m_Collider.transform;
                    nTemp = i;
                    break;
                }
            }
        }

        if (nearestObject != null)
        {
            // A CGameObjectCenter child is preferred as the aim point over the collider's
            // transform.
            CGameObjectCenter enemyCenter = nearestObject.GetComponentInChildren<CGameObjectCenter>();
            if (enemyCenter != null)
            {
                return enemyCenter.transform;
            }
            return nearestObject;
        }

        return nearestObject;
    }

    /// <summary>
    /// Needs m_Fighter and m_CollisionObjectPool set. m_bTrigger is set before the push so Update
    /// stops moving the object, and the hit effect copies this object's position and rotation.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag(g_strEnemyTag) || other.CompareTag(g_strEnemyFlyTag))
        {
            m_Fighter.PlayDamagedAudio(0);

            // enemy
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
    }
}
