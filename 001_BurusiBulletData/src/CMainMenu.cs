/*
 * Runs the main menu screen of a game. On show it fills the character, pet and mini-pet displays
 * from the saved player profile, starts the menu music and a looping box animation, and sends
 * button clicks to other screens or popups. New pet and character grants play as a chain of result
 * popups. Each popup's OnHide handler decides whether to show the next popup, add jewels, or call
 * GetNewPet or GetNewChar again for a reward pet or character. Server notices are shown one at a
 * time, and OnHideNotice moves a shared index forward. Most click handlers do nothing until OnShow
 * sets m_bInitializeUI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SolteZo;
using SimpleJSON;


public class CMainMenu : CBaseScreen
{
	/// <summary>
	/// Set to true only at the end of OnShow. Guarded click handlers return at once while it is
	/// false, so nothing acts on a half-built menu.
	/// </summary>
	private bool m_bInitializeUI = false;
	private AudioSource BGM;
	public UISprite CharImage;
	public UILabel CharName;
	public GameObject CharLevel;
	
	public GameObject PetImage;
	public UILabel PetName;
	public GameObject PetLevel;

		
	public GameObject User_name;
	public GameObject User_Lv;
	public GameObject User_Lv_Bar;

	public GameObject Slide;

	public PingPongUISpriteAnimationWithCallback StartBtn;
	public UITweener Box;
	
	/// <summary>
	/// Created by ShowOverlayHelp until the tutorial flag is saved, and destroyed in
	/// OnClick_OverlayHelp. The back key checks it before offering to quit.
	/// </summary>
	GameObject m_OverlayHelp = null;
	public GameObject m_goGiftCountBG;
	UILabel m_lblGiftCount = null;
	public GameObject goBtnGoogle;
	public GameObject goBtnApple;
	public GameObject m_btnChallengeBackgroundBlink;

	public CAlert LoadingAlert;

	private bool m_First = false;
	/// <summary>
	/// 0 means the last-week rank popup has not been shown yet. CheckLastRank sets it to -1, so the
	/// popup appears at most once per instance.
	/// </summary>
	private int ChangeWeekCount = 0;
	enum SCREEN
	{
		MAINMENU=0,
		MANAGEMENT_CHARACTER,
		MANAGEMENT_PET,
		MANAGEMENT_MPET,
		TUTORIAL,
	};

	/// <summary>
	/// Set by the OnClick_Handle_* methods just before switching to "Management", then read in
	/// OnHide to open the matching tab.
	/// </summary>
	SCREEN nextScreen = SCREEN.MAINMENU;

	private bool bNewsTickerBlink;
	private int lastNewsTicker;
	public int refreshTick;
	private float refreshDelta;
	private int borderbottom;
	private int bordertop;

	/// <summary>
	/// Static reference to the instance that last ran Init.
	/// </summary>
	public static CMainMenu current = null;

	/// <summary>
	/// Finds the "BGM" object once and caches its AudioSource. Its volume follows the effect
	/// setting: 0 when that setting is 0, otherwise a fixed 0.3. The game data is then saved.
	/// </summary>
	public override void Init(bool hasBackKey)
	{
		base.Init (hasBackKey);
		CSolteZo.DebugLog("Init(" + hasBackKey + ")");
		current = this;

		if (BGM == null)
			BGM = GameObject.Find("BGM").gameObject.GetComponent<AudioSource>();


		if (BP2NetUser.Instance.volumeEffect == 0f)
			BGM.volume = 0f;
		else
			BGM.volume = 0.3f;

		BP2NetUser.Instance.SaveGameData();
	}

	/// <summary>
	/// Reloads three asset bundles before the screen uses them. It also starts the audio on the
	/// camera named "Camera" at volumeBgm scaled by 0.3, so a setting of 1 gives 0.3.
	/// </summary>
	void Awake()
	{
		m_bInitializeUI = false;

		SolteZo.CSolteZo.Instance.assetBundleManager.Reload("SpriteCollectionCommon");
		SolteZo.CSolteZo.Instance.assetBundleManager.Reload("Sound");
		SolteZo.CSolteZo.Instance.assetBundleManager.Reload("GameSystem");

		Camera[] cameras = Camera.allCameras;
		foreach(Camera camera in cameras)
		{
			if (string.Compare(camera.name, "Camera") == 0)
			{
				camera.GetComponent<AudioSource>().volume = BP2NetUser.Instance.volumeBgm * 0.3f;
				camera.GetComponent<AudioSource>().Play();
			}
		}
	}

	void Start()
	{
		
	}

	/// <summary>
	/// A failed call or a missing rankingGroupInfo sends the same request again with this method as
	/// its callback, so it keeps asking until data arrives.
	/// </summary>
	void onGroupRankingList( bool success)
	{
		if( success == false || BP2Net.Instance.rankingGroupInfo == null)
		{
			BP2Net.Instance.groupRankingList(new BP2NetResponseHandler.delegateComplete( onGroupRankingList));
		}
	}

	/// <summary>
	/// Runs for as long as the coroutine lives. Each pass rewinds Box, waits two seconds, resets
	/// the start button, then plays Box forward.
	/// </summary>
	IEnumerator ShopAni()
	{
		while( true)
		{
			Box.ResetToBeginning();
			yield return new WaitForSeconds(2f);
			StartBtn.Reset();
			Box.PlayForward();
		}
	}

	public override void Update()
	{
		base.Update();
	}

	public override void OnShow()
	{
		StartCoroutine (ShopAni ());
		
		base.OnShow();
		goBtnApple.SetActive(false);

		// The slide panel sits under the Google button. It stays hidden until OnClickGooglePlay
		// toggles it.
		Slide = goBtnGoogle.transform.Find("Slide").gameObject;
		Slide.SetActive(false);
		
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		User_name.GetComponent<UILabel>().text = BP2NetUser.Instance.nickName;
		// The gift label must be cached here before SetPresentCount can write to it.
		m_lblGiftCount = m_goGiftCountBG.transform.Find("Label").gameObject.GetComponent<UILabel>();

		BP2NetUser.Instance.loadLanguage();
		BP2NetUser.Instance.loadCountry();

		gameObject.GetComponent<BoxCollider>().enabled = false;
		// Builds four slots from children named Btn_MiniPet_Slot1 to Btn_MiniPet_Slot4, giving
		// them indices 0 to 3. Btn_MiniPet_Slot1 becomes slot 0, which indexes the unlock and
		// currentMiniPet arrays.
		for (int i = 1; i <= 4; i++)
		{
			minipetSlots.Add(new MiniPetSlot(i - 1, transform.Find("MiniPetBG").Find("Btn_MiniPet_Slot" + i.ToString())));
			minipetSlots[i-1].Update();
		}
		
		UpdateMainImage();

		// Moves the carrier from INIT to DEFAULT. Any other state is left alone.
		if(CCarrier.Instance.State() == CCarrier.STATE.INIT)
		{
			CCarrier.Instance.SetState(CCarrier.STATE.DEFAULT);
		}
		

		Camera[] cameras = Camera.allCameras;
		foreach(Camera camera in cameras)
		{
			if (string.Compare(camera.name, "Camera") == 0)
			{
				CSolteZo.DebugLog("camera : " + BP2NetUser.Instance.volumeBgm + ", " +  camera.name);
				camera.GetComponent<AudioSource>().clip = CGameSystem.Instance.UI_BGM[(int)CGameSystem.BGM_TYPE.BGM_NORMAL];
				camera.GetComponent<AudioSource>().volume = BP2NetUser.Instance.volumeBgm * 0.3f;
				camera.GetComponent<AudioSource>().Play();
			}
		}

		// Turns on the guarded click handlers only now that the widgets, slots and audio are set
		// up.
		m_bInitializeUI = true;

		BP2NetTelvirix.Instance.purposeCheckTime = 1;
		BP2NetTelvirix.Instance.SendRequestServerTime();
		
		
		// Cleared so a later mail response does not open the mail list. OnClick_Gift sets this
		// flag to true before it requests the list.
		BP2NetTelvirix.Instance.bFlagOpenMailList = false;

		ShowOverlayHelp();


		// Zeroes the border on the BG widget, then sets the BG sprite width from the screen width.
		GameObject top = transform.Find("BG").gameObject;
		Vector4 border = new Vector4(0, 0, 0, 0);
		UIWidget uiwigt = top.GetComponent<UIWidget>();
		uiwigt.border = border;
		
		UI2DSprite uiRoot = transform.Find("BG").GetComponent<UI2DSprite>();
		uiRoot.width = (int)(Screen.width * cv);

		BP2NetUser.Instance.GAv4.LogScreen("MainMenu");
	}

	/// <summary>
	/// Refreshes the name, user level, level bar, character, pet and mini-pet slots from the
	/// profile. The slots are reached only when both a character and a pet exist.
	/// </summary>
	public void UpdateMainImage()
	{
		User_name.GetComponent<UILabel>().text = BP2NetUser.Instance.nickName;
		User_Lv.GetComponent<UILabel>().text = BP2NetUser.Instance.level.ToString();

		// Bar fill is exp divided by the Exp entry for the current level. For example, exp 150
		// against 300 gives 0.5. A zero table entry or an exp of zero or less gives 0, which
		// avoids dividing by zero.
		if (BP2NetUser.Instance.exp > 0)
		{
			float v1 = (float)BP2NetUser.Instance.exp;
			float v2 = (float)BP2Net.Instance.tblUserLevel["UserLevel"][BP2NetUser.Instance.level]["Exp"].AsInt;
			if (v2 == 0) User_Lv_Bar.GetComponent<UISlider>().value = 0;
			else User_Lv_Bar.GetComponent<UISlider>().value = v1/v2;
		}
		else 
			User_Lv_Bar.GetComponent<UISlider>().value = 0;

		User_Lv_Bar.GetComponent<UISlider>().ForceUpdate();

		BP2NetUser.Character currentCharacter = BP2NetUser.Instance.FindCharacterInInventory(BP2NetUser.Instance.currentCharacter);
		// With no current character the app shows an alert that restarts it. Nothing below this
		// point is updated.
		if( currentCharacter == null)
		{
			CPopupManager.Instance.ShowAlertAndRestartApp(Localization.Get("TITLE_NOTIFICATION"), Localization.Get("MM_LBL_DONT_HAVE_CHAR"));
			return;
		}
		
		CharName.text = currentCharacter.name;
		CharLevel.GetComponent <UILabel>().text = currentCharacter.level.ToString();

		// Sprite names are "L_" plus the English name. RECO is shifted to x 50 and every other
		// character is centred at x 0.
		CharImage.spriteName = "L_" + currentCharacter.ename;

		CharImage.border = new Vector4(0,110,0,30);
		Vector3 temppos = CharImage.transform.localPosition;

		if (currentCharacter.ename == "RECO") temppos = new Vector3(50, temppos.y, temppos.z);
		else temppos = new Vector3(0, temppos.y, temppos.z);

		CharImage.transform.localPosition = temppos;
		CharImage.Update();

		BP2NetUser.Pet currentPet = BP2NetUser.Instance.currentPetInfo(); 
		// A missing pet gets the same restart alert, and the mini-pet slots are left untouched.
		if( currentPet == null)
		{
			CPopupManager.Instance.ShowAlertAndRestartApp(Localization.Get("TITLE_NOTIFICATION"), Localization.Get("MM_LBL_DONT_HAVE_PET"));
			return;
		}
		
		PetName.text = currentPet.name;
		// Pet level is the integer average of the shot and laser levels, so shot 7 and laser 4
		// give 5.
		PetLevel.GetComponent <UILabel>().text = ((currentPet.shotLevel + currentPet.laserLevel) / 2).ToString();
		
		UISprite petUi = PetImage.GetComponent<UISprite> ();
		petUi.spriteName = "L_" + currentPet.ename;

		petUi.height = 280;
		petUi.width = 350;

		// KINIRO and HIROW are matched by substring, L_ROKI and L_BURUSI by exact name. A pet
		// matching none of them keeps its old position, and reuses the border values in the fields
		// from the last matching call.
		if (petUi.spriteName.IndexOf ("KINIRO") >= 0) {
			petUi.transform.localPosition = new Vector3 (0, 40, 0);
			borderbottom = 10;
			bordertop = 75;
		} 
		else if (petUi.spriteName.IndexOf ("HIROW") >= 0) {
			petUi.transform.localPosition = new Vector3 (0, -40, 0);
			
			borderbottom = 95;
			bordertop = 30;
		} 
		else if (petUi.spriteName == "L_ROKI") {
			petUi.transform.localPosition = new Vector3 (0, 20, 0);
			borderbottom = 55;
			bordertop = 80;
		} 
		else if (petUi.spriteName == "L_BURUSI") {
			petUi.transform.localPosition = new Vector3 (0, 45, 0);
			borderbottom = 35;
			bordertop = 100;
		}
		
	
		petUi.border = new Vector4 (0, borderbottom,0,bordertop);
	
		
		petUi.Update ();
		
		foreach (MiniPetSlot slot in minipetSlots)
		{
			slot.Update();
		}
		
		
		
		CSolteZo.DebugLog("update main image .. ");
	}


	/// <summary>
	/// Places this screen at the screen width in UIRoot units times 1.05. With activeHeight 720 on
	/// a 1280x720 screen, the ratio is 1, tt is 1280, and x becomes 1344.
	/// </summary>
	void ReposX()
	{
		UIRoot uiroot = NGUITools.FindInParents<UIRoot>(this.gameObject);
		float ratio = (float)uiroot.activeHeight / Screen.height;
		
		float tt = Mathf.Ceil(Screen.width * ratio);
		
		this.gameObject.transform.localPosition = new Vector3((int)(tt*1.05f), this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z);
	}

	#region mPet

	/// <summary>
	/// Holds the widgets of one mini-pet slot. slotno indexes both minipetslotunlock and
	/// currentMiniPet on the user profile.
	/// </summary>
	public class MiniPetSlot
	{
		GameObject goMiniPet;
		UISprite spriteMiniPet;

		GameObject goLvBG;
		UILabel lblLevel;
		UILabel lblName;

		GameObject goLock;

		int slotno;
		ulong dbidx;

		public MiniPetSlot(int slotno, Transform root)
		{
			this.slotno = slotno;

			goMiniPet = root.Find("Img_mPet").gameObject;
			spriteMiniPet = goMiniPet.GetComponent<UISprite>();

			goLvBG = root.Find("Lv_BG").gameObject;
			lblLevel = goLvBG.transform.Find("MiniPet_level").gameObject.GetComponent<UILabel>();
			lblName = root.Find("Name").gameObject.GetComponent<UILabel>();

			goLock = root.Find("Lock").gameObject;
		}

		/// <summary>
		/// Picks one of three states. A locked slot shows only the lock. An unlocked slot holding
		/// int.MaxValue shows nothing. Otherwise the mini-pet is looked up in the inventory and its
		/// sprite, name and level are shown.
		/// </summary>
		public void Update()
		{
			if (BP2NetUser.Instance.minipetslotunlock[slotno] == false)
			{
				goLock.SetActive(true);
				goMiniPet.SetActive(false);
				lblName.gameObject.SetActive(false);
				goLvBG.SetActive(false);
				
			}
			else
			{
				goLock.SetActive(false);
				if (BP2NetUser.Instance.currentMiniPet[slotno] != int.MaxValue)
				{
					goMiniPet.SetActive(true);
					lblName.gameObject.SetActive(true);
					goLvBG.SetActive(true);
					BP2NetUser.MiniPet minipet = BP2NetUser.Instance.FindMiniPetInInventory(BP2NetUser.Instance.currentMiniPet[slotno]);
					if (minipet != null)
					{
						// The sprite name and the localized name both come from the tblMiniPet row
						// picked by the mini-pet's type.
						spriteMiniPet.spriteName = (string) BP2Net.Instance.tblMiniPet["MiniPets"][minipet.type]["ename"];
						lblName.text = BP2Net.Instance.GetLangText(BP2Net.Instance.tblMiniPet["MiniPets"][minipet.type]["idxTxtName"].AsInt);

						spriteMiniPet.MakePixelPerfect();
						
						lblLevel.text = minipet.level.ToString();
					}
					else
					{
						// An id not found in the inventory is cleared to int.MaxValue, and the
						// slot change is sent through ChangeMiniPetSlot.
						BP2NetUser.Instance.currentMiniPet[slotno] = int.MaxValue;
						BP2Net.Instance.ChangeMiniPetSlot(null);
					}
					minipet = null;
				}
				else
				{
					goMiniPet.SetActive(false);
					lblName.gameObject.SetActive(false);
					goLvBG.SetActive(false);
				}
			}
			
		}
	}
	/// <summary>
	/// Filled in OnShow, refreshed by UpdateMainImage, and cleared in OnDestroy.
	/// </summary>
	List<MiniPetSlot> minipetSlots = new List<MiniPetSlot>();
	
	#endregion mPet

	/// <summary>
	/// Hides the connecting indicator after five seconds.
	/// </summary>
	private IEnumerator stopIndicator()
	{
		yield return new WaitForSeconds(5f);
		CConnectingIndicator.Instance.Hide();
	}

	void OnDestroy()
	{
		minipetSlots.Clear();
		minipetSlots = null;
	}

	/// <summary>
	/// Refreshes only the character and pet level labels. Unlike UpdateMainImage, it skips a
	/// missing character or pet instead of restarting the app.
	/// </summary>
	public void UpdateMainMenuUI()
	{
		SolteZo.CSolteZo.DebugLog("==== 선물 받았을때 캐릭터/펫 레벨 업데이트 해주기");
		
		
		BP2NetUser.Character character = BP2NetUser.Instance.FindCharacterInInventory(BP2NetUser.Instance.currentCharacter);
		if (character != null)
		{
			SolteZo.CSolteZo.DebugLog("char level : " + character.level);
			CharLevel.GetComponent<UILabel>().text = character.level.ToString();
		}
		
		BP2NetUser.Pet currentpetinfo = BP2NetUser.Instance.currentPetInfo();
		if (currentpetinfo != null)
		{
			PetLevel.GetComponent<UILabel>().text = ((currentpetinfo.shotLevel + currentpetinfo.laserLevel) / 2).ToString();
		}
	}
	
	/// <summary>
	/// int.MaxValue means no pet or character grant is pending. GetNewPet sets typeNewPet back to
	/// it when the pet is already at its cap.
	/// </summary>
	public int typeNewPet = int.MaxValue;
	public int typeNewChar = int.MaxValue;
	/// <summary>
	/// Read from the table when a character or pet reaches its maximum. A character typeReward
	/// above 100, or a pet typeReward above 200, stands for another character or pet type. Other
	/// values give amountReward jewels.
	/// </summary>
	public int typeReward = 0;
	public int amountReward = 0;
	/// <summary>
	/// When set, a laser level rose together with the shot level, and its popup must follow the
	/// shot popup.
	/// </summary>
	public bool bFlagNeedShowUpgradeLaser = false;
	public bool bFlagGetRewardUpgradePet = false;
	
	/// <summary>
	/// Set when a grant is a chained reward, so the result popup shows reward title text 180 or
	/// 181.
	/// </summary>
	public bool bFlagIsReward = false;
	public bool bFlagGetRewardUpgradeChar = false;
	
	/// <summary>
	/// Adds the pet at shot 0 and laser 0 if it is missing. Each grant raises shot and also laser,
	/// each capped at 10. Shot 3 and laser 3 become 4 and 4, with a laser popup queued. Shot 10 and
	/// laser 7 become laser 8 only. A total of 20 changes nothing and clears typeNewPet.
	/// </summary>
	public void GetNewPet()
	{
		BP2NetUser.Pet findPet = BP2NetUser.Instance.FindPetInInventory(typeNewPet);
		if (findPet == null)
		{
			BP2NetUser.Pet newPet = new BP2NetUser.Pet();
			newPet.type = typeNewPet;
			newPet.inventoryIdx = typeNewPet;
			newPet.shotLevel = 0;
			newPet.laserLevel = 0;
			BP2NetUser.Instance.petInventory.Add(newPet);
			findPet = BP2NetUser.Instance.FindPetInInventory(typeNewPet);
		}
		
		if (findPet.shotLevel + findPet.laserLevel >= 20)
		{
			typeNewPet = int.MaxValue;
		}
		else if (findPet.shotLevel < 10)
		{
			findPet.shotLevel++;
			if (findPet.laserLevel < 10)
			{
				findPet.laserLevel++;
				bFlagNeedShowUpgradeLaser = true;
			}
			else
			{
				bFlagNeedShowUpgradeLaser = false;
			}
			
			ShowPetUpgradeShot ();
		}
		else
		{
			if (findPet.laserLevel < 10)
			{
				findPet.laserLevel++;
			}
			ShowPetUpgradeLaser ();
		}
		BP2NetUser.Instance.SaveGameData();
	}
	
	/// <summary>
	/// Adds the character at level 0 if missing. Level 10 is the cap, so another grant at 10
	/// becomes 100 jewels shown in a bonus popup of kind 3. Otherwise the level goes up and a
	/// result popup opens.
	/// </summary>
	public void GetNewChar()
	{
		BP2NetUser.Character findCharacter = BP2NetUser.Instance.FindCharacterInInventory(typeNewChar);
		if (findCharacter == null)
		{
			BP2NetUser.Character newChar = new BP2NetUser.Character();
			newChar.type = typeNewChar;
			newChar.inventoryIdx = typeNewChar;
			newChar.level = 0;
			BP2NetUser.Instance.characterInventory.Add(newChar);
			findCharacter = BP2NetUser.Instance.FindCharacterInInventory(typeNewChar);
		}
		
		if (findCharacter.level == 10)
		{
			BP2NetUser.Instance.jewel += 100;
			BP2NetUser.Instance.SaveGameData();
			
			CPopLvupBonus i = new CPopLvupBonus();
			i.Show(3, 100);
			i = null;
		}
		else
		{
			findCharacter.level++;
			BP2NetUser.Instance.SaveGameData();
			
			// Item index is type times 10 plus the previous level, so type 2 going from 4 to 5
			// gives 24.
			int charIdx = (typeNewChar * 10) + (findCharacter.level - 1);
			
			JSONClass data = new JSONClass();
			data["itemType"].AsInt = 4;
			data["isNew"].AsInt = 1;
			data["itemIdx"].AsInt = charIdx;
			data["beLevel"].AsInt = findCharacter.level - 1;
			data["afLevel"].AsInt = findCharacter.level;
			
			// Reaching level 10 queues the table reward, which OnHideUpgradeChar pays once this
			// popup closes.
			if (findCharacter.level >= 10)
			{
				bFlagGetRewardUpgradeChar = true;
				
				JSONNode node = BP2Net.Instance.tblCharacter["Characters"][typeNewChar];
				typeReward = node["typeReward"].AsInt;
				amountReward = node["countReward"].AsInt;
			}
			
			BP2NetUser.Instance.SaveGameData();
			
			CLucky_Result i = new CLucky_Result();
			CLucky_Result.TAB tab;
			
			// Level 1 means the character was just added, so the new-character tab is used instead
			// of the upgrade tab.
			if (findCharacter.level == 1)
			{
				tab = CLucky_Result.TAB.CHAR_NEW;
			}
			else
			{
				tab = CLucky_Result.TAB.CHAR_UPGRADE;
			}
			
			i.OnHide += OnHideUpgradeChar;
			i.Show(tab, data);
			if (bFlagIsReward)
			{
				i.SetTitle(BP2Net.Instance.GetLangText(180));
			}
			i = null;
		}
	}

	/// <summary>
	/// Unsubscribes first so this popup cannot call in again. A typeReward above 100 grants
	/// character type typeReward minus 101, so 103 gives type 2, through a recursive GetNewChar
	/// that can chain further. Otherwise amountReward jewels are added.
	/// </summary>
	void OnHideUpgradeChar(CPopupManager.CPopupBase pop)
	{
		pop.OnHide -= OnHideUpgradeChar;
		
		if (bFlagGetRewardUpgradeChar)
		{
			bFlagGetRewardUpgradeChar = false;
			
			if (typeReward > 100)
			{
				bFlagGetRewardUpgradeChar = false;
				bFlagIsReward = true;
				
				typeNewChar = typeReward - 101;
				
				GetNewChar();
			}
			else
			{
				BP2NetUser.Instance.jewel += amountReward;
				BP2NetUser.Instance.SaveGameData();
				
				CPopLvupBonus i = new CPopLvupBonus();
				i.Show(typeReward, amountReward);
				i = null;
			}
		}
	}
	
	/// <summary>
	/// Before level uses the total minus 2, because both weapons may have gone up. Shot 4 and laser
	/// 4 give a before level of 3 and an after level of 4.
	/// </summary>
	public void ShowPetUpgradeShot()
	{
		BP2NetUser.Pet findPet = BP2NetUser.Instance.FindPetInInventory(typeNewPet);
		
		JSONClass data = new JSONClass();
		data["itemType"].AsInt = 5;
		data["isNew"].AsInt = 1;
		data["itemIdx"].AsInt = typeNewPet;
		data["beLevel"].AsInt = (findPet.shotLevel + findPet.laserLevel - 2) / 2;
		data["afLevel"].AsInt = (findPet.shotLevel + findPet.laserLevel) / 2;
		data["weaponType"].AsInt = 0;
		data["beWeaponLevel"].AsInt = findPet.shotLevel - 1;
		data["afWeaponLevel"].AsInt = findPet.shotLevel;
		
		// The pet reward is queued here only when no laser popup follows. If one does,
		// ShowPetUpgradeLaser queues it instead.
		if (!bFlagNeedShowUpgradeLaser && findPet.shotLevel >= 10 && findPet.laserLevel >= 10)
		{
			JSONNode node = BP2Net.Instance.tblPet["Pets"][typeNewPet];
			typeReward = node["typeReward"].AsInt;
			amountReward = node["countReward"].AsInt;
			
			bFlagGetRewardUpgradePet = true;
		}
		
		CLucky_Result i = new CLucky_Result();
		
		i.OnHide += OnHideUpgradePet;
		i.Show(CLucky_Result.TAB.PET_UPGRADE, data);
		if (bFlagIsReward)
		{
			i.SetTitle(BP2Net.Instance.GetLangText(181));
		}
		i = null;
	}
	
	/// <summary>
	/// Only one weapon rose here, so before level uses the total minus 1. Shot 10 and laser 8 give
	/// 17/2 = 8 before and 9 after.
	/// </summary>
	public void ShowPetUpgradeLaser()
	{
		BP2NetUser.Pet findPet = BP2NetUser.Instance.FindPetInInventory(typeNewPet);
		
		JSONClass data = new JSONClass();
		data["itemType"].AsInt = 5;
		data["isNew"].AsInt = 1;
		data["itemIdx"].AsInt = typeNewPet;
		data["beLevel"].AsInt = (findPet.shotLevel + findPet.laserLevel - 1) / 2;
		data["afLevel"].AsInt = (findPet.shotLevel + findPet.laserLevel) / 2;
		data["weaponType"].AsInt = 1;
		data["beWeaponLevel"].AsInt = findPet.laserLevel - 1;
		data["afWeaponLevel"].AsInt = findPet.laserLevel;
		
		if (findPet.shotLevel >= 10 && findPet.laserLevel >= 10)
		{
			JSONNode node = BP2Net.Instance.tblPet["Pets"][typeNewPet];
			typeReward = node["typeReward"].AsInt;
			amountReward = node["countReward"].AsInt;
			
			bFlagGetRewardUpgradePet = true;
		}
		
		CLucky_Result i = new CLucky_Result();
		
		i.OnHide += OnHideUpgradePet;
		i.Show(CLucky_Result.TAB.PET_UPGRADE, data);
		if (bFlagIsReward)
		{
			i.SetTitle(BP2Net.Instance.GetLangText(181));
		}
		i = null;
	}
	
	/// <summary>
	/// Shows any pending laser popup first, and only then pays the reward. A typeReward above 200
	/// grants pet type typeReward minus 201, so 205 gives type 4, through a recursive GetNewPet.
	/// </summary>
	void OnHideUpgradePet(CPopupManager.CPopupBase pop)
	{
		pop.OnHide -= OnHideUpgradePet;
		
		if (bFlagNeedShowUpgradeLaser)
		{
			bFlagNeedShowUpgradeLaser = false;
			ShowPetUpgradeLaser();
		}
		else if (bFlagGetRewardUpgradePet)
		{
			bFlagGetRewardUpgradePet = false;
			
			if (typeReward > 200)
			{
				bFlagIsReward = true;
				
				typeNewPet = typeReward - 201;
				
				GetNewPet();
			}
			else
			{
				BP2NetUser.Instance.jewel += amountReward;
				BP2NetUser.Instance.SaveGameData();
				
				CPopLvupBonus i = new CPopLvupBonus();
				i.Show(typeReward, amountReward);
				i = null;
			}
		}
	}

	/// <summary>
	/// Unsubscribes, then switches to the Mission_Match screen.
	/// </summary>
	void go_MissionMatch(CPopupManager.CPopupBase pop)
	{
		pop.OnHide -= go_MissionMatch;
		
		((CSceneManager) SolteZo.CSolteZo.Instance.sceneManager).DoNextScreen("Mission_Match");
	}

	private void LoadNotice()
	{
		CConnectingIndicator.Instance.Show();
		BP2Net.Instance.NoticeList(onBP2NetLoadNoticeComplete);
	}
	
	JSONArray noticeArray = null;
	int currentNotice;

	private void onBP2NetLoadNoticeComplete(JSONArray arr)
	{
		CConnectingIndicator.Instance.Hide();

		// A first entry with retCode -1 skips the notices and goes to the attendance check.
		// Otherwise index -1 is stored so the first OnHideNotice call moves to 0.
		if (arr != null && arr.Count > 0)
		{
			if (arr[0]["retCode"] != null && arr[0]["retCode"].AsInt == -1)
			{
				CConnectingIndicator.Instance.Show();
				BP2Net.Instance.isAttendancePopup(CheckDailyAttendance);
			}
			else
			{
				noticeArray = arr;
				currentNotice = -1;
				OnHideNotice(null);
			}
		}
	}

	/// <summary>
	/// Works as an iterator over noticeArray. Each call moves currentNotice forward and skips
	/// entries that showNotice rejects. A popup notice hooks its hide event back into this method.
	/// Once past the end, it resets the state, destroys the full-screen object and removes old
	/// notices.
	/// </summary>
	public void OnHideNotice(CPopupManager.CPopupBase p)
	{
		if (p != null)
		{
			p.OnHide -= OnHideNotice;
		}
		
		currentNotice++;
		while (currentNotice < noticeArray.Count)
		{
			if (BP2NetUser.Instance.showNotice(noticeArray[currentNotice]["idx"].AsInt))
			{
				// 풀스크린 띄우기.
				if (noticeArray[currentNotice]["type"].AsInt == 0)
				{
					// The full-screen notice is loaded from the bundle once and parented next to
					// this screen, then reused for later type-0 entries.
					if (m_goNoticeFull == null)
					{
						m_goNoticeFull = SolteZo.CSolteZo.Instance.assetBundleManager.Load(((CSceneManager) SolteZo.CSolteZo.Instance.sceneManager).screenPackageName + "NoticeFull");
						m_goNoticeFull.transform.parent = base.transform.parent;
						m_goNoticeFull.transform.localScale = Vector3.one;
						m_goNoticeFull.transform.localPosition = Vector3.zero;
					}
					m_goNoticeFull.SetActive(true);
					
					m_DoNotShowToday.value = false;
					OnShowNotice(null);
				}
				else
				{
					CNotice notice = new CNotice();
					notice.OnHide += OnHideNotice;
					notice.OnShow += OnShowNotice;
					notice.Show(noticeArray[currentNotice]["idx"].AsInt);
				}
				break;
			}
			currentNotice++;
		}
		
		if (currentNotice >= noticeArray.Count)
		{
			noticeArray = null;
			currentNotice = 0;

			if (m_goNoticeFull != null)
			{
				m_DoNotShowToday = null;
				DestroyObject(m_goNoticeFull);
				m_goNoticeFull = null;
			}

			BP2NetUser.Instance.removeOldNotice();
		}
	}

	public void CheckDailyAttendance(bool showAttendance)
	{
	}

	/// <summary>
	/// Shows the last-week rank popup once per instance after a week change. The group ranking
	/// reward is requested only if the player had a group last week and ranking info is loaded;
	/// Random.Range(1, 100) passes a value from 1 to 99.
	/// </summary>
	void CheckLastRank(CPopupManager.CPopupBase p)
	{
		if (p != null)
		{
			p.OnHide -= CheckLastRank;
		}
		
		if (BP2NetUser.Instance.changedWeek && ChangeWeekCount == 0)
		{
			ChangeWeekCount = -1;
			CLast_ResultRank lastRank_rank = new CLast_ResultRank();
			lastRank_rank.Show(CLast_ResultRank.TAB.LASTRANK);

			if (BP2NetUser.Instance.prevWeekGroupForGroupRanking > 0 && BP2Net.Instance.rankingGroupInfo != null)
			{
				BP2Net.Instance.rewardGroupRanking(Random.Range(1, 100), null);
			}
		}
	}

	/// <summary>
	/// Loads the overlay only until bFlagTutoMainMenu is saved. Its click handler is one-shot.
	/// </summary>
	void ShowOverlayHelp()
	{
		if (!BP2NetUser.Instance.bFlagTutoMainMenu)
		{
			m_OverlayHelp = SolteZo.CSolteZo.Instance.assetBundleManager.Load(SolteZo.CSolteZo.Instance.sceneManager.screenPackageName + "MainMenuOverlayHelp");
			m_OverlayHelp.transform.parent = transform;
			m_OverlayHelp.transform.localScale = Vector3.one;
			m_OverlayHelp.transform.localPosition = Vector3.zero;
			m_OverlayHelp.GetComponent<UIButton>().AddOnClickOneshot(OnClick_OverlayHelp);
			m_OverlayHelp.SetActive(true);
		}
	}

	public void OnShowNotice(CPopupManager.CPopupBase p)
	{
		if (p != null)
		{
			p.OnShow -= OnShowNotice;
		}
	}

	GameObject m_goNoticeFull = null;
	UIToggle m_DoNotShowToday;

	JSONArray presentList = null;

	/// <summary>
	/// Filters the list in place and keeps only entries with retCode 1. It walks backwards so each
	/// removal does not shift entries still to be visited. presentList refers to this same filtered
	/// list.
	/// </summary>
	public void OnPresentList(JSONArray list)
	{
		if (presentList != null)
		{
			presentList = null;
		}

		presentList = list;

		int count = 0;
		if (list != null && list.Count > 0)
		{
			for (int i = list.Count - 1 ; i >= 0 ; i--)
			{
				if (list[i]["retCode"].AsInt != 1)
				{
					list.Remove(list[i]);
				}
			}
			count = list.Count;
		}

		SetPresentCount(count);
	}

	/// <summary>
	/// Any count of zero or less hides the badge and resets its label to "0".
	/// </summary>
	public void SetPresentCount(int count)
	{
		if (count > 0)
		{
			m_goGiftCountBG.SetActive(true);
			m_lblGiftCount.text = count.ToString();
		}
		else
		{
			m_goGiftCountBG.SetActive(false);
			m_lblGiftCount.text = "0";
		}
	}

	/// <summary>
	/// Opens the tab stored in nextScreen only when the next screen's name starts with
	/// "Management". MAINMENU and TUTORIAL open no tab. It also hides and rewinds the challenge
	/// button blink.
	/// </summary>
	public override void OnHide(CBaseScreen nextscreen)
	{
		base.OnHide(nextscreen);
		CSolteZo.DebugLog("" + nextscreen.name);

		if (nextscreen.name.StartsWith("Management"))
		{
			switch (nextScreen)
			{
			case SCREEN.MANAGEMENT_CHARACTER:
				((CManagement) nextscreen).Show(CManagement.TAB.CHARACTER);
				break;
			case SCREEN.MANAGEMENT_PET:
				((CManagement) nextscreen).Show(CManagement.TAB.PET);
				break;
			case SCREEN.MANAGEMENT_MPET:
				((CManagement) nextscreen).Show(CManagement.TAB.MPET);
				break;
			}
		}

		m_btnChallengeBackgroundBlink.SetActive(false);
		m_btnChallengeBackgroundBlink.GetComponent<UITweener>().ResetToBeginning();
	}
	
	public void OnClick_GameSetting()
	{
		Debug.Log("==SystemLanguage [ " + Application.systemLanguage + " ] "  +  BP2NetUser.Instance.bFlagDisplayRewardCoupon);
		
		if (m_bInitializeUI == false) return;
		((CSceneManager) SolteZo.CSolteZo.Instance.sceneManager).DoNextScreen("GameSetting");
	}

	public void OnClick_MyInfo()
	{
		if (m_bInitializeUI == false) return;
	}
	
	/// <summary>
	/// The hide handler is attached after Show returns.
	/// </summary>
	public void OnClickBtnAttendance()
	{
		CPopAttendance popAttend = new CPopAttendance();
		popAttend.Show();
		popAttend.OnHide += OnHideAttendance;
		popAttend = null;
	}
	public void OnClickBtnCallHome()
	{
		Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
	}
	
	void OnHideAttendance(CPopupManager.CPopupBase pop)
	{
		
	}
	
	bool isShowNewTickerSpecialMatch = false;
	public bool isShowNewsTickerEventLottery = false;
	private List<string> tickerList;
	/// <summary>
	/// An openState of 1 turns on the special-match ticker flag. The lottery config is then
	/// requested, and the ticker is built in that callback.
	/// </summary>
	void onSpecialMatchList(int retCode)
	{
		if (BP2Net.Instance.specialMatchInfo["openState"].AsInt == 1)
		{
			isShowNewTickerSpecialMatch = true;
		}
		else
		{
			isShowNewTickerSpecialMatch = false;
		}

		BP2Net.Instance.getLotteryDataPage(OnLotteryConfigComplete);
	}

	/// <summary>
	/// The lottery counts as open if any config row of type "E" or "G" has isOpen "OPEN". Ticker
	/// order is special match, then lottery, then the static ticker lines for the user's language
	/// postfix.
	/// </summary>
	void OnLotteryConfigComplete(int retCode, JSONNode node)
	{
		isShowNewsTickerEventLottery = false;
		if(retCode == 1)
		{
			CSolteZo.DebugLog("OnLotteryConfigComplete Success!!!!!");
			for(int i=0; i< node["static_tbl_lottery_config"].AsArray.Count; i++)
			{
				if("E".Equals((string) node["static_tbl_lottery_config"][i]["lottery_type"]) || "G".Equals((string) node["static_tbl_lottery_config"][i]["lottery_type"]) )
				{
					if("OPEN".Equals((string) node["static_tbl_lottery_config"][i]["isOpen"]))
					{
						isShowNewsTickerEventLottery = true;
						break;
					}
				}
			}
		}

		if (isShowNewTickerSpecialMatch)
		{
			tickerList.Add(Localization.Get("STR_NEWSTICKER_DO_SPECIAL_MATCH"));
		}
		if (isShowNewsTickerEventLottery)
		{
			tickerList.Add(Localization.Get("STR_NEWSTICKER_DO_EVENT_LOTTERY"));
		}

		JSONArray jsonarray = BP2Net.Instance.baseData["static_news_ticker"][0][BP2NetUser.Instance.LanguagePostfix].AsArray;
		if (jsonarray != null && jsonarray.Count > 0)
		{
			foreach (JSONNode item in jsonarray)
			{
				tickerList.Add((string)item);
			}
		}
		
			CSolteZo.DebugLog("ticker count = " + tickerList.Count);

	}
	
	
#region CHALLENGE_MODE
	//-- 챌린지 모드 --//
	public void OnClickBtnChallengeMode()
	{
		// The blink started here is turned off again in OnHide.
		if (m_bInitializeUI == false) return;
		
		m_btnChallengeBackgroundBlink.SetActive(true);
		((CSceneManager) SolteZo.CSolteZo.Instance.sceneManager).DoNextScreen("GameMode");
	}
	
	/// <summary>
	/// Destroys the overlay. If the coupon flag is set, it is cleared before granting 20 jewels and
	/// a level-1 mini-pet of type 6, so the grant happens once. The tutorial flag is then saved, so
	/// the overlay stops appearing.
	/// </summary>
	public void OnClick_OverlayHelp()
	{
		DestroyObject(m_OverlayHelp);
		m_OverlayHelp = null;
		
		if (BP2NetUser.Instance.bFlagDisplayRewardCoupon)
		{
			BP2NetUser.Instance.bFlagDisplayRewardCoupon = false;
			
			BP2NetUser.Instance.jewel += 20;
			
			BP2NetUser.MiniPet mp = new BP2NetUser.MiniPet();
			mp.type = 6;
			mp.level = 1;
			mp.idx = 1;
			mp.point = 0;
			BP2NetUser.Instance.miniPetInventory.Add(mp);
			mp = null;
			
			CPopRewardCoupon i = new CPopRewardCoupon();
			i.Show();
			i = null;
		}	
		
		BP2NetUser.Instance.bFlagTutoMainMenu = true;
		BP2NetUser.Instance.SaveGameData();
	}
	
#endregion CHALLENGE_MODE

#region BTN_FUNCTION
	/// <summary>
	/// nextScreen must be set before the switch so OnHide can open the character tab.
	/// </summary>
	public void OnClick_Handle_Char()
	{
		if (m_bInitializeUI == false) return;
		
		nextScreen = SCREEN.MANAGEMENT_CHARACTER;
		((CSceneManager) SolteZo.CSolteZo.Instance.sceneManager).DoNextScreen("Management");
	}
	
	public void OnClick_Handle_Pet()
	{
		if (m_bInitializeUI == false) return;
		
		nextScreen = SCREEN.MANAGEMENT_PET;
		((CSceneManager) SolteZo.CSolteZo.Instance.sceneManager).DoNextScreen("Management");
	}

	public void OnClick_Handle_mPet()
	{
		if (m_bInitializeUI == false) return;
		
		nextScreen = SCREEN.MANAGEMENT_MPET;
		((CSceneManager) SolteZo.CSolteZo.Instance.sceneManager).DoNextScreen("Management");
	}

	/// <summary>
	/// Does nothing without a network. bFlagShowRank is set before the best-score update so the
	/// ranking opens from that flow.
	/// </summary>
	public void OnClick_Rank()
	{
		if (!BP2NetTelvirix.Instance.CheckNetworkState())
		{
			return;
		}

		CConnectingIndicator.Instance.Show();
		BP2NetTelvirix.Instance.bFlagShowRank = true;
		BP2NetTelvirix.Instance.SendRequestUpdateBestScore();
	}
	
	public void OnClick_Shop()
	{
		CShop shop = new CShop(null);
		shop.OnHide += onHideShop;
		shop.Show(isShowNewsTickerEventLottery);
	}

	public void OnClick_Gift()
	{
		BP2NetTelvirix.Instance.bFlagOpenMailList = true;
		BP2NetTelvirix.Instance.SendRequestMailList();
	}

	/// <summary>
	/// The shop can return a lottery config. If it does, the ticker flag is recomputed by the same
	/// rule as OnLotteryConfigComplete, without stopping at the first match. The main image is then
	/// redrawn.
	/// </summary>
	void onHideShop(CPopupManager.CPopupBase pop)
	{
		pop.OnHide -= onHideShop;
		JSONNode node = ((CShop) pop).LotteryConfig();
		if (node != null)
		{
			isShowNewsTickerEventLottery = false;
			for(int i=0; i< node["static_tbl_lottery_config"].AsArray.Count; i++)
			{
				if("E".Equals((string) node["static_tbl_lottery_config"][i]["lottery_type"]) || "G".Equals((string) node["static_tbl_lottery_config"][i]["lottery_type"]) )
				{
					if("OPEN".Equals((string) node["static_tbl_lottery_config"][i]["isOpen"]))
						isShowNewsTickerEventLottery = true;
				}
			}
		}
		UpdateMainImage();
	}

	public void OnHideGiftCase(CPopupManager.CPopupBase p)
	{
		UpdateMainMenuUI();
	}

	/// <summary>
	/// Runs in priority order. First, an attendance popup is closed if no alert is on top. With no
	/// popups, the help overlay is dismissed, or a quit confirmation appears if there is none.
	/// Otherwise the top popup is hidden.
	/// </summary>
	public override void OnBackKeyReleased()
	{
		if (CPopAttendance.current != null && CAlert.current == null)
		{
			CPopAttendance.current.Close();
		}
		else if (CPopupManager.Instance.popupCount() == 0)
		{
			if (m_OverlayHelp != null && m_OverlayHelp.activeSelf)
			{
				OnClick_OverlayHelp();
			}
			else
			{
				CAlert popupquit = new CAlert();
				popupquit.OnHide += GameOut;
				popupquit.SetButtonType(CAlert.BTN_TYPE.BTN_TYPE_CANCEL_CLOSE);
				popupquit.Show(Localization.Get("TITLE_NOTIFICATION"), Localization.Get("CM_STR_QUIT_CONFIRM"));
			}
		}
		else if (CPopupManager.Instance.HideTop())
		{
		}
	}

	/// <summary>
	/// Quits only when the current alert closed with reason 2. For any other reason the handler
	/// stays subscribed.
	/// </summary>
	void GameOut(CPopupManager.CPopupBase pop)
	{
		if (CAlert.current != null && CAlert.current.closeReason == 2)
		{
			pop.OnHide -= GameOut;
			BP2Net.Instance.ApplicationQuit();
		}
	}
#endregion BTN_FUNCTION

#region GPGS

	/// <summary>
	/// Needs an initialized menu and a network. Signing in first is needed before the leaderboard
	/// and achievement buttons in the slide do anything.
	/// </summary>
	public void OnClickGooglePlay()
	{
		if (m_bInitializeUI == false) return;
		
		if (!BP2NetTelvirix.Instance.CheckNetworkState())
		{
			return;
		}
		
		if (Social.localUser.authenticated == false)
		{
			// The slide panel is toggled after the authentication callback whether or not sign-in
			// succeeded. The auto-login flag is saved only when it succeeded.
			Social.localUser.Authenticate((bool success) =>
			                              {
				if (success)
				{
					BP2NetUser.Instance.bFlagAutoLoginGoogle = true;
					BP2NetUser.Instance.SaveGameData();
				}
				Slide.SetActive(!Slide.activeSelf);
				return;
			});
		}
		else 
		{
			Slide.SetActive(!Slide.activeSelf);
		}
	}
	
	/// <summary>
	/// Opens the leaderboard only for a signed-in user, then hides the slide.
	/// </summary>
	public void OnClickGoogleLeaderBoard()
	{
		CSolteZo.DebugLog("--------- OnClickGoogleLeaderBoard -------");	
		
		if (Social.localUser.authenticated == true)
		{
			Social.ShowLeaderboardUI();
			Slide.SetActive(false);
		}
	}
	
	/// <summary>
	/// Opens achievements only for a signed-in user, then hides the slide.
	/// </summary>
	public void OnClickGoogleAchievements()
	{
		CSolteZo.DebugLog("!!!!!! OnClickGoogleAchievements !!!!!!!");
		
		if (Social.localUser.authenticated == true)
		{			
			Social.ShowAchievementsUI();
			Slide.SetActive(false);
		}
	}
	
#endregion GPGS
}
