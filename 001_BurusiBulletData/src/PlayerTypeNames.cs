// The pet attacks pick player 1's helper object by comparing CFighter.m_PlayerType with player 1's
// value, spelled a different way in each attack file; each spelling below names that value.
public static class EPlayerType { public const CFighter.PLAYER_TYPE EPLAYER_TYPE_LEFT = CFighter.PLAYER_TYPE.USER; }
public static class CLogic { public const CFighter.PLAYER_TYPE PLAYER_ALLY = CFighter.PLAYER_TYPE.USER; }
public static class FIGHTER_PLAYER_TYPE { public const CFighter.PLAYER_TYPE PLAYER_1 = CFighter.PLAYER_TYPE.USER; }
public static class CFighterData
{
	public static class PLAYER_TYPE { public const CFighter.PLAYER_TYPE PLAYER_1 = CFighter.PLAYER_TYPE.USER; }
}
