/*
 * Runs the laser beams that a level data object describes: Init attaches each beam's control
 * object to the fighter at its offset, StartAttack hands the beam the fighter and activates it,
 * StopAttack deactivates it, and Release destroys it.
 */
using UnityEngine;

public class CBurusiLaserAttack : CBurusiAttack 
{
    private CBurusiLaserLevelData				m_LevelData;

	public CBurusiLaserAttack(CBurusiLaserLevelData levelData)
	{
		m_LevelData = levelData;
	}
	
	public override void Init(CBurusi parent)
	{
    	m_Parent = parent;
		m_bAttackRun = false;
		
		Vector3 pos;
		for(int i=0; i<m_LevelData.m_Laser.Length; ++i)
		{
		    pos = parent.m_Fighter.m_Transform.position;
			pos.x += m_LevelData.m_Laser[i].m_fPositionX;
			pos.y += m_LevelData.m_Laser[i].m_fPositionY;
			// The beam is parented first and then given its world position, so it keeps its offset
			// while the fighter moves.
			m_LevelData.m_Laser[i].m_LaserControlObject.m_Transform.parent = parent.m_Fighter.m_Transform;
		    m_LevelData.m_Laser[i].m_LaserControlObject.m_Transform.position = pos;
		}
	}
	
	public override void StartAttack()
	{
		m_bAttackRun = true;
		for(int i=0; i<m_LevelData.m_Laser.Length; ++i)
		{
		    // The fighter is set before activation because the beam blocks' hit handlers read it
		    // to work out and send damage.
		    m_LevelData.m_Laser[i].m_LaserControlObject.m_Fighter = m_Parent.m_Fighter;
			m_LevelData.m_Laser[i].m_LaserControlObject.m_This.SetActive(true);
		}
	}

	public override void StopAttack()
	{
		m_bAttackRun = false;
		for(int i=0; i<m_LevelData.m_Laser.Length; ++i)
			m_LevelData.m_Laser[i].m_LaserControlObject.m_This.SetActive(false);
	}
	
	public override void Release()
	{
		for(int i=0; i<m_LevelData.m_Laser.Length; ++i)
			GameObject.Destroy(m_LevelData.m_Laser[i].m_LaserControlObject.m_This);
	}
}
