/*
 * Holds the lasers that one CKioLaserAttack manages; CKio fills it with one.
 */
using UnityEngine;


public class CKioLaserLevelData
{
	public KioBulletData.CKioLaser[] m_Laser;

}
