/*
 * Positions and spins the ring of pet protectors. OnEnable moves the ring beside the fighter in
 * the hierarchy, and Update keeps it on the shield or the fighter while turning it each frame. Set
 * chooses which protector objects are shown and scales the spin speed.
 */
using UnityEngine;

public class CPetProtectorCtrl : MonoBehaviour
{
    public GameObject[] m_Protector;
    public float m_fSpeed;
    private Transform m_Transform;
    public CFighter m_Fighter;

    private void OnEnable()
    {
        m_Transform = transform;
        // As the fighter's sibling, the ring does not inherit the fighter's rotation, and Update
        // sets its world position every frame.
        m_Transform.parent = m_Fighter.m_Transform.parent;

        if (CGameSystem.Instance.IsUI == true)
        {
            m_Transform.localScale = new Vector3(200, 200, 200);
        }
    }

    private void Update()
    {
        if (m_Fighter.m_Shield != null)
        {
            m_Transform.position = m_Fighter.m_Shield.m_Tranform.position;
        }
        else
        {
            m_Transform.position = m_Fighter.m_Transform.position;
        }

        // Turns the ring m_fSpeed degrees per second about z, in the negative direction.
        m_Transform.Rotate(0, 0, -Time.deltaTime * m_fSpeed);
    }

    public void Set(float nCount, float speed)
    {
        // Scales the current speed, so repeated calls compound; e.g. a speed of 90 with a
        // percentage of 150 gives 135, then 202.5 on a second call.
        m_fSpeed = m_fSpeed * speed / 100f;

        // The count is truncated to an int. A count of 3 shows slots 0, 2 and 3, and any value
        // outside 1 to 3 changes nothing. m_Protector needs at least four entries.
        switch ((int)nCount)
        {
            case 1:
                {
                    m_Protector[0].SetActive(true);
                    m_Protector[1].SetActive(false);
                    m_Protector[2].SetActive(false);
                    m_Protector[3].SetActive(false);
                    break;
                }
            case 2:
                {
                    m_Protector[0].SetActive(true);
                    m_Protector[1].SetActive(true);
                    m_Protector[2].SetActive(false);
                    m_Protector[3].SetActive(false);
                    break;
                }
            case 3:
                {
                    m_Protector[0].SetActive(true);
                    m_Protector[1].SetActive(false);
                    m_Protector[2].SetActive(true);
                    m_Protector[3].SetActive(true);
                    break;
                }
        }
    }
}
