/*
 * Tints a shield sprite by the number of hits left and stops the owning character's skill when
 * none remain. OnEnable copies the character's m_nShieldCount, and each SetLevel call spends one
 * of them. CheckTime holds a 0.5 s lockout, so calls inside that window are ignored. The count
 * picks a colour from the r, g, b tables, capped at the fifth entry.
 */
using UnityEngine;
using System.Collections;

public class CMaiSkillEffect : MonoBehaviour
{
    public CFighter m_Fighter;
    private tk2dSpriteAnimator m_SpriteAnimator;
    private Color m_Color;
    private int m_nShieldCount;
    /// <summary>
    /// These are parallel colour tables indexed by shield count minus one, so counts run from 1 to
    /// 5; e.g. count 3 uses r[2], g[2], b[2] = (0, 1, 1).
    /// </summary>
    private float[] r = { 1, 1, 0, 0, 1 };
    private float[] g = { 0, 0, 1, 1, 1 };
    private float[] b = { 0, 1, 1, 0, 0 };
    private bool m_bCheckTime;

    void Start()
    {
        m_SpriteAnimator = GetComponent<tk2dSpriteAnimator>();
        m_Color = new Color(1.0f, 1.0f, 0, 1);
        m_SpriteAnimator.Sprite.color = m_Color;
    }

    private void OnEnable()
    {
        if (m_SpriteAnimator == null)
            m_SpriteAnimator = GetComponent<tk2dSpriteAnimator>();

        m_nShieldCount = m_Fighter.m_Character.m_nShieldCount;

        // Counts above 5 reuse the last entry. The character must have at least one shield when
        // this object is enabled, since the count minus one indexes the tables.
        int color = m_nShieldCount; 
        if (m_nShieldCount > 5)
            color = 5;

        m_Color.r = r[color - 1];
        m_Color.g = g[color - 1];
        m_Color.b = b[color - 1];
        m_SpriteAnimator.Sprite.color = m_Color;

        m_bCheckTime = false;
    }

    public void SetLevel()
    {
        if(m_bCheckTime == false)
        {
            m_bCheckTime = true;
            StartCoroutine(CheckTime());
            // The lockout starts before the decrement, so a second call within 0.5 s neither
            // spends a shield nor recolours the sprite.
            m_nShieldCount--;
            if (m_nShieldCount > 0)
            {
                int color = m_nShieldCount;
                if (m_nShieldCount > 5)
                    color = 5;

                m_Color.r = r[color - 1];
                m_Color.g = g[color - 1];
                m_Color.b = b[color - 1];
                m_SpriteAnimator.Sprite.color = m_Color;
            }
            else
            {
                // When no shields remain, the character's skill is stopped instead of the sprite
                // being recoloured.
                m_Fighter.m_Character.SkillStop();
            }
        }
    }

    private IEnumerator CheckTime()
    {
        yield return new WaitForSeconds(0.5f);
        m_bCheckTime = false;
    }
}
