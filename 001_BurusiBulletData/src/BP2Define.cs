/// <summary>
/// Item kinds the reward and buy data name by number. ItemType follows the reward numbering of the
/// tables (1 gold, 2 jewel, 3 larva, 4 character, 5 pet, 6 mini-pet, 7 spirit, 8 item, 13/14 keys).
/// </summary>
public class BP2Define
{
	public enum ItemType
	{
		GOLD = 1, JEWEL = 2, LARVA = 3, CHAR = 4, PET = 5, MPET = 6, SPIRIT = 7, ITEM = 8,
		CAPSULE = 9, DECK_SLOT = 10, MEDAL = 15, USERNAME = 16,
	}

	public enum ITEM_TYPE
	{
		ITEM_GOLD = 1, ITEM_JEWEL = 2, ITEM_AMBER = 3, ITEM_CHARACTER = 4, ITEM_PET = 5, ITEM_MINIPET = 6,
		ITEM_POINT = 7, ITEM_CODE = 8, ITEM_CHARACTERPIECE = 11, ITEM_PETPIECE = 12,
		ITEM_GOLDTOKEN2 = 13, ITEM_SILVERTOKEN2 = 14, ITEM_DRAWTIMERESH = 15, ITEM_SETTABLE = 99,
	}
}
