using UnityEngine;

/// <summary>The settings, ranking and game mode screens, the loading scene and its screens. Their
/// popups (Shop, Buy_pop, PopCoupon, PopNationSelect, PopBtnLayout...) need no entry: every child and
/// component they look up is a placeholder. Buttons call the screens' handlers (host: call
/// CGameSetting.OnClickBtnSaveGame ...); check boxes flip their UIToggle, whose onChange calls them.</summary>
public static partial class Tables
{
	/// <summary>The object at path under parent, made with the parts of the path it lacks.</summary>
	static GameObject Child(GameObject parent, string path)
	{
		GameObject go = parent;
		foreach (string name in path.Split('/'))
		{
			Transform t = go.transform.Find(name);
			if (t == null) { t = new GameObject(name).transform; t.SetParent(go.transform, false); }
			go = t.gameObject;
		}
		return go;
	}

	static void RegisterScreens()
	{
		Engine.Prefabs["UI/Main/GameSetting"] = () =>
		{
			GameObject go = new GameObject("GameSetting");
			CGameSetting setting = go.AddComponent<CGameSetting>();
			foreach (string box in new[] { "01_ChkBGM:OnChangeChkBoxBGM", "02_ChkEGM:OnChangeChkBoxEGM", "03_ChkVib:OnChangeChkBoxVib" })
			{
				string[] part = box.Split(':');
				Child(go, "Anchor_Center/01_Box_Setting/" + part[0]).AddComponent<UIToggle>().onChange.Add(new EventDelegate(setting, part[1]));
			}
			UIPopupList list = Child(go, "Anchor_Center/03_Box_Language/LanguageBox/Language").AddComponent<UIPopupList>();
			list.items.AddRange(new[] { "Language", "한국어", "English", "日本語", "简体中文", "繁体中文", "Deutsch", "français", "español", "русский", "português", "Indonesia" });
			setting.m_btnGoogle = Child(go, "Anchor_Center/05_Box_Account/01_Btn_Google");
			return go;
		};

		// Rows come from BP2UI/Prefabs/RankListItem, a placeholder with its RankData and labels.
		Engine.Prefabs["UI/Main/RankingList"] = () =>
		{
			GameObject go = new GameObject("RankingList");
			go.AddComponent<CRanking>();
			return go;
		};

		// The four boost items are found by name (GameObject.Find("Item1")...): each toggles, then its button
		// calls OnClickBoostItem. A mode's blink ends by starting the game (OnClickBackToMain with a mode chosen).
		Engine.Prefabs["UI/Main/GameMode"] = () =>
		{
			GameObject go = new GameObject("GameMode");
			CGameMode mode = go.AddComponent<CGameMode>();
			for (int i = 1; i <= 4; i++)
			{
				GameObject item = Child(go, "02_Single/Items/Item" + i);
				item.AddComponent<UIToggle>();
				item.AddComponent<UIButton>();
			}
			GameObject Blink(string name)
			{
				GameObject blink = Child(go, "02_Single/" + name);
				TweenAlpha tween = blink.AddComponent<TweenAlpha>();
				tween.duration = 0.5f;
				tween.onFinished.Add(new EventDelegate(mode, "OnClickBackToMain"));
				blink.SetActive(false);
				return blink;
			}
			mode.Original_Blink = Blink("Mode_Original/Blink");
			mode.Maniac_Blink = Blink("Mode_Maniac/Blink");
			mode.God_Blink = Blink("Mode_God/Blink");
			Child(go, "02_Single/Mode_Maniac/Lock");
			Child(go, "02_Single/Mode_God/Lock");
			return go;
		};

		// A tap anywhere on the help closes it.
		Engine.Prefabs["UI/Main/GameModeOverlayHelp"] = () =>
		{
			GameObject go = new GameObject("GameModeOverlayHelp");
			go.AddComponent<UIButton>();
			return go;
		};

		Engine.Scenes["loading"] = () =>
		{
			GameObject root = new GameObject("UI Root");
			root.AddComponent<UIRoot>().manualHeight = 1280;
			Child(root, "Camera").AddComponent<Camera>();
			root.AddComponent<CLoadingSceneManager>();
		};

		Engine.Prefabs["UI/Loading/Loading"] = () =>
		{
			GameObject go = new GameObject("Loading");
			go.AddComponent<CLoadingScreen>();
			return go;
		};

		Engine.Prefabs["UI/Loading/TutorialLoading"] = () =>
		{
			GameObject go = new GameObject("TutorialLoading");
			go.AddComponent<CLoadingScreen>();
			return go;
		};
	}
}
