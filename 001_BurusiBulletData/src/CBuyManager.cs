/*
 * Handles in-game purchases, upgrades and reward grants paid in gold, jewels or larva. Most
 * requests check the local balance in BP2NetUser, send a request through BP2Net, and pass the
 * reply's return code through returnCodeHandling. The reply handler then adjusts local balances
 * and inventories and calls the completion delegate held in a field. Per-request state (eventIdx,
 * productCode, buyType, cost, the callback) lives in fields of one shared instance, so a new
 * request overwrites the state of one still waiting for its reply. A balance shortfall opens
 * showStorePopup; confirming that popup opens the matching CBuy_pop tab.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using SolteZo;

public class CBuyManager : MonoBehaviour
{
	/// <summary>
	/// Callback type stored by BuyPackage in onPurchaseCB; OnItemDeliveryRequest calls it only with
	/// false, after a failed delivery.
	/// </summary>
	public delegate void OnPurchaseComplete(bool result);



	public delegate void delegateBuyComplete(int retCode);
	public delegate void delegateBuyBoostItemComplete(int retCode, int boostType);
	public delegate void delegateBuyProductComplete(int retCode, CBuy_pop.ProductItem item);
	public delegate void delegateLotteryComplete(int retCode, JSONNode resultData);
	public delegate void delegateUpdateMiniPetComplete(int retCode, int updatedMiniPetDBIdx);

	/// <summary>
	/// Value of the "type" field that LevelUpReward looks for when scanning the static_tbl_goods
	/// reward rows for the level-up reward table.
	/// </summary>
	private const int LEVELUP_REWARD_TYPE = 7;
	/// <summary>
	/// returnCodeHandling rewrites this return code to SUCCESS, so callers that use its result
	/// treat it as a completed purchase.
	/// </summary>
	private const int INVENTORY_LIMIT_CODE = -26;

	private static CBuyManager _instance;

	/// <summary>
	/// Lazily resolves the shared instance: it first looks for an existing component in the scene,
	/// and otherwise builds a new GameObject under "UI Root". A scene object with that exact name
	/// must exist when none is found, because its transform is read without a null check.
	/// </summary>
	public static CBuyManager Instance
	{
		get
		{
			// Unity's bool conversion on Object is false for destroyed objects too, so a destroyed
			// instance is looked up or rebuilt again.
			if (!_instance)
			{
				_instance = FindObjectOfType(typeof(CBuyManager)) as CBuyManager;

				if (!_instance)
				{
					GameObject obj = new GameObject();
					obj.name = "CBuyManager";
					obj.transform.parent = GameObject.Find("UI Root").transform;
					_instance = obj.AddComponent(typeof(CBuyManager)) as CBuyManager;
					DontDestroyOnLoad(_instance);
				}
			}
			return _instance;
		}
	}
	/// <summary>
	/// The int buyType values compared throughout the file use these numbers: FREE 0, LARVA 1, GOLD
	/// 2, JEWEL 3, IAP 4, NONE -1. TYPE_GOLD and TYPE_JEWEL are aliases equal to 2 and 3.
	/// </summary>
	public enum BUYTYPE
	{
		NONE = -1, TYPE_GOLD = GOLD, TYPE_JEWEL = JEWEL,
		FREE = 0,
		LARVA = 1,
		GOLD = 2,
		JEWEL = 3,
		IAP = 4
	}
	/// <summary>
	/// Implicit numbering continues from each explicit value: GOLD 1, JEWEL 2, LARVA 3, CHAR 4, PET
	/// 5, MINIPET 6, BOOST_ITEM 8, BOOST_ITEM_PERMANENT 9, GOLD_KEY 13, SILVER_KEY 14, SET_ITEM 99,
	/// CHAR_UPGRADE 100, PET_UPGRADE 101. The value 99 is the one the list overload of UpdateInfo
	/// stops on.
	/// </summary>
	public enum RESULT { GOLD = 1, JEWEL, LARVA, CHAR, PET, MINIPET, BOOST_ITEM = 8, BOOST_ITEM_PERMANENT, GOLD_KEY = 13, SILVER_KEY, SET_ITEM = 99, CHAR_UPGRADE, PET_UPGRADE }	// a result's itemType, numbered as BP2Define.ItemType
	/// <summary>
	/// Completion delegates for the request in flight, one per kind of request. Most handlers set
	/// theirs to null after one call, so a later reply cannot fire the same callback twice.
	/// </summary>
	public delegateBuyComplete buyStoreItemComplete;
	public delegateBuyBoostItemComplete buyBoostItemComplete;
	public delegateBuyProductComplete buyProductComplete;
	public delegateBuyComplete buyMiniPetComplete;
	public delegateUpdateMiniPetComplete updateMiniPetComplete;
	public delegateBuyComplete updatePetComplete;
	public delegateBuyComplete expandMiniPetInventory;
	public delegateLotteryComplete lotteryComplete;

	/// <summary>
	/// Arguments for BuyGood. Each Buy* entry point sets them, and OnCBPurchase and Complete resend
	/// with whatever values the last call left here.
	/// </summary>
	public ulong eventIdx = 0;
	public int productCode = 0;
	public int billingType = 0;
	public string productID;

	/// <summary>
	/// Last failure code. LevelUpReward resets it to SUCCESS at the start of a run and shows it
	/// once the table is finished, if any step failed.
	/// </summary>
	BP2Net.ERRORCODE lastError = 0;
	/// <summary>
	/// Currency and amount that UpdateMoney deducts after a successful reply. showStorePopup also
	/// reads buyType to choose which currency to offer.
	/// </summary>
	int buyType = 0;
	int cost = 0;

	/// <summary>
	/// Carry the boost request's item type and adjusted return code from OnBuyBoostItem to
	/// OnBuyBoostItemRefresh, which reports them once the user data refresh has finished.
	/// </summary>
	int boostItemType = 0;
	int boostRetVal = 0;


	//grocery store
	public CBuy_pop.ProductItem productItem;
	/// <summary>
	/// Popup that started BuyProduct. OnCBNotEnoughtJewel switches it to the jewel tab, and reply
	/// handlers clear it.
	/// </summary>
	CBuy_pop buyPop;
	public OnPurchaseComplete onPurchaseCB;
	/// <summary>
	/// Reward table found by LevelUpReward and the row currently being processed; OnLevelUpReward
	/// advances the row index.
	/// </summary>
	private JSONArray rewardTable = null;
	private int levelupRewardIdx = 0;
	/// <summary>
	/// Parameters of the pending mini-pet level-up. The first list entry is the inventory position
	/// of the target and the remaining entries are the material positions. OnUpdateMiniPet reads
	/// these fields and then clears the list.
	/// </summary>
	private List<int> minipetUpdateInventoryIdxList;
	private int minipetUpdateTargetLevel = 0;
	private int minipetUpdateTargetPoint = 0;
	/// <summary>
	/// Database idx of the upgraded mini-pet. It stays int.MaxValue until a level-up succeeds, so
	/// failure and cancel callbacks receive int.MaxValue.
	/// </summary>
	private int updatedMiniPetDBIdx = 0;
	/// <summary>
	/// Lottery type stored as a string for LotteryBoard, and the entry index that Lottery used to
	/// look up its price.
	/// </summary>
	public string lotteryType = null;
	public int lotteryTimes = 0;
	
	void Start()
	{
		// Setting transform.parent keeps world scale, so a manager created under "UI Root" would
		// otherwise inherit a compensating local scale.
		transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Deducts the stored cost from the currency that buyType names, and only after a server
	/// success (OnBuyProduct, OnUpdateMiniPet, OnExpandMiniPetInventory). For example, buyType 3
	/// and cost 50 take jewel from 120 to 70. A cost of zero or less, and buy types other than gold
	/// or jewel, leave every balance unchanged.
	/// </summary>
	void UpdateMoney()
	{
		if (cost <= 0)
			return;

		if (buyType == (int)BUYTYPE.JEWEL)
			BP2NetUser.Instance.jewel -= cost;
		else if (buyType == (int)BUYTYPE.GOLD)
			BP2NetUser.Instance.gold -= cost;
	}

	public void BuyProduct()
	{
		
	}


	void Update()
	{

	}

	void OnDestroy()
	{

	}

	/// <summary>
	/// 재화부스터 구입 요청
	/// </summary>
	/// <param name="eventIndex">Event index.</param>
	/// <param name="storeIdx">Store index.</param>
	/// <param name="boostItemType"></param>
	/// <param name="buyType"></param>
	/// <param name="cost"></param>
	/// <param name="complete"></param>
	public void BuyBoostItem(ulong eventIndex, int storeIdx, int boostItemType, int buyType, int cost, delegateBuyBoostItemComplete complete)
	{
		// Records the request in fields and calls BuyGood. This path neither checks nor deducts
		// gold or jewel locally; the reply triggers RefreshUserData before the caller is notified.
		this.eventIdx = eventIndex;
		this.productCode = storeIdx;
		this.buyBoostItemComplete = complete;
		this.boostItemType = boostItemType;

		this.cost = cost;
		this.buyType = buyType;

		// OnBuyBoostItem hides this indicator once the reply arrives.
		CConnectingIndicator.Instance.Show(0.5f);

		BP2Net.Instance.BuyGood(productCode, eventIdx, OnBuyBoostItem);
		CSolteZo.DebugLog("eventIdx : " + eventIdx + " product code : " + productCode + " buyType:" + buyType + " cost:" + cost);
	}

	/// <summary>
	/// Uses the adjusted code from returnCodeHandling, so the inventory-limit code counts as
	/// success and shows no alert. The result is kept in boostRetVal, and the caller is answered
	/// only after the refresh completes.
	/// </summary>
	public void OnBuyBoostItem(int retCode, JSONNode resultData)
	{
		int retVal = returnCodeHandling(retCode);

		if (retVal == (int)BP2Net.ERRORCODE.SUCCESS)
		{
			CSolteZo.DebugLog("success : " + boostItemType);
		}
		else
		{
			lastError = (BP2Net.ERRORCODE)retVal;
			CPopupManager.Instance.ShowAlert(lastError);
		}
		boostRetVal = retVal;

		BP2Net.Instance.RefreshUserData(-1, OnBuyBoostItemRefresh);
		CConnectingIndicator.Instance.Hide();
	}

	/// <summary>
	/// Calls buyBoostItemComplete with the purchase result rather than the refresh code. If the
	/// refresh fails, the delegate is neither called nor cleared.
	/// </summary>
	private void OnBuyBoostItemRefresh(int retCode)
	{
		if (retCode == (int)BP2Net.ERRORCODE.SUCCESS)
		{
			if (buyBoostItemComplete != null)
			{
				buyBoostItemComplete(boostRetVal, boostItemType);
				buyBoostItemComplete = null;
			}
		}
	}

	/// <summary>
	/// Buys with event index 0 and no local balance check. The reply goes to OnBuyProduct, which
	/// deducts the stored cost on success.
	/// </summary>
	public void BuySpecialMatchTicket(int productCode, int buyType, int cost)
	{
		this.eventIdx = 0;
		this.productCode = productCode;
		this.cost = cost;
		this.buyType = buyType;

		CConnectingIndicator.Instance.Show(0.5f);

		BP2Net.Instance.BuyGood(productCode, eventIdx, OnBuyProduct);
	}

	//Product
	public void BuyProduct(CBuy_pop.ProductItem item, CBuy_pop buyPop, delegateBuyProductComplete complete)
	{
		// Settles the purchase entirely on the client and sends nothing to the server. It picks a
		// price for the event type, checks that price against the balance for item.buyType, then
		// credits countDefault + countEvent to the balance chosen by item.itemType. The game data
		// is saved on both outcomes.
		this.eventIdx = item.EventIdx;
		this.productCode = item.productCode;
		this.buyPop = buyPop;
		billingType = 0;                //0은 구글바잉 , 1은 앱바잉
		productItem = item;

		string popupIcon = null;
		bool buyEnableState = false;

		int cost = 0;
		string itemName = null;
		// Event type 1 keeps the normal buyCost but builds a name that shows the event amount.
		// Event type 2 charges eventCost instead. Items without an event index use buyCost and the
		// plain name.
		if (item.EventIdx != 0 && item.eventType == 1)
		{
			if (item.itemType == 1)
			{
				// The format adds group separators. For example, 12500 becomes "12,500", with the
				// culture's separator.
				string itemAmount = string.Format("{0:#,###0}", item.eventAmount);
				itemName = string.Format("{0}", itemAmount) + Localization.Get("SHOP_GOLD");
			}
			else if (item.itemType == 3)
			{
				string itemAmount = string.Format(Localization.Get("STORE_LBL_LARVA"), item.eventAmount);
				itemName = Localization.Get("SHOP_LARVA") + " " + itemAmount;
			}
			cost = item.buyCost;
		}
		else if (item.EventIdx != 0 && item.eventType == 2)
		{
			cost = item.eventCost;
			itemName = item.name;
		}
		else
		{
			cost = item.buyCost;
			itemName = item.name;
		}

		// Only jewel, gold and free items can pass this check. Equal balance is enough: cost 30
		// against 30 jewels passes. Any other buyType leaves buyEnableState false.
		if (item.buyType == (int)BUYTYPE.JEWEL)
		{
			if (cost <= BP2NetUser.Instance.jewel)
			{
				popupIcon = "icon_jewel";
				buyEnableState = true;
			}
		}
		else if (item.buyType == (int)BUYTYPE.GOLD)
		{
			if (cost <= BP2NetUser.Instance.gold)
			{
				popupIcon = "icon_gold";
				buyEnableState = true;
			}
		}
		//무료
		else if (item.buyType == 0)
		{
			buyEnableState = true;
		}

		if (buyEnableState)
		{
			CPopupManager.Instance.ShowAlert(Localization.Get("TITLE_NOTIFICATION"), Localization.Get("PAY_COMPLETE"));
			// The switch compares itemType with BUYTYPE numbers (LARVA 1, GOLD 2, JEWEL 3). For
			// example, itemType 2 with countDefault 1000, countEvent 200 and buyCost 30 adds 1200
			// gold and takes 30 jewels. The amount deducted is item.buyCost, not the cost chosen
			// above.
			int totalCount = item.data["countDefault"].AsInt + item.data["countEvent"].AsInt;
			switch (item.itemType)
			{
				case (int)BUYTYPE.GOLD:
					BP2NetUser.Instance.gold += totalCount;
					BP2NetUser.Instance.jewel -= item.buyCost;
					break;
				case (int)BUYTYPE.JEWEL:
					BP2NetUser.Instance.jewel += totalCount;
					break;
				case (int)BUYTYPE.LARVA:
					BP2NetUser.Instance.larva += totalCount;
					BP2NetUser.Instance.jewel -= item.buyCost;
					break;
			}
		}
		else
		{
			//include ment & move
			CAlert popup = new CAlert();
            // This branch runs for every failed check, gold shortages included, and always shows
            // the not-enough-jewel message.
            popup.SetButtonType(CAlert.BTN_TYPE.BTN_TYPE_CONFIRM);
			popup.OnSuccess += OnCBNotEnoughtJewel;
			popup.Show(Localization.Get("TITLE_NOTIFICATION"), Localization.Get("STORE_NOTENOUGH_JEWEL")); // 잼이 부족합니다
			// Clearing the local variable does not unsubscribe OnCBNotEnoughtJewel; the handler
			// removes itself when it fires.
			popup = null;
		}

		BP2NetUser.Instance.SaveGameData();
	}

	/// <summary>
	/// Unsubscribes itself before acting, so a popup object that is reused does not call it again.
	/// It then sends the player to the jewel tab of the stored buy popup, if one is still set.
	/// </summary>
	void OnCBNotEnoughtJewel(CAlert popup)
    {
		popup.OnSuccess -= OnCBNotEnoughtJewel;
		if (buyPop != null)
		{
			buyPop.onClick_Jewelry();
		}
	}

	/// <summary>
	/// Confirmation handler that sends the purchase using the productCode and eventIdx from the
	/// most recent Buy* call. The reply goes to OnBuyProduct.
	/// </summary>
	public void OnCBPurchase(CAlert popup)
    {
		popup.OnSuccess -= OnCBPurchase;

        CSolteZo.DebugLog("성공 콜백");
        CConnectingIndicator.Instance.Show(0.5f);
        BP2Net.Instance.BuyGood(productCode, eventIdx, OnBuyProduct);
        CSolteZo.DebugLog("eventIdx : " + eventIdx + " product code : " + productCode + " buyType:" + buyType + " cost:" + cost);
    }

	/// <summary>
	/// Builds the purchase confirmation text from a price phrase and the item name. Free items get
	/// an empty price phrase. Other buy types leave it null, and string.Format renders a null
	/// argument as empty text.
	/// </summary>
	string getBuyPopupMent(CBuy_pop.ProductItem item, int nBuyCost, string itemName)
	{
		string buypopup = null;
		if (item.buyType == (int)BUYTYPE.JEWEL)
		{
			buypopup = string.Format(Localization.Get("STORE_LBL_JEWEL"), nBuyCost);
		}
		else if (item.buyType == (int)BUYTYPE.GOLD)
		{
			buypopup = string.Format(Localization.Get("STORE_LBL_GOLD"), nBuyCost);
		}
		else if (item.buyType == (int)BUYTYPE.FREE)
		{
			buypopup = string.Empty;
		}

		string ment = string.Format(Localization.Get("STORE_LBL_PURCHASE"), buypopup, itemName);

		return ment;
	}
    /// <summary>
    /// Forwards with no callback, which leaves any callback stored earlier untouched.
    /// </summary>
    public void BuyPackage(ulong eventIdx, int storeIdx, string productID)
    {
        BuyPackage(eventIdx, storeIdx, productID, null);
    }
    /// <summary>
    /// Stores cb for OnItemDeliveryRequest. A null cb does not clear a callback stored by an
    /// earlier call.
    /// </summary>
    public void BuyPackage(ulong eventIdx, int storeIdx, string productID, OnPurchaseComplete cb)
	{
        if(cb != null)
        {
            onPurchaseCB = cb;
        }
		
	}
    private void OnPurchaseRequest(int retCode, JSONNode node)
	{
     
    }

	/// <summary>
	/// On success it refreshes user data without a callback and shows the payment-complete alert.
	/// On failure it shows the not-delivered alert and reports false to onPurchaseCB. onPurchaseCB
	/// is never reported true here.
	/// </summary>
	public void OnItemDeliveryRequest(int retCode, JSONNode node)
	{
		if (retCode == (int)BP2Net.ERRORCODE.SUCCESS)
		{
            CSolteZo.DebugLog("Item Delivery Finished!!!");
			BP2Net.Instance.RefreshUserData(-1, null);
            CMainMenu mainMenu = null;
            if (GameObject.Find("UI Root/MainMenu(Clone)") != null)
            {
                mainMenu = GameObject.Find("UI Root/MainMenu(Clone)").GetComponent<CMainMenu>();
                if (mainMenu != null)
                {
                }
            }
			CPopupManager.Instance.ShowAlert(Localization.Get("TITLE_NOTIFICATION"), Localization.Get("PAY_COMPLETE"));
		}
		else
		{
			CPopupManager.Instance.ShowAlert(Localization.Get("TITLE_NOTIFICATION"), Localization.Get("LBL_STORE_NOT_DELIVERY"));
            if (onPurchaseCB != null)
            {
                onPurchaseCB(false);
            }
            
		}
		
        
        // Runs on both outcomes, so the connecting indicator is dismissed however the delivery
        // ended.
        CConnectingIndicator.Instance.HideAll();
	}

	/// <summary>
	/// Resends the purchase with the stored productCode and eventIdx, following the same reply path
	/// as OnCBPurchase.
	/// </summary>
	public void Complete()
	{
		CConnectingIndicator.Instance.Show(0.5f);
		BP2Net.Instance.BuyGood(productCode, eventIdx, OnBuyProduct);
	}

	/// <summary>
	/// Reports the adjusted code and the stored productItem to buyProductComplete and clears it.
	/// The stored buy popup is then dropped and user data is refreshed.
	/// </summary>
	public void OnBuyProduct(int retCode, JSONNode resultData)
	{
		int retVal = returnCodeHandling(retCode);

		if (retVal == (int)BP2Net.ERRORCODE.SUCCESS)
		{
			// The second check keeps UpdateMoney to real successes. For the inventory-limit code,
			// returnCodeHandling returns SUCCESS, so the caller is told SUCCESS but nothing is
			// deducted.
			if (retCode == (int)BP2Net.ERRORCODE.SUCCESS)
			{
				UpdateMoney();
			}
		}
		if (buyProductComplete != null)
		{
			buyProductComplete(retVal, productItem);
			buyProductComplete = null;
		}

        buyPop = null;
		BP2Net.Instance.RefreshUserData(-1, null);
		CConnectingIndicator.Instance.Hide();
    }

	/// <summary>
	/// Works as a small state machine over the level-up reward table. Step -1 finds the table and
	/// starts at row 0. A step inside the table records the row and waits for OnLevelUpReward. A
	/// step past the end finishes the run. With three rows the steps go -1, 0, 1, 2, 3, and step 3
	/// hides the indicator. Steps other than -1 require an earlier start that found the table.
	/// </summary>
	public void LevelUpReward(int step = -1)
	{
		if (step == -1)
		{
			rewardTable = null;
			levelupRewardIdx = step = 0;

			// Takes the data array of the first reward row whose type is LEVELUP_REWARD_TYPE. If
			// no row matches, the run stops after logging.
			int tblGoodsCount = BP2Net.Instance.baseData["static_tbl_goods"]["reward"].AsArray.Count;
			for (int i = 0; i < tblGoodsCount; i++)
			{
				if (BP2Net.Instance.baseData["static_tbl_goods"]["reward"][i]["type"].AsInt == LEVELUP_REWARD_TYPE)
				{
					rewardTable = BP2Net.Instance.baseData["static_tbl_goods"]["reward"][i]["data"].AsArray;
					break;
				}
			}

			if (rewardTable != null)
			{
				lastError = BP2Net.ERRORCODE.SUCCESS;
				LevelUpReward(levelupRewardIdx);
			}
			else
				CSolteZo.DebugLog("levelup reward table is null !");
		}
		else if (step < rewardTable.Count)
		{
            CSolteZo.DebugLog("levelup reward : idx " + step + " ");
            levelupRewardIdx = step;
        }
		else
		{
			// Any failed step is reported once, as the last error recorded, after all rows have
			// been tried.
			CConnectingIndicator.Instance.Hide();
			if (lastError != BP2Net.ERRORCODE.SUCCESS)
				CPopupManager.Instance.ShowAlert(lastError);
		}
	}

	/// <summary>
	/// Applies the current row only on success. A failure is remembered in lastError but does not
	/// stop the run; the index always advances to the next row.
	/// </summary>
	public void OnLevelUpReward(int retCode)
	{
		if (retCode == (int)BP2Net.ERRORCODE.SUCCESS)
		{
			UpdateInfo(rewardTable[levelupRewardIdx]); 
		}
		else
		{
			lastError = (BP2Net.ERRORCODE)retCode;
		}
		levelupRewardIdx++;
		LevelUpReward(levelupRewardIdx);
	}

	/// <summary>
	/// Credits one reward row to local inventories. The row holds comma-separated lists:
	/// itemTypeList, itemListAmount and, for some types, itemIdxList. Each entry goes through
	/// Convert.ToInt32, so an empty or non-numeric entry throws FormatException.
	/// </summary>
	public void UpdateInfo(JSONNode node)
	{
		char[] splitter = { ',' };

		string[] strTypes = ((string)node["itemTypeList"]).Split(splitter);
		string[] strAmounts = ((string)node["itemListAmount"]).Split(splitter);

		if (strTypes != null && strAmounts != null)
		{
			for (int i = 0; i < strTypes.Length; i++)
			{
				int itemType = System.Convert.ToInt32(strTypes[i]);
				// Gold, jewel and larva all add the first amount, whatever their position. For
				// example, types GOLD,JEWEL with amounts "500,30" add 500 to both gold and jewel.
				if (itemType == (int)BP2Define.ItemType.GOLD)
					BP2NetUser.Instance.gold += System.Convert.ToInt32(strAmounts[0]);
				else if (itemType == (int)BP2Define.ItemType.JEWEL)

					BP2NetUser.Instance.jewel += System.Convert.ToInt32(strAmounts[0]);
				else if (itemType == (int)BP2Define.ItemType.LARVA)
					BP2NetUser.Instance.larva += System.Convert.ToInt32(strAmounts[0]);
				else if (itemType == (int)BP2Define.ItemType.CHAR)
				{

				}
				else if (itemType == (int)BP2Define.ItemType.PET)
				{

				}
				else if (itemType == (int)BP2Define.ItemType.MPET)
				{

				}
				else if (itemType == (int)BP2Define.ItemType.SPIRIT)
				{
                    // Adds each listed spirit type only if none of that type is owned yet, so
                    // duplicates in the list or in the inventory produce no second copy.
                    string[] strItemIndex = ((string)node["itemIdxList"]).Split(splitter);
                    if (strItemIndex != null)
                    {
                        for (int j = 0; j < strItemIndex.Length; j++)
                        {
                            int itemIndex = System.Convert.ToInt32(strItemIndex[j]);

                            bool flag = false;
                            foreach (var cs in  BP2NetUser.Instance.spiritInventory)
                            {
                                if(cs.type == itemIndex)
                                {
                                    flag = true;
                                }
                            }

                            if (flag == false)
                            {
                                var addCS = new BP2NetUser.Spirit();
                                addCS.type = itemIndex;
                                BP2NetUser.Instance.spiritInventory.Add(addCS);
                            }
                        }
                    }
				}
				else if (itemType == (int)BP2Define.ItemType.ITEM)
				{
                    // Pairs itemIdxList[j] with itemListAmount[j] and stacks the amount onto an
                    // existing entry of that type, or adds a new entry. The same pairing runs
                    // again each time ITEM appears in the type list.
                    string[] strItemIndex = ((string)node["itemIdxList"]).Split(splitter);
                    if (strItemIndex != null)
                    {
                        for (int j = 0; j < strItemIndex.Length; j++)
                        {
                            int itemIndex = System.Convert.ToInt32(strItemIndex[j]);
                            int itemAmount = System.Convert.ToInt32(strAmounts[j]);

                            bool flag = false;
                            foreach (var itm in BP2NetUser.Instance.itemInventory)
                            {
                                if (itm.type == itemIndex)
                                {
                                    itm.amount += itemAmount;
                                    flag = true;
                                    break;
                                }
                            }

                            if (flag == false)
                            {
                                var addItem = new BP2NetUser.Item();
                                addItem.amount = itemAmount;
                                addItem.type = itemIndex;
                                BP2NetUser.Instance.itemInventory.Add(addItem);
                            }
                        }
                    }
				}
				else if (itemType == (int)BP2Define.ItemType.CAPSULE)
				{
                    // Adds the capsule index once per unit of its amount. For example, index "5"
                    // with amount "3" appends 5, 5, 5.
                    string[] strItemIndex = ((string)node["itemIdxList"]).Split(splitter);
                    if (strItemIndex != null)
                    {
                        for (int j = 0; j < strItemIndex.Length; j++)
                        {
                            int itemIndex = System.Convert.ToInt32(strItemIndex[j]);
                            int itemAmount = System.Convert.ToInt32(strAmounts[j]);

                            for (int k = 0; k < itemAmount; k++)
                            {
                                BP2NetUser.Instance.capsules.Add(itemIndex);
                            }
                        }
                    }
				}
				else if (itemType == (int)BP2Define.ItemType.DECK_SLOT)
				{
					int itemIndex = node["itemIdxList"].AsInt;
					if (itemIndex != -1)
					{

					}
				}
				else if (itemType == (int)BP2Define.ItemType.USERNAME)
				{
				}
				else if (itemType == (int)BP2Define.ItemType.MEDAL)
				{

				}
			}
		}
	}
	/// <summary>
	/// Same crediting rules as the JSON overload, taking parsed lists. itemTypeList must be
	/// non-null and non-empty, since its first element is read before the loop.
	/// </summary>
	public void UpdateInfo(List<int> itemTypeList, List<int> itemIdxList, List<int> itemListAmount)
	{
		// A first type of 99 (SET_ITEM in RESULT) skips the whole grant after logging.
		if (itemTypeList != null && itemTypeList[0] == 99)
		{
			CSolteZo.DebugLog("set item ....");
			return;
		}
		for (int i = 0; i < itemTypeList.Count; i++)
		{
			int itemType = itemTypeList[i];

            // As in the other overload, every currency entry adds itemListAmount[0].
            if (itemType == (int)BP2Define.ItemType.GOLD)
                BP2NetUser.Instance.gold += itemListAmount[0];
            else if (itemType == (int)BP2Define.ItemType.JEWEL)
                BP2NetUser.Instance.jewel += itemListAmount[0];
            else if (itemType == (int)BP2Define.ItemType.LARVA)
                BP2NetUser.Instance.larva += itemListAmount[0];
            else if (itemType == (int)BP2Define.ItemType.CHAR)
            {

            }
            else if (itemType == (int)BP2Define.ItemType.PET)
            {

            }
            else if (itemType == (int)BP2Define.ItemType.MPET)
            {

            }
            else if (itemType == (int)BP2Define.ItemType.SPIRIT)
            {
                if (itemIdxList != null)
                {
                    for (int j = 0; j < itemIdxList.Count; j++)
                    {
                        int itemIndex = itemIdxList[j];

                        bool flag = false;
                        foreach (var cs in BP2NetUser.Instance.spiritInventory)
                        {
                            if (cs.type == itemIndex)
                            {
                                flag = true;
                            }
                        }

                        if (flag == false)
                        {
                            var addCS = new BP2NetUser.Spirit();
                            addCS.type = itemIndex;
                            BP2NetUser.Instance.spiritInventory.Add(addCS);
                        }
                    }
                }
            }
            else if (itemType == (int)BP2Define.ItemType.ITEM)
            {
                if (itemIdxList != null)
                {
                    for (int j = 0; j < itemIdxList.Count; j++)
                    {
                        int itemIndex = itemIdxList[j];
                        int itemAmount = itemListAmount[j];

                        bool flag = false;
                        foreach (var itm in BP2NetUser.Instance.itemInventory)
                        {
                            if (itm.type == itemIndex)
                            {
                                itm.amount += itemAmount;
                                flag = true;
                                break;
                            }
                        }

                        if (flag == false)
                        {
                            var addItem = new BP2NetUser.Item();
                            addItem.amount = itemAmount;
                            addItem.type = itemIndex;
                            BP2NetUser.Instance.itemInventory.Add(addItem);
                        }
                    }
                }
            }
            else if (itemType == (int)BP2Define.ItemType.CAPSULE)
            {
                if (itemIdxList != null)
                {
                    for (int j = 0; j < itemIdxList.Count; j++)
                    {
                        int itemIndex = itemIdxList[j];
                        int itemAmount = itemListAmount[j];

                        for (int k = 0; k < itemAmount; k++)
                        {
                            BP2NetUser.Instance.capsules.Add(itemIndex);
                        }
                    }
                }
            }
            else if (itemType == (int)BP2Define.ItemType.DECK_SLOT)
			{
			}
			else if (itemType == (int)BP2Define.ItemType.USERNAME)
			{
			}
			else if (itemType == (int)BP2Define.ItemType.MEDAL)
			{

			}
		}
	}
    /// <summary>
    /// Requires at least two entries, the target and one or more materials. A shorter list logs and
    /// returns without calling complete. The price is always taken as gold, so only the gold branch
    /// below can apply.
    /// </summary>
    public void UpdateMiniPet(List<int> listMPetMaterial, int targetLevel, int targetPoint, int upgradeCost, delegateUpdateMiniPetComplete complete)
    {
        if(listMPetMaterial.Count < 2)
        {
            CSolteZo.DebugLog("list is too short");
            return;
        }
        bool isEnough = false;
        buyType = (int)BUYTYPE.GOLD;
        cost = upgradeCost;
        if (buyType == (int)BUYTYPE.JEWEL)
        {
            if (cost <= BP2NetUser.Instance.jewel)
            {
                isEnough = true;
            }
        }
        else if (buyType == (int)BUYTYPE.GOLD)
        {
            if (cost <= BP2NetUser.Instance.gold)
            {
                isEnough = true;
            }
        }
        else if (buyType == (int)BUYTYPE.FREE)
        {
            isEnough = true;
        }
        // Reset before either outcome so that cancel and failure callbacks carry int.MaxValue
        // instead of a stale idx from an earlier upgrade.
        updatedMiniPetDBIdx = int.MaxValue;
        updateMiniPetComplete = complete;
        
		if (isEnough)
        {
            minipetUpdateInventoryIdxList = listMPetMaterial;
            minipetUpdateTargetLevel = targetLevel;
            minipetUpdateTargetPoint = targetPoint;

            CConnectingIndicator.Instance.Show();
            BP2Net.Instance.UpdateMiniPetLevelUp(listMPetMaterial, targetLevel, targetPoint, upgradeCost, OnUpdateMiniPet);
        }
        else
        {
            // showStorePopup already subscribes onOpenStoreSuccess to OnHide. Adding
            // OnHideUpdateMiniPet means the caller also hears back when the popup closes, whether
            // or not the store opens.
            CAlert popup = showStorePopup((BUYTYPE)buyType);
            popup.OnHide += OnHideUpdateMiniPet;
        }
    }
	/// <summary>
	/// 미니펫 강화에서 골드 부족으로 골드 구입하지 않고 나왔을 때만 콜백
	/// </summary>
	/// <param name="p"></param>
	public void OnHideUpdateMiniPet(CPopupManager.CPopupBase p)
    {
        // Unsubscribes itself, then reports -99 together with the still-unset idx to the pending
        // level-up callback.
        p.OnHide -= OnHideUpdateMiniPet;
        if (updateMiniPetComplete != null)
        {
            updateMiniPetComplete(-99, updatedMiniPetDBIdx);
            updateMiniPetComplete = null;
        }
    }

    /// <summary>
    /// Applies a level-up reply locally. returnCodeHandling runs only for its popups; success is
    /// judged on the raw retCode, so the inventory-limit code is not treated as success here. The
    /// game data is saved on both outcomes.
    /// </summary>
    public void OnUpdateMiniPet(int retCode)
    {
        bool changeMpetLineup = false;
        returnCodeHandling(retCode);

        if (retCode == (int)BP2Net.ERRORCODE.SUCCESS)
        {
            CSolteZo.DebugLog("success");
            // The target at position list[0] is updated and its database idx recorded before any
            // removals shift positions.
            BP2NetUser.Instance.miniPetInventory[minipetUpdateInventoryIdxList[0]].level = minipetUpdateTargetLevel;
            BP2NetUser.Instance.miniPetInventory[minipetUpdateInventoryIdxList[0]].point = minipetUpdateTargetPoint;
            updatedMiniPetDBIdx = BP2NetUser.Instance.miniPetInventory[minipetUpdateInventoryIdxList[0]].idx;

            // Materials are converted from positions to database idx values first, because
            // removing by position would shift the later positions. With positions [4, 1, 2],
            // removing position 1 would move the pet at 2 down to 1.
            List<int> removeCandidateList = new List<int>();
            for(int i = 1; i < minipetUpdateInventoryIdxList.Count; i ++)
            {
                removeCandidateList.Add(BP2NetUser.Instance.miniPetInventory[minipetUpdateInventoryIdxList[i]].idx);
            }

            //list 를 다 돌아서 idx 뽑아냄 지울 떄는 그냥 무조건
            for (int i = 0; i < removeCandidateList.Count; i ++)
            {
                for (int j = 0; j < BP2NetUser.Instance.miniPetInventory.Count; j ++)
                {
                    if(removeCandidateList[i] == BP2NetUser.Instance.miniPetInventory[j].idx)
                    {
                        BP2NetUser.Instance.miniPetInventory.RemoveAt(j);
                        break;
                    }
                }
            }
            // Any lineup slot that held a consumed material is set to int.MaxValue, and the lineup
            // is then flagged for saving to the server.
            for (int i = 0; i < removeCandidateList.Count; i ++)
            {
                for (int j = 0; j < BP2NetUser.Instance.currentMiniPet.Count; j ++)
                {
                    if (removeCandidateList[i] == BP2NetUser.Instance.currentMiniPet[j])
                    {
                        BP2NetUser.Instance.currentMiniPet[j] = int.MaxValue;
                        changeMpetLineup = true;
                    }
                }
            }

            UpdateMoney();
        }

		BP2NetUser.Instance.SaveGameData();

		minipetUpdateInventoryIdxList = null;

		// When the lineup changed, the callback is deferred to onChangeMiniPetSlot, which runs
		// after the slot save. Otherwise the caller is answered here.
		if (changeMpetLineup)
		{
			BP2Net.Instance.ChangeMiniPetSlot(onChangeMiniPetSlot);
		}
		else if (updateMiniPetComplete != null)
		{
			CConnectingIndicator.Instance.Hide();
			updateMiniPetComplete(retCode, updatedMiniPetDBIdx);
			updateMiniPetComplete = null;
		}
	}
	/// <summary>
	/// 미니펫 강화 성공하고 미니펫 슬롯 서버에 저장
	/// </summary>
	/// <param name="retCode"></param>
	public void onChangeMiniPetSlot(int retCode)
	{
		// Reports the slot-save code, not the level-up code; reaching this handler already means
		// the level-up succeeded.
		if (updateMiniPetComplete != null)
		{
			updateMiniPetComplete(retCode, updatedMiniPetDBIdx);
			updateMiniPetComplete = null;
		}

		CConnectingIndicator.Instance.Hide();
	}
	/// <summary>
	/// 미니펫 인벤토리 크기 증가
	/// </summary>
	/// <param name="buyCode"></param>
	/// <param name="complete"></param>
	public void ExpandMiniPetInventory(int buyCode, delegateBuyComplete complete)
	{
		// Reads price and currency from the static_tbl_minipetstore row for buyCode. No local
		// affordability check is made before the request.
		expandMiniPetInventory = complete;
		cost = BP2Net.Instance.baseData["static_tbl_minipetstore"][buyCode]["cost"].AsInt;
		buyType = BP2Net.Instance.baseData["static_tbl_minipetstore"][buyCode]["buyType"].AsInt;

		CConnectingIndicator.Instance.Show();
		BP2Net.Instance.ExpandMiniPetInventory(buyCode, OnExpandMiniPetInventory);
	}

	/// <summary>
	/// On success it stores the new inventory capacity and deducts the table cost through
	/// UpdateMoney; restJewel is only logged. The callback is invoked on both outcomes without a
	/// null check, so a non-null complete is required.
	/// </summary>
	public void OnExpandMiniPetInventory(int retCode, int minipetMaxCount, int restJewel)
	{
		if (retCode == (int)BP2Net.ERRORCODE.SUCCESS)
		{
            CSolteZo.DebugLog("success - minipetMaxCount : " + minipetMaxCount + ", restJewel : " + restJewel);
            BP2NetUser.Instance.cntMaxInvenMPet = minipetMaxCount;

            UpdateMoney();
        }
        else
        {
			CSolteZo.DebugLog("fail : (" + retCode + " : " + BP2Net.Instance.getErrorString(retCode) + ")");
		}
		CConnectingIndicator.Instance.Hide();
		expandMiniPetInventory(retCode);
	}
	/// <summary>
	/// 복권 추첨 서버
	/// </summary>
	/// <param name="lotteryType"></param>
	/// <param name="lotteryTimes"></param>
	/// <param name="complete"></param>
	/// <param name="node"></param>
	public void Lottery(char lotteryType, int lotteryTimes, delegateLotteryComplete complete, JSONNode node)
	{
		lotteryComplete = complete;
		Debug.Log("lotteryType == " + lotteryType);
        if (lotteryType != 'N' && lotteryType != 'P' && lotteryType != 'E' && lotteryType != 'G')
        {
			if(complete != null)
            {
				complete(1024, null);
            }
            return;
        }
        CSolteZo.DebugLog("------lotteryType : " + lotteryType + " silverkey : " + BP2NetUser.Instance.silverKey + " goldkey : " + BP2NetUser.Instance.goldKey);
        bool isEnough = false;

        if ((lotteryType == 'N' && BP2NetUser.Instance.silverKey > 0) || (lotteryType == 'P' && BP2NetUser.Instance.goldKey > 0))
        {
            isEnough = true;
        }
        else
        {
            char[] split = { ',' };
            char[] split2 = { '^' };

			this.lotteryTimes = lotteryTimes;

			if (lotteryType == 'N')
            {
                string[] scont = ((string)node["static_tbl_lottery_config"][0]["buy_info"]).Split(split);
                // buy_info is a comma-separated list of entries chosen by lotteryTimes, and each
                // entry is split on '^'. For example, "1^3^100,1^3^900" with lotteryTimes 1 gives
                // buyType 3 (jewel) and cost 900. An index past the last entry throws.
                string[] buyinfo = scont[lotteryTimes].Split(split2);//keyType, buyType, cost
                buyType = System.Convert.ToInt32(buyinfo[1]);
                cost = System.Convert.ToInt32(buyinfo[2]);
            }
            else if (lotteryType == 'P')
            {
                string[] scont = ((string)node["static_tbl_lottery_config"][1]["buy_info"]).Split(split);
                string[] buyinfo = scont[lotteryTimes].Split(split2);//keyType, buyType, cost
                buyType = System.Convert.ToInt32(buyinfo[1]);
                cost = System.Convert.ToInt32(buyinfo[2]);
            }
            else if (lotteryType == 'G')
            {
                string[] scont = ((string)node["static_tbl_lottery_config"][2]["buy_info"]).Split(split);
                string[] buyinfo = scont[lotteryTimes].Split(split2);//keyType, buyType, cost
                buyType = System.Convert.ToInt32(buyinfo[1]);
                cost = System.Convert.ToInt32(buyinfo[2]);
            }
            else if (lotteryType == 'E')
            {
                string[] scont = ((string)node["static_tbl_lottery_config"][3]["buy_info"]).Split(split);
                string[] buyinfo = scont[lotteryTimes].Split(split2);//keyType, buyType, cost
                buyType = System.Convert.ToInt32(buyinfo[1]);
                cost = System.Convert.ToInt32(buyinfo[2]);
            }
            if (buyType == (int)BUYTYPE.JEWEL)
            {
                if (cost <= BP2NetUser.Instance.jewel)
                {
                    isEnough = true;
                }
            }
            else if (buyType == (int)BUYTYPE.GOLD)
            {
                if (cost <= BP2NetUser.Instance.gold)
                {
                    isEnough = true;
                }
            }
        }

        if (isEnough)//키, 잼, 금화가 충분할 때
        {
			CSolteZo.DebugLog("=====  열쇠로 뽑기 ");
			this.lotteryType = lotteryType.ToString();
			BP2Net.Instance.LotteryBoard(this.lotteryType, false, onLotteryBoard);
        }
        else
        {
            // On a shortfall only the store prompt is shown; complete is not called.
            showStorePopup((BUYTYPE)buyType);
        }
    }
    /// <summary>
    /// Gold or jewel shortfall codes open the store prompt for the buyType stored by Lottery,
    /// whatever currency the error names. lotteryComplete is called for every code and remains
    /// assigned afterwards.
    /// </summary>
    void onLotteryBoard(int retCode, JSONNode data)
    {
        if (retCode == (int)BP2Net.ERRORCODE.NOT_ENOUGH_GOLD)
        {
            showStorePopup((BUYTYPE)buyType);
			buyPop = null;
		}
        else if (retCode == (int)BP2Net.ERRORCODE.NOT_ENOUGH_JEWEL)
        {
            showStorePopup((BUYTYPE)buyType);
			buyPop = null;
		}
        else if (retCode == (int)BP2Net.ERRORCODE.SUCCESS)
        {
        }
        else
			CSolteZo.DebugLog("fail : (" + retCode + " : " + BP2Net.Instance.getErrorString(retCode) + ")");

		if (lotteryComplete != null)
		{
			lotteryComplete(retCode, data);
		}
	}
	/// <summary>
	/// 복권 추첨한 거 덱에 반영
	/// </summary>
	/// <param name="resultData"></param>
	public void UpdateInfoByLottery(JSONNode resultData)
    {
        if (resultData["isNew"].AsInt == 1)       //새로 획득했을 때
        {
            if (resultData["itemType"].AsInt == (int)BP2Define.ItemType.CHAR)
            {
                BP2NetUser.Character cs = BP2NetUser.Instance.FindCharacterInInventory(resultData["itemIdx"].AsInt);
                cs.level = resultData["afLevel"].AsInt;
            }
            else if (resultData["itemType"].AsInt == (int)BP2Define.ItemType.PET)
            {
                BP2NetUser.Pet pet = BP2NetUser.Instance.FindPetInInventory(resultData["itemIdx"].AsInt);
                if (resultData["weaponType"].AsInt == 0)   //shot
                {
                    pet.shotLevel++;
                }
				else if (resultData["weaponType"].AsInt == 1) //laser
				{
					pet.laserLevel++;
				}
				else if (resultData["weaponType"].AsInt == 2) //nuke - deprecate yet
				{

				}
			}
        }
        else
        {
            if (resultData["isPresentBox"].AsInt == 1)
            {
                return;
            }
            if (resultData["itemType"].AsInt == (int)BP2Define.ItemType.GOLD)        { BP2NetUser.Instance.gold =resultData["afAmount"].AsInt; }
            else if (resultData["itemType"].AsInt == (int)BP2Define.ItemType.JEWEL)  { BP2NetUser.Instance.jewel = resultData["afAmount"].AsInt; }
            else if (resultData["itemType"].AsInt == (int)BP2Define.ItemType.LARVA)  { BP2NetUser.Instance.larva = resultData["afAmount"].AsInt; }
            else if (resultData["itemType"].AsInt == (int)BP2Define.ItemType.CHAR)
            {
                BP2NetUser.Character cs = new BP2NetUser.Character();
                // inventoryIdx is taken from the count before Add, so it equals the new entry's
                // position in the list.
                cs.inventoryIdx = BP2NetUser.Instance.characterInventory.Count;
                cs.level = 1;
                cs.type = resultData["itemIdx"].AsInt;
                BP2NetUser.Instance.characterInventory.Add(cs);
            }
            else if (resultData["itemType"].AsInt == (int)BP2Define.ItemType.PET)
            {
                BP2NetUser.Pet pet = new BP2NetUser.Pet();
                pet.inventoryIdx = BP2NetUser.Instance.petInventory.Count;
                pet.laserLevel = 1;
                pet.shotLevel = 1;
                pet.spiritSlot = null;
                pet.type = resultData["itemIdx"].AsInt;
                BP2NetUser.Instance.petInventory.Add(pet);
            }
            else if (resultData["itemType"].AsInt == (int)BP2Define.ItemType.MPET)
            {
                BP2NetUser.MiniPet mpet = new BP2NetUser.MiniPet();
                mpet.idx = resultData["dbIdx"].AsInt;
                mpet.level = 1;
                mpet.type = resultData["itemIdx"].AsInt;
                // A new mini-pet's point is the exp value at index level - 1, which is index 0 for
                // level 1.
                mpet.point = BP2Net.Instance.GetIntFromSplitString((string)BP2Net.Instance.tblMiniPet["MiniPets"][mpet.type]["exp"], mpet.level - 1);
                BP2NetUser.Instance.miniPetInventory.Add(mpet);
            }
            else if (resultData["itemType"].AsInt == (int)BP2Define.ItemType.SPIRIT)
            {
                BP2NetUser.Spirit cs = new BP2NetUser.Spirit();
                cs.type = resultData["itemIdx"].AsInt;
                BP2NetUser.Instance.spiritInventory.Add(cs);
            }
            else if (resultData["itemType"].AsInt == (int)BP2Define.ItemType.ITEM)
            {
            }
        }
    }
	/// <summary>
	/// 밀리펫 슬롯 언락
	/// </summary>
	/// <param name="openIdx"></param>
	/// <param name="complete"></param>
	public void openMiniPetSlot(int openIdx, BP2NetResponseHandler.delegateCompleteWithReturnCode complete)
    {
        // Rejects openIdx outside 0 to minipetslotunlock.Length - 1 with NET_UNKNOWN_ERROR; a
        // length of 4 accepts 0 to 3. When the balance covers the table price, complete is passed
        // straight to UnlockMiniPetSlot and no UpdateMoney runs here. Otherwise, including for buy
        // types other than jewel or gold, only the store popup appears and complete is not called.
        bool isEnough = false;
        int retCode = (int)BP2Net.ERRORCODE.NET_UNKNOWN_ERROR;

        if (openIdx < 0 || openIdx > BP2NetUser.Instance.minipetslotunlock.Length - 1)
        {
            complete(retCode);
            return;
        }

        buyType = BP2Net.Instance.baseData["static_tbl_minipet_unlockslotdata"][openIdx]["buyType"].AsInt;
        cost = BP2Net.Instance.baseData["static_tbl_minipet_unlockslotdata"][openIdx]["buyValue"].AsInt;

        if (buyType == (int)BUYTYPE.JEWEL)
        {
            if (cost <= BP2NetUser.Instance.jewel)
            {
                isEnough = true;
            }
        }
        else if (buyType == (int)BUYTYPE.GOLD)
        {
            if (cost <= BP2NetUser.Instance.gold)
            {
                isEnough = true;
            }
        }
        if(isEnough)
        {
            BP2Net.Instance.UnlockMiniPetSlot(complete);
        }
        else
        {
            showStorePopup((CBuyManager.BUYTYPE)buyType);
        }
    }

    /// <summary>
    /// Shared first step of reply handlers. Gold or jewel shortfalls open the matching store prompt
    /// and drop the stored buy popup. The inventory-limit code is turned into SUCCESS, and other
    /// failures are logged. Callers compare the returned, possibly rewritten, code with SUCCESS.
    /// </summary>
    public int returnCodeHandling(int retCode)
    {
        if (retCode == (int)BP2Net.ERRORCODE.NOT_ENOUGH_GOLD)
        {
            showStorePopup(CBuyManager.BUYTYPE.GOLD);
            buyPop = null;
        }
        else if (retCode == (int)BP2Net.ERRORCODE.NOT_ENOUGH_JEWEL)
        {
            showStorePopup(CBuyManager.BUYTYPE.JEWEL);
            buyPop = null;
        }
        else if (retCode == INVENTORY_LIMIT_CODE)
        {
            retCode = (int)BP2Net.ERRORCODE.SUCCESS;
        }
        else if (retCode != (int)BP2Net.ERRORCODE.SUCCESS)
        {
            CSolteZo.DebugLog("fail : (" + retCode + " : " + BP2Net.Instance.getErrorString(retCode) + ")");
        }
        return retCode;
    }

    //기본 재화 보유 확인 함수
    public bool checkEnoughAsset(BUYTYPE buyType, int buyCost)
    {
        if ((buyType == BUYTYPE.JEWEL && BP2NetUser.Instance.jewel < buyCost) ||
            (buyType == BUYTYPE.GOLD && BP2NetUser.Instance.gold < buyCost) ||
            (buyType == BUYTYPE.LARVA && BP2NetUser.Instance.larva < buyCost))
        {
            showStorePopup(buyType);
            return false;
        }

        return true;
    }

    /// <summary>
    /// 재화구입 유도 함수, CAlert 통해서 보여줌
    /// </summary>
    /// <param name="buyType"></param>
    /// <returns></returns>
    public CAlert showStorePopup(BUYTYPE buyType)
    {
        string message = null;
        if (buyType == BUYTYPE.GOLD)
        {
            message = string.Format(Localization.Get("BN_LBL_GOLD")
                , Localization.Get("LBL_GOLD")
                , Localization.Get("LBL_GOLD"));
        }
        else if (buyType == BUYTYPE.JEWEL)
		{
            message = string.Format(Localization.Get("BN_LBL_JEWEL")
                , Localization.Get("LBL_JEWEL")
                , Localization.Get("LBL_JEWEL"));
        }
        else if (buyType == BUYTYPE.LARVA)
		{
            message = string.Format(Localization.Get("BN_LBL_GOLD")
                , BP2Net.Instance.GetLangText(115)
                , BP2Net.Instance.GetLangText(115));
        }

        CAlert popup = new CAlert();
        popup.SetButtonType(CAlert.BTN_TYPE.BTN_TYPE_BUY);
        popup.setExtra("type", (int)buyType);
        popup.OnHide += onOpenStoreSuccess;
        popup.Show(Localization.Get("TITLE_NOTIFICATION"), message);

        return popup;
    }

    /// <summary>
    /// Unsubscribes itself, then opens CBuy_pop on the tab for the saved type. This happens only
    /// when the alert closed with the SUCCESS reason, so dismissing the alert opens nothing.
    /// </summary>
    void onOpenStoreSuccess(CPopupManager.CPopupBase p)
    {
        p.OnHide -= onOpenStoreSuccess;
        if (((CAlert)p).isExtra("type"))
	    {
            if (((CAlert)p).closeReason == (int)CAlert.CLOSE_REASON.SUCCESS)
		    {
                BUYTYPE buyType = (BUYTYPE)((CAlert)p).getExtra("type");
                CBuy_pop popup = new CBuy_pop();
                if (buyType == BUYTYPE.JEWEL)
                {
                    popup.Show(CBuy_pop.TAB_TYPE.JEWEL);
                }
                else if (buyType == BUYTYPE.GOLD)
                {
                    popup.Show(CBuy_pop.TAB_TYPE.GOLD);
                }
                else if (buyType == BUYTYPE.LARVA)
                {
                    popup.Show(CBuy_pop.TAB_TYPE.LARBA);
                }
		    }
	    }
    }
	/// <summary>
	/// 일반 상품 구입
	/// </summary>
	/// <param name="eventIndex"></param>
	/// <param name="storeIdx"></param>
	/// <param name="buyType"></param>
	/// <param name="cost"></param>
	/// <param name="complete"></param>
	public void BuyStoreItem(ulong eventIndex, int storeIdx, int buyType, int cost, delegateBuyComplete complete)
	{
		// Unlike the other purchase paths, the cost is deducted locally before the request is
		// sent, and UpdateMoney is not used on this path.
		this.eventIdx = eventIndex;
		this.productCode = storeIdx;
		this.buyStoreItemComplete = complete;

		this.cost = cost;
		this.buyType = buyType;

		if (buyType == (int)BUYTYPE.JEWEL)
			BP2NetUser.Instance.jewel -= cost;
		else if (buyType == (int)BUYTYPE.GOLD)
			BP2NetUser.Instance.gold -= cost;

		CConnectingIndicator.Instance.Show(0.5f);

		BP2Net.Instance.BuyGood(productCode, eventIdx, OnBuyStoreItem);
		CSolteZo.DebugLog("eventIdx : " + eventIdx + " product code : " + productCode + " buyType:" + buyType + " cost:" + cost);
	}

	/// <summary>
	/// On failure it hides the indicator and shows the error; on success it leaves the indicator
	/// alone. The callback receives the raw retCode, so the inventory-limit code reaches the caller
	/// unchanged even though no alert was shown.
	/// </summary>
	public void OnBuyStoreItem(int retCode, JSONNode resultData)
	{
		int retVal = returnCodeHandling(retCode);


		if (retVal == (int)BP2Net.ERRORCODE.SUCCESS)
		{

		}
		else
		{
			CConnectingIndicator.Instance.Hide();
			lastError = (BP2Net.ERRORCODE)retVal;

			CPopupManager.Instance.ShowAlert(lastError);
		}

		if (buyStoreItemComplete != null)
		{
			buyStoreItemComplete(retCode);
			buyStoreItemComplete = null;
		}
	}
}
