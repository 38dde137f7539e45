/*
 * Pooled debris piece. On activation it picks a random clip, size, lifetime and gravity and is
 * pushed along m_vecDir; after its lifetime it fades out and returns to its pool.
 */
using UnityEngine;

public class CFragment : CObject
{
    public  tk2dSpriteAnimator  m_Animator;
    public  Vector3         m_vecDir;

    private float           m_fLifeTiem;
    private Rigidbody2D     m_Rigidbody;

    private Color           m_Color = new Color(1, 1, 1, 1);
    private Vector3         m_vecScale = new Vector3();

    private float           m_fCheckTime;

    private static readonly string[] g_Ani = { "Fragment_a", "Fragment_b", "Fragment_c", "Fragment_d"};

    void OnEnable()
    {
        m_Transform = transform;
        m_Animator  = GetComponent<tk2dSpriteAnimator>();

        m_Animator.Play(g_Ani[Random.Range(0, g_Ani.Length)]);

        m_fLifeTiem = Random.Range(0.9f, 1.8f);
        m_Rigidbody = GetComponent<Rigidbody2D>();
        m_Rigidbody.gravityScale = Random.Range(0.09f, 0.15f);
        // Random.Range(3, 7) on ints gives 3 to 6, so the force is 3.6 to 7.2 along the unit
        // direction; a zero m_vecDir adds no force.
        m_Rigidbody.AddForce(m_vecDir.normalized * Random.Range(3, 7) * 1.2f);

        m_Color.a = 0.8f;
        m_Animator.Sprite.color = m_Color;

        m_fCheckTime = 0;

        var fSize = Random.Range(0.3f, 0.7f);
        m_vecScale.Set(fSize, fSize, 0);
        m_Animator.Sprite.scale = m_vecScale;
    }

    void Update()
    {
        if (m_fCheckTime >= m_fLifeTiem)
        {
            // Alpha is reset to 0.8 on each activation and drops 2 per second here, so the fade
            // takes about 0.4 s before Push.
            m_Color.a -= Time.deltaTime * 2;
            m_Animator.Sprite.color = m_Color;

            if (m_Color.a <= 0)
            {
                m_ObjectPool.Push(this);
            }
        }
        else
        {
            m_fCheckTime += Time.deltaTime;
        }
    }
}
