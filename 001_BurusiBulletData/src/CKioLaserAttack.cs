/*
 * Places, shows, hides and destroys the control objects of the lasers listed in a
 * CKioLaserLevelData, on behalf of the CKio passed to Init.
 */
using UnityEngine;


public class CKioLaserAttack : CKioAttack
{
	private CKioLaserLevelData	m_LevelData; 


	public CKioLaserAttack(CKioLaserLevelData levelData)
	{
		m_LevelData = levelData;
	}
	



	public override void Init(CKio parent)
	{
		m_Parent	  = parent;
		m_bAttackRun = false;
		
		Vector3 pos;
		// Each control object goes to the parent's position plus that laser's X and Y offset, and
		// is parented there so it follows the pet.
		for(int i=0;i<m_LevelData.m_Laser.Length;++i)
		{
			pos = parent.m_Transform.position;
			pos.x += m_LevelData.m_Laser[i].m_fPositionX;
			pos.y += m_LevelData.m_Laser[i].m_fPositionY;
			
			m_LevelData.m_Laser[i].m_LaserControlObject.m_Transform.parent   = parent.m_Transform;
			m_LevelData.m_Laser[i].m_LaserControlObject.m_Transform.position = pos;
			
		}
		
		
	}



	public override void StartAttack()
	{
		m_bAttackRun = true;

		
		for(int i=0;i<m_LevelData.m_Laser.Length;++i)
		{
			// The fighter is copied on every start, not in Init, so the lasers use whichever
			// fighter the pet has when the attack begins.
			m_LevelData.m_Laser[i].m_LaserControlObject.m_Fighter = m_Parent.m_Fighter;
			m_LevelData.m_Laser[i].m_LaserControlObject.m_This.SetActive(true);
		}
	}



	public override void StopAttack()
	{
		m_bAttackRun = false;
		
		for(int i=0;i<m_LevelData.m_Laser.Length;++i)
		{
			m_LevelData.m_Laser[i].m_LaserControlObject.m_This.SetActive(false);
			
		}
	}




	public override void Release()
	{
		for(int i=0;i<m_LevelData.m_Laser.Length;++i)
		{
			GameObject.Destroy(m_LevelData.m_Laser[i].m_LaserControlObject.m_This);	
		}
	}


	
	
	
	
	
}
