/*
 * Drives a control box's look. Show sets the state, the visible sprites and their base colours,
 * and Update pulses alpha every frame from what Show set. Warning and Damaged blink the state
 * sprite in the warning colour, with Damaged faster than Warning. Skill tints the default sprite
 * and fades the text sprite in and out, swapping its sprite name on each full fade-out.
 */
using UnityEngine;

public class CGameUIControlBox : MonoBehaviour
{
    public enum ControlBoxState
    {
        Default = 0,
        Warning = 1,
        Damaged = 2,
        Skill = 3,
        SkillRun = 4,
    }

    public tk2dSprite m_SpriteDefault;
    public tk2dSprite m_SpriteState;
    public tk2dSprite m_SpriteText;

    /// <summary>
    /// Read every frame by Update to pick the blink speed.
    /// </summary>
    ControlBoxState m_nState;
    bool m_bShow = false;
    int m_Dir, m_DirText;
    int m_nTextCount = 0;
    bool m_bEnableSkill = false;

    string m_strSkillDouble = "touch_doubletouch";
    string m_strSkillReady = "touch_text_skill";

    /// <summary>
    /// Colour channels are 0–1 floats, so the 0–255 values are divided by 255.
    /// </summary>
    Color m_colorWarning = new Color(1, 81.0f / 255.0f, 30.0f / 255.0f, 1);
    Color m_colorSkill = new Color(1, 227.0f / 255.0f, 0, 1);
    Color m_colorDefault = new Color(1, 1, 1, 1);
    Color m_colorAlpha = new Color(1, 1, 1, 0);

    Color m_colorText = new Color(1, 1, 1, 0);

    void Start()
    {
        m_nState = ControlBoxState.Default;
    }

    public void Show(bool bShow, ControlBoxState state = ControlBoxState.Default)
    {
        m_bShow = bShow;
        m_nState = state;
        
        if (false == m_bShow)
        {
            m_SpriteState.gameObject.SetActive(false);
        }
        else
        {
            if(state == ControlBoxState.Default)
            {
                if (m_SpriteState.gameObject.activeSelf == true)
                    m_SpriteState.gameObject.SetActive(false);
                if (m_SpriteText.gameObject.activeSelf == true)
                    m_SpriteText.gameObject.SetActive(false);

                m_bEnableSkill = false;
                m_SpriteDefault.color = m_colorDefault;
            }
            else
            {
                if(state == ControlBoxState.Skill)
                {
                    if( m_SpriteText.gameObject.activeSelf == false )
                        m_SpriteText.gameObject.SetActive(true);

                    m_SpriteDefault.color = m_colorSkill;
                    // The text restarts transparent with count 0, so the ready text is the first
                    // one shown.
                    m_colorText.a = 0;
                    m_SpriteText.SetSprite(m_strSkillReady);
                    m_SpriteText.color = m_colorText;
                    m_DirText = 1;
                    m_nTextCount = 0;

                    m_bEnableSkill = true;
                }
                else if (state == ControlBoxState.Damaged || state == ControlBoxState.Warning)
                {
                    if (m_SpriteState.gameObject.activeSelf == false)
                        m_SpriteState.gameObject.SetActive(true);

                    m_colorAlpha = m_SpriteState.color = m_colorWarning;
                }

                // Every state except Default restarts the pulse from transparent. It keeps the
                // state sprite's current RGB, which is the warning colour after Warning or
                // Damaged.
                m_Dir = 1;
                m_colorAlpha = m_SpriteState.color;
                m_colorAlpha.a = 0;
                m_SpriteState.color = m_colorAlpha;

            }
            
        }
    }

    void Update()
    {
        if (m_bShow == true)
        {
            if (m_nState == ControlBoxState.Damaged || m_nState == ControlBoxState.Warning)
            {
                // Damaged changes alpha by 3 per second and Warning by 2, so Damaged blinks
                // faster.
                if (m_nState == ControlBoxState.Damaged)
                    m_colorAlpha.a += 3 * m_Dir * Time.deltaTime;
                else
                    m_colorAlpha.a += 2 * m_Dir * Time.deltaTime;

                // The direction flips only after alpha passes 1 or drops below 0, so it can
                // overshoot by one frame's step.
                if (m_colorAlpha.a >= 1.0f)
                    m_Dir = -1;
                else if (m_colorAlpha.a < 0)
                    m_Dir = 1;

                m_SpriteState.color = m_colorAlpha;
            }
        }

        // Runs whatever m_bShow is. Show(false) leaves m_bEnableSkill unchanged, so the text keeps
        // pulsing.
        if(m_bEnableSkill == true)
        {
            m_colorText.a += 2 * m_DirText * Time.deltaTime;
            if(m_colorText.a >= 1.0f)
                m_DirText = -1;
            else if(m_colorText.a < 0)
            {
                m_DirText = 1;
                m_nTextCount += 1;

                // Even counts show the ready text and odd counts the double-touch text. Count 1
                // shows double-touch, count 2 shows ready again.
                m_SpriteText.SetSprite(m_nTextCount%2==0? m_strSkillReady : m_strSkillDouble);
            }
            m_SpriteText.color = m_colorText;
        }
    }
}
