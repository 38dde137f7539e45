/*
 * Defines the attack contract CHicon uses: Init binds the owner, Start and Stop toggle firing, and
 * Release frees resources.
 */
using UnityEngine;

public abstract class CHiconAttack
{
	protected CHicon m_Parent = null;

	protected bool m_bAttackRun = false;

	public abstract void Init(CHicon parent);

	public abstract void StartAttack();
	public abstract void StopAttack();

	public abstract void Release();
}
