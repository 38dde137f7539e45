/*
 * Plays the object's sprite animation each time the object is enabled.
 */
using UnityEngine;

public class CRecokillEffect : MonoBehaviour
{
    tk2dSpriteAnimator m_Ani;

    private void OnEnable()
    {
        m_Ani = GetComponent<tk2dSpriteAnimator>();
        m_Ani.Play();
    }
}
