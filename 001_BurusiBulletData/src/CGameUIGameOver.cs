/*
 * Fades a sprite in from transparent white to opaque white over about two seconds after each
 * enable.
 */
using UnityEngine;

public class CGameUIGameOver : MonoBehaviour 
{

	tk2dSprite m_Sprite;
	Color m_Alpha = new Color(1, 1, 1, 0);
	
	void OnEnable ()
	{
		m_Sprite = GetComponent<tk2dSprite>();
		m_Alpha.a = 0.0f;
		m_Sprite.color = m_Alpha;
	}

	void Update ()
	{
		if( m_Alpha.a < 1.0f)
		{
			m_Alpha.a += Time.deltaTime * 0.5f;
			m_Sprite.color = m_Alpha;
		}
	}
}
