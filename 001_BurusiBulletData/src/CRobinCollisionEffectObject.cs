/*
 * Pooled hit effect: on each enable it plays its animation and returns itself to its pool when the
 * animation completes.
 */
using UnityEngine;

public class CRobinCollisionEffectObject : CObject 
{
	public tk2dSpriteAnimator m_Animator;

	void Start () 
	{

		tk2dSprite[] sprites = this.GetComponentsInChildren<tk2dSprite>();
		for(int i=0; i<sprites.Length; i++)
		{
			sprites[i].SortingOrder += 5;
		}
	}
	
	void OnEnable()
	{
		m_Animator.Play();
		m_Animator.AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) {  m_ObjectPool.Push(this);} ;
	}
}
