// Size indexes of the Kiniro prefab-path tables (KiniroBulletData.CBulletPrefabsPath), in table order.
namespace KiniroBulletData
{
	public enum KINIRO_SHOT_A { SS, S, M, L }
	public enum KINIRO_SHOT_B { SS, S, M, L }
	public enum KINIRO_SHOT_FIRE_EFFECT { S, M, L }
	// The collision tables run parallel to the four shot sizes (their last two entries are both large).
	public enum KINIRO_SHOT_A_COLLISION_EFFECT { SS, S, M, L }
	public enum KINIRO_SHOT_B_COLLISION_EFFECT { SS, S, M, L }
	public enum KINIRO_LASER { SS, S, M, L }
	public enum KINIRO_LASER_FIRE_EFFECT { S, M, L }
	public enum KINIRO_LASER_COLLISION_EFFECT { S, M, L }
}
