/*
 * EndTween plays the Card animation, which must be assigned before it is called.
 */
using UnityEngine;

public class Test : MonoBehaviour {

	public Animation Card;

	public void EndTween () {
		Card.Play ();
	}
}
