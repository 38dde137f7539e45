/*
 * Lists the resource paths of the shot and laser effect prefabs, two sizes for shots and three for
 * lasers. It also defines a pooled collision effect that draws above its surroundings, plays its
 * animation when enabled and pushes itself back into its pool when the clip ends.
 */
using UnityEngine;
using BurusiBulletData;

namespace BurusiBulletData
{
	public class CBulletPrefabsPath
	{
		/// <summary>
		/// Each array is ordered by the size suffix in its paths, so one index picks the same size
		/// across the shot arrays or across the laser arrays.
		/// </summary>
		public static string[] g_burusi_shot_fire_effect = new string[]{"PetAttack:burusi_shot_fire_effect_s", "PetAttack:burusi_shot_fire_effect_m"};
		public static string[] g_burusi_shot_collision_effect = new string[]{"PetAttack:burusi_shot_collision_effect_s", "PetAttack:burusi_shot_collision_effect_m"};
		public static string[] g_burusi_shot_a = new string[]{"PetAttack:burusi_shot_a_s", "PetAttack:burusi_shot_a_m"};
		public static string[] g_burusi_shot_b = new string[]{"PetAttack:burusi_shot_b_s", "PetAttack:burusi_shot_b_m"};
		public static string[] g_burusi_laser_fire_effect = new string[]{"PetAttack:burusi_laser_fire_effect_s", "PetAttack:burusi_laser_fire_effect_m", "PetAttack:burusi_laser_fire_effect_l"};
		public static string[] g_burusi_laser = new string[]{"PetAttack:burusi_laser_s", "PetAttack:burusi_laser_m", "PetAttack:burusi_laser_l"};
		public static string[] g_burusi_laser_collision_effect = new string[]{"PetAttack:burusi_laser_collision_effect_s", "PetAttack:burusi_laser_collision_effect_m", "PetAttack:burusi_laser_collision_effect_l"};
	}
}


public class CBurusiCollisionEffectObject : CObject
{
	public tk2dSpriteAnimator			m_Animator;


	void Start()
	{
		tk2dSprite[] sprites;
	
		sprites = GetComponentsInChildren<tk2dSprite>();
		for(int i=0; i<sprites.Length; ++i)
			sprites[i].SortingOrder += 5;
	}

	void OnEnable()
	{
		m_Animator.Play();		
		// Assigning the handler on every enable replaces it rather than adding another, so each
		// playback returns the object to the pool once.
		m_Animator.AnimationCompleted = delegate(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip) {
			m_ObjectPool.Push(this);
		};
	}
}
