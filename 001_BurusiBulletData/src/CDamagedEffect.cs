/*
 * Drives a full-screen overlay that either flashes on a hit or shows a boss warning. On(type)
 * resets the fade state and activates the object. Type 0 shows every sprite in the list plus the
 * Damaged control box, and type 1 shows the boss-attack object with the Warning control box
 * instead. Update fades type 0 sprites until alpha drops below zero and then hides the object. For
 * type 1 it waits for the boss-attack object to turn off. OnEnable resets state on every
 * activation, and OnDisable puts the control box back to Default.
 */
using UnityEngine;

public class CDamagedEffect : MonoBehaviour 
{
	public tk2dSprite m_Warning;
	public GameObject m_BossAttack;
	
	
	public tk2dSprite[] m_SpriteList = null;
	
	public int m_nType;
	public int m_nCount;
	private int m_nDir = 1;
	private int m_nDirWarning = 1;
	
	private float m_fDelta;

	/// <summary>
	/// Starting alpha for the type 0 flash; it is reapplied by On, by OnEnable and when a fade
	/// finishes.
	/// </summary>
	private float m_fAlphaVlue = 0.86f;
	public Color m_Alpha = new Color(1.0f, 1.0f, 1.0f, 0.76f);
	
	public Color m_AlphaWarning = new Color(1,1,1,1);
	
	public int m_nShowCount;
	
	public void On( int nType )
	{
		// && binds tighter than ||, so a type 0 hit is ignored while a flash is already showing,
		// and every call is ignored after game over; a type 1 call restarts even an active effect.
		if( gameObject.activeSelf == true && nType == 0 || CGameSystem.Instance.IsGameOver )
		{
			return;
		}
		
		m_nType = nType;
		m_nCount = 0;
		m_Alpha.a = m_fAlphaVlue;
		m_AlphaWarning.a = 1;
		m_nDir = 1;
		m_nDirWarning = 1;
		gameObject.SetActive( true );
		
		if( m_nType == 0 )
		{
			m_BossAttack.SetActive(false);
			
			for( int i = 0; i < m_SpriteList.Length; ++i )
			{
				if( !m_SpriteList[i].gameObject.activeSelf )
				{
					m_SpriteList[i].gameObject.SetActive( true );
				}
			}
			
			CGameUI.Instance.m_ControlBox.Show( true, CGameUIControlBox.ControlBoxState.Damaged );
		}
		else if( m_nType == 1 )
		{
			m_BossAttack.SetActive(true);
			
			for( int i = 0; i < m_SpriteList.Length; ++i )
			{
				if( m_SpriteList[i].gameObject.activeSelf )
				{
					m_SpriteList[i].gameObject.SetActive( false );
				}
			}
			
			CGameUI.Instance.m_ControlBox.Show( true, CGameUIControlBox.ControlBoxState.Warning );
		}
	}
	
	void OnEnable()
	{
		m_nCount = 0;
		m_Alpha.a = m_fAlphaVlue;
		m_AlphaWarning.a = 1;
		m_nDir = 1;
		m_nDirWarning = 1;
		for( int i = 0; i < m_SpriteList.Length; ++i )
		{
			m_SpriteList[i].color = m_Alpha;
		}
		m_fDelta = 0.0f;
	}
	
	void OnDisable()
	{
		CGameUI.Instance.m_ControlBox.Show( false, CGameUIControlBox.ControlBoxState.Default );
	}
	
	void Update()
	{
		if( m_nType == 0 )
		{
			for( int i = 0; i < m_SpriteList.Length; ++i )
			{
				m_SpriteList[i].color = m_Alpha;
			}
			
			// m_fDelta grows more negative each frame, so the fade speeds up; at 60 fps the drop
			// after n frames is about 0.00167·n(n+1)/2, which passes 0.86 near n = 32, or about
			// 0.53 s.
			m_fDelta -= Time.deltaTime * 0.1f;
			m_Alpha.a += m_fDelta;
			if( m_Alpha.a < 0 )
			{
				gameObject.SetActive( false );
				m_Alpha.a = m_fAlphaVlue;
				m_fDelta = 0.0f;
			}
		}
		else if( m_nType == 1 )
		{
			// Type 1 has no timer of its own and only ends when other code turns the boss-attack
			// object off.
			if( !m_BossAttack.activeSelf )
			{
				gameObject.SetActive( false );
				return;
			}
			return;
		}
		
		// 09.13 연속 플레이 처음한대 맞을때 데미지 화이트가 다시 켜지는 문제 해결. 유일한 True 될때는 이때 뿐이라 이렇게 해결.
		if( CGameSystem.Instance.IsGameOver )
		{
			gameObject.SetActive( false );
		}
	}
}
