/*
 * Runs the screen shown before a single-player run, where the player picks boosters and one of
 * three difficulty modes costing 1, 2 or 3 larva. Four BoostItem wrappers tie the scene objects
 * "Item1" to "Item4" to rows of the item table and to the player's itemInventory. Clicking a
 * booster toggles it, records its type in BP2NetUser.currentItem, and buys one unit with gold or
 * jewels when none is owned. Picking a mode sets CCarrier.mapDifficulty and nextPageReady. The
 * next OnClickBackToMain then refreshes user data, and onRefreshUserData spends the chosen
 * boosters and loads the "loading" scene; with no mode picked it returns to the main menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using  SolteZo;
using  SimpleJSON;

// 게임모드 캡슐 선택화면
public class CGameMode : CBaseScreen
{
	/// <summary>
	/// Wraps one booster slot: its highlight and off sprites, its amount or price label, and its
	/// buy-type icon.
	/// </summary>
	public class BoostItem
	{
		public UISprite spriteProduct;
		public UISprite spriteProduct_off;
		public string spriteItemName;
		public UILabel lblAmount;
		public GameObject iconBuyType;
		/// <summary>
		/// Found by name "Item" plus the 1-based item index, so the scene must contain Item1 to
		/// Item4.
		/// </summary>
		public GameObject root { get; private set; }
		public Transform trsRoot { get; private set; }

		public string description { get; private set; }

		/// <summary>
		/// 1-based item type; itemInventory and the item table are indexed with type-1.
		/// </summary>
		public int type;
		// 1=chip1, 2=chip2, 3=energy, 4=noWall
		public int amount; // 보유 개수
		public int cost;
		// 유료아이템 체크용
		public bool isPremium;

		/// <summary>
		/// Starts with the highlight sprite hidden. itemIdx must be 1 to 4, or the imageIdx lookup
		/// throws.
		/// </summary>
		public BoostItem(int itemIdx, string description, int amount, bool isPremium)
		{
			root = GameObject.Find("Item" + itemIdx);
			trsRoot = root.transform;

			spriteProduct = trsRoot.Find( "Boost" ).GetComponent<UISprite>();
			spriteProduct.gameObject.SetActive( false );

			spriteProduct_off = trsRoot.Find( "Boost_off" ).GetComponent<UISprite>();

			lblAmount = trsRoot.Find("NameBG").Find("LblName").GetComponent<UILabel>();
			iconBuyType = trsRoot.Find("NameBG").Find("ImgBuyType").gameObject;

			this.description = description;
			this.amount = amount;

			this.type = itemIdx;
			this.isPremium = isPremium;

			// Maps item 1 to "Boost_2", item 2 to "Boost_4", item 3 to "Boost_1" and item 4 to
			// "Boost_8", with matching "Boost_off_" sprites.
			int[] imageIdx = new int[]{2,4,1,8};
			spriteProduct.spriteName = "Boost_" + imageIdx[itemIdx - 1];
			spriteProduct_off.spriteName = "Boost_off_" + imageIdx[itemIdx - 1];

			setAmount(amount, false);
		}

		/// <summary>
		/// Replaces the description and sets the localized item name from the table row; a null row
		/// keeps the constructor's description.
		/// </summary>
		public void setName(JSONNode node)
		{
			if( node != null ) {
				description = BP2Net.Instance.GetLangText( node["idxTxtDesc"].AsInt );
				spriteItemName = BP2Net.Instance.GetLangText( node["idxTxtName"].AsInt );
			}
		}

		/**
		 * return : amount of remained item
		 */
		public int setAmount(int amount, bool bIsActive)
		{
			// An unselected item with none left shows its table price and the buy-type icon.
			// Otherwise the given count is shown and the icon is hidden. The return value is the
			// stored amount field, not the argument.
			if( amount == 0 && !bIsActive )
			{
				int _gold = BP2Net.Instance.tblItem["Items"][type-1]["price"].AsInt;
				lblAmount.text = string.Format( "{0:#,###0}", _gold );
				iconBuyType.SetActive(true);
			}
			else
			{
				lblAmount.text = string.Format( "{0:#,###0}", amount );
				iconBuyType.SetActive(false);
			}

			// Only an inactive call hides the highlight; an active call leaves it as it is.
			if( !bIsActive )
				spriteProduct.gameObject.SetActive( false );

			return this.amount;
		}

		public void setItemSelect(bool isSelected)
		{
			spriteProduct.gameObject.SetActive(isSelected);
		}

		/// <summary>
		/// Select and DeSelect keep the highlight and the inventory's isActive flag in step.
		/// </summary>
		public void Select()
		{
			spriteProduct.gameObject.SetActive( true );
			BP2NetUser.Instance.itemInventory[type - 1].isActive = true;
		}

		public void DeSelect()
		{
			spriteProduct.gameObject.SetActive(false);
			BP2NetUser.Instance.itemInventory[type - 1].isActive = false;
		}
	}
	
	/// <summary>
	/// Cleared when returning to the main menu.
	/// </summary>
	public bool Dual = false;
	/// <summary>
	/// Set by any mode button; it blocks further mode clicks and makes OnClickBackToMain start the
	/// game instead of going back.
	/// </summary>
	public bool nextPageReady = false;

	/// <summary>
	/// Re-enabled at the start of OnClickBackToMain.
	/// </summary>
	public BoxCollider[] Colliders;
	public GameObject Doing;

	private GameObject m_OverlayHelp;

	public GameObject Dual_Blink;
	public GameObject God_Blink;
	public GameObject Maniac_Blink;
	public GameObject Original_Blink;
	
	/// <summary>
	/// Reset to 0 on show and by every mode button.
	/// </summary>
	private int m_nNextMode = 0;
	
	/// <summary>
	/// Raised by Add_Pop and lowered by Minus_Pop when registered popups show and hide.
	/// </summary>
	private int PopUpCount = 0;
	
	public UILabel Item_Desc;
	
	public UISprite itemImg;
	public UILabel itemName;

	public UILabel Desc_Default;
	public GameObject Scroll;

	/// <summary>
	/// Points at the instance most recently initialized.
	/// </summary>
	public static CGameMode current;

	/// <summary>
	/// -1 means no booster is selected.
	/// </summary>
	private int m_nSelItem;

	public List<BoostItem> itemList;
	
	public override void Init(bool hasBackKey)
	{
		base.Init(hasBackKey);
		
		CSolteZo.DebugLog("Init(" + hasBackKey + ")");
		m_nSelItem = -1;
		current = this;
	}
	
	public override void OnShow()
	{
		// The count labels show each mode's larva cost, matching what onClick_Original,
		// onClick_Maniac and onClick_God subtract.
		m_nNextMode = 0;

		PopUpCount = 0;

		((UILabel)transform.Find( "02_Single/Mode_Original/Box/Count" ).gameObject.GetComponent( "UILabel" )).text = "x " + 1;
		((UILabel)transform.Find( "02_Single/Mode_Maniac/Box/Count" ).gameObject.GetComponent( "UILabel" )).text = "x " + 2;
		((UILabel)transform.Find( "02_Single/Mode_God/Box/Count" ).gameObject.GetComponent( "UILabel" )).text = "x " + 3;

		// Locks are only hidden here once a mode is unlocked; nothing in this method shows them
		// again.
		if( BP2NetUser.Instance.bFlagOpenManiac ) {
			transform.Find( "02_Single/Mode_Maniac/Lock" ).gameObject.SetActive( false );
		}
		if( BP2NetUser.Instance.bFlagOpenGod ) {
			transform.Find( "02_Single/Mode_God/Lock" ).gameObject.SetActive( false );
		}

		makeBoosterList();
		
		ShowOverlayHelp();

		UI2DSprite scene_background = transform.Find( "Background" ).GetComponent<UI2DSprite>();
			scene_background.width = (int)( Screen.width * screenAspect );


		BP2NetUser.Instance.GAv4.LogScreen( "GameMode" );
    }


	/// <summary>
	/// Unsubscribes itself, so each popup that registered it is counted once on show.
	/// </summary>
	private void Add_Pop( CPopupManager.CPopupBase a )
	{
		a.OnShow -= Add_Pop;
		PopUpCount++;
		CSolteZo.DebugLog ( "Add!!!!!!!!!!! == " + PopUpCount );
	}
	
	private void Minus_Pop( CPopupManager.CPopupBase a )
	{
		a.OnHide -= Minus_Pop;
		PopUpCount--;
		CSolteZo.DebugLog ( "Minus!!!!!!!!!!! == " + PopUpCount );
	}

	/// <summary>
	/// The tutorial overlay closes before anything else. While the connecting indicator is shown,
	/// the back key does nothing on this screen. When popups are open, the top one is closed.
	/// </summary>
	public override void OnBackKeyReleased ()
	{
		if( CPopupManager.Instance.popupCount() == 0 )
		{
			if( m_OverlayHelp != null && m_OverlayHelp.activeSelf )
			{
				this.OnClick_OverlayHelp();
			}
            else if (!CConnectingIndicator.Instance.bShow) { // 닫기 버튼이 없어서 표시 중에는 무시
				OnClickBackToMain();
			}
		}
		else if( !CPopupManager.Instance.HideTop() )
		{

		}
		
		base.OnBackKeyReleased();
	}
	
	/// <summary>
	/// Loads the tutorial overlay from the asset bundle only until it has been dismissed once. It
	/// is parented to this screen with unit scale and zero offset, and its click handler fires a
	/// single time.
	/// </summary>
	private void ShowOverlayHelp()
	{
		if ( BP2NetUser.Instance.bFlagTutoGameMode == false ) {
			m_OverlayHelp = CSolteZo.Instance.assetBundleManager.Load( CSolteZo.Instance.sceneManager.screenPackageName + "GameModeOverlayHelp" );
			m_OverlayHelp.transform.parent = transform;
			m_OverlayHelp.transform.localScale = Vector3.one;
			m_OverlayHelp.transform.localPosition = Vector3.zero;
			
			m_OverlayHelp.GetComponent<UIButton>().AddOnClickOneshot( OnClick_OverlayHelp );
			
			m_OverlayHelp.SetActive( true );
		}
	}
	
	/// <summary>
	/// Saves the tutorial flag so ShowOverlayHelp does not load the overlay again.
	/// </summary>
	public void OnClick_OverlayHelp()
	{
		GameObject.Destroy(m_OverlayHelp);
		m_OverlayHelp = null;
		
		BP2NetUser.Instance.bFlagTutoGameMode = true;
		BP2NetUser.Instance.SaveGameData();
	}
	
	public void onClick_Dual()
	{
	}
	
	public void OnClick_BtnRanking()
	{
	}
	
		private void SingleModeEventUI(int actionType, int value)
		{
		}
	
	/// <summary>
	/// Waits 0.2 seconds, then proceeds as OnClickBackToMain does.
	/// </summary>
	private IEnumerator Fade()
	{
		yield return new WaitForSeconds(0.2f);
		OnClickBackToMain();
	}
	
	public void OnClickBackToMain()
	{
		foreach ( BoxCollider coll in Colliders ) {
			coll.enabled = true;
		}
		
		string strNextScene = string.Empty;
		
		if ( nextPageReady ) {
            // Continues in onRefreshUserData once the refresh reports back.
            BP2Net.Instance.RefreshUserData(-1, this.onRefreshUserData);
		} else {
			Dual = false;
			strNextScene = "MainMenu";
			
			CSceneManager a = (CSceneManager)CSolteZo.Instance.sceneManager;
			a.DoNextScreen( strNextScene );
		}

	}

    /// <summary>
    /// Finalizes the chosen setup and leaves for the game. The return code is not examined.
    /// </summary>
    void onRefreshUserData(int retCode)
    {
			Original_Blink.SetActive( false );
			Maniac_Blink.SetActive( false );		
			God_Blink.SetActive( false );

			// Each selected booster type spends one unit. For example, currentItem [1, 3]
			// decrements inventory slots 0 and 2; a unit bought on click (amount set to 1) drops
			// to 0 here.
			for(int i=0;i<BP2NetUser.Instance.currentItem.Count;i++)
			{
				BP2NetUser.Instance.itemInventory[BP2NetUser.Instance.currentItem[i] - 1].amount--;
			}
			BP2NetUser.Instance.SaveGameData();

			CCarrier.Instance.SetState( CCarrier.STATE.INGAME_SINGLE_PLAY );

		// Clears popups, unloads unused assets and forces a GC before loading the "loading" scene.
		CPopupManager.Instance.RemoveAll();

			Resources.UnloadUnusedAssets();
			System.GC.Collect();

			Application.LoadLevel("loading" );
    }
	
	public override void OnHide(CBaseScreen nextscreen)
	{
		base.OnHide(nextscreen);
	}
	
	/// <summary>
	/// On first use, builds four BoostItems from table rows 0 to 3 with the owned amounts and hooks
	/// their clicks. Later calls reuse them, refresh their labels and clear their toggles. Both
	/// paths empty currentItem so selections from a previous visit do not carry over, and both
	/// reset the detail panel to the default text.
	/// </summary>
	private void makeBoosterList() 
	{
		if( itemList == null ) {
			itemList = new List<BoostItem>();
 
			BP2NetUser.Instance.currentItem.Clear();
			for ( int i = 0; i < 4; ++i )
			{
				JSONNode nodeItem = BP2Net.Instance.tblItem["Items"][i];
				int amount = BP2NetUser.Instance.itemInventory[i].amount;
				
				// 아이템 인덱스(1~4)에 해당 설명을 가져온다
				string description = BP2Net.Instance.GetLangText( nodeItem["idxTxtDesc"].AsInt );
				
				BoostItem item = new BoostItem( i+1, description, amount, false );
				item.setName( BP2Net.Instance.tblItem["Items"][item.type-1] );
				item.root.GetComponent<UIButton>().AddOnClick(OnClickBoostItem);
				
				item.trsRoot.GetComponent<UIButton>().enabled = true;
				
				itemList.Add( item);
			}
		} else {
			BP2NetUser.Instance.currentItem.Clear();
			for (int i = 0 ; i < 4; ++i )
			{
				BoostItem item = itemList[i];
				item.setAmount( BP2NetUser.Instance.itemInventory[i].amount, false );
				item.root.GetComponent<UIToggle>().value = false;
			}
		}		

		Desc_Default.gameObject.SetActive( true );
		itemImg.gameObject.SetActive( false );
		
		m_nSelItem = -1;
	}

	/// <summary>
	/// Destroys the slot objects and nulls the list, so the next makeBoosterList rebuilds from
	/// scratch.
	/// </summary>
	private void clearList()
	{
		if (itemList != null && itemList.Count > 0) {
			foreach ( BoostItem item in itemList )
				UnityEngine.Object.Destroy( item.root );

			itemList.Clear();
			itemList = null;
		}
	}
	
	/// <summary>
	/// Identifies the clicked slot by matching UIButton.current's transform, updates the detail
	/// panel, then applies the toggle. Turning on with units owned only lowers the displayed count;
	/// the inventory is decremented later in onRefreshUserData. Turning on with none owned attempts
	/// a one-unit purchase. Turning off restores the label and removes the type from currentItem.
	/// </summary>
	public void OnClickBoostItem()
	{
		CSolteZo.DebugLog ( "=== OnClickBoostItem" );

		BoostItem boostItem = null;

		// BoostItem 리스트에서 해당 전구 찾기
		foreach ( BoostItem item in itemList )
		{
			if( item.trsRoot == UIButton.current.gameObject.transform )
			{
				boostItem = item as BoostItem;
				break;
			}
		}

		if( boostItem == null )
		{
			boostItem.root.GetComponent<UIToggle>().value = false;
			CSolteZo.DebugLog ( "OnClickBoostItem : cannot find item" );
			return;
		}
		

		if( boostItem != null )
		{
			UIToggle toggle = boostItem.root.GetComponent<UIToggle>();

			CSolteZo.DebugLog ( "====current item toggle value : " + toggle.value );
			
			itemImg.spriteName = boostItem.spriteProduct.spriteName;
			itemName.text = boostItem.spriteItemName;
			Item_Desc.text = boostItem.description;

			// The remaining count comes from the inventory, not from BoostItem.amount.
			int nRemain = BP2NetUser.Instance.itemInventory[boostItem.type-1].amount;
			if( toggle.value )
			{
				// 부스터가 하나라도 남아있으면
				if( nRemain > 0 )
				{
					// For example, with 3 owned the label shows 2 while the inventory still holds
					// 3 until the run starts.
					nRemain--;

					boostItem.setAmount( nRemain, true );                                                 //부스트 수량
					BP2NetUser.Instance.currentItem.Add( boostItem.type );
				}
				else
				{
					// The table's buyType selects the currency: 2 takes gold and 3 takes jewels.
					// The purchase sets the owned amount to 1.
					int nBuyType = BP2Net.Instance.tblItem["Items"][boostItem.type-1]["buyType"].AsInt;
					int cost  = BP2Net.Instance.tblItem["Items"][boostItem.type-1]["price"].AsInt;
					if( CBuyManager.Instance.checkEnoughAsset( (CBuyManager.BUYTYPE)nBuyType, cost ) )
					{
						if( nBuyType == 2 )
						{
							BP2NetUser.Instance.gold -= cost;
							BP2NetUser.Instance.itemInventory[boostItem.type-1].amount = 1;
						}
						else if( nBuyType == 3 )
						{
							BP2NetUser.Instance.jewel -= cost;
							BP2NetUser.Instance.itemInventory[boostItem.type-1].amount = 1;
						}

						// nRemain is 0 here and the call is active, so the label shows "0" rather
						// than the price.
						boostItem.setAmount( nRemain, true );    
						BP2NetUser.Instance.itemInventory[boostItem.type-1].isActive = true;

						BP2NetUser.Instance.currentItem.Add( boostItem.type );
					}
					else
					{
						// With too little currency the toggle is switched back off and the slot is
						// not selected.
						boostItem.root.GetComponent<UIToggle>().value = false;
						return;
					}
				}

				boostItem.Select();
				BP2NetUser.Instance.SaveGameData();
			}
			else
			{
				boostItem.DeSelect();

				// List.Remove drops only the first matching entry of the type.
				if( ((UIToggle)boostItem.root.GetComponent("UIToggle")).enabled ) {
					boostItem.setAmount( nRemain, false );
					m_nSelItem = -1;
					BP2NetUser.Instance.currentItem.Remove( boostItem.type );
				}
				BP2NetUser.Instance.SaveGameData();
			}


			itemImg.gameObject.SetActive( true );
			Desc_Default.gameObject.SetActive( false );
		}
	}

	/// <summary>
	/// Reports whether the given type is among the selected boosters.
	/// </summary>
	bool checkSelectedBoostItem(int itemType)
	{
		bool result = false;
		
		foreach(int i in BP2NetUser.Instance.currentItem)
		{
			if( i == itemType )
			{
				result = true;
				break;
			}
		}
		
		return result;
	}

	/// <summary>
	/// Ignored once a mode is chosen. It requires the mini-pet check and 1 larva, selects
	/// difficulty 0, replays the blink tween from its start, and spends the larva right away.
	/// </summary>
	public void onClick_Original()
	{

        if(nextPageReady)
            return;

        if( CheckInventoryMiniPet() && CBuyManager.Instance.checkEnoughAsset( CBuyManager.BUYTYPE.LARVA, 1 ) ) {
            CCarrier.Instance.mapDifficulty = 0;

            nextPageReady = true;
            m_nNextMode = 0;

            Original_Blink.SetActive( true );
            Original_Blink.GetComponent<UITweener>().ResetToBeginning();
            Original_Blink.GetComponent<UITweener>().PlayForward();

			BP2NetUser.Instance.larva--;
        }
	}
	
	/// <summary>
	/// Also requires Maniac to be unlocked. It costs 2 larva and selects difficulty 1.
	/// </summary>
	public void onClick_Maniac()
	{

        if (nextPageReady)
            return;

		if( BP2NetUser.Instance.bFlagOpenManiac 
		   && CheckInventoryMiniPet() 
		   && CBuyManager.Instance.checkEnoughAsset( CBuyManager.BUYTYPE.LARVA, 2)	)
		{	
			CCarrier.Instance.mapDifficulty = 1;

			nextPageReady = true;
			m_nNextMode = 0;	
			
			Maniac_Blink.SetActive( true );
			Maniac_Blink.GetComponent<UITweener>().ResetToBeginning();
			Maniac_Blink.GetComponent<UITweener>().PlayForward();

			BP2NetUser.Instance.larva -= 2;
		}
	}
	
	/// <summary>
	/// Also requires God to be unlocked. It costs 3 larva and selects difficulty 2.
	/// </summary>
	public void onClick_God()
	{
        if (nextPageReady)
            return;

		if( BP2NetUser.Instance.bFlagOpenGod 
		   && CheckInventoryMiniPet() 
		   && CBuyManager.Instance.checkEnoughAsset( CBuyManager.BUYTYPE.LARVA, 3)	)
		{
			CCarrier.Instance.mapDifficulty = 2;

			nextPageReady = true;
			m_nNextMode = 0;
			
			God_Blink.SetActive( true );		
			God_Blink.GetComponent<UITweener>().ResetToBeginning();
			God_Blink.GetComponent<UITweener>().PlayForward();

			BP2NetUser.Instance.larva -= 3;
		}
	}

	/// <summary>
	/// Passes when the mini-pet inventory has room. When it is full, the first call shows a
	/// warning, sets a flag and returns false; later calls return true. For example, with max 30
	/// and 30 pets, the first click warns and the next click proceeds.
	/// </summary>
	private bool CheckInventoryMiniPet() 
	{
		if( BP2NetUser.Instance.miniPetInventory.Count >= BP2NetUser.Instance.cntMaxInvenMPet )
		{
			if( !BP2NetUser.Instance.bFlagCheckInventoryMPet ) {
				CAlert popup = new CAlert ();
				string _desc = BP2Net.Instance.GetLangText( 282 );
				string _title = BP2Net.Instance.GetLangText( 12 );
				popup.SetButtonType ( CAlert.BTN_TYPE.BTN_TYPE_CONFIRM );
				popup.Show ( _desc, _title );

				BP2NetUser.Instance.bFlagCheckInventoryMPet  =true;
			} 
			else {
				return true;
			}
		}
		else
		{
			return true;
		}
		return false;
	}
}
