using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds one gift's data; the three item lists are read by matching index.
/// </summary>
public class GiftData : MonoBehaviour {
	public SimpleJSON.JSONNode	node;
	public ulong presentIdx;
	public string friendIdx;
	public int goodIdx;

	public List<int> itemTypeList;
	public List<int> itemIdxList;
	public List<int> itemListAmount;
	public string	message;
	public SimpleJSON.JSONNode productInfo;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
