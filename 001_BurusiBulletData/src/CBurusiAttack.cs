/*
 * Base for CBurusi's laser and shot attacks, which CBurusi drives through Init, Start, Stop and
 * Release.
 */
using UnityEngine;

public abstract class CBurusiAttack
{
	protected	CBurusi	m_Parent = null;
	protected	bool	m_bAttackRun = false;

	public abstract void Init( CBurusi parent );
	public abstract void StartAttack();
	public abstract void StopAttack();
	public abstract void Release();


}
