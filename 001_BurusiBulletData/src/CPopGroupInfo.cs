/*
 * Shows a group info table. onInit hooks the close button, finds the scroll view and grid, and
 * appends a header row plus one row per element of BP2Net.Instance.rankingGroupInfo, each showing
 * the localised description and group name. Closing destroys and detaches every grid row before
 * the base close runs.
 */
using UnityEngine;
using SimpleJSON;
using SolteZo;
using Localization2;

public class CPopGroupInfo : CPopupManager.CPopupBase
{
	private GameObject	m_btnClose;
	private UIScrollView m_ScrollView;
	private UIGrid		 m_Grid;
	private UILabel		 m_lblRemainTime;

	public int			 m_nRank;

	public CPopGroupInfo()
	{
		CSolteZo.DebugLog("생성자 ======");
		Init ("BP2UI/Prefabs/PopGroupInfo");
	}

	class RewardItem
	{
		public string	rank;
		public int 		count;
		public int 		type1;
		public int 		type2;
		public int 		amount1;
		public int 		amount2;

		public RewardItem()
		{
			this.rank = string.Empty;
			this.count = 0;
			this.type1 = -1;
			this.type2 = -1;
			this.amount1 = 0;
			this.amount2 = 0;
		}
	}

	protected override void onInit()
	{
		CSolteZo.DebugLog("onInit() - function call");
		m_btnClose = m_goWindow.transform.Find ("BGPanel/Title/BtnClose").gameObject;
		m_btnClose.GetComponent<UIButton> ().AddOnClickOneshot (new EventDelegate.Callback(this.onClickBtnClose));

		m_ScrollView = m_goWindow.transform.Find ("Scroll View").GetComponent<UIScrollView> ();
		m_Grid		 = m_goWindow.transform.Find ("Scroll View/Grid").GetComponent<UIGrid> ();

		// Rows are built once during onInit, so they reflect rankingGroupInfo as it is at that
		// time.
		appendInfoItem ();

		base.onInit();
	}

	// Update is called once per frame
	public override void OnUpdate ()
	{
	}

	protected override void onShow()
    {
		base.onShow ();
    }

	protected override void onHide()
	{
		base.onHide();
	}

	private void appendInfoItem()
	{	
		GameObject newItem = UnityEngine.Object.Instantiate( Resources.Load("BP2UI/Prefabs/GroupInfoTableHeader") ) as GameObject;
		m_Grid.AddChild (newItem.transform);
		newItem.transform.localScale = Vector3.one;

		// With no group info, only the header row is added.
		if( BP2Net.Instance.rankingGroupInfo != null )
		{
			JSONArray myArr = BP2Net.Instance.rankingGroupInfo.AsArray;
			foreach( JSONNode wData in myArr )
			{
				CSolteZo.DebugLog("groupIdx" + (string)wData["groupIdx"]);
				CSolteZo.DebugLog("ranking" + (string)wData["rankFactor"]);
				CSolteZo.DebugLog("groupName" + (string)wData["groupName"]);
				
				GameObject tempItem2 = UnityEngine.Object.Instantiate( Resources.Load("BP2UI/Prefabs/GroupInfoTableItem") ) as GameObject;
				tempItem2.transform.Find("Group").GetComponent<UILabel>().text = (string)wData["description" + BP2NetUser.Instance.LanguagePostfix];
				tempItem2.transform.Find("Level").GetComponent<UILabel>().text = (string)wData["groupName"];
				m_Grid.AddChild (tempItem2.transform);
				tempItem2.transform.localScale = Vector3.one;
				tempItem2 = null;
			}
		}

		// Reposition lays out the rows just added, and ResetPosition then scrolls back to the
		// start of the content.
		m_Grid.Reposition ();
		m_ScrollView.ResetPosition ();
	}

	public override void onClickBtnClose()
	{
		foreach( Transform child in m_Grid.GetChildList() )
		{
			UnityEngine.Object.Destroy( child.gameObject );
		}

		// Destroy takes effect only later in the frame, so DetachChildren removes the rows from
		// the grid at once.
		m_Grid.transform.DetachChildren();

		base.onClickBtnClose();
	}
}
