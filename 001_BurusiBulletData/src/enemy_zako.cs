/// <summary>
/// The enemies and stage objects that need nothing beyond CEnemyBase: they move by their motion
/// table, shoot with their CEnemyShooter and die by their prefab settings.
/// </summary>
public class enemy_zako : CEnemyBase
{
	void Start()
	{
		InitEnemy();
	}
}
