/*
 * Runs a popup where the player picks one mini pet from the inventory as an upgrade target and
 * then other pets as material. It previews the resulting level, exp bar and gold cost, then
 * submits the choice. RefreshMinipetList builds PetList from BP2NetUser's inventory, and
 * OnClickPet and Top_SelectCancel keep levelTarget, pointTarget, upgradeCost, GlowNum, SlotList
 * and updateMiniPetList in step as material is added or removed. onClick_Upgrade hands those
 * values to CBuyManager, whose reply arrives in OnUpdateMiniPet. A success starts a per-frame bar
 * animation in OnUpdate, which ends by showing CMiniPet_Upgrade_Success and, once that popup
 * hides, rebuilding the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
/// <summary>
/// The constructor loads the window from a prefab, onInit wires the child widgets, and onShow
/// rebuilds the pet list each time the popup opens.
/// </summary>
public class CUpgrade_mPet : CPopupManager.CPopupBase {

	public delegate void delegateMpet(ulong updatedMiniPetDBIdx); 

	public GameObject CurrentNum;
	public GameObject CurrentMax;
	public GameObject Btn_SortName;
	public GameObject Btn_SortLevel;
	public GameObject UpgradePrice;
	public GameObject Btn_Upgrade;
	public GameObject Btn_Close;
	public int MiniPetMax;

	public GameObject Upgrade_Img;
	public GameObject Upgrade_Level;
	public GameObject Upgrade_Lv;
	public GameObject Upgrade_MissileType;
	public GameObject Upgrade_Name;
	GameObject Wall;

	GameObject Particle_1;
	GameObject Particle_2;
	
	private UIButton Box_ImgPet;
	private UISprite Close_Img;

	public GameObject currentLv;
	public GameObject nextLv;
	public GameObject Per;
	public GameObject Progress;

	UIDragScrollView Container1;
	UIDragScrollView Container2;

	/// <summary>
	/// One on-screen pet cell, used both for the inventory list (PetList) and for the material
	/// slots (SlotList). inventoryIdx indexes BP2NetUser's miniPetInventory, petlistIdx links a
	/// slot back to its PetList position, and cost holds the gold charged when the slot was added.
	/// </summary>
	public class Pet {
		public GameObject goPet;
		public GameObject SlotName;
		public UISprite	BoxBG;
		public UISprite sprite;
		public GameObject Use;

		public GameObject CheckMark;
		public GameObject CheckMark2;

		public int level;

		public string name;
		public string ename;

		public int inventoryIdx;
		public int petlistIdx;
		public int cost;

		public Pet() {
		}
	}
	/// <summary>
	/// Rebuilt from the inventory by RefreshMinipetList and reordered in place by the sort
	/// handlers; petlistIdx values in SlotList point at positions in this list.
	/// </summary>
	List<Pet> PetList = new List<Pet>();
	/// <summary>
	/// Material slots shown in the second grid, in the order they were added; its Count decides
	/// whether the Upgrade button is enabled.
	/// </summary>
	List<Pet> SlotList = new List<Pet>();

	/// <summary>
	/// Passes the resource path of the window prefab to the base popup's Init.
	/// </summary>
	public CUpgrade_mPet() {
		Init("BP2UI/Prefabs/Upgrade_mPet");
	}

	UIScrollView Scroll;
	UIGrid goGrid1;
	UIScrollView Scroll2;
	UIGrid goGrid2;

	/// <summary>
	/// AddPoint is the bar fraction of the previewed level after all material (0 when the bar is
	/// empty), and basePoint is the fraction the target had when selected; OnUpdateMiniPet uses
	/// them as the end and start of the success animation.
	/// </summary>
	float AddPoint;
	float basePoint;

	/// <summary>
	/// Starting level of the target as text; the OnUpdate animation parses it and raises it one
	/// step each time the bar wraps.
	/// </summary>
	string cLevel;

	public GameObject ProgressBox;
	public GameObject DescBox;
	public GameObject Glow;

	int nextminipetlevelpoint;
	/// <summary>
	/// Running gold total of all material slots; each slot's stored cost is subtracted again when
	/// that slot is removed.
	/// </summary>
	int upgradeCost;
	/// <summary>
	/// Number of selected materials; the bar's glow is hidden when it drops back to zero.
	/// </summary>
	int GlowNum;
	/// <summary>
	/// PetList index of the last clicked pet; Top_mPetClear uses it to clear the target's check
	/// mark.
	/// </summary>
	int PetIdx;
	/// <summary>
	/// PetList index of the current target, or -1 when none is set.
	/// </summary>
	int idxTarget;
	/// <summary>
	/// pointTarget and levelTarget are the previewed level and the exp left within that level after
	/// all chosen material; these are the values onClick_Upgrade sends.
	/// </summary>
	int pointTarget;
	int levelTarget;
	/// <summary>
	/// Target level at selection time, passed to the success popup.
	/// </summary>
	int levelBefore;
	/// <summary>
	/// Set on the first OnUpdate so the inventory scroll view is reset only once per instance.
	/// </summary>
	bool keep;

	/// <summary>
	/// Looks up the window's widgets by path and hooks the button handlers. It puts the preview
	/// area into its empty state: no target shown, bar at 0, price 0, and the Upgrade button
	/// disabled.
	/// </summary>
	protected override void onInit() {
		SolteZo.CSolteZo.DebugLog("On CUpgrade_mPet Inited!!");

		UnityEngine.GameObject goAnchor = FindObject ("AnchorTop:View_MiniPet");

		Wall = FindObject ("Window:Wall");

		UnityEngine.GameObject goTitle = FindObject ("Title",goAnchor);

		CurrentNum 		= FindObject ("CurrentNum",goTitle);
		CurrentMax 		= FindObject ("MaxNum",goTitle);

		// The counters show inventory size against the maximum; OnHideUpdateMiniPet refreshes them
		// after an upgrade.
		CurrentNum.GetComponent<UILabel> ().text = BP2NetUser.Instance.miniPetInventory.Count.ToString ();
		CurrentMax.GetComponent<UILabel> ().text = BP2NetUser.Instance.cntMaxInvenMPet.ToString ();

		Btn_SortName 	= FindObject ("Btn_SortName",goAnchor);
		Btn_SortName.GetComponent<UIButton>().onClick.Add( new EventDelegate( onClick_SortName ) );
		Btn_SortLevel 	= FindObject ("Btn_SortLevel",goAnchor);
		Btn_SortLevel.GetComponent<UIButton>().onClick.Add( new EventDelegate( onClick_SortLevel ) );

		Scroll = FindObject ("Scroll").GetComponent<UIScrollView> ();
		UnityEngine.GameObject goScroll;
		goScroll = Scroll.gameObject;
		goGrid1 = FindObject ("Grid",goScroll).GetComponent<UIGrid> ();


		Scroll2 = FindObject ("Scroll2").GetComponent<UIScrollView> ();
		UnityEngine.GameObject goScroll2;
		goScroll2 = Scroll2.gameObject;
		goGrid2 = FindObject ("Grid",goScroll2).GetComponent<UIGrid> ();

		goAnchor = m_goWindow.transform.Find("AnchorTop").gameObject;
		Container1 = goAnchor.transform.Find ("Container1").gameObject.GetComponent<UIDragScrollView>();
		Container2 = goAnchor.transform.Find ("Container2").gameObject.GetComponent<UIDragScrollView>();

		// Linking each drag container to a scroll view lets drags on the container area scroll the
		// matching list.
		Container1.scrollView = Scroll;
		Container2.scrollView = Scroll2;

		Btn_Upgrade 	= goAnchor.transform.Find ("Btn_Upgrade").gameObject;
		UpgradePrice 	= Btn_Upgrade.transform.Find ("Box").Find ("Price").gameObject;
		Btn_Upgrade.GetComponent<UIButton>().onClick.Add( new EventDelegate( onClick_Upgrade ) );
		// Stays disabled until OnClickPet has at least one material slot.
		Btn_Upgrade.GetComponent<UIButton>().isEnabled = false;
		Btn_Close 		= goAnchor.transform.Find ("BtnClose").gameObject;
		Btn_Close.GetComponent<UIButton>().onClick.Add( new EventDelegate( onClickBtnCancel ) );

		goAnchor = m_goWindow.transform.Find("AnchorTop").Find("MiniPetUpgrade").gameObject;
		DescBox 		= goAnchor.transform.Find("DescBox").gameObject;
		ProgressBox 	= goAnchor.transform.Find("ProgressBox").gameObject;
		ProgressBox.SetActive (false);

		goAnchor = m_goWindow.transform.Find("AnchorTop").Find("MiniPetUpgrade").Find("Box_ImgPet").gameObject;
		Box_ImgPet 		= goAnchor.GetComponent<UIButton>();
		// Pressing the big target slot clears the whole selection; the slot is only enabled once a
		// target is chosen.
		Box_ImgPet.onClick.Add( new EventDelegate( Top_mPetClear ) );
		Box_ImgPet.enabled = false;

		Close_Img 		= goAnchor.transform.Find("Close").gameObject.GetComponent<UISprite> ();
		Close_Img.gameObject.SetActive (false);

		Upgrade_Img 	= goAnchor.transform.Find("Img_Pet").gameObject;
		Upgrade_Level 	= goAnchor.transform.Find("Level").gameObject;
		Upgrade_Lv 		= goAnchor.transform.Find("Lv").gameObject;
		Upgrade_MissileType 	= goAnchor.transform.Find("MissileType").gameObject;
		Upgrade_Name 	= goAnchor.transform.Find("Name").gameObject;
	
		Particle_1		= goAnchor.transform.Find("Pull").gameObject;
		Particle_1.SetActive (false);

		Particle_2 		= m_goWindow.transform.Find ("Thumb").gameObject;
		Particle_2.SetActive (false);

		goAnchor = m_goWindow.transform.Find("AnchorTop").Find("MiniPetUpgrade").Find("ProgressBox").gameObject;
		currentLv 		= goAnchor.transform.Find("CurrentLv").gameObject;
		nextLv 			= goAnchor.transform.Find("NextLv").gameObject;
		Per 			= goAnchor.transform.Find("Per").gameObject;
		Progress 		= goAnchor.transform.Find("Progress Bar").gameObject;

		Progress.GetComponent<UIProgressBar> ().value = 0;

		Glow 			= Progress.transform.Find ("Glow").gameObject;
		Glow.SetActive (false);

		Per.GetComponent<UILabel>().text = "0%";
		currentLv.GetComponent<UILabel>().text = "0";
		nextLv.GetComponent<UILabel> ().text = "0";

		Upgrade_Img.SetActive (false);
		Upgrade_Level.SetActive (false);
		Upgrade_Lv.SetActive (false);
		Upgrade_MissileType.SetActive (false);
		Upgrade_Name.SetActive (false);

		UpgradePrice.GetComponent<UILabel>().text = "0";

		// UICenterOnChild is kept off and switched on only briefly when OnClickPet or
		// grid2ReCalcPosition centers the slot grid.
		goGrid2.GetComponent<UICenterOnChild> ().enabled = false;

		backToClose = true;
		base.onInit ();
	}

	/// <summary>
	/// Handles a click on any inventory cell. With no target shown, it makes the clicked pet the
	/// target. With a target shown, it clears the target if the target is clicked again, refuses an
	/// equipped pet, or adds or removes the pet as material depending on its UIToggle, then
	/// refreshes the level, bar, percent and price preview.
	/// </summary>
	void OnClickPet() {
		SolteZo.CSolteZo.DebugLog("***** Click Pet");
		int idx = -1;
		// Finds the clicked cell by comparing each cell's UIButton with UIButton.current.
		for (int i=0;i<PetList.Count;++i) {
			if (PetList[i].goPet.GetComponent<UIButton> () == UIButton.current) {
				idx = i;
				PetIdx = idx;
			}
		}

		// lvupExp and lvupGold are comma-separated per-level tables, parsed again on every click.
		// Going by the indices used below, lExp[L] is the exp needed to leave level L and
		// lGold[L-1] is the gold charged per material at level L.
		string dataLvupExp = (string)BP2Net.Instance.tblMiniPet ["lvupExp"];
		string dataLvupGold = (string)BP2Net.Instance.tblMiniPet ["lvupGold"];

		string[] lvupExp = dataLvupExp.Split (',');
		string[] lvupGold = dataLvupGold.Split (',');

		int[] lExp = new int[lvupExp.Length];
		int[] lGold = new int[lvupGold.Length];

		for (int i = 0; i < lExp.Length; ++i) {
			lExp [i] = int.Parse (lvupExp [i]);
			lGold [i] = int.Parse (lvupGold [i]);
		}

		// 이미 타겟은 설정되어 있다면.
		if (Upgrade_Img.activeSelf) {
			UnityEngine.Debug.Log("==[ 2 ] 이미 타겟은 설정됐고");
			// CheckMark marks the current target, so clicking that cell again cancels the whole
			// selection.
			if (PetList [idx].CheckMark.activeSelf) {
				UnityEngine.Debug.Log("==[ 3 ] 타겟 해제");
				Top_mPetClear ();
			}
			else {
				// SlotName is shown on pets placed in a zone of currentMiniPet; such pets are
				// refused as material with an alert.
				if (PetList [idx].SlotName.activeSelf) {
					UnityEngine.Debug.Log("==[ 4 ] 강화 재료로 사용할 수 없는 미니펫이란다.");
					CPopupManager.Instance.ShowAlert (Localization.Get ("TITLE_NOTIFICATION"), Localization.Get ("MU_LBL_ANOTHER_MPET"));
					return;
				} 
				// 아니면 정상 작동
				else {
					UnityEngine.Debug.Log("==[ 3 ] 일단 여기는 타겟으로 설정된 놈은 아니다.");
					int lvTarget = BP2NetUser.Instance.miniPetInventory [PetList [idx].inventoryIdx].level;
					int typeTarget = BP2NetUser.Instance.miniPetInventory [PetList [idx].inventoryIdx].type;

					// Exp the material contributes: the value at index level-1 of its type's exp
					// list, plus the points it has already gathered.
					int xpTarget = BP2Net.Instance.GetIntFromSplitString ((string)BP2Net.Instance.tblMiniPet ["MiniPets"][typeTarget] ["exp"], lvTarget-1);
					int ptTarget = BP2NetUser.Instance.miniPetInventory [PetList [idx].inventoryIdx].point;

					int resultExp = xpTarget + ptTarget;
					// A UIToggle value of true means the cell has just been checked, so it is
					// added; false means it was unchecked, so its exp and cost are taken back.
					if (PetList [idx].goPet.GetComponent<UIToggle> ().value) {
						UnityEngine.Debug.Log("==[ 4 ] 새로운 재료니까 경험치, 돈 올리고 레벨업 체크도 하고~~");
						// Before the first slot is added, any leftover children are detached from
						// the slot grid.
						if (SlotList.Count == 0) {
							goGrid2.transform.DetachChildren ();
						}
						GlowNum++;
						Glow.SetActive (true);
						PetList[idx].CheckMark2.SetActive(true);
						PetList [idx].sprite.alpha = 0.5f;
						// updateMiniPetList holds inventory indices: the target first (added on
						// selection), then each material.
						updateMiniPetList.Add (PetList [idx].inventoryIdx);

						Pet temp = new Pet ();

						// Creates a slot cell that mirrors the pet's background, image, name and
						// level; its Close button routes to Top_SelectCancel.
						temp.goPet = (GameObject)UnityEngine.Object.Instantiate (Resources.Load ("BP2UI/Prefabs/Upgrade_Slot"));
						temp.BoxBG = temp.goPet.transform.Find ("Background").gameObject.GetComponent<UISprite> ();
						temp.BoxBG.spriteName = PetList [idx].BoxBG.spriteName;

						temp.goPet.transform.Find ("Close").gameObject.GetComponent<UIButton> ().onClick.Add (new EventDelegate (Top_SelectCancel));
						temp.goPet.transform.Find ("Img_Pet").gameObject.GetComponent<UISprite> ().spriteName = PetList [idx].sprite.spriteName;
						temp.goPet.transform.Find ("Name").gameObject.GetComponent<UILabel> ().text = PetList [idx].name;
						temp.goPet.transform.Find ("Level").gameObject.GetComponent<UILabel> ().text = PetList [idx].level.ToString ();

						temp.petlistIdx = idx;
						// Cost is read at the preview level before this material's exp is added,
						// so a target previewed at level 2 charges lGold[1] for this slot.
						temp.cost = lGold [levelTarget - 1];

						goGrid2.AddChild (temp.goPet.transform);
						temp.goPet.transform.localScale = Vector3.one;
						goGrid2.repositionNow = true;
						SlotList.Add (temp);

						// With five or more slots, the grid centers on the third cell from the
						// end; with 6 slots, the child at index 3 is centered. Fewer slots simply
						// snap back to the start.
						if (SlotList.Count >= 5) {
							if(goGrid2.GetComponent<UICenterOnChild> ().enabled == false)
								goGrid2.GetComponent<UICenterOnChild> ().enabled = true;
							
							Transform goChild2 = goGrid2.GetChild (goGrid2.GetChildList ().size - 3);
							goGrid2.GetComponent<UICenterOnChild> ().CenterOn (goChild2);
							goGrid2.GetComponent<UICenterOnChild> ().enabled = false;
						}
						else {
							Scroll2.ResetPosition ();
						}
						upgradeCost += lGold [levelTarget - 1];
						pointTarget += resultExp;

						// Spends accumulated points on level-ups. While points reach lExp of the
						// current level, they are reduced by it and the level rises, stopping at
						// lExp.Length. Example: lExp = {100,200,300}, level 1 and 50 points,
						// adding 280. Points become 330; 330 ≥ lExp[1]=200 gives level 2 with 130;
						// 130 < lExp[2]=300 stops.
						for (int i = lExp [levelTarget]; pointTarget >= i && levelTarget < lExp.Length; i = lExp [Math.Min (levelTarget, lExp.Length - 1)]) {
							pointTarget -= i;
							levelTarget++;
						}
					} else {
						UnityEngine.Debug.Log("==[ 4 ] 이미 선택된 재료니까 해제하고 이것 저것~");
						// Unchecking reverses the add: glow count, cell look, its slot, its
						// updateMiniPetList entry, its exp and its cost.
						GlowNum--;

						if (GlowNum == 0)
							Glow.SetActive (false);
						
						PetList [idx].sprite.alpha = 1;
						PetList[idx].CheckMark2.SetActive(false);
						int slotItemIndex = -1;
						int refund = 0;
						// Finds the slot tied to this PetList index; breaking right after Remove
						// keeps the foreach from continuing over the changed list.
						foreach (Pet slot in SlotList) {
							if (slot.petlistIdx == idx) {
								slotItemIndex = SlotList.IndexOf (slot);
								refund = slot.cost;
								goGrid2.RemoveChild (slot.goPet.transform);
								SlotList.Remove (slot);
								UnityEngine.Object.Destroy (slot.goPet);
								break;
							}
						}
						// With five or fewer slots left, the grid returns to the start. Otherwise,
						// if the removed slot was among the last five, grid2ReCalcPosition
						// re-centers after a short delay.
						if (SlotList.Count <= 5) {
							if(goGrid2.GetComponent<UICenterOnChild> ().enabled == true)
								goGrid2.GetComponent<UICenterOnChild> ().enabled = false;
							goGrid2.repositionNow = true;
							Scroll2.ResetPosition ();
						} else {
							goGrid2.repositionNow = true;
							Scroll2.InvalidateBounds ();

							if (slotItemIndex != -1 && slotItemIndex > SlotList.Count - 5) {
								CPopupManager.Instance.StartCoroutine (grid2ReCalcPosition ());
							}
						}
						updateMiniPetList.Remove (PetList [idx].inventoryIdx);
						// Takes the material's exp back out, walking down levels as needed. When
						// the points left are too few, they are used up, the level drops, and the
						// points are set to that level's full lExp. Reversing the example above:
						// 130 < 280 leaves 150 to remove at level 1 with 200 points, and 200 ≥ 150
						// ends at level 1 with 50.
						do {
							if (pointTarget >= resultExp) {
								pointTarget -= resultExp;
								resultExp = 0;
							} else {
								resultExp -= pointTarget;
								levelTarget--;
								pointTarget = lExp [levelTarget];
							}
						} while(resultExp != 0);
						// The refund is the charge stored on the material's slot, which was
						// added at the level before the material's exp was absorbed.
						upgradeCost -= refund;
					}
					nextLv.GetComponent<UILabel> ().text = string.Format("{0:#,###0}", levelTarget);
					// The bar shows points over the current level's lExp, with the index clamped
					// to the last entry once the level reaches lExp.Length; 130 of 300 gives 0.43
					// and "43%".
					Progress.GetComponent<UISlider> ().value = pointTarget / (float)lExp [Math.Min (levelTarget, lExp.Length - 1)];

					// AddPoint keeps the final fraction for the success animation; an empty bar
					// hides its Foreground sprite.
					if (Progress.GetComponent<UISlider> ().value <= 0) {
						AddPoint = 0;
						Progress.transform.Find ("Foreground").gameObject.SetActive (false);
					} else {
						AddPoint = Progress.GetComponent<UISlider> ().value;
						Progress.transform.Find ("Foreground").gameObject.SetActive (true);
					}

					Per.GetComponent<UILabel> ().text = ((int)(Progress.GetComponent<UISlider> ().value * 100)).ToString () + "%";
					UpgradePrice.GetComponent<UILabel> ().text = string.Format("{0:#,###0}", upgradeCost);
				}
			}
		}
		// 미니팻 레벨 업그레이드 타겟 지정
		else {
			UnityEngine.Debug.Log("==[ 1 ] 업그레이드 타겟 선택");
			// Selecting a target: the big slot's frame sprite is picked from the family name
			// contained in ename, and the preview area replaces the description.
			Box_ImgPet.enabled = true;
			if(PetList[idx].ename.IndexOf("HICON") >= 0) {
				Box_ImgPet.GetComponent<UIButton>().normalSprite 	= "slot_big_HICON";
			} else if(PetList[idx].ename.IndexOf("KIO") >= 0) {
				Box_ImgPet.GetComponent<UIButton>().normalSprite 	= "slot_big_KIO";
			} else if(PetList[idx].ename.IndexOf("ROBIN") >= 0) {
				Box_ImgPet.GetComponent<UIButton>().normalSprite 	= "slot_big_ROBIN";
			} else if(PetList[idx].ename.IndexOf("BURI") >= 0) {
				Box_ImgPet.GetComponent<UIButton>().normalSprite 	= "slot_big_BURI";
			}

			Close_Img.gameObject.SetActive (true);

			ProgressBox.SetActive (true);
			DescBox.SetActive (false);

			// A pet whose level equals lExp.Length cannot be a target; the selection is dropped
			// with an alert.
			if (PetList [idx].level == lExp.Length) {
				
				idxTarget = -1;
				PetList [idx].CheckMark.SetActive (false);
				Glow.SetActive (false);
				Upgrade_Img.SetActive (false);
				Upgrade_Level.SetActive (false);
				Upgrade_Lv.SetActive (false);
				Upgrade_MissileType.SetActive (false);
				Upgrade_Name.SetActive (false);
				CPopupManager.Instance.ShowAlert (Localization.Get ("TITLE_NOTIFICATION"), Localization.Get ("MU_LBL_MAX_LEVEL"));

			} else {
				Upgrade_Img.SetActive (true);
				Upgrade_Level.SetActive (true);
				Upgrade_Lv.SetActive (true);
				Upgrade_Name.SetActive (true);
				
				Upgrade_Img.GetComponent<UISprite> ().spriteName = PetList [idx].ename;
				Upgrade_Level.GetComponent<UILabel> ().text = PetList [idx].level.ToString ();
				currentLv.GetComponent<UILabel> ().text = Upgrade_Level.GetComponent<UILabel> ().text;
				Upgrade_Name.GetComponent<UILabel> ().text = PetList [idx].name;
				Upgrade_MissileType.GetComponent<UISprite> ().spriteName = BP2NetUser.Instance.miniPetInventory [PetList [idx].inventoryIdx].missileTypeSpriteName;
				
				PetList [idx].CheckMark.SetActive (true);
				idxTarget = idx;
				
				levelTarget = PetList [idx].level;
				// levelBefore and cLevel record the starting level for the success popup and the
				// animation.
				levelBefore = levelTarget;
				nextLv.GetComponent<UILabel> ().text = cLevel = levelTarget.ToString ();
				pointTarget = BP2NetUser.Instance.miniPetInventory [PetList [idx].inventoryIdx].point;
				
				nextLv.GetComponent<UILabel> ().text = string.Format("{0:#,###0}", levelTarget);
				// The index is not clamped here, since a target at level lExp.Length was turned
				// away above.
				Progress.GetComponent<UISlider> ().value = (float)pointTarget / (float)lExp [levelTarget];
				Per.GetComponent<UILabel> ().text = ((int)(Progress.GetComponent<UISlider> ().value * 100)).ToString () + "%";
				// basePoint is where the success animation starts.
				basePoint = Progress.GetComponent<UISlider> ().value;

				if (Progress.GetComponent<UISlider> ().value <= 0) {
						Progress.transform.Find ("Foreground").gameObject.SetActive (false);
				} else {
						Progress.transform.Find ("Foreground").gameObject.SetActive (true);
				}

				// Cost restarts at 0 for the new target.
				upgradeCost = 0;

				UpgradePrice.GetComponent<UILabel>().text = "0";

				updateMiniPetList.Add(PetList [idx].inventoryIdx);
			}
		}
		// The Upgrade button is enabled only while at least one material slot exists.
		if (SlotList.Count == 0) {
			Btn_Upgrade.GetComponent<UIButton> ().isEnabled = false;
		} else {
			Btn_Upgrade.GetComponent<UIButton> ().isEnabled = true;
		}
	}


	/// <summary>
	/// Waits 0.1 s so the grid can apply repositionNow, then briefly enables UICenterOnChild to
	/// center the third slot from the end, and turns it off again after another 0.1 s.
	/// </summary>
	IEnumerator grid2ReCalcPosition() {
		yield return new WaitForSeconds (0.1f);
		if(goGrid2.GetComponent<UICenterOnChild> ().enabled == false)
			goGrid2.GetComponent<UICenterOnChild> ().enabled = true;
		
		Transform tr = goGrid2.GetChild (goGrid2.GetChildList ().size - 3);
		goGrid2.GetComponent<UICenterOnChild> ().CenterOn (tr);
		yield return new WaitForSeconds (0.1f);
		goGrid2.GetComponent<UICenterOnChild> ().enabled = false;

	}


	/// <summary>
	/// Handles a slot's Close button. It finds the slot whose button is UIButton.current and undoes
	/// that material the same way OnClickPet's unchecking branch does. It also sets the inventory
	/// cell's UIToggle back to false, so a later click adds it again.
	/// </summary>
	void Top_SelectCancel() {
		string dataLvupExp = (string)BP2Net.Instance.tblMiniPet ["lvupExp"];
		string dataLvupGold = (string)BP2Net.Instance.tblMiniPet ["lvupGold"];
		
		string[] lvupExp = dataLvupExp.Split (',');
		string[] lvupGold = dataLvupGold.Split (',');
		
		int[] lExp = new int[lvupExp.Length];
		int[] lGold = new int[lvupGold.Length];
		
		for (int j = 0; j < lExp.Length; ++j) {
			lExp [j] = int.Parse (lvupExp [j]);
			lGold [j] = int.Parse (lvupGold [j]);
		}
		int idx0 = -1;
		for (int j = 0; j < SlotList.Count; ++j) {
			if (SlotList [j].goPet.transform.Find ("Close").gameObject.GetComponent<UIButton> () == UIButton.current) {
				idx0 = SlotList [j].petlistIdx;
			}
		}
		GlowNum--;
		if (GlowNum == 0) {
			SolteZo.CSolteZo.DebugLog("glowNum = 0");
			Glow.SetActive (false);
		}
		PetList [idx0].sprite.alpha = 1;
		PetList[idx0].CheckMark2.SetActive(false);
		PetList [idx0].goPet.GetComponent<UIToggle> ().value = false;
		int lvTarget = BP2NetUser.Instance.miniPetInventory [PetList [idx0].inventoryIdx].level;
		int typeTarget = BP2NetUser.Instance.miniPetInventory [PetList [idx0].inventoryIdx].type;
		
		int xpTarget = BP2Net.Instance.GetIntFromSplitString ((string)BP2Net.Instance.tblMiniPet ["MiniPets"][typeTarget] ["exp"], lvTarget-1);
		int ptTarget = BP2NetUser.Instance.miniPetInventory [PetList [idx0].inventoryIdx].point;
		
		int resultExp = xpTarget + ptTarget;
		
		int slotItemIndex = -1;
		int refund = 0;
		foreach (Pet slot in SlotList) {
			if (slot.petlistIdx == idx0) {
				slotItemIndex = SlotList.IndexOf (slot);
				refund = slot.cost;
				goGrid2.RemoveChild (slot.goPet.transform);
				SlotList.Remove (slot);
				UnityEngine.Object.Destroy (slot.goPet);
				break;
			}
		}
		if (SlotList.Count <= 5) {
			if(goGrid2.GetComponent<UICenterOnChild> ().enabled == true)
				goGrid2.GetComponent<UICenterOnChild> ().enabled = false;
			goGrid2.repositionNow = true;
			Scroll2.ResetPosition ();
		} else {
			goGrid2.repositionNow = true;
			Scroll2.InvalidateBounds ();
			if (slotItemIndex != -1 && slotItemIndex > SlotList.Count - 5) {
				CPopupManager.Instance.StartCoroutine (grid2ReCalcPosition ());
			}
		}
		updateMiniPetList.Remove (PetList [idx0].inventoryIdx);
		do {
			if (pointTarget >= resultExp) {
				pointTarget -= resultExp;
				resultExp = 0;
			} else {
				resultExp -= pointTarget;
				levelTarget--;
				pointTarget = lExp [levelTarget];
			}
		} while(resultExp != 0);
		// The slot's stored cost is returned exactly as it was added.
		upgradeCost -= refund;
		
		nextLv.GetComponent<UILabel> ().text = string.Format("{0:#,###0}", levelTarget);
		Progress.GetComponent<UISlider> ().value = (float)pointTarget / (float)lExp [Math.Min (levelTarget, lExp.Length - 1)];
		Per.GetComponent<UILabel> ().text = ((int)(Progress.GetComponent<UISlider> ().value * 100)).ToString () + "%";
		// Here only an exact 0 hides the Foreground.
		if (Progress.GetComponent<UISlider> ().value == 0) {
			Progress.transform.Find ("Foreground").gameObject.SetActive (false);
		} else {
			Progress.transform.Find ("Foreground").gameObject.SetActive (true);
		}
		Per.GetComponent<UILabel> ().text = ((int)(Progress.GetComponent<UISlider> ().value * 100)).ToString () + "%";
		UpgradePrice.GetComponent<UILabel> ().text = string.Format("{0:#,###0} ", upgradeCost);
	}

	/// <summary>
	/// Cancels the whole selection. It hides the target display, resets the bar, labels and price,
	/// unchecks and un-dims every inventory cell, destroys every material slot and empties
	/// updateMiniPetList. OnUpdate also calls it after a successful upgrade.
	/// </summary>
	void Top_mPetClear() {
		Close_Img.gameObject.SetActive (false);
		idxTarget = -1;
		PetList [PetIdx].CheckMark.SetActive (false);
		Glow.SetActive (false);
		
		Upgrade_Img.SetActive (false);
		Upgrade_Level.SetActive (false);
		Upgrade_Lv.SetActive (false);
		Upgrade_MissileType.SetActive (false);
		Upgrade_Name.SetActive (false);

		DescBox.SetActive (true);
		ProgressBox.SetActive (false);

		currentLv.GetComponent<UILabel>().text = "0";
		nextLv.GetComponent<UILabel> ().text = "0";

		Progress.GetComponent<UISlider>().value = 0.0f;
		Progress.transform.Find ("Foreground").gameObject.SetActive (false);

		UpgradePrice.GetComponent<UILabel> ().text = "0";

		Per.GetComponent<UILabel>().text = "0%";
		
		// The loop bound is the inventory count, the same count RefreshMinipetList builds PetList
		// from.
		for (int i = BP2NetUser.Instance.miniPetInventory.Count, k = 0; k < i; ++k) {
			PetList [k].goPet.GetComponent<UIToggle> ().value = false;
			PetList [k].CheckMark2.SetActive (false);
			PetList [k].sprite.alpha = 1.0f;
		}
		
		upgradeCost = 0;
		
		for (int i = 0; i < SlotList.Count; ++i) {
			UnityEngine.Object.Destroy (SlotList [i].goPet);
		}
		SlotList.Clear ();
		// The slots were destroyed above, but Destroy takes effect only at the end of the frame,
		// so detaching keeps them out of the grid's next reposition.
		goGrid2.transform.DetachChildren ();
		goGrid2.repositionNow = true;
		Scroll2.ResetPosition ();
		
		updateMiniPetList.Clear ();
	}

	/// <summary>
	/// Discards every inventory cell and builds one per miniPetInventory entry, in inventory order,
	/// with image, level, name, family background, check marks, click handler and zone badge. It
	/// then lays out the grid and resets the scroll. The update list is cleared first, since its
	/// inventory indices refer to the old selection.
	/// </summary>
	public void RefreshMinipetList() {
		updateMiniPetList.Clear ();

		for (int j = 0; j < PetList.Count; ++j) {
			// Detaching before Destroy takes the cell out of the grid at once, since Destroy only
			// completes at the end of the frame.
			PetList[j].goPet.transform.parent = null;
			UnityEngine.Object.Destroy(PetList[j].goPet);
		}
		PetList.Clear ();

		for (int i = BP2NetUser.Instance.miniPetInventory.Count, k = 0; k < i; ++k) {
			Pet temp = new Pet ();
			temp.goPet = (GameObject)UnityEngine.Object.Instantiate (Resources.Load ("BP2UI/Prefabs/MiniPet_Prefab"));
			temp.sprite = temp.goPet.transform.Find ("Img_Pet").GetComponent<UISprite> ();
			temp.sprite.spriteName = "H_" + BP2NetUser.Instance.miniPetInventory [k].ename;

			temp.level = BP2NetUser.Instance.miniPetInventory [k].level;
			temp.goPet.transform.Find ("Level").GetComponent<UILabel> ().text = temp.level.ToString ();

			temp.SlotName = temp.goPet.transform.Find ("Slot_Name").gameObject;
			temp.SlotName.SetActive (false);
			
			temp.name = BP2NetUser.Instance.miniPetInventory [k].name;
			temp.ename = BP2NetUser.Instance.miniPetInventory [k].ename;

			temp.BoxBG = temp.goPet.transform.Find ("Background").gameObject.GetComponent<UISprite> ();
			if(temp.ename.IndexOf("HICON") >= 0) {
				temp.goPet.transform.Find ("Background").gameObject.GetComponent<UISprite> ().spriteName = "slot_HICON";
			} else if(temp.ename.IndexOf("KIO") >= 0) {
				temp.goPet.transform.Find ("Background").gameObject.GetComponent<UISprite> ().spriteName = "slot_KIO";
			} else if(temp.ename.IndexOf("ROBIN") >= 0) {
				temp.goPet.transform.Find ("Background").gameObject.GetComponent<UISprite> ().spriteName = "slot_ROBIN";
			} else if(temp.ename.IndexOf("BURI") >= 0) {
				temp.goPet.transform.Find ("Background").gameObject.GetComponent<UISprite> ().spriteName = "slot_BURI";
			}

			temp.goPet.transform.Find ("Name").gameObject.GetComponent<UILabel> ().text = temp.name;
			
			temp.CheckMark = temp.goPet.transform.Find ("Checkmark").gameObject;
			temp.CheckMark.SetActive (false);
			
			temp.goPet.GetComponent<UIButton> ().onClick.Add (new EventDelegate (OnClickPet));
			
			temp.CheckMark2 = temp.goPet.transform.Find ("Checkmark2").gameObject;
			temp.CheckMark2.SetActive (false);
			
			// inventoryIdx keeps the cell tied to miniPetInventory even after PetList is sorted.
			temp.inventoryIdx = k;

			temp.SlotName.SetActive (false);
			// A pet whose idx appears in currentMiniPet gets a badge named after its position:
			// position 0 gives "zone_a" and position 1 gives "zone_b", since 97 is 'a'.
			for (int s = 0; s < BP2NetUser.Instance.currentMiniPet.Count; ++s) {
				if (BP2NetUser.Instance.currentMiniPet [s] == BP2NetUser.Instance.miniPetInventory [temp.inventoryIdx].idx) {
					temp.SlotName.SetActive (true);
					temp.SlotName.GetComponent<UISprite> ().spriteName = "zone_" +  (char)(97 + s);
				}
			}
			
			PetList.Add (temp);
			
			goGrid1.AddChild (temp.goPet.transform);
			temp.goPet.transform.localScale = Vector3.one;
		}
		goGrid1.Reposition ();
		Scroll.ResetPosition ();
	}

	// Send List of Pets to Update
	List<int> updateMiniPetList = new List<int>();

	/// <summary>
	/// Sorts PetList by name and rebuilds the grid's child order to match: ascending when the sort
	/// button's UIToggle is false, descending when it is true.
	/// </summary>
	public void onClick_SortName() {

		bool bFlag = !Btn_SortName.GetComponent<UIToggle> ().value;

		PetList.Sort (delegate (Pet x, Pet y) {
			int ret = string.Compare(x.name ,y.name);
			if(bFlag) return ret;
			else return -ret;
		});
		float _x = 0f, _y = 0f;
		float wid = goGrid1.GetComponent<UIGrid> ().cellWidth;
		float hei = goGrid1.GetComponent<UIGrid> ().cellHeight;
		int maxRow = goGrid1.GetComponent<UIGrid> ().maxPerLine;
		
		// Detaching every cell and reattaching them in sorted order makes the grid's transform
		// children follow PetList before Reposition. Cells also get row-by-row positions one
		// cellWidth apart, starting a new row below when (i+1) is a multiple of maxPerLine and i
		// is above 0.
		foreach(var p in PetList) {
			p.goPet.transform.parent = null;
		}
		for(int i = 0; i < PetList.Count; ++i) {
			PetList[i].goPet.transform.localPosition = new Vector3(_x, _y, 0);
			if(i > 0 && (i+1) % maxRow == 0) {
				_x = 0f;
				_y += hei;
			}
			else {
				_x += wid;
			}
			PetList[i].goPet.transform.parent = goGrid1.transform;
		}
		
		goGrid1.Reposition ();
	}

	/// <summary>
	/// Same as onClick_SortName, but by level: descending when the toggle is true, ascending when
	/// false. Equal levels compare as 0, and List.Sort is not stable, so their order may change.
	/// </summary>
	public void onClick_SortLevel() {

		bool bFlag = Btn_SortLevel.GetComponent<UIToggle> ().value;
		PetList.Sort (
			delegate (Pet x, Pet y) {
			if (x.level < y.level) return bFlag? 1:-1;
			else if (x.level > y.level) return bFlag? -1:1;
			else return 0;
		});
		float _x = 0f, _y = 0f;
		float wid = goGrid1.GetComponent<UIGrid> ().cellWidth;
		float hei = goGrid1.GetComponent<UIGrid> ().cellHeight;
		int maxRow = goGrid1.GetComponent<UIGrid> ().maxPerLine;
		
		foreach(var p in PetList) {
			p.goPet.transform.parent = null;
		}
		for(int i = 0; i < PetList.Count; ++i) {
			PetList[i].goPet.transform.localPosition = new Vector3(_x, _y, 0);
			if(i > 0 && (i+1) % maxRow == 0) {
				_x = 0f;
				_y += hei;
			}
			else {
				_x += wid;
			}
			PetList[i].goPet.transform.parent = goGrid1.transform;
		}
		
		goGrid1.Reposition ();
	}

	/// <summary>
	/// Only unsubscribes itself from the popup's OnHide event.
	/// </summary>
	public void OnHideUpdatePet(CPopupManager.CPopupBase p) {
		p.OnHide -= OnHideUpdatePet;	
	}

	// Handler for when the player presses the Upgrade
	public void onClick_Upgrade() {
		// Submits only while a target is shown. It passes the inventory indices, previewed level,
		// leftover points and total gold to CBuyManager.UpdateMiniPet, with OnUpdateMiniPet as the
		// callback.
		if (Upgrade_Img.activeSelf) {
			CBuyManager.Instance.UpdateMiniPet(updateMiniPetList, levelTarget, pointTarget, upgradeCost, OnUpdateMiniPet);
		}
	}

	/// <summary>
	/// _num counts OnUpdate calls and paces the pause after the animation; PerCent is the percent
	/// shown during it.
	/// </summary>
	int _num = 0;
	int PerCent = 0;
	
	/// <summary>
	/// Next and _base are the end and running value of the animation, measured in bars: whole
	/// numbers are level-ups and the fraction is the bar fill.
	/// </summary>
	float Next = 0f;
	float _base = 0f;

	delegateMpet dele;

	/// <summary>
	/// True while OnUpdate is animating the bar.
	/// </summary>
	bool ani = false;

	/// <summary>
	/// Id reported by the upgrade call, handed to the success popup.
	/// </summary>
	int updatedMiniPetDBIdx;

	/// <summary>
	/// Upgrade result callback. retCode 1 locks the window behind Wall, disables both buttons,
	/// rewinds the bar and level label to their pre-upgrade values, and starts the animation. Any
	/// other code shows the matching error alert and restores the buttons.
	/// </summary>
	public void OnUpdateMiniPet(int retCode, int updatedMiniPetDBIdx) {
		if (retCode == 1) {
			Wall.SetActive (true);

			Btn_Upgrade.GetComponent<UIButton>().isEnabled = false;
			Btn_Close.GetComponent<UIButton>().enabled = false;

			Progress.GetComponent<UISlider>().value = basePoint;
			Progress.transform.Find ("Foreground").gameObject.SetActive (true);
			Per.GetComponent<UILabel>().text = ((int)(Progress.GetComponent<UISlider>().value * 100)).ToString() + "%";
			nextLv.GetComponent<UILabel> ().text = cLevel;

			// Next counts levels gained as whole bars. From level 3 to 5, ending at 0.4, gives 0.4
			// + 2 + 0.0001 = 2.4001; no level change leaves Next at AddPoint.
			if(levelTarget == int.Parse(cLevel))
				Next = AddPoint;
			else {
				int l = levelTarget - int.Parse (cLevel);

				Next = AddPoint + l * (1f) + 0.0001f;
			}
			_base = basePoint;
			ani = true;
			if (!Particle_1.activeSelf)
				Particle_1.SetActive (true);

			this.updatedMiniPetDBIdx = updatedMiniPetDBIdx;
		} else {
			CPopupManager.Instance.ShowAlert ((BP2Net.ERRORCODE)retCode);
			Btn_Upgrade.GetComponent<UIButton>().isEnabled = true;
			Btn_Close.GetComponent<UIButton>().enabled = true;
			Particle_1.SetActive (false);
			Particle_2.SetActive (false);
			_num = 0;
			ani = false;
		}
	}

	/// <summary>
	/// Runs when the success popup hides: unlocks the window, rebuilds the inventory cells and
	/// counters, and reapplies whichever sort the level toggle selects.
	/// </summary>
	public void OnHideUpdateMiniPet(CPopupManager.CPopupBase p) {
		p.OnHide -= OnHideUpdateMiniPet;
		Wall.SetActive (false);
		RefreshMinipetList ();

		Glow.SetActive (false);

		Upgrade_Img.SetActive (false);
		Upgrade_Level.SetActive (false);
		Upgrade_Lv.SetActive (false);
		Upgrade_MissileType.SetActive (false);
		Upgrade_Name.SetActive (false);
		CurrentNum.GetComponent<UILabel> ().text = BP2NetUser.Instance.miniPetInventory.Count.ToString ();
		CurrentMax.GetComponent<UILabel> ().text = BP2NetUser.Instance.cntMaxInvenMPet.ToString ();

		if (Btn_SortLevel.GetComponent<UIToggle> ().value) {
			onClick_SortLevel();
		} else {
			onClick_SortName();
		}
	}

	/// <summary>
	/// Unchecks every cell, rebuilds the list from the inventory and sorts it by name; onShow calls
	/// it each time the popup opens.
	/// </summary>
	public void onClick_MiniPetTab() {
		SolteZo.CSolteZo.DebugLog("==== Click MiniPetTab");
		for (int i = 0; i < PetList.Count; ++i) {
			PetList [i].goPet.GetComponent<UIToggle> ().value = false;
		}
		RefreshMinipetList ();
		onClick_SortName ();
	}

	/// <summary>
	/// Lays out the inventory grid before the base class shows the window.
	/// </summary>
	public override void Show() {
		SolteZo.CSolteZo.DebugLog("==== POPUP Show");
		goGrid1.GetComponent<UIGrid> ().Reposition ();
		base.Show ();
	}

	public void onClickBtnCancel() {
		Hide ();
	}
	/// <summary>
	/// Per-frame update. The inventory grid is repositioned on every call, and its scroll view is
	/// reset only on the first call. While ani is set, _base rises by 0.02 per call until it passes
	/// Next, showing its fraction on the bar and its percent. After that, when _num next reaches 89
	/// modulo 90, the success popup opens and the window is reset.
	/// </summary>
	public override void OnUpdate () {
		goGrid1.GetComponent<UIGrid> ().Reposition ();

		if(keep == false) {
			keep = true;
			goGrid1.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		}
		_num ++;
		if (ani) {
			_base += 0.02f;
			if(_base <= Next) {
				if (Particle_2.gameObject.activeSelf == false) {
					Particle_2.gameObject.SetActive (true);
					// The three bar effect renderers get sortingOrder 10, so they draw above
					// renderers with a lower order.
					Particle_2.transform.Find ("bar_lv").GetComponent<Renderer> ().sortingOrder = 10;
					Particle_2.transform.Find ("bar_lv_1").GetComponent<Renderer> ().sortingOrder = 10;
					Particle_2.transform.Find ("bar_lv_2").GetComponent<Renderer> ().sortingOrder = 10;
				}
				// Above 1, the bar shows only the fractional part, so 1.36 fills 36% of it.
				float temp = _base;
				if(temp > 1f) {
					temp -= (int) (_base);
				}
				Progress.GetComponent<UISlider>().value = temp;
				PerCent = (int)((_base * 100) % 100);
				Per.GetComponent<UILabel>().text = ((int)((_base * 100) % 100)).ToString() + "%";

				// When the percent reads 99, as with _base 1.99 giving 199 % 100, the level labels
				// step up one from cLevel and the bar empties, unless the level label already
				// reads "10".
				if(Upgrade_Level.GetComponent<UILabel>().text != "10" && PerCent == 99) {
					Upgrade_Level.GetComponent<UILabel>().text = (int.Parse(cLevel) + 1).ToString();
					nextLv.GetComponent<UILabel>().text = (int.Parse(cLevel) + 1).ToString();
					cLevel = nextLv.GetComponent<UILabel>().text;
					Progress.GetComponent<UISlider>().value = 0f;
				}
			} else {
				// The pause lasts until _num, counted from its last reset, next hits 89 modulo 90,
				// which takes at most 90 calls.
				if(_num % 90 == 89 ) {
					CMiniPet_Upgrade_Success success = new CMiniPet_Upgrade_Success();
					// OnHide is subscribed before Show, so OnHideUpdateMiniPet runs when the
					// success popup closes.
					success.OnHide += OnHideUpdateMiniPet;
					success.Show(updatedMiniPetDBIdx, levelBefore);
					DescBox.SetActive (true);
					ProgressBox.SetActive (false);
					Top_mPetClear();

					Btn_Close.GetComponent<UIButton>().enabled = true;
					Particle_1.SetActive (false);
					Particle_2.SetActive (false);
					_num = 0;
					ani = false;

					CBoxPos.current.Pull_New_Start();
				}
			}
		}
	} 

	/// <summary>
	/// Every opening rebuilds and name-sorts the list before the base class shows it.
	/// </summary>
	protected override void onShow() {
		onClick_MiniPetTab ();
		base.onShow();
	}

	/// <summary>
	/// Closing destroys all inventory cells and clears the update list; onShow builds them again.
	/// </summary>
	protected override void onHide() {
		updateMiniPetList.Clear ();
		
		for (int j = 0; j < PetList.Count; ++j) {
			PetList[j].goPet.transform.parent = null;
			UnityEngine.Object.Destroy(PetList[j].goPet);
		}
		PetList.Clear ();
		base.onHide();
	}
}
