/*
 * Prepares the box display. Start records the instance as current, gives each child renderer a
 * sorting order and layer, and hides both particle objects and the pull indicator. Pull_New_Start
 * and Pull_New_End turn that indicator on and off.
 */
using UnityEngine;
public class CBoxPos : MonoBehaviour {
	public static CBoxPos current;
	public GameObject Gold_Particle,Silver_Particle,Pull_New,GoldStar,SilverStar;	
	public MeshRenderer GoldKey,SilverKey;


	void Start ()
	{
		current=this;
		Renderer[] renderers = transform.GetComponentsInChildren<Renderer>();
		
		string[] SortingLayerArry = {
			"Ground", 
			"FlyLevi_1",  
			"Fly_1", 
			"Explosion", 
			"Bullet", 
			"Player",
			"FlyLevi_2_up",
			"FlyLevi_3_up",
			"FlyLevi_4_up",
			"FlyLevi_2",
			"FlyLevi_3",
			"FlyLevi_4",
			"Fly_2",
			"Fly_3",
			"FlyLevi_1_up",
			"Fly_4",
			"FighterBullet",
			"Ground",
			"FighterBullet_Up",
			"FighterBullet_Down",
			"Player_Life",
			"ui"
		};

		// Renderer i gets order i+11 and the layer at index i+6. For example, the first renderer
		// gets order 11 and "FlyLevi_2_up". The 22-entry table allows at most 16 child renderers.
		for(int i = 0; i < renderers.Length; ++i)
		{
			renderers[i].GetComponent<Renderer>().sortingOrder = (i+1)+10;
			renderers[i].sortingLayerName = SortingLayerArry[i+6];
		}

	
		Gold_Particle.SetActive (false);
		Silver_Particle.SetActive (false);
		Pull_New.SetActive (false);
	}

	public void Pull_New_Start()
	{
		Pull_New.SetActive (true);
	}

	public void Pull_New_End()
	{
		Pull_New.SetActive (false);
	}
}
