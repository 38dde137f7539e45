using UnityEngine;

/// <summary>The pets and mini-pets the fighter loads by their tables' ename ("Prefabs:Pet/..." and
/// "Prefabs:MiniPet/..."): each one's class, id, sounds and attach points, and the Hirow and Kiniro
/// pets' skill flags. Their bullets and effects need no entry: each is a blank prefab whose
/// GetComponent adds the component the code asks for. The laser blocks' m_LaserCtrl is set at run
/// time to the beam's control object; in the prefab it holds a disabled one, so that no live blank
/// control object (which would run with no beam) is put there in its place.</summary>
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
		Blocks<CBurusiLaserObject, CBurusiLaserControlObject>(BurusiBulletData.CBulletPrefabsPath.g_burusi_laser);
		Blocks<CRokiLaserObject, CRokiLaserControlObject>(RokiBulletData.CBulletPrefabsPath.g_roki_laser);
		Blocks<CKioLaserObject, CKioLaserControlObject>(KioBulletData.CBulletPrefabsPath.g_kio_laser);
		Blocks<CBuriLaserObject, CBuriLaserControlObject>(BuriBulletData.CBulletPrefabsPath.g_buri_laser);
		Blocks<CSpecialLaserObject, CSpecialLaserControlObject>(SpecialBulletData.CBulletPrefabsPath.g_special_laser);
	}

	static void Blocks<TBlock, TCtrl>(string[] paths) where TBlock : MonoBehaviour where TCtrl : MonoBehaviour
	{
		foreach (string path in paths)
		{
			string name = path.Substring(path.IndexOf(':') + 1);
			Engine.Prefabs["AssetBundle/" + path.Replace(':', '/')] = () =>
			{
				GameObject root = new GameObject(name);
				TBlock block = root.AddComponent<TBlock>();
				GameObject ctrl = new GameObject("m_LaserCtrl");
				ctrl.transform.SetParent(root.transform, false);
				TCtrl c = ctrl.AddComponent<TCtrl>();
				c.enabled = false;
				typeof(TBlock).GetField("m_LaserCtrl").SetValue(block, c);
				return root;
			};
		}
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
