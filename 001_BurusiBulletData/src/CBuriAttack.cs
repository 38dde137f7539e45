/*
 * Contract for a mini-pet attack: Init binds the owner, StartAttack and StopAttack toggle it, and
 * Release tears it down.
 */
using UnityEngine;

public abstract class CBuriAttack
{
    protected CBuri m_Parent;
    protected bool m_bAttackRun;

    public abstract void Init(CBuri parent);

    public abstract void StartAttack();

    public abstract void StopAttack();

    public abstract void Release();
}
