using UnityEngine;

/// <summary>The skill mark of a HUD panel: the wait effect shows the skill is ready, the run effect that it runs.</summary>
public class CGameUISkill : MonoBehaviour
{
	public GameObject m_SkillWaitEffect;
	public GameObject m_SkillRunEffect;

	public void EnableSkill(bool bEnable)
	{
		m_SkillRunEffect.SetActive(bEnable);
	}
}
