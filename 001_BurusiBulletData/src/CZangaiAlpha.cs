/*
 * At start, picks a random sprite name and fades the sprite out, destroying the object once it
 * falls below y -5.
 */
using UnityEngine;
using System.Collections;

public class CZangaiAlpha : MonoBehaviour 
{
	private Transform m_Transform;
	
	private static string[] g_ZangaiSpriteName = new string[] { "sp1_01", "sp2_01", "sp3_01", "sp4_01" };
	private tk2dSprite m_Sprite;
	
	public int m_nType;
	
	float alpha = 1.0f;
	Color m_alpha = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	
	void Start()
	{
		m_Transform = this.transform;
		m_Sprite = GetComponent<tk2dSprite>();
		m_Sprite.SetSprite(g_ZangaiSpriteName[Random.Range(0, 3)]);
		
		StartCoroutine( Check() );
	}
	
	IEnumerator Check()
	{
		while( true )
		{
			yield return new WaitForSeconds(0.05f);
			// Alpha drops 0.01 every 0.05 s, so it reaches 0 after 100 steps (5 s) and keeps going
			// negative afterward.
			alpha -= 0.01f;
			m_alpha.a = alpha;
			m_Sprite.color = m_alpha;
			// Only the lower bound is checked, so an object moving upward is never destroyed here.
			if( m_Transform.position.y < -5  )
			{
				Destroy( this.gameObject );
			}
		}
	}
}
