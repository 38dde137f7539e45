using UnityEngine;

/// <summary>The settings, ranking and game mode screens, the loading scene and its screens. Their
/// popups (Shop, Buy_pop, PopCoupon, PopNationSelect, PopBtnLayout...) need no entry: every child and
/// component they look up is a placeholder. Buttons call the screens' handlers (host: call
/// CGameSetting.OnClickBtnSaveGame ...); check boxes flip their UIToggle, whose onChange calls them.</summary>
public static partial class Tables
{
	static void RegisterScreens()
	{
		GameObject Child(GameObject parent, string path)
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
	}
}
