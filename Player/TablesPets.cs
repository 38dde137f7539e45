using UnityEngine;

/// <summary>The pets and mini-pets the fighter loads by their tables' ename ("Prefabs:Pet/..." and
/// "Prefabs:MiniPet/..."): each one's class, id, sounds and attach points, and the Hirow and Kiniro
/// pets' skill flags. Their bullets and laser blocks carry a trigger collider, so that they hit the
/// enemies (whose colliders have the rigid bodies); a block's sprite is 0.3 high, which spaces the
/// blocks along the beam. A bullet's m_Fighter and a block's m_LaserCtrl are set at run time (to the
/// fighter, to the beam's control object); in the prefab they point at a blank one outside it, so that
/// no blank part (a live control object would run with no beam) is put in each copy. The effects need
/// no entry: each is a blank prefab whose GetComponent adds the component the code asks for.</summary>
public static partial class Tables
{
	static void RegisterPets()
	{
		string[] pets = { "roki_1", "burusi_1", "hirow_1", "kiniro_1", "hirow_2", "kiniro_2", "hirow_3", "kiniro_3" };
		string[] miniPets = { "robin_1", "buri_1", "hicon_1", "kio_1", "hicon_2", "kio_2", "hicon_3", "kio_3" };
		for (int i = 0; i < pets.Length; i++)
		{
			int id = i;
			Engine.Prefabs["AssetBundle/Prefabs/Pet/" + pets[id]] = () => Pet(pets[id], id);
			Engine.Prefabs["AssetBundle/Prefabs/MiniPet/" + miniPets[id]] = () => MiniPet(miniPets[id]);
		}
		Bullets<CBurusiBulletObject>(BurusiBulletData.CBulletPrefabsPath.g_burusi_shot_a, BurusiBulletData.CBulletPrefabsPath.g_burusi_shot_b);
		Bullets<CRokiBulletObject>(RokiBulletData.CBulletPrefabsPath.g_roki_shot);
		Bullets<CHirowBulletObject>(HirowBulletData.CBulletPrefabsPath.g_hirow_shot_a, HirowBulletData.CBulletPrefabsPath.g_hirow_shot_b, HirowBulletData.CBulletPrefabsPath.g_hirow_shot_d);
		Bullets<CKiniroBulletObject>(KiniroBulletData.CBulletPrefabsPath.g_kiniro_shot_a, KiniroBulletData.CBulletPrefabsPath.g_kiniro_shot_b, KiniroBulletData.CBulletPrefabsPath.g_kiniro_laser);
		Bullets<CHiconBulletObject>(HiconBulletData.CBulletPrefabsPath.g_hicon_shot);
		Bullets<CRobinBulletObject>(RobinBulletData.CBulletPrefabsPath.g_robin_shot);
		Blocks<CBurusiLaserObject>(typeof(CBurusiLaserControlObject), BurusiBulletData.CBulletPrefabsPath.g_burusi_laser);
		Blocks<CRokiLaserObject>(typeof(CRokiLaserControlObject), RokiBulletData.CBulletPrefabsPath.g_roki_laser);
		Blocks<CKioLaserObject>(typeof(CKioLaserControlObject), KioBulletData.CBulletPrefabsPath.g_kio_laser);
		Blocks<CBuriLaserObject>(typeof(CBuriLaserControlObject), BuriBulletData.CBulletPrefabsPath.g_buri_laser);
		Blocks<CSpecialLaserObject>(typeof(CSpecialLaserControlObject), SpecialBulletData.CBulletPrefabsPath.g_special_laser);
		Blocks<CHirowLaserObject>(null, HirowBulletData.CBulletPrefabsPath.g_hirow_laser_a, HirowBulletData.CBulletPrefabsPath.g_hirow_laser_b, HirowBulletData.CBulletPrefabsPath.g_hirow_laser_c);
	}

	/// <summary>Registers a builder for every "collection:name" path of the tables.</summary>
	static void Each(string[][] tables, System.Func<string, GameObject> build)
	{
		foreach (string[] paths in tables)
			foreach (string path in paths)
			{
				string name = path.Substring(path.IndexOf(':') + 1);
				Engine.Prefabs["AssetBundle/" + path.Replace(':', '/')] = () => build(name);
			}
	}

	static T Hit<T>(GameObject root) where T : Collider2D
	{
		T col = root.AddComponent<T>();
		col.isTrigger = true;
		return col;
	}

	/// <summary>Points the field at a blank component of that type outside the prefab, which its copies
	/// share, where a null field would give every pooled copy a blank part of its own.</summary>
	static void Outside(Component c, string field, System.Type type)
	{
		c.GetType().GetField(field).SetValue(c, new GameObject(field).AddComponent(type));
	}

	static void Bullets<T>(params string[][] tables) where T : Component
	{
		Each(tables, name =>
		{
			GameObject root = new GameObject(name);
			Outside(root.AddComponent<T>(), "m_Fighter", typeof(CFighter));
			Hit<CircleCollider2D>(root).radius = 0.1f;
			return root;
		});
	}

	static void Blocks<TBlock>(System.Type ctrlType, params string[][] tables) where TBlock : MonoBehaviour
	{
		Each(tables, name =>
		{
			GameObject root = new GameObject(name);
			TBlock block = root.AddComponent<TBlock>();
			tk2dSprite sprite = root.AddComponent<tk2dSprite>();
			sprite.Collection = root.AddComponent<tk2dSpriteCollectionData>();
			sprite.Collection.spriteSize = new Vector3(0.3f, 0.3f, 0f);
			if (typeof(TBlock).GetField("m_Sprite") != null)
				typeof(TBlock).GetField("m_Sprite").SetValue(block, sprite);
			Hit<BoxCollider2D>(root).size = new Vector2(0.3f, 0.3f);
			if (ctrlType != null)
				Outside(block, "m_LaserCtrl", ctrlType);
			return root;
		});
	}

	static AudioClip Clip(string name) { return new AudioClip { name = name, length = 0.6f }; }

	static GameObject Pet(string name, int id)
	{
		GameObject root = new GameObject(name);
		CPet pet;
		if (name.StartsWith("roki")) pet = root.AddComponent<CRoki>();
		else if (name.StartsWith("burusi")) pet = root.AddComponent<CBurusi>();
		else if (name.StartsWith("hirow")) pet = root.AddComponent<CHirow>();
		else pet = root.AddComponent<CKiniro>();
		pet.m_nID = id;
		pet.m_bHirowSkill = pet is CHirow;
		pet.m_bKiniroSkill = pet is CKiniro;
		pet.m_AudioClipShot = new[] { Clip(name + "_shot") };
		pet.m_AudioClipLaser = new[] { Clip(name + "_laser") };
		pet.m_AttachPoint = new Transform[2];
		for (int i = 0; i < 2; i++)
		{
			pet.m_AttachPoint[i] = new GameObject("AttachPoint" + i).transform;
			pet.m_AttachPoint[i].SetParent(root.transform, false);
			pet.m_AttachPoint[i].localPosition = new Vector3(0f, 0.3f + 0.2f * i, 0f);
		}
		root.AddComponent<Animation>();
		return root;
	}

	static GameObject MiniPet(string name)
	{
		GameObject root = new GameObject(name);
		CMiniPet miniPet;
		if (name.StartsWith("robin")) miniPet = root.AddComponent<CRobin>();
		else if (name.StartsWith("buri")) miniPet = root.AddComponent<CBuri>();
		else if (name.StartsWith("hicon")) miniPet = root.AddComponent<CHicon>();
		else miniPet = root.AddComponent<CKio>();
		miniPet.m_fMoveSpeed = 10f;
		miniPet.m_AudioClipAttack = new[] { Clip(name + "_attack") };
		return root;
	}
}
