/*
 * Destroys its object once it leaves the vertical band from y -5 to 5, checked by a coroutine that
 * restarts on every enable.
 */
using UnityEngine;
using System.Collections;

public class CZangai : MonoBehaviour 
{
	private Transform m_Transform;

	void OnEnable()
	{
		m_Transform = this.transform;

		StartCoroutine( Check() );
	}

	IEnumerator Check()
	{
		while( true )
		{
			yield return new WaitForSeconds(0.0f);
			
			if( m_Transform.position.y < -5 || m_Transform.position.y > 5 )
			{
				Destroy( this.gameObject );
			}
		}
	}
}
