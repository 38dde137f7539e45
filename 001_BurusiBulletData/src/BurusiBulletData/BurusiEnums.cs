// Size indexes of the Burusi prefab-path tables (BurusiBulletData.CBulletPrefabsPath), in table order.
namespace BurusiBulletData
{
	public enum BURUSI_SHOT_A { S, M }
	public enum BURUSI_SHOT_B { S, M }
	public enum BURUSI_SHOT_FIRE_EFFECT { S, M }
	public enum BURUSI_SHOT_COLLISION_EFFECT { S, M }
	public enum BURUSI_LASER { S, M, L }
	public enum BURUSI_LASER_FIRE_EFFECT { S, M, L }
	public enum BURUSI_LASER_COLLISION_EFFECT { S, M, L }
}
