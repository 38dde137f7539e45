using UnityEngine;

/// <summary>
/// A player's panel of the in-game HUD: score, bombs, the skill gauge and skill marks, and the
/// colours of the amber score numbers (shot and laser).
/// </summary>
public class CGameUIPlayerData : MonoBehaviour
{
	public CGameUIScore m_Score;
	public tk2dTextMesh m_BombCount;
	public Transform m_SkillGauge;
	public CGameUISkill m_Skill;
	public Color[] m_AmberColor = { new Color(1f, 0.85f, 0.2f, 1f), new Color(0.3f, 0.8f, 1f, 1f) };

	/// <summary>Set while the pet's damage-up skill runs; m_nDamagePer is its percent.</summary>
	public bool m_bSkill;
	public int m_nDamagePer;

	private CPlayerData m_PlayerData;

	public void Set(CPlayerData playerData)
	{
		m_PlayerData = playerData;
		m_Score.SetScore((int)m_PlayerData.m_nScore);
		SetBomb(m_PlayerData.m_nBombCount);
		SetSkillGauge(0f);
	}

	public void AddScore(int nScore)
	{
		m_PlayerData.m_nScore += (ulong)nScore;
		m_Score.SetScore((int)m_PlayerData.m_nScore);
	}

	public void SetBomb(int nBombCount)
	{
		m_BombCount.text = nBombCount.ToString();
		m_BombCount.Commit();
	}

	/// <summary>fRate 0 to 1 fills the gauge from empty to full.</summary>
	public void SetSkillGauge(float fRate)
	{
		Vector3 scale = m_SkillGauge.localScale;
		scale.x = Mathf.Clamp01(fRate);
		m_SkillGauge.localScale = scale;
	}
}
