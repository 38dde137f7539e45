/*
 * Skill raises the skill-running and increased-damage flags and shows m_SkillEffect after the base
 * call. SkillEnd clears both flags and hides the effect.
 */
using UnityEngine;

public class CKyou : CCharacter
{
    public GameObject m_SkillEffect;

    protected override void Skill()
    {
        base.Skill();
        m_bSkillRun = true;
        m_bIncreaseDamage = true;
        m_SkillEffect.SetActive(true);
    }

    protected override void SkillEnd(bool bDirect)
    {
        base.SkillEnd(bDirect);

        m_bSkillRun = false;
        m_bIncreaseDamage = false;
        m_SkillEffect.SetActive(false);
    }
}
