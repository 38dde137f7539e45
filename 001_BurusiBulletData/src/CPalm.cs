/*
 * Halves the fighter's hit circle and life display for the skill and restores them when it ends.
 * Skill saves the current life scale and collider radius before halving them, and SkillEnd writes
 * the saved values back. Skill and SkillEnd have to alternate, since a second Skill would save the
 * already halved values.
 */
using UnityEngine;
using System.Collections;

public class CPalm : CCharacter
{
    public GameObject m_SkillEffect;
    public GameObject m_SkillEffectRun;
    private float m_Radius;
    private Vector3[] m_Scale = new Vector3[2];

    void Start()
    {
        if (m_SkillEffect != null)
        {
            m_SkillEffect.transform.parent = m_Fighter.m_Transform;
            m_SkillEffect.transform.position = new Vector3(m_SkillEffect.transform.position.x, m_SkillEffect.transform.position.y, -11);
        }
    }

    protected override void Skill()
    {
        base.Skill();
        m_bSkillRun = true;
        m_SkillEffect.SetActive(true);

        m_Scale[1] = m_Fighter.m_Life.transform.localScale;
        // m_Scale[1] keeps the original scale and m_Scale[0] holds half of it; e.g. (2, 2, 1)
        // gives (1, 1, 0.5).
        m_Scale[0] = m_Scale[1] * 0.5f;

        m_Radius = m_Fighter.m_Collider.radius;
        m_Fighter.m_Collider.radius /= 2.0f;
        m_Fighter.m_Life.transform.localScale = m_Scale[0];
    }

    IEnumerator SkillEndRoutine()
    {
        yield return new WaitForSeconds(m_fSkillTime);
        SkillEnd(true);
    }

    protected override void SkillEnd(bool bDirect)
    {
        base.SkillEnd(bDirect);
        m_Fighter.m_Life.transform.localScale = m_Scale[1];
        m_Fighter.m_Collider.radius = m_Radius;
        m_bSkillRun = false;

        // CPalmSkillEffect turns the run effect on after the intro animation finishes, so SkillEnd
        // switches it off here.
        if (m_SkillEffectRun.activeSelf)
            m_SkillEffectRun.SetActive(false);
    }
}
