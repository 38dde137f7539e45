using UnityEngine;

/// <summary>
/// Holds one paid package's store values; BuyValue and ProductID are kept as strings.
/// </summary>
public class BuyPackageData : MonoBehaviour {
	public int StoreIdx;
	public ulong EventIdx;
	public int BuyType;
	public string BuyValue;
	public string ProductID;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
