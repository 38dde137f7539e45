/*
 * Holds one bullet group; CRobinShotAttack fires nothing when it is null.
 */
using UnityEngine;

// =========================================================================
// CRobinShotLevelData
// =========================================================================
public class CRobinShotLevelData
{
    public RobinBulletData.CRobinBullet m_ShotA;
}
