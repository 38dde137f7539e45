// Size indexes of the Hirow prefab-path tables (HirowBulletData.CBulletPrefabsPath), in table order.
namespace HirowBulletData
{
	public enum HIROW_SHOT_A { SS, S, M, L }
	public enum HIROW_SHOT_A_FIRE_EFFECT { SS, S, M, L }
	public enum HIROW_SHOT_A_COLLISION_EFFECT { S, M, L }
	public enum HIROW_SHOT_B { S, M, L }
	public enum HIROW_SHOT_B_FIRE_EFFECT { S, M, L }
	public enum HIROW_SHOT_B_COLLISION_EFFECT { S, M, L }
	public enum HIROW_SHOT_D { S, M, L }
	public enum HIROW_SHOT_D_FIRE_EFFECT { S, M, L }
	public enum HIROW_SHOT_D_COLLISION_EFFECT { S, M, L }
	public enum HIROW_LASER_A { S, M, L }
	public enum HIROW_LASER_A_FIRE_EFFECT { S, M, L }
	public enum HIROW_LASER_A_COLLISION_EFFECT { S, M, L }
	public enum HIROW_LASER_B { S, M, L }
	public enum HIROW_LASER_B_FIRE_EFFECT { S, M, L }
	public enum HIROW_LASER_B_COLLISION_EFFECT { S, M, L }
	public enum HIROW_LASER_C { S, M, L }
	public enum HIROW_LASER_C_FIRE_EFFECT { S, M, L }
	public enum HIROW_LASER_C_COLLISION_EFFECT { S, M, L }
	// A: straight fixed beam, B: angled beam, C: homing beam.
	public enum HIROW_LASER_STYLE { A, B, C }
}
