/*
 * Popup for a victory reward: Show(bonusItem) looks the id up in the second reward group of
 * BP2Net's static_tbl_goods, sets the icon, amount and a localized "got it" line by item type,
 * resizes the icon and opens the window. onInit caches the child widgets Show fills and wires the
 * Get button to close the popup.
 */
using BP2UI;
using SolteZo;

public class CVS_2P_Present : CPopupManager.CPopupBase
{
	public UnityEngine.GameObject Btn_Get = null;
	public UISprite Item_Img = null;
	public UnityEngine.GameObject Product = null;
	public UnityEngine.GameObject Type_text = null;
	public UnityEngine.GameObject Reward = null;
	public UILabel Gift_Desc = null;
	/// <summary>
	/// Two particle objects under Particle; onInit fills both slots and onClickBtnBack deactivates
	/// them.
	/// </summary>
	public UnityEngine.GameObject[] _particle = new UnityEngine.GameObject[2];
	
	public CVS_2P_Present()
	{
		// Prefab path used by the base popup; the child names looked up in onInit must exist in
		// it.
		this.Init("BP2UI/Prefabs/VS_2P_Present");
	}
	
	protected override void onInit()
	{		
		UnityEngine.GameObject AnchorCenter = this.m_goWindow.transform.Find("Anchor_Center").gameObject;
		
		_particle[0] = AnchorCenter.transform.Find("Particle").Find("2P_present").gameObject;
		_particle[1] = AnchorCenter.transform.Find("Particle").Find("SubEmitter").gameObject;
		
		this.Btn_Get = AnchorCenter.transform.Find("Btn_Get").gameObject;
		this.Btn_Get.GetComponent<UIButton>().onClick.Add(new EventDelegate(this.onClick_Get));
		this.Item_Img = AnchorCenter.transform.Find("Item_Img").gameObject.GetComponent<UISprite>();

		this.Reward = AnchorCenter.transform.Find ("Reward").gameObject;
		this.Product = this.Reward.transform.Find ("Product").gameObject;
		this.Type_text = this.Reward.transform.Find ("Type_Img").gameObject;

		this.Gift_Desc = AnchorCenter.transform.Find("Gift_Desc").gameObject.GetComponent<UILabel>();
		// The gift description label starts hidden and nothing in this class shows it again.
		this.Gift_Desc.gameObject.SetActive(false);
		
		base.onInit();
	}

	void onClick_Get()
	{
		Hide();
	}

	public void Show(ushort bonusItem)
	{
		CSolteZo.DebugLog ("승리보상 쇼에 들어왔음");

		CSolteZo.DebugLog ("@@@@  bonusItem = " + bonusItem);

		// Index into static_tbl_settable, used only for itemType 99.
		int settable = -1;

		SimpleJSON.JSONNode temp = null;
		// Linear scan of reward[1].data for the row whose idx equals bonusItem, stopping at the
		// first match.
		for(int i = 0; i < BP2Net.Instance.baseData["static_tbl_goods"]["reward"][1]["data"].Count; ++i)
		{
			temp = BP2Net.Instance.baseData["static_tbl_goods"]["reward"][1]["data"][i];

			if(temp["idx"].AsInt == bonusItem)
			{
				break;
			}
		}
		// If no row matches, temp is left on the last row scanned; it is null only when the list
		// is empty, and then the popup opens with whatever the widgets already held.
		if(temp != null)
		{
			// itemTypeList selects the display branch; itemIdxList is the item id for type 8 and
			// the set id for type 99.
			int itemType = temp["itemTypeList"].AsInt;
			int itemIdxList = temp["itemIdxList"].AsInt;

			CSolteZo.DebugLog("#############  itemType = " + itemType);

			if(itemType == 1)
			{
				Item_Img.spriteName = "gift_gold";
				Product.GetComponent<UILabel> ().text = (string)temp["itemListAmount"];
				// The localized format string receives the item's name and the amount wrapped in
				// NGUI color markup, e.g. 500 becomes "[FCFCFC]500[-]".
				this.Type_text.GetComponent<UILabel>().text = string.Format( Localization.Get("LR_LBL_GET_IT_NEW"), Localization.Get("LBL_GOLD") , "[FCFCFC]" + Product.GetComponent<UILabel> ().text + "[-]" );
			}
			else if(itemType == 2)
			{
				Item_Img.spriteName = "gift_jewel";
				Product.GetComponent<UILabel> ().text = (string)temp["itemListAmount"];
				this.Type_text.GetComponent<UILabel>().text = string.Format( Localization.Get("LR_LBL_GET_IT_NEW"), Localization.Get("LBL_JEWEL") , "[FCFCFC]" + Product.GetComponent<UILabel> ().text + "[-]" );
			}
			else if(itemType == 3)
			{
				Item_Img.spriteName = "gift_larva";
				Product.GetComponent<UILabel> ().text = (string)temp["itemListAmount"];
				this.Type_text.GetComponent<UILabel>().text = string.Format( Localization.Get("LR_LBL_GET_IT_NEW"), Localization.Get("LR_LBL_LARVA") , "[FCFCFC]" + Product.GetComponent<UILabel> ().text + "[-]" );
			}
			else if(itemType == 4)
			{
				
			}
			else if(itemType == 5)
			{
				
			}
			else if(itemType == 6)
			{
				
			}
			else if(itemType == 7)
			{
				
			}
			else if(itemType == 8)
			{
				// Type 8 is a specific item: its sprite is "gift_" plus the index, e.g. 12 gives
				// "gift_12", and its name comes from GetItemName.
				string itemname = BP2Net.Instance.GetItemName(itemIdxList);
				
				Item_Img.spriteName = "gift_" + itemIdxList.ToString();
				Product.GetComponent<UILabel> ().text = (string)temp["itemListAmount"];
				this.Type_text.GetComponent<UILabel>().text = string.Format( Localization.Get("LR_LBL_GET_IT_NEW"), itemname , "[FCFCFC]" + Product.GetComponent<UILabel> ().text + "[-]" );
			}
			else if(itemType == 9)
			{
				
			}
			else if(itemType == 10)
			{
				
			}
			else if(itemType == 11)
			{
				
			}
			else if(itemType == 12)
			{
				
			}
			else if(itemType == 13)
			{
				Item_Img.spriteName = "gift_key_gold";
				Product.GetComponent<UILabel> ().text = (string)temp["itemListAmount"];
				this.Type_text.GetComponent<UILabel>().text = string.Format( Localization.Get("LR_LBL_GET_IT_NEW"), Localization.Get("LR_LBL_GOLDKEY") , "[FCFCFC]" + Product.GetComponent<UILabel> ().text + "[-]" );
			}
			else if(itemType == 14)
			{
				Item_Img.spriteName = "gift_key_silver";
				Product.GetComponent<UILabel> ().text = (string)temp["itemListAmount"];
				this.Type_text.GetComponent<UILabel>().text = string.Format( Localization.Get("LR_LBL_GET_IT_NEW"), Localization.Get("LR_LBL_SILVERKEY") , "[FCFCFC]" + Product.GetComponent<UILabel> ().text + "[-]" );
			}
			else if(itemType == 15)
			{
				Item_Img.spriteName = "gift_special";
				Product.GetComponent<UILabel> ().text = (string)temp["itemListAmount"];
				this.Type_text.GetComponent<UILabel>().text = string.Format( Localization.Get("LR_LBL_GET_IT_NEW"), Localization.Get("STORE_LBL_SPECIALMATCH") , "[FCFCFC]" + Product.GetComponent<UILabel> ().text + "[-]" );
			}
			else if(itemType == 99)
			{
				// Type 99 is an item set, found by matching itemIdxList against each row's idx in
				// static_tbl_settable.
				for(int i = 0; i < BP2Net.Instance.baseData["static_tbl_settable"].Count; ++i)
				{
					if(BP2Net.Instance.baseData["static_tbl_settable"][i]["idx"].AsInt == itemIdxList)
					{
						settable = i;
						break;
					}
				}
				// Only set ids 1, 77 and 78 get icons; each moves the text down to y = -150 and
				// shows the set name from the current language's field, e.g. "nameKO".
				if( BP2Net.Instance.baseData["static_tbl_settable"][settable]["idx"].AsInt == 1 )
				{
					Item_Img.spriteName = "item_pack";
					Type_text.transform.localPosition = new UnityEngine.Vector3(0f, -150f, 0f);
					Type_text.GetComponent<UILabel> ().text = BP2Net.Instance.baseData["static_tbl_settable"][settable]["name" + BP2NetUser.Instance.LanguagePostfix];
				}
				else if( BP2Net.Instance.baseData["static_tbl_settable"][settable]["idx"].AsInt == 77 )
				{
					Item_Img.spriteName = "item_pack2";
					Type_text.transform.localPosition = new UnityEngine.Vector3(0f, -150f, 0f);
					Type_text.GetComponent<UILabel> ().text = BP2Net.Instance.baseData["static_tbl_settable"][settable]["name" + BP2NetUser.Instance.LanguagePostfix];
				}
				else if( BP2Net.Instance.baseData["static_tbl_settable"][settable]["idx"].AsInt == 78 )
				{
					Item_Img.spriteName = "item_pack3";
					Type_text.transform.localPosition = new UnityEngine.Vector3(0f, -150f, 0f);
					Type_text.GetComponent<UILabel> ().text = BP2Net.Instance.baseData["static_tbl_settable"][settable]["name" + BP2NetUser.Instance.LanguagePostfix];
				}
			}
		}

		// Resizes the icon to the chosen sprite's native size, since sprites differ per reward.
		Item_Img.GetComponent<UISprite> ().MakePixelPerfect ();


		// The popup opens only after every widget has been filled.
		this.Show();
	}

	public void onClickBtnBack() 
	{
		// Both reward particles are turned off before closing; the Get button path hides without
		// touching them.
		for (int i = 0; i < _particle.Length; i++)
		{
			_particle[i].SetActive(false);
		}

		this.Hide();
	}
	
	protected override void onHide()
	{
		base.onHide();
	}
}
