/*
 * Shows an upgrade popup for one pet's shot and laser abilities, with the next level, the gold
 * price and a per-pet sprite layout for each. Clicking either button checks the player's gold,
 * then opens a CAlert confirmation whose extras carry the store index, buy type and cost. On
 * confirmation, OnCBPurchase sends the purchase through CBuyManager. Its callback,
 * OnCompletePetLevelup, raises the chosen level, saves, asks the parent's CManagement to show the
 * result and hides the popup. levelUpType is the state shared along this path: the click handler
 * sets it and the completion callback reads it.
 */
using UnityEngine;

public class CUpgrade_Pet : CPopupManager.CPopupBase
{
    private GameObject		objParent;
	private CManagement		m_CManagement;
	
    private string      	petName;

	private UILabel			Desc_01;
	private UIButton		Btn_Shot;
	private UIButton		Btn_Laser;
	private UISprite		Shot_PetImg;
	private UILabel			Shot_Level;
	private UILabel			Shot_Price;
	private UISprite		Laser_PetImg;
	private UILabel			Laser_Level;
	private UILabel			Laser_Price;

	private int 			priceShot;
	private int 			priceLaser;
	private int				levelShot;
	private int				levelLaser;
	
	/// <summary>
	/// Index into the "Pets" rows of tblPet, also used to find the pet in the inventory; the caller
	/// passes it in the constructor.
	/// </summary>
	private int				m_nPetType 	= -1;
	/// <summary>
	/// -1 until a button is clicked, then 0 for shot or 1 for laser; the completion callback treats
	/// any value other than 0 as laser.
	/// </summary>
	private int				levelUpType = -1;
	
	/// <summary>
	/// Init loads the prefab and must run first, because every lookup below goes through
	/// m_goWindow; the parent object is expected to carry a CManagement component.
	/// </summary>
	public	CUpgrade_Pet( GameObject parent, int type, int _lvShot, int _lvLaser, int _priceShot, int _priceLaser ) : base()
	{
		Init( "BP2UI/Prefabs/Upgrade_Pet" );
		m_nPetType	= type;
		objParent	= parent;
		m_CManagement = objParent.GetComponent<CManagement>();
		
		priceShot	= _priceShot;
		priceLaser	= _priceLaser;
		levelShot	= _lvShot;
		levelLaser	= _lvLaser;

		// These child paths must match the prefab hierarchy; a missing child makes Find return
		// null and the following .gameObject access throws.
		Transform	trans	= m_goWindow.transform.Find( "01_Desc" );
		Desc_01		= trans.Find( "Desc" ).gameObject.GetComponent<UILabel>();
		
		trans		= m_goWindow.transform.Find( "02_PetBox" );
		Btn_Shot	= trans.Find( "Btn_Shot" ).gameObject.GetComponent<UIButton>();
		Btn_Shot.onClick.Add(new EventDelegate(OnClick_Shot));
		Btn_Laser	= trans.Find( "Btn_Laser" ).gameObject.GetComponent<UIButton>();
		Btn_Laser.onClick.Add(new EventDelegate(OnClick_Laser));

		trans		= Btn_Shot.transform;
		Shot_PetImg	= trans.Find( "Pet_Img" ).gameObject.GetComponent<UISprite>();
		Shot_Level	= trans.Find( "Level" ).gameObject.GetComponent<UILabel>();
		Shot_Price	= trans.Find( "Cost/Price" ).gameObject.GetComponent<UILabel>();		

		trans		= Btn_Laser.transform;
		Laser_PetImg= trans.Find( "Pet_Img" ).gameObject.GetComponent<UISprite>();
		Laser_Level	= trans.Find( "Level" ).gameObject.GetComponent<UILabel>();
		Laser_Price	= trans.Find( "Cost/Price" ).gameObject.GetComponent<UILabel>();

		// Runs last because it writes into every widget found above.
		initialize();
	}
	
	/// <summary>
	/// Sets the description from the pet table. If the pet is not in the inventory, it stops there
	/// and the buttons keep their prefab state.
	/// </summary>
	private void initialize()
	{
		Desc_01.text	= BP2Net.Instance.GetLangText(BP2Net.Instance.tblPet[ "Pets" ][ m_nPetType ][ "idxTxtSkInfo" ].AsInt);
		
		BP2NetUser.Pet pet = BP2NetUser.Instance.FindPetInInventory(m_nPetType);
		
		if(pet != null)
		{
			// Levels are capped at 10. Below the cap the label shows the level to be bought, so
			// shot level 4 displays "5". At 10 or more, it shows the current level and the max
			// icon, hides the cost and disables the button.
			if(pet.shotLevel < 10)
			{
				Shot_Level.text		= (pet.shotLevel + 1).ToString();				
			}
			else
			{
				Btn_Shot.transform.Find( "IconMax" ).gameObject.SetActive(true);
				Btn_Shot.transform.Find( "Cost" ).gameObject.SetActive(false);
				Btn_Shot.transform.Find( "Sprite" ).gameObject.SetActive(false);
				Shot_Level.text		= pet.shotLevel.ToString();
				Btn_Shot.enabled	= false;
			}
						
			if(pet.laserLevel < 10)
			{
				Laser_Level.text 	= (pet.laserLevel + 1).ToString();
			}
			else
			{
				Btn_Laser.transform.Find( "IconMax" ).gameObject.SetActive(true);
				Btn_Laser.transform.Find( "Cost" ).gameObject.SetActive(false);
				Btn_Laser.transform.Find( "Sprite" ).gameObject.SetActive(false);
				Laser_Level.text	= pet.laserLevel.ToString();
				Btn_Laser.enabled	= false;
			}
			
			petName	= pet.name;
			
			// Both buttons show the same sprite, built as "L_" plus the pet's ename from the
			// table.
			Shot_PetImg.spriteName	= "L_" + ((string)BP2Net.Instance.tblPet[ "Pets" ][ m_nPetType ][ "ename" ]);
			Laser_PetImg.spriteName	= "L_" + ((string)BP2Net.Instance.tblPet[ "Pets" ][ m_nPetType ][ "ename" ]);
			
			// Per-pet border and offset tweaks for the sprite. HIROW and KINIRO are matched by
			// substring, so any sprite name containing them shares that layout; names not listed
			// keep the prefab's defaults.
			if ( Shot_PetImg.spriteName == "L_ROKI" )
			{
				Shot_PetImg.border			= new Vector4(0, 0, 0, 35);
				Laser_PetImg.border			= new Vector4(0, 0, 0, 35);
				
				Shot_PetImg.transform.localPosition		= new Vector3( 10, 54, 0 );
				Laser_PetImg.transform.localPosition	= new Vector3( 10, 54, 0 );
			}
			else if ( Shot_PetImg.spriteName == "L_BURUSI" )
			{
				Shot_PetImg.border			= new Vector4(0, 0, 60, 60);
				Laser_PetImg.border			= new Vector4(0, 0, 60, 60);
				
				Shot_PetImg.transform.localPosition		= new Vector3( 20, 75, 0 );
				Laser_PetImg.transform.localPosition	= new Vector3( 20, 75, 0 );
			}
			else if ( Shot_PetImg.spriteName.IndexOf( "L_HIROW" ) >= 0 )
			{
				Shot_PetImg.border			= new Vector4(0, 0, 130, 0);
				Laser_PetImg.border			= new Vector4(0, 0, 130, 0);
				
				Shot_PetImg.transform.localPosition		= new Vector3( 73, 20, 0 );
				Laser_PetImg.transform.localPosition	= new Vector3( 73, 20, 0 );
			}
			else if ( Shot_PetImg.spriteName.IndexOf( "L_KINIRO" ) >= 0 )
			{
				Shot_PetImg.border			= new Vector4(60, 0, 65, 20);
				Laser_PetImg.border			= new Vector4(60, 0, 65, 20);
				
				Shot_PetImg.transform.localPosition		= new Vector3( 10, 62, 0 );
				Laser_PetImg.transform.localPosition	= new Vector3( 10, 62, 0 );
			}
			else if ( Shot_PetImg.spriteName == "L_PION" )
			{
				Shot_PetImg.border			= new Vector4(0, 0, 110, 100);
				Laser_PetImg.border			= new Vector4(0, 0, 110, 100);
				
				Shot_PetImg.transform.localPosition		= new Vector3( 34, 74, 0 );
				Laser_PetImg.transform.localPosition	= new Vector3( 34, 74, 0 );
			}
			else if ( Shot_PetImg.spriteName == "L_ARI" )
			{
				Shot_PetImg.border			= new Vector4(70, 0, 150, 80);
				Laser_PetImg.border			= new Vector4(70, 0, 150, 80);
				
				Shot_PetImg.transform.localPosition		= new Vector3( 34, 94, 0 );
				Laser_PetImg.transform.localPosition	= new Vector3( 34, 94, 0 );
			}
			else if ( Shot_PetImg.spriteName == "L_MARKI" )
			{
				Shot_PetImg.border			= new Vector4(0, 0, 230, 110);
				Laser_PetImg.border			= new Vector4(0, 0, 230, 110);
				
				Shot_PetImg.transform.localPosition		= new Vector3( 93, 85, 0 );
				Laser_PetImg.transform.localPosition	= new Vector3( 93, 85, 0 );
			}
			else if ( Shot_PetImg.spriteName == "L_CHICA" )
			{	
				Shot_PetImg.border			= new Vector4(95, 0, 120, 0);
				Laser_PetImg.border			= new Vector4(95, 0, 120, 0);
				
				Shot_PetImg.transform.localPosition		= new Vector3( 13, 69, 0 );
				Laser_PetImg.transform.localPosition	= new Vector3( 13, 69, 0 );
			}
			
			// A zero price hides the gold icon, shows "0" and disables the button even below the
			// level cap. The format adds group separators, so 12345 shows as "12,345".
			if(priceShot != 0)
			{
				Btn_Shot.transform.Find( "Cost/Icon" ).GetComponent<UISprite>().spriteName = "icon_gold";
				Shot_Price.text = string.Format("{0:#,###0}", priceShot);
			}
			else
			{
				Btn_Shot.transform.Find( "Cost/Icon" ).gameObject.SetActive(false);
				Shot_Price.text = string.Format("{0:#,###0}", 0);
				Btn_Shot.enabled = false;
			}
			
			if(priceLaser != 0)
			{
				Btn_Laser.transform.Find( "Cost/Icon" ).GetComponent<UISprite>().spriteName = "icon_gold";
				Laser_Price.text = string.Format("{0:#,###0}", priceLaser);
			}
			else
			{
				Btn_Laser.transform.Find( "Cost/Icon" ).gameObject.SetActive(false);
				Laser_Price.text = string.Format("{0:#,###0}", 0);
				Btn_Laser.enabled = false;
			}
		}
	}
	
	void OnClick_Shot()
	{
		// Set before the gold check, so it records the last click even when the player cannot
		// afford the upgrade.
		levelUpType = 0;	// Shot
		if(CBuyManager.Instance.checkEnoughAsset( CBuyManager.BUYTYPE.GOLD, priceShot))
		{
			string icon	= string.Empty;
			string itemName	= string.Empty;
			string desc	= string.Empty;
			
			icon		= "icon_gold";
			itemName	= string.Format(Localization.Get("STORE_LBL_GOLD"), priceShot);
			desc		= string.Format(Localization.Get("STORE_LBL_PURCHASE"), itemName, petName + "Shot");
			
			CAlert pkAlert = new CAlert();
			// The extras carry what OnCBPurchase reads back; the store index is the shot level
			// value the constructor received.
			pkAlert.SetButtonType(CAlert.BTN_TYPE.BTN_TYPE_BUY, icon, priceShot);							
			pkAlert.setExtra( "storeIdx", levelShot );
			pkAlert.setExtra( "buyType", CBuyManager.BUYTYPE.GOLD );
			pkAlert.setExtra( "itemCost", priceShot );
			pkAlert.OnSuccess += this.OnCBPurchase;
			pkAlert.Show( Localization.Get("TITLE_LBL_STORE"), desc );
			// Only clears the local reference; the alert keeps this popup's handler subscribed
			// until OnCBPurchase removes it.
			pkAlert = null;
		}
	}
	
	void OnClick_Laser()
	{
		levelUpType = 1;	// Laser
		if(CBuyManager.Instance.checkEnoughAsset(CBuyManager.BUYTYPE.GOLD, priceLaser))
		{
			string icon	= string.Empty;
			string itemName	= string.Empty;
			string desc	= string.Empty;
			
			icon		= "icon_gold";
			itemName	= string.Format(Localization.Get("STORE_LBL_GOLD"), priceLaser);
			desc		= string.Format(Localization.Get("STORE_LBL_PURCHASE"), itemName, petName + "Laser");
			
			CAlert pkAlert = new CAlert();
			pkAlert.SetButtonType(CAlert.BTN_TYPE.BTN_TYPE_BUY, icon, priceLaser);							
			pkAlert.setExtra( "storeIdx", levelLaser );
			pkAlert.setExtra( "buyType", CBuyManager.BUYTYPE.GOLD );
			pkAlert.setExtra( "itemCost", priceLaser );
			pkAlert.OnSuccess += this.OnCBPurchase;
			pkAlert.Show( Localization.Get("TITLE_LBL_STORE"), desc );
			pkAlert = null;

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
    
	/// <summary>
	/// Removes itself from OnSuccess first, so another success raised on the same alert does not
	/// send a second purchase.
	/// </summary>
	public void OnCBPurchase( CAlert popup )
    {
		popup.OnSuccess -= this.OnCBPurchase;
        
		int storeIdx = (int)popup.getExtra( "storeIdx" );
        int buyType	= (int)popup.getExtra( "buyType" );
        int itemCost = (int)popup.getExtra( "itemCost" );
     
		SolteZo.CSolteZo.DebugLog("구매 요청하기!!!");
		
		// The purchase request goes out with 0 as its first argument, and OnCompletePetLevelup is
		// passed as the completion callback.
		CBuyManager.Instance.BuyStoreItem(0, storeIdx, buyType, itemCost, OnCompletePetLevelup );
		
    }
	
	/// <summary>
	/// retCode is not read here: the level is raised whatever code arrives. The CManagement flags
	/// are set before its Show method is called, so that method sees the new pet type.
	/// </summary>
	public void OnCompletePetLevelup( int retCode )
	{
		BP2NetUser.Pet pet = BP2NetUser.Instance.FindPetInInventory(m_nPetType);
		m_CManagement.typeNewPet = m_nPetType;
		m_CManagement.bFlagNeedShowUpgradeLaser = false;
		m_CManagement.bFlagIsReward = false;
		
		// Uses the type recorded by the last click; because the local level is raised before
		// saving, the saved data includes the increment.
		if( levelUpType == 0 )	// Shot
		{
			pet.shotLevel++;
			BP2NetUser.Instance.SaveGameData();
			m_CManagement.ShowPetUpgradeShot();
		}
		else					// Laser
		{
			pet.laserLevel++;
			BP2NetUser.Instance.SaveGameData();
			m_CManagement.ShowPetUpgradeLaser();
		}
		
		// Hides the connection indicator before closing this popup.
		CConnectingIndicator.Instance.HideAll();
		Hide();
	}

	/// <summary>
	/// Maps a pet type and a 1-based level to a flat row index, with 21 rows per type; type 2 at
	/// level 3 gives 2 * 21 + 2 = 44.
	/// </summary>
	private int getPetRowIndexFromLevel(int type , int level)
	{
		int index = -1;
		const int maxLevel = 21;

		index = type * maxLevel + (level-1);
		
		return index;
	}

}
