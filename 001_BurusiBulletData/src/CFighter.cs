using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The player's ship: the pet (which fires the shots and lasers) with the character riding it and
/// the mini-pets beside it. It appears, fights, bombs, picks up ambers, takes hits and dies; lives
/// come from the one it has plus CGameData.m_nAddHPValue.
/// </summary>
public class CFighter : MonoBehaviour
{
	public enum PLAYER_TYPE
	{
		USER = 0,
		OTHER,
		// Player 1 under the names the pet attacks use (through the aliases of PlayerTypeNames.cs).
		PLAYER_1 = USER, EPLAYER_TYPE_LEFT = USER, PLAYER_ALLY = USER,
	}

	public enum ST_ATTACK
	{
		SHOT = 0,
		LASER,
	}

	public enum ST_FIGHTER
	{
		NONE = 0,
		APPEAR,
		PLAY,
		DIE,
		PrepairGameOver,
	}

	public enum AUDIO_SKILL
	{
		READY = 0,
		FIRE,
	}

	// The same values under the names some callers use.
	public static class PLAYERTYPE { public const PLAYER_TYPE PLAYER = PLAYER_TYPE.USER; }
	public static class ST_FIGHTERSTATUS { public const ST_FIGHTER APPEAR = ST_FIGHTER.APPEAR; }

	/// <summary>Mini-pet places beside the fighter, by slot.</summary>
	private static Vector2[] g_vecMiniPetPosition = { new Vector2(-0.9f, -0.3f), new Vector2(0.9f, -0.3f), new Vector2(-1.5f, -0.8f), new Vector2(1.5f, -0.8f) };
	private static Vector3 g_vecStartPosition = new Vector3(0f, -3.5f, -5f);

	private static string g_strEnemyTag = "enemy";
	private static string g_strEnemyFlyTag = "enemyFly";
	private static string g_strEnemyBulletTag = "enemyBullet";

	public PLAYER_TYPE m_PlayerType;
	public ST_ATTACK m_AttackStatus = ST_ATTACK.SHOT;
	public ST_FIGHTER m_FighterStatus = ST_FIGHTER.NONE;

	[System.NonSerialized] public CPlayerData m_PlayerData;
	[System.NonSerialized] public CGameUIPlayerData m_PlayerUIData;
	[System.NonSerialized] public CCharacter m_Character;
	[System.NonSerialized] public CPet m_Pet;
	[System.NonSerialized] public CSpecialLaserSkill m_SpecialLaserSkill;
	[System.NonSerialized] public List<CMiniPet> m_MiniPetList = new List<CMiniPet>();

	public GameObject m_Life;
	public GameObject m_SkillEffect;
	public GameObject m_HirowSkillEffect;

	// The fighter's own parts, found in Awake (the effects that point back at the fighter among them).
	[System.NonSerialized] public Transform m_Transform;
	[System.NonSerialized] public CircleCollider2D m_Collider;
	[System.NonSerialized] public CTouchMove m_TouchMove;
	[System.NonSerialized] public CMaiSkillEffect m_MaiSkillEffect;
	[System.NonSerialized] public CPetProtectorCtrl m_Protector;
	[System.NonSerialized] public CShield m_Shield;

	public AudioClip[] m_AudioClipSkill;
	public AudioClip[] m_AudioClipDamaged;

	public bool m_bAlive;
	public bool m_bCheat;
	public bool m_bFireBombStart;
	public bool m_bItemAutoChange;

	public int m_nLife;
	private float m_fDamagedAudioTime;

	private void Awake()
	{
		m_Transform = transform;
		m_Collider = GetComponentInChildren<CircleCollider2D>();
		m_TouchMove = GetComponentInChildren<CTouchMove>();
		m_MaiSkillEffect = GetComponentInChildren<CMaiSkillEffect>(true);
		m_Protector = GetComponentInChildren<CPetProtectorCtrl>(true);
		m_Shield = GetComponentInChildren<CShield>(true);
	}

	/// <summary>Builds the pet and the character chosen in the player data.</summary>
	public void Init(CPlayerData playerData, CGameUIPlayerData playerUIData, PLAYER_TYPE playerType)
	{
		m_PlayerData = playerData;
		m_PlayerUIData = playerUIData;
		m_PlayerType = playerType;
		m_nLife = 1 + CGameData.Instance.m_nAddHPValue;
		m_PlayerUIData.Set(playerData);

		// The prefabs are named by the tables' ename.
		m_Pet = LoadPart<CPet>("Pet/" + BP2Net.Instance.tblPet["Pets"][(int)playerData.m_CurrentPet.m_nPetIndex]["ename"]);
		m_Pet.Init(this, playerData.m_CurrentPet.m_nPetLevel, playerData.m_CurrentPet.m_nPetShotLevel, playerData.m_CurrentPet.m_nPetLaserLevel);

		m_Character = LoadPart<CCharacter>("Character/" + BP2Net.Instance.tblCharacter["Characters"][playerData.m_nCharacterIndex]["ename"]);
		m_Character.m_nID = playerData.m_nCharacterIndex;
		m_Pet.Attach(m_Character);
		m_Character.Init(this, playerData.m_nCharacterIndex, playerData.m_nCharacterLevel);

		// The two characters with the special laser fire it in their skill: type 1 or 2, one of
		// four levels by the character's level (1 to 10).
		if (m_Character.m_nID == (int)Helpers.CHARACTER_INDEX.MARIANDEMEUT || m_Character.m_nID == (int)Helpers.CHARACTER_INDEX.BEAR)
		{
			GameObject skill = new GameObject("SpecialLaserSkill");
			skill.transform.parent = m_Transform;
			m_SpecialLaserSkill = skill.AddComponent<CSpecialLaserSkill>();
			int nLevel = (m_Character.m_nID == (int)Helpers.CHARACTER_INDEX.MARIANDEMEUT ? 0 : 4) + (playerData.m_nCharacterLevel - 1) * 4 / 10;
			m_SpecialLaserSkill.Init(0, this, nLevel, Vector2.zero);
		}
	}

	private T LoadPart<T>(string strPath) where T : Component
	{
		GameObject prefab = SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>("Prefabs:" + strPath);
		GameObject part = (GameObject)Instantiate(prefab);
		part.transform.parent = m_Transform;
		part.transform.localPosition = Vector3.zero;
		return part.GetComponent<T>();
	}

	/// <summary>The opening: the fighter takes its place while pet and character play their entrance.</summary>
	public void Appear()
	{
		m_FighterStatus = ST_FIGHTER.APPEAR;
		m_bAlive = false;
		m_Collider.enabled = false;
		m_TouchMove.enabled = false;
		m_Transform.position = g_vecStartPosition;
		m_Pet.Opening();
		m_Character.Opening();
	}

	/// <summary>On: the fighter takes hits, moves and fires; off: it stops.</summary>
	public void FighterMode(bool bOn)
	{
		m_bAlive = bOn;
		m_Collider.enabled = bOn;
		m_TouchMove.enabled = bOn;

		if (bOn)
		{
			m_FighterStatus = ST_FIGHTER.PLAY;
			if (m_AttackStatus == ST_ATTACK.LASER)
				AttackLaser();
			else
				AttackShot();

			for (int i = 0; i < m_MiniPetList.Count; i++)
				m_MiniPetList[i].Attack();

			if (m_PlayerType == PLAYER_TYPE.USER)
				CGameUI.Instance.ShowButton(true);
		}
		else
		{
			m_Pet.StopAttack();
			for (int i = 0; i < m_MiniPetList.Count; i++)
				m_MiniPetList[i].StopAttack();
		}
	}

	/// <summary>The mini-pets of the used slots come out and take their places.</summary>
	public void MiniPetAppear()
	{
		m_MiniPetList.Clear();
		for (int i = 0; i < m_PlayerData.m_MiniPet.Length; i++)
		{
			CMiniPetData data = m_PlayerData.m_MiniPet[i];
			if (!data.m_bUse)
				continue;

			CMiniPet miniPet = LoadPart<CMiniPet>("MiniPet/" + BP2Net.Instance.tblMiniPet["MiniPets"][(int)data.m_nMiniPetIndex]["ename"]);
			miniPet.transform.parent = m_Transform.parent;
			miniPet.Init(data.m_nMiniPetIndex, this, data.m_nMiniPetLevel, g_vecMiniPetPosition[data.m_nMiniPetPositionIndex]);
			m_MiniPetList.Add(miniPet);
		}
	}

	public void Idle()
	{
		m_bFireBombStart = false;
		m_Character.Idle();
	}

	public void AttackShot()
	{
		m_AttackStatus = ST_ATTACK.SHOT;
		m_Pet.AttackShot();
	}

	public void AttackLaser()
	{
		m_AttackStatus = ST_ATTACK.LASER;
		m_Pet.AttackLaser();
	}

	public void ChangeAttackLevel(int nAddShotLevel, int nAddLaserLevel)
	{
		m_Pet.ChangeAttackLevel(nAddShotLevel, nAddLaserLevel, m_AttackStatus);
	}

	/// <summary>Uses one bomb: character and pet play the bomb, which ends with the pet back in Idle.</summary>
	public void FireBomb()
	{
		if (!m_bAlive || m_PlayerData.m_nBombCount <= 0)
			return;

		m_bFireBombStart = true;
		m_PlayerData.m_nBombCount--;
		m_PlayerUIData.SetBomb(m_PlayerData.m_nBombCount);
		m_Character.Bomb();
		m_Pet.Bomb();
	}

	/// <summary>The character's magnet skill, or the Magnet boost item (Item.json's type 3) for the whole play.</summary>
	public bool IsMagnetic()
	{
		return m_Character != null && (m_Character.m_bMagnetic || System.Array.IndexOf(m_PlayerData.m_nItem, 3) >= 0);
	}

	/// <summary>The hit sound of the fighter's bullets, at most ten times a second.</summary>
	public void PlayDamagedAudio(int nIndex)
	{
		if (Time.time - m_fDamagedAudioTime < 0.1f)
			return;
		m_fDamagedAudioTime = Time.time;
		CGameSystem.Instance.PlayAudio(m_AudioClipDamaged[nIndex], 0.3f);
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (!m_bAlive)
			return;

		CAmber amber = other.GetComponentInParent<CAmber>();
		if (amber != null)
		{
			amber.CollisionPlayer(m_Transform.position);
			m_Character.GetAmber();
			return;
		}

		// A power item (types as item_power maps them): 0 a bomb, 1 laser up, 2 shot up, 3 max power.
		item_power item = other.GetComponentInParent<item_power>();
		if (item != null)
		{
			item.Ani();
			if (item.m_nType == 0)
			{
				m_PlayerUIData.SetBomb(++m_PlayerData.m_nBombCount);
				CGameUI.Instance.m_AddBombEffect.SetActive(true);
			}
			else
			{
				int nShot = m_PlayerData.m_CurrentPet.m_nPetShotLevel, nLaser = m_PlayerData.m_CurrentPet.m_nPetLaserLevel;
				ChangeAttackLevel(item.m_nType == 1 ? 0 : item.m_nType == 2 ? 1 : 9 - nShot, item.m_nType == 2 ? 0 : item.m_nType == 1 ? 1 : 9 - nLaser);
			}
			return;
		}

		if (other.CompareTag(g_strEnemyBulletTag))
		{
			other.GetComponent<CBulletCollision>().m_Parent.DestroyBullet(false);
			Damaged();
		}
		else if (other.CompareTag(g_strEnemyFlyTag))
		{
			Damaged();
		}
	}

	/// <summary>A hit: stealth lets it pass, the shield skill or the shield item (which fades away) takes it,
	/// otherwise the fighter dies.</summary>
	private void Damaged()
	{
		if (m_bCheat || m_Character.m_bStealth)
			return;

		if (m_MaiSkillEffect.gameObject.activeSelf)
		{
			m_MaiSkillEffect.SetLevel();
			return;
		}

		if (m_Shield.gameObject.activeSelf)
		{
			m_Shield.Fade();
			return;
		}

		Die();
	}

	public void Die()
	{
		FighterMode(false);
		m_FighterStatus = ST_FIGHTER.DIE;
		m_nLife--;

		for (int i = 0; i < m_MiniPetList.Count; i++)
			m_MiniPetList[i].Die();
		m_MiniPetList.Clear();

		if (m_PlayerType == PLAYER_TYPE.USER)
		{
			CGameUI.Instance.ShowButton(false);
			CGameSystem.Instance.m_Damaged.GetComponent<CDamagedEffect>().On(0);
		}

		m_Character.Die();
		m_Pet.Die();
	}

	/// <summary>End of the pet's death: the fighter comes back while it has lives, else the play is over.</summary>
	public void DieComplete()
	{
		// The character plays its own opening again after its death.
		if (m_nLife > 0)
		{
			m_FighterStatus = ST_FIGHTER.APPEAR;
			m_Transform.position = g_vecStartPosition;
			m_Pet.Opening();
			return;
		}

		m_FighterStatus = ST_FIGHTER.PrepairGameOver;
		CGameSystem.Instance.GameOver();
	}
}
