/*
 * A pooled number sprite. OnEnable shows the sprite for the value from SetNumber at zero scale.
 * Update eases the scale toward 1 and returns the sprite to its pool after 0.8 s.
 */
using UnityEngine;

public class CPlusNum : CObject 
{
	public CObjectPool m_Pool;
	private tk2dSprite m_Sprite;
	/// <summary>
	/// m_nNum indexes this table, so it must be 0 to 5 and set before activation.
	/// </summary>
	private int[] m_nSpriteID = {102, 106, 101, 103, 104, 105};
	private int m_nNum;
	private Vector3 m_LocalScale = new Vector3();
	private float m_fCheckTime = 0;

	public void SetNumber(int nNum)
	{
		m_nNum = nNum;
	}
	
	private void OnEnable ()
	{
		if (m_Sprite == null)
		{
			m_Sprite = GetComponent<tk2dSprite>();
		}
		m_Sprite.SetSprite(m_nSpriteID[m_nNum]);
		m_LocalScale.Set(0, 0, 0);
		m_Transform.localScale = m_LocalScale;
		
		m_fCheckTime = 0;
	}
	
	private void Update()
	{
		float fValue = Mathf.Lerp(m_LocalScale.x, 1f, Time.deltaTime * 7f);
		m_LocalScale.x = fValue;
		m_LocalScale.y = fValue;
		m_Transform.localScale = m_LocalScale;
		
		m_fCheckTime += Time.deltaTime;
		if (m_fCheckTime >= 0.8f)
		{
			m_ObjectPool.Push(this);
		}
	}
}
