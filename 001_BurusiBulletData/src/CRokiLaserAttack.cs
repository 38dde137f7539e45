/*
 * Places, shows, hides and destroys the laser controllers listed in a level's data for one
 * fighter. Init parents each controller to the fighter's transform, at the fighter's position plus
 * that laser's X and Y offsets. StartAttack then hands each controller the fighter and activates
 * it. StopAttack deactivates them, and Release destroys their game objects. Init must come before
 * StartAttack, which reads the m_Parent that Init stores.
 */
using UnityEngine;

public class CRokiLaserAttack : CRokiAttack
{
    private CRokiLaserLevelData m_LevelData;

    public CRokiLaserAttack(CRokiLaserLevelData levelData)
    {
        m_LevelData = levelData;
    }

    public override void Init(CRoki parent)
    {
        m_Parent = parent;
        m_bAttackRun = false;

        Vector3 vPosition;
        for(int i = 0; i < m_LevelData.m_Laser.Length; i++)
        {
            vPosition = parent.m_Fighter.m_Transform.position;
            vPosition.x += m_LevelData.m_Laser[i].m_fPositionX;
            vPosition.y += m_LevelData.m_Laser[i].m_fPositionY;
            // Once it is a child, the controller moves with the fighter and keeps this offset.
            m_LevelData.m_Laser[i].m_LaserControlObject.m_Transform.parent = parent.m_Fighter.m_Transform;
            m_LevelData.m_Laser[i].m_LaserControlObject.m_Transform.position = vPosition;
        }
    }

    public override void StartAttack()
    {
        m_bAttackRun = true;

        for (int i = 0; i < m_LevelData.m_Laser.Length; i++)
        {
            m_LevelData.m_Laser[i].m_LaserControlObject.m_Fighter = m_Parent.m_Fighter;
            // Activating runs the controller's OnEnable, which hides blocks left from the last
            // shot so the beam regrows from its base.
            m_LevelData.m_Laser[i].m_LaserControlObject.m_This.SetActive(true);
        }
    }

    public override void StopAttack()
    {
        m_bAttackRun = false;

        for(int i = 0; i < m_LevelData.m_Laser.Length; i++)
        {
            m_LevelData.m_Laser[i].m_LaserControlObject.m_This.SetActive(false);
        }
    }

    public override void Release()
    {
        for(int i = 0; i < m_LevelData.m_Laser.Length; i++)
        {
            GameObject.Destroy(m_LevelData.m_Laser[i].m_LaserControlObject.m_This);
        }
    }
}
