// Indexes of the Kio prefab-path tables (KioBulletData.CBulletPrefabsPath), in table order.
namespace KioBulletData
{
	public enum KIO_LASER { LV1, LV2, LV3, LV4, LV5, LV6, LV7, LV8, LV9, LV10 }
	public enum KIO_LASER_FIRE_EFFECT { LV1, LV2, LV3, LV4, LV5, LV6, LV7, LV8, LV9, LV10 }
	public enum KIO_LASER_COLLISION_EFFECT { LV1, LV2, LV3, LV4, LV5, LV6, LV7, LV8, LV9, LV10 }
}
