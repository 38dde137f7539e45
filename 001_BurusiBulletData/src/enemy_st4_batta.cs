/*
 * Drives a hopping walk cycle for a single-sprite enemy. During walking, each SetAniSprite call
 * shows the next of 16 frames from a sprite block chosen by direction and lifts the sprite along a
 * triangular height curve. If walking stops partway through, the remaining frames of that stride
 * still play out.
 */
using UnityEngine;

public class enemy_st4_batta : CEnemyBase	// ばった
{

	private int 			m_SpriteVec = 0;							// 歩行用のSpriteID差分
	private int 			m_nMaxFramePerDir = 16;						// 1方向あたりのコマ数
	private int				m_nDirection = -1;							// 向き
	
	/// <summary>
	/// Only y is ever set, so the offset stays purely vertical.
	/// </summary>
	Vector3 				m_vecTemp = Vector3.zero;					// 一時レイヤー Vector3
	
	// 歩行時に足パタパタさせる
	private static float[] m_fMovePos = new float[]{ 0f, 1f, 2f, 3f, 4f, 5f, 6f, 7f, 7f, 6f, 5f, 4f, 3f, 2f, 1f, 0f };
		
	void Start()
	{
		InitEnemy( 4, 0 );
	}
	
	
	/**
	 * 向きによりスプライトを重ね合わせ
	 */
	protected override void SetAniSprite( int nDirection )
	{
		if( m_Func == 3 && 0 <= m_MoveCnt )
		{
			m_nDirection = nDirection;
			// Directions 256, 320 and 384 select blocks offset by 0, 16 and 32 frames, and any
			// other value uses block 0. For example, direction 320 at frame 7 shows m_SpriteID +
			// 23.
			if( m_nDirection == 256 )
			{
				m_EnemyInfoList[0].m_Sprite.SetSprite( m_EnemyInfoList[0].m_SpriteID + m_SpriteVec );
			}
			else if( m_nDirection == 320 )
			{
				m_EnemyInfoList[0].m_Sprite.SetSprite( m_EnemyInfoList[0].m_SpriteID + m_nMaxFramePerDir + m_SpriteVec );
			}
			else if( m_nDirection == 384 )
			{
				m_EnemyInfoList[0].m_Sprite.SetSprite( m_EnemyInfoList[0].m_SpriteID + m_nMaxFramePerDir * 2 + m_SpriteVec );
			}
			else
			{
				m_EnemyInfoList[0].m_Sprite.SetSprite( m_EnemyInfoList[0].m_SpriteID + m_SpriteVec );
			}
			m_vecTemp.y = m_fMovePos[ m_SpriteVec ] * 0.05f;
			// The lift is reapplied from the parent position on every call, so it never
			// accumulates.
			m_EnemyInfoList[0].m_Transform.position = m_Transform.position + m_vecTemp;
			m_SpriteVec++;
			// Wraps 15 back to 0, so the stride repeats for as long as walking continues.
			m_SpriteVec %= ( m_nMaxFramePerDir );
		}
		else if( m_nDirection != -1 && 0 < m_SpriteVec && m_SpriteVec < m_nMaxFramePerDir )
		{
			// Reached only after walking stops partway through a stride (frames 1 to 15). The last
			// stored direction is reused and frames advance without wrapping, so this branch stops
			// running once m_SpriteVec reaches 16.
			if( m_nDirection == 256 )
			{
				m_EnemyInfoList[0].m_Sprite.SetSprite( m_EnemyInfoList[0].m_SpriteID + m_SpriteVec );
			}
			else if( m_nDirection == 320 )
			{
				m_EnemyInfoList[0].m_Sprite.SetSprite( m_EnemyInfoList[0].m_SpriteID + m_nMaxFramePerDir + m_SpriteVec );
			}
			else if( m_nDirection == 384 )
			{
				m_EnemyInfoList[0].m_Sprite.SetSprite( m_EnemyInfoList[0].m_SpriteID + m_nMaxFramePerDir * 2 + m_SpriteVec );
			}
			else
			{
				m_EnemyInfoList[0].m_Sprite.SetSprite( m_EnemyInfoList[0].m_SpriteID + m_SpriteVec );
			}
			m_vecTemp.y = m_fMovePos[ m_SpriteVec ] * 0.05f;
			m_EnemyInfoList[0].m_Transform.position = m_Transform.position + m_vecTemp;
			m_SpriteVec++;
		}
	}
};
