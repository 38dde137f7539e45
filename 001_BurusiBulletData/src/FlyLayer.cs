/// <summary>Sorting layers of the flying particles, by layer number.</summary>
public static class FlyLayer
{
	public static string[] g_strFlyLeviLayer = { "Default", "Explosion", "Bullet", "Player" };
}
