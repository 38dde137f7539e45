/*
 * Builds and drives the laser attack of a mini-pet. InitAttack picks a factory by the pet's m_nID
 * (3, 5 or 7). Each factory reads that pet's damage from the BP2Net mini-pet table and wraps one
 * KioBulletData.CKioLaser in a CKioLaserAttack. Attack, StopAttack and Release then forward to
 * that object. The three factories differ only in which table row they read, and the attack object
 * is the only field this class adds.
 */
using UnityEngine;

public class CKio : CMiniPet 
{

	/// <summary>
	/// Created in InitAttack; every other override dereferences it, so InitAttack has to run before
	/// Attack, StopAttack or Release.
	/// </summary>
	private CKioAttack	m_LaserAttack;

	protected override void InitAttack(int nAttackLevel)
	{

		// Init must follow creation: it positions the laser's control object at the pet plus its
		// offset and parents it under this pet's transform.
		m_LaserAttack = CreateLaserAttack(nAttackLevel);
		m_LaserAttack.Init(this);
		
	}

	public override void Release()
	{
		// Destroys the laser's control GameObject through CKioLaserAttack.Release.
		m_LaserAttack.Release();
	}
	
	
	
	public override void Attack() 
	{

		// Hands the pet's fighter to the laser's control object and then activates it.
		m_LaserAttack.StartAttack();

	}
	

	public override void StopAttack()
	{
		// Only deactivates the control object, which stays parented under the pet so Attack can
		// activate it again.
		m_LaserAttack.StopAttack();
	}
	
	
	
	
	/// <summary>
	/// Chooses the factory from m_nID: 3 gives CreateKioAttack, 5 CreateKioGreenAttack and 7
	/// CreateKioBlueAttack, and each of those reads the table row with the same number.
	/// </summary>
	private CKioAttack CreateLaserAttack(int nLevel) 
	{ 
       CKioAttack attack = null;

	   if(m_nID == 3)
	      attack = CreateKioAttack(nLevel); 
	   else if(m_nID == 5)
	      attack = CreateKioGreenAttack(nLevel);
	   else if(m_nID == 7)
	      attack = CreateKioBlueAttack(nLevel);

       return attack;
	}


    // =========================================================================
    // Kio Attack
    // =========================================================================
	private CKioAttack CreateKioAttack(int nLevel) 
	{ 
       CKioAttack attack = null;
	   // nLevel goes both to GetIntFromSplitString, together with row 3's "damage" string from the
	   // MiniPets table, and to the enum offsets below, so the damage and the laser, fire and
	   // collision types all follow the same level.
	   int nDamage = BP2Net.Instance.GetIntFromSplitString((string)BP2Net.Instance.tblMiniPet["MiniPets"][3]["damage"],nLevel);
	 
       // One CKioLaser is built from these positional arguments: damage, 0.0, 0.1, 30, laser type,
       // fire effect and collision effect. Each enum value is LV1 plus nLevel, so nLevel 2 gives
       // LV1 + 2 for all three. nLevel must keep that sum inside the range each enum defines.
       attack  = new CKioLaserAttack(new CKioLaserLevelData()
                                                         {			
			                                                  m_Laser = new KioBulletData.CKioLaser[] 
													          { 
																	new KioBulletData.CKioLaser(
																								 nDamage,
																	                             0.0f,

																	  
		                                                                                        0.1f,
                                                                                                30,

																	                            (KioBulletData.KIO_LASER)((int)KioBulletData.KIO_LASER.LV1 + (int)nLevel),

																	
																								new KioBulletData.CKioLaserFireEffectData((KioBulletData.KIO_LASER_FIRE_EFFECT)((int)KioBulletData.KIO_LASER_FIRE_EFFECT.LV1 + (int)nLevel)),

																								  new KioBulletData.CKioLaserCollisionEffectData((KioBulletData.KIO_LASER_COLLISION_EFFECT)((int)KioBulletData.KIO_LASER_COLLISION_EFFECT.LV1 + (int)nLevel))																		 
																	           
																				 )
																				 
																				  
																				
																	

															          
																}
    
    
															});



       return attack;

	}



    // =========================================================================
    // Kio Green Attack
    // =========================================================================
	private CKioAttack CreateKioGreenAttack(int nLevel) 
	{ 
       CKioAttack attack = null;
	   // Same as CreateKioAttack except that damage comes from row 5 of the MiniPets table; the
	   // laser built below is otherwise identical.
	   int nDamage = BP2Net.Instance.GetIntFromSplitString((string)BP2Net.Instance.tblMiniPet["MiniPets"][5]["damage"],nLevel);
	 
       attack  = new CKioLaserAttack(new CKioLaserLevelData()
                                                         {			
			                                                  m_Laser = new KioBulletData.CKioLaser[] 
													          { 
																	new KioBulletData.CKioLaser(
																								 nDamage,
																	                             0.0f,

																	  
		                                                                                        0.1f,
                                                                                                30,

																	                            (KioBulletData.KIO_LASER)((int)KioBulletData.KIO_LASER.LV1 + (int)nLevel),

																	
																								new KioBulletData.CKioLaserFireEffectData((KioBulletData.KIO_LASER_FIRE_EFFECT)((int)KioBulletData.KIO_LASER_FIRE_EFFECT.LV1 + (int)nLevel)),

																								  new KioBulletData.CKioLaserCollisionEffectData((KioBulletData.KIO_LASER_COLLISION_EFFECT)((int)KioBulletData.KIO_LASER_COLLISION_EFFECT.LV1 + (int)nLevel))																		 
																	           
																				 )
																				 
																				  
																				
																	

															          
																}
    
    
															});



       return attack;

	}
    
    // =========================================================================
    // Kio Blue Attack
    // =========================================================================
    private CKioAttack CreateKioBlueAttack(int nLevel) 
	{ 
       CKioAttack attack = null;
	   // Reads damage from row 7; the rest matches the other two factories, including the LV1 +
	   // nLevel offsets.
	   int nDamage = BP2Net.Instance.GetIntFromSplitString((string)BP2Net.Instance.tblMiniPet["MiniPets"][7]["damage"],nLevel);
	 
       attack  = new CKioLaserAttack(new CKioLaserLevelData()
                                                         {			
			                                                  m_Laser = new KioBulletData.CKioLaser[] 
													          { 
																	new KioBulletData.CKioLaser(
																								 nDamage,
																	                             0.0f,

																	  
		                                                                                        0.1f,
                                                                                                30,

																	                            (KioBulletData.KIO_LASER)((int)KioBulletData.KIO_LASER.LV1 + (int)nLevel),

																	
																								new KioBulletData.CKioLaserFireEffectData((KioBulletData.KIO_LASER_FIRE_EFFECT)((int)KioBulletData.KIO_LASER_FIRE_EFFECT.LV1 + (int)nLevel)),

																								  new KioBulletData.CKioLaserCollisionEffectData((KioBulletData.KIO_LASER_COLLISION_EFFECT)((int)KioBulletData.KIO_LASER_COLLISION_EFFECT.LV1 + (int)nLevel))																		 
																	           
																				 )
																				 
																				  
																				
																	

															          
																}
    
    
															});



       return attack;

	}
	
}
