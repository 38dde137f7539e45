/*
 * Runs a repeating shot attack for one fighter from a CRokiShotLevelData. StartAttack starts one
 * coroutine per non-null slot (A, B, C) on a temporary object chosen by player side. Each
 * coroutine shows its fire effects and then, every interval, takes bullets from pools, places them
 * relative to the fighter and activates them. StopAttack clears the run flag, stops the coroutines
 * and hides the effects. Init must run first so m_Parent is set.
 */
using System.Collections;
using UnityEngine;

public class CRokiShotAttack : CRokiAttack {
	/// <summary>
	/// The slots live on the passed-in object itself. Release sets them to null there, so after
	/// Release StartAttack on that level data starts nothing.
	/// </summary>
	CRokiShotLevelData m_LevelData;

	public CRokiShotAttack(CRokiShotLevelData levelData) {
		m_LevelData = levelData;
	}

	public override void Init(CRoki parent) {
		m_Parent = parent;
		m_bAttackRun = false;
	}

	public override void StartAttack() {
		m_bAttackRun = true;

		if (m_LevelData.m_ShotA != null) {
			// PLAYER_1 uses temporary object 0 and any other player type uses 1. Only slot A
			// passes true for bSound, so the sound plays once per interval however many slots
			// fire.
			CGameSystem.Instance.m_TemporaryObject[(int)(m_Parent.m_Fighter.m_PlayerType == CFighterData.PLAYER_TYPE.PLAYER_1 ? 0 : 1)].
				StartCoroutine(Attack(m_LevelData.m_ShotA, true));
		}
		if (m_LevelData.m_ShotB != null) {
			CGameSystem.Instance.m_TemporaryObject[(int)(m_Parent.m_Fighter.m_PlayerType == CFighterData.PLAYER_TYPE.PLAYER_1 ? 0 : 1)].
				StartCoroutine(Attack(m_LevelData.m_ShotB, false));
		}
		if (m_LevelData.m_ShotC != null) {
			CGameSystem.Instance.m_TemporaryObject[(int)(m_Parent.m_Fighter.m_PlayerType == CFighterData.PLAYER_TYPE.PLAYER_1 ? 0 : 1)].
				StartCoroutine(Attack(m_LevelData.m_ShotC, false));
		}
	}

	public override void StopAttack() {
		m_bAttackRun = false;
		// This stops every coroutine on the host object, not only the ones started here. A stopped
		// Attack never reaches its trailing cleanup, so the fire effects are hidden below instead.
		CGameSystem.Instance.m_TemporaryObject[(int)(m_Parent.m_Fighter.m_PlayerType == CFighterData.PLAYER_TYPE.PLAYER_1 ? 0 : 1)].
			StopAllCoroutines();

		if (m_LevelData.m_ShotA != null) {
			StopAttack(m_LevelData.m_ShotA);
		}
		if (m_LevelData.m_ShotB != null) {
			StopAttack(m_LevelData.m_ShotB);
		}
		if (m_LevelData.m_ShotC != null) {
			StopAttack(m_LevelData.m_ShotC);
		}
	}

	/// <summary>
	/// Unlike Attack, this checks each entry and its effect for null before hiding it.
	/// </summary>
	void StopAttack(RokiBulletData.CRokiBullet bulletData) {
		for (int i = 0; i < bulletData.m_FireEffectData.Length; ++i) {
			if ((bulletData.m_FireEffectData[i] != null) &&
				(bulletData.m_FireEffectData[i].m_FireEffect != null)) {
				bulletData.m_FireEffectData[i].m_FireEffect.SetActive(false);
			}
		}
	}

	public override void Release() {
		if (m_LevelData.m_ShotA != null) {
			m_LevelData.m_ShotA.Release();
			m_LevelData.m_ShotA = null;
		}
		if (m_LevelData.m_ShotB != null) {
			m_LevelData.m_ShotB.Release();
			m_LevelData.m_ShotB = null;
		}
		if (m_LevelData.m_ShotC != null) {
			m_LevelData.m_ShotC.Release();
			m_LevelData.m_ShotC = null;
		}
	}

	/// <summary>
	/// The fire effects appear at once and are parented to the fighter so they follow it. The first
	/// volley comes only after the first m_fDelay wait. The z rotation is the entry's angle
	/// negated.
	/// </summary>
	IEnumerator Attack(RokiBulletData.CRokiBullet bulletData, bool bSound) {
		Vector3 tempPos = Vector3.zero;
		for (int i = 0; i < bulletData.m_FireEffectData.Length; ++i) {
			tempPos.Set(m_Parent.m_Fighter.m_Transform.position.x + bulletData.m_FireEffectData[i].m_fPositionX,
				m_Parent.m_Fighter.m_Transform.position.y + bulletData.m_FireEffectData[i].m_fPositionY, 0.0F);
			bulletData.m_FireEffectData[i].m_FireEffect.transform.parent = m_Parent.m_Fighter.m_Transform;
			bulletData.m_FireEffectData[i].m_FireEffect.transform.position = tempPos;
			bulletData.m_FireEffectData[i].m_FireEffect.transform.rotation = Quaternion.Euler(0.0F, 0.0F, -bulletData.m_FireEffectData[i].m_fAngle);
			bulletData.m_FireEffectData[i].m_FireEffect.SetActive(true);
		}

		// The flag is read only before each wait, so clearing it during a wait still lets that
		// volley fire.
		while (m_bAttackRun) {
			yield return new WaitForSeconds(bulletData.m_fDelay);

			if (bSound) {
				m_Parent.m_Fighter.m_Pet.PlayAttackShotSound(bulletData.m_fDelay);
			}

			for (int i = 0; i < bulletData.m_BulletData.Length; ++i) {
				// When Pop returns null, this entry is skipped for the volley and the other
				// entries still fire.
				CRokiBulletObject rokiBulletObject = (CRokiBulletObject)bulletData.m_BulletData[i].m_BulletPool.Pop();
				if (rokiBulletObject != null) {
					tempPos.Set(m_Parent.m_Fighter.m_Transform.position.x + bulletData.m_BulletData[i].m_fPositionX,
						m_Parent.m_Fighter.m_Transform.position.y + bulletData.m_BulletData[i].m_fPositionY, 0.0F);
					rokiBulletObject.m_Transform.position = tempPos;
					rokiBulletObject.m_Fighter = m_Parent.m_Fighter;
					if (rokiBulletObject.m_Sprite != null) {
						// An entry with a negative x offset gets its sprite turned 180° about Y;
						// for example -0.1 flips, while 0.0 and 0.1 do not. The root rotation is
						// reset either way.
						if (bulletData.m_BulletData[i].m_fPositionX < 0.0F) {
							rokiBulletObject.m_Transform.rotation = CUtil.m_EulerTable[0];
							rokiBulletObject.m_Sprite.rotation = CUtil.m_EulerY180;
						}
						else {
							rokiBulletObject.m_Transform.rotation = CUtil.m_EulerTable[0];
							rokiBulletObject.m_Sprite.rotation = CUtil.m_EulerTable[0];
						}
					}
					rokiBulletObject.Init(bulletData.m_BulletData[i].m_fAngle,
						bulletData.m_BulletData[i].m_fSpeed,
						bulletData.m_BulletData[i].m_fVelocity,
						bulletData.m_BulletData[i].m_CollisionPool);
					rokiBulletObject.m_nDamage = bulletData.m_BulletData[i].m_nDamage;
					// Activation comes after Init and the damage assignment, so the bullet is
					// fully set up before it becomes active.
					rokiBulletObject.m_This.SetActive(true);
				}
			}
		}

		for (int i = 0; i < bulletData.m_FireEffectData.Length; ++i) {
			if ((bulletData.m_FireEffectData[i] != null) &&
				(bulletData.m_FireEffectData[i].m_FireEffect != null)) {
				bulletData.m_FireEffectData[i].m_FireEffect.SetActive(false);
			}
		}
	}
}
