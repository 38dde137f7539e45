/*
 * Skill sets m_bSkillRun and activates the fighter's m_MaiSkillEffect object after the base call.
 * SkillEnd clears the flag and deactivates that object.
 */
using UnityEngine;

public class CMai : CCharacter
{
    public GameObject m_SkillEffect;

    protected override void Skill()
    {
        base.Skill();
        m_bSkillRun = true;
        m_Fighter.m_MaiSkillEffect.gameObject.SetActive(true);
    }

    protected override void SkillEnd(bool bDirect)
    {
        base.SkillEnd(bDirect);
        m_bSkillRun = false;
        m_Fighter.m_MaiSkillEffect.gameObject.SetActive(false);
    }
}
