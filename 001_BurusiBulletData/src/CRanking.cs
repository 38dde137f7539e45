/*
 * Displays a ranking list and the player's own rank, both read from SimpleJSON nodes on
 * BP2NetTelvirix. initialize fills the player's panel and the world list. The two tab handlers
 * destroy every row and rebuild it from jRankAll or jRankNation. AddScrollItem turns one RANKER
 * into a grid row. Ranks 1 to 3 are shown as a "rank_N" sprite, and any other rank as a number
 * label.
 */
using UnityEngine;
using SolteZo;
using System.Collections.Generic;
using System;
using SimpleJSON;

/// <summary>
/// Leaderboard screen with a world tab and a country tab; both read data already fetched into
/// BP2NetTelvirix.jRankAll and jRankNation, so nothing is requested here.
/// </summary>
public class CRanking : CBaseScreen
{
	/// <summary>
	/// These public fields are reassigned by name lookups in initialize, so values set in the
	/// inspector are replaced.
	/// </summary>
	public GameObject m_tapWorldRank;
	public GameObject m_tapLocalRank;
	public GameObject m_layoutLocalRank;
	public GameObject m_panelWindow;
	public GameObject m_panelMyRank;
	public List<RANKER> TotalRank = new List<RANKER>();

	UIScrollView	m_ScrollView;	// 스크롤 뷰
	UIGrid			m_Grid;			// 그리드

	int				m_nSelectIndex;
	int				m_nCurrentIndex;

	int				m_nReqMatchIndex;
	int				m_nCurMatchIndex;
	int				m_nReqGroupIndex;
	int				m_nCurGroupIndex;

	/// <summary>
	/// Set by Init (and by initialize if still null), so the most recent CRanking to run Init is
	/// the one returned.
	/// </summary>
	static CRanking _instance;
	public static CRanking	Instance {
		get
		{
			return _instance;
		}
		set
		{
			_instance = value;
		}
	}

	/// <summary>
	/// One row of the list. rankNum is the row's 1-based position in ranklist, not a value from the
	/// JSON. contryCode defaults to "KR" until the loader overwrites it.
	/// </summary>
	public class RANKER
	{
		public int rankNum;
		public string nickname;
		public int score;
		public string contryCode;
		public RANKER()
		{
			contryCode = "KR";
		}
	}

	/// <summary>
	/// Instance is assigned before initialize, so anything initialize triggers can already reach
	/// CRanking.Instance.
	/// </summary>
	public override void Init( bool hasBackKey )
	{
		base.Init( hasBackKey );
		CSolteZo.DebugLog("Init(" + hasBackKey + ")");

		Instance = this;
		initialize();
	}
	
	/// <summary>
	/// With no popups open, the back key leaves this screen; otherwise it hides only the top popup.
	/// base.OnBackKeyReleased runs in both cases.
	/// </summary>
	public override void OnBackKeyReleased()
	{
		if(CPopupManager.Instance.popupCount() == 0)
		{
			OnClickBtnClose();
		}
		else
		{
			if(CPopupManager.Instance.HideTop())
			{
				
			}
		}
		
		base.OnBackKeyReleased();
	}

	void OnDestroy()
	{
	}

	/// <summary>
	/// Must run after jRankAll is filled, since both the "my rank" panel and the world rows read it
	/// here.
	/// </summary>
	void initialize()
	{
		if (_instance == null)
		{
			Instance = this;
		}
		m_nSelectIndex	= -1;
		m_nCurrentIndex	= -1;
		GameObject go = transform.Find ("1_TopLayout").gameObject;
		m_tapWorldRank = go.transform.Find ("BtnWorldRank").gameObject;
		m_tapLocalRank = go.transform.Find ("BtnLocalRank").gameObject;
		m_layoutLocalRank = transform.Find ("3_LocalRankTopLayout").gameObject;
		m_panelWindow = transform.Find ("Window").gameObject;
		m_panelMyRank = m_panelWindow.transform.Find ("MyRankPanel").gameObject;
		m_panelMyRank.transform.Find ("FlagBox").Find ("Flag").GetComponent<UISprite>().spriteName = BP2NetUser.Instance.strCountryCode;
		m_panelMyRank.transform.Find ("UserNick").GetComponent<UILabel> ().text = BP2NetUser.Instance.nickName;
		// "{0:#,###0}" groups thousands and keeps a single zero for 0: 1234567 becomes "1,234,567"
		// under a comma-grouping culture.
		m_panelMyRank.transform.Find ("UserExp").GetComponent<UILabel> ().text = string.Format ("{0:#,###0}", BP2NetUser.Instance.currentBestScore);
		int myRank = BP2NetTelvirix.Instance.jRankAll ["myrank"].AsInt;
		// For example, myrank 2 sets the sprite to "rank_2" and hides the label, while myrank 15
		// hides the sprite and shows "15".
		if(myRank > 3)
		{
			m_panelMyRank.transform.Find ("Rank_Box").Find ("Sprite").gameObject.SetActive (false);
			m_panelMyRank.transform.Find ("Rank_Box").Find ("Rank").GetComponent<UILabel>().text = myRank.ToString ();
		}
		else
		{
			m_panelMyRank.transform.Find ("Rank_Box").Find ("Sprite").GetComponent<UISprite> ().spriteName = "rank_" + myRank.ToString ();
			m_panelMyRank.transform.Find ("Rank_Box").Find ("Rank").gameObject.SetActive (false);
		}

		m_ScrollView	= m_panelWindow.transform.Find("Scroll View").GetComponent<UIScrollView>();
		m_Grid			= m_panelWindow.transform.Find("Scroll View/Grid").GetComponent<UIGrid>();

		JSONArray ranklist = BP2NetTelvirix.Instance.jRankAll ["ranklist"].AsArray;
		for (int i = 0; i < ranklist.Count; i++) {
			RANKER ranker = new RANKER ();
			ranker.nickname = (string)ranklist [i] ["name"];
			ranker.score = ranklist [i] ["score"].AsInt;
			// The rank comes from array order: the first entry in ranklist becomes rank 1.
			ranker.rankNum = i + 1;
			ranker.contryCode = (string)ranklist[i]["nation"];
			AddScrollItem (ranker);
			ranker = null;
		}
		// Asks UIGrid to lay out all added rows on its next update instead of once per row.
		m_Grid.repositionNow = true;
	}

	public void OnClickTappedWorldRank()
	{
		int myRank = BP2NetTelvirix.Instance.jRankAll ["myrank"].AsInt;
		// Both the sprite and the label are set active explicitly, because the previous tab may
		// have hidden either one.
		if(myRank > 3)
		{
			m_panelMyRank.transform.Find ("Rank_Box").Find ("Sprite").gameObject.SetActive (false);
			m_panelMyRank.transform.Find ("Rank_Box").Find ("Rank").gameObject.SetActive (true);
			m_panelMyRank.transform.Find ("Rank_Box").Find ("Rank").GetComponent<UILabel>().text = myRank.ToString ();
		}
		else
		{
			m_panelMyRank.transform.Find ("Rank_Box").Find ("Sprite").gameObject.SetActive (true);
			m_panelMyRank.transform.Find ("Rank_Box").Find ("Sprite").GetComponent<UISprite> ().spriteName = "rank_" + myRank.ToString ();
			m_panelMyRank.transform.Find ("Rank_Box").Find ("Rank").gameObject.SetActive (false);
		}

		GameObject obj;
		// The old rows are destroyed immediately, from the last child down, so none of them are
		// still children when the new ones are added and the grid lays them out.
		for (int i = m_Grid.transform.childCount - 1; i >= 0; i--) 
		{
			obj = m_Grid.transform.GetChild (i).gameObject;
			DestroyImmediate (obj);
		}

		JSONArray ranklist = BP2NetTelvirix.Instance.jRankAll ["ranklist"].AsArray;
		for (int i = 0; i < ranklist.Count; i++) {
			RANKER ranker = new RANKER ();
			ranker.nickname = (string)ranklist[i]["name"];
			ranker.score = ranklist [i] ["score"].AsInt;
			ranker.rankNum = i + 1;
			ranker.contryCode = (string)ranklist[i]["nation"];
			AddScrollItem (ranker);
			ranker = null;
		}
		m_Grid.repositionNow = true;
	}

	public void OnClickTappedLocalRank()
	{
		// Uses the nation ranking's own myrank, so the player's panel can show a different rank on
		// each tab.
		int myRank = BP2NetTelvirix.Instance.jRankNation ["myrank"].AsInt;
		if(myRank > 3)
		{
			m_panelMyRank.transform.Find ("Rank_Box").Find ("Sprite").gameObject.SetActive (false);
			m_panelMyRank.transform.Find ("Rank_Box").Find ("Rank").gameObject.SetActive (true);
			m_panelMyRank.transform.Find ("Rank_Box").Find ("Rank").GetComponent<UILabel>().text = myRank.ToString ();
		}
		else
		{
			m_panelMyRank.transform.Find ("Rank_Box").Find ("Sprite").gameObject.SetActive (true);
			m_panelMyRank.transform.Find ("Rank_Box").Find ("Sprite").GetComponent<UISprite> ().spriteName = "rank_" + myRank.ToString ();
			m_panelMyRank.transform.Find ("Rank_Box").Find ("Rank").gameObject.SetActive (false);
		}
		
		GameObject obj;
		for (int i = m_Grid.transform.childCount - 1; i >= 0; i--) 
		{
			obj = m_Grid.transform.GetChild (i).gameObject;
			DestroyImmediate (obj);
		}
		
		JSONArray ranklist = BP2NetTelvirix.Instance.jRankNation ["ranklist"].AsArray;
		for (int i = 0; i < ranklist.Count; i++) {
			RANKER ranker = new RANKER ();
			ranker.nickname = (string)ranklist[i]["name"];
			ranker.score = ranklist [i] ["score"].AsInt;
			ranker.rankNum = i + 1;
			// Every country-tab row shows the player's own flag instead of a per-entry nation
			// field.
			ranker.contryCode = BP2NetUser.Instance.strCountryCode;
			AddScrollItem (ranker);
			ranker = null;
		}
		m_Grid.repositionNow = true;
	}

	public void OnClickBtnClose()
	{
		(CSolteZo.Instance.sceneManager as CSceneManager).DoPrevScreen ();
	}

	public void OnClickGroupInfo()
	{

	}

	/// <summary>
	/// Builds one row from the RankListItem prefab. It fills nickname, flag, rank badge and score
	/// the same way as the player's panel, then sets the scale after AddChild so the row sits under
	/// the grid at unit scale.
	/// </summary>
	private void AddScrollItem(RANKER rank)
	{
		GameObject obj = (GameObject)Instantiate (Resources.Load ("BP2UI/Prefabs/RankListItem")) as GameObject;
		obj.SetActive (true);
		obj.GetComponent<RankData>().rankNum = rank.rankNum;
		obj.transform.Find ("UserNick").GetComponent<UILabel> ().text = rank.nickname;
		CSolteZo.DebugLog("====국가코드 : " + rank.contryCode);
		obj.transform.Find ("FlagBox").Find ("Flag").GetComponent<UISprite>().spriteName = rank.contryCode;
		if(rank.rankNum > 3)
		{
			obj.transform.Find ("Rank_Box").Find ("Sprite").gameObject.SetActive (false);
			obj.transform.Find ("Rank_Box").Find ("Rank").GetComponent<UILabel>().text = rank.rankNum.ToString ();
		}
		else
		{
			obj.transform.Find ("Rank_Box").Find ("Sprite").GetComponent<UISprite> ().spriteName = "rank_" + rank.rankNum.ToString ();
			obj.transform.Find ("Rank_Box").Find ("Rank").gameObject.SetActive (false);
		}
		obj.transform.Find ("UserExp").gameObject.GetComponent<UILabel> ().text = string.Format ("{0:#,###0}", rank.score);
		m_Grid.AddChild(obj.transform);

		obj.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Resets the index fields on every hide. When the next screen's name starts with
	/// "Mission_Match", it is cast to CMission_Match and shown on the tab given by the integer
	/// "openState" in specialMatchInfo.
	/// </summary>
	public override void OnHide (CBaseScreen nextscreen)
	{
		base.OnHide (nextscreen);
		
		m_nSelectIndex	= -1;
		m_nCurrentIndex	= -1;



		if (nextscreen.name.StartsWith ("Mission_Match")) {
			((CMission_Match)nextscreen).Show ((CMission_Match.TAB)BP2Net.Instance.specialMatchInfo["openState"].AsInt);
		}

	}
}
