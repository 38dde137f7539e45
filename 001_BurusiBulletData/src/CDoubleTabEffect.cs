/*
 * Pulses the attached sprite's alpha up and down for as long as the object stays enabled. The
 * alpha is not clamped, so one step can carry it past 1 or below 0 before the direction flips.
 */
using UnityEngine;
using System.Collections;

public class CDoubleTabEffect : MonoBehaviour 
{
	private tk2dSprite m_Sprite;
	private Color m_Color = new Color(1, 1, 1, 0);
	
	void OnEnable()
	{
		m_Sprite = GetComponent<tk2dSprite>();
		// m_Color keeps its last alpha across disables, so a re-enabled pulse resumes from where
		// it stopped.
		m_Sprite.color = m_Color;
		StartCoroutine("StartEffect");
	}
	
	IEnumerator StartEffect()
	{
		int direction = 1;
		while( true )
		{
			m_Color.a += direction * Time.deltaTime * 11;
			if( m_Color.a >= 1 )
			{
				direction = -1;
			}
			else if( m_Color.a <= 0 )
			{
				direction = 1;
			}
			m_Sprite.color = m_Color;
			yield return new WaitForSeconds( 1.0f / 30.0f );
		}
	}
}
