/*
 * Hides its object one second of scaled time after each activation.
 */
using UnityEngine;
using System.Collections;

public class CGameUIAddBombEffect : MonoBehaviour 
{
	private void OnEnable()
	{
		StartCoroutine( DeActive() );
	}

	IEnumerator DeActive()
	{
		yield return new WaitForSeconds(1);
		gameObject.SetActive( false );
	}
}
