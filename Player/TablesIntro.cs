using UnityEngine;

/// <summary>The Intro scene, its title screen and the nation list's row. The popups (Alert, PopAgreement,
/// PopPrivate, PopSetNickname) need no entry: every child and component they look up is a placeholder.</summary>
public static partial class Tables
{
	static void RegisterIntro()
	{
		Engine.Scenes["Intro"] = () =>
		{
			GameObject root = new GameObject("UI Root");
			Child(root, "Camera").AddComponent<Camera>();
			GameObject fade = Child(root, "BlackFadeIn");
			TweenAlpha tween = fade.AddComponent<TweenAlpha>();
			tween.from = 0f;
			tween.to = 1f;
			fade.AddComponent<AudioSource>();
			Child(root, "Version").AddComponent<UILabel>();
			Child(root, "ConnectingIndicator").AddComponent<CConnectingIndicator>();
			// The hidden buttons over the title: each button's name is its digit.
			GameObject hidden = Child(root, "HiddenMenu");
			CHiddenMenu menu = hidden.AddComponent<CHiddenMenu>();
			menu.Menu = Child(hidden, "Menu");
			menu.Menu.SetActive(false);
			foreach (string digit in new[] { "1", "2", "3", "4" })
				Child(hidden, digit).AddComponent<UIButton>().onClick.Add(new EventDelegate(menu, "OnHiddenButton"));
			root.AddComponent<CIntroSceneManager>().m_BlackFadeIn = fade;
		};

		// The title's button calls CIntroScreen.OnTouchScreen (host: call CIntroScreen.OnTouchScreen).
		Engine.Prefabs["UI/Intro/Intro"] = () =>
		{
			GameObject go = new GameObject("Intro");
			CIntroScreen screen = go.AddComponent<CIntroScreen>();
			screen.m_Title = Child(go, "AnchorTop/Title");
			screen.m_Title.AddComponent<UI2DSprite>();
			screen.m_Title.AddComponent<BoxCollider>();
			screen.m_Title.AddComponent<UIButton>();
			screen.m_TouchScreen = Child(go, "TouchScreen");
			screen.m_TouchScreen.AddComponent<UISprite>();
			return go;
		};

		// A row of the nation list: a tap centres the list on it.
		Engine.Prefabs["BP2UI/Prefabs/NationItem"] = () =>
		{
			GameObject go = new GameObject("NationItem");
			go.AddComponent<NationData>();
			go.AddComponent<UICenterOnClick>();
			return go;
		};
	}
}
