/*
 * Shows the result of one lottery draw, which arrives as a JSON node. Show(TAB, JSONNode) picks a
 * panel from the result's itemType (new or upgraded character, new or upgraded pet, mini pet, or a
 * shared amount/item panel), fills it from the lookup tables on BP2Net, and then calls the base
 * Show. The upgrade panels play a material-card animation. When its tween finishes,
 * Current_EndTween refreshes the panel and starts End_Effect on the popup manager. After 0.7 s
 * that coroutine turns on a success banner, and the banner's tween finish calls Current_EndTween2
 * to play the current-card animation. m_bEndTween is true between those two callbacks, so closing
 * the popup in that span stops the pending coroutine.
 */
using System.Collections;
using UnityEngine;
using SimpleJSON;
using SolteZo;
public class CLucky_Result : CPopupManager.CPopupBase 
{
	/// <summary>
	/// Set by the constructor and cleared in onHide, so it refers to this popup only while it is
	/// open.
	/// </summary>
	public static CLucky_Result current = null;
	/// <summary>
	/// Show stores the passed value in tabCur, but the panel is chosen from the result's itemType,
	/// not from this value.
	/// </summary>
	public enum TAB
	{
        CHAR_NEW,
        PET_NEW,
        CHAR_UPGRADE,
        PET_UPGRADE,
		MPET,
		ETC,
    }

	GameObject _Effect;
	UILabel		Title;
	UIButton	Btn_Close;
	GameObject	Char_New;
	GameObject	Char_Upgrade;
	GameObject	Pet_New;
	GameObject	Pet_Upgrade;
	GameObject	mPet;
	GameObject	etc;
	/// <summary>
	/// Filled by the upgrade branches of Show from afLevel, afWeaponLevel and weaponType.
	/// Current_EndTween reads PetWeapon_Type again to pick the weapon icon.
	/// </summary>
	int Lv_CharAfter; int Lv_PetWeapon; int PetWeapon_Type;
	UISprite		Char_Img;
	UILabel			Char_Name;
	UILabel			Char_Desc;
	UIProgressBar Bomb_Progress;
	UILabel Bomb_Count;
	UIProgressBar HP_Progress;
	UILabel HP_Count;
	UIProgressBar Skill_Progress;
	UILabel Skill_Count;
	UISprite		Pet_Img;
	UILabel			Pet_Name;
	UILabel			Pet_Desc;
	UISprite		mPet_Img;
	UISprite		mPet_BG;
	UILabel			mPet_Name;
	UILabel			mPet_Desc;
	UISprite		etc_Img;
	UILabel			etc_mLb;
	UILabel			etc_Num;
	UILabel			etc_Desc;
	UILabel		uChar_Desc;
	UITweener	uChar_Card_Material;
    UnityEngine.Animation Card_Current_Char;
    UnityEngine.Animation Card_M_Char;
	GameObject Success_Char;
	UISprite	uChar_Img;
	UILabel	uChar_Name;
	UILabel	uChar_Level_N;
	UILabel	uChar_Level_C;
	UIProgressBar uBomb_Progress;
	UILabel uBomb_Count;
	UIProgressBar uHP_Progress;
	UILabel uHP_Count;
	UIProgressBar uSkill_Progress;
	UILabel uSkill_Count;
	UISprite uChar_Img_M;

	UILabel		uPet_Desc;
	UITweener	uPet_Card_Material;
	UnityEngine.Animation Card_Current_Pet;
	UnityEngine.Animation Card_M_Pet;
	GameObject Success_Pet;
	UISprite	uPet_Img;
	UILabel		uPet_Name;
	UILabel		uPet_Level;
	UILabel		uPet_Level_N;
	UILabel		uPet_Level_C;
	UISprite	uPet_Weapon;
	UISprite	uPet_Img_M;
	UILabel		uPet_Name_M;
	UILabel		uPet_Level_M;

	/// <summary>
	/// Set by Show to the tab it was given.
	/// </summary>
	TAB			tabCur;

	/// <summary>
	/// Set only by the three-argument Show overload; the two-argument Show resets it to null.
	/// </summary>
	public CManagement m_pManagement;

	/// <summary>
	/// True from Current_EndTween until Current_EndTween2 or the close button clears it. While it
	/// is true, End_Effect may still be waiting on the popup manager.
	/// </summary>
	bool		m_bEndTween;
	/// <summary>
	/// Row list returned by BP2Net.FindCharacter for the drawn item; the upgrade panel uses its
	/// first entry for the material card image.
	/// </summary>
	JSONArray	arr;
	/// <summary>
	/// typeChar and levelChar are saved by Show so that Current_EndTween can recompute the stats
	/// after the tween, without the JSON result.
	/// </summary>
	int			typeChar;
	int			levelChar;

	/// <summary>
	/// Sets current before Init, so the static reference already points here while the prefab is
	/// loaded and onInit runs.
	/// </summary>
	public CLucky_Result()
	{
		current = this;
		Init("BP2UI/Prefabs/Lucky_Result");
	}

	/// <summary>
	/// Caches every label, sprite, tween and animation by child path once the prefab window exists.
	/// If a path is missing, Transform.Find returns null and the following .gameObject throws, so
	/// these paths must match the prefab.
	/// </summary>
	protected override void onInit()
	{
		_Effect			= m_goWindow.transform.Find ("_Effect").gameObject;
		_Effect.SetActive (false);

		Transform ui	= m_goWindow.transform;
		Title			= ui.Find("Title").Find("Label").gameObject.GetComponent<UILabel>();
		Btn_Close		= ui.Find ("Btn_Confirm").gameObject.GetComponent<UIButton> ();
		// The close button stays disabled until onShow enables it again, so it does nothing while
		// the panels are still being filled.
		Btn_Close.AddOnClickOneshot(onClickBtnCancel);

		Btn_Close.enabled = false;

		Char_New		= ui.Find("Char_New").gameObject;
		Char_Upgrade		= ui.Find ("Char_Upgrade").gameObject;
		Pet_New			= ui.Find ("Pet_New").gameObject;
		Pet_Upgrade			= ui.Find("Pet_Upgrade").gameObject;
		mPet		= ui.Find ("mPet").gameObject;
		etc			= ui.Find ("etc").gameObject;

		Char_Img		= Char_New.transform.Find("Char_Img").gameObject.GetComponent<UISprite>();
		Char_Name		= Char_New.transform.Find("Char_Name").gameObject.GetComponent<UILabel>();
		Char_Desc		= Char_New.transform.Find("Char_Desc").gameObject.GetComponent<UILabel>();
		Transform twBox = Char_New.transform.Find("AbilityBox");
		Bomb_Progress	= twBox.Find ("Bomb").Find ("Progress").gameObject.GetComponent<UIProgressBar> ();
		Bomb_Count		= twBox.Find ("Bomb").Find ("Count").gameObject.GetComponent<UILabel> ();
		HP_Progress	= twBox.Find ("HP").Find ("Progress").gameObject.GetComponent<UIProgressBar> ();
		HP_Count		= twBox.Find ("HP").Find ("Count").gameObject.GetComponent<UILabel> ();
		Skill_Progress	= twBox.Find ("Skill").Find ("Progress").gameObject.GetComponent<UIProgressBar> ();
		Skill_Count		= twBox.Find ("Skill").Find ("Count").gameObject.GetComponent<UILabel> ();

		Pet_Img		= Pet_New.transform.Find("Pet_Img").gameObject.GetComponent<UISprite>();
		Pet_Name		= Pet_New.transform.Find("Pet_Name").gameObject.GetComponent<UILabel>();
		Pet_Desc		= Pet_New.transform.Find("Pet_Desc").gameObject.GetComponent<UILabel>();

		mPet_Img		= mPet.transform.Find("mPet_Img").gameObject.GetComponent<UISprite>();
		mPet_BG		= mPet.transform.Find("BG").gameObject.GetComponent<UISprite>();
		mPet_Name		= mPet.transform.Find("mPet_Name").gameObject.GetComponent<UILabel>();
		mPet_Desc		= mPet.transform.Find("mPet_Desc").gameObject.GetComponent<UILabel>();

		etc_Img			= etc.transform.Find("etc_Img").gameObject.GetComponent<UISprite>();
		etc_mLb			= etc.transform.Find("etc_mLb").gameObject.GetComponent<UILabel>();
		etc_Num			= etc.transform.Find("etc_Num").gameObject.GetComponent<UILabel>();
		etc_Desc			= etc.transform.Find("etc_Desc").gameObject.GetComponent<UILabel>();

		Card_Current_Char	= Char_Upgrade.transform.Find("Card_Current").gameObject.GetComponent<UnityEngine.Animation>();
		Card_M_Char	= Char_Upgrade.transform.Find("Card_Material").gameObject.GetComponent<UnityEngine.Animation>();
		uChar_Desc		= Char_Upgrade.transform.Find("Char_Desc").gameObject.GetComponent<UILabel>();
		uChar_Card_Material	= Char_Upgrade.transform.Find("Card_Material").gameObject.GetComponent<UITweener>();
		// Both material-card tweens (character and pet) report to Current_EndTween, and both
		// success banners report to Current_EndTween2. Those handlers branch on which upgrade
		// panel is active.
		uChar_Card_Material.AddOnFinishedOneshot(Current_EndTween);
		Success_Char	= Char_Upgrade.transform.Find("Success_Char").gameObject;
		// The banner title's sprite name comes from a localization key, so the success art follows
		// the current language.
		Success_Char.transform.Find("Title").gameObject.GetComponent<UISprite>().spriteName =  Localization.Get("txt_icon_success_");
		Success_Char.GetComponent<UITweener>().AddOnFinishedOneshot(Current_EndTween2);

		uChar_Img		= Char_Upgrade.transform.Find("Card_Current").Find("Char_Img").gameObject.GetComponent<UISprite>();
		uChar_Name		= Char_Upgrade.transform.Find("Card_Current").Find("Char_Name").gameObject.GetComponent<UILabel>();
		// twBox is reused here for the upgrade card's ability box; the level labels below sit
		// inside it, unlike in the new-character panel.
		twBox = Char_Upgrade.transform.Find("Card_Current").Find("AbilityBox");
		uBomb_Progress	= twBox.Find ("Bomb").Find ("Progress").gameObject.GetComponent<UIProgressBar> ();
		uBomb_Count		= twBox.Find ("Bomb").Find ("Count").gameObject.GetComponent<UILabel> ();
		uHP_Progress	= twBox.Find ("HP").Find ("Progress").gameObject.GetComponent<UIProgressBar> ();
		uHP_Count		= twBox.Find ("HP").Find ("Count").gameObject.GetComponent<UILabel> ();
		uSkill_Progress	= twBox.Find ("Skill").Find ("Progress").gameObject.GetComponent<UIProgressBar> ();
		uSkill_Count		= twBox.Find ("Skill").Find ("Count").gameObject.GetComponent<UILabel> ();
		uChar_Level_N	= twBox.Find("Next_Level").gameObject.GetComponent<UILabel>();
		uChar_Level_C	= twBox.Find("Current_Level").gameObject.GetComponent<UILabel>();
		uChar_Img_M		= Char_Upgrade.transform.Find("Card_Material").Find("Char_Img").gameObject.GetComponent<UISprite>();

		Card_Current_Pet	= Pet_Upgrade.transform.Find("Card_Current").gameObject.GetComponent<UnityEngine.Animation>();
		Card_M_Pet	= Pet_Upgrade.transform.Find("Card_Material").gameObject.GetComponent<UnityEngine.Animation>();
		Success_Pet		= Pet_Upgrade.transform.Find("Success_Pet").gameObject;
		Success_Pet.transform.Find("Title").gameObject.GetComponent<UISprite>().spriteName =  Localization.Get("txt_icon_success_");
		Success_Pet.GetComponent<UITweener>().AddOnFinishedOneshot(Current_EndTween2);

		uPet_Desc		= Pet_Upgrade.transform.Find("Pet_Desc").gameObject.GetComponent<UILabel>();
		uPet_Card_Material	= Pet_Upgrade.transform.Find("Card_Material").gameObject.GetComponent<UITweener>();
		uPet_Card_Material.AddOnFinishedOneshot(Current_EndTween);

		uPet_Weapon		= Pet_Upgrade.transform.Find("Card_Current").Find("WeaponBox").Find("Missile").gameObject.GetComponent<UISprite>();
		uPet_Img		= Pet_Upgrade.transform.Find("Card_Current").Find("Pet_Img").gameObject.GetComponent<UISprite>();
		uPet_Name		= Pet_Upgrade.transform.Find("Card_Current").Find("Pet_Name").gameObject.GetComponent<UILabel>();
		uPet_Level	= Pet_Upgrade.transform.Find("Card_Current").Find("Level").gameObject.GetComponent<UILabel>();
		uPet_Level_N	= Pet_Upgrade.transform.Find("Card_Current").Find("WeaponBox").Find("Next_Level").gameObject.GetComponent<UILabel>();
		uPet_Level_C	= Pet_Upgrade.transform.Find("Card_Current").Find("WeaponBox").Find("Current_Level").gameObject.GetComponent<UILabel>();
		uPet_Img_M		= Pet_Upgrade.transform.Find("Card_Material").Find("Pet_Img").gameObject.GetComponent<UISprite>();
		uPet_Name_M		= Pet_Upgrade.transform.Find("Card_Material").Find("Pet_Name").gameObject.GetComponent<UILabel>();
		// The material card's level label is a child of its name label, not of the card itself.
		uPet_Level_M	= uPet_Name_M.transform.Find("Level").gameObject.GetComponent<UILabel>();

		backToClose	= true;

		base.onInit();
	}

	/// <summary>
	/// Runs when the material card's tween finishes. The coroutine runs on CPopupManager.Instance
	/// rather than on this popup, which is why onClickBtnCancel stops it through that manager.
	/// </summary>
	void Current_EndTween()
	{
		m_bEndTween = true;
		CPopupManager.Instance.StartCoroutine(End_Effect());
		if(Char_Upgrade.activeSelf == true)
		{
			uChar_Card_Material.gameObject.SetActive (false);
			JSONNode c = BP2Net.Instance.tblCharacter["Characters"][typeChar];
			// The stats are read from a split string at index levelChar - 1, so level 1 reads the
			// first entry. Each progress bar is the value divided by 120, so a stat of 60 fills
			// the bar to 0.5.
			uBomb_Count.text	= BP2Net.Instance.GetIntFromSplitString(c["bomb"], levelChar - 1).ToString();
			uHP_Count.text		= BP2Net.Instance.GetIntFromSplitString(c["hp"], levelChar - 1).ToString();
			uSkill_Count.text	= BP2Net.Instance.GetIntFromSplitString(c["skillDmg"], levelChar - 1).ToString();
			uBomb_Progress.value	= BP2Net.Instance.GetIntFromSplitString(c["bomb"], levelChar - 1) / 120f;
			uHP_Progress.value	= BP2Net.Instance.GetIntFromSplitString(c["hp"], levelChar - 1) / 120f;
			uSkill_Progress.value	= BP2Net.Instance.GetIntFromSplitString(c["skillDmg"], levelChar - 1) / 120f;
		}
		else if(Pet_Upgrade.activeSelf == true)
		{
			uPet_Card_Material.gameObject.SetActive (false);
			// Weapon type 0 gets the shot icon and 1 gets the laser icon. Type 2 leaves the sprite
			// as it is, because Show hides the whole WeaponBox for that type.
			if(PetWeapon_Type == 0)	uPet_Weapon.spriteName = "icon_shot_02";
			else if(PetWeapon_Type == 1)	uPet_Weapon.spriteName = "icon_laser_02";
			else if(PetWeapon_Type == 2)	{}
		}

	}
	/// <summary>
	/// Waits 0.7 s and then turns on the success banner that matches the active upgrade panel. The
	/// null checks cover the case where Unity destroyed the objects during the wait. When
	/// Char_Upgrade is inactive, the pet banner is the one enabled.
	/// </summary>
	IEnumerator End_Effect()
	{
		yield return new WaitForSeconds(0.7f);
		if(Char_Upgrade != null)
		{
			if(Char_Upgrade.activeSelf == true)
			{
				if(Success_Char != null) Success_Char.SetActive (true);
			}
			else 
				if(Success_Pet != null) Success_Pet.SetActive (true);
		}
	}

	/// <summary>
	/// Runs when a success banner's tween finishes. It switches off the material card's Animation
	/// component, plays the current card's default clip, and then clears m_bEndTween, so from here
	/// on closing no longer needs to stop coroutines.
	/// </summary>
	void Current_EndTween2()
	{
		if(Char_Upgrade.activeSelf == true)
		{
			// Debug log that records which branch ran (character or pet).
			CSolteZo.DebugLog("캐릭터~~~~~~~~~~");
			Card_M_Char.enabled = false;
			Card_Current_Char.Play ();
		}
		else
		{
			CSolteZo.DebugLog("펫~~~~~~~~~~");
			Card_M_Pet.enabled = false;

			Card_Current_Pet.Play ();
		}
		m_bEndTween = false;
	}

	/// <summary>
	/// Requests another draw and hides this popup. With lottery type "N" and a silver key left, or
	/// type "P" and a gold key left, it first waits 1.5 s. In every other case it asks for the
	/// retry at once.
	/// </summary>
	IEnumerator KeyAni()
	{
		if(CBuyManager.Instance.lotteryType == "N"&&BP2NetUser.Instance.silverKey > 0)
		{
			yield return new WaitForSeconds(1.5f);
			CLucky_Pannel.current.requestReTryLottery();
			Hide();
		}
		else if(CBuyManager.Instance.lotteryType == "P"&&BP2NetUser.Instance.goldKey > 0)
		{
			yield return new WaitForSeconds(1.5f);
			CLucky_Pannel.current.requestReTryLottery();
			Hide();

		}
		else
		{
			CLucky_Pannel.current.requestReTryLottery();
			Hide();
		}

	}
	/// <summary>
	/// Marks the management screen for another draw and hides its fighter when one exists. It then
	/// starts KeyAni on the popup manager so the wait outlives this popup's Hide.
	/// </summary>
	void OnClick_Again()
	{
		if (CManagement.current != null)
		{
			CManagement.current.again = true;
			CManagement.current.HideFighter();
		}
		CPopupManager.Instance.StartCoroutine(KeyAni());
	}

	public void SetTitle(string strTitle)
	{
		Title.text = strTitle;
	}
	
	/// <summary>
	/// The two-argument Show runs first because it resets m_pManagement to null; assigning the
	/// field before that call would lose it.
	/// </summary>
	public void Show(TAB t, JSONNode result, CManagement pManagement)
	{
		Show(t, result);
		m_pManagement = pManagement;
		if (m_pManagement != null)
		{
			m_pManagement.HideFighter();
		}
	}

	/// <summary>
	/// Fills exactly one panel from result, chosen by itemType, and then calls the base Show.
	/// Upgrade branches also start the card animation chain, and a mini pet sent to the present box
	/// also opens an alert.
	/// </summary>
	public void Show(TAB t, JSONNode result)
	{
		tabCur	= t;
		m_pManagement = null;
		// num holds gained amounts for the amount branches; index stays -1 until the set-table
		// scan finds a row.
		int num = 0; int index = -1;
		switch(result["itemType"].AsInt)
		{
		case (int)CBuyManager.RESULT.CHAR:
		case (int)CBuyManager.RESULT.CHAR_UPGRADE:
			arr = BP2Net.FindCharacter (result["itemIdx"].AsInt);
			// The Characters table row is itemIdx / 10 with integer division; for example, itemIdx
			// 37 gives row 3. levelChar is the level after the draw.
			typeChar = result["itemIdx"].AsInt / 10;
			levelChar = result["afLevel"].AsInt;
			JSONNode c = BP2Net.Instance.tblCharacter["Characters"][typeChar];

			// An isNew value of 0 leads to the new-character panel; any other value leads to the
			// upgrade panel with its animations.
			if(result["isNew"].AsInt == 0)
			{
				Title.text		= Localization.Get("LR_TITLE_CHAR");
				Char_New.SetActive(true);
				Char_Img.spriteName		= "L_" + c["ename"];
				Char_Name.text		= BP2Net.Instance.GetLangText(c["idxTxtName"].AsInt);
				Char_Desc.text		= BP2Net.Instance.GetLangText (c["idxTxtSkill"].AsInt);
				Bomb_Count.text = BP2Net.Instance.GetIntFromSplitString(c["bomb"], levelChar - 1).ToString();
				HP_Count.text = BP2Net.Instance.GetIntFromSplitString(c["hp"], levelChar - 1).ToString();
				Skill_Count.text = BP2Net.Instance.GetIntFromSplitString(c["skillDmg"], levelChar - 1).ToString();
				Bomb_Progress.value	= BP2Net.Instance.GetIntFromSplitString(c["bomb"], levelChar - 1) / 120f;
				HP_Progress.value	= BP2Net.Instance.GetIntFromSplitString(c["hp"], levelChar - 1) / 120f;
				Skill_Progress.value	= BP2Net.Instance.GetIntFromSplitString(c["skillDmg"], levelChar - 1) / 120f;


				// Per-character layout tweaks for the large image. PALM and YURI are matched by
				// substring, so their variant sprites share one layout. A sprite not listed here
				// keeps the position and border it already has.
				if(Char_Img.spriteName == "L_RECO") {
					Char_Img.transform.localPosition = Vector3.zero;
					Char_Img.border = new Vector4(0,40,0,0);
				}
				else if(Char_Img.spriteName == "L_RECO BLACK") {
					Char_Img.transform.localPosition = Vector3.zero;
					Char_Img.border = new Vector4(10,40,10,0);
				}
				else if(Char_Img.spriteName == "L_RECO GOLD") {
					Char_Img.transform.localPosition = Vector3.zero;
					Char_Img.border = new Vector4(0,40,0,0);
				}
				else if(Char_Img.spriteName.IndexOf("L_PALM") >= 0) {
					Char_Img.transform.localPosition = Vector3.zero;
					Char_Img.border = new Vector4(0,40,0,0);
				}
				else if(Char_Img.spriteName == "L_MIKI") {
					Char_Img.transform.localPosition = Vector3.zero;
					Char_Img.border = new Vector4(0,40,0,0);
				}
				else if(Char_Img.spriteName.IndexOf("L_YURI") >= 0) {
					Char_Img.transform.localPosition = new Vector3(-10,0,0);
					Char_Img.border = new Vector4(0,40,0,0);
				}
				else if(Char_Img.spriteName == "L_KYOU") {
					Char_Img.transform.localPosition = Vector3.zero;
					Char_Img.border = new Vector4(0,40,0,0);
				}
				else if(Char_Img.spriteName == "L_MAI") {
					Char_Img.transform.localPosition = Vector3.zero;
					Char_Img.border = new Vector4(0,40,0,0);
				}
			}
			else
			{
				Title.text		= Localization.Get("LR_TITLE_CHAR_UPGRADE");
				// The upgrade layout is taller, so the close button moves down to y = -280.
				Btn_Close.transform.localPosition = new Vector3(0,-280,0);
				Char_Upgrade.SetActive(true);
				Lv_CharAfter	= result["afLevel"].AsInt;
				uChar_Desc.text	= BP2Net.Instance.GetLangText(c["idxTxtSkill"].AsInt);

				uChar_Img.spriteName		= "L_" + c["ename"];
				uChar_Name.text		= BP2Net.Instance.GetLangText(c["idxTxtName"].AsInt);
				// beLevel is appended straight from the JSON node, while the new level comes from
				// the stored Lv_CharAfter.
				uChar_Level_C.text		= "Lv" + result["beLevel"];
				uChar_Level_N.text		= "Lv" + Lv_CharAfter. ToString();
				uBomb_Count.text = BP2Net.Instance.GetIntFromSplitString(c["bomb"], levelChar - 1).ToString();
				uHP_Count.text = BP2Net.Instance.GetIntFromSplitString(c["hp"], levelChar - 1).ToString();
				uSkill_Count.text = BP2Net.Instance.GetIntFromSplitString(c["skillDmg"], levelChar - 1).ToString();
				uBomb_Progress.value	= BP2Net.Instance.GetIntFromSplitString(c["bomb"], levelChar - 1) / 120f;
				uHP_Progress.value	= BP2Net.Instance.GetIntFromSplitString(c["hp"], levelChar - 1) / 120f;
				uSkill_Progress.value	= BP2Net.Instance.GetIntFromSplitString(c["skillDmg"], levelChar - 1) / 120f;

				// The material card shows the first row returned by FindCharacter, which can
				// differ from the drawn character's image.
				uChar_Img_M.spriteName		= "L_" + arr[0]["ename"];

				// Here every variant is matched by exact name. The current and material images get
				// the same border and x offset; the current image sits at y = 30 and the material
				// image at y = -40.
				if(uChar_Img.spriteName == "L_RECO") {
					uChar_Img.transform.localPosition = new Vector3(50,30,0);
					uChar_Img.border = new Vector4(0,20,120,0);
					uChar_Img_M.transform.localPosition = new Vector3(50,-40,0);
					uChar_Img_M.border = new Vector4(0,20,120,0);
				}
				else if(uChar_Img.spriteName == "L_RECO BLACK") {
					uChar_Img.transform.localPosition = new Vector3(20,30,0);
					uChar_Img.border = new Vector4(70,20,110,0);
					uChar_Img_M.transform.localPosition = new Vector3(20,-40,0);
					uChar_Img_M.border = new Vector4(70,20,110,0);
				}
				else if(uChar_Img.spriteName == "L_RECO GOLD") {
					uChar_Img.transform.localPosition = new Vector3(0,30,0);
					uChar_Img.border = new Vector4(90,20,70,0);
					uChar_Img_M.transform.localPosition = new Vector3(0,-40,0);
					uChar_Img_M.border = new Vector4(90,20,70,0);
				}
				else if(uChar_Img.spriteName == "L_PALM") {
					uChar_Img.transform.localPosition = new Vector3(0,30,0);
					uChar_Img.border = new Vector4(70,20,70,0);
					uChar_Img_M.transform.localPosition = new Vector3(0,-40,0);
					uChar_Img_M.border = new Vector4(70,20,70,0);
				}
				else if(uChar_Img.spriteName == "L_PALM BLACK") {
					uChar_Img.transform.localPosition = new Vector3(0,30,0);
					uChar_Img.border = new Vector4(70,20,70,0);
					uChar_Img_M.transform.localPosition = new Vector3(0,-40,0);
					uChar_Img_M.border = new Vector4(70,20,70,0);
				}
				else if(uChar_Img.spriteName == "L_PALM GOLD") {
					uChar_Img.transform.localPosition = new Vector3(-20,30,0);
					uChar_Img.border = new Vector4(120,20,0,0);
					uChar_Img_M.transform.localPosition = new Vector3(-20,-40,0);
					uChar_Img_M.border = new Vector4(120,20,0,0);
				}
				else if(uChar_Img.spriteName == "L_MIKI") {
					uChar_Img.transform.localPosition = new Vector3(0,30,0);
					uChar_Img.border = new Vector4(70,20,30,0);
					uChar_Img_M.transform.localPosition = new Vector3(0,-40,0);
					uChar_Img_M.border = new Vector4(70,20,30,0);
				}
				else if(uChar_Img.spriteName == "L_YURI") {
					uChar_Img.transform.localPosition = new Vector3(30,30,0);
					uChar_Img.border = new Vector4(0,20,80,0);
					uChar_Img_M.transform.localPosition = new Vector3(30,-40,0);
					uChar_Img_M.border = new Vector4(0,20,80,0);
				}
				else if(uChar_Img.spriteName == "L_YURI BLACK") {
					uChar_Img.transform.localPosition = new Vector3(0,30,0);
					uChar_Img.border = new Vector4(0,20,0,0);
					uChar_Img_M.transform.localPosition = new Vector3(0,-40,0);
					uChar_Img_M.border = new Vector4(0,20,0,0);
				}
				else if(uChar_Img.spriteName == "L_YURI GOLD") {
					uChar_Img.transform.localPosition = new Vector3(0,30,0);
					uChar_Img.border = new Vector4(0,20,100,0);
					uChar_Img_M.transform.localPosition = new Vector3(0,-40,0);
					uChar_Img_M.border = new Vector4(0,20,100,0);
				}
				else if(uChar_Img.spriteName == "L_KYOU") {
					uChar_Img.transform.localPosition = new Vector3(0,30,0);
					uChar_Img.border = new Vector4(0,20,50,0);
					uChar_Img_M.transform.localPosition = new Vector3(0,-40,0);
					uChar_Img_M.border = new Vector4(0,20,50,0);
				}
				else if(uChar_Img.spriteName == "L_MAI") {
					uChar_Img.transform.localPosition = new Vector3(0,30,0);
					uChar_Img.border = new Vector4(40,20,70,0);
					uChar_Img_M.transform.localPosition = new Vector3(0,-40,0);
					uChar_Img_M.border = new Vector4(40,20,70,0);
				}

				// Starts the material card's clip. When its UITweener finishes, Current_EndTween
				// takes over, and _Effect plays in the meantime.
				Card_M_Char.Play();
				_Effect.SetActive(true);
			}
			break;

		case (int)CBuyManager.RESULT.PET:
		case (int)CBuyManager.RESULT.PET_UPGRADE:
			if(result["isNew"].AsInt == 0)
			{
				Title.text		= Localization.Get("LR_TITLE_PET");
				Pet_New.SetActive(true);
				// Unlike characters, the pet row is indexed directly by itemIdx, with no division.
				Pet_Img.spriteName		= "L_" + BP2Net.Instance.tblPet["Pets"][result["itemIdx"].AsInt]["ename"];
				Pet_Name.text		= BP2Net.Instance.GetLangText(BP2Net.Instance.tblPet["Pets"][result["itemIdx"].AsInt]["idxTxtName"].AsInt);
				Pet_Desc.text		= BP2Net.Instance.GetLangText(BP2Net.Instance.tblPet["Pets"][result["itemIdx"].AsInt]["idxTxtSkInfo"].AsInt);

				// Sets the sprite to its native pixel size after the sprite is swapped.
				Pet_Img.MakePixelPerfect();
			}
			else
			{
				JSONNode p = BP2Net.Instance.tblPet["Pets"][result["itemIdx"].AsInt];

				Title.text		= Localization.Get("LR_TITLE_PET_UPGRADE");
				Btn_Close.transform.localPosition = new Vector3(0,-280,0);
				Pet_Upgrade.SetActive(true);
				// The pet level after the draw is taken straight from the JSON; the material
				// card's level is always shown as "1".
				uPet_Level.text	= result["afLevel"];
				PetWeapon_Type	= result["weaponType"].AsInt;
				Lv_PetWeapon	= result["afWeaponLevel"].AsInt;
				uPet_Level_N.text	= "Lv" + Lv_PetWeapon.ToString();
				uPet_Desc.text	= BP2Net.Instance.GetLangText(p["idxTxtSkInfo"].AsInt);

				uPet_Img.spriteName		= "L_" + p["ename"];
				uPet_Name.text		= BP2Net.Instance.GetLangText(p["idxTxtName"].AsInt);
				uPet_Level_C.text		= "Lv" + result["beWeaponLevel"];
				uPet_Img_M.spriteName		= "L_" + p["ename"];
				uPet_Name_M.text	= BP2Net.Instance.GetLangText(p["idxTxtName"].AsInt);
				uPet_Level_M.text	= "1";

				// Per-pet layout for the current and material images. KINIRO and HIROW are matched
				// by substring, so their variants share a layout; unlisted pets keep their
				// existing placement.
				if(uPet_Img.spriteName == "L_ROKI") {
					uPet_Img.transform.localPosition = new Vector3(0,70,0);
					uPet_Img.border = new Vector4(0,0,0,0);
					uPet_Img_M.transform.localPosition = new Vector3(0,0,0);
					uPet_Img_M.border = new Vector4(0,0,0,0);
				}
				else if(uPet_Img.spriteName == "L_BURUSI") {
					uPet_Img.transform.localPosition = new Vector3(0,70,0);
					uPet_Img.border = new Vector4(0,0,0,0);
					uPet_Img_M.transform.localPosition = new Vector3(0,0,0);
					uPet_Img_M.border = new Vector4(0,0,0,0);
				}
				else if(uPet_Img.spriteName.IndexOf("KINIRO") >= 0) {
					uPet_Img.transform.localPosition = new Vector3(10,70,0);
					uPet_Img.border = new Vector4(0,0,30,0);
					uPet_Img_M.transform.localPosition = new Vector3(10,0,0);
					uPet_Img_M.border = new Vector4(0,0,30,0);
				}
				else if(uPet_Img.spriteName.IndexOf("HIROW") >= 0) {
					uPet_Img.transform.localPosition = new Vector3(20,70,0);
					uPet_Img.border = new Vector4(0,0,60,0);
					uPet_Img_M.transform.localPosition = new Vector3(20,0,0);
					uPet_Img_M.border = new Vector4(0,0,60,0);
				}

				// The WeaponBox is set explicitly in both cases so it matches the weapon type of
				// this result, whatever state it was left in.
				if(PetWeapon_Type == 2)
				{
					Pet_Upgrade.transform.Find("Card_Current/WeaponBox").gameObject.SetActive(false);
				}
				else
				{
					Pet_Upgrade.transform.Find("Card_Current/WeaponBox").gameObject.SetActive(true);
				}
				Card_M_Pet.Play();
				_Effect.SetActive(true);
			}
			break;
		case (int)CBuyManager.RESULT.MINIPET:
			// The mini-pet layout moves the close button to y = -290.
			Btn_Close.transform.localPosition = new Vector3(0,-290,0);
			Title.text = Localization.Get("LR_TITLE_MINIPET");
			mPet.SetActive(true);
			// Mini-pet sprite names are taken from ename as they are, with no "L_" prefix added.
			mPet_Img.spriteName	= BP2Net.Instance.tblMiniPet["MiniPets"][result["itemIdx"].AsInt]["ename"];
			mPet_Name.text = BP2Net.Instance.GetLangText(BP2Net.Instance.tblMiniPet["MiniPets"][result["itemIdx"].AsInt]["idxTxtName"].AsInt);
			mPet_Desc.text = BP2Net.Instance.GetLangText(BP2Net.Instance.tblMiniPet["MiniPets"][result["itemIdx"].AsInt]["idxTxtDesc"].AsInt);
			// The background is chosen by the first substring that matches, in this order; a name
			// that matches none keeps the background sprite it already has.
			if(mPet_Img.spriteName.IndexOf("HICON") >= 0)
				mPet_BG.spriteName = "slot_xl_ROBIN";
			else if(mPet_Img.spriteName.IndexOf("KIO") >= 0)
				mPet_BG.spriteName = "slot_xl_BURI";
			else if(mPet_Img.spriteName.IndexOf("ROBIN") >= 0)
				mPet_BG.spriteName = "slot_xl_ROBIN";
			else if(mPet_Img.spriteName.IndexOf("BURI") >= 0)
				mPet_BG.spriteName = "slot_xl_BURI";
			// A nonzero isPresentBox opens an inventory-full alert on top of this popup.
			if(result["isPresentBox"].AsInt == 0)
			{
			}
			else
			{
				CAlert pAlert = new CAlert();
				pAlert.Show(Localization.Get("TITLE_NOTIFICATION"), Localization.Get("LR_LBL_FULL_INVENTORY"));
			}
			break;

		case (int)CBuyManager.RESULT.GOLD:
			Title.text		= Localization.Get("LR_TITLE_GOLD");
			etc.SetActive(true);
			// The gained amount is the after minus the before value; for example, 1500 - 1000
			// shows 500. The number is wrapped in an NGUI colour tag, which [-] closes.
			num				= result["afAmount"].AsInt - result["beAmount"].AsInt;
			etc_Num.text    = num.ToString ();
			etc_mLb.text	= string.Format (Localization.Get ("LR_LBL_GET_GOLD"), "[57E9E1]" + num.ToString () + "[-]");
			// For gold, the description joins the gold label, the number and the formatted message
			// with no separators.
			etc_Desc.text	= Localization.Get("LBL_GOLD") +etc_Num.text+etc_mLb.text;
			etc_Img.spriteName = "pullout_gold";
			etc_Img.MakePixelPerfect();

			break;
		case (int)CBuyManager.RESULT.JEWEL:
			Title.text		= Localization.Get("LR_TITLE_JEWEL");
			etc.SetActive(true);
			num				= result["afAmount"].AsInt - result["beAmount"].AsInt;
			etc_Num.text   = num.ToString ();
			etc_mLb.text	= string.Format(Localization.Get("LR_LBL_GET_IT_NEW"), Localization.Get("LBL_JEWEL"), "[57E9E1]" + num.ToString () + "[-]");
			etc_Desc.text = etc_mLb.text;
			// Jewel art has three tiers: fewer than 3, 3 to 9, and 10 or more. For example, 5
			// jewels use pullout_jewel02.
			if(num <3)
			{
				etc_Img.spriteName = "pullout_jewel01";
			}
			else if(num >= 3&&num < 10)
			{
				etc_Img.spriteName = "pullout_jewel02";
			}
			else
			{
				etc_Img.spriteName = "pullout_jewel03";
			}
			etc_Img.MakePixelPerfect();

			break;

		case (int)CBuyManager.RESULT.LARVA:
			Title.text		= Localization.Get("LR_TITLE_LARVA");
			etc.SetActive(true);
			num				= result["afAmount"].AsInt - result["beAmount"].AsInt;
			etc_Num.text = num.ToString ();
			etc_mLb.text	= string.Format(Localization.Get("LR_LBL_GET_IT_NEW"), Localization.Get("LR_LBL_LARVA"), "[57E9E1]" + num.ToString () + "[-]");
			etc_Desc.text	= etc_mLb.text;
			etc_Img.spriteName = "pullout_Larva";
			etc_Img.MakePixelPerfect();

			break;
		case (int)CBuyManager.RESULT.BOOST_ITEM:
		case (int)CBuyManager.RESULT.BOOST_ITEM_PERMANENT:
			//BOOST_ITEM
			Title.text		= Localization.Get("TITLE_BOOST_ITEM");
			etc.SetActive(true);
			// Boost items show a name and an image keyed by itemIdx, with no count, so the number
			// label is hidden and the image moves up to y = 50.
			etc_mLb.text = BP2Net.Instance.GetItemName (result["itemIdx"].AsInt);

			etc_Img.spriteName = "gift_" + result["itemIdx"];
			etc_Img.transform.localPosition = new Vector3(0,50,0);
			etc_Img.MakePixelPerfect();
			etc_Num.gameObject.SetActive(false);

			break;
		case (int)CBuyManager.RESULT.GOLD_KEY:
			Title.text		= Localization.Get("LR_TITLE_GOLDKEY");
			etc.SetActive(true);
			num				= result["afAmount"].AsInt - result["beAmount"].AsInt;
			// The count label shows the gained amount, as in the other amount branches.
			etc_Num.text	= num.ToString ();
			etc_mLb.text	= string.Format(Localization.Get("LR_LBL_GET_IT_NEW"), Localization.Get("LR_LBL_GOLDKEY"), "[57E9E1]" + num.ToString() + "[-]");
			etc_Desc.text = etc_mLb.text;
			etc_Img.spriteName = "gift_key_gold";
			etc_Img.MakePixelPerfect();

			break;
		case (int)CBuyManager.RESULT.SILVER_KEY:
			Title.text		= Localization.Get("LR_TITLE_SILVERKEY");
			etc.SetActive(true);
			num				= result["afAmount"].AsInt - result["beAmount"].AsInt;
			etc_Num.text	= num.ToString ();
			etc_mLb.text	= string.Format(Localization.Get("LR_LBL_GET_IT_NEW"), Localization.Get("LR_LBL_SILVERKEY"), "[57E9E1]" + num.ToString() + "[-]");
			etc_Desc.text = etc_mLb.text;
			etc_Img.spriteName = "gift_key_silver";
			etc_Img.MakePixelPerfect();

			break;
		case (int)CBuyManager.RESULT.SET_ITEM:
			// Scans the set table for the row whose idx equals itemIdx and stops at the first
			// match.
			for (int i = 0; i < BP2Net.Instance.baseData["static_tbl_settable"].Count; i++) {
				if(BP2Net.Instance.baseData["static_tbl_settable"][i]["idx"].AsInt == result["itemIdx"].AsInt)
				{
					index = i;
					break;
				}
			}
			// Only set ids 1, 77 and 78 have a layout, each with its own pack image; any other id
			// activates no panel.
			if(BP2Net.Instance.baseData["static_tbl_settable"][index]["idx"].AsInt == 1)
			{
				Title.text		= Localization.Get("LR_TITLE_SET_ITEM");
				etc.SetActive(true);

				// The set name comes from a column whose name ends in the user's language postfix.
				etc_mLb.text = BP2Net.Instance.baseData["static_tbl_settable"][index]["name" + BP2NetUser.Instance.LanguagePostfix];
				etc_Img.spriteName = "item_pack";
				etc_mLb.transform.localPosition = new Vector3(0,-90,0);
				etc_Img.transform.localPosition = new Vector3(10,60,0);
				etc_Img.MakePixelPerfect();
				etc_Num.gameObject.SetActive(false);

			}
			else if(BP2Net.Instance.baseData["static_tbl_settable"][index]["idx"].AsInt == 77)
			{
				Title.text		= Localization.Get("LR_TITLE_SET_ITEM");
				etc.SetActive(true);
				etc_mLb.text = BP2Net.Instance.baseData["static_tbl_settable"][index]["name" + BP2NetUser.Instance.LanguagePostfix];
				etc_Img.spriteName = "item_pack2";
				etc_mLb.transform.localPosition = new Vector3(0,-90,0);
				etc_Img.transform.localPosition = new Vector3(10,60,0);
				etc_Img.MakePixelPerfect();
				etc_Num.gameObject.SetActive(false);

			}
			else if(BP2Net.Instance.baseData["static_tbl_settable"][index]["idx"].AsInt == 78)
			{
				Title.text		= Localization.Get("LR_TITLE_SET_ITEM");
				etc.SetActive(true);
				etc_mLb.text = BP2Net.Instance.baseData["static_tbl_settable"][index]["name" + BP2NetUser.Instance.LanguagePostfix];
				etc_Img.spriteName = "item_pack3";
				etc_mLb.transform.localPosition = new Vector3(0,-90,0);
				etc_Img.transform.localPosition = new Vector3(10,60,0);
				etc_Img.MakePixelPerfect();
				etc_Num.gameObject.SetActive(false);
			}
			break;
		}
		if(CBuyManager.Instance.lotteryType == "N")
		{
		}
		else if(CBuyManager.Instance.lotteryType == "P")
		{
		}
		// The base Show runs only after a panel has been filled, so the window opens with its
		// content already set.
		Show ();
	}

	/// <summary>
	/// Enables the close button only after the base class has shown the window.
	/// </summary>
	protected override void onShow()
	{
		base.onShow();
		Btn_Close.enabled = true;
	}

	/// <summary>
	/// If the chain is between Current_EndTween and Current_EndTween2, this stops every coroutine
	/// on the popup manager so End_Effect does not enable a banner after closing. It also clears
	/// the management screen's again flag so no new draw follows.
	/// </summary>
	void onClickBtnCancel()
	{
		if (m_bEndTween)
		{
			CPopupManager.Instance.StopAllCoroutines();
			m_bEndTween = false;
		}
		if (CManagement.current != null)
		{
			CManagement.current.again = false;
		}
		Hide();
	}

	/// <summary>
	/// Clears current and switches off the box's silver and gold particle objects before the base
	/// class hides the window. It reads CBoxPos.current with no null check.
	/// </summary>
	protected override void onHide()
	{
		current = null;
		if(CBoxPos.current.Silver_Particle.activeSelf == true) CBoxPos.current.Silver_Particle.SetActive (false);
		if(CBoxPos.current.Gold_Particle.activeSelf == true) CBoxPos.current.Gold_Particle.SetActive (false);
		base.onHide ();
	}
}
