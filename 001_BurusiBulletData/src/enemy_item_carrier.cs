/*
 * An enemy that, when it dies, runs the base death handling and then drops an item at its own
 * position.
 */
using UnityEngine;

public class enemy_item_carrier : CEnemyBase {
	//--------------------------------------
	//Edit Member
	public GameObject m_ItemPrefab;

	//--------------------------------------
	//Function
	void Start()
	{
		m_nFlyLayerID = 2;
		m_fDestroyPosTop = 10.0f;
		InitEnemy(70,0);
	}

	//죽음
	protected override void EnemyDie(CFighter.PLAYER_TYPE playerType)
	{
		base.EnemyDie(playerType);
		
		//아이템 소환
		GameObject ItemObject = Instantiate(m_ItemPrefab,m_Transform.position,m_ItemPrefab.transform.rotation) as GameObject;
		// This is set right after Instantiate, before the item's Start runs and remaps the value
		// into its final type.
		ItemObject.GetComponent<item_power>().m_nType = (int)m_nPostData;
	}

}
