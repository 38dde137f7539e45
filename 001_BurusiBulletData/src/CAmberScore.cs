/*
 * Floating score popup for a collected amber. Set prepares a 30-step count-up and an up-left
 * drift. Each frame Update advances the count and moves the text with an easing speed. When the
 * count reaches its target, the text fades toward a fighter UI colour and to transparent, then
 * returns to the pool.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class CAmberScore : CObject 
{
	public CObjectPool m_Pool;
	public tk2dTextMesh m_Text;
	private ulong m_nFrom = 0;
	private Color m_Color = new Color(1, 1, 1, 1);
	private float m_fValue = 0;
	private float m_fAddValue = 0;
	private ulong m_nTo = 0;
	private Vector3 m_vecDest;
	private float m_fSpeedAlpha = 1.8f;
	private int nAmberType = 0;

	public void Set(ulong nFrom, ulong nTo, Vector3 pos)
	{
		// The count starts at zero, so with nTo 900 each frame adds 30 and the final value shows
		// after 30 frames.
		m_nFrom = 0;
		m_nTo = nTo;
		m_fValue = m_nFrom;
		m_fAddValue = (float)(m_nTo - m_nFrom) / 30f;
		// (-0.7, 1) normalised is about (-0.57, 0.82).
		m_vecDest.Set(-0.7f, 1, 0);
		m_vecDest.Normalize();
	}
	
	void OnEnable ()
	{
		m_Color.r = 1;
		m_Color.g = 1;
		m_Color.b = 1;
		m_Color.a = 1;
		m_Text.color = m_Color;
		m_fSpeedAlpha = 1.5f;
	}
	
	private void Update ()
	{
		m_fValue += m_fAddValue;
		m_Text.text = ((int)m_fValue).ToString();
		// The drift speed eases from 1.5 toward 0.7, so the popup slows as it rises.
		m_fSpeedAlpha = UnityEngine.Mathf.Lerp(m_fSpeedAlpha, 0.7f, Time.deltaTime * 4f);
		m_Transform.Translate(m_vecDest * Time.deltaTime * m_fSpeedAlpha);
		
		if (m_fValue >= m_nTo)
		{
			m_Text.text = m_nTo.ToString();
			// The colour alternates with the thousands digit: 3500 gives 3 % 2 = 1.
			nAmberType = (int)(m_nTo / 1000) % 2;
			m_Color.r = Mathf.MoveTowards(m_Color.r, CGameSystem.Instance.m_Fighter1P.m_PlayerUIData.m_AmberColor[nAmberType].r, Time.deltaTime * 4);
			m_Color.g = Mathf.MoveTowards(m_Color.g, CGameSystem.Instance.m_Fighter1P.m_PlayerUIData.m_AmberColor[nAmberType].g, Time.deltaTime * 4);
			m_Color.b = Mathf.MoveTowards(m_Color.b, CGameSystem.Instance.m_Fighter1P.m_PlayerUIData.m_AmberColor[nAmberType].b, Time.deltaTime * 4);
			m_Color.a = Mathf.MoveTowards(m_Color.a, 0, Time.deltaTime * 4);
			m_Text.color = m_Color;
			if (m_Color.a < 0.005f)
			{
				m_ObjectPool.Push(this);
			}
		}
		// tk2dTextMesh rebuilds its mesh only on Commit, so text and colour changes need this
		// call.
		m_Text.Commit();
	}
}
