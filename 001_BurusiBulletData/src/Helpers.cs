/// <summary>Character indexes (tblCharacter order) of the characters whose skills need their own data.</summary>
public static class Helpers
{
	public enum CHARACTER_INDEX
	{
		BIRD = 0,
		DOPO = 8,
		PLUTON = 9,
		MARIANDEMEUT = 12,
		BEAR = 13,
	}
}
