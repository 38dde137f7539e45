/*
 * Holds static lookup tables of asset path strings for a pet's shot and laser prefabs, each entry
 * written as PetAttack: followed by a name. The four-entry tables run ss, s, m, l and the
 * three-entry tables s, m, l, so an index selects a size.
 */
namespace KiniroBulletData
{
    public class CBulletPrefabsPath
    {
        public static string[] g_kiniro_shot_fire_effect =
        {
            "PetAttack:kiniro_shot_fire_effect_s",
            "PetAttack:kiniro_shot_fire_effect_m",
            "PetAttack:kiniro_shot_fire_effect_l"
        };

        public static string[] g_kiniro_shot_a =
        {
            "PetAttack:kiniro_shot_a_ss",
            "PetAttack:kiniro_shot_a_s",
            "PetAttack:kiniro_shot_a_m",
            "PetAttack:kiniro_shot_a_l"
        };

        public static string[] g_kiniro_shot_b =
        {
            "PetAttack:kiniro_shot_b_ss",
            "PetAttack:kiniro_shot_b_s",
            "PetAttack:kiniro_shot_b_m",
            "PetAttack:kiniro_shot_b_l"
        };

        /// <summary>
        /// This table has four entries, but the last two hold the same l path, so indices 2 and 3
        /// load the same collision effect.
        /// </summary>
        public static string[] g_kiniro_shot_a_collision_effect =
        {
            "PetAttack:kiniro_shot_a_collision_effect_s",
            "PetAttack:kiniro_shot_a_collision_effect_m",
            "PetAttack:kiniro_shot_a_collision_effect_l",
            "PetAttack:kiniro_shot_a_collision_effect_l"
        };

        public static string[] g_kiniro_shot_b_collision_effect =
        {
            "PetAttack:kiniro_shot_b_collision_effect_s",
            "PetAttack:kiniro_shot_b_collision_effect_m",
            "PetAttack:kiniro_shot_b_collision_effect_l",
            "PetAttack:kiniro_shot_b_collision_effect_l"
        };

        public static string[] g_kiniro_laser_fire_effect =
        {
            "PetAttack:kiniro_laser_fire_effect_s",
            "PetAttack:kiniro_laser_fire_effect_m",
            "PetAttack:kiniro_laser_fire_effect_l"
        };

        public static string[] g_kiniro_laser =
        {
            "PetAttack:kiniro_laser_ss",
            "PetAttack:kiniro_laser_s",
            "PetAttack:kiniro_laser_m",
            "PetAttack:kiniro_laser_l"
        };

        /// <summary>
        /// Unlike the shot collision tables, this one stops at three entries, so only indices 0 to
        /// 2 are valid.
        /// </summary>
        public static string[] g_kiniro_laser_collision_effect =
        {
            "PetAttack:kiniro_laser_collision_effect_s",
            "PetAttack:kiniro_laser_collision_effect_m",
            "PetAttack:kiniro_laser_collision_effect_l"
        };
    }
}
