/*
 * Pulses a sprite's alpha between 0.3 and 1 for as long as it stays enabled. The pulse starts
 * again from 0.3 on each enable.
 */
using UnityEngine;
using System.Collections;

public class CGameUIFadeAni : MonoBehaviour
{

    tk2dSprite m_Sprite;
    Color m_Color;
    int m_direction = 1;

    void OnEnable()
    {
        m_Sprite = GetComponent<tk2dSprite>();
        m_Color = m_Sprite.color;
        m_Color.a = 0.3f;
        m_Sprite.color = m_Color;

        StartCoroutine("Fade");
    }

    IEnumerator Fade()
    {
        while(true)
        {
            m_Color.a += (float)m_direction * Time.deltaTime * 4f;

            if(1.0f <= m_Color.a)
            {
                m_direction = -1;
            }
            else if(0.3f > m_Color.a)
            {
                m_direction = 1;
            }
            m_Sprite.color = m_Color;

            // Steps roughly 30 times a second rather than every frame. Each step still uses the
            // current frame's deltaTime.
            yield return new WaitForSeconds(0.033333335f);
        }
    }
}
