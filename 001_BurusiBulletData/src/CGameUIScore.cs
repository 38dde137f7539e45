/*
 * Shows a score with digit sprites and stores the value capped at 999,999,999. SetScore fills all
 * nine digits with leading zeros. SetScore2 hides leading zeros and also toggles entries 9 and 10
 * based on the digit count.
 */
using UnityEngine;

public class CGameUIScore : MonoBehaviour 
{
	
	
	public tk2dSprite[] m_SocreSprite;

	public int m_nScore = 0;
	
	void Start () 
	{
		
	}
	
	public void SetEnable( bool bEnable)
	{
		gameObject.SetActive( bEnable);
	}
	
	public void SetScore( int nScore)
	{
		m_nScore = nScore;
		
		if ( m_nScore > 999999999 )
		{
			m_nScore = 999999999;
		}

		int Score;
		int Digits = 1;
		for ( int i =0; i < 9 ; i ++)
		{
			// Entry i gets the digit at 10^i. For 1234, i=0 gives 4, i=3 gives 1 and i=4..8 give
			// 0.
			Score = (int)((int)m_nScore / Digits % 10);
			
			m_SocreSprite[i].SetSprite( string.Format( "num_b_{0}", Score));
			
			Digits *= 10;
		}
	}
	
	public void SetScore2( int nScore)
	{
		m_nScore = nScore;
		
		if ( m_nScore > 999999999 )
		{
			m_nScore = 999999999;
		}
		
		int Score;
		int Digits = 100000000;
		bool bStart = false;
		int length = 0;
		for ( int i = 8 ; i >= 0 ; i --)
		{
			Score = (int)((int)m_nScore / Digits % 10);
			// Leading zeros are hidden but still get a sprite. A score of 0 hides every digit and
			// both extra entries.
			if ( bStart == false && Score == 0)
			{
				m_SocreSprite[i].gameObject.SetActive( false);
			}
			else
			{
				bStart = true;
				m_SocreSprite[i].gameObject.SetActive( true);
				length ++;
			}
			
			m_SocreSprite[i].SetSprite( string.Format( "num_lv_{0}", Score));
			
			Digits /=  10;
		}
		
		// Entry 9 appears from four digits up and entry 10 from seven, so 12345 shows only entry
		// 9.
		if( length >= 7 )
		{
			m_SocreSprite[9].gameObject.SetActive( true);
			m_SocreSprite[10].gameObject.SetActive( true);
		}
		else if( length >= 4 )
		{
			m_SocreSprite[9].gameObject.SetActive( true);
			m_SocreSprite[10].gameObject.SetActive( false);		
		}
		else	
		{
			m_SocreSprite[9].gameObject.SetActive( false);
			m_SocreSprite[10].gameObject.SetActive( false);	
		}
		
	}	
	
	public int GetScore()
	{
		return m_nScore;
	}
}
