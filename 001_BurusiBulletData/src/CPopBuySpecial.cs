/*
 * Fills one special-package store entry from a store JSON node. setItemData finds the node's
 * bundle in the static set table and splits that row's comma-separated type, index and amount
 * lists. It picks one of two entry layouts by component count, then fills the character or pet,
 * jewel and key sections. It also records store index, buy type and, when the user's product
 * dictionary knows the product code, product ID and price on the entry's BuyPackageData. Character
 * and pet portraits go through makeCharSprite or makePetSprite, which pass a per-sprite rect,
 * position, border and scale to setSpriteBorder.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
using GooglePlayGames.OurUtils;
using SolteZo;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using Localization2;

public class CPopBuySpecial : CPopupManager.CPopupBase {

	//----------------------------------------------------------------------------
	private UIScrollView m_ScrollView;
	private UIGrid		 m_Grid;
	/// <summary>
	/// Starts false in the constructor and becomes true once any entry filled by setItemData has a
	/// product priced in the KRW currency code; nothing in this class sets it back to false.
	/// </summary>
	bool m_bTexDesc;

	public CPopBuySpecial()
	{
		CSolteZo.DebugLog("생성자 ======");
		Init("BP2UI/Prefabs/PopBuySpecial");
		m_bTexDesc = false;
	}


	protected override void onInit()
	{
		CSolteZo.DebugLog("onInit function call");

		m_ScrollView = m_goWindow.transform.Find ("Scroll View").GetComponent<UIScrollView> ();
		m_Grid		 = m_goWindow.transform.Find ("Scroll View/Grid").GetComponent<UIGrid> ();

		base.onInit();
	}



	/// <summary>
	/// Changes only the given entry object and m_bTexDesc. When no set-table row has an idx equal
	/// to the node's itemIdx, the entry is left entirely untouched, including its BuyPackageData.
	/// </summary>
	private void setItemData(JSONNode node, GameObject objItem)
	{
		int storeIdx 	= node["idx"].AsInt;
		int nItemIdx 	= node["itemIdx"].AsInt;
		int nBuyType	= node["buyType"].AsInt;
		JSONArray tblItem = BP2Net.Instance.baseData["static_tbl_settable"].AsArray;
		JSONNode tblNode  = null;

		foreach( JSONNode node_ in tblItem )
		{
			if( node_["idx"].AsInt == nItemIdx )
			{
				tblNode = node_;
				break;
			}
		}

		if (tblNode != null)
		{
			char[] delimiterChars = {','};
			// The three lists are parallel: component i is strType[i], strIdx[i] and strAmount[i].
			// The loop count comes from the type list alone, so an index or amount list with fewer
			// entries throws IndexOutOfRangeException. For example, an itemTypeList of three
			// entries gives nCount 3.
			string[] strType	  = ((string)tblNode["itemTypeList"]).Split (delimiterChars);
			string[] strIdx		  = ((string)tblNode["itemIdxList"]).Split (delimiterChars);
			string[] strAmount	  = ((string)tblNode["itemListAmount"]).Split (delimiterChars);
			int nCount			  = strType.Length;
			// Exactly three components keep the express_box1 layout with ItemPack shown. Any other
			// count switches to express_box2, hides ItemPack, and moves JewelPack 100 left, its
			// Plus02 30 right and KeyPack 40 left. The offsets are added to the current local
			// positions, so each call on the same object shifts them again.
			if (nCount==3)
			{
				objItem.GetComponent<UISprite>().spriteName = "express_box1";
				objItem.GetComponent<UIButton>().normalSprite = "express_box1";
			}
			else
			{
				objItem.GetComponent<UISprite>().spriteName  = "express_box2";
				objItem.GetComponent<UIButton>().normalSprite = "express_box2";

				objItem.transform.Find("ItemPack").gameObject.SetActive(false);

				Vector3 pos = objItem.transform.Find("JewelPack").localPosition;
				objItem.transform.Find("JewelPack").localPosition = new Vector3( pos.x - 100.0f, pos.y, pos.z );
				pos = objItem.transform.Find("JewelPack/Plus02").localPosition;
				objItem.transform.Find("JewelPack/Plus02").localPosition = new Vector3( pos.x + 30.0f, pos.y, pos.z );
				pos = objItem.transform.Find("KeyPack").localPosition;
				objItem.transform.Find("KeyPack").localPosition = new Vector3( pos.x - 40.0f, pos.y, pos.z );
			}
			for (int i=0; i<nCount; i++)
			{
				// Convert.ToInt32 throws FormatException on a piece that is not a number, such as
				// the empty string a trailing comma produces.
				int nType = System.Convert.ToInt32( strType[i] );
				int nIdx  = System.Convert.ToInt32( strIdx[i] );
				CSolteZo.DebugLog("itemType : " + nType+ " itemIdx : " + nIdx);
				switch(nType)
				{
				case BP2Net.BUY_CHAR:
				{
					// Element 0 is read as the static character row (ename, localised name) and
					// element 1 as the user's row (level).
					JSONArray tblChar	   = BP2Net.FindCharacter(nIdx);
					JSONNode tblChar_Char  = tblChar[0];
	            	JSONNode tblChar_User  = tblChar[1];

	                objItem.transform.Find("ItemPack/ItemImg").gameObject.GetComponent<UISprite>().atlas = CSolteZo.Instance.assetBundleManager.LoadObject<UIAtlas>("UIAtlas/NewAtlas_Char_1") as UIAtlas;
	                // The "L_" prefix forms the names makeCharSprite matches: ename "RECO" gives
	                // "L_RECO". makeCharSprite runs after the name is set because it switches on
	                // spriteName.
	                objItem.transform.Find("ItemPack/ItemImg").gameObject.GetComponent<UISprite>().spriteName = "L_" + (string)tblChar_Char["ename"];
					makeCharSprite( objItem.transform.Find("ItemPack/ItemImg").GetComponent<UISprite>() );
					// NGUI colour tags wrap the level: level 7 yields " [FFF000]7Lv[-]" after the
					// localised name.
					string strInfo = (string)tblChar_Char["name" + BP2NetUser.Instance.LanguagePostfix] + string.Format(" [FFF000]{0}Lv[-]", tblChar_User["level"].AsInt);
					objItem.transform.Find("ItemPack/LblItem").GetComponent<UILabel>().text = strInfo;

				}
					break;
					
				case BP2Net.BUY_PET:
				{
					objItem.transform.Find("ItemPack/ItemImg").gameObject.GetComponent<UISprite>().atlas = CSolteZo.Instance.assetBundleManager.LoadObject<UIAtlas>("UIAtlas/NewAtlas_Pet_1") as UIAtlas;
					objItem.transform.Find("ItemPack/ItemImg").gameObject.GetComponent<UISprite>().spriteName = "L_" + (string)BP2Net.Instance.tblPet["Pets"][nIdx]["ename"];
					makePetSprite( objItem.transform.Find("ItemPack/ItemImg").GetComponent<UISprite>() );
					// The shown level is (nIdx % 21) + 1: nIdx 45 gives 45 % 21 = 3, so "4Lv". On
					// the line above, the same nIdx indexes the Pets array directly.
					string strInfo = BP2Net.Instance.GetLangText(BP2Net.Instance.tblPet["Pets"][nIdx]["idxTxtName"].AsInt) + string.Format(" [FFF000]{0}Lv[-]", (nIdx%21)+1 );
					objItem.transform.Find("ItemPack/LblItem").GetComponent<UILabel>().text = strInfo;
	            }
					break;
					
				case BP2Net.BUY_JEWEL:
				{
	                // The jewel sprite name comes from the store node's imageIndex rather than the
	                // set table; MakePixelPerfect then sizes the sprite to that image.
	                objItem.transform.Find("JewelPack/JewelImg").GetComponent<UISprite>().spriteName = (string)node["imageIndex"];
	                objItem.transform.Find("JewelPack/JewelImg").GetComponent<UISprite>().MakePixelPerfect();
	                // "#,###0" groups thousands with the current culture's separator: 1500 shows
	                // as "1,500" in an English culture, and 0 as "0".
	                objItem.transform.Find("JewelPack/LblJewel").GetComponent<UILabel>().text = string.Format("{0:#,###0}", System.Convert.ToInt32(strAmount[i]));
				}
					break;

				case BP2Net.BUY_GOLDKEY:
				case BP2Net.BUY_SILVERKEY:
				{
					int nCount3 = System.Convert.ToInt32(strAmount[i]);
					string strKey = null;
					if (nType==BP2Net.BUY_GOLDKEY)
						strKey = Localization.Get ("LR_LBL_GOLDKEY");
					else
						strKey = Localization.Get ("LR_LBL_SILVERKEY");
					// Counts 1 to 4 hide icons so that that many stay visible: 4 hides Key5; 3
					// hides Key5 and Key1; 2 leaves Key2 and Key3; 1 leaves only Key3. Any other
					// count, such as 0 or 5, hides none and leaves all five as the prefab has
					// them.
					switch(nCount3)
					{
					case 4:
						objItem.transform.Find("KeyPack/Key5").gameObject.SetActive(false);
						break;
					case 3:
						objItem.transform.Find("KeyPack/Key5").gameObject.SetActive(false);
						objItem.transform.Find("KeyPack/Key1").gameObject.SetActive(false);
						break;
					case 2:
						objItem.transform.Find("KeyPack/Key5").gameObject.SetActive(false);
						objItem.transform.Find("KeyPack/Key4").gameObject.SetActive(false);
						objItem.transform.Find("KeyPack/Key1").gameObject.SetActive(false);
						break;
					case 1:
						objItem.transform.Find("KeyPack/Key5").gameObject.SetActive(false);
						objItem.transform.Find("KeyPack/Key4").gameObject.SetActive(false);
						objItem.transform.Find("KeyPack/Key2").gameObject.SetActive(false);
						objItem.transform.Find("KeyPack/Key1").gameObject.SetActive(false);
						break;
					}

					objItem.transform.Find("KeyPack/LblKey").GetComponent<UILabel>().text = string.Format("{0} {1:#,###0}",strKey, nCount3);
				}
					break;
				}
			}

			// Store index and buy type are written even when the product code is unknown. The name
			// label, price, ProductID and BuyValue are set only when the product dictionary holds
			// the code.
			objItem.GetComponent<BuyPackageData>().StoreIdx = storeIdx;
			objItem.GetComponent<BuyPackageData>().BuyType = nBuyType;

			string strProductCode = (string)node["productCode"];
			BP2NetUser.ProductInfo productInfo = null;
            if( BP2NetUser.Instance.productDictionary.TryGetValue (strProductCode, out productInfo) )
			{
				objItem.transform.Find("LblName").GetComponent<UILabel>().text = (string)node["name" + BP2NetUser.Instance.LanguagePostfix];
				objItem.transform.Find("LblCost").GetComponent<UILabel>().text = productInfo.ProductCost;
				objItem.transform.Find("LblCost").GetComponent<UILabel>().spacingX = 2;

				if( productInfo.ProductCurrencyCode == "KRW" )
         		{
	            	m_bTexDesc = true;
            	}

				objItem.GetComponent<BuyPackageData>().ProductID = strProductCode;
				objItem.GetComponent<BuyPackageData>().BuyValue  = productInfo.ProductCost;
            }
	    }
	}



	public override void OnUpdate () {
	}



	protected override void onShow()
    {
	    Debug.Log("아아아아아아아아아 지웠는데 콜된다. 젠장맞을~~~!");
    }



	protected override void onHide()
	{
		base.onHide();
	}
  
	/// <summary>
	/// Returns at once while the connecting indicator is up, so taps during a pending request do
	/// nothing. Otherwise it shows the indicator with 0.50f and sends collectLogData(1601, 1).
	/// </summary>
	private void OnClickBuyItem()
	{
		CSolteZo.DebugLog("이후 구매 아이템 클릭!");		
		if(CConnectingIndicator.Instance.bShow)	
			return;
		CConnectingIndicator.Instance.Show(0.50f);
			
		// UIButton.current is set by NGUI only while a button's click callbacks run, so it has to
		// be read inside the click handler.
		UIButton cButton = UIButton.current;
		GameObject goBuyButton = cButton.gameObject; 
		
		
		BP2Net.Instance.collectLogData( 1601, 1 );
	}

	/// <summary>
	/// Every character uses a 632×405 rect and 0.4 scale; only position and border vary by sprite
	/// name. Unlisted names keep whatever size the sprite had, since setSpriteBorder is not called
	/// for them.
	/// </summary>
	private void makeCharSprite(UISprite target)
	{
		Vector2 size = new Vector2(632f, 405f);
		switch (target.spriteName) 
		{
		case "L_RECO" :
            setSpriteBorder(target, size, new Vector3(-173f, -13f, 0f), new Vector4(0f, 87f, 0f, 16f), new Vector3(0.4f, 0.4f, 1f));
			break;
		case "L_RECO BLACK" :
            setSpriteBorder(target, size, new Vector3(-194f, -5f, 0f), new Vector4(93f, 66f, 63f, 37f), new Vector3(0.4f, 0.4f, 1f));
			break;
		case "L_RECO GOLD" :
            setSpriteBorder(target, size, new Vector3(-174f, -16f, 0f), new Vector4(22f, 92f, 0f, 11f), new Vector3(0.4f, 0.4f, 1f));
			break;
		case "L_PALM" :
            setSpriteBorder(target, size, new Vector3(-178f, -14f, 0f), new Vector4(0f, 89f, 0f, 14f), new Vector3(0.4f, 0.4f, 1f));
			break;
		case "L_PALM BLACK" :
            setSpriteBorder(target, size, new Vector3(-182f, -16f, 0f), new Vector4(36f, 94f, 36f, 9f), new Vector3(0.4f, 0.4f, 1f));
			break;
		case "L_PALM GOLD" :
            setSpriteBorder(target, size, new Vector3(-203f, -2f, 0f), new Vector4(99f, 60f, 0f, 43f), new Vector3(0.4f, 0.4f, 1f));
			break;
		case "L_MIKI" :
            setSpriteBorder(target, size, new Vector3(-202f, -16f, 0f), new Vector4(0f, 93f, 0f, 10f), new Vector3(0.4f, 0.4f, 1f));
			break;
		case "L_YURI" :
            setSpriteBorder(target, size, new Vector3(-183f, -11f, 0f), new Vector4(0f, 80f, 0f, 24f), new Vector3(0.4f, 0.4f, 1f));
			break;
		case "L_MAI" :
            setSpriteBorder(target, size, new Vector3(-184f, -8f, 0f), new Vector4(0f, 71f, 0f, 32f), new Vector3(0.4f, 0.4f, 1f));
			break;
		case "L_KYOU" :
            setSpriteBorder(target, size, new Vector3(-204f, -15f, 0f), new Vector4(0f, 90f, 0f, 13f), new Vector3(0.4f, 0.4f, 1f));
			break;
		}
	}

	/// <summary>
	/// Every pet uses a 500×400 rect and 0.4 scale, with position and border chosen by sprite name;
	/// unlisted names are left as they are.
	/// </summary>
	private void makePetSprite(UISprite target)
	{
		switch (target.spriteName)
		{	
		// Pet1
		case "L_ROKI" :
            setSpriteBorder(target, new Vector2(500f, 400f), new Vector3(-191f, 14f, 0f), new Vector4(0f, 14f, 0f, 84f), new Vector3(0.4f, 0.4f, 1f));
			break;
		case "L_BURUSI" :
            setSpriteBorder(target, new Vector2(500f, 400f), new Vector3(-194f, 4f, 0f), new Vector4(0f, 41f, 0f, 57f), new Vector3(0.4f, 0.4f, 1f));
			break;
		case "L_HIROW" :
            setSpriteBorder(target, new Vector2(500f, 400f), new Vector3(-180f, -2f, 0f), new Vector4(0f, 46f, 0f, 36f), new Vector3(0.4f, 0.4f, 1f));
			break;
		case "L_KINIRO" :
            setSpriteBorder(target, new Vector2(500f, 400f), new Vector3(-187f, 13f, 0f), new Vector4(0f, 0f, 0f, 52f), new Vector3(0.4f, 0.4f, 1f));
			break;
		//Pet2
		case "L_HIROW RED" :
            setSpriteBorder(target, new Vector2(500f, 400f), new Vector3(-180f, -2f, 0f), new Vector4(0f, 46f, 0f, 36f), new Vector3(0.4f, 0.4f, 1f));
			break;
		case "L_KINIRO GREEN" :
            setSpriteBorder(target, new Vector2(500f, 400f), new Vector3(-186f, 15f, 0f), new Vector4(0f, 0f, 0f, 52f), new Vector3(0.4f, 0.4f, 1f));
			break;
		//Pet3
		case "L_HIROW GOLD" :
            setSpriteBorder(target, new Vector2(500f, 400f), new Vector3(-180f, -2f, 0f), new Vector4(0f, 46f, 0f, 36f), new Vector3(0.4f, 0.4f, 1f));
			break;
		case "L_KINIRO BLUE" :
            setSpriteBorder(target, new Vector2(500f, 400f), new Vector3(-186f, 15f, 0f), new Vector4(0f, 0f, 0f, 52f), new Vector3(0.4f, 0.4f, 1f));
			break;
		// Pet4
		case "L_PION" :
            setSpriteBorder(target, new Vector2(500f, 400f), new Vector3(-184f, 2f, 0f), new Vector4(0f, 44f, 0f, 54f), new Vector3(0.4f, 0.4f, 1f));
			break;
		// Pet5
		case "L_ARI" :
            setSpriteBorder(target, new Vector2(500f, 400f), new Vector3(-187f, 1f, 0f), new Vector4(0f, 12f, 0f, 12f), new Vector3(0.4f, 0.4f, 1f));
			break;
		// Pet6
		case "L_MARKI" :
            setSpriteBorder(target, new Vector2(500f, 400f), new Vector3(-189f, -10f, 0f), new Vector4(0f, 64f, 0f, 24f), new Vector3(0.4f, 0.4f, 1f));
			break;
		// Pet7
		case "L_CHICA" :
            setSpriteBorder(target, new Vector2(500f, 400f), new Vector3(-181f, 0f, 0f), new Vector4(0f, 0f, 0f, 0f), new Vector3(0.4f, 0.4f, 1f));
			break;
		}
	}
	/// <summary>
	/// MakePixelPerfect and SetRect run first, and only then are localPosition and localScale
	/// assigned, so whatever those calls did to the transform is replaced by the given values.
	/// </summary>
	private void setSpriteBorder(UISprite target, Vector2 size, Vector3 position, Vector4 border, Vector3 scale)
	{
        target.MakePixelPerfect();
        target.SetRect(0f, 0f, size.x, size.y);
        target.transform.localPosition = position;
        target.transform.localScale = scale;
        target.border = border;
	}
}
