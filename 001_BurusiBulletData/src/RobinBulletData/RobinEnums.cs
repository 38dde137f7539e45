// Indexes of the Robin prefab-path tables (RobinBulletData.CBulletPrefabsPath), in table order.
namespace RobinBulletData
{
	public enum ROBIN_SHOT { LV1, LV2, LV3, LV4, LV5, LV6, LV7, LV8, LV9, LV10 }
	public enum ROBIN_SHOT_FIRE_EFFECT { LV1, LV2, LV3, LV4, LV5, LV6, LV7, LV8, LV9, LV10 }
	public enum ROBIN_SHOT_COLLISION_EFFECT { S, M, L, LL }
}
