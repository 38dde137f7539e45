/*
 * Drives prebuilt lasers from a level data set. Init mounts each laser's controller under the
 * owner at its offset. StartAttack hands each controller the owner's fighter and activates it,
 * StopAttack deactivates the controllers, and Release destroys them.
 */
using UnityEngine;

public class CBuriLaserAttack : CBuriAttack
{
    private CBuriLaserLevelData m_LevelData;

    public CBuriLaserAttack(CBuriLaserLevelData levelData)
    {
        m_LevelData = levelData;
    }

    public override void Init(CBuri parent)
    {
        m_Parent = parent;
        m_bAttackRun = false;

        // Each offset is added to the owner's current world position. The position is set after
        // parenting, so the laser keeps that offset as the owner moves.
        Vector3 laserMountPos;
        for (int i = 0; i < m_LevelData.m_Laser.Length; i++)
        {
            laserMountPos = parent.m_Transform.position;
            laserMountPos.x += m_LevelData.m_Laser[i].m_fPositionX;
            laserMountPos.y += m_LevelData.m_Laser[i].m_fPositionY;
            m_LevelData.m_Laser[i].m_LaserControlObject.m_Transform.parent = parent.m_Transform;
            m_LevelData.m_Laser[i].m_LaserControlObject.m_Transform.position = laserMountPos;
        }
    }

    public override void StartAttack()
    {
        m_bAttackRun = true;

        for (int i = 0; i < m_LevelData.m_Laser.Length; i++)
        {
            // The fighter is set before activation because blocks read
            // m_LaserCtrl.m_Fighter.m_PlayerType whenever they send damage.
            m_LevelData.m_Laser[i].m_LaserControlObject.m_Fighter = m_Parent.m_Fighter;
            m_LevelData.m_Laser[i].m_LaserControlObject.m_This.SetActive(true);
        }
    }

    public override void StopAttack()
    {
        m_bAttackRun = false;

        for (int i = 0; i < m_LevelData.m_Laser.Length; i++)
        {
            m_LevelData.m_Laser[i].m_LaserControlObject.m_This.SetActive(false);
        }
    }

    public override void Release()
    {
        for (int i = 0; i < m_LevelData.m_Laser.Length; i++)
        {
            // Destroying a controller also destroys the blocks and effects parented under it.
            GameObject.Destroy(m_LevelData.m_Laser[i].m_LaserControlObject.m_This);
        }
    }
}
