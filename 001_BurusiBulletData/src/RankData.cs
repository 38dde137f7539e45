using UnityEngine;

/// <summary>
/// Holds one ranking row; Start resets rankNum to 0 after any value set in the Inspector.
/// </summary>
public class RankData : MonoBehaviour {
	public int rankNum;
	public int findType;
	public ulong memberID;
	public string memberNo;

	// Use this for initialization
	void Start () {	
		rankNum = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
