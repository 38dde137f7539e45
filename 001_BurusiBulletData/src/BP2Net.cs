using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// The game's data and requests in single mode: the tables come from Resources/JSon, and each
/// request is answered here from BP2NetUser's state and those tables. A callback gets
/// ERRORCODE.SUCCESS (1) or the error the state gives. Money: requests whose callers take the cost
/// themselves (BuyGood: before, ExpandMiniPetInventory, UpdateMiniPetLevelUp: on success) only check it;
/// the others (UnlockMiniPetSlot, buySpecialMatchTicket) take it here.
/// </summary>
public class BP2Net : MonoBehaviour
{
	public enum SERVER { SINGLE, VELTETEC_SOLTARO, VELTETEC_API_ADMIN, VELTETEC_PRIVILIX, API }
	public enum MEMORY_LEVEL { LOW, HIGH }

	public enum ERRORCODE
	{
		SUCCESS = 1, FAIL = 0, NET_UNKNOWN_ERROR = -1, NOT_ENOUGH_GOLD = -2, NOT_ENOUGH_JEWEL = -3, NOT_ENOUGH_LARVA = -4,
		NOT_ENOUGH_GOLD_POINT = -5, PLAY_KEY_DOESNOT_MATCH = -6, PAYMENTCODE_ERROR = -7, ERROR_RECEIPT = -8,
		HSP_API_CALL_FAIL = -9, NOT_TERM_LOTTERY = -10, DAILY_LARVACOUNT_OVER = -11, FRIEND_COUNT_OVER = -12,
		DONT_SAIL_PRODUCT = -13, DONT_BUY_MAX_CHAR = -14, DONT_BUY_MAX_PET = -15, MINIPET_INVEN_FULL = -16,
		FULL_MINIPET_INVENTORY = -17, LEFT_SEND_GIFT_TIME = -18, DAY_GIFT_COUNT_OVER = -19,
		NOT_EXIST_MAX_LEVEL_PET_FOR_EXTRACT_SPIRIT = -20, NOT_EXIST_ITEM_NUMBER = -21, NOT_EXIST_CAPSULE = -22,
		WRONG_MINIPET_INVENTORY_IDX = -23, NOT_ENOUGH_MINIPETS_FOR_LEVEL_UP = -24, LEVEL_POINT_DOESNOT_MATCH = -25,
		INVENTORY_LIMIT = -26, NOT_EXIST_SPIRIT = -27, ALREADY_OPENED_PRESENT = -28,
		ALREADY_SUPPLIED_WEEKLY_RANKING_REWARD = -29, CANNOT_REVIBE_ANYMORE = -30, CANNOT_CONTINUE_ANYMORE = -31,
		NOT_SALES_PERIOD = -32, CANNOT_EQUIP_ITME = -33, NOT_EXIST_WEAPON = -34, NOT_EXIST_MINIPET = -35,
		NOT_EXIST_PET = -36, NO_ITEM = -37, OBTAIN_GOLD_ERROR = -38, OBTAIN_SCORE_ERROR = -39, LEVEL_ERROR = -40,
		NOT_EXIST_CHARACTER = -41, ABNORMAL_ACCESS = -42, NOT_EXIST_PRODUCT = -43, BLOCKED_USER = -44,
		NOT_ENOUGH_SPECIAL_MATCH_TICKET = -62,
	}

	// reward and buy kinds, as the tables number them
	public const int BUY_GOLD = 1, BUY_JEWEL = 2, BUY_LARVA = 3, BUY_CHAR = 4, BUY_PET = 5, BUY_MINIPET = 6;
	public const int GIFT_CHAR = 11, GIFT_PET = 12, BUY_GOLDKEY = 13, BUY_SILVERKEY = 14;
	const int TYPE_GOLD = (int)CBuyManager.BUYTYPE.GOLD, TYPE_JEWEL = (int)CBuyManager.BUYTYPE.JEWEL;	// the buy columns' numbering
	const int SPECIAL_MATCH_TICKET_JEWEL = 3;

	static BP2Net _instance;
	public static BP2Net Instance
	{
		get
		{
			if (!_instance)
			{
				_instance = FindObjectOfType(typeof(BP2Net)) as BP2Net;
				if (!_instance)
				{
					_instance = new GameObject("BP2Net").AddComponent(typeof(BP2Net)) as BP2Net;
					DontDestroyOnLoad(_instance);
				}
			}
			return _instance;
		}
	}

	public SERVER connectDevServer = SERVER.SINGLE;
	public string version_string = "1.0.0";
	public int revision = 1;
	public MEMORY_LEVEL memoryLevel = MEMORY_LEVEL.HIGH;

	public JSONNode baseData, tblCharacter, tblPet, tblMiniPet, tblItem, tblMarket, tblUserLevel, tblAttendance, tblLangText, tblErrorText;
	public JSONNode specialMatchInfo, rankingGroupInfo, trash;

	BP2NetUser user { get { return BP2NetUser.Instance; } }

	public void Init()
	{
		specialMatchInfo = null;
		rankingGroupInfo = null;
		trash = null;
	}

	public void InitializeSingleMode(BP2NetResponseHandler.delegateComplete complete)
	{
		LoadJsonDataFromFile(ref baseData, "JSon/BaseData");
		LoadJsonDataFromFile(ref tblCharacter, "JSon/Character");
		LoadJsonDataFromFile(ref tblPet, "JSon/Pet");
		LoadJsonDataFromFile(ref tblMiniPet, "JSon/MiniPet");
		LoadJsonDataFromFile(ref tblItem, "JSon/Item");
		LoadJsonDataFromFile(ref tblMarket, "JSon/Market");
		LoadJsonDataFromFile(ref tblUserLevel, "JSon/UserLevel");
		LoadJsonDataFromFile(ref tblAttendance, "JSon/Attendance");
		LoadJsonDataFromFile(ref tblLangText, "JSon/LangText");
		LoadJsonDataFromFile(ref tblErrorText, "JSon/ErrorText");
		complete(baseData != null && tblCharacter != null && tblLangText != null);
	}

	/// <summary>The single mode's side data from the base data: the special match info (none open).</summary>
	public void InitializeSingleModeSubData()
	{
		specialMatchInfo = baseData["static_special_match"];
	}

	public void LoadJsonDataFromFile(ref JSONNode node, string path)
	{
		TextAsset text = Resources.Load<TextAsset>(path);
		node = text == null ? null : JSON.Parse(text.text);
	}

	public void LoadServiceProperties(BP2NetResponseHandler.delegateCompleteWithReturnCode complete) { complete((int)ERRORCODE.SUCCESS); }
	public void refreshBaseData(BP2NetResponseHandler.delegateComplete complete) { if (complete != null) complete(true); }
	public void LoadFriends(BP2NetResponseHandler.delegateComplete complete) { if (complete != null) complete(true); }

	/// <summary>The user's state is local, so a refresh only saves it.</summary>
	public void RefreshUserData(int userIdx, BP2NetResponseHandler.delegateCompleteWithReturnCode complete)
	{
		user.SaveGameData();
		if (complete != null) complete((int)ERRORCODE.SUCCESS);
	}

	public void ApplicationQuit()
	{
		user.SaveGameData();
		Application.Quit();
	}

	public void RestartGame()
	{
		user.SaveGameData();
		Application.LoadLevel("Intro");
	}

	/// <summary>There is no account to sign out of; the game starts again.</summary>
	public void ForceLogout() { RestartGame(); }

	// ---- texts

	public string GetLangText(int idx) { return InLanguage(tblLangText[idx.ToString()]); }

	/// <summary>A text row's text in the current language, else its English one.</summary>
	string InLanguage(JSONNode row)
	{
		string text = row[user.LanguagePostfix];
		return string.IsNullOrEmpty(text) ? (string)row["EN"] : text;
	}

	public string GetItemName(int idx) { return GetLangText(tblItem["Items"][idx - 1]["idxTxtName"].AsInt); }

	/// <summary>Element idx of a comma-separated list of numbers.</summary>
	public int GetIntFromSplitString(string list, int idx) { return int.Parse(list.Split(',')[idx]); }

	public string getErrorString(int code) { return ((ERRORCODE)code).ToString(); }

	/// <summary>The error's text in the current language, or null for a code without one.</summary>
	public string getLocalizedErrorString(ERRORCODE err)
	{
		JSONNode row = tblErrorText[err.ToString()];
		return row == null ? null : InLanguage(row);
	}

	/// <summary>[0] the character row of a character item index (row = idx / 10), [1] the user's record of it.</summary>
	public static JSONArray FindCharacter(int idx)
	{
		JSONArray arr = new JSONArray();
		arr.Add(Instance.tblCharacter["Characters"][idx / 10]);
		JSONClass mine = new JSONClass();
		BP2NetUser.Character c = BP2NetUser.Instance.FindCharacterInInventory(idx / 10);
		mine["level"].AsInt = c == null ? 0 : c.level;
		arr.Add(mine);
		return arr;
	}

	// ---- money

	int Check(int buyType, int cost)
	{
		if (buyType == TYPE_GOLD && user.gold < cost) return (int)ERRORCODE.NOT_ENOUGH_GOLD;
		if (buyType == TYPE_JEWEL && user.jewel < cost) return (int)ERRORCODE.NOT_ENOUGH_JEWEL;
		return (int)ERRORCODE.SUCCESS;
	}

	void Pay(int buyType, int cost)
	{
		if (buyType == TYPE_GOLD) user.gold -= cost;
		else if (buyType == TYPE_JEWEL) user.jewel -= cost;
	}

	/// <summary>
	/// A store item (a character or pet upgrade) whose price CBuyManager.BuyStoreItem has already
	/// taken: gold or jewels gone below zero answer NOT_ENOUGH_GOLD/JEWEL, else it is saved.
	/// </summary>
	public void BuyGood(int productCode, ulong eventIdx, BP2NetResponseHandler.delegateCompleteWithReturnCodeAndJsonNode complete)
	{
		int ret = user.gold < 0 ? (int)ERRORCODE.NOT_ENOUGH_GOLD : user.jewel < 0 ? (int)ERRORCODE.NOT_ENOUGH_JEWEL : (int)ERRORCODE.SUCCESS;
		if (ret == (int)ERRORCODE.SUCCESS) user.SaveGameData();
		complete(ret, null);
	}

	public void buySpecialMatchTicket(BP2NetResponseHandler.delegateCompleteWithReturnCode complete)
	{
		int ret = Check(TYPE_JEWEL, SPECIAL_MATCH_TICKET_JEWEL);
		if (ret == (int)ERRORCODE.SUCCESS)
		{
			Pay(TYPE_JEWEL, SPECIAL_MATCH_TICKET_JEWEL);
			user.specialMatchTicket++;
			user.SaveGameData();
		}
		complete(ret);
	}

	/// <summary>Only the larva of the level-up and best-score rewards: the next free larva comes now.</summary>
	public void AddLarvaCountImmediate()
	{
		if (user.larva < BP2NetUser.MAX_LARVA) user.larva++;
		user.SaveGameData();
	}

	// ---- slots, pets, mini-pets

	public void ChangeItemSlot(BP2NetResponseHandler.delegateCompleteWithReturnCode complete)
	{
		int ret = (int)ERRORCODE.SUCCESS;
		foreach (int type in user.currentItem)
			if (type < 1 || type > user.itemInventory.Count || user.itemInventory[type - 1].amount <= 0) ret = (int)ERRORCODE.NO_ITEM;
		if (ret == (int)ERRORCODE.SUCCESS) user.SaveGameData();
		if (complete != null) complete(ret);
	}

	public void ChangeMiniPetSlot(BP2NetResponseHandler.delegateCompleteWithReturnCode complete)
	{
		int ret = (int)ERRORCODE.SUCCESS;
		foreach (int idx in user.currentMiniPet)
			if (idx != int.MaxValue && user.FindMiniPetInInventory(idx) == null) ret = (int)ERRORCODE.NOT_EXIST_MINIPET;
		if (ret == (int)ERRORCODE.SUCCESS) user.SaveGameData();
		if (complete != null) complete(ret);
	}

	public void ChangeSpiritSlot(int petType, int[] spiritSlot, BP2NetResponseHandler.delegateCompleteWithReturnCode complete)
	{
		int ret = user.FindPetInInventory(petType) == null ? (int)ERRORCODE.NOT_EXIST_PET : (int)ERRORCODE.SUCCESS;
		foreach (int s in spiritSlot)
			if (s >= 0 && user.spiritInventory.Find(x => x.type == s) == null) ret = (int)ERRORCODE.NOT_EXIST_SPIRIT;
		if (ret == (int)ERRORCODE.SUCCESS)
		{
			user.FindPetInInventory(petType).spiritSlot = spiritSlot;
			user.SaveGameData();
		}
		if (complete != null) complete(ret);
	}

	/// <summary>Opens the first locked mini-pet slot for its price in static_tbl_minipet_unlockslotdata.</summary>
	public void UnlockMiniPetSlot(BP2NetResponseHandler.delegateCompleteWithReturnCode complete)
	{
		int slot = Array.IndexOf(user.minipetslotunlock, false);
		if (slot < 0) { complete((int)ERRORCODE.NET_UNKNOWN_ERROR); return; }
		JSONNode row = baseData["static_tbl_minipet_unlockslotdata"][slot];
		int ret = Check(row["buyType"].AsInt, row["buyValue"].AsInt);
		if (ret == (int)ERRORCODE.SUCCESS)
		{
			Pay(row["buyType"].AsInt, row["buyValue"].AsInt);
			user.minipetslotunlock[slot] = true;
			user.SaveGameData();
		}
		complete(ret);
	}

	/// <summary>Answers the new size (static_tbl_minipetstore "plus" more) and the jewels left after the price.</summary>
	public void ExpandMiniPetInventory(int buyCode, BP2NetResponseHandler.delegateExpandMiniPetInventoryComplete complete)
	{
		JSONNode row = baseData["static_tbl_minipetstore"][buyCode];
		int ret = Check(row["buyType"].AsInt, row["cost"].AsInt);
		int rest = user.jewel - (row["buyType"].AsInt == TYPE_JEWEL ? row["cost"].AsInt : 0);
		complete(ret, user.cntMaxInvenMPet + (ret == (int)ERRORCODE.SUCCESS ? row["plus"].AsInt : 0), rest);
	}

	/// <summary>Checks a merge: the target and materials exist, the gold covers the cost, the level is within the table.</summary>
	public void UpdateMiniPetLevelUp(List<int> inventoryIdx, int targetLevel, int targetPoint, int cost, BP2NetResponseHandler.delegateCompleteWithReturnCode complete)
	{
		int ret = Check(TYPE_GOLD, cost);
		if (inventoryIdx.Count < 2) ret = (int)ERRORCODE.NOT_ENOUGH_MINIPETS_FOR_LEVEL_UP;
		foreach (int i in inventoryIdx)
			if (i < 0 || i >= user.miniPetInventory.Count) ret = (int)ERRORCODE.WRONG_MINIPET_INVENTORY_IDX;
		if (targetLevel < 1 || targetLevel > ((string)tblMiniPet["lvupExp"]).Split(',').Length + 1) ret = (int)ERRORCODE.LEVEL_POINT_DOESNOT_MATCH;
		complete(ret);
	}

	// ---- play

	/// <summary>
	/// Single play (id &lt;= 0): the larva was taken when the mode was picked, so it only answers.
	/// A special match (id &gt; 0) needs a ticket; the caller takes it.
	/// </summary>
	public void StartPlay(int id, BP2NetResponseHandler.delegateCompleteWithReturnCode complete)
	{
		if (id > 0 && user.specialMatchTicket <= 0) complete((int)ERRORCODE.NOT_ENOUGH_SPECIAL_MATCH_TICKET);
		else if (id <= 0 && user.larva < 0) complete((int)ERRORCODE.NOT_ENOUGH_LARVA);
		else
		{
			user.SaveGameData();
			complete((int)ERRORCODE.SUCCESS);
		}
	}

	/// <summary>
	/// The end of a single play (what the play-end request sends: score, ambers, kills), answered into
	/// CCarrier for the result: the ambers' gold (each at the value CAmber gives it), the level bonus
	/// (RBS percent of the score at the level played), the score and bonus as exp, the levels that exp
	/// reaches (tblUserLevel[level].Exp) with each level's rewards, and a mini-pet of a random kind for
	/// every 100 kills (two at most, while the bag has room). All of it is credited and saved.
	/// </summary>
	public void PlayEnd(CPlayerData p)
	{
		CCarrier c = CCarrier.Instance;
		uint[] v = CGameData.Instance.m_nAmberValue;
		JSONNode levels = tblUserLevel["UserLevel"];
		c.playResult.score = (uint)p.m_nScore;
		c.playResult.obtainGold = (uint)(p.m_nAmber1 * v[1] + p.m_nAmber2 * v[0] + p.m_nAmber3 * v[3] + p.m_nAmber4 * v[2]);
		c.playResult.levelBonus = (uint)(p.m_nScore * levels[user.level - 1]["RBS"].AsFloat / 100f);
		user.gold += (int)c.playResult.obtainGold;
		user.exp += (int)(c.playResult.score + c.playResult.levelBonus);
		c.levelBefore = c.lvShowReward = user.level;
		for (; user.level < levels.Count && user.exp >= levels[user.level]["Exp"].AsInt; user.level++)
		{
			user.gold += levels[user.level]["gold"].AsInt;
			user.jewel += levels[user.level]["jewel"].AsInt;
			foreach (BP2NetUser.Item item in user.itemInventory)
				item.amount += levels[user.level]["item" + item.type].AsInt;
		}
		c.isLevelUp = user.level > c.levelBefore;
		user.isLevelAfterSinglePlay = c.isLevelUp ? 1 : 0;
		c.retMPIdx1 = c.retMPIdx2 = -1;
		for (int n = 0; n < Math.Min(2, p.m_nKillCount / 100) && user.miniPetInventory.Count < user.cntMaxInvenMPet; n++)
		{
			int type = UnityEngine.Random.Range(0, tblMiniPet["MiniPets"].Count);
			user.AddNewMiniPet(type);
			if (n == 0) c.retMPIdx1 = type; else c.retMPIdx2 = type;
		}
		c.retGold = user.gold;
		user.SaveGameData();
	}

	// ---- events, lottery, special match, ranking: single mode runs none of them

	public void getStaticEvent(int eventType, int type, BP2NetResponseHandler.delegateCompleteWithReturnCodeAndJsonArray complete)
	{
		complete((int)ERRORCODE.SUCCESS, new JSONArray());
	}

	/// <summary>The lottery config of base data: every lottery is closed in single mode.</summary>
	public void getLotteryDataPage(BP2NetResponseHandler.delegateCompleteWithReturnCodeAndJsonNode complete)
	{
		JSONClass node = new JSONClass();
		node.Add("static_tbl_lottery_config", baseData["static_tbl_lottery_config"]);
		complete((int)ERRORCODE.SUCCESS, node);
	}

	public void LotteryBoardList(string type, bool force, bool isMain, BP2NetResponseHandler.delegateCompleteWithReturnCodeAndJsonNode complete)
	{
		complete((int)ERRORCODE.NOT_TERM_LOTTERY, null);
	}

	public void LotteryBoard(string type, bool force, BP2NetResponseHandler.delegateCompleteWithReturnCodeAndJsonNode complete)
	{
		complete((int)ERRORCODE.NOT_TERM_LOTTERY, null);
	}

	public void SpecialMatchList(BP2NetResponseHandler.delegateCompleteWithReturnCode complete) { complete((int)ERRORCODE.SUCCESS); }

	public void SpecialMatchRanking(int matchIdx, BP2NetResponseHandler.delegateSpecialMatchRankingComplete complete)
	{
		complete((int)ERRORCODE.NOT_SALES_PERIOD, matchIdx, 0, new JSONArray(), new JSONClass());
	}

	public void JoinSpecialMatch(BP2NetResponseHandler.delegateCompleteWithReturnCode complete)
	{
		if (user.specialMatchTicket <= 0) complete((int)ERRORCODE.NOT_ENOUGH_SPECIAL_MATCH_TICKET);
		else complete(specialMatchInfo["openState"].AsInt == 1 ? (int)ERRORCODE.SUCCESS : (int)ERRORCODE.NOT_SALES_PERIOD);
	}

	public void groupRankingList(BP2NetResponseHandler.delegateComplete complete) { complete(false); }

	public void rewardGroupRanking(int rand, BP2NetResponseHandler.delegateCompleteWithReturnCodeAndJsonNode complete)
	{
		if (complete != null) complete((int)ERRORCODE.ALREADY_SUPPLIED_WEEKLY_RANKING_REWARD, null);
	}

	// ---- notices, attendance

	/// <summary>No notices: the list is [{retCode:-1}].</summary>
	public void NoticeList(BP2NetResponseHandler.delegateCompleteWithJSONArray complete)
	{
		complete(JSON.Parse("[{\"retCode\":-1}]").AsArray);
	}

	public void isAttendancePopup(BP2NetResponseHandler.delegateComplete complete) { complete(user.bFlagRewardAttendance); }

	// ---- users

	/// <summary>The only user is the local one: its record as userBase[0], else NET_UNKNOWN_ERROR.</summary>
	public void getOtherUserData(string memberNo, int idx, BP2NetResponseHandler.delegateCompleteWithReturnCodeAndJsonNode complete)
	{
		getOtherUserData(memberNo, idx, 0, complete);
	}

	public void getOtherUserData(string memberNo, int idx, int findType, BP2NetResponseHandler.delegateCompleteWithReturnCodeAndJsonNode complete)
	{
		if (memberNo != user.userIdxString) { complete((int)ERRORCODE.NET_UNKNOWN_ERROR, null); return; }
		JSONClass me = new JSONClass();
		me["userIdx"] = user.userIdxString;
		me["nickName"] = user.nickName;
		me["countryCode"] = user.strCountryCode;
		me["level"].AsInt = user.level;
		me["exp"].AsInt = user.exp;
		me["chSlot"].AsInt = user.currentCharacter;
		me["petSlot"].AsInt = user.currentPet;
		me["currentBestScore"].AsInt = user.currentBestScore;
		me["bestScore"].AsInt = user.currentBestScore;
		me["win"].AsInt = user.win;
		me["lose"].AsInt = user.lose;
		JSONClass node = new JSONClass();
		node["userBase"][0] = me;
		complete((int)ERRORCODE.SUCCESS, node);
	}

	/// <summary>Drops the local user: the save starts again.</summary>
	public void dropOutUser(string userIdx)
	{
		user.CreateInitGameData();
	}

	// ---- logs: printed, there is no log server

	public void collectLogData(int code, int value) { Debug.Log("[log] " + code + " " + value); }

	public void collectLogDataLottery(int phase, string flag, string types, string rows, string amounts, string param)
	{
		Debug.Log("[log] lottery " + phase + " " + flag + " " + types + " " + rows + " " + amounts + " " + param);
	}
}
