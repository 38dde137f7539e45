/*
 * Abstract Robin attack: Init binds the parent CRobin that StartAttack later relies on.
 */
using UnityEngine;

public abstract class CRobinAttack 
{ 
	protected CRobin 	m_Parent;
	protected bool		m_bAttackRun;

	public abstract void Init(CRobin parent);
	public abstract void StartAttack();
	public abstract void StopAttack();										
	public abstract void Release();
}
