using UnityEngine;

/// <summary>
/// The stage ground (minimal declaration from the game core, for the enemies and stages work to
/// complete): the round being played, the stage-clear sign, and the step to the next round.
/// </summary>
public class CGround : MonoBehaviour
{
	public int m_nRound;
	public GameObject m_StageClear;

	public void Next(bool bDirect)
	{
		m_nRound++;
	}
}
