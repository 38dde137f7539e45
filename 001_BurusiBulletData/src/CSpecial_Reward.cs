/*
 * Drives the special-match reward popup. onInit caches the close button, timer, rank labels and
 * scroll view, which every later step writes to. Show(idx) fires an asynchronous ranking request
 * whose reply goes to onSpecialMatchRanking. It then finds the match's entry in BP2Net's
 * special-match list and builds the scroll rows: first the rank rewards, then a header, then the
 * percent rewards. getItemName and getItemInfo turn each reward's item type, index and count into
 * name and icon pairs. While the popup is up, OnUpdate calls TimeCheck every 29 frames to rewrite
 * the remaining-time label from the cached match entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SolteZo;

public class CSpecial_Reward : CPopupManager.CPopupBase
{
	private 	DateTime                m_ResetTime;
	private 	DateTime                m_NowTime;
	/// <summary>
	/// TimeCheck fills this remaining time from the match's second counts and formats it into the
	/// timer label.
	/// </summary>
	private 	TimeSpan                m_Time;

	private		UIScrollView			m_ScrollView;
	private 	UILabel 				m_lblTimer;
	private 	UILabel					m_lblRankPercent;
	private 	UILabel					m_lblRankReward;
	private 	GameObject				m_imgLine;

	/// <summary>
	/// The entry from specialMatchInfo["list"] whose idx equals the requested match. It stays null
	/// until Show finds it, and TimeCheck reads it on every timer tick.
	/// </summary>
	SimpleJSON.JSONNode				matchInfo;

	private		int						m_specialMatchIdx;

	/// <summary>
	/// A frame counter used by OnUpdate to throttle timer refreshes.
	/// </summary>
	private		int						num = 0;


	public CSpecial_Reward()
	{
		Init("BP2UI/Prefabs/Special_Reward");
	}

	protected override void onInit()
	{
		CSolteZo.DebugLog("====CSpecial_Reward");

		// -1 marks that no match has been chosen yet. Show replaces it with the requested index.
		m_specialMatchIdx = -1;

		CSolteZo.FindObject("BGPanel:Title:BtnClose", m_goWindow).GetComponent<UIButton>().AddOnClickOneshot(onClickBtnClose);

		// Timer Panel
		GameObject goTimerLayer = CSolteZo.FindObject("1_TimerLayer", m_goWindow);
		m_lblTimer = CSolteZo.FindObject("LblTimer", goTimerLayer).GetComponent<UILabel>();

		// rank panel
		GameObject goRankLayer = CSolteZo.FindObject("2_RankLayer", m_goWindow);
		m_lblRankPercent = CSolteZo.FindObject("LblPercent", goRankLayer).GetComponent<UILabel>();
		m_lblRankReward = CSolteZo.FindObject("LblReward", goRankLayer).GetComponent<UILabel>();
		m_imgLine = CSolteZo.FindObject("Line", goRankLayer);

		// Scroll panel
		GameObject goScrollLayer = CSolteZo.FindObject("3_ScrollLayer", m_goWindow);
		m_ScrollView = CSolteZo.FindObject("Scroll View", goScrollLayer).GetComponent<UIScrollView>();

		base.onInit();
	}

	public void Show(int specialMatchIdx )
	{
		// The ranking request goes out before the local lookups. So even if Show returns early
		// below, the callback can still fill the rank labels.
		m_specialMatchIdx = specialMatchIdx;

		// reset
		matchInfo = null;

		// pick match info
		BP2Net.Instance.SpecialMatchRanking(m_specialMatchIdx, this.onSpecialMatchRanking);

		// With no match list, the method returns before building rows and before calling Show(),
		// so the popup is not displayed.
		if(	  BP2Net.Instance.specialMatchInfo["list"] == null 
			|| BP2Net.Instance.specialMatchInfo["list"].AsArray.Count == 0 ) {
			CSolteZo.DebugLog("error, match list info not found ...");
			return;
		}

		// A linear scan where the first entry whose idx matches wins.
		foreach( SimpleJSON.JSONNode node in BP2Net.Instance.specialMatchInfo["list"].AsArray ) {
			if(node["idx"].AsInt == m_specialMatchIdx ) {
				matchInfo = node;
				break;
			}
		}

		if(matchInfo == null ) {
			CSolteZo.DebugLog("error : not found match info");
			return;
		}

		// Both reward strings hold entries separated by ',' and fields inside an entry separated
		// by '^'.
		char[] delimiterChars = { ',' };

		char[] parseChars = { '^' };

		// 순위별 보상
		string[] rankRewardSplit = ((string)matchInfo["rankRewardData"]).Split(delimiterChars);
		string[] rankRewardSplit2;
		// Rows sit in scroll-view local space, starting at y=170. Each rank row moves the cursor
		// 56 units down, so the third row lands at 170-112=58.
		float positionY = 170.0f;

		for (int i = 0; i < rankRewardSplit.Length; i++) {

			// Field 0 fills the row's rank text. Fields 2, 3 and 4 are passed on as item type,
			// item index and count. Convert.ToInt32 throws on non-numeric text, and fewer than
			// five fields throws an index error.
			rankRewardSplit2= rankRewardSplit[i].Split(parseChars);

			// Each row is a fresh prefab instance parented under the scroll view. Scale is reset
			// to one after parenting, so the row keeps its prefab size.
			GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("BP2UI/Prefabs/RankTableItem"));
			go.transform.parent = m_ScrollView.gameObject.transform;
			go.transform.localPosition = new Vector3(0.0f, positionY, 0.0f);
			UILabel lbl = go.transform.Find("Desc").gameObject.GetComponent<UILabel>();
			go.transform.Find("No").gameObject.GetComponent<UILabel>().text = string.Format(Localization.Get("SM_MATCH_RANK") , rankRewardSplit2[0])  ;
			go.transform.localScale = Vector3.one;


			ArrayList 	rewardItemInfolist = getItemName(Convert.ToInt32(rankRewardSplit2[2]), Convert.ToInt32(rankRewardSplit2[3]), Convert.ToInt32(rankRewardSplit2[4]));

			if(rewardItemInfolist!= null) {

				int icnt = 0;

				// The first reward goes to Desc and Icon and the second to Desc2 and Icon2. icnt
				// counts every dictionary, whether or not it has a name.
				foreach (Dictionary<string, object> rewardItemInfo in rewardItemInfolist) {
					object value = null;
					if (rewardItemInfo.TryGetValue("name", out value)) {

						if(icnt == 0) {
							lbl.text = (string) value;
						} else {
							UILabel lbl2 = go.transform.Find("Desc2").gameObject.GetComponent<UILabel>();
							lbl2.gameObject.SetActive(true);
							lbl2.text = (string) value;
						}

						if (rewardItemInfo.TryGetValue("icon", out value)) {
							string name = "Icon";
							if(icnt == 1) name = "Icon2";
							go.transform.Find(name).gameObject.SetActive(true);
							go.transform.Find(name).GetComponent<UISprite>().spriteName = (string) value;
						}
					}

					icnt++;
				}


				// With two or more rewards, Desc moves 80 units left and Desc2 80 units right. The
				// LblPlus label is turned on between them.
				if(icnt > 1) {
					Vector3 curPos = lbl.gameObject.transform.localPosition;
					lbl.gameObject.transform.localPosition = new Vector3(curPos.x - 80, curPos.y ,curPos.z);

					curPos = go.transform.Find("Desc2").localPosition;
					go.transform.Find("Desc2").localPosition = new Vector3(curPos.x + 80, curPos.y, curPos.z);

					go.transform.Find("LblPlus").gameObject.SetActive(true);

				}


			}

			if(i == (rankRewardSplit.Length-1)) {
				positionY -= 56;
			} else {
				positionY -= 56;
			}

		}

		// The percent-reward header follows right after the last rank row. Below it, each percent
		// row steps 50 units down.
		GameObject header = (GameObject)GameObject.Instantiate(Resources.Load("BP2UI/Prefabs/RewardTableHeader"));
		header.transform.parent = m_ScrollView.gameObject.transform;
		header.transform.localPosition = new Vector3(0.0f, positionY, 0.0f);
		header.transform.localScale = Vector3.one;
		positionY -= 50.0f;


		// Percent entries use the same '^' layout as rank entries. Field 0 fills the percentage
		// text and fields 2 to 4 describe the reward.
		rankRewardSplit = ((string)matchInfo["percentRewardData"]).Split(delimiterChars);
		for (int i = 0; i < rankRewardSplit.Length; i++) {

			rankRewardSplit2= rankRewardSplit[i].Split(parseChars);

			GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("BP2UI/Prefabs/RewardTableItem"));
			go.transform.parent = m_ScrollView.gameObject.transform;
			go.transform.localPosition = new Vector3(0.0f, positionY, 0.0f);
			UILabel lbl = go.transform.Find("Reward").gameObject.GetComponent<UILabel>();
			go.transform.Find("Standard").gameObject.GetComponent<UILabel>().text = string.Format(Localization.Get("SM_RANK_PERCENT") , rankRewardSplit2[0]) ;
			go.transform.localScale = Vector3.one;


			ArrayList 	rewardItemInfolist = getItemName(Convert.ToInt32(rankRewardSplit2[2]), Convert.ToInt32(rankRewardSplit2[3]), Convert.ToInt32(rankRewardSplit2[4]));

			if(rewardItemInfolist!= null) {
				// Each percent row has only one Reward label and one icon. If a reward expands to
				// several items, each one overwrites the last, so the final named item is what
				// shows.
				foreach (Dictionary<string, object> rewardItemInfo in rewardItemInfolist) {
					object value = null;
					if (rewardItemInfo.TryGetValue("name", out value)) {

						lbl.text = (string) value;

						if (rewardItemInfo.TryGetValue("icon", out value)) {
							go.transform.Find("Reward").Find("Icon").gameObject.SetActive(true);
							go.transform.Find("Reward").Find("Icon").GetComponent<UISprite>().spriteName = (string) value;
						}
					}
				}
			}

			positionY -= 50.0f;
		}

		// Called only after all rows exist; onShow then resets the scroll position over the
		// finished content.
		Show();
	}

	/// <summary>
	/// Success with a non-null myRank shows the rank and rank percent, wrapped in NGUI color tags
	/// ("[RRGGBB]text[-]"). Any other result shows the not-joined texts in smaller fonts and hides
	/// the divider line.
	/// </summary>
	void onSpecialMatchRanking(int retCode, int matchIdx, int group, SimpleJSON.JSONArray ranking, SimpleJSON.JSONNode myRank) {

		if(retCode == (int)BP2NetDefine.HTTP_RETURN_CODE.HTTP_RC_OK
			&& myRank != null) {

			m_lblRankPercent.fontSize = 40;
			m_lblRankPercent.text = "[FAFD03]" + string.Format(Localization.Get("SM_MATCH_RANK") , myRank["rank"].AsInt) + "[-]";

			m_lblRankReward.fontSize = 30;
			m_lblRankReward.text = "[FF7C05]" + string.Format(Localization.Get("SM_RANK_PERCENT") , myRank["rankPercent"].AsInt) + "[-]";

		} else {

			m_lblRankPercent.fontSize = 30;
			m_lblRankPercent.text = Localization.Get("RR_LBL_NO_JOIN");

			m_lblRankReward.fontSize = 25;
			m_lblRankReward.text = Localization.Get("RR_LBL_NO_JOIN_DESC");

			m_imgLine.SetActive(false);
		}
	}

	protected override void onShow()
	{
		// The rows were added after the scroll view was set up, so the position is reset to bring
		// the view back to the top of the new content.
		m_ScrollView.ResetPosition();

		base.onShow();
	}

	/************************************************************************************/
	// 타이머 갱신
	/************************************************************************************/
	public override void OnUpdate()
	{
		// num counts up from 0. When it reaches 29 it resets to 0 and the timer refreshes, so a
		// refresh happens every 29 frames.
		num++;

		if(num %30 == 29) {
			num = 0;
			// If the timer label is hidden, the frame count still resets but no time is computed.
			if(m_lblTimer.gameObject.activeSelf) {
				TimeCheck();
			}
		}

		base.OnUpdate();
	}

	/************************************************************************************/
	// 보상 정보
	/************************************************************************************/
	ArrayList getItemName(int itemType, int itemIdx, int nCount) {

		// Always returns a new list, never null. A set item expands into one dictionary per
		// contained item, and any other type yields exactly one dictionary.
		ArrayList resultData = new ArrayList();

		switch (itemType) {
		case (int)BP2Define.ITEM_TYPE.ITEM_SETTABLE:

			SimpleJSON.JSONNode setItemInfo;
			char[] delimiterChars = { ',' };

			// The set table is scanned for the row whose idx matches. Its three comma lists are
			// parallel and read at the same index j, so idx and amount need at least as many
			// entries as type.
			for (int i = 0; i < BP2Net.Instance.baseData["static_tbl_settable"].Count; i++) {
				if (BP2Net.Instance.baseData["static_tbl_settable"][i]["idx"].AsInt == itemIdx) {

					setItemInfo = BP2Net.Instance.baseData["static_tbl_settable"][i];

					string[] type 		= ((string) setItemInfo["itemTypeList"]).Split(delimiterChars);
					string[] idx 		= ((string) setItemInfo["itemIdxList"]).Split(delimiterChars);
					string[] amount 	= ((string) setItemInfo["itemListAmount"]).Split(delimiterChars);

					for (int j = 0; j < type.Length; j++) {
						CSolteZo.DebugLog(type[j] + " " + idx[j] + " " + amount[j]);
						Dictionary<string, object> itemInfo = getItemInfo(Convert.ToInt32(type[j]), Convert.ToInt32(idx[j]), Convert.ToInt32(amount[j]));
						resultData.Add(itemInfo);

					}
					// The scan stops at the first matching set. If none matches, the list stays
					// empty and the caller's row keeps its prefab text.
					break;
				}
			}
			break;
		default:
			Dictionary<string, object> info = getItemInfo(itemType, itemIdx, nCount);
			resultData.Add(info);
			break;
		}

		return resultData;
	}

	/// <summary>
	/// Always returns a dictionary with a "name" key, even when the value is null for types with no
	/// text here. So the callers' TryGetValue("name") always succeeds. "icon" is added only for
	/// gold, jewel and the two token types.
	/// </summary>
	Dictionary<string, object> getItemInfo(int itemType, int itemIdx, int nCount) {

		Dictionary<string, object> _resultData = null;
		string name = null;
		string icon = null;

		switch (itemType) {
		case (int)BP2Define.ITEM_TYPE.ITEM_CHARACTER:
		case (int)BP2Define.ITEM_TYPE.ITEM_CHARACTERPIECE:
			// For character, pet and mini-pet rewards, nCount is used as the row index into the
			// table, and the row's text id is resolved to a localized name.
			name = BP2Net.Instance.GetLangText(BP2Net.Instance.tblCharacter["Characters"][nCount]["idxTxtName"].AsInt);
			break;
		case (int)BP2Define.ITEM_TYPE.ITEM_PET:
		case (int)BP2Define.ITEM_TYPE.ITEM_PETPIECE:
			name = BP2Net.Instance.GetLangText(BP2Net.Instance.tblPet["Pets"][nCount]["idxTxtName"].AsInt);
			break;
		case (int)BP2Define.ITEM_TYPE.ITEM_MINIPET:
			name = BP2Net.Instance.GetLangText(BP2Net.Instance.tblMiniPet["MiniPets"][nCount]["idxTxtName"].AsInt);
			break;
		case (int)BP2Define.ITEM_TYPE.ITEM_GOLD:
			// Gold and jewel amounts get group separators, e.g. 50000 becomes "50,000". The token
			// counts below are shown as plain digits.
			name = string.Format("{0:#,###0}", nCount);
			icon = "compen_gold";
			break;
		case (int)BP2Define.ITEM_TYPE.ITEM_JEWEL:
			name = string.Format("{0:#,###0}", nCount);
			icon = "icon_jewel03";
			break;
		case (int)BP2Define.ITEM_TYPE.ITEM_AMBER:
			break;
		case (int)BP2Define.ITEM_TYPE.ITEM_DRAWTIMERESH:
			break;
		case (int)BP2Define.ITEM_TYPE.ITEM_POINT:
			break;
		case (int)BP2Define.ITEM_TYPE.ITEM_CODE:
			break;
		case (int)BP2Define.ITEM_TYPE.ITEM_SILVERTOKEN2:
			name = nCount.ToString();
			icon = "icon_key_002";
			break;
		case (int)BP2Define.ITEM_TYPE.ITEM_GOLDTOKEN2:
			name = nCount.ToString();
			icon = "icon_key_001";
			break;
		}

		_resultData = new Dictionary<string, object>();
		_resultData.Add("name", name);

		if(icon != null)
			_resultData.Add("icon", icon);

		return _resultData;
	}

	/************************************************************************************/
	// Timer
	/************************************************************************************/
	private void TimeCheck() {

		// 이벤트 종료시간 까지 남은 시간 체크
		// 개최중인 스페셜 매치 정보 가 있으면
		if(matchInfo["idx"].AsInt == BP2Net.Instance.specialMatchInfo["list"][BP2Net.Instance.specialMatchInfo["latestListIdx"].AsInt]["idx"].AsInt) {
			// This applies when the match is the list entry at latestListIdx. openState 0 shows
			// restTimeSecond and openState 1 shows restEndTimeSecond. Any other state returns and
			// leaves the label as it was.
			if(BP2Net.Instance.specialMatchInfo["openState"].AsInt == 0) {
				m_Time = TimeSpan.FromSeconds(matchInfo["restTimeSecond"].AsInt);
			} else if(BP2Net.Instance.specialMatchInfo["openState"].AsInt == 1) {
				m_Time = TimeSpan.FromSeconds(matchInfo["restEndTimeSecond"].AsInt);
			} else {
				return;
			}
		} 
		else
		{
			// For any other match, a positive restTimeSecond is shown first, then a non-negative
			// restEndTimeSecond. If both are negative, the label is not updated.
			if(matchInfo["restTimeSecond"].AsInt > 0) {
				m_Time = TimeSpan.FromSeconds(matchInfo["restTimeSecond"].AsInt);
			} else if(matchInfo["restEndTimeSecond"].AsInt >= 0) {
				m_Time = TimeSpan.FromSeconds(matchInfo["restEndTimeSecond"].AsInt);
			} else {
				return;
			}
		}
			
		// Seconds are dropped from the display, so 93784 seconds (1 day, 2 h, 3 min, 4 s) shows as
		// "01 Day 02:03". The counts are only read from the cached JSON; nothing here subtracts
		// elapsed time.
		m_lblTimer.text = string.Format("{0:D2} Day {1:D2}:{2:D2}", m_Time.Days, m_Time.Hours, m_Time.Minutes);
	}
}
