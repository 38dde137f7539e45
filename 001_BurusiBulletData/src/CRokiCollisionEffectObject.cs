/*
 * Plays a pooled collision effect animation each time the object is enabled, and pushes the object
 * back to its pool when the clip finishes.
 */
using UnityEngine;

public class CRokiCollisionEffectObject : CObject
{
    public tk2dSpriteAnimator m_Animator;

    void Start()
    {
        tk2dSprite[] sprites = GetComponentsInChildren<tk2dSprite>();
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].SortingOrder += 5;
        }
    }

    void OnEnable()
    {
        m_Animator.Play();
        // Assigning with = replaces any earlier handler on each enable, so only one push per
        // finished clip.
        m_Animator.AnimationCompleted = delegate(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip){
            m_ObjectPool.Push(this);
        };
    }
}
