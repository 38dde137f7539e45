/*
 * CLevi is a pooled effect sprite. Set chooses a clip, frame, colour, scale and optional rotation,
 * then starts Alpha. Alpha fades the sprite by 0.05 every 0.05 s and returns it to its pool once
 * alpha drops below zero. CLeviData holds a front link plus current and previous positions.
 */
using UnityEngine;
using System.Collections;

public class CLeviData
{
	public CLeviData m_Front;
	public Vector3 m_CurrentPos;
	public Vector3 m_BeforePos;
}
public class CLevi : CObject 
{
	tk2dSpriteAnimator m_Animator;
	/// <summary>
	/// Indexed by nType in Set.
	/// </summary>
	public string[] g_LeviClip = 
	{
		"levi_ef3_P", "levi_M", "mu_levi_s", "mu_levi_m", "mu_levi_l", "D_levi_s"
	};
	private Color m_Color = new Color();
	public CLeviData m_Data = new CLeviData();

	private void OnEnable ()
	{
		if (m_Animator == null)
		{
			m_Animator = GetComponentInChildren<tk2dSpriteAnimator>();
		}
		
		m_Animator.Stop();
	}

	private IEnumerator Alpha()
	{
		float fTime = 0.05f;
		while (true)
		{
			// Starting from alpha 1, alpha drops below zero after about 21 ticks, roughly one
			// second.
			m_Color.a -= fTime;
			m_Animator.Sprite.color = m_Color;
			if (m_Color.a < 0)
			{
				m_ObjectPool.Push(this);
			}
			yield return new WaitForSeconds(fTime);
		}
	}
	
	public void Set(int nType, int frame, int zOrder, float r, float g, float b, float a, float scale, bool bRot)
	{
		m_Color.r = r;
		m_Color.g = g;
		m_Color.b = b;
		m_Color.a = a;
		m_Animator.Sprite.SortingOrder = zOrder;
		m_Animator.Sprite.color = m_Color;
		// The frame wraps into the 0–15 range.
		m_Animator.SetFrame(frame % 16);
		m_Animator.Sprite.scale = new Vector3(scale, scale, 1f);
		if (bRot)
		{
			// A random index into the Euler rotation table.
			m_Animator.transform.rotation = CUtil.m_EulerTable[(360 - Random.Range(0, 360)) % 360 % CUtil.m_EulerTable.Length];
		}
		
		m_Animator.Play(g_LeviClip[nType]);
		
		StartCoroutine(Alpha());
	}
}
