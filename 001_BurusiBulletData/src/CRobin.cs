/*
 * Builds and drives the shot attack of a mini-pet. InitAttack creates a CRobinShotAttack from one
 * bullet group whose damage comes from row 0 of the MiniPets table and whose shot, fire-effect and
 * collision-effect choices depend on the attack level. Attack, StopAttack and Release forward to
 * that object.
 */
using UnityEngine;

public class CRobin : CMiniPet 
{

	/// <summary>
	/// Set by InitAttack; the other overrides dereference it, so InitAttack must come first.
	/// </summary>
	private CRobinAttack	m_ShotAttack;

	protected override void InitAttack(int nAttackLevel)
	{

		m_ShotAttack = CreateShotAttack(nAttackLevel);
		// Init only stores the parent; firing begins with Attack.
		m_ShotAttack.Init(this);

	}
	
	public override void Release()
	{
		m_ShotAttack.Release();
	}
	
	
	public override void Attack() 
	{

		m_ShotAttack.StartAttack();

	}
	
	
	public override void StopAttack()
	{
		m_ShotAttack.StopAttack();
	}
	
	
	
	
	private CRobinAttack CreateShotAttack(int nLevel)  
	{
        CRobinAttack attack = null;



        // Collision effect size by level, five entries each: levels 0 to 4 pick S, 5 to 9 M, 10 to
        // 14 L and 15 to 19 LL, so nLevel 7 picks M. A level of 20 or more indexes past the array.
        RobinBulletData.ROBIN_SHOT_COLLISION_EFFECT[] collisionEffect = new RobinBulletData.ROBIN_SHOT_COLLISION_EFFECT[] 
	    																{  
	    		   														   RobinBulletData.ROBIN_SHOT_COLLISION_EFFECT.S,
                                                                           RobinBulletData.ROBIN_SHOT_COLLISION_EFFECT.S,
                                                                           RobinBulletData.ROBIN_SHOT_COLLISION_EFFECT.S,
                                                                           RobinBulletData.ROBIN_SHOT_COLLISION_EFFECT.S,
                                                                           RobinBulletData.ROBIN_SHOT_COLLISION_EFFECT.S,

                                                                           RobinBulletData.ROBIN_SHOT_COLLISION_EFFECT.M,
                                                                           RobinBulletData.ROBIN_SHOT_COLLISION_EFFECT.M,
                                                                           RobinBulletData.ROBIN_SHOT_COLLISION_EFFECT.M,
                                                                           RobinBulletData.ROBIN_SHOT_COLLISION_EFFECT.M,
                                                                           RobinBulletData.ROBIN_SHOT_COLLISION_EFFECT.M,

                                                                           RobinBulletData.ROBIN_SHOT_COLLISION_EFFECT.L,
                                                                           RobinBulletData.ROBIN_SHOT_COLLISION_EFFECT.L,
                                                                           RobinBulletData.ROBIN_SHOT_COLLISION_EFFECT.L,
                                                                           RobinBulletData.ROBIN_SHOT_COLLISION_EFFECT.L,
                                                                           RobinBulletData.ROBIN_SHOT_COLLISION_EFFECT.L,

                                                                           RobinBulletData.ROBIN_SHOT_COLLISION_EFFECT.LL,
                                                                           RobinBulletData.ROBIN_SHOT_COLLISION_EFFECT.LL,
                                                                           RobinBulletData.ROBIN_SHOT_COLLISION_EFFECT.LL,
                                                                           RobinBulletData.ROBIN_SHOT_COLLISION_EFFECT.LL,
                                                                           RobinBulletData.ROBIN_SHOT_COLLISION_EFFECT.LL
	    																};
	
		// Damage comes from row 0's "damage" string, passed to GetIntFromSplitString together with
		// nLevel.
		int nDamage = BP2Net.Instance.GetIntFromSplitString((string)BP2Net.Instance.tblMiniPet["MiniPets"][0]["damage"],nLevel);

        // The single bullet group fires every 0.1 s. Its one fire effect sits 0.2 higher in y at
        // angle 0, and its one bullet spawns 0.3 higher in y at angle 0 with speed 3.0 and
        // velocity 0.2. Fire-effect and shot types are LV1 plus nLevel. Building this data
        // immediately instantiates the fire effect and both object pools.
        attack  = new CRobinShotAttack(new CRobinShotLevelData()
                                                         {
                                                                m_ShotA = new RobinBulletData.CRobinBullet(0.1f, 
                                                                                                            new RobinBulletData.CRobinFireEffectData[] {new RobinBulletData.CRobinFireEffectData((RobinBulletData.ROBIN_SHOT_FIRE_EFFECT)((int)RobinBulletData.ROBIN_SHOT_FIRE_EFFECT.LV1 + nLevel), 0.0f, 0.2f, 0.0f) },
                                                                                                            
                                                                                                            new RobinBulletData.CRobinBulletData[] {
			          new RobinBulletData.CRobinBulletData(nDamage, (RobinBulletData.ROBIN_SHOT)((int)RobinBulletData.ROBIN_SHOT.LV1 + nLevel),collisionEffect[nLevel], 3.0f, 0.2f, 0.0f, 0.3f, 0.0f) })

                                                                                    
																											   
                                                             });
                                                
        return attack;
	}
	
}
