/*
 * Fills Engine.Scenes and Engine.Prefabs with factories for the game core, keyed by scene name or
 * prefab path, so Register must run before those keys are loaded. Each factory builds a fresh
 * GameObject tree on call, adding components and wiring their fields through the Child and Item
 * helpers. Factories that need other prefabs fetch them with Engine.LoadPrefab. Characters load
 * the bomb prefabs registered here, and the yuri characters also load their bullet and hit
 * prefabs. The game system loads Amber, AmberScore, Fragment and Levi from the enemies' table, so
 * that table must be registered too before the game system is built.
 */
using UnityEngine;

/// <summary>The game core's entries: the test game menu and game scenes, the two game-system prefabs
/// (loaded through the asset-bundle manager, which without bundles reads "AssetBundle/<bundle>/<path>"),
/// and the characters with their bombs, skill bullets and effects.</summary>
public static class GameCoreTables
{
	/// <summary>
	/// Character prefab names; the text before the underscore chooses the class in Character, so
	/// "reco_2" builds a CReco.
	/// </summary>
	static readonly string[] g_Characters = { "yuri_1", "miki_1", "reco_1", "palm_1", "reco_2", "palm_2", "reco_3", "palm_3", "yuri_2", "yuri_3", "mai_1", "kyou_1" };

	public static void Register()
	{
		// The menu scene is just one root object carrying CTestGameMenu.
		Engine.Scenes["TestGameMenu"] = () => new GameObject("TestGameMenu").AddComponent<CTestGameMenu>();
		Engine.Scenes["game"] = Game;
		// The game system key is the full asset-bundle path the loader asks for.
		Engine.Prefabs["AssetBundle/Prefabs/GameSystem/__GameSystem"] = GameSystem;
		// The stage content is the enemies' part; the core needs nothing in it.
		Engine.Prefabs["AssetBundle/GameSystem/_GameSystem"] = () => new GameObject("_GameSystem");
		foreach (string name in g_Characters)
		{
			// Each closure keeps its own copy of the name, so every key builds its own character.
			string n = name;
			// Keys look like "AssetBundle/Prefabs/Character/palm_3".
			Engine.Prefabs["AssetBundle/Prefabs/Character/" + n] = () => Character(n);
		}
		// Both bombs come from one builder; the flag picks CPalmBomb and adds a Flash child.
		Engine.Prefabs["Character/bomb"] = () => Bomb(false);
		Engine.Prefabs["Character/palm_bomb"] = () => Bomb(true);
		Engine.Prefabs["Character/yuri_bullet"] = YuriBullet;
		Engine.Prefabs["Character/yuri_hit"] = YuriHit;
	}

	/// <summary>
	/// Parenting with worldPositionStays false keeps the new object's local transform at its
	/// defaults relative to the parent. Its active state is set after parenting.
	/// </summary>
	static GameObject Child(GameObject parent, string name, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Places the child at (x, y, 0) in local space and returns the added component, so callers can
	/// wire it in one expression.
	/// </summary>
	static T Item<T>(GameObject parent, string name, float x, float y, bool active = true) where T : Component
	{
		GameObject go = Child(parent, name, active);
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go.AddComponent<T>();
	}

	static AudioClip[] Clips(string name, int n)
	{
		// Makes n empty clips, each 0.6 seconds long and named by index: Clips("bomb", 3) gives
		// bomb0, bomb1 and bomb2.
		AudioClip[] clips = new AudioClip[n];
		for (int i = 0; i < n; i++) clips[i] = new AudioClip { name = name + i, length = 0.6f };
		return clips;
	}

	/// <summary>The game scene: the two loaders and the in-game UI (tk2d buttons, tapped by name).</summary>
	static void Game()
	{
		new GameObject("GameReady").AddComponent<CGameReady>();
		new GameObject("LoadGameSystem").AddComponent<CLoadGameSystem>();

		GameObject root = new GameObject("GameUI");
		CGameUI ui = root.AddComponent<CGameUI>();
		// The boss bar starts hidden; its two checkpoint slots stay null.
		ui.m_BossHP = Item<CGameUIBossHP>(root, "BossHP", 0f, 6.53f, false);
		ui.m_BossHP.m_CheckPoint = new Transform[2];
		ui.m_1P = Item<CGameUIPlayerData>(root, "1P", -2f, 5.53f);
		ui.m_1P.m_Score = Item<CGameUIScore>(ui.m_1P.gameObject, "Score", 0f, 0f);
		ui.m_1P.m_Score.m_SocreSprite = new tk2dSprite[11];
		ui.m_1P.m_BombCount = Item<tk2dTextMesh>(ui.m_1P.gameObject, "Bomb", 1f, 0f);
		// The 2P panel exists but starts inactive, and only 1P's transform goes into
		// m_PlayerStatus.
		ui.m_2P = Item<CGameUIPlayerData>(root, "2P", 2f, 5.53f, false);
		ui.m_PlayerStatus = new[] { ui.m_1P.transform };
		ui.m_Start = Item<CGameUIStart>(root, "Start", 0f, 0f, false);
		ui.m_PopupWaitPlayer = Item<CInGamePopupWaitPlayer>(root, "PopupWaitPlayer", 0f, 0f, false);
		ui.m_AddBombEffect = Item<CGameUIAddBombEffect>(root, "AddBombEffect", 0f, 0f, false).gameObject;
		ui.m_FadeSprite = Item<tk2dSprite>(root, "Fade", 0f, 0f, false);

		ui.m_ShotButton = Item<tk2dUIItem>(root, "Shot", 0f, 0f);
		ui.m_LaserButton = Item<tk2dUIItem>(root, "Laser", 0f, 0f);
		// The laser button also gets a tk2dUIUpDownButton next to its tk2dUIItem.
		ui.m_LaserButton.gameObject.AddComponent<tk2dUIUpDownButton>();
		ui.m_BombButton = Item<tk2dUIItem>(root, "Bomb", 0f, 0f);
		ui.m_DoubleTab = Item<tk2dUIItem>(root, "DoubleTab", 0f, 0f, false).gameObject;
		ui.m_DoubleTab.AddComponent<CDoubleTabEffect>();
		ui.m_PauseButton = Item<tk2dUIItem>(root, "Pause", 2.8f, 5f);
		// Index 0 is the shot effect and index 1 the laser effect, both hidden.
		ui.m_AttackEffect = new[] { Child(root, "ShotEffect", false), Child(root, "LaserEffect", false) };
		ui.m_BombEffect = Child(root, "BombEffect", false);
		ui.m_ControlBox = Item<CGameUIControlBox>(root, "ControlBox", 0f, -4.5f);

		ui.m_MenuBackground = Child(root, "MenuBackground", false);
		ui.m_PopupWaitResume = Child(root, "PopupWaitResume", false);
		ui.m_PopupPause = Child(root, "PopupPause", false);
		ui.m_ResumeButton = Item<tk2dUIItem>(ui.m_PopupPause, "Resume", 0f, 1f);
		ui.m_QuitButton = Item<tk2dUIItem>(ui.m_PopupPause, "Quit", 0f, -1f);
		GameObject layout = Child(ui.m_PopupPause, "ButtonLayout");
		ui.m_ButtonLayout = new tk2dUIItem[4];
		// Four buttons named "A" to "D" sit at y = -2.5 with x = -2.4 + 1.6·i: -2.4, -0.8, 0.8 and
		// 2.4.
		for (int i = 0; i < 4; i++) ui.m_ButtonLayout[i] = Item<tk2dUIItem>(layout, ((char)('A' + i)).ToString(), -2.4f + 1.6f * i, -2.5f);
		ui.m_ButtonLayoutSelect = Child(layout, "Select").transform;
	}

	/// <summary>The game system: camera, sound sources, managers, the fighter and the ground.</summary>
	static GameObject GameSystem()
	{
		GameObject root = new GameObject("__GameSystem");
		CGameSystem system = root.AddComponent<CGameSystem>();

		GameObject camera = Child(root, "Main Camera");
		// The MainCamera tag lets Camera.main find this camera, and z = -10 puts it in front of
		// the 2D scene.
		camera.tag = "MainCamera";
		camera.transform.localPosition = new Vector3(0f, 0f, -10f);
		system.m_MainCamera = camera.AddComponent<Camera>();
		system.m_CameraShake = camera.AddComponent<CCameraShake>();

		system.m_AudioSource = Child(root, "Audio").AddComponent<AudioSource>();
		system.m_AudioSourceLaser = Child(root, "AudioLaser").AddComponent<AudioSource>();
		system.m_AudioSourceBGM = Child(root, "AudioBGM").AddComponent<AudioSource>();
		// Clips(name, 1)[0] yields a single clip for fields that hold one clip instead of an
		// array.
		system.m_AudioBtn = Clips("btn", 1)[0];
		system.m_AudioBtn2 = Clips("btn2", 1)[0];
		system.m_AudioWarning = Clips("warning", 1)[0];
		system.UI_BGM = Clips("bgm", 2);

		system.m_AmberManager = Child(root, "AmberManager").AddComponent<CAmberManager>();
		system.m_AmberScoreManager = Child(root, "AmberScoreManager").AddComponent<CAmberScoreManager>();
		system.m_FragmentManager = Child(root, "FragmentManager").AddComponent<CFragmentManager>();
		system.m_LeviManager = Child(root, "LeviManager").AddComponent<CLeviManager>();
		// The pooled objects' prefabs are the enemies' part (Player/Tables.Enemies.cs).
		system.m_AmberManager.m_Prefab = Engine.LoadPrefab("GameSystem/Amber").GetComponent<CAmber>();
		system.m_AmberScoreManager.m_Prefab = Engine.LoadPrefab("GameSystem/AmberScore").GetComponent<CAmberScore>();
		system.m_FragmentManager.m_Prefab = Engine.LoadPrefab("GameSystem/Fragment").GetComponent<CFragment>();
		system.m_LeviManager.m_LeviPrefab = Engine.LoadPrefab("GameSystem/Levi").GetComponent<CLevi>();
		// One coroutine holder per player, in the order 1P then 2P.
		system.m_TemporaryObject = new[] { Child(root, "TemporaryObject1P").AddComponent<CCoroutineObject>(), Child(root, "TemporaryObject2P").AddComponent<CCoroutineObject>() };
		system.m_Damaged = Child(root, "Damaged", false);
		system.m_Damaged.AddComponent<CDamagedEffect>().m_SpriteList = new tk2dSprite[1];

		GameObject ground = Child(root, "Ground");
		system.m_Ground = ground.AddComponent<CGround>();
		system.m_Ground.m_StageClear = Child(ground, "StageClear", false);

		GameObject go = Child(root, "Fighter1P");
		go.tag = "Player";
		CFighter fighter = go.AddComponent<CFighter>();
		system.m_Fighter1P = fighter;
		go.AddComponent<CTouchMove>();
		// A small trigger circle with a kinematic Rigidbody2D gives the fighter Unity 2D trigger
		// contacts without physics pushing it.
		CircleCollider2D hit = go.AddComponent<CircleCollider2D>();
		hit.radius = 0.1f;
		hit.isTrigger = true;
		go.AddComponent<Rigidbody2D>().isKinematic = true;
		fighter.m_Life = Child(go, "Life");
		fighter.m_SkillEffect = Child(go, "SkillEffect", false);
		fighter.m_SkillEffect.AddComponent<CSkillEffect>().m_bWaitTime = 1f;
		fighter.m_HirowSkillEffect = Child(go, "HirowSkillEffect", false);
		// Item returns the component, so the Mai skill effect gets its fighter without a local
		// variable.
		Item<CMaiSkillEffect>(go, "MaiSkillEffect", 0f, 0f, false).m_Fighter = fighter;
		CPetProtectorCtrl protector = Item<CPetProtectorCtrl>(go, "Protector", 0f, 0f, false);
		protector.m_Fighter = fighter;
		// Four protector slots, left null.
		protector.m_Protector = new GameObject[4];
		Item<CShield>(go, "Shield", 0f, 0f, false);
		fighter.m_AudioClipSkill = Clips("skill", 2);
		fighter.m_AudioClipDamaged = Clips("hit", 1);
		return root;
	}

	/// <summary>A character: its class by name, its sounds, its bomb and its skill's own parts.</summary>
	static GameObject Character(string name)
	{
		GameObject root = new GameObject(name);
		CCharacter c;
		// Prefixes are tested in order, and any name that matches none of yuri, miki, reco, palm
		// or mai becomes a CKyou, as "kyou_1" does.
		if (name.StartsWith("yuri"))
		{
			CYuri yuri = root.AddComponent<CYuri>();
			// Uses the yuri bullet and hit prefabs registered in Register.
			yuri.m_BulletPrefab = Engine.LoadPrefab("Character/yuri_bullet").GetComponent<CYuriBulletObject>();
			yuri.m_CollisionEffectPrefab = Engine.LoadPrefab("Character/yuri_hit").GetComponent<CYuriCollisionEffectObject>();
			c = yuri;
		}
		else if (name.StartsWith("miki"))
		{
			CMiki miki = root.AddComponent<CMiki>();
			miki.m_SkillEffect = Item<CMikiSkillEffect>(root, "SkillEffect", 0f, 0f, false).gameObject;
			c = miki;
		}
		else if (name.StartsWith("reco"))
		{
			CReco reco = root.AddComponent<CReco>();
			reco.m_SkillEffect = Item<tk2dSprite>(root, "SkillEffect", 0f, 0f, false).gameObject;
			// Fully opaque yellow.
			reco.m_ColorYellow = new Color(1f, 1f, 0f, 1f);
			c = reco;
		}
		else if (name.StartsWith("palm"))
		{
			CPalm palm = root.AddComponent<CPalm>();
			CPalmSkillEffect effect = Item<CPalmSkillEffect>(root, "SkillEffect", 0f, 0f, false);
			effect.m_Palm = palm;
			palm.m_SkillEffect = effect.gameObject;
			palm.m_SkillEffectRun = Child(root, "SkillEffectRun", false);
			c = palm;
		}
		else if (name.StartsWith("mai"))
			c = root.AddComponent<CMai>();
		else
		{
			CKyou kyou = root.AddComponent<CKyou>();
			kyou.m_SkillEffect = Child(root, "SkillEffect", false);
			c = kyou;
		}
		root.AddComponent<Animation>();
		c.m_Transform = root.transform;
		c.m_AudioClipDie = Clips("die", 2);
		c.m_AudioClipBomb = Clips("bomb", 3);
		c.m_AudioClipAppear = Clips("appear", 1)[0];
		c.m_AudioClipItem = Clips("item", 1);
		// Every character gets a 30-second skill wait and a 3-second skill.
		c.m_fSkillWaitTime = 30f;
		c.m_fSkillTime = 3f;
		// Palm characters take palm_bomb; every other character takes the plain bomb, and each
		// load builds its own object.
		c.m_Bomb = Engine.LoadPrefab(name.StartsWith("palm") ? "Character/palm_bomb" : "Character/bomb");
		return root;
	}

	/// <summary>The bomb: a screen-wide trigger that hurts every enemy and clears enemy bullets for a while.</summary>
	static GameObject Bomb(bool bPalm)
	{
		GameObject root = new GameObject(bPalm ? "palm_bomb" : "bomb");
		// CPalmBomb goes into a CCharacterBomb variable, so the shared settings below apply to
		// both kinds.
		CCharacterBomb bomb = bPalm ? root.AddComponent<CPalmBomb>() : root.AddComponent<CCharacterBomb>();
		bomb.m_nDamage = 30;
		bomb.m_fDestroyTime = 2f;
		bomb.m_bCheckUpdate = true;
		bomb.m_bSetRenderer = true;
		bomb.m_Ani = Item<tk2dSprite>(root, "Ani", 0f, 0f);
		bomb.m_Glow = Item<tk2dSprite>(root, "Glow", 0f, 0f);
		BoxCollider2D area = root.AddComponent<BoxCollider2D>();
		// A 7 by 12 trigger box centred on the bomb, with a kinematic body so its trigger contacts
		// register.
		area.size = new Vector2(7f, 12f);
		area.isTrigger = true;
		root.AddComponent<Rigidbody2D>().isKinematic = true;
		// Only the palm bomb has the animated Flash child.
		if (bPalm) Item<tk2dSpriteAnimator>(root, "Flash", 0f, 0f);
		return root;
	}

	static GameObject YuriBullet()
	{
		GameObject root = new GameObject("yuri_bullet");
		root.AddComponent<CYuriBulletObject>();
		Item<tk2dSpriteAnimator>(root, "Sprite", 0f, 0f);
		// The bullet's hit circle is a 0.15-radius trigger on a kinematic body.
		CircleCollider2D col = root.AddComponent<CircleCollider2D>();
		col.radius = 0.15f;
		col.isTrigger = true;
		root.AddComponent<Rigidbody2D>().isKinematic = true;
		return root;
	}

	static GameObject YuriHit()
	{
		GameObject root = new GameObject("yuri_hit");
		CYuriCollisionEffectObject hit = root.AddComponent<CYuriCollisionEffectObject>();
		// The hit effect's animator sits on the root itself, not on a child.
		hit.m_Animator = root.AddComponent<tk2dSpriteAnimator>();
		return root;
	}

}
