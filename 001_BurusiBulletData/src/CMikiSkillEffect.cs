/*
 * Each time the object is enabled, it plays its sprite animation and deactivates itself when the
 * clip completes.
 */
using UnityEngine;

public class CMikiSkillEffect : MonoBehaviour
{
    tk2dSpriteAnimator m_Ani;

    private void OnEnable()
    {
        m_Ani = GetComponent<tk2dSpriteAnimator>();
        m_Ani.Play();
        m_Ani.AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
        {
            gameObject.SetActive(false);
        };
    }
}
