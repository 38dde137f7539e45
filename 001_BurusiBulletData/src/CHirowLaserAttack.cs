using UnityEngine;
using HirowBulletData;

/// <summary>
/// Laser attack: places every beam of one level beside the fighter and switches them on and off
/// together. Style C beams are driven by the homing control object, the others by the plain one.
/// </summary>
public class CHirowLaserAttack : CHirowAttack
{
	private CHirowLaserLevelData m_LevelData;

	public CHirowLaserAttack(CHirowLaserLevelData levelData)
	{
		m_LevelData = levelData;
	}

	static CHirowLaserControlObject Control(CHirowLaser laser)
	{
		return laser.m_LaserControlObject != null ? laser.m_LaserControlObject : laser.m_HomingLaserControlObject;
	}

	public override void Init(CHirow parent)
	{
		m_Parent = parent;
		m_bAttackRun = false;

		Vector3 pos;
		for (int i = 0; i < m_LevelData.m_Laser.Length; ++i)
		{
			pos = parent.m_Fighter.m_Transform.position;
			pos.x += m_LevelData.m_Laser[i].m_fPositionX;
			pos.y += m_LevelData.m_Laser[i].m_fPositionY;
			Control(m_LevelData.m_Laser[i]).m_Transform.parent = parent.m_Fighter.m_Transform;
			Control(m_LevelData.m_Laser[i]).m_Transform.position = pos;
		}
	}

	public override void StartAttack()
	{
		m_bAttackRun = true;
		for (int i = 0; i < m_LevelData.m_Laser.Length; ++i)
		{
			// The blocks read the fighter through the laser data for damage and player side.
			m_LevelData.m_Laser[i].m_Fighter = m_Parent.m_Fighter;
			Control(m_LevelData.m_Laser[i]).m_This.SetActive(true);
		}
	}

	public override void StopAttack()
	{
		m_bAttackRun = false;
		for (int i = 0; i < m_LevelData.m_Laser.Length; ++i)
			Control(m_LevelData.m_Laser[i]).m_This.SetActive(false);
	}

	public override void Release()
	{
		for (int i = 0; i < m_LevelData.m_Laser.Length; ++i)
			GameObject.Destroy(Control(m_LevelData.m_Laser[i]).m_This);
	}
}
