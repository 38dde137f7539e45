using UnityEngine;
using System.Collections.Generic;
using SolteZo;

/// <summary>
/// Base of every enemy and stage object. The prefab holds its settings (health, score, ambers,
/// explosion, collider, drawn parts); CGround hands it its motion table and post data through
/// SetDefaultData; the subclass's Start calls one of the InitEnemy overloads with its draw order.
/// The motion table is read as words: the first is a header, then 0x04-0x07xxxxxx moves in the
/// direction of bits 16-25 (1024 steps a turn, 0 right, counter-clockwise) for the frames of the
/// low 16 bits (0 for ever), 0x08 sets the speed (1/16 pixel a frame, 50 pixels a unit), other
/// words are skipped, and 0xFFFFFFFF ends it (the last move goes on, or the table starts over when
/// the enemy loops). Without a table the enemy rides its layer.
/// </summary>
public abstract class CEnemyBase : MonoBehaviour
{
	/// <summary>One drawn part of the enemy.</summary>
	[System.Serializable]
	public class CEnemyInfo
	{
		public int m_SpriteID;
		public tk2dSprite m_Sprite;
		public Transform m_Transform;
		public GameObject m_thisGameObject;
	}

	const string g_strPlayerTag = "Player";
	const string g_strMaxPowerItem = "EnemyCommon:item_power";

	/// <summary>Every enemy alive, for the homing shots that pick a target.</summary>
	public static List<CEnemyBase> enemyList = new List<CEnemyBase>();

	// Prefab settings.
	public int m_nHealth = 1;
	public int m_nScore = 100;
	public int[] m_nAmber = new int[4];			// sky small, sky big, ground small, ground big
	public bool IsBoss;
	public GameObject m_Explosion;
	public Collider2D m_Collider;
	public CEnemyInfo[] m_EnemyInfoList;
	public tk2dSprite[] m_SpriteList;

	// Set by CGround and the subclasses.
	public uint m_nPostData;
	public int m_nZOrder;
	public int m_nFlyLayerID;
	public bool m_bReverseMove;
	public bool m_bAppearMaxPower;
	public float m_fDestroyPos = -6f;
	public float m_fDestroyPosTop = 8f;

	// State.
	public bool m_bDie;
	public int m_Func;					// 0 before InitEnemy, 1 reading the table, 3 moving, 4 stopped
	public int m_MoveCnt;				// frames left in the current move
	public float m_Dir;					// 512 steps a turn, 0 up, clockwise
	public float m_fEnemyDir;			// the same in degrees
	public Transform m_Transform;
	public Transform m_Player;
	public GameObject m_GameObject;

	uint[] m_MoveTable;
	int m_nMoveIndex;
	float m_fSpeed;
	bool m_bForever;
	bool m_bLoop;
	bool m_bInScreen;

	void OnEnable()
	{
		enemyList.Add(this);
	}

	void OnDisable()
	{
		enemyList.Remove(this);
	}

	/// <summary>The motion table, draw order, mirroring and post data the enemy appears with.</summary>
	public void SetDefaultData(uint[] moveTable, int nZOrder, bool bReverseMove, uint nPostData)
	{
		m_MoveTable = moveTable;
		m_nZOrder = nZOrder;
		m_bReverseMove = bReverseMove;
		m_nPostData = nPostData;
	}

	protected void InitEnemy()
	{
		InitEnemy(false, 0, 0);
	}

	protected void InitEnemy(int nZOrder, int nAddZOrder)
	{
		InitEnemy(false, nZOrder, nAddZOrder);
	}

	protected void InitEnemy(bool bLoop, int nZOrder)
	{
		InitEnemy(bLoop, nZOrder, 0);
	}

	/// <summary>Adds nZOrder and nAddZOrder to the draw order it appeared with, and starts moving
	/// and shooting; a boss also shows its health bar.</summary>
	protected void InitEnemy(bool bLoop, int nZOrder, int nAddZOrder)
	{
		m_Transform = transform;
		m_GameObject = gameObject;
		m_bLoop = bLoop;
		m_nZOrder += nZOrder + nAddZOrder;
		for (int i = 0; i < m_SpriteList.Length; i++)
		{
			m_SpriteList[i].SortingOrder = m_nZOrder + i;
		}
		GameObject player = GameObject.FindGameObjectWithTag(g_strPlayerTag);
		m_Player = player != null ? player.transform : null;
		m_nMoveIndex = 1;
		m_Func = 1;

		if (IsBoss)
		{
			CGameUI.Instance.BossMode(this);
		}
		if (GetComponents<st_Boss_shooter>().Length == 0)
		{
			CEnemyShooter[] shooters = GetComponents<CEnemyShooter>();
			for (int i = 0; i < shooters.Length; i++)
			{
				shooters[i].StartAttack();
			}
		}
	}

	void FixedUpdate()
	{
		if (m_Func == 0 || m_bDie)
		{
			return;
		}
		for (int i = 0; m_Func == 1 && i < 64; i++)
		{
			ReadMove();
		}
		if (m_Func == 3)
		{
			float fRad = m_fEnemyDir * Mathf.Deg2Rad;
			m_Transform.position += new Vector3(Mathf.Sin(fRad), Mathf.Cos(fRad), 0f) * (m_fSpeed / 800f);
			if (!m_bForever && --m_MoveCnt < 0)
			{
				m_Func = 1;
			}
		}
		SetAniSprite((int)m_Dir);

		// Gone once it leaves the screen below, or above after it has been on it.
		float fY = m_Transform.position.y;
		if (fY < m_fDestroyPosTop)
		{
			m_bInScreen = true;
		}
		if (fY < m_fDestroyPos || (m_bInScreen && fY > m_fDestroyPosTop))
		{
			DestroyEnemy();
		}
	}

	void ReadMove()
	{
		if (m_MoveTable == null || m_nMoveIndex >= m_MoveTable.Length || m_MoveTable[m_nMoveIndex] == 0xFFFFFFFF)
		{
			if (m_bLoop && m_MoveTable != null && m_nMoveIndex > 1)
			{
				m_nMoveIndex = 1;
				return;
			}
			m_bForever = true;
			m_Func = m_fSpeed > 0f ? 3 : 4;
			return;
		}
		uint nWord = m_MoveTable[m_nMoveIndex++];
		if (nWord >> 26 == 1)
		{
			int nDir = (int)(nWord >> 16 & 0x3FF);
			if (m_bReverseMove)
			{
				nDir = (512 - nDir) & 0x3FF;
			}
			m_Dir = ((256 - nDir) & 0x3FF) / 2f;
			m_fEnemyDir = m_Dir * 360f / 512f;
			m_MoveCnt = (int)(nWord & 0xFFFF);
			m_bForever = m_MoveCnt == 0;
			m_Func = 3;
		}
		else if (nWord >> 24 == 8)
		{
			m_fSpeed = nWord & 0xFFFF;
		}
	}

	/// <summary>Called every physics step with the direction; subclasses pick their sprites.</summary>
	protected virtual void SetAniSprite(int nDirection)
	{
	}

	/// <summary>Called by the shooter when a sequence starts and ends.</summary>
	public virtual void StartAttack(int nSequence, int nPosition)
	{
	}

	public virtual void EndAttack(int nSequence, int nPosition)
	{
	}

	/// <summary>Called by the shooter with each bullet's direction when this enemy is a sequence's
	/// callback; subclasses turn their guns.</summary>
	public virtual void ShooterDirection(int nPosition, ref Vector2 vecDir)
	{
	}

	public virtual void ShooterDirection(int nPosition, int nAngle)
	{
	}

	public virtual void OnDamaged(int nDamage, CFighter.PLAYER_TYPE playerType)
	{
		if (m_bDie)
		{
			return;
		}
		m_nHealth -= nDamage;
		if (m_nHealth <= 0)
		{
			m_nHealth = 0;
			EnemyDie(playerType);
		}
	}

	/// <summary>Scores the kill, explodes, drops its ambers (and a max power item when asked) and
	/// goes.</summary>
	protected virtual void EnemyDie(CFighter.PLAYER_TYPE playerType)
	{
		m_bDie = true;
		if (m_Collider != null)
		{
			m_Collider.enabled = false;
		}
		CFighter fighter = CGameSystem.Instance.m_Fighter1P;
		fighter.m_PlayerUIData.AddScore(m_nScore);
		fighter.m_PlayerData.m_nKillCount++;

		Vector3 pos = m_Transform.position;
		if (m_Explosion != null)
		{
			Instantiate(m_Explosion, pos, m_Explosion.transform.rotation);
		}
		Transform parent = m_Transform.parent;
		CGameSystem.Instance.m_AmberManager.Show(parent, parent != null ? pos - parent.position : pos, m_nZOrder,
			m_nAmber[0], m_nAmber[1], parent != null ? m_nAmber[2] : 0, parent != null ? m_nAmber[3] : 0);
		if (m_bAppearMaxPower)
		{
			GameObject item = CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>(g_strMaxPowerItem);
			((GameObject)Instantiate(item, pos, item.transform.rotation)).GetComponent<item_power>().m_nType = 3;
		}
		DestroyEnemy();
	}

	public void DestroyEnemy()
	{
		m_bDie = true;
		Destroy(gameObject);
	}
}

/// <summary>Post data of the stage 5 objects: a flag bit above the position index, or the index
/// itself.</summary>
public enum eObjectShoutouType
{
	OBJECT_SHOUTOU_ROBOT_MODE = 0x80,
}

public enum eObjectNagayaID
{
	OBJECT_NAGAYA_TARU_1 = 1,
	OBJECT_NAGAYA_BOX_1 = 2,
}

public enum eObjectTurouType
{
	OBJECT_TUROU_MAXPOWER_3 = 3,
}
