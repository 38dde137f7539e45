using UnityEngine;
using System.Collections.Generic;
using SolteZo;
using SimpleJSON;

/// <summary>
/// The management screen (prefab "Management"): a tab for the owned characters, one for the owned
/// pets and one for the mini-pets. Character and pet pages sit in a grid, one page each, with the
/// upgrade button of that character or pet; prices and buy types come from JSon/Upgrade. The
/// mini-pet tab shows the four slots and the bag. The level grants and their result popups are the
/// main menu's (CMainMenu declares the same members): this screen hands them on and redraws.
/// </summary>
public class CManagement : CBaseScreen
{
	public enum TAB { CHARACTER = 0, PET, MPET }

	public static CManagement current = null;

	public GameObject CharTab;		// the tab buttons, each with a UIToggle
	public GameObject PetTab;
	public GameObject mPetTab;
	public GameObject CharList;		// the tabs' pages: a Grid each; mPetList also holds MiniPetBG and Count
	public GameObject PetList;
	public GameObject mPetList;
	public GameObject Page;			// template of a character or pet page
	public GameObject Fighter;		// the current pet, shown on the pet tab

	public bool again = false;
	public int typeNewChar = int.MaxValue;
	public int typeNewPet = int.MaxValue;
	public bool bFlagIsReward = false;
	public bool bFlagNeedShowUpgradeLaser = false;

	JSONNode m_Upgrade = null;
	List<CMainMenu.MiniPetSlot> minipetSlots = new List<CMainMenu.MiniPetSlot>();

	public override void Init(bool hasBackKey)
	{
		base.Init(hasBackKey);
		current = this;
		if (m_Upgrade == null)
		{
			BP2Net.Instance.LoadJsonDataFromFile(ref m_Upgrade, "JSon/Upgrade");
			for (int i = 0; i < BP2NetUser.Instance.minipetslotunlock.Length; i++)
			{
				Transform slot = mPetList.transform.Find("MiniPetBG/Btn_MiniPet_Slot" + (i + 1));
				minipetSlots.Add(new CMainMenu.MiniPetSlot(i, slot));
				slot.GetComponent<UIButton>().AddOnClick(OnClick_mPetSlot);
			}
		}
	}

	public void Show(TAB tab)
	{
		CharTab.GetComponent<UIToggle>().value = tab == TAB.CHARACTER;
		PetTab.GetComponent<UIToggle>().value = tab == TAB.PET;
		mPetTab.GetComponent<UIToggle>().value = tab == TAB.MPET;
		CharList.SetActive(tab == TAB.CHARACTER);
		PetList.SetActive(tab == TAB.PET);
		mPetList.SetActive(tab == TAB.MPET);
		again = false;
		HideFighter();
		if (tab == TAB.CHARACTER)
		{
			Clear_CharList();
			InitChar();
		}
		else if (tab == TAB.PET)
		{
			Clear_PetList();
			InitPet();
			ShowFighter();
		}
		else
		{
			RefreshScroll_mPet();
		}
	}

	public void OnClick_CharTab() { Show(TAB.CHARACTER); }
	public void OnClick_PetTab() { Show(TAB.PET); }
	public void OnClick_mPetTab() { Show(TAB.MPET); }

	public void OnClick_Back()
	{
		HideFighter();
		((CSceneManager)CSolteZo.Instance.sceneManager).DoNextScreen("MainMenu");
	}

	public override void OnBackKeyReleased()
	{
		if (CPopupManager.Instance.popupCount() == 0) OnClick_Back();
		else CPopupManager.Instance.HideTop();
	}

	#region CHARACTER
	public void Clear_CharList()
	{
		ClearGrid(CharList);
	}

	/// <summary>A page per owned character: portrait, name, level, and the next level's price; a tap on
	/// the page makes it the current character.</summary>
	public void InitChar()
	{
		foreach (BP2NetUser.Character ch in BP2NetUser.Instance.characterInventory)
		{
			JSONNode row = BP2Net.Instance.tblCharacter["Characters"][ch.type];
			Transform btn = AddPage(CharList, ch.type, row, ch.level, ch.level < 10, OnClick_UpgradeChar, ch.type == BP2NetUser.Instance.currentCharacter, OnClick_Char);
			btn.Find("Icon").GetComponent<UISprite>().spriteName = m_Upgrade["Characters"][ch.type]["typeBuy"].AsInt == (int)CBuyManager.BUYTYPE.JEWEL ? "icon_jewel" : "icon_gold";
			btn.Find("Price").GetComponent<UILabel>().text = string.Format("{0:#,###0}", CharPrice(ch));
		}
	}

	int CharPrice(BP2NetUser.Character ch)
	{
		return ch.level < 10 ? BP2Net.Instance.GetIntFromSplitString(m_Upgrade["Characters"][ch.type]["price"], ch.level - 1) : 0;
	}

	void OnClick_Char()
	{
		BP2NetUser.Instance.currentCharacter = int.Parse(UIButton.current.name);
		BP2NetUser.Instance.SaveGameData();
		Redraw();
	}

	void OnClick_UpgradeChar()
	{
		int type = int.Parse(UIButton.current.transform.parent.name);
		BP2NetUser.Character ch = BP2NetUser.Instance.FindCharacterInInventory(type);
		CUpgrade_Char pop = new CUpgrade_Char(gameObject, type, 0, m_Upgrade["Characters"][type]["typeBuy"].AsInt, CharPrice(ch));
		pop.OnHide += OnHidePopup;
		pop.Show();
	}

	public void GetNewChar()
	{
		CMainMenu.current.typeNewChar = typeNewChar;
		CMainMenu.current.bFlagIsReward = bFlagIsReward;
		CMainMenu.current.GetNewChar();
	}
	#endregion CHARACTER

	#region PET
	public void Clear_PetList()
	{
		ClearGrid(PetList);
	}

	/// <summary>A page per owned pet: its level is the mean of shot and laser, each of which costs
	/// the table's gold for its next level, up to 10. A tap on the page makes it the current pet.</summary>
	public void InitPet()
	{
		foreach (BP2NetUser.Pet pet in BP2NetUser.Instance.petInventory)
		{
			AddPage(PetList, pet.type, BP2Net.Instance.tblPet["Pets"][pet.type], (pet.shotLevel + pet.laserLevel) / 2, pet.shotLevel < 10 || pet.laserLevel < 10, OnClick_UpgradePet, pet.type == BP2NetUser.Instance.currentPet, OnClick_Pet);
		}
	}

	void OnClick_Pet()
	{
		BP2NetUser.Instance.currentPet = int.Parse(UIButton.current.name);
		BP2NetUser.Instance.SaveGameData();
		Redraw();
	}

	int PetPrice(int type, int level)
	{
		return level < 10 ? BP2Net.Instance.GetIntFromSplitString(m_Upgrade["Pets"][type]["price"], level - 1) : 0;
	}

	void OnClick_UpgradePet()
	{
		BP2NetUser.Pet pet = BP2NetUser.Instance.FindPetInInventory(int.Parse(UIButton.current.transform.parent.name));
		HideFighter();
		CUpgrade_Pet pop = new CUpgrade_Pet(gameObject, pet.type, pet.shotLevel, pet.laserLevel, PetPrice(pet.type, pet.shotLevel), PetPrice(pet.type, pet.laserLevel));
		pop.OnHide += OnHidePopup;
		pop.Show();
	}

	public void GetNewPet()
	{
		CMainMenu.current.typeNewPet = typeNewPet;
		CMainMenu.current.bFlagIsReward = bFlagIsReward;
		CMainMenu.current.GetNewPet();
	}

	public void ShowPetUpgradeShot()
	{
		HandPetOn();
		CMainMenu.current.ShowPetUpgradeShot();
	}

	public void ShowPetUpgradeLaser()
	{
		HandPetOn();
		CMainMenu.current.ShowPetUpgradeLaser();
	}

	void HandPetOn()
	{
		CMainMenu.current.typeNewPet = typeNewPet;
		CMainMenu.current.bFlagNeedShowUpgradeLaser = bFlagNeedShowUpgradeLaser;
		CMainMenu.current.bFlagIsReward = bFlagIsReward;
	}

	public void OnClick_Spirit()
	{
		HideFighter();
		CSetSpirit pop = new CSetSpirit();
		pop.OnHide += OnHidePopup;
		pop.Show();
	}

	public void OnClick_ExtractSpirit()
	{
		HideFighter();
		CExtract_Spirit pop = new CExtract_Spirit();
		pop.OnHide += OnHidePopup;
		pop.Show();
	}

	/// <summary>The current pet flies on the pet tab; popups are drawn under it, so it hides while one is open.</summary>
	public void ShowFighter()
	{
		BP2NetUser.Pet pet = BP2NetUser.Instance.currentPetInfo();
		Fighter.GetComponent<UISprite>().spriteName = "L_" + pet.ename;
		Fighter.SetActive(true);
	}

	public void HideFighter()
	{
		Fighter.SetActive(false);
	}

	/// <summary>After a popup: the fighter comes back on the pet tab once no popup is open, unless a draw is being tried again.</summary>
	public void Fighter_Show()
	{
		if (!again && PetTab.GetComponent<UIToggle>().value && CPopupManager.Instance.popupCount() == 0) ShowFighter();
	}
	#endregion PET

	#region mPet
	public void Clear_mPetList()
	{
		ClearGrid(mPetList);
	}

	/// <summary>One button per mini-pet in the bag, and the bag's count over its size. A tap on one puts
	/// it into the first open, empty slot, unless it is in a slot already.</summary>
	public void InitmPet()
	{
		foreach (BP2NetUser.MiniPet mp in BP2NetUser.Instance.miniPetInventory)
		{
			GameObject go = (GameObject)Instantiate(Resources.Load("BP2UI/Prefabs/MiniPet_Prefab"));
			go.name = mp.idx.ToString();
			Grid(mPetList).AddChild(go.transform);
			go.transform.localScale = Vector3.one;
			go.transform.Find("Img_Pet").GetComponent<UISprite>().spriteName = "H_" + mp.ename;
			go.transform.Find("Name").GetComponent<UILabel>().text = mp.name;
			go.transform.Find("Level").GetComponent<UILabel>().text = mp.level.ToString();
			go.GetComponent<UIButton>().AddOnClick(OnClick_mPet);
		}
		Grid(mPetList).Reposition();
		mPetList.transform.Find("Count").GetComponent<UILabel>().text = BP2NetUser.Instance.miniPetInventory.Count + "/" + BP2NetUser.Instance.cntMaxInvenMPet;
	}

	void OnClick_mPet()
	{
		int idx = int.Parse(UIButton.current.name);
		List<int> slots = BP2NetUser.Instance.currentMiniPet;
		for (int i = 0; i < slots.Count && !slots.Contains(idx); i++)
			if (BP2NetUser.Instance.minipetslotunlock[i] && slots[i] == int.MaxValue) slots[i] = idx;
		BP2Net.Instance.ChangeMiniPetSlot(OnChangeMiniPetSlot);
	}

	void OnChangeMiniPetSlot(int retCode)
	{
		RefreshScroll_mPet();
	}

	public void RefreshScroll_mPet()
	{
		Clear_mPetList();
		InitmPet();
		refreshMiniPetSlot();
	}

	public void refreshMiniPetSlot()
	{
		foreach (CMainMenu.MiniPetSlot slot in minipetSlots)
		{
			slot.Update();
		}
	}

	/// <summary>A locked slot offers the next locked one, which is the one a purchase opens; a filled
	/// slot gives its mini-pet back; an open, empty one tells what slots are for.</summary>
	void OnClick_mPetSlot()
	{
		int idx = UIButton.current.name[UIButton.current.name.Length - 1] - '1';
		if (!BP2NetUser.Instance.minipetslotunlock[idx])
		{
			new CBuy_mPetSlot().Show(this, System.Array.IndexOf(BP2NetUser.Instance.minipetslotunlock, false));
		}
		else if (BP2NetUser.Instance.currentMiniPet[idx] != int.MaxValue)
		{
			BP2NetUser.Instance.currentMiniPet[idx] = int.MaxValue;
			BP2Net.Instance.ChangeMiniPetSlot(OnChangeMiniPetSlot);
		}
		else
		{
			new CInfo_mPet_Slot().Show();
		}
	}

	public void OnClick_mPetUpgrade() { OpenmPetPopup(new CUpgrade_mPet()); }
	public void OnClick_mPetExtension() { OpenmPetPopup(new CBuy_Extension()); }
	public void OnClick_mPetGuide() { OpenmPetPopup(new CmPet_Guide()); }

	void OpenmPetPopup(CPopupManager.CPopupBase pop)
	{
		pop.OnHide += OnHidePopup;
		pop.Show();
	}
	#endregion mPet

	/// <summary>After a popup: the open tab is drawn again from the player's state.</summary>
	void OnHidePopup(CPopupManager.CPopupBase pop)
	{
		pop.OnHide -= OnHidePopup;
		Redraw();
	}

	void Redraw()
	{
		if (CharTab.GetComponent<UIToggle>().value) { Clear_CharList(); InitChar(); }
		else if (PetTab.GetComponent<UIToggle>().value) { Clear_PetList(); InitPet(); }
		else RefreshScroll_mPet();
		Fighter_Show();
	}

	UIGrid Grid(GameObject list) { return list.transform.Find("Grid").GetComponent<UIGrid>(); }

	void ClearGrid(GameObject list)
	{
		Transform grid = Grid(list).transform;
		while (grid.childCount > 0)
		{
			GameObject go = grid.GetChild(0).gameObject;
			go.transform.parent = null;
			Destroy(go);
		}
	}

	/// <summary>A page named by the type: portrait, name and level from the row, its upgrade button,
	/// the check of the current one and the tap that chooses it.</summary>
	Transform AddPage(GameObject list, int type, JSONNode row, int level, bool canUpgrade, EventDelegate.Callback onUpgrade, bool isCurrent, EventDelegate.Callback onChoose)
	{
		GameObject page = (GameObject)Instantiate(Page);
		page.name = type.ToString();
		Grid(list).AddChild(page.transform);
		page.transform.localScale = Vector3.one;
		page.SetActive(true);
		page.transform.Find("Image").GetComponent<UISprite>().spriteName = "L_" + row["ename"];
		page.transform.Find("Name").GetComponent<UILabel>().text = BP2Net.Instance.GetLangText(row["idxTxtName"].AsInt);
		page.transform.Find("Level").GetComponent<UILabel>().text = level.ToString();
		page.transform.Find("Checkmark").gameObject.SetActive(isCurrent);
		page.GetComponent<UIButton>().AddOnClick(onChoose);
		Transform btn = page.transform.Find("Btn_Upgrade");
		btn.gameObject.SetActive(canUpgrade);
		btn.GetComponent<UIButton>().AddOnClick(onUpgrade);
		Grid(list).Reposition();
		return btn;
	}
}
