/*
 * A pooled hit effect. It plays its animation on enable and pushes itself back to its pool when
 * the clip completes.
 */
using UnityEngine;

public class CYuriCollisionEffectObject : CObject {

    public tk2dSpriteAnimator m_Animator;

	// Use this for initialization
	void Start () {
        // Raises every child sprite's sorting order by 5, once.
        tk2dSprite[] arrSprites = GetComponentsInChildren<tk2dSprite>();
        for (int i = 0; i < arrSprites.Length; i++)
        {
            arrSprites[i].SortingOrder += 5;
        }
	}

    void OnEnable()
    {
        m_Animator.Play();
        // The completion handler is replaced on each enable, so each finished play pushes once.
        m_Animator.AnimationCompleted = delegate ( tk2dSpriteAnimator a , tk2dSpriteAnimationClip b)
        {
            m_ObjectPool.Push(this);
        };
  
    }
}
