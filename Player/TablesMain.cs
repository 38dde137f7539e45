using UnityEngine;

/// <summary>The main scene, the main menu and management screens, and the popup rows whose order of
/// components matters (a toggle flips before its button's handler runs, as NGUI sends the tap). The
/// other popups need no entry: every child and component they look up is a placeholder.</summary>
public static partial class Tables
{
	static void RegisterMain()
	{
		Engine.Scenes["main"] = () =>
		{
			GameObject root = new GameObject("UI Root");
			root.AddComponent<UIRoot>().manualHeight = 1280;
			Child(root, "Camera").AddComponent<Camera>();
			Child(root, "MemoryInfo").AddComponent<UILabel>();
			Child(root, "Version").AddComponent<UILabel>();
			Child(root, "ConnectingIndicator").AddComponent<CConnectingIndicator>();
			GameObject fade = Child(root, "BlackFadeIn");
			TweenAlpha tween = fade.AddComponent<TweenAlpha>();
			tween.from = 1f;
			tween.to = 0f;
			tween.duration = 0.3f;
			fade.AddComponent<BoxCollider>();
			root.AddComponent<CSceneManager>().m_BlackFadeIn = fade;
			new GameObject("BGM").AddComponent<AudioSource>();
			new GameObject("BoxPos").AddComponent<CBoxPos>();
			// The menu scenes' game system: it holds the menu music.
			CGameSystem system = new GameObject("GameSystem").AddComponent<CGameSystem>();
			system.IsUI = true;
			system.UI_BGM = new[] { new AudioClip { name = "bgm_normal" }, new AudioClip { name = "bgm_boss" } };
		};

		// Buttons call CMainMenu's handlers (host: call CMainMenu.OnClick_Gift ...).
		Engine.Prefabs["UI/Main/MainMenu"] = () =>
		{
			GameObject go = new GameObject("MainMenu");
			CMainMenu menu = go.AddComponent<CMainMenu>();
			menu.Box = Child(go, "Box").AddComponent<TweenScale>();
			menu.m_btnChallengeBackgroundBlink = Child(go, "ChallengeBlink");
			menu.m_btnChallengeBackgroundBlink.AddComponent<TweenAlpha>();
			Child(go, "TopMenu").AddComponent<CTopMenu>();
			return go;
		};

		// Tabs and buttons call CManagement's handlers; a page and its upgrade button are tapped by their paths.
		Engine.Prefabs["UI/Main/Management"] = () =>
		{
			GameObject go = new GameObject("Management");
			CManagement screen = go.AddComponent<CManagement>();
			screen.Page = Child(go, "Page");
			screen.Page.AddComponent<UIButton>();
			screen.Page.SetActive(false);
			screen.CharList = Child(go, "CharList");
			Child(screen.CharList, "Grid").AddComponent<CMainGridResizeCell>();
			screen.PetList = Child(go, "PetList");
			Child(screen.PetList, "Grid").AddComponent<CMainGridResizeCell>();
			Child(go, "TopMenu").AddComponent<CTopMenu>().pManagement = screen;
			return go;
		};

		Engine.Prefabs["BP2UI/Prefabs/PopAttendance"] = () =>
		{
			GameObject go = new GameObject("PopAttendance");
			GameObject slots = Child(go, "Window/BGPanel/BG_Reward");
			for (int i = 0; i < 7; i++)
			{
				GameObject slot = Child(slots, "Slot" + (i + 1));
				foreach (string part in new[] { "Check", "Icon", "LB_Count" }) Child(slot, part);
			}
			return go;
		};

		// The upgrade result: its card and success tweens wait to be played.
		Engine.Prefabs["BP2UI/Prefabs/Lucky_Result"] = () =>
		{
			GameObject go = new GameObject("Lucky_Result");
			foreach (string tween in new[] { "Char_Upgrade/Card_Material", "Char_Upgrade/Success_Char", "Pet_Upgrade/Card_Material", "Pet_Upgrade/Success_Pet" })
				Child(go, "Window/" + tween).AddComponent<TweenScale>().enabled = false;
			return go;
		};

		Engine.Prefabs["BP2UI/Prefabs/Upgrade_mPet"] = () =>
		{
			GameObject go = new GameObject("Upgrade_mPet");
			UIGrid grid = Child(go, "Window/Scroll/Grid").AddComponent<UIGrid>();
			grid.maxPerLine = 4;
			grid.cellWidth = grid.cellHeight = 150f;
			GameObject view = Child(go, "Window/AnchorTop/View_MiniPet");
			foreach (string sort in new[] { "Btn_SortName", "Btn_SortLevel" })
			{
				GameObject btn = Child(view, sort);
				btn.AddComponent<UIToggle>();
				btn.AddComponent<UIButton>();
			}
			return go;
		};

		Engine.Prefabs["BP2UI/Prefabs/MiniPet_Prefab"] = () =>
		{
			GameObject go = new GameObject("MiniPet_Prefab");
			go.AddComponent<UIToggle>();
			go.AddComponent<UIButton>();
			return go;
		};

		Engine.Prefabs["BP2UI/Prefabs/Spirit_Prefab"] = () =>
		{
			GameObject go = new GameObject("Spirit_Prefab");
			GameObject btn = Child(go, "Btn");
			btn.AddComponent<UIToggle>();
			btn.AddComponent<UIButton>();
			return go;
		};
	}
}
