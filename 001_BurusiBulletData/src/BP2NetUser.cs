/*
 * Holds the player's whole state and keeps it in one encrypted file. Init either loads the file or
 * builds a new player. SaveGameData turns the object into JSON through reflection and encrypts it.
 * LoadGameData first resets every saved field to a new object's defaults, then fills in the fields
 * found in the file. The set of saved fields is the public instance fields without
 * [NonSerialized]; private, static and const members and properties are not saved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using SimpleJSON;
using SolteZo;

/// <summary>
/// The player's state: identity, settings, currencies, inventories and flags. It is kept in
/// savegame.dat as one line of JSON encrypted with CAES256; every public field not marked
/// [NonSerialized] is saved, so a field added here is saved too.
/// </summary>
public class BP2NetUser
{
	// names come from the tables in the current language
	public class Character
	{
		public int type; public int inventoryIdx; public int level;
		public string name { get { return BP2Net.Instance.GetLangText(Row["idxTxtName"].AsInt); } }
		public string ename { get { return Row["ename"]; } }
		JSONNode Row { get { return BP2Net.Instance.tblCharacter["Characters"][type]; } }
	}
	public class Pet
	{
		public int type; public int inventoryIdx; public int level; public int shotLevel; public int laserLevel;
		/// <summary>
		/// Four spirit slots; -1 is empty, and ChangeSpiritSlot treats any value of 0 or more as a
		/// spirit type.
		/// </summary>
		public int[] spiritSlot = new int[] { -1, -1, -1, -1 };
		public string name { get { return BP2Net.Instance.GetLangText(BP2Net.Instance.tblPet["Pets"][type]["idxTxtName"].AsInt); } }
		public string ename { get { return BP2Net.Instance.tblPet["Pets"][type]["ename"]; } }
	}
	public class MiniPet
	{
		/// <summary>
		/// idx is the mini-pet's lasting id from AddNewMiniPet, not its position in the list;
		/// currentMiniPet and FindMiniPetInInventory use it.
		/// </summary>
		public int idx; public int type; public int level; public int point;
		public string name { get { return BP2Net.Instance.GetLangText(Row["idxTxtName"].AsInt); } }
		public string ename { get { return Row["ename"]; } }
		public string missileTypeSpriteName { get { return Row["missileType"]; } }
		JSONNode Row { get { return BP2Net.Instance.tblMiniPet["MiniPets"][type]; } }
	}
	/// <summary>A spirit is taken from a pet: its type is the pet's.</summary>
	public class Spirit
	{
		public int type; public int level; public int inventoryIdx;
		public string name { get { return BP2Net.Instance.GetLangText(BP2Net.Instance.tblPet["Pets"][type]["idxTxtName"].AsInt); } }
	}
	public class Item { public int type; public int amount; public bool isActive; }
	public class ProductInfo { public string ProductCost; public string ProductCurrencyCode; }

	const string SAVE_FILE = "savegame.dat";
	public const int MAX_LARVA = 6;

	static BP2NetUser _instance;
	/// <summary>
	/// The instance is made lazily on first use; Init still has to be called to load or create the
	/// save.
	/// </summary>
	public static BP2NetUser Instance { get { if (_instance == null) _instance = new BP2NetUser(); return _instance; } }

	// identity
	public ulong userIdx;
	/// <summary>
	/// getOtherUserData answers only when the asked member number equals this string.
	/// </summary>
	public string userIdxString = string.Empty;
	public int uid_Server = int.MaxValue;
	public string strUID_Client;
	public string nickName;
	public string strCountryCode;
	public int numCountryCode;
	public string Language;
	/// <summary>
	/// The column name read from text rows; LoadGameData and loadLanguage rebuild it from Language,
	/// so the saved value is overwritten.
	/// </summary>
	public string LanguagePostfix = "EN";
	public string multiPlayKey = string.Empty;

	// settings
	public float volumeBgm = 1f;
	public float volumeEffect = 1f;
	public bool isVibrate = true;
	public int btnLayoutType;

	// currencies and records
	public int gold;
	public int jewel;
	public int larva;
	public int goldKey;
	public int silverKey;
	public int specialMatchTicket;
	public int level = 1;
	public int exp;
	public int currentBestScore;
	public int lastBestScore;
	public int successiveMaxRound;
	public int win;
	public int lose;
	public int countPlay;
	public int countBilling;
	public int countAttendance;
	public int iapBuyJewel;
	public int isLevelAfterSinglePlay;
	/// <summary>
	/// PlayEnd stops giving mini-pets once the inventory count reaches this.
	/// </summary>
	public int cntMaxInvenMPet = 20;
	public int groupForGroupRanking;
	public int prevWeekGroupForGroupRanking;
	public bool changedWeek;
	public DateTime timeAttendance;
	public DateTime nextLocalLarvaDateTime;
	/// <summary>
	/// These sizes are only defaults: loading builds each array at the saved length.
	/// </summary>
	public int[] medals = new int[3];
	public int[] specialMatchMedals = new int[3];
	public int[] specialMatchHigherRanks = new int[3];

	// loadout and inventories
	public int currentCharacter;
	public int currentPet;
	/// <summary>
	/// One entry per mini-pet slot holding a mini-pet idx, with int.MaxValue for an empty slot.
	/// </summary>
	public List<int> currentMiniPet = new List<int>();
	public List<int> currentItem = new List<int>();
	/// <summary>
	/// UnlockMiniPetSlot opens the first false entry; a new player has entry 0 open.
	/// </summary>
	public bool[] minipetslotunlock = new bool[4];
	public List<int> capsules = new List<int>();
	public List<Character> characterInventory = new List<Character>();
	public List<Pet> petInventory = new List<Pet>();
	public List<MiniPet> miniPetInventory = new List<MiniPet>();
	public List<Spirit> spiritInventory = new List<Spirit>();
	public List<Item> itemInventory = new List<Item>();
	public List<int> hiddenNotices = new List<int>();
	public DateTime timeHiddenNotices;

	// flags
	public bool bFlagDisplayAgreement;
	public bool bFlagDisplayPrivate;
	public bool bFlagDisplayCoupon = true;
	public bool bFlagDisplayRewardCoupon = true;
	public string strRetCoupon = string.Empty;
	public bool bFlagRewardAttendance;
	public bool bFlagRewardBoast;
	public bool bFlagTutoMainMenu;
	public bool bFlagTutoGameMode;
	public bool bFlagOpenManiac;
	public bool bFlagOpenGod;
	public bool bFlagReview;
	public bool bFlagCheckInventoryMPet;
	public bool bFlagAutoLoginGoogle;

	// not saved
	[NonSerialized] public Texture profileImage;
	GoogleAnalyticsV4 _gaV4;
	public GoogleAnalyticsV4 GAv4
	{
		get
		{
			// A Unity object that has been destroyed also tests false, so a destroyed analytics
			// object is rebuilt.
			if (!_gaV4)
			{
				_gaV4 = new GameObject("GAv4").AddComponent<GoogleAnalyticsV4>();
				UnityEngine.Object.DontDestroyOnLoad(_gaV4.gameObject);
			}
			return _gaV4;
		}
	}
	/// <summary>
	/// Reset also skips this dictionary, so products survive a load or a new game.
	/// </summary>
	[NonSerialized] public Dictionary<string, ProductInfo> productDictionary = new Dictionary<string, ProductInfo>();

	/// <summary>Loads savegame.dat, or starts a new player when there is none.</summary>
	public void Init()
	{
		if (CFileManager.existFile(SAVE_FILE))
			LoadGameData();
		else
			CreateInitGameData();
	}

	/// <summary>A new player: the first character and pet, the boost items, full larva, and a new client id.</summary>
	public void CreateInitGameData()
	{
		// Reset would overwrite Language with a new object's null, so it is kept across it.
		string language = Language;
		Reset();
		Language = language;
		// "N" formats the GUID as 32 hex digits with no hyphens.
		strUID_Client = Guid.NewGuid().ToString("N");
		gold = 1000;
		jewel = 10;
		larva = MAX_LARVA;
		characterInventory.Add(new Character { type = 0, inventoryIdx = 0, level = 1 });
		petInventory.Add(new Pet { type = 0, inventoryIdx = 0, level = 1, shotLevel = 1, laserLevel = 1 });
		// Item types 1 to 4 go to positions 0 to 3, which ChangeItemSlot relies on when it reads
		// itemInventory[type - 1].
		for (int i = 1; i <= 4; ++i)
			itemInventory.Add(new Item { type = i, amount = 1 });
		// One empty entry per slot flag, four in all.
		for (int i = 0; i < minipetslotunlock.Length; ++i)
			currentMiniPet.Add(int.MaxValue);
		minipetslotunlock[0] = true;
		SaveGameData();
	}

	public void SaveGameData()
	{
		// The whole object goes to JSON, then to a string, then through CAES256, then to the file.
		CFileManager.writeStringToFile(CAES256.enc(ToJson(this).ToString()), SAVE_FILE);
	}

	public void LoadGameData()
	{
		string line = CFileManager.readStringFromFile(SAVE_FILE);
		// An empty or missing file leaves the current state as it is.
		if (string.IsNullOrEmpty(line))
			return;
		// Reset comes first, so a field absent from the file gets its default and not the value
		// from an earlier load.
		Reset();
		FromJson(this, JSON.Parse(CAES256.dec(line)));
		if (!string.IsNullOrEmpty(Language))
			LanguagePostfix = Language.ToUpper();
	}

	// settings live in the same file
	/// <summary>The volumes and vibration were read with the rest of the save by Init, which the intro calls just before.</summary>
	public void loadVolume() { }
	public void saveVolume() { SaveGameData(); }
	public void saveVibrate() { SaveGameData(); }
	public void saveLanguage() { LanguagePostfix = Language.ToUpper(); SaveGameData(); }
	/// <summary>The language was read with the rest of the save by Init.</summary>
	public void loadLanguage()
	{
		if (!string.IsNullOrEmpty(Language)) LanguagePostfix = Language.ToUpper();
	}

	/// <summary>The saved country (read with the rest of the save by Init), else the device's region.</summary>
	public void loadCountry()
	{
		if (string.IsNullOrEmpty(strCountryCode))
		{
			string region = RegionInfo.CurrentRegion.TwoLetterISORegionName;
			// "IV" is the invariant culture's region code; it and any code not two letters long
			// become "US".
			strCountryCode = region.Length == 2 && region != "IV" ? region : "US";
		}
	}

	/// <summary>Fonts are art and not here; the language only picks which one.</summary>
	public void setfont(string language)
	{
		Debug.Log("[font] " + language);
	}

	// lookups
	public Character FindCharacterInInventory(int type) { return characterInventory.Find(c => c.type == type); }
	public Pet FindPetInInventory(int type) { return petInventory.Find(p => p.type == type); }
	public MiniPet FindMiniPetInInventory(int idx) { return miniPetInventory.Find(m => m.idx == idx); }
	public Pet currentPetInfo() { return FindPetInInventory(currentPet); }

	public void AddNewMiniPet(int type)
	{
		// The new idx is one past the largest in use, starting at 1: ids 1 and 3 give 4, an empty
		// inventory gives 1.
		int idx = 1;
		foreach (MiniPet m in miniPetInventory)
			idx = Math.Max(idx, m.idx + 1);
		miniPetInventory.Add(new MiniPet { idx = idx, type = type, level = 1, point = 0 });
	}

	public int getTotalPlayCount() { return countPlay; }
	public int getTotalBillingCount() { return countBilling; }

	// notices hidden "for today"
	public bool showNotice(int idx) { return !hiddenNotices.Contains(idx); }
	public void hideNotice(int idx)
	{
		hiddenNotices.Add(idx);
		timeHiddenNotices = DateTime.Now;
		SaveGameData();
	}
	public void removeOldNotice()
	{
		// Hidden notices stay hidden until the date changes; the default timestamp is
		// DateTime.MinValue, so the first call clears them.
		if (timeHiddenNotices.Date == DateTime.Now.Date) return;
		hiddenNotices.Clear();
		SaveGameData();
	}

	// ads: no ad network here, so they are printed
	public void LoadAD() { Debug.Log("[ad] load interstitial"); }
	public void ShowAD() { Debug.Log("[ad] show interstitial"); }

	void Reset()
	{
		// A new instance supplies every field initializer's value, and its fresh lists and arrays
		// become this object's own.
		BP2NetUser fresh = new BP2NetUser();
		foreach (FieldInfo f in Fields(typeof(BP2NetUser)))
			f.SetValue(this, f.GetValue(fresh));
	}

	static IEnumerable<FieldInfo> Fields(Type t)
	{
		foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (!f.IsNotSerialized) yield return f;
	}

	static JSONNode ToJson(object o)
	{
		if (o is DateTime) return new JSONData(((DateTime)o).Ticks.ToString(CultureInfo.InvariantCulture));
		// Numbers and bools are written with the invariant culture, so a float is read back the
		// same on any device.
		if (o is string || o.GetType().IsPrimitive) return new JSONData(Convert.ToString(o, CultureInfo.InvariantCulture));
		// Both arrays and List<T> take this path and become JSON arrays.
		if (o is IList)
		{
			JSONArray a = new JSONArray();
			foreach (object e in (IList)o) a.Add(ToJson(e));
			return a;
		}
		JSONClass c = new JSONClass();
		foreach (FieldInfo f in Fields(o.GetType()))
			if (f.GetValue(o) != null) c.Add(f.Name, ToJson(f.GetValue(o)));
		return c;
	}

	static void FromJson(object o, JSONNode n)
	{
		foreach (FieldInfo f in Fields(o.GetType()))
			if (n[f.Name] != null)
				f.SetValue(o, Value(f.FieldType, n[f.Name]));
	}

	static object Value(Type t, JSONNode n)
	{
		if (t == typeof(string)) return (string)n;
		if (t == typeof(DateTime)) return new DateTime(long.Parse(n, CultureInfo.InvariantCulture));
		if (t.IsPrimitive) return Convert.ChangeType((string)n, t, CultureInfo.InvariantCulture);
		if (t.IsArray)
		{
			// The array is built at the saved element count.
			Array a = Array.CreateInstance(t.GetElementType(), n.Count);
			for (int i = 0; i < n.Count; ++i) a.SetValue(Value(t.GetElementType(), n[i]), i);
			return a;
		}
		// Lists and the nested classes are built through their parameterless constructors.
		object o = Activator.CreateInstance(t);
		if (o is IList)
		{
			// A generic list's element type comes from its first type argument, such as Character
			// for List<Character>.
			Type e = t.GetGenericArguments()[0];
			for (int i = 0; i < n.Count; ++i) ((IList)o).Add(Value(e, n[i]));
			return o;
		}
		// Any other class, such as Character or Pet, is filled field by field with the same rules.
		FromJson(o, n);
		return o;
	}
}
