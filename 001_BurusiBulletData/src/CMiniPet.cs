/*
 * Base class for a small companion that trails the fighter at a fixed offset. Init stores the
 * fighter and offset, places the object, then passes the attack level to the subclass's
 * InitAttack. Update moves it every frame except in UI mode: it eases in with MoveTowards while
 * the fighter is in APPEAR status and follows with Lerp afterwards.
 */
using UnityEngine;

public abstract class CMiniPet : MonoBehaviour
{
    public AudioClip[] m_AudioClipAttack;
    public Transform m_DestroyPrefab;
    public Transform m_Transform;
    public GameObject m_This;
    private Vector2 m_vecTemp = new Vector2();
    public CFighter m_Fighter;
    public float m_fMoveSpeed;
    private Vector2 m_vecAttachPosition;
    public int m_nID;

    public void Init(int nID, CFighter fighter, int nAttackLevel, Vector2 vecAttachPosition)
    {
        m_nID = nID;
        m_Transform = transform;
        m_This = gameObject;
        m_Fighter = fighter;
        m_vecAttachPosition = vecAttachPosition;

        // In UI mode the offset itself is used as a world position. Otherwise the companion starts
        // on the fighter and later moves out to the offset.
        if (CGameSystem.Instance.IsUI)
        {
            m_Transform.position = m_vecAttachPosition;
        }
        else
        {
            m_Transform.position = m_Fighter.m_Transform.position;
        }

        InitAttack(nAttackLevel);
    }

    private void Update()
    {
        if (CGameSystem.Instance.IsUI) return;

        if (m_Fighter.m_FighterStatus == CFighter.ST_FIGHTERSTATUS.APPEAR)
        {
            Appear();
        }
        else
        {
            Move();
        }
    }

    public abstract void Release();

    public virtual void Appear()
    {
        m_vecTemp.Set(
            m_Fighter.m_Transform.position.x + m_vecAttachPosition.x, 
            m_Fighter.m_Transform.position.y + m_vecAttachPosition.y);
        // Moves at most Time.deltaTime units per frame, i.e. one unit per second, toward the
        // fighter's position plus the offset. Assigning a Vector2 sets z to 0.
        m_Transform.position = Vector2.MoveTowards(m_Transform.position, m_vecTemp, Time.deltaTime);
    }

    public virtual void Move()
    {
        m_vecTemp.Set(
            m_Fighter.m_Transform.position.x + m_vecAttachPosition.x,
            m_Fighter.m_Transform.position.y + m_vecAttachPosition.y);
        // Closes a deltaTime * m_fMoveSpeed fraction of the remaining gap each frame; e.g. speed 6
        // at 60 fps closes 0.1 of it.
        m_Transform.position = Vector2.Lerp(m_Transform.position, m_vecTemp, Time.deltaTime * m_fMoveSpeed);
    }

    protected abstract void InitAttack(int nAttackLevel);
    public abstract void Attack();
    public abstract void StopAttack();

    public void Die()
    {
        // Spawns m_DestroyPrefab at the current position with the prefab's own rotation, then
        // destroys this object.
        Instantiate(m_DestroyPrefab.gameObject, m_Transform.position, m_DestroyPrefab.rotation);
        Destroy(m_This);
    }
}
