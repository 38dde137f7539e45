/*
 * A popup that buys one level upgrade for a character. The constructor loads the window, fills the
 * portrait, name, next level, skill text and price, then requests event data for that character.
 * Pressing the button checks the player's funds and opens a CAlert confirmation. That confirmation
 * carries the store index, buy type and cost as extras to OnCBPurchase, which sends the purchase
 * through CBuyManager. A result of 1 sends the character to the parent's CManagement for the
 * new-character display and closes the popup.
 */
using UnityEngine;

public class CUpgrade_Char : CPopupManager.CPopupBase
{
	private int m_nRowIdx;

	private GameObject	objParent;

	private CManagement		m_CManagement;

	private UISprite		Char_Img;
	private UILabel			Char_Name;
	private UILabel			Level_N;
	private UILabel			lblDesc;

	private UIButton		Btn_Upgrade;
	private UILabel			Price;
	private int				m_nPrice;

	/// <summary>
	/// The character index, used both for the inventory lookup and as the row in the character
	/// table.
	/// </summary>
	public int				m_nCharType = -1;

	private int				m_nStoreIdx = -1;		// BP2Net 상점 상품 리스트 IDX
	private int				m_nBuyType = -1;		// 구매 타입

	/// <summary>
	/// The parent must carry a CManagement component, because the success path writes to it.
	/// </summary>
	public CUpgrade_Char(GameObject parent, int type, int storeIdx, int buyType, int price)
	{
		Init ("BP2UI/Prefabs/Upgrade_Char");

		objParent = parent;

		m_CManagement = objParent.GetComponent<CManagement>();

		m_nCharType = type;

		m_nStoreIdx = storeIdx;

		m_nBuyType  = buyType;

		m_nPrice 	= price;

		// The widget lookups below search m_goWindow, so they come after the Init call.
		Transform uBase = m_goWindow.transform.Find("01_Character");

		Char_Img   = uBase.Find("Image").GetComponent<UISprite>();
		Char_Name  = uBase.Find("LblName").GetComponent<UILabel>();
		Level_N    = uBase.Find("Level/Level").GetComponent<UILabel>();
		lblDesc    = uBase.Find("Desc/LblDesc").GetComponent<UILabel>();

		Btn_Upgrade = m_goWindow.transform.Find("03_Btn_Upgrade").gameObject.GetComponent<UIButton>();

		Btn_Upgrade.onClick.Add (new EventDelegate (this.OnClick_Upgrade));
		Price = Btn_Upgrade.transform.Find("Price").gameObject.GetComponent<UILabel>();
		// The button shows the price with group separators, e.g. 12000 becomes "12,000".
		Price.text = string.Format("{0:#,###0}", price);

		UISprite BtnIcon = m_goWindow.transform.Find("03_Btn_Upgrade/Icon").GetComponent<UISprite>();

		// Only gold and jewel buy types change the button icon. Any other type keeps the prefab's
		// sprite.
		if(buyType == (int)CBuyManager.BUYTYPE.TYPE_GOLD) {
			BtnIcon.spriteName = "icon_gold";
			BtnIcon.MakePixelPerfect();
		} else if(buyType == (int)CBuyManager.BUYTYPE.TYPE_JEWEL) {
			BtnIcon.spriteName = "icon_jewel";
			BtnIcon.MakePixelPerfect();
		}

		initialize();

		// The event reply arrives later at OnGetEventData, which hides the connecting indicator
		// and passes the events on.
		BP2Net.Instance.getStaticEvent((int)BP2NetDefine.EVENT_TYPE.EVENT_CHARACTER , type, OnGetEventData);
	}

	void OnGetEventData(int retCode, SimpleJSON.JSONArray events) {
		CConnectingIndicator.Instance.Hide();
		initializeUI(events);
	}

	private void initialize()
	{
		BP2NetUser.Character ch = BP2NetUser.Instance.FindCharacterInInventory(m_nCharType);
		SimpleJSON.JSONNode m_jsonNode = BP2Net.Instance.tblCharacter["Characters"][m_nCharType];

		Char_Img.spriteName = "L_" + ch.ename;
		Char_Name.text = ch.name;
		// The label shows the level after the upgrade, so a level-4 character shows "5".
		Level_N.text = (ch.level +1).ToString();
		lblDesc.text = BP2Net.Instance.GetLangText(m_jsonNode["idxTxtSkill"].AsInt);

		// Each listed large portrait is moved to y=-20. Every other portrait keeps its prefab
		// position.
		if (Char_Img.spriteName == "L_RECO") { 
			Char_Img.gameObject.transform.localPosition = new Vector3(0f, -20f, 0f);	
		}
		else if (Char_Img.spriteName == "L_RECO BLACK") { 
			Char_Img.gameObject.transform.localPosition = new Vector3(0f, -20f, 0f);	
		}
		else if (Char_Img.spriteName == "L_RECO GOLD") { 
			Char_Img.gameObject.transform.localPosition = new Vector3(0f, -20f, 0f);	
		}
		else if (Char_Img.spriteName == "L_PALM") { 
			Char_Img.gameObject.transform.localPosition = new Vector3(0f, -20f, 0f);	
		}
		else if (Char_Img.spriteName == "L_PALM BLACK") { 
			Char_Img.gameObject.transform.localPosition = new Vector3(0f, -20f, 0f);	
		}
		else if (Char_Img.spriteName == "L_PALM GOLD") { 
			Char_Img.gameObject.transform.localPosition = new Vector3(0f, -20f, 0f);	
		}
		else if (Char_Img.spriteName == "L_YURI") { 
			Char_Img.gameObject.transform.localPosition = new Vector3(0f, -20f, 0f);	
		}
		else if (Char_Img.spriteName == "L_YURI BLACK") { 
			Char_Img.gameObject.transform.localPosition = new Vector3(0f, -20f, 0f);	
		}
		else if (Char_Img.spriteName == "L_YURI GOLD") { 
			Char_Img.gameObject.transform.localPosition = new Vector3(0f, -20f, 0f);	
		}
		else if (Char_Img.spriteName == "L_MIKI") { 
			Char_Img.gameObject.transform.localPosition = new Vector3(0f, -20f, 0f);	
		}
		else if (Char_Img.spriteName == "L_MAI") { 
			Char_Img.gameObject.transform.localPosition = new Vector3(0f, -20f, 0f);	
		}
		else if (Char_Img.spriteName == "L_KYOU") { 
			Char_Img.gameObject.transform.localPosition = new Vector3(0f, -20f, 0f);	
		}
	}

	private void initializeUI( SimpleJSON.JSONArray events )
	{
		// Event data is only logged. No UI changes here.
		if(events != null) {
			SolteZo.CSolteZo.DebugLog("----- 이벤트 데이터가 존재합니다.......!!!!!");
		}
	}

	void OnClick_Upgrade()
	{
		SolteZo.CSolteZo.DebugLog("업그레이드 하시겠습니까????");

		// When funds are short, nothing happens in this method.
		if(CBuyManager.Instance.checkEnoughAsset((CBuyManager.BUYTYPE)this.m_nBuyType, m_nPrice)) {
			string sIcon = string.Empty;
			string sCost = string.Empty;
			string message = string.Empty;

			if(m_nBuyType == (int)CBuyManager.BUYTYPE.TYPE_JEWEL) {
				sIcon = "icon_jewel";
				sCost = string.Format(Localization.Get("STORE_LBL_JEWEL"),  m_nPrice);
			} else if(m_nBuyType == (int)CBuyManager.BUYTYPE.TYPE_GOLD) {
				sIcon = "icon_gold";
				sCost = string.Format(Localization.Get("STORE_LBL_GOLD"),  m_nPrice);
			}
			
			// The confirmation text joins the localized cost string with the character name shown
			// in the window.
			message = string.Format(Localization.Get("STORE_LBL_PURCHASE"), sCost, Char_Name.text);

			CAlert popup = new CAlert();
			popup.SetButtonType(CAlert.BTN_TYPE.BTN_TYPE_BUY , sIcon , m_nPrice);
			// The purchase data travels on the popup itself, and OnCBPurchase reads it back from
			// there.
			popup.setExtra("storeIdx", m_nStoreIdx);
			popup.setExtra("buyType", m_nBuyType);
			popup.setExtra("itemCost", m_nPrice);
			popup.OnSuccess += OnCBPurchase;
			popup.Show(Localization.Get("TITLE_LBL_STORE"), message );
			popup = null;
		}
	}

	protected override void onShow()
	{
		base.onShow();
	}
	
	protected override void onHide()
	{
		base.onHide();
	}

	public void OnCBPurchase(CAlert popup) {
		
		// Unsubscribing first means a later success raised by the same popup does not send a
		// second purchase.
		popup.OnSuccess -= OnCBPurchase;
		
		int storeIdx = (int)popup.getExtra("storeIdx");
		int buyType = (int)popup.getExtra("buyType");
		int itemCost = (int)popup.getExtra("itemCost");
		
		SolteZo.CSolteZo.DebugLog("구매 요청하기!!!");
		
		CBuyManager.Instance.BuyStoreItem(0, storeIdx, buyType, itemCost, OnCompleteCharacterLevelup);
	}

	public void OnCompleteCharacterLevelup(int retCode)
	{
		// 1 is the only success code. Before GetNewChar runs, CManagement gets the character index
		// and a false reward flag. On any other code the popup stays open and only a log line is
		// written.
		if(retCode == 1) {
			#region 캐릭터 이미지
			m_CManagement.typeNewChar = this.m_nCharType;
			m_CManagement.bFlagIsReward = false;
			m_CManagement.GetNewChar();
			#endregion
			
			CConnectingIndicator.Instance.HideAll();
			
			Hide();
		} else {
			SolteZo.CSolteZo.DebugLog("실패!!!");
		}
	}
}
