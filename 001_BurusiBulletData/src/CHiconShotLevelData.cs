/*
 * Holds the single bullet setup a CHiconShotAttack fires, where null means no shot.
 */
using UnityEngine;

public class CHiconShotLevelData
{
	public HiconBulletData.CHiconBullet m_ShotA = null;
}
