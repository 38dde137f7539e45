/*
 * Runs a pooled hit effect: it lifts child sprites five sorting orders on Start, plays on each
 * enable and returns itself to its pool when the clip finishes.
 */
using UnityEngine;

public class CHiconCollisionEffectObject : CObject
{
	public tk2dSpriteAnimator m_Animator = null;

	void Start()
	{
		tk2dSprite[] sprites = base.GetComponentsInChildren<tk2dSprite>();
		for(int i=0;i<sprites.Length;++i)
		{
			sprites[i].SortingOrder += 5;
		}
	}
	
	void OnEnable()
	{
		m_Animator.Play();
		// The handler is reassigned on every enable, so it replaces the previous one and never
		// stacks.
		m_Animator.AnimationCompleted = (pAnimator, pClip) => 
		{
			m_ObjectPool.Push(this);
		};
	}
}
