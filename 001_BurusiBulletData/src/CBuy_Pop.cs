/*
 * Runs a three-tab shop popup whose rows are built from the "Items" array of the market table.
 * onInit wires the tab and close buttons, finds each tab's scroll view and grid, then calls
 * initializeShopUI. initializeShopUI turns each table node into a ProductItem and files it under
 * larva, gold or jewel by its typeReward. Show(tab) selects a tab through the same handlers the
 * tab buttons use. A buy click finds the row whose button is UIButton.current. Larva and gold rows
 * go to CBuyManager with OnBuyProduct as the callback, while jewel rows start an in-app purchase.
 */
using UnityEngine;
using System.Collections.Generic;

using SolteZo;

public class CBuy_pop : CPopupManager.CPopupBase
{
	public enum TAB_TYPE
	{
		LARBA				= 0,
		GOLD				= 1,
		JEWEL				= 2,
	}
	/// <summary>
	/// One shop row. The constructor instantiates the row prefab and fills it from the table node,
	/// and setEvent can later overlay event pricing or amounts on it.
	/// </summary>
	public class ProductItem
	{
		public GameObject					goRoot;
		public UISprite						spriteBG;
		
		public UILabel						lblBuyCost;
		public UISprite						spriteBuyType;
		public UILabel						lblAmount;
		GameObject							m_lblBonus;
		public UISprite						spriteProduct;
		public UIButton						btnProduct;
		UISprite							spriteLabel;


		/// <summary>
		/// Zero means no event has been applied yet. Once setEvent stores a nonzero index, later
		/// setEvent calls return at once.
		/// </summary>
		public ulong						EventIdx;
		public int 							itemType				= 0;
		public int 							productCode;
		public int 							order					{ get; private set; }
		public string 						name;
		public int 							buyType;
		public int 							buyCost;

		/// <summary>
		/// eventType is 0 for none, 1 for an added-amount event (makePlusEvent) and 2 for a
		/// discount (makeDiscountEvent). eventCost stays -1 unless a discount is applied.
		/// </summary>
		public int							eventType				= 0;
		public int							eventCost				= -1;
		public int 							eventAmount 			= 0;

		public SimpleJSON.JSONNode 			data;
		
		public ProductItem(SimpleJSON.JSONNode node)
		{
			// The child paths looked up below must exist in the prefab. Transform.Find returns
			// null for a missing path, and the chained GetComponent call then throws.
			goRoot 									= (GameObject)GameObject.Instantiate(Resources.Load("BP2UI/prefabs/ProductItem"));
			goRoot.SetActive(true);
			spriteBG								= goRoot.transform.Find("Background").GetComponent<UISprite>();
			m_lblBonus								= goRoot.transform.Find("Bonus").gameObject;
			lblBuyCost								= goRoot.transform.Find("Btn_Buy/BuyCost").gameObject.GetComponent<UILabel>();
			spriteBuyType							= goRoot.transform.Find("Btn_Buy/Icon").gameObject.GetComponent<UISprite>();
			spriteProduct							= goRoot.transform.Find("Item_Img").gameObject.GetComponent<UISprite>();
			lblAmount								= goRoot.transform.Find("Amount").gameObject.GetComponent<UILabel>();
			btnProduct								= goRoot.transform.Find("Btn_Buy").GetComponent<UIButton>();

			spriteLabel 							= goRoot.transform.Find("ImgLabel").GetComponent<UISprite>();
			
			productCode 							= node["idx"].AsInt;
			name									= BP2Net.Instance.GetLangText(node["idxTxtName"].AsInt);
			itemType                                = node["typeReward"].AsInt;
			buyType									= node["typeBuy"].AsInt;
			order									= node["orderBy"].AsInt;
			data									= node;
			
			// Codes 1 to 6 map to larva art, 7 to 12 to gold art and the rest to jewelry art,
			// padded to two digits. For example, code 3 gives item_Larva03, code 8 gives
			// item_Gold02 and code 14 gives item_Jewelry02.
			if(productCode < 7)			spriteProduct.spriteName				= string.Format("item_Larva{0:D2}", productCode);
			else if(productCode < 13)	spriteProduct.spriteName				= string.Format("item_Gold{0:D2}", productCode-6);
			else						spriteProduct.spriteName				= string.Format("item_Jewelry{0:D2}", productCode-12);
			
			spriteProduct.MakePixelPerfect();
			
			// Buy types 2 and 3 are priced in gold or jewels, and their price is kept in buyCost.
			// For example, 1500 shows as "1,500". Type 4 hides the icon, leaves buyCost at 0 and
			// shows a decimal price, so 1.5 shows as "1.5".
			if(buyType == 2)
			{
				spriteBuyType.spriteName			= "icon_gold";
                spriteBuyType.MakePixelPerfect();
                buyCost = node["price"].AsInt;
				lblBuyCost.text 					= string.Format("{0:#,###0}", buyCost);
			}
			else if(buyType == 3)
			{
				spriteBuyType.spriteName			= "icon_jewel";
                spriteBuyType.MakePixelPerfect();
                buyCost = node["price"].AsInt;
				lblBuyCost.text 					= string.Format("{0:#,###0}", buyCost);
			}
			else if(buyType == 4)
			{
				spriteBuyType.gameObject.SetActive(false);
				lblBuyCost.text 					= string.Format("{0:#,##0.##}", node["price"].AsFloat);
				
				// With the icon hidden, the price label is moved 16 units left and its letter
				// spacing is widened.
				Vector3 pos 						= lblBuyCost.transform.localPosition;
				lblBuyCost.transform.localPosition	= new Vector3 (pos.x - 16.0f, pos.y, pos.z);
				
				lblBuyCost.spacingX					= 2;
			}
		}

		public void setBonus(string strBonus)
		{
			m_lblBonus.SetActive(true);
			m_lblBonus.GetComponent<UILabel>().text = strBonus;
		}

		/// <summary>
		/// Matching is exact and case-sensitive. Any string other than the four shown hides the
		/// label sprite.
		/// </summary>
		public void setFlagIdx(string strFlagIndex)
		{
			spriteLabel.gameObject.SetActive(true);

			if(strFlagIndex.CompareTo("BEST") == 0)
				spriteLabel.spriteName 				= "rabel_best";
			else if(strFlagIndex.CompareTo("EVENT") == 0)
				spriteLabel.spriteName 				= "rabel_event";
			else if(strFlagIndex.CompareTo("NEW") == 0)
				spriteLabel.spriteName 				= "rabel_new";
			else if(strFlagIndex.CompareTo("SALE") == 0)
				spriteLabel.spriteName 				= "rabel_sale";
			else
				spriteLabel.gameObject.SetActive(false);
		}
		
		/// <summary>
		/// A null node is ignored. For gold and jewel rows, a discount and a plus amount can both
		/// apply. The plus event runs second, so its EVENT flag replaces SALE. Other buy types
		/// still record the index but show nothing new.
		/// </summary>
		public void setEvent(ulong eventIndex, SimpleJSON.JSONNode eventNode)
		{
			if(eventNode == null)		return;
			if(this.EventIdx > 0)		return;
				
			this.EventIdx			= eventIndex;
			
			if(buyType == 2)
			{
				if(eventNode["discountPrice"] != null)
					makeDiscountEvent(eventNode);	
				if(eventNode["eventAmount"] != null)
					makePlusEvent(eventNode);
			}
			else if(buyType == 3)
			{
				if(eventNode["discountPrice"] != null)
					makeDiscountEvent(eventNode);
				if(eventNode["eventAmount"] != null)
					makePlusEvent(eventNode);
			}
			else if(buyType == 4)
			{
				if(eventNode["eventAmount"] != null)
					makePlusEvent(eventNode);
			}
		}
		
		/// <summary>
		/// The Amount label is placed relative to LblEventAmount, 15 units further left for each
		/// character past two. It reads the label's current text, so that text must be set before
		/// this runs. For example, "1,000" gives lenAmt 3, so x = eventX - 75 - 45. Larva rows
		/// instead use offset 58, shift the event label 2 units left and shrink the font to 22.
		/// </summary>
		private void makePlusEvent(SimpleJSON.JSONNode eventNode)
		{
			eventType 							= 1;
			eventAmount 						= eventNode["eventAmount"].AsInt;

			SolteZo.CSolteZo.DebugLog("==== itemType : " + itemType);
			if(itemType != 1)
			{
				goRoot.transform.Find("LblEventAmount").gameObject.SetActive(true);
				goRoot.transform.Find("LblEventAmount").GetComponent<UILabel>().text 	= string.Format("{0:#,###0}", eventNode["eventAmount"].AsInt);
				goRoot.transform.Find("line_discount").gameObject.SetActive(true);
				goRoot.transform.Find("Arrow").gameObject.SetActive(true);

				int lenAmt 							= goRoot.transform.Find("Amount").GetComponent<UILabel>().text.Length - 2;
				Vector3 amountPos 					= lblAmount.gameObject.transform.localPosition;
				Vector3 eventAmountPos 				= goRoot.transform.Find("LblEventAmount").localPosition;
				lblAmount.gameObject.transform.localPosition	= new Vector3(eventAmountPos.x - 75.0f - (lenAmt*15.0f), amountPos.y, amountPos.z);
			}
			else
			{
				goRoot.transform.Find("LblEventAmount").gameObject.SetActive(true);
				goRoot.transform.Find("LblEventAmount").GetComponent<UILabel>().text 	= string.Format("{0:#,###0}", eventNode["eventAmount"].AsInt);
				goRoot.transform.Find("line_discount").gameObject.SetActive(true);
				goRoot.transform.Find("Arrow").gameObject.SetActive(true);
				
				Vector3 oriPos 						= goRoot.transform.Find("LblEventAmount").localPosition;
				goRoot.transform.Find("LblEventAmount").localPosition				= new Vector3(oriPos.x - 2.0f, oriPos.y, oriPos.z);
				goRoot.transform.Find("Amount").GetComponent<UILabel>().fontSize	= 22;

				int lenAmt 							= goRoot.transform.Find("Amount").GetComponent<UILabel>().text.Length - 2;
				Vector3 amountPos 					= lblAmount.gameObject.transform.localPosition;
				lblAmount.gameObject.transform.localPosition = new Vector3(oriPos.x - 58.0f - (lenAmt*15.0f), amountPos.y, amountPos.z);
			}
			setFlagIdx("EVENT");
		}
		/// <summary>
		/// Only the shown price changes. buyCost keeps the original price, and the discounted one
		/// goes into eventCost.
		/// </summary>
		private void makeDiscountEvent(SimpleJSON.JSONNode eventNode)
		{
			eventType 							= 2;

			lblBuyCost.text 					= string.Format("{0:#,###0}", eventNode["discountPrice"].AsInt);
			
			eventCost 							= eventNode["discountPrice"].AsInt;

			setFlagIdx("SALE");
		}
	}

	public GameObject							Btn_Jewelry;
	public GameObject							Btn_Gold;
	public GameObject							Btn_Larva;
	
	public UIScrollView							scrollLarva;
	public UIScrollView							scrollGold;
	public UIScrollView							scrollJewel;
	
	public UIGrid								goGridLarva;
	public UIGrid								goGridGold;
	public UIGrid								goGridJewel;

	public GameObject 							Close_Blink;

	TAB_TYPE 									currentTab;

	/// <summary>
	/// Gates the LblTexDesc label, which is touched only when this is true. The jewel tab then
	/// shows it, and the other two tabs hide it.
	/// </summary>
	bool 										m_bTexDesc				= false;

	/// <summary>
	/// Each tab's rows. The buy handlers search these to map the clicked button back to its row.
	/// </summary>
	List<ProductItem>							larvaList				= new List<ProductItem>();
	List<ProductItem>							goldList				= new List<ProductItem>();
	List<ProductItem>							jewelList				= new List<ProductItem>();

	/// <summary>
	/// The jewel row picked by the most recent jewel buy click.
	/// </summary>
	ProductItem									buyItem;

	public CBuy_pop() : base()
	{
		Init("BP2UI/Prefabs/Buy_pop");
	}
	
	protected override void onInit()
	{
		base.onInit();
		
		m_bTexDesc 									= false;

		var title 									= m_goWindow.transform.Find("AnchorTop");
		Btn_Jewelry									= title.Find("Btn_Jewelry").gameObject;
		Btn_Jewelry.GetComponent<UIButton>().onClick.Add(new EventDelegate(onClick_Jewelry));
		
		Btn_Gold									= title.Find("Btn_Gold").gameObject;
		Btn_Gold.GetComponent<UIButton>().onClick.Add(new EventDelegate(onClick_Gold));
		
		Btn_Larva									= title.Find("Btn_Larva").gameObject;
		Btn_Larva.GetComponent<UIButton>().onClick.Add(new EventDelegate(onClick_Larva));

		title.Find("BGPanel").Find("Title").Find("BtnClose").gameObject.GetComponent<UIButton>().AddOnClickOneshot(onClickBtnClose);

		var contentParent							= m_goWindow.transform;
		scrollLarva									= contentParent.Find("LarvaScroll").gameObject.GetComponent<UIScrollView>();
		scrollGold									= contentParent.Find("GoldScroll").gameObject.GetComponent<UIScrollView>();
		scrollJewel									= contentParent.Find("JewelScroll").gameObject.GetComponent<UIScrollView>();
		
		goGridLarva									= scrollLarva.transform.Find("Grid").gameObject.GetComponent<UIGrid>();
		goGridGold									= scrollGold.transform.Find("Grid").gameObject.GetComponent<UIGrid>();
		goGridJewel									= scrollJewel.transform.Find("Grid").gameObject.GetComponent<UIGrid>();

		// Passing null applies no event data here. Each call appends new rows to the grids and
		// lists.
		initializeShopUI(null);
	}

	/// <summary>
	/// Hides the connecting indicator before building rows from the returned events. retCode is not
	/// checked.
	/// </summary>
	void OnGetEventData(int retCode, SimpleJSON.JSONArray events)
	{
		CConnectingIndicator.Instance.Hide();

		initializeShopUI(events);
	}
	
	/// <summary>
	/// Sets the tab's toggle and runs its click handler before the base Show(). Only the larva
	/// branch null-checks its button and toggle.
	/// </summary>
	public void Show(TAB_TYPE defaultTab)
	{
		BP2NetUser.Instance.GAv4.LogScreen("GameMode");

		currentTab 					= defaultTab;

		switch(currentTab)
		{
		case TAB_TYPE.JEWEL:
			Btn_Jewelry.GetComponent<UIToggle>().value = true;
			onClick_Jewelry();
			break;
		case TAB_TYPE.GOLD:
			Btn_Gold.GetComponent<UIToggle>().value = true;
			onClick_Gold();
			break;
		case TAB_TYPE.LARBA:
			if(Btn_Larva != null)
			{
				if(Btn_Larva.GetComponent<UIToggle>() != null)
					Btn_Larva.GetComponent<UIToggle>().value = true;
				else
					SolteZo.CSolteZo.DebugLog("btn_larva uitoggle is null");
			}
			else
				SolteZo.CSolteZo.DebugLog("btn_larva is null");

			onClick_Larva();
			break;
		}

		Show();
	}

	protected override void onShow()
	{
		base.onShow();
	}
	
	/// <summary>
	/// The amount label shows countDefault. The bonus is countEvent, plus (eventAmount - amount)
	/// when a plus event is set. For example, 100 + (1200 - 1000) = 300 shows "+ 300", while a
	/// bonus of 0 or less shows nothing.
	/// </summary>
	void initializeShopUI(SimpleJSON.JSONArray events)
	{
		SimpleJSON.JSONArray marketTable			= BP2Net.Instance.tblMarket["Items"].AsArray;
		
		int itemType;
		ProductItem item;

		// With the offset at 0, ix indexes the market table directly.
		int beginNode								= 0;
		
		for(int ix = 0, listSize = marketTable.Count; ix < listSize; ++ix)
		{
			SimpleJSON.JSONNode node		= marketTable[beginNode+ix];
			itemType						= node["typeReward"].AsInt;
			item							= new ProductItem(node);

			item.lblAmount.text 			= string.Format("{0:#,###0}", (int)node["countDefault"].AsInt);
			
			int bonus						= node["countEvent"].AsInt;
			if(item.eventType == 1)
				bonus						+= (item.eventAmount - (int)node["amount"].AsInt);
			
			if(bonus > 0)
				item.setBonus(string.Format("+ {0:#,###0}", bonus));
			
			// typeReward 1, 2 and 3 select the larva, gold and jewel tab. Any other value leaves
			// the row outside every grid and list.
			switch(itemType)
			{
			case 1:
				item.btnProduct.AddOnClick(onClickBuyLarva);
				goGridLarva.AddChild(item.goRoot.transform);
				item.goRoot.transform.localScale			= Vector3.one;

				larvaList.Add(item);
				break;
				
			case 2:
				item.btnProduct.AddOnClick(onClickBuyGold);
				goGridGold.AddChild(item.goRoot.transform);
				item.goRoot.transform.localScale			= Vector3.one;
				
				goldList.Add(item);
				break;
				
			case 3:
				item.btnProduct.AddOnClick(onClickBuyJewel);
				goGridJewel.AddChild(item.goRoot.transform);
				item.goRoot.transform.localScale			= Vector3.one;

				// The jewel price text comes from the store by the row's position among jewel
				// rows, counting the first as 0. The table order must therefore match the store's
				// item order.
				item.lblBuyCost.text						= BP2NetTelvirix.Instance.GetItemPrice(jewelList.Count);
				
				jewelList.Add(item);
				break;
			}
		}
		
		// All grids are laid out and scrolled to the start once, after every row has been added.
		goGridLarva.Reposition();
		scrollLarva.ResetPosition();
		goGridGold.Reposition();
		scrollGold.ResetPosition();
		goGridJewel.Reposition();
		scrollJewel.ResetPosition();
	}

	/// <summary>
	/// Sets the larva toggle on and the others off, and shows only the larva scroll view before
	/// relaying it out.
	/// </summary>
	public void onClick_Larva()
	{
		currentTab				= TAB_TYPE.LARBA;
		Btn_Larva.GetComponent<UIToggle>().value = true;
		Btn_Gold.GetComponent<UIToggle>().value = false;
		Btn_Jewelry.GetComponent<UIToggle>().value = false;
		
		scrollGold.gameObject.SetActive(false);
		scrollJewel.gameObject.SetActive(false);
		scrollLarva.gameObject.SetActive(true);

		if(m_bTexDesc)
		m_goWindow.transform.Find("AnchorTop/LblTexDesc").gameObject.SetActive(false);

		goGridLarva.Reposition();
		scrollLarva.ResetPosition();
	}
	
	public void onClick_Gold()
	{
		currentTab								= TAB_TYPE.GOLD;
		Btn_Gold.GetComponent<UIToggle>().value = true;
		Btn_Larva.GetComponent<UIToggle>().value = false;
		Btn_Jewelry.GetComponent<UIToggle>().value = false;
		
		scrollLarva.gameObject.SetActive(false);
		scrollJewel.gameObject.SetActive(false);
		scrollGold.gameObject.SetActive(true);


		if(m_bTexDesc)
		m_goWindow.transform.Find("AnchorTop/LblTexDesc").gameObject.SetActive(false);

		goGridGold.Reposition();
		scrollGold.ResetPosition();
	}
	
	public void onClick_Jewelry()
	{
		currentTab								= TAB_TYPE.JEWEL;
		Btn_Jewelry.GetComponent<UIToggle>().value = true;
		Btn_Gold.GetComponent<UIToggle>().value = false;
		Btn_Larva.GetComponent<UIToggle>().value = false;
		
		scrollGold.gameObject.SetActive(false);
		scrollLarva.gameObject.SetActive(false);
		scrollJewel.gameObject.SetActive(true);

		if(m_bTexDesc)
		m_goWindow.transform.Find("AnchorTop/LblTexDesc").gameObject.SetActive(m_bTexDesc);

		goGridJewel.Reposition();
		scrollJewel.ResetPosition();
	}

	public void onClickBtnBack()
	{
		Hide();
	}
	
	/// <summary>
	/// UIButton.current is the button whose click is being handled. The row is found by comparing
	/// buttons, and if none matches, nothing is bought.
	/// </summary>
	public void onClickBuyLarva()
	{
		ProductItem item						            = null;

		foreach(ProductItem i in larvaList)
		{
			if(i.btnProduct == UIButton.current)
			{
				item							= i;
				break;
			}
		}			

		if(item == null)		return;

		CBuyManager.Instance.BuyProduct(item, this, OnBuyProduct);
	}

	/// <summary>
	/// A retCode of 1 shows the purchase-complete alert. Any other value is shown as a BP2Net error
	/// code.
	/// </summary>
	public void OnBuyProduct(int retCode, ProductItem item)
    {
        if (retCode == 1)
        {
            CPopupManager.Instance.ShowAlert(string.Empty, Localization.Get("BP_LBL_COMPLETE_BUY"));
        }
        else
        {
            CPopupManager.Instance.ShowAlert((BP2Net.ERRORCODE)retCode);
		}
	}
	
	public void onClickBuyGold()
	{
        ProductItem item = null;

		foreach(ProductItem i in goldList)
		{
			if(i.btnProduct == UIButton.current)
			{
				item							= i;
				break;
			}
		}
		
		if(item == null)		return;

        CBuyManager.Instance.BuyProduct(item, this, OnBuyProduct);
	}
	/// <summary>
	/// Saves countDefault plus countEvent as the expected jewel count before the purchase starts.
	/// The in-app item index is productCode minus 13, so code 13 maps to 0 and code 15 maps to 2.
	/// </summary>
	public void onClickBuyJewel()
	{
        buyItem                                     = null;

		foreach(ProductItem i in jewelList)
		{
			if(i.btnProduct == UIButton.current)
			{
				buyItem							= i;
				break;
			}
		}
        
        BP2NetUser.Instance.iapBuyJewel                     = buyItem.data["countDefault"].AsInt + buyItem.data["countEvent"].AsInt;
        BP2NetUser.Instance.SaveGameData();
        BP2NetTelvirix.Instance.BuyInappItem(buyItem.productCode - 13);
	}

	
	/// <summary>
	/// Uses integer division, so 50/10 gives 5 and 15/10 gives 1. For example, origin amount 100
	/// with buyValue 10 and current amount 550 with buyValue 50 give 550 - 100*5 = 50. An
	/// originBuyValue of 0 throws DivideByZeroException.
	/// </summary>
	int getBonus(SimpleJSON.JSONNode originNode, SimpleJSON.JSONNode curNode)
	{
		int ret									= 0;
		
		int originAmount						= originNode["amount"].AsInt;
		int currentAmount						= curNode["amount"].AsInt;
		
		int originBuyValue						= originNode["buyValue"].AsInt;
		int currentBuyValue						= curNode["buyValue"].AsInt;
		
		ret 									= currentAmount - (originAmount * (currentBuyValue / originBuyValue));
		
		SolteZo.CSolteZo.DebugLog("====Bonus Count : " + ret);
		return ret;
	}

	public void OnClickBuySpecialMatchTicket()
	{
		Debug.Log("아아아아아아아아아 지웠는데 콜된다. 젠장맞을~~~!");
	}

	/// <summary>
	/// Unsubscribes itself first so one alert success triggers one purchase. It then reads the
	/// store index, buy type and cost stored on the alert and forwards them.
	/// </summary>
	public void OnCBPurchase(CAlert popup)
	{
		popup.OnSuccess								-= OnCBPurchase;
		int storeIdx								= (int)popup.getExtra("storeIdx");
		int buyType									= (int)popup.getExtra("buyType");
		int itemCost								= (int)popup.getExtra("itemCost");
		CBuyManager.Instance.BuySpecialMatchTicket(storeIdx, buyType, itemCost);
	}
}
