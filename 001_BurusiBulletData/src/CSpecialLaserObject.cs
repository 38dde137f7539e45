/*
 * Acts as one block of a special laser. Init names the block by its index, picks its sprite and
 * stacks it above the base position. Its trigger callbacks report enemy contact to the control
 * object and send the fighter's skill damage.
 */
using UnityEngine;

/**
 * 보너시 레이저 객체 초기화 및 설정 클래스 
 */
public class CSpecialLaserObject : MonoBehaviour
{
	private const string g_strEnemyTag = "enemy";
	private const string g_strFighterBulletTag = "fighterBullet";
	private const string g_strOnDamagedTag = "OnDamaged";
	private static string g_strEnemyFlyTag = "enemyFly";

	// 보너시 레이저 이미지 제어.
	public CSpecialLaserControlObject m_LaserCtrl;

	public tk2dSprite m_Sprite;

	// 게임 오브젝트.
	public GameObject m_This;

	// 트랜스폼
	public Transform m_Transform;
	
	// 아이디
	public int m_nID;

	// 스프라이트 ID.
	public int m_nSpriteID;
	// 스프라이트 길이.
	public int m_nSpriteLength;
	// 스프라이트 태그.
	public string m_spriteTag;

	// 데미지.
	public int m_nDamage;

	// 아이디.
	public void Init( int nID, float fPositionX, float fPositionY )
	{
		m_Transform = transform;
		m_This = gameObject;
		m_Sprite = GetComponent<tk2dSprite>();

		m_nID = nID;
		m_This.name = m_nID + string.Empty;
		// Sprite suffixes are two digits starting from 01. With m_nSpriteLength 4, ID 5 gives 5 %
		// 4 + 1 = 2, so the suffix is 02.
		m_Sprite.SetSprite( m_spriteTag + string.Format( "{0:D2}", ( m_nID % m_nSpriteLength + 1 ) ) );
		m_nSpriteID = m_Sprite.spriteId;
		// Block n sits n untrimmed sprite heights above the base position, so block 0 is at the
		// base.
		m_Transform.position = new Vector3( fPositionX, fPositionY + m_Sprite.GetUntrimmedBounds().size.y * nID, 0.0f );
	}

	void OnTriggerEnter2D( Collider2D other )
	{
		if( other.CompareTag( g_strEnemyTag ) || other.CompareTag( g_strEnemyFlyTag ) )
		{
			m_LaserCtrl.OnCollisionEnemyEnter( m_nID, other );
			CUtil.SendDamage( other, m_LaserCtrl.m_Fighter.m_Character.m_nSkillDamage, m_LaserCtrl.m_Fighter.m_PlayerType );
		}
	}

	/// <summary>
	/// Damage is sent on every physics step that the enemy stays inside, not once per contact.
	/// </summary>
	void OnTriggerStay2D( Collider2D other )
	{
		if( other.CompareTag( g_strEnemyTag ) || other.CompareTag( g_strEnemyFlyTag ) )
		{
			m_LaserCtrl.OnCollisionEnemyStay( m_nID, other );
			CUtil.SendDamage( other, m_LaserCtrl.m_Fighter.m_Character.m_nSkillDamage, m_LaserCtrl.m_Fighter.m_PlayerType );
		}
	}

	void OnTriggerExit2D( Collider2D other )
	{
		// Runs for any collider, not only enemies, and clears the controller's hit state.
		m_LaserCtrl.OnCollisionEnemyExit( m_nID );
	}
}
