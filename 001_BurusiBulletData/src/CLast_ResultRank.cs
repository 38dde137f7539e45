/*
 * Shows a ranking popup. Show(TAB) sets the title and description text, fills the player's own
 * panel and opens the window, and onShow turns on the loading indicator. UpdateRankingList then
 * copies profile details onto the Ranker entries, creates one list row per entry through
 * AddScrollItem, and finally lays out the grid. Ranker must already hold entries when
 * UpdateRankingList runs, and that call empties and nulls it, so a second call throws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SolteZo;
using SimpleJSON;

public class CLast_ResultRank : CPopupManager.CPopupBase
{
	public UIScrollView Scroll;
	public UIGrid Grid;
	private UILabel Title;
	private UILabel Desc;


	public GameObject m_panelWindow;
	public GameObject m_Loading;

	public enum TAB
	{
		LASTRANK,
		CURRENTRANK,
	}

	public class RANKER
	{
		public int		rankNum;
		public string	nickname;
		public int		currentBestScore;

		public string   contryCode;
		public int      chrIdx;
		public int      level;

		public int      findType;
		public string   memberNO;
		public ulong    memberID;

		public RANKER()
		{
			contryCode = "KR";
			chrIdx = -1;
			level = -1;

			findType = 2;
			memberID = 0;
		}
	};

	public List<RANKER> Ranker = new List<RANKER>();

	private Vector3 currentMyPos;
	private Vector3 TargetRankPos;
	private int MyRank;
	private Vector3 Target_dragLocalPos;
	private Vector3 Current_dragLocalPos;

	private TAB Tab;

	private int hspReqRankingStartIdx;
	private int hspReqRankingCount;

	private int m_nReqMatchIndex;

	private int m_nCurMatchIndex;
	/// <summary>
	/// Stores the newest instance in the static current field, then loads the popup prefab, which
	/// onInit depends on.
	/// </summary>
	public CLast_ResultRank()
	{
		current = this;
		Init("BP2UI/Prefabs/Last_ResultRank");
	}

    public static CLast_ResultRank current = null;

	protected override void onInit()
	{
		Transform _ListParent = m_goWindow.transform.Find("01");
		Scroll = _ListParent.Find("Scroll").gameObject.GetComponent<UIScrollView>();
		Grid = Scroll.transform.Find("Grid").gameObject.GetComponent<UIGrid>();
		Transform _TitleBox = m_goWindow.transform.Find("BGPanel").Find("Title");
		_TitleBox.Find("BtnClose").gameObject.GetComponent<UIButton>().AddOnClickOneshot(onClickBtnClose);
		Title = _TitleBox.Find("Label").gameObject.GetComponent<UILabel>();

		Desc = m_goWindow.transform.Find("02_Desc").gameObject.GetComponent<UILabel>();

		m_Loading = m_goWindow.transform.Find("01/Loading").gameObject;
		
		// This is set before base.onInit() runs, so the base init already sees it.
		backToClose = true;

		base.onInit();
	}

	public void Show(TAB t)
	{
		Tab = t;
		if (t == TAB.LASTRANK)
		{
			Title.text = Localization.Get("TITLE_RANK_LASTWEEK");
			Desc.text =  Localization.Get("LR_LBL_GOOD_LUCK");
			// Only the last-week tab turns TitleBox on. CURRENTRANK leaves it in whatever state it
			// was in.
			m_goWindow.transform.Find("01/TitleBox").gameObject.SetActive(true);
		}
		else
		{
			Title.text = Localization.Get("TITLE_WORLDRNK_INIT");
			Desc.text =  Localization.Get("LBL_NEW_WEEK");
		}

		// MyInfo Set
		Transform infoBox = m_goWindow.transform.Find ("MyRankPanel");
		string myCharacter = BP2NetUser.Instance.FindCharacterInInventory (BP2NetUser.Instance.currentCharacter).ename;
		infoBox.Find ("User_Frame/Img_User").GetComponent<UISprite> ().spriteName = "S_"+myCharacter;
		infoBox.Find ("User_Frame/Level").GetComponent<UILabel> ().text = BP2NetUser.Instance.level.ToString ();
		infoBox.Find ("FlagBox/Flag").GetComponent<UISprite> ().spriteName = BP2NetUser.Instance.strCountryCode;
		infoBox.Find ("UserNick").GetComponent<UILabel> ().text = BP2NetUser.Instance.nickName;
		Show();
	}

	protected override void onShow()
	{
		m_Loading.SetActive(true);
		base.onShow();
	}

	/// <summary>
	/// Matches each ranker's memberNO against every profile's hanoId and stops at the first match.
	/// A ranker with no match keeps its constructor defaults ("KR", chrIdx -1, level -1), so
	/// AddScrollItem skips its portrait and level. A null memberNO throws.
	/// </summary>
	public void UpdateRankingList(JSONArray profiles)
	{
		foreach (RANKER rank in Ranker)
		{
			foreach (JSONNode node in profiles)
			{
				if (rank.memberNO.CompareTo((string)node["hanoId"]) == 0)
				{
					rank.nickname = (string)node["nickName"];
					rank.chrIdx = node["chSlot"].AsInt;
					rank.contryCode = (string)node["countryCode"];
					rank.level = node["level"].AsInt;
					rank.memberID = node["userIdx"].AsUInt64;
					break;
				}
			}
			AddScrollItem (rank);
		}

		// Ranker is nulled after the rows are built. Any later access to it throws until it is
		// reassigned.
		Ranker.Clear();
		Ranker = null;

		// Reposition runs once, after all rows are added, and the scroll view then returns to its
		// start.
		Grid.Reposition();
		Scroll.ResetPosition();
	}

	void MyRankCallBack(int retCode, JSONNode node)
	{
		// Only retCode 1 opens the congratulation popup. Every other code is ignored.
		if (retCode == 1)
		{
			CSolteZo.DebugLog("=== success!!!");
			CCongratulation CG = new CCongratulation();
			CG.Show(MyRank, node);
		}
	}

	protected override void onHide()
	{
		base.onHide();
	}

	void AddScrollItem(RANKER rank)
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("BP2UI/Prefabs/RankListItem"));
		go.SetActive(true);
		go.transform.Find("UserNick").GetComponent<UILabel>().text = rank.nickname;
		go.transform.Find("FlagBox").Find("Flag").GetComponent<UISprite>().spriteName = rank.contryCode;
		// Ranks above 3 show the number as text, for example 7 shows "7". Ranks of 3 or below use
		// a sprite, for example 2 becomes "rank_2".
		if (rank.rankNum > 3)
		{
			go.transform.Find("Rank_Box").Find("Sprite").gameObject.SetActive(false);
			go.transform.Find("Rank_Box").Find("Rank").GetComponent<UILabel>().text = rank.rankNum.ToString();
		}
		else
		{
			go.transform.Find("Rank_Box").Find("Sprite").GetComponent<UISprite>().spriteName = "rank_" + rank.rankNum.ToString();
			go.transform.Find("Rank_Box").Find("Rank").gameObject.SetActive(false);
		}
		if (rank.chrIdx != -1)
		{
			go.transform.Find("User_Frame").Find("Img_User").GetComponent<UISprite>().spriteName = "S_" + (string)BP2Net.Instance.tblCharacter["Characters"][rank.chrIdx]["ename"];
		}
		if (rank.level != -1)
		{
			go.transform.Find("User_Frame").Find("Level").GetComponent<UILabel>().text = rank.level.ToString();
		}
		// The score is formatted with thousands separators, so 1234567 becomes "1,234,567" and 0
		// becomes "0".
		go.transform.Find("UserExp").gameObject.GetComponent<UILabel>().text = string.Format("{0:#,###0}", rank.currentBestScore);
		Grid.AddChild(go.transform);
		go.transform.localScale = Vector3.one;
	}
}
