/*
 * Shows the pre-game item screen, and its mode decides which buttons appear and where the game
 * starts. CMission_Match prepares it with Mission_idx, and other screens prepare it with SetMode.
 * A start click disables the start button, records which button was pressed and runs
 * GetMemoryInfoCallback. That method looks up the larva cost for the mode, logs it, and sends the
 * item slot change, whose reply calls StartPlay. OnStartPlay then sets the carrier state from
 * missionIdx, frees assets and loads the "loading" scene, or re-enables the button and shows an
 * alert. Leaving the screen clears the selected items and sends an empty slot change.
 */
using System;
using UnityEngine;
using SolteZo;

public class CMount_Item : CBaseScreen
{
	public enum MODE
	{
		SINGLE_START,
		SPECIAL_MATCH_START,
		DUEL_QUCIK_FRIEND,
		INVITED_START
	};
	
	/// <summary>
	/// Records which button began the start flow, so GetMemoryInfoCallback and OnChangeItemSlot can
	/// branch on it after the asynchronous reply.
	/// </summary>
	enum BTNCLICK {
		START,
		QUCIK_MATCHING,
		INVITE_FRIEND
	};
	
	public GameObject Btn_ItemBuy;
	
	public UIGrid		grid;
	public UIGrid		premiumGrid;
	
	UIScrollView		scrollView	= null;
	UIScrollView		premiumScrollView = null;
	
	public UILabel Item_Desc;
	public UISprite itemImg;
	public UILabel itemName;
	public UILabel Desc_Default;
	public GameObject Scroll;
	
	public bool				initialized = false;
	
	public GameObject Btn_QuickMatching;
	public GameObject Btn_Start;
	public GameObject Btn_WithFriends;
	
	bool Friend = false;
	int missionIdx;
	int missionType;
	private int   m_nSelItem;
	
	public static CMount_Item current;
	
	CMount_Item.MODE m_Mode;
	BTNCLICK	m_ButtonClicked;
	
	/// <summary>
	/// Zeroes missionIdx and missionType and resets the description and item image. Special-match
	/// mode skips refresh here because Mission_idx refreshes after it has stored the ids.
	/// </summary>
	public void SetMode(MODE mode)
	{
		m_Mode = mode;
		missionType = missionIdx = 0;
		Desc_Default.gameObject.SetActive(true);
		itemImg.gameObject.SetActive(false);
		if(initialized && mode != MODE.SPECIAL_MATCH_START) {
			refresh();
		}
	}
	
	/// <summary>
	/// Looks up the scroll views and grids by child path under "Window", then sets current and
	/// initialized. SetMode calls made before this skip refresh.
	/// </summary>
	public override void Init(bool hasBackKey)
	{
		base.Init(hasBackKey);
		
		CSolteZo.DebugLog("CMount_Item:Init(" + hasBackKey + ")");
		m_nSelItem = -1;
		
		scrollView = transform.Find("Window").Find("Scroll").GetComponent<UIScrollView>();
		grid = gameObject.transform.Find("Window").Find("Scroll").Find("Grid").GetComponent<UIGrid>();			
		premiumScrollView = transform.Find("Window/PremiumScroll").GetComponent<UIScrollView>();
		premiumGrid = transform.Find("Window/PremiumScroll/Grid").GetComponent<UIGrid>();
		current = this;
		initialized = true;
	}
	
	public void refresh()
	{
	}
	
	public override void OnShow ()
	{
		base.OnShow ();
		// Duel mode shows the quick-match and friend buttons and asks for a fresh friend list.
		// Every other mode shows Start and re-enables its collider, which onClick_Start disables.
		switch(m_Mode) {
			case MODE.DUEL_QUCIK_FRIEND:
				Btn_QuickMatching.SetActive(true);
				Btn_WithFriends.SetActive(true);
				Btn_Start.SetActive(false);
				CSolteZo.DebugLog("====== 친구 정보 갱신요청");
				BP2Net.Instance.LoadFriends(null);
				break;
			case MODE.SINGLE_START:
			case MODE.SPECIAL_MATCH_START:
			case MODE.INVITED_START:
			default:
				Btn_QuickMatching.SetActive(false);
				Btn_WithFriends.SetActive(false);
				Btn_Start.SetActive(true);
				Btn_Start.gameObject.GetComponent<BoxCollider>().enabled = true;
				break;
		}
	}
	
	
	public override void OnBackKeyReleased()
	{		
		// The back key hides the top popup first. With no popups open, it leaves the screen unless
		// the connecting indicator is showing.
		if(CPopupManager.Instance.popupCount() == 0) {
			if(!CConnectingIndicator.Instance.bShow) {
				OnClickBackToMain();
			}
		}
		else {
			if(CPopupManager.Instance.HideTop()) {
			}
		}
		base.OnBackKeyReleased();
	}

	
	/// <summary>
	/// SetMode must run before the two assignments, because it resets both ids to 0.
	/// </summary>
	public void Mission_idx(int missionIdx, int missionType)
	{		
		SetMode(MODE.SPECIAL_MATCH_START);		
		this.missionIdx = missionIdx;
		this.missionType = missionType;
		if(initialized) {
			refresh();
		}
	}
	
	/// <summary>
	/// Special-match mode returns to Mission_Match. Invited mode cancels the pending invitation
	/// before going to GameMode.
	/// </summary>
	public void OnClickBackToMain()
	{
		if(m_Mode == MODE.SPECIAL_MATCH_START) {
			((CSceneManager)CSolteZo.Instance.sceneManager).DoNextScreen("Mission_Match");			
		}
		else {
			if(m_Mode == MODE.INVITED_START) {
				BP2NetClient.Instance.removeOnNTFriendInviteCancel();
				BP2NetClient.Instance.ReqInviteCancel();
			}
			((CSceneManager)CSolteZo.Instance.sceneManager).DoNextScreen("GameMode");
		}
		// Clears the local item selection and sends the empty slot to the server, whatever the
		// target screen.
		BP2NetUser.Instance.currentItem.Clear();
		BP2Net.Instance.ChangeItemSlot(null);
	}
	
	public override void OnHide(CBaseScreen nextscreen)
	{
		CSolteZo.DebugLog("==== OnHide ");
		
		// When returning to Mission_Match, its tab is chosen by casting openState: 0 gives
		// COMMINGSOON, 1 gives OPEN and 2 gives CLOSE. The pending-page flags on both screens are
		// reset so neither jumps ahead.
		if(nextscreen.name.StartsWith("Mission_Match")) {
			((CMission_Match)nextscreen).Show((CMission_Match.TAB) (BP2Net.Instance.specialMatchInfo["openState"].AsInt));
			((CMission_Match)nextscreen).nextPageReady = false;
			CGameMode gm = (CGameMode) CSolteZo.Instance.sceneManager.GetScreen("GameMode");
			gm.nextPageReady = false;
			gm.Dual = false;
		}
		else if(nextscreen.name.StartsWith("GameMode")) {
			CGameMode gm = (CGameMode) nextscreen;
			gm.nextPageReady = false;
			gm.Dual = false;
			
		}
	}
	
	public void OnClickBoostItem()
	{
	}
	
	/// <summary>
	/// Linear search of the current item list. It returns false when the list is empty.
	/// </summary>
	bool checkSelectedBoostItem(int itemType)
	{
		bool isSelected = false;
		foreach(int type in BP2NetUser.Instance.currentItem)
		{
			if(type == itemType)
			{
				isSelected = true;
				break;
			}
		}
		
		return isSelected;
	}
	
	public void OnClickButtonItemBuy()
	{
	}
	
	public void OnBuyBoostItemCB(int itemType)
	{
	}
	
	public void onClick_Start()
	{	
		// The collider stays off to block repeated taps until OnStartPlay or OnShow enables it
		// again.
		Btn_Start.gameObject.GetComponent<BoxCollider>().enabled = false;
		m_ButtonClicked = BTNCLICK.START;
		GetMemoryInfoCallback( 1, 100, 100, 100); // 필요 라르바 체크.  기기 용량 체크는 최신게임에서 삭제됨
	}
	
	private void OnChangeItemSlot(int retCode)
	{
		CSolteZo.DebugLog(" OnChangeItemSlot : " + retCode);
		// Only a START click in special-match or single mode goes on to StartPlay. A quick-match
		// click or an invited start ends after the slot change.
		if(m_ButtonClicked == BTNCLICK.START) {
			
			if(m_Mode == MODE.SPECIAL_MATCH_START) {
				BP2Net.Instance.StartPlay(missionIdx, OnStartPlay);
			}
			else if(m_Mode == MODE.SINGLE_START) {
				// Single play is sent as a negative id: difficulty 0 gives -1, and difficulty
				// 2 gives -3.
				BP2Net.Instance.StartPlay((CCarrier.Instance.mapDifficulty + 1) * -1, OnStartPlay);
			}		
		}		
	}
	
	public void onClick_QuickMatching()
	{
		m_ButtonClicked = BTNCLICK.QUCIK_MATCHING;
		GetMemoryInfoCallback( 1, 100, 100, 100);
	}
	
	public void onClick_WithFriends()
	{
	}
	
	/// <summary>
	/// The arguments are not read. The larva cost is picked by button and mode, falls back to 0
	/// when nothing matches, and is only logged before the slot change is sent.
	/// </summary>
	void GetMemoryInfoCallback(int code, uint total, uint free, uint used)
	{
		int	 nLarvaCount = 0;
		if(m_ButtonClicked == BTNCLICK.START) {

			if(m_Mode == MODE.SPECIAL_MATCH_START) {
				nLarvaCount = BP2Net.Instance.baseData["static_larva"][0]["special"].AsInt;	
			}
			else if(m_Mode == MODE.SINGLE_START) {
				// Difficulties other than 0, 1 and 2 leave the cost at 0.
				switch(CCarrier.Instance.mapDifficulty) {
				case 0:
					nLarvaCount = BP2Net.Instance.baseData["static_larva"][0]["original"].AsInt;
					break;
				case 1:
					nLarvaCount = BP2Net.Instance.baseData["static_larva"][0]["maniac"].AsInt;
					break;
				case 2:
					nLarvaCount = BP2Net.Instance.baseData["static_larva"][0]["god"].AsInt;
					break;
				}
			}
			else if(m_Mode == MODE.INVITED_START) {// 초대받은 경우
				nLarvaCount = BP2Net.Instance.baseData["static_larva"][0]["versus"].AsInt;
			}
		} else if(m_ButtonClicked == BTNCLICK.QUCIK_MATCHING) {					
				nLarvaCount = BP2Net.Instance.baseData["static_larva"][0]["versus"].AsInt;		
		} else if(m_ButtonClicked == BTNCLICK.INVITE_FRIEND) {
				nLarvaCount = BP2Net.Instance.baseData["static_larva"][0]["versus"].AsInt;
		}
		
		CSolteZo.DebugLog("need larva : " + nLarvaCount + " my larva : " + BP2NetUser.Instance.larva );
		BP2Net.Instance.ChangeItemSlot(OnChangeItemSlot);
	}

	/// <summary>
	/// Unsubscribes itself, then branches on missionIdx rather than on m_Mode. Any positive id
	/// starts the special match, and anything else starts single play.
	/// </summary>
	public void RunStartPlay(CPopupManager.CPopupBase a)
	{
		a.OnHide -= RunStartPlay;

		if(missionIdx > 0) {			
			BP2Net.Instance.StartPlay(missionIdx, OnStartPlay);
		}
		else {
			// As in OnChangeItemSlot, this adds 1 first: difficulty 0 gives -1, 2 gives -3.
			BP2Net.Instance.StartPlay((CCarrier.Instance.mapDifficulty + 1) * -1, OnStartPlay);
		}
	}
	
	/// <summary>
	/// A retCode of 1 starts the game, -4 shows the not-enough-larva alert, and any other code
	/// shows a localized error. Every branch re-enables the start button.
	/// </summary>
	public void OnStartPlay(int retCode)
	{
		if(retCode == 1) {
			if(missionIdx > 0) {
				CCarrier.Instance.SetState(CCarrier.STATE.INGAME_SPECIAL_MATCH);
				CCarrier.Instance.specialMatchIdx = missionIdx;
				CCarrier.Instance.specialMatchType = missionType;
				// The ticket is decremented locally and never goes below 0.
				if(BP2NetUser.Instance.specialMatchTicket > 0) {
					BP2NetUser.Instance.specialMatchTicket--;
				}
			}
			else {
				CCarrier.Instance.specialMatchIdx = 0;
				CCarrier.Instance.SetState(CCarrier.STATE.INGAME_SINGLE_PLAY);
			}				
			// Popups, unused assets and garbage are cleared before the loading scene replaces this
			// one.
			CPopupManager.Instance.RemoveAll();
 			Resources.UnloadUnusedAssets();
			System.GC.Collect();
			
			// 스타트버튼 무한 터치 개선. 배틀씬까지 Btn_Start터치가 살아 있을 경우 발생!
			Btn_Start.gameObject.GetComponent<BoxCollider>().enabled = true;
			
			Application.LoadLevel("loading");
		}
		else if(retCode == -4) {
			Btn_Start.gameObject.GetComponent<BoxCollider>().enabled = true;
			CPopupManager.Instance.ShowAlert(Localization.Get("TITLE_NOTIFICATION"), Localization.Get("DP_LBL_NOTENOUGH_LARVA"));				
		}
		else {
			Btn_Start.gameObject.GetComponent<BoxCollider>().enabled = true;
			string str = BP2Net.Instance.getLocalizedErrorString((BP2Net.ERRORCODE)retCode);
			// With no localized text, the code is appended to the general failure message. For
			// example, -7 gives "<general fail> (-7)".
			if(str == null) str = string.Format("{0} ({1})", Localization.Get("STR_ERROR_GENERAL_FAIL"), retCode);
			CPopupManager.Instance.ShowAlert("실행 불가", str);
		}
	}
}	
