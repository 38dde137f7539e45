/*
 * Gives the character a magnetic skill with a visible effect that briefly takes the m_ColorYellow
 * tint on each GetAmber call. Start caches the effect sprite and its colour and starts ColorImpl,
 * a loop that restores that colour shortly after a tint. Skill raises the magnetic and run flags
 * and shows the effect at full alpha. SkillEnd clears the flags and either hides the effect at
 * once or fades it out.
 */
using UnityEngine;
using System.Collections;

public class CReco : CCharacter
{
    public GameObject m_SkillEffect;
    private tk2dSprite m_SkillSprite;
    private Color m_Alpha;
    public Color m_ColorYellow;
    private Color m_ColorOrg = new Color(1f, 1f, 1f, 1f);
    private bool m_bColorChange;

    void Start()
    {
        if (m_SkillEffect != null)
        {
            m_SkillSprite = m_SkillEffect.GetComponent<tk2dSprite>();
            m_SkillEffect.transform.parent = m_Fighter.m_Transform;
            m_SkillEffect.transform.position = new Vector3(m_SkillEffect.transform.position.x, m_SkillEffect.transform.position.y, -11);
        }
        // The colour saved here is the one ColorImpl restores after each tint.
        m_ColorOrg = m_SkillSprite.color;
        m_bColorChange = false;
        StartCoroutine(ColorImpl());
    }

    protected override void Skill()
    {
        base.Skill();
        m_Alpha = m_SkillSprite.color;
        m_Alpha.a = 1.0f;
        m_SkillSprite.color = m_Alpha;
        m_bSkillRun = true;
        m_bMagnetic = true;
        m_SkillEffect.SetActive(true);
    }

    IEnumerator SkillEndRoutine()
    {
        for (int i = 0; i < 30; i++)
        {
            m_Alpha = m_SkillSprite.color;
            // Thirty steps of 1/30 alpha, about 1/30 s apart, fade the effect from 1 to about 0 in
            // roughly one second before it is hidden.
            m_Alpha.a -= 0.033333335f;
            m_SkillSprite.color = m_Alpha;
            yield return new WaitForSeconds(0.033333335f);
        }
        m_SkillEffect.SetActive(false);
    }

    IEnumerator ColorImpl()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            // The flag is checked every 0.1 s, and after a further 0.2 s the saved colour returns
            // with the current alpha kept, so a tint lasts about 0.2 to 0.3 s. While the effect is
            // hidden, the flag stays set.
            if (m_bColorChange == true && m_SkillEffect.activeSelf == true)
            {
                yield return new WaitForSeconds(0.2f);
                m_ColorOrg.a = m_SkillSprite.color.a;
                m_SkillSprite.color = m_ColorOrg;
                m_bColorChange = false;
            }
        }
    }

    public override void GetAmber()
    {
        // Only the colour changes; the alpha is carried over, so a running fade is not undone.
        m_ColorYellow.a = m_SkillSprite.color.a;
        m_SkillSprite.color = m_ColorYellow;
        m_bColorChange = true;
    }

    protected override void SkillEnd(bool bDirect)
    {
        base.SkillEnd(bDirect);
        m_bMagnetic = false;
        m_bSkillRun = false;

        if (bDirect)
        {
            m_SkillEffect.SetActive(false);
        }
        else
        {
            StartCoroutine(SkillEndRoutine());
        }
    }
}
