/// <summary>
/// One bullet sequence of an enemy's CEnemyShooter, set on the prefab: the pattern, its numbers
/// (laid out per pattern, see CEnemyShooter), the start delay, the gun point, the bullet's look
/// and damage, and the sequences it starts with or waits for (-1 for none).
/// </summary>
[System.Serializable]
public class CBulletSequence
{
	public enum SHOOT_PATTERN
	{
		AIM,
		NWAY,
		NWAY_2,
		NWAY_3,
		TORNADO,
		CIRCLE,
		CIRCLE_2,
		RANDOM,
		DIRECTION,
		ROTATION,
		AIM_ROTATION,
		MUCHI,
		MUCHI_WAY,
		MUCHI_ROTATION,
		MUCHI_ROTATION2,
		ROTATION_WAY,
		MUCHI_WAY2,
		TORNADO2,
	}

	public SHOOT_PATTERN m_ShootPatternIndex;
	public float[] m_fShootPatternParameter;
	public float m_fSequenceDelay;
	public int m_nPositionIndex;
	public int m_nBulletIndex;
	public int m_nBulletDamage = 1;
	public int m_nStartWithSequenceIndex = -1;
	public int m_nWaitSequenceIndex = -1;
	public CEnemyBase m_CallbackEnemy;
}
