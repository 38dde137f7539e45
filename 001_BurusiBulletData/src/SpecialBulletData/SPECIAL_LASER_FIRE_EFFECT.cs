namespace SpecialBulletData
{
	/// <summary>The special laser kinds (type 1 and type 2, levels 1 to 4), in the order of CBulletPrefabsPath's tables.</summary>
	public enum SPECIAL_LASER_FIRE_EFFECT
	{
		SPECIAL_TYPE_1_01 = 0,
		SPECIAL_TYPE_1_02,
		SPECIAL_TYPE_1_03,
		SPECIAL_TYPE_1_04,
		SPECIAL_TYPE_2_01,
		SPECIAL_TYPE_2_02,
		SPECIAL_TYPE_2_03,
		SPECIAL_TYPE_2_04,
	}
}
