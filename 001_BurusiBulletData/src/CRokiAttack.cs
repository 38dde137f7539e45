/*
 * Abstract base for CRoki attacks, where subclasses implement setup, start, stop and release.
 */
using UnityEngine;

public abstract class CRokiAttack {
    protected CRoki           m_Parent                  = null;

    protected bool            m_bAttackRun              = false;

    public abstract void Init(CRoki parent);
    public abstract void StartAttack();
	public abstract void StopAttack();
    public abstract void Release();
}
