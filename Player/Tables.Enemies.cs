using System;
using System.Collections.Generic;
using System.Reflection;
using SimpleJSON;
using UnityEngine;

/// <summary>The enemies' part of the prefab table: the enemy prefabs of CAttachEnemyList and the bosses,
/// built from Resources/Enemies.json, and the pieces they use: the enemy bullets and their manager, the
/// explosion, the max power item, and the ambers, amber scores, fragments and levis of the game system's pools.</summary>
public static partial class Tables
{
	static JSONNode s_Enemies;

	static void RegisterEnemies()
	{
		s_Enemies = JSON.Parse(Resources.Load<TextAsset>("Enemies").text);
		foreach (KeyValuePair<string, JSONNode> e in (JSONClass)s_Enemies["prefabs"])
		{
			string path = e.Key;
			Engine.Prefabs["AssetBundle/" + path] = () => Enemy(path);
		}
		Engine.Prefabs["GameSystem/BulletManager"] = BulletManager;
		Engine.Prefabs["GameSystem/EnemyBullet"] = () => Bullet("EnemyBullet");
		Engine.Prefabs["GameSystem/EnemyBossBullet"] = () => Bullet("EnemyBossBullet");
		Engine.Prefabs["GameSystem/Explosion"] = Explosion;
		Engine.Prefabs["AssetBundle/EnemyCommon/item_power"] = ItemPower;
		Engine.Prefabs["GameSystem/Amber"] = () => Pooled<CAmber>("Amber", true);
		Engine.Prefabs["GameSystem/AmberScore"] = () => Pooled<CAmberScore>("AmberScore", false);
		Engine.Prefabs["GameSystem/Fragment"] = () => Pooled<CFragment>("Fragment", true);
		Engine.Prefabs["GameSystem/Levi"] = () => Pooled<CLevi>("Levi", true);
	}

	static T Part<T>(GameObject parent, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return typeof(T) == typeof(Transform) ? (T)(Component)go.transform : go.AddComponent<T>();
	}

	static GameObject Enemy(string path)
	{
		JSONNode d = s_Enemies["prefabs"][path];
		JSONNode kind = s_Enemies["kinds"][d["kind"].Value];
		GameObject root = new GameObject(path.Substring(path.IndexOf('/') + 1));
		root.tag = kind["tag"].Value;
		string cls = d["class"].Value;
		CEnemyBase enemy = (CEnemyBase)root.AddComponent(Type.GetType((cls == "" ? "enemy_zako" : cls) + ", Game"));
		enemy.m_nHealth = kind["hp"].AsInt;
		enemy.m_nScore = kind["score"].AsInt;
		for (int i = 0; i < 4; i++) enemy.m_nAmber[i] = kind["amber"][i].AsInt;
		enemy.m_Explosion = Engine.LoadPrefab("GameSystem/Explosion");
		Part<CGameObjectCenter>(root, "Center");
		if (kind["radius"].AsFloat > 0f)
		{
			CircleCollider2D col = root.AddComponent<CircleCollider2D>();
			col.isTrigger = true;
			col.radius = kind["radius"].AsFloat;
			root.AddComponent<Rigidbody2D>().isKinematic = true;
			enemy.m_Collider = col;
		}

		int nParts = d["parts"].Value == "" ? 1 : d["parts"].AsInt;
		enemy.m_EnemyInfoList = new CEnemyBase.CEnemyInfo[nParts];
		enemy.m_SpriteList = new tk2dSprite[nParts];
		for (int i = 0; i < nParts; i++)
		{
			tk2dSprite sprite = Part<tk2dSprite>(root, "Part" + i);
			sprite.gameObject.AddComponent<tk2dSpriteAnimator>();
			enemy.m_SpriteList[i] = sprite;
			enemy.m_EnemyInfoList[i] = new CEnemyBase.CEnemyInfo { m_Sprite = sprite, m_Transform = sprite.transform, m_thisGameObject = sprite.gameObject };
		}

		JSONNode shooters = d["shooters"] is JSONArray ? d["shooters"] : kind["shooters"];
		foreach (JSONNode seqs in shooters.Childs)
		{
			CEnemyShooter shooter = root.AddComponent<CEnemyShooter>();
			shooter.m_Enemy = enemy;
			shooter.m_ShootingTransform = new Transform[] { Part<Transform>(root, "Gun") };
			List<CBulletSequence> list = new List<CBulletSequence>();
			foreach (JSONNode s in seqs.Childs)
			{
				CBulletSequence seq = new CBulletSequence();
				seq.m_ShootPatternIndex = (CBulletSequence.SHOOT_PATTERN)Enum.Parse(typeof(CBulletSequence.SHOOT_PATTERN), s["pattern"].Value);
				seq.m_fSequenceDelay = s["delay"].AsFloat;
				seq.m_fShootPatternParameter = new float[s["params"].Count];
				for (int i = 0; i < seq.m_fShootPatternParameter.Length; i++) seq.m_fShootPatternParameter[i] = s["params"][i].AsFloat;
				list.Add(seq);
			}
			shooter.m_BulletSequence = list.ToArray();
		}
		if (kind["boss"].AsBool)
		{
			enemy.IsBoss = true;
			st_Boss_shooter boss = root.AddComponent<st_Boss_shooter>();
			boss.m_bLoop = true;
			boss.m_fCheckTime = kind["checkTime"].AsFloat;
			// Parts of the body that pass their hits on to it.
			for (int i = 0; i < kind["hitparts"].AsInt; i++)
			{
				enemy_damaged part = Part<enemy_damaged>(root, "Hit" + i);
				part.m_Body = enemy;
				part.transform.localPosition = new Vector3(i % 2 == 0 ? -1.2f : 1.2f, -0.3f, 0f);
				part.gameObject.tag = root.tag;
				CircleCollider2D col = part.gameObject.AddComponent<CircleCollider2D>();
				col.isTrigger = true;
				col.radius = 0.5f;
			}
		}

		foreach (KeyValuePair<string, JSONNode> f in Fields(d["fields"]))
		{
			FieldInfo field = enemy.GetType().GetField(f.Key);
			JSONNode v = f.Value;
			object value = field.FieldType == typeof(Vector3) ? new Vector3(v[0].AsFloat, v[1].AsFloat, v[2].AsFloat)
				: field.FieldType == typeof(bool) ? v.AsBool : Convert.ChangeType(v.AsFloat, field.FieldType);
			field.SetValue(enemy, value);
		}
		foreach (KeyValuePair<string, JSONNode> f in Fields(d["arrays"]))
		{
			FieldInfo field = enemy.GetType().GetField(f.Key);
			field.SetValue(enemy, Array.CreateInstance(field.FieldType.GetElementType(), f.Value.AsInt));
		}
		foreach (KeyValuePair<string, JSONNode> f in Fields(d["refs"]))
		{
			FieldInfo field = enemy.GetType().GetField(f.Key);
			GameObject prefab = Engine.LoadPrefab(f.Value.Value);
			field.SetValue(enemy, field.FieldType == typeof(GameObject) ? (object)prefab : prefab.GetComponent(field.FieldType));
		}
		foreach (JSONNode child in d["children"].Childs)
		{
			Enemy(child.Value).transform.SetParent(root.transform, false);
		}
		return root;
	}

	static List<KeyValuePair<string, JSONNode>> Fields(JSONNode node)
	{
		List<KeyValuePair<string, JSONNode>> list = new List<KeyValuePair<string, JSONNode>>();
		if (node is JSONClass) foreach (KeyValuePair<string, JSONNode> kv in (JSONClass)node) list.Add(kv);
		return list;
	}

	static GameObject Bullet(string name)
	{
		GameObject root = new GameObject(name);
		root.tag = "enemyBullet";
		CBullet bullet = root.AddComponent<CBullet>();
		root.AddComponent<CBulletCollision>().m_Parent = bullet;
		root.AddComponent<tk2dSprite>();
		CircleCollider2D col = root.AddComponent<CircleCollider2D>();
		col.isTrigger = true;
		col.radius = 0.08f;
		root.AddComponent<Rigidbody2D>().isKinematic = true;
		return root;
	}

	static GameObject BulletManager()
	{
		CBulletManager manager = new GameObject("BulletManager").AddComponent<CBulletManager>();
		manager.m_BulletPrefab = Engine.LoadPrefab("GameSystem/EnemyBullet").GetComponent<CBullet>();
		manager.m_BossBulletPrefab = Engine.LoadPrefab("GameSystem/EnemyBossBullet").GetComponent<CBullet>();
		return manager.gameObject;
	}

	/// <summary>One blast that plays once, then the explosion goes.</summary>
	static GameObject Explosion()
	{
		GameObject root = new GameObject("Explosion");
		CExplosionCtrl ctrl = root.AddComponent<CExplosionCtrl>();
		tk2dSpriteAnimator blast = Part<tk2dSpriteAnimator>(root, "Blast");
		blast.gameObject.AddComponent<tk2dSprite>();
		blast.gameObject.SetActive(false);
		ctrl.ExplosionList = new CExplosion[] { new CExplosion { Explosion = blast } };
		return root;
	}

	static GameObject ItemPower()
	{
		GameObject root = new GameObject("item_power");
		root.tag = "item";
		item_power item = root.AddComponent<item_power>();
		item.m_EffectTexture = new Texture2D[] { new Texture2D(), new Texture2D(), new Texture2D(), new Texture2D() };
		CircleCollider2D col = root.AddComponent<CircleCollider2D>();
		col.isTrigger = true;
		col.radius = 0.3f;
		root.AddComponent<Rigidbody2D>().isKinematic = true;
		return root;
	}

	/// <summary>A pooled object with its animated sprite (a child's for the ambers and levis); bodies are
	/// pushed and fall, and an amber's collider is what the fighter picks up.</summary>
	static GameObject Pooled<T>(string name, bool bBody) where T : CObject
	{
		GameObject root = new GameObject(name);
		T obj = root.AddComponent<T>();
		tk2dSpriteAnimator animator = typeof(T) == typeof(CAmber) || typeof(T) == typeof(CLevi) ? Part<tk2dSpriteAnimator>(root, "Sprite") : root.AddComponent<tk2dSpriteAnimator>();
		animator.gameObject.AddComponent<tk2dSprite>();
		if (obj is CAmber) ((CAmber)(object)obj).m_Animator = animator;
		if (bBody)
		{
			root.AddComponent<Rigidbody2D>();
		}
		if (obj is CAmber)
		{
			CircleCollider2D col = root.AddComponent<CircleCollider2D>();
			col.isTrigger = true;
			col.radius = 0.15f;
		}
		return root;
	}
}
