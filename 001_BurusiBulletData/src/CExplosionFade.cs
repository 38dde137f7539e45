using System;
using System.Collections;
using UnityEngine;

// 하나의 이펙트 자체의 제어
[Serializable]
public class CFadeType
{
    public bool Fade;
    public int Percentage;
}

[Serializable]
public class CExplosionFade : MonoBehaviour
{
    private Color m_alphaColorFadeIn = new Color(1, 1, 1, 1);  // R,G,B 기존 색을 그대로 사용하기 위해 1
    private Color m_alphaColorFadeOut;                         // R,G,B 기존 색을 그대로 사용하기 위해 1, 알파에 알파값을 적용한다

    private tk2dSpriteAnimator m_Animator; // 이팩트 캐릭터가 가지고 있는 애니메이션 컨트롤러

    private int m_nEndSpriteFadeIn = 0;    //Stating Area을 끝내는 스프라이트의 프레임을 보관하는 변수

    private float m_alphaValueFadIn = 0;   // 증가 비율을 적용한 알파 값을 증가시키는 단계별 크기

    public CFadeType FadeIn;               //페이드인이 적용된 구조체 
    public CFadeType FadeOut;              //페이드아웃이 적용된 구조체 

    private int m_nStartSpriteFadeOut = 0; // 페이드아웃이 시작할 프레임
    private int m_nCheckSpriteFadeOut;     // 끝까지 도달하는 프레임 수를 보관하기 위한 변수

    private float m_alphaValueFadOut;      // 페이드아웃 알파값 시작 알파 값을 끝까지 도달하는 프레임 수로 나눈 값을 보관

    private bool  m_bFadeOutCheck = false;

	// Use this for initialization
	private void OnEnable () 
    {
        m_Animator = GetComponent<tk2dSpriteAnimator>();  //이팩트 캐릭터의 연겹된 Animtor 을 통해 tk2dSpriteAnimator 의 컴포넌트를
        
        m_Animator.Play();      // 이펙트 캐릭터를 시작과 동시에 애니메이션 시작

        // Every frame is set to raise an event so the fade handlers run on every frame.
        for (int i = 0; i < m_Animator.CurrentClip.frames.Length; i++)  // 애니메이션을 Frame 별로 돈다 
        {
            m_Animator.CurrentClip.frames[i].triggerEvent = true;       // 이벤트를 사용한다
        }

        if (FadeIn.Fade)
        {
            // 시작시 알파값을 0으로 맞추어 보이지 않게 한다. 
            m_alphaColorFadeIn = m_Animator.Sprite.color;

            m_alphaColorFadeIn.a = 0.0f;

            // 각각의 설정에 퍼센트 값으로 적용해준다. 실제로는 스파이트 들의 프레임 수를 구하고 펴센트에 따라 스프라이트의 프레임을 구한다
            m_nEndSpriteFadeIn = Mathf.Max(1, (int)(m_Animator.CurrentClip.frames.Length * FadeIn.Percentage / 100.0f));
            m_alphaValueFadIn  = 1.0f / m_nEndSpriteFadeIn; // 100 프로 일때 Ex:) 프레임 수가 10 개라면 0.1 단위로 증가한다 
            // 이팩트 애니메이션을 재생하는 스프라이트에 색을 적용한다.
            m_Animator.Sprite.color = m_alphaColorFadeIn;
        }
        // 페이드 아웃 정도를 계산한다 마찬가지로 퍼센테이지 적용
        if (FadeOut.Fade)
        {
            // Example: 10 frames at 30 percent starts the fade-out at frame 7, giving 3 frames to
            // reach zero.
            m_nStartSpriteFadeOut = m_Animator.CurrentClip.frames.Length - (int)((float)m_Animator.CurrentClip.frames.Length * FadeOut.Percentage / 100.0f);

            m_nCheckSpriteFadeOut = m_Animator.CurrentClip.frames.Length - m_nStartSpriteFadeOut; // 끝까지 가는 프레임을 구한다.
        }

        // 스프라이트는 각각의 프레임별로 이벤트를 던지고 이펙트 매니져에게 던지는 이벤트를 등록한다.
        m_Animator.AnimationEventTriggered = (arg1, arg2, arg3) => 
        { 
            if(FadeIn.Fade)
                FadeInImpl(arg3);
            if (FadeOut.Fade)
                FadeOutImpl(arg3);
        };
	}

    public void MoveDirection(CExplosion explosion)
    {
        StartCoroutine(MoveExplosion(explosion));
    }

    public void MoveDirection(CExplosion explosionData, GameObject explosionObject)
    {
        StartCoroutine(MoveExplosion(explosionData, explosionObject));
    }

    IEnumerator MoveExplosion(CExplosion explosionData, GameObject explosionObject)
    {
       
        var direction = explosionData.Direction.normalized;
        // Moves once per 1/30 second with no end; it stops only when the object is destroyed.
        while (true)
        {
            yield return new WaitForSeconds(0.033333335f);

            explosionObject.transform.Translate(direction * explosionData.Speed);
        }
    }

    /// <summary>
    /// This overload moves the template named in the data rather than a spawned copy.
    /// </summary>
    IEnumerator MoveExplosion(CExplosion explosion)
    {
        var direction = explosion.Direction.normalized;
        while (true)
        {
            yield return new WaitForSeconds(0.033333335f);
            explosion.Explosion.transform.Translate(direction * explosion.Speed);
        }
    }

    private void FadeInImpl(int nFrame)
    {
        if (nFrame <= m_nEndSpriteFadeIn)
        {
            m_alphaColorFadeIn.a = (nFrame * m_alphaValueFadIn);
            m_Animator.Sprite.color = m_alphaColorFadeIn;
        }        
    }

    private void FadeOutImpl(int nFrame)
    {
        if (nFrame >= m_nStartSpriteFadeOut)
        {
            if (m_bFadeOutCheck == false)
            {
                // The step is taken from the alpha present when the fade-out starts, so fade-in
                // and fade-out can overlap and still end near zero.
                m_alphaValueFadOut = (m_Animator.Sprite.color.a / (float)m_nCheckSpriteFadeOut);
                m_alphaColorFadeOut = m_Animator.Sprite.color;
                m_alphaValueFadOut = m_Animator.Sprite.color.a / (float)m_nCheckSpriteFadeOut;
                m_bFadeOutCheck = true;
            }
            // 시작 알파값을 끝까지 도달하는 프레임 수로 나는 값을 알파값에 적용
            m_alphaColorFadeOut.a -= m_alphaValueFadOut;     
                        
            m_Animator.Sprite.color = m_alphaColorFadeOut;
        }
    }
}
