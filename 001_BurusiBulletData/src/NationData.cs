using UnityEngine;

/// <summary>
/// Holds one country entry: its code and its factor.
/// </summary>
public class NationData : MonoBehaviour {

	public string m_strCode;
	public int m_nFactor;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
