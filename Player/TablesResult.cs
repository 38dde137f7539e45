using UnityEngine;

/// <summary>The result after a single play and the level-up screen. Their buttons call the screens'
/// handlers (host: call C1P_ResultPop.onClick_Confirm, onClick_Again, CLevelUp.onClick_Confirm); the
/// popups over them (best score, offers, review) need no entry.</summary>
public static partial class Tables
{
	static void RegisterResult()
	{
		// A dropped mini-pet's card sits in its own box, which the result hides when none dropped.
		Engine.Prefabs["UI/Main/1P_Result_pop"] = () =>
		{
			GameObject go = new GameObject("1P_Result_pop");
			C1P_ResultPop screen = go.AddComponent<C1P_ResultPop>();
			screen.goDropMPet1 = Child(go, "DropMPet/DropMPet1");
			screen.goDropMPet2 = Child(go, "DropMPet/DropMPet2");
			return go;
		};

		Engine.Prefabs["UI/Main/Level_Up"] = () => new GameObject("Level_Up").AddComponent<CLevelUp>().gameObject;
	}
}
