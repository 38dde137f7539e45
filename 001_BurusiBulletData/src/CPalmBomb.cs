/*
 * Plays every child sprite animator, waits m_fDestroyTime, then fades the sprites in four steps
 * and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class CPalmBomb : CCharacterBomb
{
    private tk2dSpriteAnimator[] animatorList;
    private Color colorAlpha;

    void Start()
    {
        animatorList = GetComponentsInChildren<tk2dSpriteAnimator>();
        for (int i = 0; i < animatorList.Length; i++)
        {
            animatorList[i].Play();
        }

        StartCoroutine(Timer(m_fDestroyTime));
    }

    IEnumerator Timer(float destroyTime)
    {
        yield return new WaitForSeconds(destroyTime);
        // The fade takes four steps of 0.22 alpha, 0.05 s apart. Starting from 1, alpha goes 0.78,
        // 0.56, 0.34, 0.12 before the object is destroyed.
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < animatorList.Length; j++)
            {
                colorAlpha = animatorList[j].Sprite.color;
                colorAlpha.a -= 0.22f;
                animatorList[j].Sprite.color = colorAlpha;
            }
            yield return new WaitForSeconds(0.05f);
        }
        Destroy(gameObject);
    }

    void Update()
    {

    }
}
