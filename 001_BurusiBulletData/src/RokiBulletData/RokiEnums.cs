// Size indexes of the Roki prefab-path tables (RokiBulletData.CBulletPrefabsPath), in table order.
namespace RokiBulletData
{
	public enum ROKI_SHOT { S, M, L }
	public enum ROKI_SHOT_FIRE_EFFECT { S, M, L }
	public enum ROKI_SHOT_COLLISION_EFFECT { S, M, L }
	public enum ROKI_LASER { S, M, L }
	public enum ROKI_LASER_FIRE_EFFECT { S, M, L }
	public enum ROKI_LASER_COLLISION_EFFECT { S, M, L }
}
