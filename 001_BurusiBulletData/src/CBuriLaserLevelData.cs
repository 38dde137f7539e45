/*
 * Groups the lasers that make up one attack level.
 */
using UnityEngine;
using BuriBulletData;

public class CBuriLaserLevelData
{
    public CBuriLaser[] m_Laser;
}
