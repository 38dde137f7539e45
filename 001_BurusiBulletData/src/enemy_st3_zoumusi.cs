/*
 * Loops six tk2d sprite animators in a staggered pattern: the first pair starts at once, a third
 * on a later frame, the next pair 0.8 s later, and the last with them. Each completion handler
 * restarts its own clip, and four of the handlers also drop a copy of the foot effect at one of
 * the m_Foot positions on every cycle. SetAniSprite is what ends this: outside the walking state
 * it removes all six handlers, so the clips are no longer restarted and no more foot effects
 * appear.
 */
using UnityEngine;
using System.Collections;

public class enemy_st3_zoumusi : CEnemyBase	// 遠景のゾウさん隊
{
	
	public CExplosionCtrl 	m_FootEffect;
	public Transform[] 		m_Foot;

	public int				m_nDirectionMax;
	public int				m_nDirection;
	
	public tk2dSpriteAnimator[]	m_Animator;
	
	public bool				walk = false;
	
	
	/**
	 *  Start the Enemy AI Coroutine.
	 */
	IEnumerator Start()
	{
		this.InitEnemy( 81, 0 );

		// Returning begin_Play's enumerator lets Unity run the whole staggered start-up as the
		// Start coroutine, right after InitEnemy.
		return begin_Play();
	}
	
	private IEnumerator begin_Play()
	{
		m_Animator[0].Play();
		// The handler replays the clip, so animator 0 loops and spawns a foot effect at m_Foot[0]
		// on each cycle; animators 2, 1 and 3 below follow the same pattern with m_Foot[3],
		// m_Foot[2] and m_Foot[1].
		m_Animator[0].AnimationCompleted = delegate( tk2dSpriteAnimator a, tk2dSpriteAnimationClip b )
		{
			// イベント
			m_Animator[0].Play();
			GameObject		objObj;
			objObj = Instantiate( m_FootEffect.gameObject, m_Foot[0].position, m_FootEffect.transform.rotation ) as GameObject;
		};
		
		m_Animator[2].Play();
		m_Animator[2].AnimationCompleted = delegate( tk2dSpriteAnimator a, tk2dSpriteAnimationClip b )
		{
			// イベント
			m_Animator[2].Play();
			GameObject		objObj;
			objObj = Instantiate( m_FootEffect.gameObject, m_Foot[3].position, m_FootEffect.transform.rotation ) as GameObject;
		};
		
		// A zero-second wait still resumes on a later frame, which puts animator 4 slightly behind
		// 0 and 2.
		yield return new WaitForSeconds( 0f );
		
		m_Animator[4].Play();
		// Animators 4 and 5 loop without spawning any effect.
		m_Animator[4].AnimationCompleted = delegate( tk2dSpriteAnimator a, tk2dSpriteAnimationClip b )
		{
			// イベント
			m_Animator[4].Play();
		};
		
		// Animators 1, 3 and 5 start 0.8 s after the first group, which offsets the two halves of
		// the step cycle.
		yield return new WaitForSeconds( 0.8f );
		
		m_Animator[1].Play();
		m_Animator[1].AnimationCompleted = delegate( tk2dSpriteAnimator a, tk2dSpriteAnimationClip b )
		{
			// イベント
			m_Animator[1].Play();
			GameObject		objObj;
			objObj = Instantiate( m_FootEffect.gameObject, m_Foot[2].position, m_FootEffect.transform.rotation ) as GameObject;
		};
		
		yield return new WaitForSeconds( 0f );
		
		m_Animator[3].Play();
		m_Animator[3].AnimationCompleted = delegate( tk2dSpriteAnimator a, tk2dSpriteAnimationClip b )
		{
			// イベント
			m_Animator[3].Play();
			GameObject		objObj;
			objObj = Instantiate( m_FootEffect.gameObject, m_Foot[1].position, m_FootEffect.transform.rotation ) as GameObject;
		};
		
		m_Animator[5].Play();
		m_Animator[5].AnimationCompleted = delegate( tk2dSpriteAnimator a, tk2dSpriteAnimationClip b )
		{
			// イベント
			m_Animator[5].Play();
		};
	}

	
	
	/**
	 *	向きによりスプライトを重ね合わせ
	 */
	protected override void SetAniSprite( int nDirection )
	{
		// While m_Func is 3 and m_MoveCnt is non-negative the loops keep running; in any other
		// state all six handlers are cleared, so no animator is restarted and no further foot
		// effects spawn.
		if( m_Func == 3 && 0 <= m_MoveCnt )
		{
			
		}
		else
		{
			m_Animator[0].AnimationCompleted = null;
			m_Animator[1].AnimationCompleted = null;
			m_Animator[2].AnimationCompleted = null;
			m_Animator[3].AnimationCompleted = null;
			m_Animator[4].AnimationCompleted = null;
			m_Animator[5].AnimationCompleted = null;
		}
	}
	
};
