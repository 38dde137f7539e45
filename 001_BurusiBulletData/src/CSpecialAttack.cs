/*
 * Contract for a pet's special attack: Init with the owning skill, then start, stop and release.
 */
using UnityEngine;

public abstract class CSpecialAttack
{
    protected CSpecialLaserSkill m_Parent;

    protected bool m_bAttackRun;

    public abstract void Init(CSpecialLaserSkill parent);
    public abstract void StartAttack();
    public abstract void StopAttack();
    public abstract void Release();
}
