/// <summary>
/// Data of one play, kept across scenes: what player 1 brings into the stage (character, pet,
/// mini-pets, items) and earns there (score, ambers), the stage order and the play options.
/// </summary>
public class CGameData : Singleton<CGameData>
{
	public enum SEQUENCE_RULE
	{
		SEQUENCIALY,
	}

	/// <summary>Player 1's value of CFighter.PLAYER_TYPE, under the name some callers use.</summary>
	public static class ePlayerType { public const CFighter.PLAYER_TYPE PLAYER_1 = CFighter.PLAYER_TYPE.USER; }

	public const int STAGE_COUNT = 5;

	public CPlayerData m_1P = new CPlayerData();

	public bool m_bDevelopmentMode;
	public bool m_bTutorialMode;
	public bool m_bDataSetup;

	/// <summary>Lives added to the fighter's one life.</summary>
	public int m_nAddHPValue;
	public int m_nButtonLayoutType;

	/// <summary>The stage being played (1 to STAGE_COUNT) and the order the stages come in.</summary>
	public int m_nStage = 1;
	public int[] m_nStageSequence;

	/// <summary>
	/// Amber value and score per amber kind: small sky, big sky, small ground, big ground.
	/// </summary>
	public uint[] m_nAmberValue = { 10, 30, 10, 30 };
	public ulong[] m_nAmberScoreValue = { 100, 300, 100, 300 };

	public void initStage(SEQUENCE_RULE rule)
	{
		m_nStageSequence = new int[STAGE_COUNT];
		for (int i = 0; i < STAGE_COUNT; i++)
			m_nStageSequence[i] = i + 1;
		m_nStage = m_nStageSequence[0];
	}
}
