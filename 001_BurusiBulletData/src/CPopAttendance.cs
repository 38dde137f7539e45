/*
 * Attendance popup. The constructor publishes itself as current, loads the prefab and calls
 * LoadAD. onInit fills reward slots from the attendance table, hides check marks for days not yet
 * attended, and shows a reward alert when the reward flag is set. Hiding clears current and calls
 * ShowAD once the play count exceeds two.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using SolteZo;


using SimpleJSON;

public class CPopAttendance : CPopupManager.CPopupBase {
	public static CPopAttendance current = null;

	GameObject[] goSlotReward = new GameObject[ 7 ];
	GameObject[] goIconCheck = new GameObject[ 7 ];
	JSONNode jInfo;

	public CPopAttendance()
	{
		current = this;
		Init( "BP2UI/Prefabs/PopAttendance" );
		BP2NetUser.Instance.LoadAD();
	}

	protected override void onInit()
	{
		jInfo = BP2Net.Instance.tblAttendance;

		string[] rewardIconName = new string[ 8 ]{ "item_larva", "item_gold", "item_ruby", "item_cash", "item_shield", "item_bomb_plus", "item_bomb_auto", "item_warp" };

		Transform parentRewardSlot = CSolteZo.FindObject( "BGPanel:BG_Reward", m_goWindow ).GetComponent<Transform>();
		// The loop runs over the prefab's children, so at most seven children fit the slot arrays.
		for ( int i=0; i < parentRewardSlot.childCount; i++ )
		{
			goSlotReward[ i ]= parentRewardSlot.GetChild( i ).gameObject;
			goIconCheck[ i ]= CSolteZo.FindObject( "Check", goSlotReward[ i ] ).gameObject;
			// typeReward is 1-based, so type 2 selects index 1, "item_gold".
			CSolteZo.Find( "Icon", goSlotReward[ i ] ).GetComponent<UISprite>().spriteName = rewardIconName[ jInfo[ i ]["typeReward"].AsInt - 1];
			CSolteZo.Find( "LB_Count", goSlotReward[ i ] ).GetComponent<UILabel>().text = ( string )jInfo[ i ]["amountReward"];
			// With countAttendance 3, slots 0 to 2 keep their check marks and slots 3 onward are
			// hidden.
			if( i > BP2NetUser.Instance.countAttendance -1 )
			{
				goIconCheck[ i ].SetActive( false );
			}
		}

		CSolteZo.FindObject( "LB_Desc1", m_goWindow ).GetComponent<UILabel>().text = BP2Net.Instance.GetLangText( 207 );
		CSolteZo.FindObject( "LB_Desc2", m_goWindow ).GetComponent<UILabel>().text = BP2Net.Instance.GetLangText( 230 );

		if( BP2NetUser.Instance.bFlagRewardAttendance )
		{
			CAlert alert = new CAlert();
			int[] rewardStringIdx = new int[8] { 115, 116, 117, 0, 144, 147, 145, 146 };
			// The reward for the latest attended day sits at index countAttendance minus one, and
			// rewardStringIdx maps the same 1-based type to a language text id.
			int rewardtype = jInfo[BP2NetUser.Instance.countAttendance-1]["typeReward"].AsInt;
			int rewardAmount = jInfo[BP2NetUser.Instance.countAttendance-1]["amountReward"].AsInt;
			string titleText = BP2Net.Instance.GetLangText( 209 );
			string contentsText = BP2Net.Instance.GetLangText( 210 );
			string alertstr = string.Format (contentsText, BP2Net.Instance.GetLangText(rewardStringIdx[ rewardtype - 1 ]), rewardAmount);
			alert.Show( titleText, alertstr );
			// Clearing the flag makes the alert appear only once per reward.
			BP2NetUser.Instance.bFlagRewardAttendance = false;

			//Log4	출석부 보상수령
			BP2NetUser.Instance.GAv4.LogEvent ( "attendance", "getReward", "sequential", BP2NetUser.Instance.countAttendance);
		}
	}

	public void Close()
	{
		// Close calls onHide directly, so current is cleared and the ad check runs.
		onHide();
	}

	protected override void onHide()
	{
		current = null;

		if (BP2NetUser.Instance.countPlay > 2)
		{
			BP2NetUser.Instance.ShowAD();	
		}

		base.onHide();
	}
}
