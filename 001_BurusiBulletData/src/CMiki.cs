/*
 * Makes the character half transparent while its skill runs and restores full opacity when it
 * ends. Skill shows m_SkillEffect, raises the run and stealth flags, and sets alpha 0.5 on the
 * renderers under the character and under its pet. SkillEnd sets those alphas back to 1 and clears
 * both flags. m_Pet must be set before either call, which CPet.Attach does.
 */
using UnityEngine;
using System.Collections;

public class CMiki : CCharacter
{
    public GameObject m_SkillEffect;
    private Color m_ColorAlpha;

    void Start()
    {
        if (m_SkillEffect != null)
        {
            // Moves the effect under the fighter's transform, then sets its z to -11 while keeping
            // x and y.
            m_SkillEffect.transform.parent = m_Fighter.m_Transform;
            m_SkillEffect.transform.position = new Vector3(m_SkillEffect.transform.position.x, m_SkillEffect.transform.position.y, -11);
        }
    }

    protected override void Skill()
    {
        base.Skill();
        m_SkillEffect.SetActive(true);
        m_bSkillRun = true;
        m_bStealth = true;

        Renderer[] rendererList = GetComponentsInChildren<Renderer>();
        for (int i = 0; i < rendererList.Length; i++)
        {
            // Only the first material of each of the character's renderers gets the new alpha
            // here.
            m_ColorAlpha = rendererList[i].material.color;
            m_ColorAlpha.a = 0.5f;
            rendererList[i].material.color = m_ColorAlpha;
        }

        rendererList = m_Pet.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < rendererList.Length; i++)
        {
            // The first material's colour, with the new alpha, is written into every material of
            // the renderer, so all of them end up with that same colour.
            m_ColorAlpha = rendererList[i].material.color;
            m_ColorAlpha.a = 0.5f;
            for (int j = 0; j < rendererList[i].materials.Length; j++)
            {
                rendererList[i].materials[j].color = m_ColorAlpha;
            }
        }
    }

    IEnumerator SkillEndRoutine()
    {
        yield return new WaitForSeconds(m_fSkillTime);
        SkillEnd(true);
    }

    protected override void SkillEnd(bool bDirect)
    {
        base.SkillEnd(bDirect);

        Renderer[] rendererList = GetComponentsInChildren<Renderer>();
        for (int i = 0; i < rendererList.Length; i++)
        {
            m_ColorAlpha = rendererList[i].material.color;
            m_ColorAlpha.a = 1.0f;
            rendererList[i].material.color = m_ColorAlpha;
        }

        rendererList = m_Pet.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < rendererList.Length; i++)
        {
            m_ColorAlpha = rendererList[i].material.color;
            m_ColorAlpha.a = 1.0f;
            for (int j = 0; j < rendererList[i].materials.Length; j++)
            {
                rendererList[i].materials[j].color = m_ColorAlpha;
            }
        }
        m_bStealth = false;
        m_bSkillRun = false;
    }
}
