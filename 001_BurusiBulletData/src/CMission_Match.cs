/*
 * Shows the special match screen: its title, banner image, countdown, ticket count, group number
 * and the player's rank, all read from the list entry at latestListIdx in
 * BP2Net.Instance.specialMatchInfo. Show(TAB) must be called before the screen is used, because it
 * fills the labels, sizes the banner widget, stores groupMaxUserCount and sets current. In the
 * OPEN tab it asks the server for rankings, and onSpecialMatchRanking fills the rank labels when
 * they arrive. The button handlers record a target in nextPageReady and m_nNextMode, and
 * OnClickBackToMain reads them to choose the ranking list, the item screen or the game mode
 * screen. Joining the match without a ticket leads through a purchase alert, OnSuccessSpecialAlert
 * and onBuySpecialMatchTicket back into the same success path.
 */
using System.Collections;
using UnityEngine;
using SolteZo;

public class CMission_Match : CBaseScreen
{	
	/// <summary>
	/// Values are 0, 1 and 2 in declared order. CMount_Item casts specialMatchInfo openState
	/// straight to this enum, and TimeCheck uses openState 0 and 1 for the same two states, so the
	/// order must stay as it is.
	/// </summary>
	public enum TAB
	{
		COMMINGSOON,
		OPEN,
		CLOSE
		
	};
	
	public GameObject m_goBlackFadeIn;
	public GameObject m_goMainMenu;
	public GameObject Mount_Item;
	GameObject	 m_goRanking;
	public GameObject Open;
	public UITexture m_texContents;
	public UILabel MainTitle;
	public UILabel _Time; 
	public UILabel MyRank;
	public UILabel HighRank;
	/// <summary>
	/// Cached rank-percent text from the last ranking reply. Show copies it back into HighRank
	/// before a new reply arrives.
	/// </summary>
	string H_Rank;
	public UILabel Ticket_Count;
	public UILabel Group_No;
	public GameObject m_btnRewardCheck;
	
	System.DateTime m_ResetTime;
	System.DateTime m_NowTime;
	System.TimeSpan m_Time;
	
	/// <summary>
	/// These two fields are set by the click handlers and read by OnClickBackToMain. Mode 1 leads
	/// to the ranking list and mode 2 to the item screen. When nextPageReady is false, the game
	/// mode screen opens.
	/// </summary>
	public bool nextPageReady;
	int	 m_nNextMode;
	/// <summary>
	/// Set by Show and cleared only when the screen hides to a screen whose name starts with
	/// Ranking.
	/// </summary>
	public static CMission_Match current = null;
	/// <summary>
	/// Raw string from cfg_groupMaxUserCount, stored by Show and later parsed by onClick_Group.
	/// </summary>
	string groupMaxUserCount;
	public override void Init(bool hasBackKey)
	{
		base.Init(hasBackKey);
		
		CSolteZo.DebugLog("CIntroScreen:Init(" + hasBackKey + ")");
	}

	public override void Update()
	{
		base.Update();
		
		// The back key hides the top popup first. With no popups open, it leaves the screen,
		// unless the connecting indicator is showing.
		if(Input.GetKeyUp(KeyCode.Escape)) {
			
			if(CPopupManager.Instance.popupCount() == 0) {
				if(!CConnectingIndicator.Instance.bShow) {
					OnClickBackToMain();
				}
			}
			else {
				if(CPopupManager.Instance.HideTop()) {
				}
			}
		}
		
		// The frame counter reaches 59 and is reset to 0, so TimeCheck runs once every 59 frames
		// while the countdown label is visible.
		num++;
		
		if(num % 60 == 59) {
			num = 0;			
			if(_Time.gameObject.activeSelf) {
				TimeCheck();
			}
		}
		
		// The ticket label is refreshed every frame while no popup is open, so a purchase made
		// from the alert shows up once that alert closes.
		if(CPopupManager.Instance.popupCount() == 0) {

			
			if(Ticket_Count.gameObject.activeSelf) {
				Ticket_Count.text = BP2NetUser.Instance.specialMatchTicket.ToString();
			}
		}
	}
	
	/// <summary>
	/// Runs as a coroutine on CSolteZo.Instance. On success it replaces the banner texture. On
	/// failure it retries once with the plain cfg_url, without the language suffix.
	/// </summary>
	IEnumerator LoadImageFromUrl(string url){
		WWW www = new WWW(url);
		yield return www;
		
		if(string.IsNullOrEmpty(www.error)){
			if(m_texContents.mainTexture != null) {
				m_texContents.mainTexture = null;
			}
							
			// The texture is allocated at the widget's current width and height, which Show sets
			// for the chosen tab before it starts this coroutine.
			var tex = new Texture2D(m_texContents.width, m_texContents.height, TextureFormat.ARGB32, false);
			www.LoadImageIntoTexture(tex);
			m_texContents.mainTexture = tex;				 	
		}
		else {
			CSolteZo.DebugLog("CMission_Match::LoadImageFromUrl(" + url + ") : " + www.error);			
			
			// If the plain cfg_url itself fails, the url matches and the retry is skipped, so the
			// recursion stops after one fallback.
			if((string)url != (string)BP2Net.Instance.specialMatchInfo["list"][BP2Net.Instance.specialMatchInfo["latestListIdx"].AsInt]["cfg_url"]) {
				yield return CSolteZo.Instance.StartCoroutine(LoadImageFromUrl((string)BP2Net.Instance.specialMatchInfo["list"][BP2Net.Instance.specialMatchInfo["latestListIdx"].AsInt]["cfg_url"]));
			}
		}
		
		www.Dispose();
		www = null;
	}
	
	public override void OnShow ()
	{
		base.OnShow ();
 	}
	
	/// <summary>
	/// The tab decides which widgets are visible and how tall the banner is. Only OPEN searches the
	/// history and requests rankings.
	/// </summary>
	public void	Show(TAB t )
	{
		MainTitle.text = (string)BP2Net.Instance.specialMatchInfo["list"][BP2Net.Instance.specialMatchInfo["latestListIdx"].AsInt]["title" + BP2NetUser.Instance.LanguagePostfix];
		HighRank.text = H_Rank;
		Ticket_Count.text = BP2NetUser.Instance.specialMatchTicket.ToString();
		if( Ticket_Count.gameObject.activeSelf  ) {
			Ticket_Count.text = BP2NetUser.Instance.specialMatchTicket.ToString();
		}
		
		if(HighRank.gameObject.activeSelf) {
			HighRank.text = H_Rank;
		}
		groupMaxUserCount = (string)BP2Net.Instance.specialMatchInfo["list"][BP2Net.Instance.specialMatchInfo["latestListIdx"].AsInt]["cfg_groupMaxUserCount"];
		CSolteZo.DebugLog(" groupMaxUserCount : " + groupMaxUserCount);
		current = this;
		CSolteZo.DebugLog("" + t);
		
		// If the list or its latest entry is null, the title is cleared instead of showing stale
		// text.
		if(BP2Net.Instance.specialMatchInfo["list"] != null && BP2Net.Instance.specialMatchInfo["list"][BP2Net.Instance.specialMatchInfo["latestListIdx"].AsInt] != null) {
			MainTitle.text = (string)BP2Net.Instance.specialMatchInfo["list"][BP2Net.Instance.specialMatchInfo["latestListIdx"].AsInt]["title" + BP2NetUser.Instance.LanguagePostfix];
		}
		else {
			MainTitle.text = string.Empty;		
		}
		
		
		if(t == TAB.COMMINGSOON) {
			Open.SetActive(false);
			m_btnRewardCheck.SetActive(true);
			_Time.gameObject.SetActive(true);
		 	m_texContents.width = 612;
		 	m_texContents.height = 478;
		}
		else if(t == TAB.OPEN) {
		 	m_texContents.width = 612;
		 	m_texContents.height = 378;
			Open.SetActive(true);		
			m_btnRewardCheck.SetActive(false);
			
			_Time.gameObject.SetActive(true);
			
			// Stays -1 unless a history entry has the same missionMatchIdx as the latest list
			// entry's idx. In that case it holds that idx and is passed to SpecialMatchRanking.
			int nRecordIdx = -1;
			if( BP2Net.Instance.specialMatchInfo["history"] != null ) {
				foreach(SimpleJSON.JSONNode node in BP2Net.Instance.specialMatchInfo["history"].AsArray) {
					if(node["missionMatchIdx"].AsInt == BP2Net.Instance.specialMatchInfo["list"][BP2Net.Instance.specialMatchInfo["latestListIdx"].AsInt]["idx"].AsInt) {
						nRecordIdx = node["missionMatchIdx"].AsInt;					
						// A negative group number is shown as "1".
						if(node["missionMatchGroupNumber"].AsInt >= 0) {
							Group_No.text = (string)node["missionMatchGroupNumber"];
						}
						else {
							Group_No.text = "1";
						}
						break;
					}
				}
			}
			
			CSolteZo.DebugLog(" nRecordIdx ==== : " + nRecordIdx);
			// With no record, the group shows "---", which onClick_Group checks for. MyRank is
			// centred at x 0, and onSpecialMatchRanking later moves it back to the right.
			if(nRecordIdx == -1) {
				Group_No.text  = "---";				
				MyRank.text = Localization.Get("LBL_MATCH_NODATA");
				HighRank.gameObject.SetActive(false);
				MyRank.pivot = UIWidget.Pivot.Center;
				Vector3 vPos = MyRank.transform.localPosition;
				MyRank.transform.localPosition = new Vector3(0, 0, vPos.z);
			}
			else {
				// 랭킹정보 요청
				CSolteZo.DebugLog("====ranking request ????");
				BP2Net.Instance.SpecialMatchRanking(nRecordIdx, onSpecialMatchRanking);
			}
		}
		else if(t == TAB.CLOSE) {
			m_texContents.width = 612;
		 	m_texContents.height = 478;
			Open.SetActive(false);
			m_btnRewardCheck.SetActive(true);
			_Time.gameObject.SetActive(false);			
		}
		
		if(!string.IsNullOrEmpty((string)BP2Net.Instance.specialMatchInfo["list"][BP2Net.Instance.specialMatchInfo["latestListIdx"].AsInt]["cfg_url"])) {
			// 언어별
			string url = (string)BP2Net.Instance.specialMatchInfo["list"][BP2Net.Instance.specialMatchInfo["latestListIdx"].AsInt]["cfg_url"];
			// Inserts "_" and the upper-cased language postfix before the last four characters.
			// For example, "banner.png" with postfix "en" becomes "banner_EN.png".
			url = url.Substring(0, url.Length - 4) + "_" + BP2NetUser.Instance.LanguagePostfix.ToUpper() + url.Substring(url.Length - 4);
			CSolteZo.Instance.StartCoroutine(LoadImageFromUrl(url));
		}
	}

	
	/// <summary>
	/// A retCode of 1 fills both rank labels and moves MyRank to a right pivot at (110, -20). Any
	/// other retCode leaves the labels unchanged.
	/// </summary>
	void onSpecialMatchRanking(int retCode, int matchIdx, int group, SimpleJSON.JSONArray ranking, SimpleJSON.JSONNode myRank)
	{
		if(retCode == 1) {
			MyRank.text = string.Format(Localization.Get("SM_MATCH_RANK"), myRank["rank"].AsInt);
			HighRank.gameObject.SetActive(true);
			H_Rank = string.Format(Localization.Get("SM_RANK_PERCENT"), myRank["rankPercent"].AsInt);
			HighRank.text = H_Rank;
			MyRank.pivot = UIWidget.Pivot.Right;
			Vector3 vPos = MyRank.transform.localPosition;
			MyRank.transform.localPosition = new Vector3(110, -20, vPos.z);
			CSolteZo.DebugLog("CMission_Match::Show(TAB) : " + CCarrier.Instance.State() );
			// The result popup appears only when the carrier is in UI_RESULT_SPECIAL_MATCH. The
			// state is reset to DEFAULT first, so a later ranking reply does not show the popup
			// again.
			if(CCarrier.Instance.State() == CCarrier.STATE.UI_RESULT_SPECIAL_MATCH ) {
				CCarrier.Instance.SetState(CCarrier.STATE.DEFAULT);
				CSpecial_Result procResult = new CSpecial_Result();
				procResult.onSpecialMatchRanking(matchIdx, group, ranking, myRank);
				procResult.OnHide += onHideSpecialResult;
				procResult.Show();
			}
		}
	}
	
	void onHideSpecialResult(CPopupManager.CPopupBase p)
	{
		p.OnHide -= onHideSpecialResult;
	}
	
	/// <summary>
	/// Leaves through OnClickBackToMain with mode 1, which opens RankingList.
	/// </summary>
	public void onClick_Ranking()
	{
		nextPageReady = true;
		m_nNextMode = 1;
		OnClickBackToMain();
	}
	
	public void onClick_RankReward()
	{
		CSpecial_Reward RwProc = new CSpecial_Reward();
		RwProc.Show(BP2Net.Instance.specialMatchInfo["list"][BP2Net.Instance.specialMatchInfo["latestListIdx"].AsInt]["idx"].AsInt);
	}
	
	public void onClick_Match()
	{
		BP2Net.Instance.JoinSpecialMatch(onJoinSpecialMatch);
	}
	
	/// <summary>
	/// A retCode of 1 opens the item screen as mode 2. onBuySpecialMatchTicket also calls this
	/// method with 1 after a purchase.
	/// </summary>
	void onJoinSpecialMatch(int retCode)
	{
		if(retCode == 1) {
			nextPageReady = true;
			m_nNextMode = 2;
			OnClickBackToMain();
		}
		else if(retCode == -62) {
			CAlert popup = new CAlert();
			popup.SetButtonType(CAlert.BTN_TYPE.BTN_TYPE_BUY, "icon_jewel", 3);
			popup.setExtra("type", 3);
			popup.setExtra("amount", 3);			
			popup.OnSuccess += OnSuccessSpecialAlert;			
			popup.Show(Localization.Get("TITLE_NOTIFICATION"), string.Format(Localization.Get("LBL_BUY_TICKET_ENTER"),Localization.Get("STORE_LBL_SPECIALMATCH")));	
			popup = null;
		}
	}
		
	
	
	/// <summary>
	/// Unsubscribes first, so the handler runs once per alert. The ticket is bought only when
	/// checkEnoughAsset passes, and the reply goes to onBuySpecialMatchTicket.
	/// </summary>
	public void OnSuccessSpecialAlert(CAlert popup)
	{
		popup.OnSuccess -= OnSuccessSpecialAlert;				
		CSolteZo.DebugLog("성공 콜백");
		int buytype = (int)popup.getExtra("type");
		int amount = (int)popup.getExtra("amount");
		// buytype == 2; 골드
		// buytype == 3; 쥬얼
		if(buytype == 3) {
			// 유료시
			if(CBuyManager.Instance.checkEnoughAsset(CBuyManager.BUYTYPE.JEWEL, amount)) {
				// 주얼 차감
				BP2Net.Instance.buySpecialMatchTicket(onBuySpecialMatchTicket);
			}
		}
		else if(buytype == 2) {
			// 비무료시
			if(CBuyManager.Instance.checkEnoughAsset(CBuyManager.BUYTYPE.GOLD, amount)) {
				// 골드 차감
				BP2Net.Instance.buySpecialMatchTicket(onBuySpecialMatchTicket);
			}
		}		
	}	
	
	/// <summary>
	/// A successful purchase goes straight to the join-success path without calling
	/// JoinSpecialMatch again. Any other code is shown as a BP2Net.ERRORCODE alert.
	/// </summary>
	void onBuySpecialMatchTicket(int retCode)
	{
		if(retCode == 1) {
			onJoinSpecialMatch(1);
		}
		else {
			CPopupManager.Instance.ShowAlert( (BP2Net.ERRORCODE)retCode);
		}
	}
	
	public void onClick_Group()
	{
		CAlert popup = new CAlert();
		
		// Convert.ToInt32 returns 0 for a null string, so if Show has not run yet, the
		// SM_ALERT_DESC_2 branch is taken.
		if(System.Convert.ToInt32(groupMaxUserCount) > 0) {
			popup.Show(Localization.Get("TITLE_NOTIFICATION"), string.Format(Localization.Get("SM_ALERT_DESC"), groupMaxUserCount, Group_No.text));	
		}
		else {
			CSolteZo.DebugLog("Group_No.text : " + Group_No.text);
			if(Group_No.text.CompareTo("---") == 0) {
				popup.Show(Localization.Get("TITLE_NOTIFICATION"), string.Format(Localization.Get("SM_ALERT_DESC_2"), Group_No.text));	
			}
			else {
				popup.Show(Localization.Get("TITLE_NOTIFICATION"), string.Format(Localization.Get("SM_ALERT_DESC_2"), "1"));	
			}
		}
		
	}
	
	public void onClick_RewardCheck()
	{
		CSpecial_Reward RwProc = new CSpecial_Reward();
		RwProc.Show(BP2Net.Instance.specialMatchInfo["list"][BP2Net.Instance.specialMatchInfo["latestListIdx"].AsInt]["idx"].AsInt);
	}
	
	/// <summary>
	/// Resets the frame counter and picks the next screen from nextPageReady and m_nNextMode.
	/// </summary>
	public void OnClickBackToMain()
	{
		if(Ticket_Count.gameObject.activeSelf) {
			Ticket_Count.text = BP2NetUser.Instance.specialMatchTicket.ToString();
		}
		num = 0;
		if(nextPageReady == true) {
			
			if(m_nNextMode == 1) {
				//랭킹 페이지전환
				((CSceneManager)CSolteZo.Instance.sceneManager).DoNextScreen("RankingList");
			}
			else if(m_nNextMode == 2) {
				// The item screen is set to special-match mode before it is shown. actionType
				// comes from the static_tbl_missionMatch row at missionKindIdx - 1, so
				// missionKindIdx 1 reads row 0.
				CMount_Item itemScreen = (CMount_Item)((CSceneManager)CSolteZo.Instance.sceneManager).GetScreen("Mount_Item");
				itemScreen.Mission_idx(BP2Net.Instance.specialMatchInfo["list"][BP2Net.Instance.specialMatchInfo["latestListIdx"].AsInt]["idx"].AsInt
										, BP2Net.Instance.baseData["static_tbl_missionMatch"][BP2Net.Instance.specialMatchInfo["list"][BP2Net.Instance.specialMatchInfo["latestListIdx"].AsInt]["missionKindIdx"].AsInt - 1]["actionType"].AsInt
										);
				((CSceneManager)CSolteZo.Instance.sceneManager).DoNextScreen("Mount_Item");
			}
		}
		else {
			((CSceneManager)CSolteZo.Instance.sceneManager).DoNextScreen("GameMode");
		}
	}
	
	
 	public override void OnHide(CBaseScreen nextscreen)
	{
		CSolteZo.DebugLog("CMission_Match::OnHide(" + nextscreen + ")");
		
		base.OnHide(nextscreen);
		// The flags and current are cleared only when going to a Ranking screen. For other
		// targets, CMount_Item.OnHide resets nextPageReady when it returns here.
		if(nextscreen.name.StartsWith("Ranking")) {
			m_nNextMode = 0;
			nextPageReady = false;
			nextscreen.gameObject.SetActive(true);
			current = null;
		}
	}
	
 	/// <summary>
 	/// openState 0 counts down restTimeSecond and openState 1 counts down restEndTimeSecond. Any
 	/// other state returns early and leaves the label as it was.
 	/// </summary>
 	void TimeCheck()
	{
		
		if( BP2Net.Instance.specialMatchInfo["openState"].AsInt == 0 ) {
			// before open
			m_Time = System.TimeSpan.FromSeconds(BP2Net.Instance.specialMatchInfo["list"][BP2Net.Instance.specialMatchInfo["latestListIdx"].AsInt]["restTimeSecond"].AsInt );
		}
		else if ( BP2Net.Instance.specialMatchInfo["openState"].AsInt == 1 ) {
			m_Time = System.TimeSpan.FromSeconds(BP2Net.Instance.specialMatchInfo["list"][BP2Net.Instance.specialMatchInfo["latestListIdx"].AsInt]["restEndTimeSecond"].AsInt );						
		}
		else {
			return;
		}
		
		// Seconds are dropped from the display. For example, 90061 seconds shows as "1Day 01:01".
		_Time.text = string.Format("{0}Day {1:D2}:{2:D2}", m_Time.Days, m_Time.Hours, m_Time.Minutes);				
	}
	

	/// <summary>
	/// Frame counter shared by Update and OnClickBackToMain.
	/// </summary>
	int num = 0 ;
}
