// Indexes of the Hicon prefab-path tables (HiconBulletData.CBulletPrefabsPath), in table order.
namespace HiconBulletData
{
	public enum HICON_SHOT { LV1, LV2, LV3, LV4, LV5, LV6, LV7, LV8, LV9, LV10 }
	public enum HICON_SHOT_FIRE_EFFECT { LV1, LV2, LV3, LV4, LV5, LV6, LV7, LV8, LV9, LV10 }
	public enum HICON_SHOT_COLLISION_EFFECT { S, M, L, LL }
}
