using UnityEngine;

/// <summary>
/// Common life cycle of the shot and laser attacks: Init once, then StartAttack and StopAttack
/// toggle firing, and Release frees what the attack built.
/// </summary>
public abstract class CHirowAttack
{
	protected CHirow m_Parent = null;
	protected bool m_bAttackRun = false;

	public abstract void Init(CHirow parent);
	public abstract void StartAttack();
	public abstract void StopAttack();
	public abstract void Release();
}
