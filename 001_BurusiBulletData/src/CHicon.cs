/*
 * CHicon is a mini pet that builds one shot attack from its ID and attack level, then passes
 * Attack, StopAttack and Release straight to that attack. Each builder reads the level's damage
 * from the mini pet table and wraps it in a CHiconShotAttack. That attack holds one bullet setup
 * with one fire effect and one bullet. The level picks the fire effect, the shot sprite and,
 * through the effect table, the collision size. InitAttack must run first, because the other three
 * methods dereference m_ShotAttack.
 */
using UnityEngine;

public class CHicon : CMiniPet
{
	CHiconAttack m_ShotAttack = null;

	/// <summary>
	/// Maps the level index to a collision effect size in blocks of five: 0-4 S, 5-9 M, 10-14 L,
	/// 15-19 LL. For example, level 7 gives M, and a level outside 0-19 throws
	/// IndexOutOfRangeException when indexed.
	/// </summary>
	HiconBulletData.HICON_SHOT_COLLISION_EFFECT[] effect = new HiconBulletData.HICON_SHOT_COLLISION_EFFECT[]{
		HiconBulletData.HICON_SHOT_COLLISION_EFFECT.S, 
		HiconBulletData.HICON_SHOT_COLLISION_EFFECT.S, 
		HiconBulletData.HICON_SHOT_COLLISION_EFFECT.S, 
		HiconBulletData.HICON_SHOT_COLLISION_EFFECT.S, 
		HiconBulletData.HICON_SHOT_COLLISION_EFFECT.S, 
		HiconBulletData.HICON_SHOT_COLLISION_EFFECT.M, 
		HiconBulletData.HICON_SHOT_COLLISION_EFFECT.M, 
		HiconBulletData.HICON_SHOT_COLLISION_EFFECT.M, 
		HiconBulletData.HICON_SHOT_COLLISION_EFFECT.M, 
		HiconBulletData.HICON_SHOT_COLLISION_EFFECT.M, 
		HiconBulletData.HICON_SHOT_COLLISION_EFFECT.L, 
		HiconBulletData.HICON_SHOT_COLLISION_EFFECT.L, 
		HiconBulletData.HICON_SHOT_COLLISION_EFFECT.L, 
		HiconBulletData.HICON_SHOT_COLLISION_EFFECT.L, 
		HiconBulletData.HICON_SHOT_COLLISION_EFFECT.L, 
		HiconBulletData.HICON_SHOT_COLLISION_EFFECT.LL, 
		HiconBulletData.HICON_SHOT_COLLISION_EFFECT.LL, 
		HiconBulletData.HICON_SHOT_COLLISION_EFFECT.LL, 
		HiconBulletData.HICON_SHOT_COLLISION_EFFECT.LL, 
		HiconBulletData.HICON_SHOT_COLLISION_EFFECT.LL,
	};
		
	/// <summary>
	/// Creates the attack and binds it to this pet so the coroutine can later run on this
	/// MonoBehaviour.
	/// </summary>
	protected override void InitAttack (int nAttackLevel)
	{
		m_ShotAttack = CreateShotAttack(nAttackLevel);
		m_ShotAttack.Init(this);
	}

	public override void Release ()
	{
		m_ShotAttack.Release();
	}
	
	public override void Attack ()
	{
		m_ShotAttack.StartAttack();
	}
	public override void StopAttack ()
	{
		m_ShotAttack.StopAttack();
	}

	CHiconAttack CreateShotAttack(int nLevel)
	{
		CHiconAttack attack = null;
		// Only IDs 2, 4 and 6 have an attack, and any other ID leaves attack null.
		if(m_nID == 2) attack = CreateHiconAttack(nLevel);
		else if(m_nID == 4) attack = CreateHiconRedAttack(nLevel);
		else if(m_nID == 6) attack = CreateHiconGoldAttack(nLevel);

		return attack;
	}

	CHiconAttack CreateHiconAttack(int nLevel)
	{
		CHiconAttack attack = null;

		// Takes the damage string of table entry 2 and passes it with nLevel to
		// GetIntFromSplitString to get this level's damage.
		int base_damage = BP2Net.Instance.GetIntFromSplitString((string)BP2Net.Instance.tblMiniPet["MiniPets"][2]["damage"], nLevel);

		// The level is cast directly to the fire-effect and shot enums, so each level value must
		// exist as a member of both.
		attack = new CHiconShotAttack(
			new CHiconShotLevelData
		{
			m_ShotA = new HiconBulletData.CHiconBullet(0.1f,
						new HiconBulletData.CHiconFireEffectData[]{new HiconBulletData.CHiconFireEffectData(
							(HiconBulletData.HICON_SHOT_FIRE_EFFECT)(0+nLevel),
							0, 0.2f, 0)}, 
					
						new HiconBulletData.CHiconBulletData[]{new HiconBulletData.CHiconBulletData(
							base_damage,

							(HiconBulletData.HICON_SHOT)(0+nLevel),
							effect[nLevel],
						3, 0.2f, 0, 0.3f, 0)})
		});

		return attack;
	}
	/// <summary>
	/// Builds the same bullet layout as CreateHiconAttack, and only the damage row (entry 4)
	/// differs.
	/// </summary>
	CHiconAttack CreateHiconRedAttack(int nLevel)
	{
		CHiconAttack attack = null;

		int base_damage = BP2Net.Instance.GetIntFromSplitString((string)BP2Net.Instance.tblMiniPet["MiniPets"][4]["damage"], nLevel);

		attack = new CHiconShotAttack(
			new CHiconShotLevelData
			{
				m_ShotA = new HiconBulletData.CHiconBullet(0.1f,
					new HiconBulletData.CHiconFireEffectData[]{new HiconBulletData.CHiconFireEffectData(
							(HiconBulletData.HICON_SHOT_FIRE_EFFECT)(0+nLevel),
							0, 0.2f, 0)}, 
					
					new HiconBulletData.CHiconBulletData[]{new HiconBulletData.CHiconBulletData(
							base_damage,

							(HiconBulletData.HICON_SHOT)(0+nLevel),
							effect[nLevel],
						3, 0.2f, 0, 0.3f, 0)})
			});
		
		return attack;
	}
	/// <summary>
	/// Builds the same bullet layout as CreateHiconAttack, and only the damage row (entry 6)
	/// differs.
	/// </summary>
	CHiconAttack CreateHiconGoldAttack(int nLevel)
	{
		CHiconAttack attack = null;

		int base_damage = BP2Net.Instance.GetIntFromSplitString((string)BP2Net.Instance.tblMiniPet["MiniPets"][6]["damage"], nLevel);

		attack = new CHiconShotAttack(
			new CHiconShotLevelData
			{
				m_ShotA = new HiconBulletData.CHiconBullet(0.1f,
					new HiconBulletData.CHiconFireEffectData[]{new HiconBulletData.CHiconFireEffectData(
							(HiconBulletData.HICON_SHOT_FIRE_EFFECT)(0+nLevel),
							0, 0.2f, 0)}, 
					
					new HiconBulletData.CHiconBulletData[]{new HiconBulletData.CHiconBulletData(
							base_damage,
							(HiconBulletData.HICON_SHOT)(0+nLevel),
							effect[nLevel],
						3, 0.2f, 0, 0.3f, 0)})
			});

		return attack;
	}
}
