/*
 * Builds one store entry for a buyable package from a JSON node. It records the entry's index,
 * cost and localized name and shows the cost label. For set items it finds the matching set-table
 * row and expands it into ProductItem entries through getItemList. It then creates a character or
 * pet card prefab for each entry under this object, filled in by setSpriteCharacter or
 * setSpritePet. Owned characters and pets are checked against level thresholds: one too high shows
 * the Disabled child and clears isEnabled, while others show arrow icons. The object must already
 * have CostBG/LblCost and Disabled children, or the lookups throw.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuyLuckyData : MonoBehaviour {
	public int StoreIdx;
	public ulong EventIdx;
	public int BuyType;
	public int BuyValue;
    public string name;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Set to true at the start of setStoreInfo and cleared when any owned item in the package
	/// fails a level check; nothing shown sets it back to true except another setStoreInfo call.
	/// </summary>
	public bool isEnabled { get; set; }

	/// <summary>
	/// With nPackageType 1, pet names are lowered by 70 units. With 0, getItemList merges pet
	/// entries that map to the same pet index.
	/// </summary>
	public void setStoreInfo(SimpleJSON.JSONNode node, int nPackageType)
	{
		isEnabled = true;
		StoreIdx = node ["idx"].AsInt;
		EventIdx = 0;
		BuyType = node ["buyType"].AsInt;
		BuyValue = node ["buyValue"].AsInt;
		// The key is "name" plus the user's language postfix, so each language reads its own field
		// from the node.
		name = node ["name" + BP2NetUser.Instance.LanguagePostfix];

		SolteZo.CSolteZo.DebugLog("itemType : " + (string)node["itemType"]);
		// Group-separated with no decimals, so 1234567 shows as "1,234,567" and 0 shows as "0".
		transform.Find("CostBG/LblCost").GetComponent<UILabel>().text = string.Format("{0:#,##0}", BuyValue);
		ushort uiSpacingX = 2;
		transform.Find ("CostBG/LblCost").GetComponent<UILabel> ().spacingX = (int)uiSpacingX;

        // Only itemType 99 builds item cards; any other node ends here with just the cost and name
        // set.
        if (node["itemType"].AsInt == 99)
        {
			int nSetItemIdx = node ["itemIdx"].AsInt;
			SimpleJSON.JSONArray setItemList = BP2Net.Instance.baseData ["static_tbl_settable"].AsArray;
			SimpleJSON.JSONNode setItem = null;
			// Linear search that stops at the first row with a matching idx; if none matches,
			// setItem stays null and no cards are made.
			foreach (SimpleJSON.JSONNode setNode in setItemList) {
				if (setNode ["idx"].AsInt == nSetItemIdx) {
					setItem = setNode;
					break;
				}
			}

			if (setItem != null) {
				List<ProductItem> itemList =  getItemList (setItem, nPackageType);
				if (itemList.Count > 0) {
					int i = 0;
					foreach (ProductItem item in itemList) {
						// The first card is raised by 100 units and every later card is lowered by
						// 45, all from the prefab's own position.
						float fPosY = (i == 0) ? 100.0f : -45.0f;
						if (item.nItemType == 4) {
							GameObject objPrefab = Instantiate(Resources.Load("BP2UI/Prefabs/CharPackItem")) as GameObject;
							objPrefab.transform.parent = gameObject.transform;
							setSpriteCharacter (objPrefab, item);
							Vector3 pos = objPrefab.transform.position;
							objPrefab.transform.position = new Vector3 (pos.x, pos.y + fPosY, pos.z);
							// A null result means the character is not owned, so it gets neither
							// an arrow nor the disabled state.
							BP2NetUser.Character mycharacter = BP2NetUser.Instance.FindCharacterInInventory(item.nType);
							if (mycharacter != null)
							{
								// For example, level 9 shows the upgrade arrow, while level 10 or
								// higher disables the whole entry.
								if(mycharacter.level < 10)
								{
									objPrefab.transform.Find("BoxLevel/IconArrow").gameObject.SetActive(true);
								}
								else {
									transform.Find ("Disabled").gameObject.SetActive (true);
									isEnabled = false;
								}
							}
						}
						else {
							GameObject objPrefab = Instantiate(Resources.Load("BP2UI/Prefabs/PetPackItem")) as GameObject;
							objPrefab.transform.parent = gameObject.transform;
							setSpritePet (objPrefab, item);
							Vector3 pos = objPrefab.transform.position;
							objPrefab.transform.position = new Vector3 (pos.x, pos.y + fPosY, pos.z);
							// Only package type 1 moves the pet's name label down.
							if(nPackageType == 1)
							{
								pos = objPrefab.transform.Find("Name").position;
								objPrefab.transform.Find("Name").position = new Vector3 (pos.x, pos.y - 70.0f , pos.z);
							}
							BP2NetUser.Pet mypet = BP2NetUser.Instance.FindPetInInventory (item.nType);
							if (mypet != null) {
								// For example, shot 10 and laser 8 sum to 18, so the shot check
								// disables the entry and the laser arrow still shows. Shot 10 and
								// laser 9 sum to 19, which skips both checks and disables the
								// entry directly.
								if (mypet.shotLevel + mypet.laserLevel < 19) {
									if (mypet.shotLevel < 10) {
										objPrefab.transform.Find ("BoxShotLevel/IconArrow").gameObject.SetActive (true);
									} else {
										transform.Find ("Disabled").gameObject.SetActive (true);
										isEnabled = false;
									}
									if (mypet.laserLevel < 10) {
										objPrefab.transform.Find ("BoxLaserLevel/IconArrow").gameObject.SetActive (true);
									} else {
										transform.Find ("Disabled").gameObject.SetActive (true);
										isEnabled = false;
									}
								}
								else {
									transform.Find ("Disabled").gameObject.SetActive (true);
									isEnabled = false;
								}
							}
						}
						++i;
					}
					itemList = null;
				}
			}
        }
	}

	/// <summary>
	/// Splits the set row's comma lists and pairs them by position into ProductItem entries,
	/// reading character rows for type 4 and pet rows for every other type.
	/// </summary>
	private List<ProductItem> getItemList(SimpleJSON.JSONNode setItem, int nPackageType)
	{
		char[] sp = { ',' };
		string[] itemTypeList = ((string)setItem ["itemTypeList"]).Split (sp);
		string[] itemIdxList = ((string)setItem ["itemIdxList"]).Split (sp);
		int arrLength = itemTypeList.Length;

		List<ProductItem> itemList = new List<ProductItem> ();
		for (int i = 0; i < arrLength; ++i) {
			// Convert.ToInt32 throws on a non-numeric token. The idx list must have at least as
			// many entries as the type list, or indexing throws IndexOutOfRangeException.
			int itemType = System.Convert.ToInt32 (itemTypeList [i]);
			int itemIdx = System.Convert.ToInt32 (itemIdxList [i]);
				if (itemType == 4) {
					SimpleJSON.JSONArray chArray = BP2Net.FindCharacter (itemIdx);
					// Only the first row returned for this index is used.
					SimpleJSON.JSONNode chNode = chArray [0];
					ProductItem item = new ProductItem ();
					item.nItemType = itemType;
					item.nType = chNode ["chIdx"].AsInt;
					item.name = (string)chNode ["name" + BP2NetUser.Instance.LanguagePostfix];
					item.ename = "L_" + (string)chNode ["ename"];
					item.nItemIdx = itemIdx;
					itemList.Add (item);
				} else {
					// Integer division turns the item index into a Pets row, so itemIdx 45 gives
					// 45 / 21 = 2.
					SimpleJSON.JSONNode petNode = BP2Net.Instance.tblPet ["Pets"] [itemIdx / 21];
					bool bExisted = false;
					// For package type 0, a later entry with the same type and pet index updates
					// the earlier ProductItem instead of adding a second card. Its shot and laser
					// indices take the newer itemIdx.
					if (nPackageType == 0) {
						foreach (ProductItem petItem in itemList) {
							if (petItem.nItemType == itemType && petItem.nType == itemIdx / 21) {
								petItem.nShotIdx = itemIdx;
								petItem.nLaserIdx = itemIdx;
								bExisted = true;
								break;
							}
						}
					}
					if (!bExisted) {
						ProductItem petItem = new ProductItem ();
						petItem.nItemType = itemType;
						petItem.nType = itemIdx / 21;
						petItem.name = BP2Net.Instance.GetLangText (petNode ["idxTxtName"].AsInt);
						petItem.ename = "L_" + (string)petNode ["ename"];

						petItem.nShotIdx = itemIdx;
						petItem.nLaserIdx = itemIdx;
						itemList.Add (petItem);
					}
				}
		}
		return itemList;
	}

	/// <summary>
	/// -1 in the index fields marks a value that was never set; setSpritePet tests for it.
	/// </summary>
	public class ProductItem
	{
		public int nItemType;
		public int nType;
		public string name;
		public string ename;
		public int nItemIdx;
		public int nShotIdx;
		public int nLaserIdx;

		public ProductItem()
		{
			nItemIdx = -1;
			nShotIdx = -1;
			nLaserIdx = -1;
		}
	}

	/// <summary>
	/// Sets the name label and sprite, then picks a border and local offset for nType 0 to 9. Any
	/// other value keeps the prefab's defaults.
	/// </summary>
	public void setSpriteCharacter(GameObject objChar, ProductItem node)
	{
		UISprite sprite = objChar.transform.Find ("Image").GetComponent<UISprite> ();
		int nType = node.nType;
		objChar.transform.Find ("Name").GetComponent<UILabel> ().text = node.name;
		sprite.spriteName = node.ename;
		switch (nType) {
		case 0://CHARACTER_IDX_SIDE
			sprite.border = new Vector4 (0, 82, 0, 14);
			sprite.gameObject.transform.localPosition = new Vector3 (-16, -12, 0);
			break;
		case 1://CHARACTER_IDX_WEAPON
			sprite.border = new Vector4 (0, 86, 0, 10);
			sprite.gameObject.transform.localPosition = new Vector3 (-34, -13, 0);
			break;
		case 2://CHARACTER_IDX_AIRCRAFT
			sprite.border = new Vector4 (0, 70, 0, 25);
			sprite.gameObject.transform.localPosition = new Vector3 (0, -7, 0);
			break;
		case 3://CHARACTER_IDX_EAGLE
			sprite.border = new Vector4 (0, 108, 0, 0);
			sprite.gameObject.transform.localPosition = new Vector3 (-11, -22, 0);
			break;
		case 4://CHARACTER_IDX_SPARROW
			sprite.border = new Vector4 (14, 70, 70, 25);
			sprite.gameObject.transform.localPosition = new Vector3 (8, -7, 0);
			break;
		case 5://CHARACTER_IDX_OWL
			sprite.border = new Vector4 (0, 100, 0, 0);
			sprite.gameObject.transform.localPosition = new Vector3 (-14, -19, 0);
			break;
		case 6://CHARACTER_IDX_SAW
			sprite.border = new Vector4 (55, 92, 0, 6);
			sprite.gameObject.transform.localPosition = new Vector3 (-14, -15, 0);
			break;
		case 7://CHARACTER_IDX_SHARK
			sprite.border = new Vector4 (120, 98, 0, 0);
			sprite.gameObject.transform.localPosition = new Vector3 (-36, -18, 0);
			break;
		case 8://CHARACTER_IDX_DRONE
			sprite.border = new Vector4 (0, 82, 0, 0);
			sprite.gameObject.transform.localPosition = new Vector3 (-41, -12, 0);
			break;
		case 9://CHARACTER_IDX_WILDBOAR
			sprite.border = new Vector4 (0, 94, 0, 0);
			sprite.gameObject.transform.localPosition = new Vector3 (-29, -17, 0);
			break;
		}
	}

	/// <summary>
	/// Works like setSpriteCharacter for pet types 0 to 11. It then hides a level box when only one
	/// of the shot or laser indices is set.
	/// </summary>
	public void setSpritePet(GameObject objPet, ProductItem node)
	{
		UISprite sprite = objPet.transform.Find ("Image").GetComponent<UISprite> ();
		int nType = node.nType;
		objPet.transform.Find ("Name").GetComponent<UILabel> ().text = node.name;
		sprite.spriteName = node.ename;
		switch (nType) {
		case 0://PET_IDX_GREENBUG
			sprite.border = new Vector4 (0, 20, 0, 72);
			sprite.gameObject.transform.localPosition = new Vector3 (-44, 13, 0);
			break;
		case 1://PET_IDX_REDBUG
			sprite.border = new Vector4 (0, 20, 0, 72);
			sprite.gameObject.transform.localPosition = new Vector3 (-35, 13, 0);
			break;
		case 2://PET_IDX_BUG
			sprite.border = new Vector4 (0, 42, 0, 34);
			sprite.gameObject.transform.localPosition = new Vector3 (-11, 0, 0);
			break;
		case 3://PET_IDX_FROG
			sprite.border = new Vector4 (69, 0, 0, 24);
			sprite.gameObject.transform.localPosition = new Vector3 (-47, 5, 0);
			break;
		case 4://PET_IDX_BANANAFROG
			sprite.border = new Vector4 (0, 42, 0, 34);
			sprite.gameObject.transform.localPosition = new Vector3 (-11, 0, 0);
			break;
		case 5://PET_IDX_RAINBOWFROG
			sprite.border = new Vector4 (69, 0, 0, 18);
			sprite.gameObject.transform.localPosition = new Vector3 (-47, 5, 0);
			break;
		case 6://PET_IDX_OTTER
			sprite.border = new Vector4 (0, 42, 0, 34);
			sprite.gameObject.transform.localPosition = new Vector3 (-11, 0, 0);
			break;
		case 7://PET_IDX_CAPYBARA
			sprite.border = new Vector4 (69, 0, 0, 18);
			sprite.gameObject.transform.localPosition = new Vector3 (-47, 5, 0);
			break;
		case 8://PET_IDX_ELEPHANT
			sprite.border = new Vector4 (0, 38, 0, 56);
			sprite.gameObject.transform.localPosition = new Vector3 (-35, 6, 0);
			break;
		case 9://PET_IDX_ELEPHANT2
			sprite.border = new Vector4 (54, 0, 0, 26);
			sprite.gameObject.transform.localPosition = new Vector3 (-40, 9, 0);
			break;
		case 10://PET_IDX_MOLE
			sprite.border = new Vector4 (0, 40, 0, 40);
			sprite.gameObject.transform.localPosition = new Vector3 (-20, 0, 0);
			break;
		case 11://PET_IDX_MOLE2
			sprite.border = new Vector4 (24, 0, 0, 0);
			sprite.gameObject.transform.localPosition = new Vector3 (-29, 3, 0);
			break;
		}

		// If exactly one index is -1, that box is hidden and the other is moved to y 0. Entries
		// from getItemList set both, so for them neither branch runs.
		if (node.nShotIdx == -1 || node.nLaserIdx == -1) {
			if (node.nShotIdx == -1 && node.nLaserIdx != -1) {
				objPet.transform.Find ("BoxShotLevel").gameObject.SetActive (false);
				Vector3 pos = objPet.transform.Find ("BoxLaserLevel").position;
				objPet.transform.Find ("BoxLaserLevel").position = new Vector3 (pos.x, 0 , pos.z);
			}

			if (node.nShotIdx != -1 && node.nLaserIdx == -1) {
				objPet.transform.Find ("BoxLaserLevel").gameObject.SetActive (false);
				Vector3 pos = objPet.transform.Find ("BoxShotLevel").position;
				objPet.transform.Find ("BoxShotLevel").position = new Vector3 (pos.x, 0 , pos.z);
			}
		}
	}
}
