using UnityEngine;

public class CLoadGameSystem : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Creates a fresh copy of the bundled _GameSystem prefab each time this component starts.
		Instantiate (SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>("GameSystem:_GameSystem"));
	}
	
	//AssetBundle クラスのインスタンスを格納するための入れ物を用意します。
	AssetBundle[] bundle;
}
