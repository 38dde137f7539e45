/*
 * Runs one of the CEnemyShooter components on this object. Each time the object is enabled, it
 * disables them all, numbers them, enables the one chosen for the current stage and starts its
 * attack. With m_bLoop set, the chosen shooter's attack is restarted every m_fCheckTime seconds.
 */
using UnityEngine;
using System.Collections;

public class st_Boss_shooter : MonoBehaviour {
	//------------------------------------------
	//Edit Member
	public bool m_bLoop;				//루프를 도는지
	public float m_fCheckTime;			//체크 시간

	//------------------------------------------
	//Member
	CEnemyShooter[] m_Shooters;
	CEnemyShooter m_Shooter;

	//------------------------------------------
	//Function
	void OnEnable()
	{
		m_Shooters = GetComponents<CEnemyShooter>();

		if(m_Shooters != null)
		{
			for(int i = 0; i < m_Shooters.Length; i++)
			{
				m_Shooters[i].enabled = false;
				m_Shooters[i].m_nIndex = i;
			}

			// With several shooters, stage level 0 uses the first, level 1 the second and any
			// other level the third, so later stages need at least three.
			if(m_Shooters.Length > 1)
			{
				if(CGameSystem.Instance.m_nStageLevel == 0)
				{
					m_Shooter = m_Shooters[0];
				}
				else if(CGameSystem.Instance.m_nStageLevel == 1)
				{
					m_Shooter = m_Shooters[1];
				}
				else
				{
					m_Shooter = m_Shooters[2];
				}

				m_Shooter.enabled = true;
				
				
				m_Shooter.StartAttack();
			}
			else if(m_Shooters.Length == 1)
			{
				m_Shooter = m_Shooters[0];
				
				m_Shooter.enabled = true;
				
				m_Shooter.StartAttack();
			}
		}

		if(m_bLoop == true)
		{
			StartCoroutine(LoopAttack());
		}
	}

	IEnumerator LoopAttack()
	{
		while(true)
		{
			yield return new WaitForSeconds(m_fCheckTime);

			if(m_Shooter != null)
			{
				m_Shooter.StopAllCoroutines();
				m_Shooter.StartAttack();
			}


		}
	}
}
