/*
 * At start, moves this object's renderer and every renderer beneath it onto the Player sorting
 * layer, giving them ascending sort orders from 10 up.
 */
using UnityEngine;

public class CParticleOrder : MonoBehaviour {
	// Use this for initialization
	void Start () {
		string[] LayerNames = {"","FlyLevi_1","Fly_1","Explosion","Bullet","Player",
			"FlyLevi_2_up","FlyLevi_3_up","FlyLevi_4_up",
			"FlyLevi_2","FlyLevi_3","FlyLevi_4","Fly_2","Fly_3","FlyLevi_1_up",
			"Fly_4","FighterBullet","Ground","FighterBullet_Up","FighterBullet_Down","Player_Life","ui"
		};
		Renderer my_renderer = GetComponent<Renderer>();

		if(transform.GetComponent<Renderer>() != null)
		{
			my_renderer.sortingOrder = 10;
			transform.GetComponent<Renderer>().sortingLayerName = LayerNames[5];
		}
		// GetComponentsInChildren also returns this object's own renderer, so the loop overwrites
		// the order set just above.
		Renderer[] Renderers = transform.GetComponentsInChildren<Renderer>();
		for(int i=0;i < Renderers.Length;i++)
		{
			// Renderer i gets order 11+i and the player layer.
			Renderers[i].sortingOrder = i+1+10;
			Renderers[i].sortingLayerName = LayerNames[5];
		}
	}
}
