// The pet attacks pick player 1's helper object by comparing CFighter.m_PlayerType with player 1's
// value, spelled through a different type name in each attack file; each name leads to CFighter.PLAYER_TYPE.
global using EPlayerType = CFighter.PLAYER_TYPE;
global using CLogic = CFighter.PLAYER_TYPE;
global using FIGHTER_PLAYER_TYPE = CFighter.PLAYER_TYPE;
global using CFighterData = CFighter;
