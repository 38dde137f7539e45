/*
 * Drives the lasers of one special-laser level. Init attaches each laser's control object to the
 * owning skill at its offset. StartAttack hands each laser the skill's fighter and activates it,
 * StopAttack hides them, and Release destroys them. Init must run first, because StartAttack reads
 * m_Parent.
 */
using UnityEngine;


using SpecialBulletData;

public class CSpecialLaserAttack : CSpecialAttack
{
	private CSpecialLaserLevelData m_LevelData;

	// 생성자.
	public CSpecialLaserAttack( CSpecialLaserLevelData levelData )
	{
		m_LevelData = levelData;
	}

	// 탄막 초기화.
	public override void Init( CSpecialLaserSkill parent )
	{
		m_Parent = parent;

		m_bAttackRun = false;

		// 스페셜 레이져 리스트 초기화.
		for( int i = 0; i < m_LevelData.m_Laser.Length; i++ )
		{
			// 현재 레이저 포지션.
			Vector3 vPosition = parent.m_Transform.position;
			vPosition.x += m_LevelData.m_Laser[i].m_fPositionX;
			vPosition.y += m_LevelData.m_Laser[i].m_fPositionY;

			// 스페셜 레이저 위치 조정.
			m_LevelData.m_Laser[i].m_LaserControlObject.m_Transform.parent = parent.m_Transform;
			// The offset is added to the parent's current world position and applied after
			// reparenting, so the control object then follows the skill.
			m_LevelData.m_Laser[i].m_LaserControlObject.m_Transform.position = vPosition;
		}
	}

	// 공격 시작.
	public override void StartAttack()
	{
		m_bAttackRun = true;

		for( int i = 0; i < m_LevelData.m_Laser.Length; i++ )
		{
			// The fighter is assigned before activation so that the blocks can read its skill
			// damage and player type on their first trigger.
			m_LevelData.m_Laser[i].m_LaserControlObject.m_Fighter = m_Parent.m_Fighter;
			m_LevelData.m_Laser[i].m_LaserControlObject.m_This.SetActive( true );
		}
	}

	// 공격 정지.
	public override void StopAttack()
	{
		m_bAttackRun = false;

		for( int i = 0; i < m_LevelData.m_Laser.Length; i++ )
		{
			m_LevelData.m_Laser[i].m_LaserControlObject.m_This.SetActive( false );
		}
	}

	// 무기 삭제.
	public override void Release()
	{
		for( int i = 0; i < m_LevelData.m_Laser.Length; i++ )
			MonoBehaviour.Destroy( m_LevelData.m_Laser[i].m_LaserControlObject.m_This );
	}
}
