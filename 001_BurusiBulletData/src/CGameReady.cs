/*
 * On start, instantiates the game system prefab from the asset bundle and detaches its main
 * camera.
 */
using UnityEngine;
using SolteZo;

public class CGameReady : MonoBehaviour 
{
	private void Start()
	{
		Instantiate( CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>( "Prefabs:GameSystem/__GameSystem" ) );

		CGameSystem.Instance.m_MainCamera.transform.parent = null;
	}
}
