/*
 * Plays the intro animation on each enable. When the clip completes, the object hides itself and,
 * if m_Palm is set, activates that character's m_SkillEffectRun.
 */
using UnityEngine;

public class CPalmSkillEffect : MonoBehaviour
{
    tk2dSpriteAnimator m_Ani;
    public CPalm m_Palm;

    private void OnEnable()
    {
        m_Ani = GetComponent<tk2dSpriteAnimator>();
        m_Ani.Play();
        m_Ani.AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
        {
            gameObject.SetActive(false);
            if (m_Palm != null)
            {
                m_Palm.m_SkillEffectRun.SetActive(true);
            }
        };   
    }    
}
