/*
 * Passes each hit on this object straight to the body script in m_Body, with the damage and
 * attacking player unchanged.
 */
using UnityEngine;


public class enemy_damaged : MonoBehaviour {
	//----------------------------------------------
	//Member
	public CEnemyBase m_Body;		//몸통 스크립트

	//----------------------------------------------
	//Function
	//대미지
	public void OnDamaged(int nDamage, CFighter.PLAYER_TYPE playerType)
	{
		m_Body.OnDamaged(nDamage, playerType);
	}

}
