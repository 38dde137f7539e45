/// <summary>
/// Character indexes (tblCharacter order) of the characters whose skills need their own data: the
/// three Yuri (circle shot) and the third Reco and Palm (special laser).
/// </summary>
public static class Helpers
{
	public enum CHARACTER_INDEX
	{
		BIRD = 0,
		DOPO = 8,
		PLUTON = 9,
		MARIANDEMEUT = 6,
		BEAR = 7,
	}
}
