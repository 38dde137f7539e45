/*
 * Abstract Kio attack: Init binds the parent CKio before Start, Stop or Release.
 */
using UnityEngine;

public abstract class CKioAttack 
{ 
	protected CKio 		m_Parent;
	protected bool		m_bAttackRun;

	public abstract void Init(CKio parent);
	public abstract void StartAttack();
	public abstract void StopAttack();										
	public abstract void Release();
}
