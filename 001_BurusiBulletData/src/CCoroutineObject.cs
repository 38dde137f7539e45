using UnityEngine;

/// <summary>
/// This has no behaviour of its own and only hosts background coroutines.
/// </summary>
public class CCoroutineObject : MonoBehaviour {
    // Use this for initialization
	private void Start () {
	
	}
	
	// Update is called once per frame
	private void Update () {
	
	}
}
