/*
 * Plays a pooled collision animation each time the object is enabled and pushes the object back
 * into its pool when the clip ends; Start also draws every child sprite five sorting orders
 * higher.
 */
using UnityEngine;

public class CKiniroCollisionEffectObject : CObject
{
    public tk2dSpriteAnimator m_Animator;

    #region 유니티 기본함수
    void Start()
    {
        tk2dSprite[] spr = GetComponentsInChildren<tk2dSprite>();
        for (int i = 0; i < spr.Length; ++i)
        {
            spr[i].SortingOrder += 5;
        }
    }

    void OnEnable()
    {
        m_Animator.Play();
        m_Animator.AnimationCompleted =
            (sAnimator, clip) =>
            {
                this.m_ObjectPool.Push(this);
            };
    }
    #endregion
}
