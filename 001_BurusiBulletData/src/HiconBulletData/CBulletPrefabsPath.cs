/*
 * Holds asset bundle keys for Hicon mini pet prefabs, written as bundle name and asset name. There
 * are ten fire-effect keys and ten shot keys numbered 01-10, and four collision-effect keys with
 * size suffixes. Callers index these arrays by integer, so any index outside an array's length
 * throws.
 */
using UnityEngine;

namespace HiconBulletData
{
	public class CBulletPrefabsPath
	{
		public static string[] g_hicon_shot_fire_effect = new string[]
		{
			"MiniPetAttack:hicon_shot_fire_effect_01",
			"MiniPetAttack:hicon_shot_fire_effect_02",
			"MiniPetAttack:hicon_shot_fire_effect_03",
			"MiniPetAttack:hicon_shot_fire_effect_04",
			"MiniPetAttack:hicon_shot_fire_effect_05",
			"MiniPetAttack:hicon_shot_fire_effect_06",
			"MiniPetAttack:hicon_shot_fire_effect_07",
			"MiniPetAttack:hicon_shot_fire_effect_08",
			"MiniPetAttack:hicon_shot_fire_effect_09",
			"MiniPetAttack:hicon_shot_fire_effect_10"
		};

		/// <summary>
		/// There are four entries, one for each size suffix: s, m, l and ll.
		/// </summary>
		public static string[] g_hicon_shot_collision_effect = new string[]
		{
			"MiniPetAttack:hicon_shot_collision_effect_s",
			"MiniPetAttack:hicon_shot_collision_effect_m",
			"MiniPetAttack:hicon_shot_collision_effect_l",
			"MiniPetAttack:hicon_shot_collision_effect_ll"
		};

		public static string[] g_hicon_shot = new string[]
		{
			"MiniPetAttack:hicon_shot_01",
			"MiniPetAttack:hicon_shot_02",
			"MiniPetAttack:hicon_shot_03",
			"MiniPetAttack:hicon_shot_04",
			"MiniPetAttack:hicon_shot_05",
			"MiniPetAttack:hicon_shot_06",
			"MiniPetAttack:hicon_shot_07",
			"MiniPetAttack:hicon_shot_08",
			"MiniPetAttack:hicon_shot_09",
			"MiniPetAttack:hicon_shot_10"
		};
	}
}
