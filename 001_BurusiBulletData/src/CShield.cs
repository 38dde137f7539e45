/*
 * A shield sprite that resets to opaque white whenever it is enabled and can fade out and
 * deactivate itself.
 */
using UnityEngine;
using System.Collections;

public class CShield : MonoBehaviour
{
    private Color m_Color = new Color();
    private tk2dSprite m_Sprite;
    public GameObject m_This;
    public Transform m_Tranform;

    // Use this for initialization
    void Start()
    {
        m_Tranform = transform;
        m_This = gameObject;
    }

    void OnEnable()
    {
        m_This = gameObject;
        m_Sprite = GetComponent<tk2dSprite>();

        m_Color.r = 1.0f;
        m_Color.g = 1.0f;
        m_Color.b = 1.0f;
        m_Color.a = 1.0f;

        m_Tranform = transform;
        m_This = gameObject;

        m_Sprite.color = m_Color;
    }

    public void Fade()
    {
        // Any fade already running is stopped, and the new fade continues from the current alpha.
        StopAllCoroutines();
        StartCoroutine(FadeImpl());
    }

    private IEnumerator FadeImpl()
    {
        // Fifteen steps of 1/15 alpha at 1/30 s intervals take a full shield to 0 in about half a
        // second, after which the object is deactivated.
        for (int i = 0; i < 15; i++)
        {
            m_Color.a -= 0.06666667f;
            m_Sprite.color = m_Color;
            yield return new WaitForSeconds(0.033333335f);
        }

        m_This.SetActive(false);
    }
}
